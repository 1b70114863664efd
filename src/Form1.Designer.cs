using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using static Esc2_counter_remote.Form1;

namespace Esc2_counter_remote
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private Button bt_start;
        private Button bt_stop;
        private Button bt_dump;
        private Button bt_zero;
        private Button bt_reset;
        private Button bt_done;
        private Button bt_connect;
        private Button bt_disconnect;
        private System.IO.Ports.SerialPort serialPort1;
        private GroupBox grp_countmode;
        private Label lb_ID;
        private TextBox tb_IDinput;
        private Button bt_delete;
        private Label L_Name;
        private RadioButton rd_batch;
        private RadioButton rd_totalizer;
        private ListView listView1;
        private ColumnHeader hd_No;
        private ColumnHeader hd_ID;
        private ColumnHeader hd_seed;
        private ColumnHeader hd_packNo;
        private ColumnHeader hd_no_pack;
        private ColumnHeader hd_location;
        private ColumnHeader hd_remainder;
        private ColumnHeader hd_comment;
        private Label l_CountMode;
        private Label l_batchNo;
        private Label l_paxkageNo;
        private Label l_count;
        private TextBox tb_packageNo;
        private TextBox tb_batchNo;
        private TextBox tb_count;
        private GroupBox gb_Connectset;
        private Label l_connectSet;
        private Label l_com;
        private ComboBox cb_com;
        private ComboBox cb_Crop;
        private Label l_buadrate;
        private GroupBox gb_counterset;
        private Label l_feedgateHori;
        private Label grp_countSet;
        private TextBox tb_sensitivity;
        private TextBox tb_verGate;
        private TextBox tb_horiGate;
        private Label l_sensitivity;
        private Label l_feedgateVer;
        private Label l_feedSpeed;
        private TextBox tb_speed;
        private Button bt_downArrow;
        private ColumnHeader hd_sum;
        private Button bt_loadFile;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem openSampleRecordToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem setCounterToolStripMenuItem;
        private ToolStripMenuItem editSeedParaToolStripMenuItem;
        private ToolStripMenuItem counterNoToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem reviewToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem manualToolStripMenuItem;
        private ToolStripMenuItem Esc2protocolToolStripMenuItem;
        private ToolStripMenuItem iDVarietyToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private Button tb_upArrow;
        private ToolStripSeparator toolStripSeparator1;
        private ComboBox cb_baudRate;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private CheckBox cb_packetID;
        private ToolStripMenuItem aboutEsc2SeedCounterToolStripMenuItem;

        public struct sInventory
        {
            public string cropName;
            public string seedNo;
            public string savedDate;
            public sInventory(string crpName, string seedNo, string savedDate)
            {
                this.cropName = crpName;
                this.seedNo = seedNo;
                this.savedDate = savedDate;
            }
        }
        public Dictionary<string,sInventory> d_inventory  = new Dictionary<string,sInventory>();
        private Dictionary<string,List<string>> d_seedPara = new Dictionary<string, List<string>> ();
        public List<cropCm> cropCm_List = new List<cropCm>();
        public List<ListViewItem> itemNew_List = new List<ListViewItem> ();
        public List<string> itemState_List = new List<string> ();
        public bool bFinished = false;
        public bool bloadFile = false;
        public char separator = ';';
        public bool bAlarm = true;
        public bool bAutoDump = true;
        public bool bLoc = false;
        private string counterNo = "Esc2 seed counter1";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.bt_start = new System.Windows.Forms.Button();
            this.bt_stop = new System.Windows.Forms.Button();
            this.bt_dump = new System.Windows.Forms.Button();
            this.bt_zero = new System.Windows.Forms.Button();
            this.bt_reset = new System.Windows.Forms.Button();
            this.bt_done = new System.Windows.Forms.Button();
            this.bt_connect = new System.Windows.Forms.Button();
            this.bt_disconnect = new System.Windows.Forms.Button();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.grp_countmode = new System.Windows.Forms.GroupBox();
            this.cb_packetID = new System.Windows.Forms.CheckBox();
            this.cb_Crop = new System.Windows.Forms.ComboBox();
            this.l_CountMode = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.hd_No = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_ID = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_seed = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_packNo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_no_pack = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_location = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_remainder = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.hd_comment = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.L_Name = new System.Windows.Forms.Label();
            this.rd_batch = new System.Windows.Forms.RadioButton();
            this.rd_totalizer = new System.Windows.Forms.RadioButton();
            this.tb_IDinput = new System.Windows.Forms.TextBox();
            this.bt_delete = new System.Windows.Forms.Button();
            this.lb_ID = new System.Windows.Forms.Label();
            this.hd_sum = new System.Windows.Forms.ColumnHeader();
            this.l_batchNo = new System.Windows.Forms.Label();
            this.l_paxkageNo = new System.Windows.Forms.Label();
            this.l_count = new System.Windows.Forms.Label();
            this.tb_packageNo = new System.Windows.Forms.TextBox();
            this.tb_batchNo = new System.Windows.Forms.TextBox();
            this.tb_count = new System.Windows.Forms.TextBox();
            this.gb_Connectset = new System.Windows.Forms.GroupBox();
            this.cb_baudRate = new System.Windows.Forms.ComboBox();
            this.l_buadrate = new System.Windows.Forms.Label();
            this.cb_com = new System.Windows.Forms.ComboBox();
            this.l_com = new System.Windows.Forms.Label();
            this.l_connectSet = new System.Windows.Forms.Label();
            this.gb_counterset = new System.Windows.Forms.GroupBox();
            this.tb_upArrow = new System.Windows.Forms.Button();
            this.bt_downArrow = new System.Windows.Forms.Button();
            this.tb_speed = new System.Windows.Forms.TextBox();
            this.l_feedSpeed = new System.Windows.Forms.Label();
            this.tb_sensitivity = new System.Windows.Forms.TextBox();
            this.tb_verGate = new System.Windows.Forms.TextBox();
            this.tb_horiGate = new System.Windows.Forms.TextBox();
            this.l_sensitivity = new System.Windows.Forms.Label();
            this.l_feedgateVer = new System.Windows.Forms.Label();
            this.l_feedgateHori = new System.Windows.Forms.Label();
            this.grp_countSet = new System.Windows.Forms.Label();
            this.bt_loadFile = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openSampleRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setCounterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSeedParaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.counterNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iDVarietyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Esc2protocolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutEsc2SeedCounterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grp_countmode.SuspendLayout();
            this.gb_Connectset.SuspendLayout();
            this.gb_counterset.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // bt_start
            // 
            this.bt_start.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_start.Enabled = false;
            this.bt_start.Location = new System.Drawing.Point(848, 566);
            this.bt_start.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_start.Name = "bt_start";
            this.bt_start.Size = new System.Drawing.Size(100, 40);
            this.bt_start.TabIndex = 4;
            this.bt_start.Text = "Start";
            this.bt_start.UseVisualStyleBackColor = false;
            this.bt_start.Click += new System.EventHandler(this.start_Click);
            // 
            // bt_stop
            // 
            this.bt_stop.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_stop.Enabled = false;
            this.bt_stop.Location = new System.Drawing.Point(848, 614);
            this.bt_stop.Name = "bt_stop";
            this.bt_stop.Size = new System.Drawing.Size(100, 40);
            this.bt_stop.TabIndex = 5;
            this.bt_stop.Text = "Stop";
            this.bt_stop.UseVisualStyleBackColor = false;
            this.bt_stop.Click += new System.EventHandler(this.stop_Click);
            // 
            // bt_dump
            // 
            this.bt_dump.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_dump.Enabled = false;
            this.bt_dump.Location = new System.Drawing.Point(979, 566);
            this.bt_dump.Name = "bt_dump";
            this.bt_dump.Size = new System.Drawing.Size(100, 40);
            this.bt_dump.TabIndex = 6;
            this.bt_dump.Text = "Dump";
            this.bt_dump.UseVisualStyleBackColor = false;
            this.bt_dump.Click += new System.EventHandler(this.dump_Click);
            // 
            // bt_zero
            // 
            this.bt_zero.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_zero.Enabled = false;
            this.bt_zero.Location = new System.Drawing.Point(723, 659);
            this.bt_zero.Name = "bt_zero";
            this.bt_zero.Size = new System.Drawing.Size(100, 40);
            this.bt_zero.TabIndex = 7;
            this.bt_zero.Text = "Zero";
            this.bt_zero.UseVisualStyleBackColor = false;
            this.bt_zero.Click += new System.EventHandler(this.zero_Click);
            // 
            // bt_reset
            // 
            this.bt_reset.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_reset.Enabled = false;
            this.bt_reset.Location = new System.Drawing.Point(848, 659);
            this.bt_reset.Name = "bt_reset";
            this.bt_reset.Size = new System.Drawing.Size(100, 40);
            this.bt_reset.TabIndex = 8;
            this.bt_reset.Text = "Reset";
            this.bt_reset.UseVisualStyleBackColor = false;
            this.bt_reset.Click += new System.EventHandler(this.reset_Click);
            // 
            // bt_done
            // 
            this.bt_done.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_done.Enabled = false;
            this.bt_done.Location = new System.Drawing.Point(979, 659);
            this.bt_done.Name = "bt_done";
            this.bt_done.Size = new System.Drawing.Size(100, 40);
            this.bt_done.TabIndex = 9;
            this.bt_done.Text = "Done";
            this.bt_done.UseVisualStyleBackColor = false;
            this.bt_done.Click += new System.EventHandler(this.done_Click);
            // 
            // bt_connect
            // 
            this.bt_connect.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_connect.Location = new System.Drawing.Point(42, 639);
            this.bt_connect.Name = "bt_connect";
            this.bt_connect.Size = new System.Drawing.Size(100, 40);
            this.bt_connect.TabIndex = 1;
            this.bt_connect.Text = "Connect";
            this.bt_connect.UseVisualStyleBackColor = false;
            this.bt_connect.Click += new System.EventHandler(this.connect_Click);
            // 
            // bt_disconnect
            // 
            this.bt_disconnect.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.bt_disconnect.Enabled = false;
            this.bt_disconnect.Location = new System.Drawing.Point(187, 639);
            this.bt_disconnect.Name = "bt_disconnect";
            this.bt_disconnect.Size = new System.Drawing.Size(110, 40);
            this.bt_disconnect.TabIndex = 12;
            this.bt_disconnect.Text = "Disconnect";
            this.bt_disconnect.UseVisualStyleBackColor = false;
            this.bt_disconnect.Click += new System.EventHandler(this.disconnect_Click);
            // 
            // grp_countmode
            // 
            this.grp_countmode.BackColor = System.Drawing.Color.Silver;
            this.grp_countmode.Controls.Add(this.cb_packetID);
            this.grp_countmode.Controls.Add(this.cb_Crop);
            this.grp_countmode.Controls.Add(this.l_CountMode);
            this.grp_countmode.Controls.Add(this.listView1);
            this.grp_countmode.Controls.Add(this.L_Name);
            this.grp_countmode.Controls.Add(this.rd_batch);
            this.grp_countmode.Controls.Add(this.rd_totalizer);
            this.grp_countmode.Controls.Add(this.tb_IDinput);
            this.grp_countmode.Controls.Add(this.bt_delete);
            this.grp_countmode.Controls.Add(this.lb_ID);
            this.grp_countmode.Location = new System.Drawing.Point(277, 43);
            this.grp_countmode.Name = "grp_countmode";
            this.grp_countmode.Size = new System.Drawing.Size(845, 515);
            this.grp_countmode.TabIndex = 8;
            this.grp_countmode.TabStop = false;
            // 
            // cb_packetID
            // 
            this.cb_packetID.AutoSize = true;
            this.cb_packetID.Location = new System.Drawing.Point(355, 475);
            this.cb_packetID.Name = "cb_packetID";
            this.cb_packetID.Size = new System.Drawing.Size(98, 24);
            this.cb_packetID.TabIndex = 15;
            this.cb_packetID.Text = "Packet ID";
            this.cb_packetID.UseVisualStyleBackColor = true;
            this.cb_packetID.CheckedChanged += new System.EventHandler(this.cb_packetID_CheckedChanged);
            // 
            // cb_Crop
            // 
            this.cb_Crop.FormattingEnabled = true;
            this.cb_Crop.Location = new System.Drawing.Point(101, 29);
            this.cb_Crop.Name = "cb_Crop";
            this.cb_Crop.Size = new System.Drawing.Size(121, 28);
            this.cb_Crop.TabIndex = 14;
            this.cb_Crop.SelectedIndexChanged += new System.EventHandler(this.crop_SelectedIndexChanged);
            // 
            // l_CountMode
            // 
            this.l_CountMode.AutoSize = true;
            this.l_CountMode.Location = new System.Drawing.Point(321, 0);
            this.l_CountMode.Name = "l_CountMode";
            this.l_CountMode.Size = new System.Drawing.Size(96, 20);
            this.l_CountMode.TabIndex = 9;
            this.l_CountMode.Text = "Count Mode";
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hd_No,
            this.hd_ID,
            this.hd_seed,
            this.hd_packNo,
            this.hd_no_pack,
            this.hd_location,
            this.hd_remainder,
            this.hd_comment});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(21, 83);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(807, 363);
            this.listView1.TabIndex = 8;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // hd_No
            // 
            this.hd_No.Text = "No";
            this.hd_No.Width = 50;
            // 
            // hd_ID
            // 
            this.hd_ID.Text = "I.D.(Variety)";
            this.hd_ID.Width = 120;
            // 
            // hd_seed
            // 
            this.hd_seed.Text = "Seed";
            this.hd_seed.Width = 120;
            // 
            // hd_packNo
            // 
            this.hd_packNo.Text = "PackNo";
            this.hd_packNo.Width = 80;
            // 
            // hd_no_pack
            // 
            this.hd_no_pack.Text = "Num/P";
            this.hd_no_pack.Width = 80;
            // 
            // hd_location
            // 
            this.hd_location.Text = "Location";
            this.hd_location.Width = 120;
            // 
            // hd_remainder
            // 
            this.hd_remainder.Text = "Remainder";
            this.hd_remainder.Width = 100;
            // 
            // hd_comment
            // 
            this.hd_comment.Text = "Commnets";
            this.hd_comment.Width = 150;
            // 
            // L_Name
            // 
            this.L_Name.AutoSize = true;
            this.L_Name.Location = new System.Drawing.Point(44, 35);
            this.L_Name.Name = "L_Name";
            this.L_Name.Size = new System.Drawing.Size(51, 20);
            this.L_Name.TabIndex = 6;
            this.L_Name.Text = "Name";
            // 
            // rd_batch
            // 
            this.rd_batch.AutoSize = true;
            this.rd_batch.Location = new System.Drawing.Point(612, 33);
            this.rd_batch.Name = "rd_batch";
            this.rd_batch.Size = new System.Drawing.Size(116, 24);
            this.rd_batch.TabIndex = 11;
            this.rd_batch.TabStop = true;
            this.rd_batch.Text = "Batch Count";
            this.rd_batch.UseVisualStyleBackColor = true;
            this.rd_batch.Click += new System.EventHandler(this.batch_Click);
            // 
            // rd_totalizer
            // 
            this.rd_totalizer.AutoSize = true;
            this.rd_totalizer.Location = new System.Drawing.Point(417, 33);
            this.rd_totalizer.Name = "rd_totalizer";
            this.rd_totalizer.Size = new System.Drawing.Size(129, 24);
            this.rd_totalizer.TabIndex = 10;
            this.rd_totalizer.TabStop = true;
            this.rd_totalizer.Text = "Totalize Count";
            this.rd_totalizer.UseVisualStyleBackColor = true;
            this.rd_totalizer.Click += new System.EventHandler(this.totalizer_Click);
            // 
            // tb_IDinput
            // 
            this.tb_IDinput.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tb_IDinput.Location = new System.Drawing.Point(148, 473);
            this.tb_IDinput.Name = "tb_IDinput";
            this.tb_IDinput.Size = new System.Drawing.Size(180, 26);
            this.tb_IDinput.TabIndex = 2;
            this.tb_IDinput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IDinput_KeyDown);
            // 
            // bt_delete
            // 
            this.bt_delete.AutoSize = true;
            this.bt_delete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_delete.Location = new System.Drawing.Point(571, 464);
            this.bt_delete.Name = "bt_delete";
            this.bt_delete.Size = new System.Drawing.Size(100, 35);
            this.bt_delete.TabIndex = 13;
            this.bt_delete.Text = "Delete";
            this.bt_delete.UseVisualStyleBackColor = true;
            this.bt_delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // lb_ID
            // 
            this.lb_ID.AutoSize = true;
            this.lb_ID.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lb_ID.Location = new System.Drawing.Point(44, 473);
            this.lb_ID.Name = "lb_ID";
            this.lb_ID.Size = new System.Drawing.Size(93, 20);
            this.lb_ID.TabIndex = 0;
            this.lb_ID.Text = "I.D.(Variety)";
            // 
            // hd_sum
            // 
            this.hd_sum.Text = "Sum";
            this.hd_sum.Width = 100;
            // 
            // l_batchNo
            // 
            this.l_batchNo.AutoSize = true;
            this.l_batchNo.BackColor = System.Drawing.SystemColors.ControlLight;
            this.l_batchNo.ForeColor = System.Drawing.Color.Black;
            this.l_batchNo.Location = new System.Drawing.Point(335, 601);
            this.l_batchNo.Name = "l_batchNo";
            this.l_batchNo.Size = new System.Drawing.Size(79, 20);
            this.l_batchNo.TabIndex = 9;
            this.l_batchNo.Text = "Batch No.";
            // 
            // l_paxkageNo
            // 
            this.l_paxkageNo.AutoSize = true;
            this.l_paxkageNo.BackColor = System.Drawing.SystemColors.ControlLight;
            this.l_paxkageNo.Location = new System.Drawing.Point(545, 601);
            this.l_paxkageNo.Name = "l_paxkageNo";
            this.l_paxkageNo.Size = new System.Drawing.Size(99, 20);
            this.l_paxkageNo.TabIndex = 10;
            this.l_paxkageNo.Text = "Package No.";
            // 
            // l_count
            // 
            this.l_count.AutoSize = true;
            this.l_count.BackColor = System.Drawing.SystemColors.ControlLight;
            this.l_count.Location = new System.Drawing.Point(335, 659);
            this.l_count.Name = "l_count";
            this.l_count.Size = new System.Drawing.Size(52, 20);
            this.l_count.TabIndex = 11;
            this.l_count.Text = "Count";
            // 
            // tb_packageNo
            // 
            this.tb_packageNo.Location = new System.Drawing.Point(670, 598);
            this.tb_packageNo.Name = "tb_packageNo";
            this.tb_packageNo.Size = new System.Drawing.Size(89, 26);
            this.tb_packageNo.TabIndex = 12;
            this.tb_packageNo.Text = "0";
            this.tb_packageNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb_batchNo
            // 
            this.tb_batchNo.Location = new System.Drawing.Point(432, 595);
            this.tb_batchNo.Name = "tb_batchNo";
            this.tb_batchNo.Size = new System.Drawing.Size(67, 26);
            this.tb_batchNo.TabIndex = 13;
            this.tb_batchNo.Text = "0";
            this.tb_batchNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb_count
            // 
            this.tb_count.Location = new System.Drawing.Point(412, 653);
            this.tb_count.Name = "tb_count";
            this.tb_count.ShortcutsEnabled = false;
            this.tb_count.Size = new System.Drawing.Size(100, 26);
            this.tb_count.TabIndex = 14;
            this.tb_count.TabStop = false;
            this.tb_count.Text = "0";
            this.tb_count.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gb_Connectset
            // 
            this.gb_Connectset.BackColor = System.Drawing.Color.Silver;
            this.gb_Connectset.Controls.Add(this.cb_baudRate);
            this.gb_Connectset.Controls.Add(this.l_buadrate);
            this.gb_Connectset.Controls.Add(this.cb_com);
            this.gb_Connectset.Controls.Add(this.l_com);
            this.gb_Connectset.Controls.Add(this.l_connectSet);
            this.gb_Connectset.Location = new System.Drawing.Point(25, 43);
            this.gb_Connectset.Name = "gb_Connectset";
            this.gb_Connectset.Size = new System.Drawing.Size(230, 140);
            this.gb_Connectset.TabIndex = 15;
            this.gb_Connectset.TabStop = false;
            // 
            // cb_baudRate
            // 
            this.cb_baudRate.Enabled = false;
            this.cb_baudRate.FormattingEnabled = true;
            this.cb_baudRate.Items.AddRange(new object[] {
            "100",
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200"});
            this.cb_baudRate.Location = new System.Drawing.Point(123, 84);
            this.cb_baudRate.Name = "cb_baudRate";
            this.cb_baudRate.Size = new System.Drawing.Size(80, 28);
            this.cb_baudRate.TabIndex = 18;
            this.cb_baudRate.Text = "9600";
            // 
            // l_buadrate
            // 
            this.l_buadrate.AutoSize = true;
            this.l_buadrate.Location = new System.Drawing.Point(21, 87);
            this.l_buadrate.Name = "l_buadrate";
            this.l_buadrate.Size = new System.Drawing.Size(96, 20);
            this.l_buadrate.TabIndex = 16;
            this.l_buadrate.Text = "2. Baud rate";
            // 
            // cb_com
            // 
            this.cb_com.FormattingEnabled = true;
            this.cb_com.Location = new System.Drawing.Point(123, 29);
            this.cb_com.Name = "cb_com";
            this.cb_com.Size = new System.Drawing.Size(80, 28);
            this.cb_com.TabIndex = 0;
            this.cb_com.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comPort_Click);
            // 
            // l_com
            // 
            this.l_com.AutoSize = true;
            this.l_com.Location = new System.Drawing.Point(17, 32);
            this.l_com.Name = "l_com";
            this.l_com.Size = new System.Drawing.Size(62, 20);
            this.l_com.TabIndex = 16;
            this.l_com.Text = "1. COM";
            // 
            // l_connectSet
            // 
            this.l_connectSet.AutoSize = true;
            this.l_connectSet.Location = new System.Drawing.Point(62, 0);
            this.l_connectSet.Name = "l_connectSet";
            this.l_connectSet.Size = new System.Drawing.Size(98, 20);
            this.l_connectSet.TabIndex = 16;
            this.l_connectSet.Text = "Connect Set";
            // 
            // gb_counterset
            // 
            this.gb_counterset.BackColor = System.Drawing.Color.Silver;
            this.gb_counterset.Controls.Add(this.tb_upArrow);
            this.gb_counterset.Controls.Add(this.bt_downArrow);
            this.gb_counterset.Controls.Add(this.tb_speed);
            this.gb_counterset.Controls.Add(this.l_feedSpeed);
            this.gb_counterset.Controls.Add(this.tb_sensitivity);
            this.gb_counterset.Controls.Add(this.tb_verGate);
            this.gb_counterset.Controls.Add(this.tb_horiGate);
            this.gb_counterset.Controls.Add(this.l_sensitivity);
            this.gb_counterset.Controls.Add(this.l_feedgateVer);
            this.gb_counterset.Controls.Add(this.l_feedgateHori);
            this.gb_counterset.Controls.Add(this.grp_countSet);
            this.gb_counterset.Location = new System.Drawing.Point(25, 222);
            this.gb_counterset.Name = "gb_counterset";
            this.gb_counterset.Size = new System.Drawing.Size(230, 267);
            this.gb_counterset.TabIndex = 16;
            this.gb_counterset.TabStop = false;
            // 
            // tb_upArrow
            // 
            this.tb_upArrow.Image = ((System.Drawing.Image)(resources.GetObject("tb_upArrow.Image")));
            this.tb_upArrow.Location = new System.Drawing.Point(145, 176);
            this.tb_upArrow.Name = "tb_upArrow";
            this.tb_upArrow.Size = new System.Drawing.Size(57, 36);
            this.tb_upArrow.TabIndex = 0;
            this.tb_upArrow.UseVisualStyleBackColor = true;
            this.tb_upArrow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.upArrow_MouseClick);
            this.tb_upArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.upArrow_MouseDown);
            this.tb_upArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.upArrow_MouseUp);
            // 
            // bt_downArrow
            // 
            this.bt_downArrow.Image = ((System.Drawing.Image)(resources.GetObject("bt_downArrow.Image")));
            this.bt_downArrow.Location = new System.Drawing.Point(145, 218);
            this.bt_downArrow.Name = "bt_downArrow";
            this.bt_downArrow.Size = new System.Drawing.Size(57, 36);
            this.bt_downArrow.TabIndex = 0;
            this.bt_downArrow.UseVisualStyleBackColor = true;
            this.bt_downArrow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.downArrow_MouseClick);
            this.bt_downArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.downArrow_MouseDown);
            this.bt_downArrow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.downArrow_MouseUp);
            // 
            // tb_speed
            // 
            this.tb_speed.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.tb_speed.Location = new System.Drawing.Point(34, 201);
            this.tb_speed.Name = "tb_speed";
            this.tb_speed.Size = new System.Drawing.Size(100, 32);
            this.tb_speed.TabIndex = 17;
            this.tb_speed.Text = "180";
            this.tb_speed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.speed_KeyPress);
            this.tb_speed.Validating += new System.ComponentModel.CancelEventHandler(this.speed_Validating);
            // 
            // l_feedSpeed
            // 
            this.l_feedSpeed.AutoSize = true;
            this.l_feedSpeed.Location = new System.Drawing.Point(6, 161);
            this.l_feedSpeed.Name = "l_feedSpeed";
            this.l_feedSpeed.Size = new System.Drawing.Size(118, 20);
            this.l_feedSpeed.TabIndex = 17;
            this.l_feedSpeed.Text = "4. Feed Speed:";
            // 
            // tb_sensitivity
            // 
            this.tb_sensitivity.Enabled = false;
            this.tb_sensitivity.Location = new System.Drawing.Point(144, 115);
            this.tb_sensitivity.Name = "tb_sensitivity";
            this.tb_sensitivity.Size = new System.Drawing.Size(74, 26);
            this.tb_sensitivity.TabIndex = 17;
            this.tb_sensitivity.Text = "5";
            // 
            // tb_verGate
            // 
            this.tb_verGate.Enabled = false;
            this.tb_verGate.Location = new System.Drawing.Point(144, 77);
            this.tb_verGate.Name = "tb_verGate";
            this.tb_verGate.Size = new System.Drawing.Size(74, 26);
            this.tb_verGate.TabIndex = 17;
            this.tb_verGate.Text = "10";
            // 
            // tb_horiGate
            // 
            this.tb_horiGate.Enabled = false;
            this.tb_horiGate.Location = new System.Drawing.Point(144, 41);
            this.tb_horiGate.Name = "tb_horiGate";
            this.tb_horiGate.Size = new System.Drawing.Size(74, 26);
            this.tb_horiGate.TabIndex = 17;
            this.tb_horiGate.Text = "10";
            // 
            // l_sensitivity
            // 
            this.l_sensitivity.AutoSize = true;
            this.l_sensitivity.Location = new System.Drawing.Point(6, 121);
            this.l_sensitivity.Name = "l_sensitivity";
            this.l_sensitivity.Size = new System.Drawing.Size(96, 20);
            this.l_sensitivity.TabIndex = 17;
            this.l_sensitivity.Text = "3. Sensitivity";
            // 
            // l_feedgateVer
            // 
            this.l_feedgateVer.AutoSize = true;
            this.l_feedgateVer.Location = new System.Drawing.Point(6, 83);
            this.l_feedgateVer.Name = "l_feedgateVer";
            this.l_feedgateVer.Size = new System.Drawing.Size(128, 20);
            this.l_feedgateVer.TabIndex = 17;
            this.l_feedgateVer.Text = "2. Feed GateVer";
            // 
            // l_feedgateHori
            // 
            this.l_feedgateHori.AutoSize = true;
            this.l_feedgateHori.Location = new System.Drawing.Point(6, 44);
            this.l_feedgateHori.Name = "l_feedgateHori";
            this.l_feedgateHori.Size = new System.Drawing.Size(132, 20);
            this.l_feedgateHori.TabIndex = 17;
            this.l_feedgateHori.Text = "1. Feed GateHori";
            // 
            // grp_countSet
            // 
            this.grp_countSet.AutoSize = true;
            this.grp_countSet.Location = new System.Drawing.Point(62, 0);
            this.grp_countSet.Name = "grp_countSet";
            this.grp_countSet.Size = new System.Drawing.Size(95, 20);
            this.grp_countSet.TabIndex = 17;
            this.grp_countSet.Text = "Counter Set";
            // 
            // bt_loadFile
            // 
            this.bt_loadFile.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.bt_loadFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_loadFile.Location = new System.Drawing.Point(84, 518);
            this.bt_loadFile.Name = "bt_loadFile";
            this.bt_loadFile.Size = new System.Drawing.Size(105, 40);
            this.bt_loadFile.TabIndex = 3;
            this.bt_loadFile.Text = "Load file...";
            this.bt_loadFile.UseVisualStyleBackColor = false;
            this.bt_loadFile.Click += new System.EventHandler(this.loadFile_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1144, 29);
            this.menuStrip1.TabIndex = 17;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openSampleRecordToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator1,
            this.setCounterToolStripMenuItem,
            this.editSeedParaToolStripMenuItem,
            this.counterNoToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(70, 25);
            this.toolStripMenuItem1.Text = "Option";
            // 
            // openSampleRecordToolStripMenuItem
            // 
            this.openSampleRecordToolStripMenuItem.Name = "openSampleRecordToolStripMenuItem";
            this.openSampleRecordToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.openSampleRecordToolStripMenuItem.Text = "Open Sample Record";
            this.openSampleRecordToolStripMenuItem.Click += new System.EventHandler(this.openSampleRecordToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(224, 6);
            // 
            // setCounterToolStripMenuItem
            // 
            this.setCounterToolStripMenuItem.Name = "setCounterToolStripMenuItem";
            this.setCounterToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.setCounterToolStripMenuItem.Text = "Set Counter";
            this.setCounterToolStripMenuItem.Click += new System.EventHandler(this.setCounterToolStripMenuItem_Click);
            // 
            // editSeedParaToolStripMenuItem
            // 
            this.editSeedParaToolStripMenuItem.Name = "editSeedParaToolStripMenuItem";
            this.editSeedParaToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.editSeedParaToolStripMenuItem.Text = "Edit Seed Para";
            this.editSeedParaToolStripMenuItem.Click += new System.EventHandler(this.editSeedParaToolStripMenuItem_Click);
            // 
            // counterNoToolStripMenuItem
            // 
            this.counterNoToolStripMenuItem.Name = "counterNoToolStripMenuItem";
            this.counterNoToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.counterNoToolStripMenuItem.Text = "Counter No";
            this.counterNoToolStripMenuItem.Click += new System.EventHandler(this.counterNoToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(224, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reviewToolStripMenuItem,
            this.iDVarietyToolStripMenuItem,
            this.editToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(56, 25);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // reviewToolStripMenuItem
            // 
            this.reviewToolStripMenuItem.Name = "reviewToolStripMenuItem";
            this.reviewToolStripMenuItem.Size = new System.Drawing.Size(248, 26);
            this.reviewToolStripMenuItem.Text = "Completed items review";
            this.reviewToolStripMenuItem.Click += new System.EventHandler(this.reviewToolStripMenuItem_Click);
            // 
            // iDVarietyToolStripMenuItem
            // 
            this.iDVarietyToolStripMenuItem.Name = "iDVarietyToolStripMenuItem";
            this.iDVarietyToolStripMenuItem.Size = new System.Drawing.Size(248, 26);
            this.iDVarietyToolStripMenuItem.Text = "Inventory check";
            this.iDVarietyToolStripMenuItem.Click += new System.EventHandler(this.InventorycheckMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(248, 26);
            this.editToolStripMenuItem.Text = "Log file review";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.Esc2protocolToolStripMenuItem,
            this.aboutEsc2SeedCounterToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(54, 25);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(320, 26);
            this.manualToolStripMenuItem.Text = "Manual";
            this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // Esc2protocolToolStripMenuItem
            // 
            this.Esc2protocolToolStripMenuItem.Name = "Esc2protocolToolStripMenuItem";
            this.Esc2protocolToolStripMenuItem.Size = new System.Drawing.Size(320, 26);
            this.Esc2protocolToolStripMenuItem.Text = "Esc2 rs232 communication protcol";
            this.Esc2protocolToolStripMenuItem.Click += new System.EventHandler(this.Esc2protocolToolStripMenuItem_Click);
            // 
            // aboutEsc2SeedCounterToolStripMenuItem
            // 
            this.aboutEsc2SeedCounterToolStripMenuItem.Name = "aboutEsc2SeedCounterToolStripMenuItem";
            this.aboutEsc2SeedCounterToolStripMenuItem.Size = new System.Drawing.Size(320, 26);
            this.aboutEsc2SeedCounterToolStripMenuItem.Text = "About Esc2 Seed Counter";
            this.aboutEsc2SeedCounterToolStripMenuItem.Click += new System.EventHandler(this.aboutEsc2SeedCounterToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(1144, 721);
            this.Controls.Add(this.bt_loadFile);
            this.Controls.Add(this.gb_counterset);
            this.Controls.Add(this.gb_Connectset);
            this.Controls.Add(this.tb_count);
            this.Controls.Add(this.tb_batchNo);
            this.Controls.Add(this.tb_packageNo);
            this.Controls.Add(this.l_count);
            this.Controls.Add(this.l_paxkageNo);
            this.Controls.Add(this.l_batchNo);
            this.Controls.Add(this.grp_countmode);
            this.Controls.Add(this.bt_disconnect);
            this.Controls.Add(this.bt_connect);
            this.Controls.Add(this.bt_done);
            this.Controls.Add(this.bt_reset);
            this.Controls.Add(this.bt_zero);
            this.Controls.Add(this.bt_dump);
            this.Controls.Add(this.bt_stop);
            this.Controls.Add(this.bt_start);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Esc2 Seed Counter       Lansalia inc version 3.0";
            this.grp_countmode.ResumeLayout(false);
            this.grp_countmode.PerformLayout();
            this.gb_Connectset.ResumeLayout(false);
            this.gb_Connectset.PerformLayout();
            this.gb_counterset.ResumeLayout(false);
            this.gb_counterset.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void UpdateComPorts()
        {
            cb_com.Items.Clear();
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            cb_com.Items.AddRange(ports);

            // Optionally, select the first available port by default
            if (cb_com.Items.Count > 0)
            {
                cb_com.SelectedIndex = 0;
            }
        }
        private void comPort_Click(object sender, MouseEventArgs e)
        {
            UpdateComPorts();
        }

        private void LoadSeedParas()
        {
            bool comment = false;

            string filepath = Path.Combine(exePath, "essential file", "SeedPara.txt");
            logger.Log("Load seed parameters from file: " + filepath, cLogger.LogLevel.INFO);


            try
            {
                if (!File.Exists(filepath))
                {
                    MessageBox.Show("SeedPara.txt not found !");
                    logger.Log("SeedPara.txt not found !", cLogger.LogLevel.INFO);
                    return;
                }

                foreach (string line in File.ReadAllLines(filepath))
                {
                    if (line == "/*")
                    {
                        comment = true;
                        continue;
                    }
                    else if (line == "*/")
                    {
                        comment = false;
                        continue;
                    }

                    if (comment)
                    {
                        continue;
                    }

                    string[] parts = line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 5) continue;
                    cb_Crop.Items.Add(parts[0]);
                    d_seedPara[parts[0]] = new List<string> { parts[1], parts[2], parts[3], parts[4] };
                }


                if (cb_Crop.Items.Count > 0)
                {
                    cb_Crop.SelectedIndex = 0;
                }

                updateCounterSet();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file could not be read" + ex.Message);
                logger.Log("The file could not be read" + ex.Message, cLogger.LogLevel.INFO);
            }
        }

        private void LoadInventory()
        {
            string filepath = Path.Combine(exePath, "essential file", "esc2_inventory.txt");
            logger.Log("Load inventory from file: " + filepath, cLogger.LogLevel.INFO);
            try
            {
                // Check if the file exists
                if (!File.Exists(filepath))
                {
                    // Create a new file if it does not exist
                    using (StreamWriter writer = new StreamWriter(filepath, false))
                    {
                        // Write initial data
                        string title = "/*         Inventory file";
                        writer.WriteLine(title);
                        title = "*       Create: " + DateTime.Now.ToString("yyyy-MM-dd");
                        writer.WriteLine(title);
                        title = "*First column: source ID";
                        writer.Write(title);
                        title = "*Second column:crop name";
                        writer.WriteLine(title);
                        title = "*Third column: seed number";
                        writer.WriteLine(title);
                        title = "*Fourth column: date";
                        writer.WriteLine(title);
                        title = "*/";
                        writer.WriteLine(title);
                        logger.Log("New Inventory file has been created!", cLogger.LogLevel.INFO);
                    }
                }
                else
                {
                    // Read the existing file
                    foreach (string line in File.ReadAllLines(filepath))
                    {
                        if (line == "/*" || line == "*/") continue;
                        string[] parts = line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        if (parts.Length >= 4) // we expect four parts: source_id, crop, seed_count,savedDate
                        {
                            sInventory inventory = new sInventory(parts[1], parts[2], parts[3]);
                            d_inventory.Add(parts[0], inventory);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file could not be read: " + ex.Message);
                logger.Log("The file could not be read: " + ex.Message, cLogger.LogLevel.INFO);
            }
        }

        void updateCounterSet()
        {
            tb_speed.Text = d_seedPara[cb_Crop.Text][0];
            tb_sensitivity.Text = d_seedPara[cb_Crop.Text][1];
            tb_horiGate.Text = d_seedPara[cb_Crop.Text][2];
            tb_verGate.Text = d_seedPara[cb_Crop.Text][3];
        }
        private void loadFile_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                if (MessageBox.Show("Clear items in the Listview ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (MessageBox.Show("Save items in the Listview", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        savedata_file();
                    }

                    listView1.Items.Clear();
                    itemState_List.Clear();
                }
            }

            old_batchNo = listView1.Items.Count;
            itemNew_List.Clear();
            batchNo = 0;
            cropCm_List.Clear();

            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "Excel Files|*.xlsx";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog.FileName;
                List <List<string>> data = new List<List<string>>();
                try
                {
                    using (var spreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(filePath, false))
                    {
                        var workbookPart = spreadsheetDocument.WorkbookPart;
                        // Attempt to find the sheet named "Esc2" or "esc2"
                        var sheet = workbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>()
                                      .FirstOrDefault(s => s.Name.Value.Equals("Esc2", StringComparison.OrdinalIgnoreCase) ||
                                                            s.Name.Value.Equals("esc2", StringComparison.OrdinalIgnoreCase));

                        // Check if the sheet with the desired name was found
                        if (sheet != null)
                        {
                            foreach (var row in ((DocumentFormat.OpenXml.Packaging.WorksheetPart)workbookPart.GetPartById(sheet.Id)).Worksheet.Elements<DocumentFormat.OpenXml.Spreadsheet.SheetData>().First().Elements<DocumentFormat.OpenXml.Spreadsheet.Row>())
                            {
                                List<string> dataRow = new List<string>();
                                int colIndex = 0;
                                foreach (var cell in row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>())
                                {
                                    while (colIndex < getColumnIndex(new string(cell.CellReference.Value.TakeWhile(c => !char.IsDigit(c)).ToArray()))) // Fill up missing columns
                                    {
                                        dataRow.Add(string.Empty);
                                        colIndex++;
                                    }

                                    string text = GetCellValue(workbookPart, cell);
                                    dataRow.Add(text);
                                    colIndex++; // Move to the next cell in the row
                                }
                                data.Add(dataRow);
                            }

                            listView1.Columns.Clear();
                            listView1.Columns.Add("No.");
                            // Check for and fill lists with columns lacking in data
                            int columnCount = data[0].Count;
                            if (columnCount > 7)
                            {
                                for (int i = 0; i < 7; i++)
                                {
                                    listView1.Columns.Add(data[0][i]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < columnCount; i++)
                                {
                                    listView1.Columns.Add(data[0][i]);
                                }

                                switch (columnCount)
                                {
                                    case 4:
                                        listView1.Columns.Add("Location");
                                        listView1.Columns.Add("Remainder");
                                        listView1.Columns.Add("Comments");
                                        break;

                                    case 5:
                                        listView1.Columns.Add("Remainder");
                                        listView1.Columns.Add("Comments");
                                        break;

                                    case 6:
                                        listView1.Columns.Add("Comments");
                                        break;
                                }
                            }

                            if (listView1.Columns[1].Text.Contains("ID"))
                            {
                                for (int i = 1; i < data.Count; i++)
                                {
                                    int rowNo = i + old_batchNo;
                                    ListViewItem listViewItem = new ListViewItem(rowNo.ToString());
                                    int rowCount = data[i].Count;
                                    // Ensure all rows have exactly 7 items
                                    for (int j = 0; j < 7; j++)
                                    {
                                        if (j >= rowCount)
                                            listViewItem.SubItems.Add(string.Empty);
                                        else
                                            listViewItem.SubItems.Add(data[i][j]);
                                    }
                                    listView1.Items.Add(listViewItem);

                                    //Adjust columns width
                                    foreach (ColumnHeader cl in listView1.Columns)
                                        cl.Width = -2;


                                    listView1.Items[rowNo - 1].BackColor = Color.LightPink;
                                    itemState_List.Add("Raw");
                                }

                                entryNo = data.Count - 1;
                            }
                            else
                            {
                                MessageBox.Show("The column header in first cell does not contain a 'ID'");
                                logger.Log("The column header in first cell does not contain a 'ID'", cLogger.LogLevel.INFO);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("No sheet name,'Esc2' or 'esc2', found in the Excel file.");
                            logger.Log("No sheet named,'Esc2' or 'esc2', found in the Excel file.", cLogger.LogLevel.INFO);
                            return;
                        }


                    }

                    // The file has been loaded successfully
                    bloadFile = true;

                    logger.Log("Load data from file: " + filePath, cLogger.LogLevel.INFO);
                    bt_loadFile.Enabled = false;

                    batch_Click(this, null);
                    rd_batch.Checked = true;
                    cb_packetID.Enabled = true;
                    cb_packetID.Visible = true;

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error reading Excel file: " + ex.Message);
                    logger.Log("Error reading Excel file: " + ex.Message, cLogger.LogLevel.INFO);
                }
            }
        }

        static int getColumnIndex(string columnName)
        {
            int sum = 0;

            columnName = columnName.ToUpperInvariant();

            for (int i = 0; i < columnName.Length; i++)
            {
                char c = columnName[i];

                // Here we add 1 because the Excel column is 1-based
                sum *= 26; // Shift for next character
                sum += (c - 'A' + 1);
            }

            // Subtract 1 for zero-based index (A = 0)
            return sum - 1;
        }

        internal static string GetCellValue(DocumentFormat.OpenXml.Packaging.WorkbookPart workbookPart, DocumentFormat.OpenXml.Spreadsheet.Cell cell)
        {
            if (cell.DataType == null)
            {
                return cell.InnerText;
            }

            if (cell.DataType.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString)
            {
                return workbookPart.SharedStringTablePart.SharedStringTable
                .Elements<DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>().ElementAt(int.Parse(cell.InnerText)).InnerText;
            }

            if (cell.DataType.Value == DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean)
            {
                return cell.InnerText == "0" ? "FALSE" : "TRUE";
            }

            return cell.InnerText;
        }

        private ListViewItem listview_rowAdd(string str)
        {
            ListViewItem lt = new ListViewItem((listView1.Items.Count + 1).ToString());

            lt.SubItems.Add(str);
            lt.SubItems.Add(cb_Crop.Text);
            lt.SubItems.Add("0");
            lt.SubItems.Add("1");
            lt.SubItems.Add("0");
            lt.SubItems.Add("0");
            lt.SubItems.Add("0");
            listView1.Items.Add(lt);
            listView1.Refresh();
            return lt;
        }

        private bool savedata_file()
        {

            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = "Text files (*.txt)|*.txt|CSV files (*.csv)|*.csv|Excel files (*.xlsx)|*.xlsx";
            saveFileDialog.Title = "Save Data Record File";

            // Show the dialog and get the result
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Get the selected file name
                string filePath = saveFileDialog.FileName;

                // Determine the file type based on the extension
                string fileExtension = Path.GetExtension(filePath);

                if (fileExtension == ".txt" || fileExtension == ".csv")
                {
                    using (StreamWriter writer = new StreamWriter(filePath))
                    {
                        // Write the counter setting values
                        string title = "Esc2 counter sample data";
                        writer.WriteLine(title);

                        title = "Date: " + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        writer.WriteLine(title);
                        writer.WriteLine(counterNo);

                        title = "Counter setting:";
                        writer.WriteLine(title);

                        var lines = new List<string>();
                        lines.Add($"speed: {tb_speed.Text}");
                        lines.Add($"Sensitivity: {tb_sensitivity.Text}");
                        lines.Add($"HoriGate: {tb_horiGate.Text}");
                        lines.Add($"VertGate: {tb_verGate.Text}");
                        lines.Add($"Crop: {cb_Crop.Text}");

                        string counterSettings = string.Join(",", lines);
                        writer.WriteLine(counterSettings);

                        // Write blank line
                        writer.WriteLine(string.Empty);

                        // Write ListView data
                        // First, write headers
                        var headerLine = new List<string>();
                        for (int j = 0; j < listView1.Columns.Count; j++)
                        {
                            string header = listView1.Columns[j].Text;
                            headerLine.Add(header);
                        }
                        string headerRow = string.Join(",", headerLine);
                        writer.WriteLine(headerRow);

                        // Then, write rows
                        foreach (ListViewItem item in listView1.Items)
                        {
                            string rowString = string.Join(",", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text));
                            writer.WriteLine(rowString);
                        }
                    }
                    return true;
                }
                else if (fileExtension == ".xlsx")
                {
                    using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(filePath, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                    {
                        DocumentFormat.OpenXml.Packaging.WorkbookPart workbookPart = document.AddWorkbookPart();
                        workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();

                        DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                        DocumentFormat.OpenXml.Spreadsheet.SheetData sheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
                        worksheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(sheetData);

                        DocumentFormat.OpenXml.Spreadsheet.Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheets());
                        DocumentFormat.OpenXml.Spreadsheet.Sheet sheet = new DocumentFormat.OpenXml.Spreadsheet.Sheet()
                        {
                            Id = document.WorkbookPart.GetIdOfPart(worksheetPart),
                            SheetId = 1,
                            Name = "Esc2_data"
                        };
                        sheets.Append(sheet);

                        var lines = new List<List<string>>();
                        var title = new List<string>();
                        title.Add("Esc2 counter sample data");
                        lines.Add(title);

                        var dateLine = new List<string>();
                        dateLine.Add("Date: " + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                        lines.Add(dateLine);

                        var counterLine = new List<string>();
                        counterLine.Add(counterNo);
                        lines.Add(counterLine);

                        var counterAttribute = new List<string>();
                        counterAttribute.Add("Counter setting:");
                        lines.Add(counterAttribute);

                        var counterPara = new List<string>();
                        counterPara.Add($"Speed: {tb_speed.Text}");
                        counterPara.Add($"Sensitivity: {tb_sensitivity.Text}");
                        counterPara.Add($"HoriGate: {tb_horiGate.Text}");
                        counterPara.Add($"VertGate: {tb_verGate.Text}");
                        counterPara.Add($"Crop: {cb_Crop.Text}");
                        lines.Add(counterPara);

                        var blankLine = new List<string>();
                        blankLine.Add(string.Empty);
                        lines.Add(blankLine);

                        var attribute = new List<string>();
                        for (int i = 0; i < listView1.Columns.Count; i++)
                        {
                            string columnText = listView1.Columns[i].Text;
                            attribute.Add(columnText);
                        }
                        lines.Add(attribute);

                        foreach (ListViewItem item in listView1.Items)
                        {
                            var rowString = new List<string>();
                            foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                            {
                                rowString.Add(sub.Text);
                            }
                            lines.Add(rowString);

                        }

                        // Writing data

                        for (int rowIndex = 1; rowIndex <= lines.Count; rowIndex++)
                        {
                            DocumentFormat.OpenXml.Spreadsheet.Row openXml_row = new DocumentFormat.OpenXml.Spreadsheet.Row()
                            {
                                RowIndex = new DocumentFormat.OpenXml.UInt32Value((uint)rowIndex) // RowIndex is 1-based
                            };

                            for (int colIndex = 0; colIndex < lines[rowIndex - 1].Count; colIndex++)
                            {
                                string cellReference = GetExcelColumnName(colIndex + 1) + rowIndex.ToString();
                                DocumentFormat.OpenXml.Spreadsheet.Cell cell = new DocumentFormat.OpenXml.Spreadsheet.Cell()
                                {
                                    CellReference = cellReference,
                                    DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.String,
                                    CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(lines[rowIndex - 1][colIndex])
                                };
                                openXml_row.AppendChild(cell);
                            }
                            sheetData.AppendChild(openXml_row);
                        }
                        workbookPart.Workbook.Save();
                    }
                    return true;
                }
            }
            return false;
        }

        // Helper method to convert a column index to Excel column reference (A, B, ..., Z, AA, AB, ..., etc.)
        private string GetExcelColumnName(int columnIndex)
        {
            int dividend = columnIndex;
            string columnName = String.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }


        private void speed_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                MessageBox.Show("Only digit number !");
                e.Handled = true;  // Cancels the keypress event
                return;
            }

            // Check for the Enter key press
            if (e.KeyChar == (char)Keys.Enter)
            {
                int value;

                int.TryParse(tb_speed.Text, out value);
                if (value > 200)
                {
                    MessageBox.Show("Max speed is 200.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    value = 200;
                    return;
                }
                byte[] frame = StringToByteArray_speed(tb_speed.Text);
                esc2Serial.Write(frame, 0, frame.Length);
                string m_speedstr = System.Text.Encoding.ASCII.GetString(frame);
                logger.Log("Send:speed:" + m_speedstr, cLogger.LogLevel.INFO);

                if (!bt_done.Enabled)
                {
                    System.Threading.Thread.Sleep(200);

                    byte[] frame1 = StringToByteArray_command("Stop");
                    esc2Serial.Write(frame1, 0, frame1.Length);
                    string str1 = System.Text.Encoding.ASCII.GetString(frame1);
                    logger.Log("Send:Stop:" + str1, cLogger.LogLevel.INFO);
                }
            }
        }

        private void speed_Validating(object sender, CancelEventArgs e)
        {
            int value;

            if (int.TryParse(tb_speed.Text, out value) && value > 200)
            {
                MessageBox.Show("Max speed is 200.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;  // Prevents focus from shifting
            }

            if (String.IsNullOrEmpty(tb_speed.Text))
            {
                MessageBox.Show("Empty not allowed", "Please Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }


        private void upArrow_MouseClick(object sender, MouseEventArgs e)
        {
            int value;
            int.TryParse(tb_speed.Text, out value);
            value = value + 1;

            if (value > 200)
            {
                MessageBox.Show("Max speed is 200.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = 200;
            }
            tb_speed.Text = value.ToString();
        }

        private void downArrow_MouseClick(object sender, MouseEventArgs e)
        {
            int value;
            int.TryParse(tb_speed.Text, out value);
            value = value - 1;

            if (value < 0)
            {
                MessageBox.Show("Speed can not be less than 0.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = 0;
            }
            tb_speed.Text = value.ToString();
        }

        void IncreaseSpeed()
        {
            int value;
            int.TryParse(tb_speed.Text, out value);
            value = value + 1;

            if (value > 200)
            {
                MessageBox.Show("Max speed is 200.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = 200;
            }
            tb_speed.Text = value.ToString();
        }
        void DecreaseSpeed()
        {
            int value;
            int.TryParse(tb_speed.Text, out value);
            value = value - 1;

            if (value < 0)
            {
                MessageBox.Show("Speed can not be less than 0.", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = 0;
            }
            tb_speed.Text = value.ToString();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (sender == timer1)
            {
                if (tb_upArrow.Capture == true)
                {
                    IncreaseSpeed();
                }
                else if (bt_downArrow.Capture == true)
                {
                    DecreaseSpeed();
                }
            }
        }

        private void upArrow_MouseDown(object sender, MouseEventArgs e)
        {
            this.timer1.Start();
        }

        private void downArrow_MouseDown(object sender, MouseEventArgs e)
        {
            this.timer1.Start();
        }

        private void upArrow_MouseUp(object sender, MouseEventArgs e)
        {
            this.timer1.Stop();

            byte[] frame = StringToByteArray_speed(tb_speed.Text);
            esc2Serial.Write(frame, 0, frame.Length);
            string m_speedstr = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send:speed:" + m_speedstr, cLogger.LogLevel.INFO);

            if (!bt_done.Enabled)
            {
                System.Threading.Thread.Sleep(200);

                byte[] frame1 = StringToByteArray_command("Stop");
                esc2Serial.Write(frame1, 0, frame1.Length);
                string str1 = System.Text.Encoding.ASCII.GetString(frame1);
                logger.Log("Send:Stop:" + str1, cLogger.LogLevel.INFO);
            }
        }

        private void downArrow_MouseUp(object sender, MouseEventArgs e)
        {
            this.timer1.Stop();

            byte[] frame = StringToByteArray_speed(tb_speed.Text);
            esc2Serial.Write(frame, 0, frame.Length);
            string m_speedstr = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send:speed:" + m_speedstr, cLogger.LogLevel.INFO);

            if (!bt_done.Enabled)
            {
                System.Threading.Thread.Sleep(200);

                byte[] frame1 = StringToByteArray_command("Stop");
                esc2Serial.Write(frame1, 0, frame1.Length);
                string str1 = System.Text.Encoding.ASCII.GetString(frame1);
                logger.Log("Send:Stop:" + str1, cLogger.LogLevel.INFO);
            }
        }

        private void crop_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateCounterSet();
        }


        void disableControls()
        {
            grp_countmode.Enabled = false;
            speedDisable();
            bt_loadFile.Enabled = false;
            bt_disconnect.Enabled = false;
            bt_start.Enabled = false;
            bt_stop.Enabled = false;
            bt_dump.Enabled = false;
            bt_done.Enabled = false;
            bt_reset.Enabled = false;
            bt_zero.Enabled = false;
            bt_delete.Enabled = false;
            bt_delete.Visible = false;
            cb_packetID.Checked = false;
            cb_packetID.Enabled = false;
            cb_packetID.Visible = false;
        }
        void speedDisable()
        {
            tb_speed.Enabled = false;
            tb_upArrow.Enabled = false;
            bt_downArrow.Enabled = false;
        }

        void speedEnable()
        {
            tb_speed.Enabled = true;
            tb_upArrow.Enabled = true;
            bt_downArrow.Enabled = true;
        }

        void setControls_start()
        {
            bt_loadFile.Enabled = false;
            cb_Crop.Enabled = false;
            bt_start.Enabled = false;
            bt_stop.Enabled = true;
            bt_stop.Text = "Stop";
            bt_dump.Enabled = true;
            bt_done.Enabled = true;
            bt_reset.Enabled = true;
        }

        void enableControls()
        {
            grp_countmode.Enabled = true;
            tb_IDinput.Enabled = true;
            speedEnable();
            bt_loadFile.Enabled = true;
            bt_disconnect.Enabled = true;
            bt_dump.Enabled = true;
            bt_zero.Enabled = true;
            bt_connect.Enabled = false;
        }

        private void connect_Click(object sender, EventArgs e)
        {

            if (listView1.Items.Count > 0)
            {
                if(MessageBox.Show("Save sample's data?", "Save Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    savedata_file();
                }
                listitem_Clear();
            }


            int iConnected_times = 0;

            esc2Serial = new Esc2Serial(cb_com.Text, logger);
            if (!(esc2Serial.Open()))
            {
                MessageBox.Show("Failed initial to port:" + cb_com.Text);
                logger.Log("Failed initial to port:" + cb_com.Text, cLogger.LogLevel.INFO);
                return;
            }

            //ping the counter
            do
            {
                if (esc2Serial.ping() == true) break;
                iConnected_times++;
                System.Threading.Thread.Sleep(100);

            } while (iConnected_times < 3);


            if (iConnected_times == 3)
            {
                MessageBox.Show("Failed to connect to the counter\nCheck Com port or Black Cable !");
                logger.Log("Failed to connect to the counter\nCheck Com port or Black Cable !", cLogger.LogLevel.INFO);
                esc2Serial.Close();
                return;
            }
            enableControls();
            rd_totalizer.Checked = true;
            rd_totalizer.Enabled = false;
            rd_batch.Enabled = true;
            tb_IDinput.Focus();

            // Create and start the read thread
            readThread = new System.Threading.Thread(ReadData);
            readThread.Start();
            logger.Log("Connectted; thread run ReadData() function", cLogger.LogLevel.INFO);

            batchNo = 0;
            old_batchNo = 0;
            entryNo = 0;
            rowNo_curr = 0;

        }

        private void ReadData()
        {
            int start_pos = 0;
            int end_pos = 0;
            int temp_pos = 0;

            int batchNo_count = 0;
           
            // Mono disables the main window, and so the button, while a modal dialog shows.
            while (esc2Serial.IsOpen() && (bt_disconnect.Enabled == true || !Enabled))
            {
                string strRecv = esc2Serial.Get_data();
                if (strRecv != "")    // receive the command reply
                {
                    if (strRecv[1] == 'C' || strRecv[1] == 'c')
                    {
                        try
                        {
                            start_pos = strRecv.IndexOf((char)0x1f, 0);
                            end_pos = strRecv.IndexOf((char)0x03, start_pos + 1);
                            string substring = strRecv.Substring(start_pos + 1, end_pos - 1 - (start_pos + 1));

                            switch (substring)
                            {
                                case "Start":
                                case "Stop":
                                    break;
                                case "Dump":
                                    if (msgForm != null && !msgForm.IsDisposed)
                                    {
                                        if (msgForm.InvokeRequired)
                                        {
                                            msgForm.BeginInvoke((MethodInvoker)delegate () { msgForm.Close(); });
                                        }
                                        else
                                        {
                                            msgForm.Close();
                                        }
                                    }
                                    this.Invoke((MethodInvoker)delegate () { postDump(); });
                                    batchNo_count = 0;
                                    break;
                                case "Reset":
                                    batchNo_count = 0;
                                    break;
                                case "Repeat":
                                case "Zero":
                                    break;
                                case "Disconnect":
                                    this.Invoke((MethodInvoker)delegate () { disconnect_received(); });
                                    break;
                                case "B":
                                case "BatchF":
                                    batchNo_count++;
                                    this.Invoke((MethodInvoker)delegate () { tb_batchNo.Text = batchNo_count.ToString(); });
                                    this.Invoke((MethodInvoker)delegate ()
                                    {
                                        int itemindex = itemNew_List[rowNo_curr - 1].Index;
                                        itemState_List[itemindex] = "Done";
                                    });
                                    if (batchNo_count < batchNo)
                                    {
                                        this.Invoke((MethodInvoker)delegate () { itemNew_List[rowNo_curr - 1].BackColor = Color.BlueViolet; });
                                        if (!cb_packetID.Checked)
                                        {
                                            this.Invoke((MethodInvoker)delegate () { rowNo_curr++; itemNew_List[rowNo_curr - 1].BackColor = Color.Green; });
                                            this.Invoke((MethodInvoker)delegate () { itemNew_List[rowNo_curr - 1].EnsureVisible(); });
                                        }
                                    }
                                    else
                                    {
                                        this.Invoke((MethodInvoker)delegate () { itemNew_List[rowNo_curr - 1].BackColor = Color.BlueViolet; });
                                    }
                                    break;
                                case "E":
                                case "Empty":
                                    if (bAlarm == true && msgForm != null && !msgForm.IsDisposed)
                                    {
                                        if (msgForm.InvokeRequired)
                                        {
                                            msgForm.BeginInvoke((MethodInvoker)delegate () { msgForm.Close(); });
                                        }
                                        else
                                        {
                                            msgForm.Close();
                                        }
                                    }

                                    if (batchNo == batchNo_count)
                                    {
                                        if (bAutoDump == true)
                                        {
                                            this.Invoke((MethodInvoker)delegate () { System.Threading.Thread.Sleep(500); dump(); });
                                        }
                                        else
                                        {
                                            this.Invoke((MethodInvoker)delegate () { bt_dump.Enabled = true; });
                                        }
                                        bFinished = true;
                                        batchNo_count = 0;
                                    }
                                    else if (cb_packetID.Checked)
                                    {
                                        this.Invoke((MethodInvoker)delegate ()
                                        {
                                            tb_IDinput.Clear();
                                            tb_IDinput.Enabled = true;
                                            tb_IDinput.Focus();
                                        });
                                    }
                                    break;
                                case "F":
                                case "Full":
                                    if (bAlarm == true)
                                    {
                                        this.Invoke((MethodInvoker)delegate () { msgPopup("Warning", "Sample ready"); });
                                    }
                                    break;
                                default: break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Error:" + ex.Message);
                        }
                        finally
                        {
                            strRecv = "";
                            start_pos = end_pos = 0;
                        }
                    }
                    else if (strRecv[1] == 'D' || strRecv[1] == 'd')
                    {
                        try
                        {
                            start_pos = strRecv.IndexOf((char)0x1f, 0);
                            end_pos = strRecv.IndexOf((char)0x1f, start_pos + 1);
                            string kernel_No = strRecv.Substring(start_pos + 1, end_pos - (start_pos + 1));

                            temp_pos = strRecv.IndexOf((char)0x1f, end_pos + 1);
                            string packageNo = strRecv.Substring(end_pos + 1, temp_pos - (end_pos + 1));

                            this.Invoke((MethodInvoker)delegate () { tb_count.Text = kernel_No; });
                            this.Invoke((MethodInvoker)delegate () { tb_packageNo.Text = packageNo; });
                            start_pos = end_pos = 0;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Error:" + ex.Message);

                        }
                        finally
                        {
                            strRecv = "";
                            start_pos = end_pos = 0;
                        }
                    }
                }

                System.Threading.Thread.Sleep(20);
            }


            // The thread will exit when the loop is broken
            Console.WriteLine("Read thread exited !");
            logger.Log("Read thread exited !", cLogger.LogLevel.INFO);
        }

        private void msgPopup(string title, string msg)
        {
            // Check if the popup form is currently open
            if (msgForm != null && !msgForm.IsDisposed && msgForm.Visible)
            {
                return;
            }

            // Create the popup form
            msgForm = new messageForm(title, msg, this);
            msgForm.TopMost = true;
            // Show the form without blocking the caller
            msgForm.Show();
        }

        private void disconnect_Click(object sender, EventArgs e)
        {
            bt_disconnect.Enabled = false;
            while (!readThread.Join(20)) Application.DoEvents();   // ReadData may be waiting in Invoke

            if (esc2Serial.IsOpen())
            {
                byte[] frame = StringToByteArray_command("Disconnect");
                esc2Serial.Write(frame, 0, frame.Length);
                if (bt_done.Enabled == true)
                {
                    int lastIndex = listView1.Items.Count - 1;
                    ListViewItem item = listView1.Items[lastIndex];
                    item.SubItems[6].Text = tb_count.Text;
                    item.SubItems[7].Text = "Incomplete";
                    listView1.Items[listView1.Items.Count - 1].BackColor = Color.Brown;
                    itemState_List[lastIndex] = "Incomplete";
                }
            }

            esc2Serial.Dispose();

            disableControls();

            bt_connect.Enabled = true;
            cropCm_List.Clear();
            itemState_List.Clear();
            itemNew_List.Clear();
            batchNo = 0;
            entryNo = 0;
            rowNo_curr = 0;
            bFinished = false;
            logger.Log("back data to original", cLogger.LogLevel.INFO);
            readThread.Join();

            logger.Log("Send-->Disconnect !", cLogger.LogLevel.INFO);
        }

        private void disconnect_received()
        {
            esc2Serial.Dispose();
            disableControls();
            cropCm_List.Clear();
            itemState_List.Clear();
            itemNew_List.Clear();
            batchNo = 0;
            entryNo = 0;
            rowNo_curr = 0;
            bFinished = false;
            bt_disconnect.Enabled = false;
            bt_connect.Enabled = true;
        }

        private byte[] StringToByteArray_command(string str)
        {
            List<byte> byteList = new List<byte> { 0x02, 0x43, 0x1f }; // "STX", "C", then RS

            byteList.AddRange(Encoding.ASCII.GetBytes(str));

            byteList.Add(0x03); // ETX

            return byteList.ToArray();
        }

        private byte[] StringToByteArray_speed(string str)
        {
            List<byte> byteList = new List<byte> { 0x02, 0x43, 0x1f,0x4d}; // "STX", "C", then RS,then M

            byteList.AddRange(Encoding.ASCII.GetBytes(str));

            byteList.Add(0x03); // ETX

            return byteList.ToArray();
        }

        private byte[] StringToByteArray_Pcommand()
        {
            string speedoffset = string.Empty;
            // Create a list to hold the byte values
            List<byte> byteList = new List<byte>();

            // Add RS to the list
            byteList.Add(0x02); // STX
            byteList.Add(0x50); // "P"
            byteList.Add(0x1f); // RS


            // Convert the string to ASCII values and add to the list
            string cname = cb_Crop.Text;
            byteList.AddRange(Encoding.ASCII.GetBytes(cname));

            byteList.Add(0x1f); // RS

            if (rd_totalizer.Checked)
            {
                byteList.AddRange(Encoding.ASCII.GetBytes("1"));

                byteList.Add(0x1f); // RS

                byteList.AddRange(Encoding.ASCII.GetBytes("1"));

                byteList.Add(0x1f); // RS

                byteList.AddRange(Encoding.ASCII.GetBytes("0"));

                byteList.Add(0x1f); // RS

                // Add RS to the list
                byteList.Add(0x30); // "0"
                byteList.Add(0x1f); // RS

                byteList.Add(0x30); // "0"
                byteList.Add(0x1f); // RS

                byteList.Add(0x30); // "0"

                // Add RS to the list
                byteList.Add(0x1f); // RS

                byteList.AddRange(Encoding.ASCII.GetBytes(tb_speed.Text));

                byteList.Add(0x1f); // RS


                byteList.AddRange(Encoding.ASCII.GetBytes("Start"));

                byteList.Add(0x03); // ETX

                return byteList.ToArray();
            }
            else
            {
                int itemcount = 0;
                if (cb_packetID.Checked == true)
                {
                    itemcount = 1;
                    byteList.AddRange(Encoding.ASCII.GetBytes(itemcount.ToString()));

                    byteList.Add(0x1f); // RS

                    cropCm ccm = cropCm_List[rowNo_curr - 1];

                    string kernelNo = ccm.kernelNo_perpack;
                    byteList.AddRange(Encoding.ASCII.GetBytes(kernelNo));

                    byteList.Add(0x1f); // RS

                    string pNo = ccm.package_No;

                    byteList.AddRange(Encoding.ASCII.GetBytes(pNo));

                    byteList.Add(0x1f); // RS

                    int value;
                    if (string.IsNullOrEmpty(ccm.speed) || !int.TryParse(ccm.speed, out value))
                    {
                        speedoffset = tb_speed.Text;
                    }
                    else
                    {
                        speedoffset = ccm.speed;
                        int.TryParse(speedoffset, out value);
                        if (value > 200 || value <= 0)
                        {
                            speedoffset = "60";
                        }
                    }

                }
                else
                {
                    itemcount = batchNo;

                    byteList.AddRange(Encoding.ASCII.GetBytes(itemcount.ToString()));

                    byteList.Add(0x1f); // RS

                    for (int ii = 0; ii < itemcount; ii++)
                    {
                        cropCm ccm = cropCm_List[ii];

                        string kernelNo = ccm.kernelNo_perpack;
                        byteList.AddRange(Encoding.ASCII.GetBytes(kernelNo));

                        byteList.Add(0x1f); // RS

                        string pNo = ccm.package_No;

                        byteList.AddRange(Encoding.ASCII.GetBytes(pNo));

                        byteList.Add(0x1f); // RS

                        speedoffset = tb_speed.Text;
                    }
                }

                byteList.Add(0x30); // "0"

                byteList.Add(0x1f); // RS

                byteList.Add(0x30); // "0"

                byteList.Add(0x1f); // RS

                byteList.Add(0x30); // "0"

                byteList.Add(0x1f); // RS

                byteList.AddRange(Encoding.ASCII.GetBytes(speedoffset));

                byteList.Add(0x1f); // RS


                byteList.AddRange(Encoding.ASCII.GetBytes("Start"));

                byteList.Add(0x03); // ETX

                return byteList.ToArray();
            }
        }

        private void IDinput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                string str_ID = tb_IDinput.Text;
                str_ID = new string(str_ID.Where(c => char.IsLetterOrDigit(c) || c == ';').ToArray());
                tb_IDinput.Text = str_ID;


                if (bloadFile == true)
                {

                    if (batchNo == 0)
                    {

                        if (itemNew_List.Count > 0) itemNew_List.Clear();
                        if (cropCm_List.Count > 0) cropCm_List.Clear();

                        batchNo = get_sourceID(str_ID);

                        if (batchNo == 0)
                        {
                            MessageBox.Show("ID not found in listview");

                            tb_IDinput.Clear();
                            tb_IDinput.Focus();
                            return;
                        }
                        else if (batchNo == -1)
                        {
                            tb_IDinput.Clear();
                            tb_IDinput.Focus();
                            batchNo = 0;
                            return;

                        }
                        else
                        {
                            if (cb_packetID.Checked)
                            {
                                lb_ID.Text = "package ID:";
                                tb_IDinput.Clear();
                                tb_IDinput.Enabled = true;
                                return;
                            }
                            else
                            {
                                rowNo_curr = 1;
                                cb_packetID.Visible = false;
                                cb_packetID.Enabled = false;
                                start_Click(this, null);
                            }

                        }
                    }
                    else
                    {
                        int packetNo = get_packID(str_ID);
                        if (packetNo == -1)
                        {
                            tb_IDinput.Clear();
                            tb_IDinput.Enabled = true;
                            return;
                        }
                        else
                        {
                            rowNo_curr = packetNo;
                            cb_packetID.Visible = false;
                            cb_packetID.Enabled = false;
                            start_Click(this, null);
                        }
                    }
                }
                else
                {
                    if (rd_totalizer.Checked)
                    {
                        ListViewItem lt = listview_rowAdd(str_ID);
                        itemNew_List.Add(lt);
                        itemState_List.Add("Raw");
                        entryNo++;
                        rowNo_curr++;
                        lt.BackColor = Color.Green;
                        lt.SubItems[1].Text = str_ID;
                        setControls_start();

                        if (esc2Serial.IsOpen())
                        {
                            byte[] frame = StringToByteArray_Pcommand();
                            esc2Serial.Write(frame, 0, frame.Length);
                            tb_IDinput.Clear();
                            tb_IDinput.Enabled = false;
                            string strP = System.Text.Encoding.ASCII.GetString(frame);
                            logger.Log("Totalize command:" + strP, cLogger.LogLevel.INFO);
                        }
                        else
                        {
                            MessageBox.Show("Failed to send command to Counter\nBlack Cable connection!");
                            return;
                        }
                        lt.EnsureVisible();
                        return;
                    }
                    else
                    {
                        bool batchinput_loop = true;
                        cropCm_List.Clear();
                        itemNew_List.Clear();
                        entryNo = 0;
                        rowNo_curr = 0;
                        old_batchNo = batchNo = 0;
                        do
                        {
                            batchForm bForm = new batchForm(str_ID, old_batchNo + batchNo + 1, bLoc);
                            DialogResult d = bForm.ShowDialog();
                            if (d == DialogResult.OK || d == DialogResult.Retry)
                            {
                                ListViewItem lt = listview_rowAdd(str_ID);
                                itemNew_List.Add(lt);
                                itemState_List.Add("Raw");

                                lt.SubItems[1].Text = str_ID;
                                lt.SubItems[2].Text = cb_Crop.Text;
                                lt.SubItems[3].Text = bForm.getPackageNo();
                                lt.SubItems[4].Text = bForm.getSeedNo();
                                lt.SubItems[5].Text = bForm.getLocation();
                                lt.SubItems[6].Text = bForm.getComments();
                                lt.BackColor = Color.LightPink;
                                lt.EnsureVisible();
                                cropCm ccm = new cropCm();
                                ccm.cropName = cb_Crop.Text;
                                ccm.kernelNo_perpack = bForm.getSeedNo();
                                ccm.package_No = bForm.getPackageNo();
                                ccm.speed = tb_speed.Text;
                                cropCm_List.Add(ccm);
                                batchNo++;
                                entryNo++;
                                if (d == DialogResult.Retry)
                                {
                                    batchinput_loop = true;
                                }
                                else
                                {
                                    batchinput_loop = false;
                                }
                            }
                            else
                            {
                                batchinput_loop = false;

                                return;
                            }
                        }
                        while (batchinput_loop == true);

                        bt_delete.Text = "Delete";
                        bt_delete.Visible = true;
                        bt_delete.Enabled = true;

                        rowNo_curr = 1;

                        tb_IDinput.Enabled = false;
                        tb_IDinput.Clear();
                        bt_start.Enabled = true;
                        bt_start.Focus();
                    }
                }
            }
        }

        int get_sourceID(string s_ID)
        {
            int ID_Count = 0;
            int itemCount = listView1.Items.Count;

            for (int index = 0; index < itemCount; index++)
            {
                ListViewItem item = listView1.Items[index];

                if (item.SubItems[1].Text == s_ID)
                {
                    int rowN = item.Index;
                    if (itemState_List[rowN] == "Done")
                    {
                        MessageBox.Show("ID already done !");
                        tb_IDinput.Clear();
                        tb_IDinput.Focus();
                        return -1;
                    }
                    itemNew_List.Add(item);
                    cropCm ccm = new cropCm();
                    ccm.cropName = cb_Crop.Text;
                    if (item.SubItems[4].Text == "")
                    {
                        MessageBox.Show("Kernal number in packet must be greater than 0");
                        return -1;
                    }
                    ccm.kernelNo_perpack = item.SubItems[4].Text;
                    if (item.SubItems[3].Text == "")
                    {
                        MessageBox.Show("Package number can not be empty");
                        return -1;
                    }
                    ccm.package_No = item.SubItems[3].Text;
                    double feedSpeedoffsetValue;
                    if (!double.TryParse(tb_speed.Text, out feedSpeedoffsetValue) || feedSpeedoffsetValue <= 0)
                    {
                        ccm.speed = tb_speed.Text;
                    }
                    else
                    {
                        ccm.speed = item.SubItems[7].Text;
                    }
                    cropCm_List.Add(ccm);
                    item.BackColor = Color.LightBlue;
                    ID_Count++;
                }
            }
            return ID_Count;
        }
        int get_packID(string s_ID)
        {
            string[] s_Src = GetSeparator_ID(s_ID, separator);
            if (s_Src.Length == 1)
            {
                MessageBox.Show("Invalid delimiter. delimiter(;)");

                tb_IDinput.Clear();
                tb_IDinput.Focus();
                return -1;
            }

            if (itemNew_List[0].SubItems[1].Text != s_Src[1])
            {
                MessageBox.Show("Source ID not match !");
                return -1;
            }
            int index;
            for (index = 0; index < batchNo; index++)
            {
                ListViewItem item = itemNew_List[index];
                if (item.SubItems[2].Text == s_Src[0])
                {
                    int rowN = item.Index;
                    if (itemState_List[rowN] == "Done")
                    {
                        MessageBox.Show("ID already done !");
                        return -1;
                    }

                    return index + 1;
                }
            }

            if (index == batchNo)
            {
                MessageBox.Show("Packet ID not found!");
            }
            return -1;
        }

        private string[] GetSeparator_ID(string str, char separator)
        {
            if (!str.Contains(separator)) return new string[] { string.Empty };
            return str.Split(separator);
        }

        private void totalizer_Click(object sender, EventArgs e)
        {
            if (e == null)
            {
                rd_batch.Checked = false;
                rd_totalizer.Checked = true;
                rd_batch.Enabled = true;
                rd_totalizer.Enabled = false;
                cb_Crop.Enabled = true;
                bt_delete.Visible = false;
            }
            else
            {
                rd_totalizer.Enabled = false;
                rd_batch.Enabled = true;
                tb_IDinput.Enabled = true;
            }
            cb_packetID.Enabled = false;
            cb_packetID.Visible = false;
            cb_packetID.Checked = false;
            bt_delete.Visible = false;
            rowNo_curr = 0;
            batchNo = 0;
            itemNew_List.Clear();
            tb_IDinput.Clear();
            tb_IDinput.Focus();
        }

        private void batch_Click(object sender, EventArgs e)
        {
            if (e == null)
            {
                rd_batch.Checked = true;
                rd_totalizer.Checked = false;
                rd_batch.Enabled = false;
                rd_totalizer.Enabled = false;
                cb_Crop.Enabled = false;
                bt_delete.Text = "Delete";
                bt_delete.Visible = true;
                bt_delete.Enabled = true;
            }
            else
            {
                rd_batch.Enabled = false;
                rd_totalizer.Enabled = true;
                tb_IDinput.Enabled = true;
            }
            rowNo_curr = 0;
            itemNew_List.Clear();
            tb_IDinput.Clear();
            tb_IDinput.Focus();
        }

        private void dump_Click(object sender, EventArgs e)
        {
            dump();
        }

        private void dump()
        {
            messageForm shown = msgForm;
            while (true)
            {
                if (msgForm == null || msgForm.IsDisposed == true)
                {
                    break;
                }
                if (msgForm != shown) return;   // another Dump went out while this one waited
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }

            byte[] frame = StringToByteArray_command("Dump");
            esc2Serial.Write(frame, 0, frame.Length);

            string strdump = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Dump command:" + strdump, cLogger.LogLevel.INFO);

            msgPopup("Dump form", "Dumping...");
        }

        private void postDump()
        {
            if (bloadFile)
            {
                ListViewItem item = itemNew_List[rowNo_curr - 1];
                item.SubItems[6].Text = tb_count.Text;
                item.SubItems[7].Text = "Complete";
                item.BackColor = Color.BlueViolet;
                itemState_List[item.Index] = "Complete";
                tb_packageNo.Text = item.SubItems[3].Text;

                bFinished = false;

                saveInventory(item.SubItems[1].Text, tb_count.Text);
                old_batchNo = old_batchNo + batchNo;

                if (old_batchNo == listView1.Items.Count)
                {
                    endLoadedList();
                }
                else
                {
                    cb_packetID.Visible = true;
                    cb_packetID.Enabled = true;
                }

                bt_stop.Enabled = false;
                bt_reset.Enabled = false;
                bt_dump.Enabled = true;
                speedEnable();
                entryNo -= batchNo;
                batchNo = 0;
                if (cb_packetID.Checked)
                {
                    lb_ID.Text = "ID(Variety):";
                }
                tb_IDinput.Enabled = true;
                tb_IDinput.Clear();
                tb_IDinput.Focus();
                return;

            }
            if (rd_batch.Checked == true)
            {

                if (bFinished == true)
                {
                    ListViewItem item = itemNew_List[batchNo - 1];
                    item.SubItems[6].Text = tb_count.Text;
                    item.SubItems[7].Text = "Complete";
                    item.BackColor = Color.BlueViolet;
                    itemState_List[item.Index] = "Complete";

                    saveInventory(item.SubItems[1].Text, tb_count.Text);

                    tb_packageNo.Text = item.SubItems[3].Text;

                    bt_delete.Visible = true;
                    bt_delete.Enabled = true;
                    bt_delete.Text = "Repeat";
                    bFinished = false;
                    bt_done.Enabled = false;
                    bt_stop.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_dump.Enabled = true;
                    speedEnable();
                    rowNo_curr = 0;
                    tb_IDinput.Enabled = true;
                    tb_IDinput.Clear();
                    tb_IDinput.Focus();
                    return;
                }
                if (rowNo_curr > 0)
                {
                    for (int mm = rowNo_curr; mm <= batchNo; mm++)
                    {
                        ListViewItem item = itemNew_List[mm - 1];
                        item.SubItems[6].Text = tb_count.Text;
                        item.SubItems[7].Text = "Incomplete";
                        item.BackColor = Color.Brown;
                        itemState_List[item.Index] = "Incomplete";
                    }

                    bt_start.Enabled = false;
                    bt_done.Enabled = false;
                    bt_stop.Enabled = false;
                    bt_reset.Enabled = false;
                    bt_dump.Enabled = true;
                    tb_IDinput.Enabled = true;
                    rowNo_curr = 0;
                    tb_IDinput.Clear();
                    tb_IDinput.Focus();
                }
            }
            else if (rd_totalizer.Checked)
            {
                System.Threading.Thread.Sleep(500);
                tb_IDinput.Enabled = true;
                tb_IDinput.Clear();
                tb_IDinput.Focus();
            }
        }

        private void done_Click(object sender, EventArgs e)
        {
            byte[] frame = StringToByteArray_command("Reset");
            esc2Serial.Write(frame, 0, frame.Length);
            string str = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send:Done:" + str, cLogger.LogLevel.INFO);
            System.Threading.Thread.Sleep(500);
            if (rd_batch.Checked)
            {
                int batchLines = batchNo;
                if (bFinished == true)
                {
                    ListViewItem item = itemNew_List[batchNo - 1];
                    item.SubItems[6].Text = "no dump";
                    item.SubItems[7].Text = "Complete";
                    item.BackColor = Color.BlueViolet;
                    itemState_List[item.Index] = "Complete";
                    item.EnsureVisible();
                }
                else if (batchNo == 1 && bloadFile == true)
                {
                    ListViewItem item = itemNew_List[rowNo_curr - 1];
                    item.SubItems[4].Text = tb_count.Text;
                    item.SubItems[6].Text = tb_count.Text;
                    item.SubItems[7].Text = "Totalize";
                    item.BackColor = Color.BlueViolet;
                    itemState_List[item.Index] = "Done";
                    item.EnsureVisible();

                    saveInventory(item.SubItems[1].Text, tb_count.Text);
                }
                else
                {
                    for (int mm = rowNo_curr; mm <= batchLines; mm++)
                    {
                        ListViewItem item = itemNew_List[mm - 1];
                        item.SubItems[6].Text = tb_count.Text;
                        item.SubItems[7].Text = "inComplete";
                        item.BackColor = Color.Brown;
                        itemState_List[item.Index] = "Incomplete";
                        item.EnsureVisible();
                    }
                }
                speedEnable();
                batchNo = 0;
                entryNo -= batchLines;
                old_batchNo = old_batchNo + batchLines;
                rowNo_curr = 0;
            }
            else if (rd_totalizer.Checked == true)
            {
                ListViewItem item = itemNew_List[rowNo_curr - 1];
                item.SubItems[6].Text = tb_count.Text;
                item.SubItems[7].Text = "Complete";
                item.BackColor = Color.BlueViolet;
                itemState_List[item.Index] = "Done";
                item.EnsureVisible();

                saveInventory(item.SubItems[1].Text, tb_count.Text);
                cb_Crop.Enabled = true;
            }

            bFinished = false;
            bt_done.Enabled = false;
            bt_stop.Enabled = false;
            bt_reset.Enabled = false;
            tb_IDinput.Enabled = true;
            tb_IDinput.Clear();
            tb_IDinput.Focus();
        }

        private void saveInventory(string keyStr, string inventoryNo)
        {
            sInventory inventory = new sInventory(cb_Crop.Text, inventoryNo, DateTime.Now.ToString("yyyy-MM-dd"));

            // Check if the key exists
            if (d_inventory.ContainsKey(keyStr))
            {//Key exists
                d_inventory[keyStr] = inventory;
            }
            else
            {//Key does not exist
                d_inventory.Add(keyStr, inventory);
            }
        }
        private void zero_Click(object sender, EventArgs e)
        {
            byte[] frame = StringToByteArray_command("Zero");
            esc2Serial.Write(frame, 0, frame.Length);

            string str = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send:Zero:" + str, cLogger.LogLevel.INFO);
            tb_count.Text = "0";
        }

        private void stop_Click(object sender, EventArgs e)
        {
            if (bt_stop.Text == "Stop")
            {
                byte[] frame = StringToByteArray_command("Stop");
                esc2Serial.Write(frame, 0, frame.Length);
                string str = System.Text.Encoding.ASCII.GetString(frame);
                logger.Log("Send-->Stop: " + str, cLogger.LogLevel.INFO);

                bt_stop.Text = "Continue";
            }
            else
            {
                byte[] frame = StringToByteArray_command("Start");
                esc2Serial.Write(frame, 0, frame.Length);
                string str = System.Text.Encoding.ASCII.GetString(frame);
                logger.Log("Send-->Continue: " + str, cLogger.LogLevel.INFO);

                bt_stop.Text = "Stop";
            }
        }

        private void reset_Click(object sender, EventArgs e)
        {

            byte[] frame = StringToByteArray_command("Reset");
            esc2Serial.Write(frame, 0, frame.Length);
            string str = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send-->Reset: " + str, cLogger.LogLevel.INFO);

            clear_curData();
            itemNew_List.Clear();
            bt_reset.Enabled = false;
            bt_done.Enabled = false;
            bt_stop.Enabled = false;
            if (rd_totalizer.Checked) cb_Crop.Enabled = true;
            tb_IDinput.Clear();
            batchNo = 0;
            entryNo = 0;
            rowNo_curr = 0;
            tb_IDinput.Enabled = true;
            tb_IDinput.Focus();
        }

        void listitem_Clear()
        {
            listView1.Items.Clear();
            itemNew_List.Clear();
            itemState_List.Clear();
            tb_IDinput.Clear();
            batchNo = 0;
            entryNo = 0;
            rowNo_curr = 0;
            if (bloadFile) endLoadedList();
        }
        void endLoadedList()
        {
            rd_totalizer.Enabled = true;
            cb_Crop.Enabled = true;
            bt_loadFile.Enabled = !bt_connect.Enabled;   // Load file only while connected
            bt_done.Enabled = false;
            bloadFile = false;
        }
        void clear_curData()
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].BackColor == Color.LightPink && itemNew_List.Contains(listView1.Items[i]))
                {
                    listView1.Items.RemoveAt(i);
                    itemState_List.RemoveAt(i);
                    i--;
                }
            }
        }

        private void start_Click(object sender, EventArgs e)
        {
            byte[] frame = StringToByteArray_Pcommand();
            esc2Serial.Write(frame, 0, frame.Length);
            string str = System.Text.Encoding.ASCII.GetString(frame);
            logger.Log("Send--> Start:" + str, cLogger.LogLevel.INFO);

            tb_batchNo.Text = "1";
            tb_packageNo.Text = "1";

            ListViewItem item = itemNew_List[rowNo_curr - 1];
            item.BackColor = Color.Green;
            item.EnsureVisible();
            speedDisable();
            bt_start.Enabled = false;
            bt_dump.Enabled = false;
            bt_delete.Enabled = false;
            bt_delete.Visible = false;
            tb_IDinput.Enabled = false;
            bt_done.Enabled = true;
            bt_reset.Enabled = true;
            bt_stop.Text = "Stop";
        }

        private void delete_Click(object sender, EventArgs e)
        {
            if (bt_delete.Text == "Repeat")
            {
                rowNo_curr = 1;
                itemNew_List.Clear();

                string packedID = tb_IDinput.Text;

                if (packedID == "") packedID = listView1.Items[listView1.Items.Count - 1].SubItems[1].Text;

                for (int i = 0; i < entryNo; i++)
                {
                    ListViewItem item = listview_rowAdd(packedID);
                    itemNew_List.Add(item);
                    itemState_List.Add("Raw");

                    item.SubItems[1].Text = packedID;
                    cropCm ccm = cropCm_List[i];
                    item.SubItems[2].Text = cb_Crop.Text;
                    item.SubItems[3].Text = ccm.package_No;
                    item.SubItems[4].Text = ccm.kernelNo_perpack;
                    item.BackColor = Color.LightPink;

                }
                listView1.EnsureVisible(listView1.Items.Count - 1);
                bt_delete.Visible = true;
                bt_delete.Enabled = true;


                tb_IDinput.Enabled = false;

                tb_IDinput.Clear();
                bt_start.Enabled = true;
                bt_start.Focus();
                return;
            }
            if (bloadFile == true)
            {
                for (int i = 0; i < entryNo; i++)
                {
                    listView1.Items.RemoveAt(listView1.Items.Count - 1);

                    itemState_List.RemoveAt(itemState_List.Count - 1);
                }
                batchNo = 0;
                entryNo = 0;
                totalizer_Click(this, null);
                bt_start.Enabled = false;
                bt_done.Enabled = false;
                bt_stop.Enabled = false;
                bt_loadFile.Enabled = true;
                bloadFile = false;
                logger.Log("New items in listview have been deleted", cLogger.LogLevel.INFO);
                return;
            }
            listView1.Items.RemoveAt(listView1.Items.Count - 1);
            itemNew_List.RemoveAt(itemNew_List.Count - 1);
            itemState_List.RemoveAt(itemState_List.Count - 1);
            batchNo--;
            entryNo--;

            if (entryNo == 0)
            {
                itemNew_List.Clear();
                batchNo = 0;
                bt_delete.Enabled = false;
                bt_delete.Visible = false;
                bt_start.Enabled = false;
                bt_done.Enabled = false;
                bt_stop.Enabled = false;
                tb_IDinput.Enabled = true;
                tb_IDinput.Clear();
                tb_IDinput.Focus();
            }
        }

        private void openSampleRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "Text files (*.txt)|*.txt|CSV files (*.csv)|*.csv|Excel Files (*.xlsx)|*.xlsx";
            openFileDialog.Title = "Open Sample Data Record File";
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDialog.FileName;
                recodfileForm rForm = new recodfileForm(fileName,logger);
                rForm.TopMost = true;
                rForm.ShowDialog();
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                if (MessageBox.Show("Clear items in the List after saving", "Save Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (savedata_file())
                    {
                        listitem_Clear();
                    }
                }
                else
                {
                    savedata_file();
                }
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                if (MessageBox.Show("Clear items in the List after printing", "Print Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (printdata_file())
                    {
                        listitem_Clear();
                    }
                }
                else
                {
                    printdata_file();
                }
            }
        }


        private bool printdata_file()
        {

            PrintDocument printDocument = new PrintDocument();
            printDocument.BeginPrint += PrintDocument_BeginPrint;
            printDocument.PrintPage += PrintDocument_PrintPage;

            // Show the PrintDialog and allow the user to select a printer
            PrintDialog printDialog = new PrintDialog
            {
                Document = printDocument
            };

            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Start printing
                printDocument.Print();
                return true;
            }
            return false;
        }

        private int currentPrintPage = 0;
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            currentPrintPage = 0;
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            int linesPerPage = 20;
            int startIndex = currentPrintPage * linesPerPage;

            for (int i = startIndex; i < Math.Min(startIndex + linesPerPage, listView1.Items.Count); i++)
            {
                ListViewItem item = listView1.Items[i];
                string line = string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text));
                e.Graphics.DrawString(line, Font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top + (i - startIndex) * Font.Height);
            }

            currentPrintPage++;
            e.HasMorePages = currentPrintPage * linesPerPage < listView1.Items.Count;
        }

        private void setCounterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setupForm setForm = new setupForm(bAlarm, bAutoDump, bLoc);
            setForm.TopMost = true;
            if (setForm.ShowDialog() == DialogResult.OK)
            {
                bAlarm = setForm.bAlarm;
                bAutoDump = setForm.bAutodump;
                bLoc = setForm.bLock;
                msgForm = null;
            }
        }

        private void editSeedParaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filePath = Path.Combine(exePath, "essential file", "SeedPara.txt");

            editSeed t_seedform = new editSeed(d_seedPara,filePath);
            t_seedform.TopMost = true;
            if(t_seedform.ShowDialog()== DialogResult.OK)
            {
                d_seedPara = t_seedform.getSeedPara();
                updateCropPara();
            }
        }

        void updateCropPara()
        {
            cb_Crop.Items.Clear();

            foreach (var item in d_seedPara)
            {
                cb_Crop.Items.Add(item.Key);
            }

            if (cb_Crop.Items.Count > 0)
            {
                cb_Crop.SelectedIndex = 0;
            }

            updateCounterSet();
        }

        private void InventorycheckMenuItem_Click(object sender, EventArgs e)
        {
            Inventory checkform = new Inventory(exePath);
            checkform.TopMost = true;
            checkform.ShowDialog();
        }

        private void counterNoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int length = counterNo.Length;
            string lastChar = counterNo.Substring(length - 1);
            CounterNo counterNoform = new CounterNo(lastChar);
            counterNoform.TopMost = true;
            if (counterNoform.ShowDialog() == DialogResult.OK)
            {
                counterNo = "Esc2 seed counter " + counterNoform.CounterNumber;
            }
        }

        private void form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {

                DialogResult result = MessageBox.Show("Are you sure you want to exit?", "Confirm Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                if (bt_connect.Enabled == false)
                {
                    disconnect_Click(null, null);
                }

                using (StreamWriter writer = new StreamWriter(exePath + "\\essential file\\esc2_inventory.txt", false))
                {
                    // Write initial data
                    string title = "/*         Inventory file";
                    writer.WriteLine(title);
                    title = "*       Create: " + DateTime.Now.ToString("yyyy-MM-dd");
                    writer.WriteLine(title);
                    title = "*First column: source_ID\n";
                    writer.Write(title);
                    title = "*Second column: crop";
                    writer.WriteLine(title);
                    title = "*Third column: seed number";
                    writer.WriteLine(title);
                    title = "*Fourth column: date";
                    writer.WriteLine(title);
                    title = "*/";
                    writer.WriteLine(title);

                    foreach (var item in d_inventory)
                    {
                        string key = item.Key;
                        sInventory inventory = item.Value;
                        string str = key + "," + inventory.cropName + "," + inventory.seedNo + "," + inventory.savedDate;
                        writer.WriteLine(str);
                    }
                    logger.Log("Inventory data has been saved!", cLogger.LogLevel.INFO);
                }

            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void reviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Extract column names from the original ListView
            var originalColumns = new List<string>();
            for (int i = 0; i < listView1.Columns.Count; i++)
            {
                originalColumns.Add(listView1.Columns[i].Text);
            }

            // Extract items from the Review ListView
            var reviewItems = new List<ListViewItem>();

            int num = 0;
            for (int i = 0; i < itemState_List.Count; i++)
            {
                if (itemState_List[i] != "Raw")
                {
                    reviewItems.Add(listView1.Items[i]);
                    num++;
                }
            }
            if (num == 0) { MessageBox.Show("No items to review"); return; }

            // Create and show the new form displaying the Review ListView
            cItemsreview t_review = new cItemsreview(originalColumns, reviewItems,logger,counterNo);
            t_review.TopMost = true;
            t_review.ShowDialog();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logfileForm editform = new logfileForm(logger, exePath);
            editform.TopMost = true;
            editform.ShowDialog();
        }
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pdfPath = exePath + "\\ESC2-TSR USER MANUAL.pdf";

            // Check if the file exists
            if (File.Exists(pdfPath))
            {
                // Start the process with the default PDF viewer
                Process.Start(new ProcessStartInfo(Program.isMono ? "xdg-open" : pdfPath, Program.isMono ? "\"" + pdfPath.Replace('\\', '/') + "\"" : "")
                {
                    UseShellExecute = true
                });
            }
            else
            {
                MessageBox.Show("Manual file not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Esc2protocolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pdfPath = exePath + "\\Esc2 rs232 communication protocol.pdf";

            // Check if the file exists
            if (File.Exists(pdfPath))
            {
                // Start the process with the default PDF viewer
                Process.Start(new ProcessStartInfo(Program.isMono ? "xdg-open" : pdfPath, Program.isMono ? "\"" + pdfPath.Replace('\\', '/') + "\"" : "")
                {
                    UseShellExecute = true
                });
            }
            else
            {
                MessageBox.Show(" Esc2 rs232 communication protocol file not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void aboutEsc2SeedCounterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutForm = new About();
            aboutForm.TopMost = true;
            aboutForm.ShowDialog();
        }


        private void cb_packetID_CheckedChanged(object sender, EventArgs e)
        {
            if (!cb_packetID.Checked)
            {
                lb_ID.Text = "ID(Variety):";
            }

            tb_IDinput.Clear();
            tb_IDinput.Enabled = true;
            tb_IDinput.Focus();
        }
    }
}
