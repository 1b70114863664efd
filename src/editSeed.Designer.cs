namespace Esc2_counter_remote
{
    partial class editSeed
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgv_seed;
        private System.Windows.Forms.Panel pn_buttons;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_cancel;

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
            this.dgv_seed = new System.Windows.Forms.DataGridView();
            this.pn_buttons = new System.Windows.Forms.Panel();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_seed)).BeginInit();
            this.pn_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_seed
            // 
            this.dgv_seed.ColumnCount = 5;
            this.dgv_seed.Columns[0].HeaderText = "Crop";
            this.dgv_seed.Columns[1].HeaderText = "Speed";
            this.dgv_seed.Columns[2].HeaderText = "Sensitivity";
            this.dgv_seed.Columns[3].HeaderText = "HoriGate";
            this.dgv_seed.Columns[4].HeaderText = "VertGate";
            this.dgv_seed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_seed.Name = "dgv_seed";
            this.dgv_seed.TabIndex = 0;
            // 
            // pn_buttons
            // 
            this.pn_buttons.Controls.Add(this.bt_ok);
            this.pn_buttons.Controls.Add(this.bt_cancel);
            this.pn_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_buttons.Name = "pn_buttons";
            this.pn_buttons.Size = new System.Drawing.Size(600, 55);
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(180, 10);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(100, 35);
            this.bt_ok.TabIndex = 1;
            this.bt_ok.Text = "OK";
            this.bt_ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(310, 10);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(100, 35);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "Cancel";
            // 
            // editSeed
            // 
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Controls.Add(this.dgv_seed);
            this.Controls.Add(this.pn_buttons);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "editSeed";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Seed Para";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_seed)).EndInit();
            this.pn_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
