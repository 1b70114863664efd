/*
 * Holds the state shared by the form's handlers and its serial read thread, and builds the form in
 * a fixed order: create the logger, create the controls, then fill the COM port and crop lists and
 * the inventory before locking the controls.
 */
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using System.Security.Policy;

namespace Esc2_counter_remote
{
    public partial class Form1 : Form
    {
        private Esc2Serial esc2Serial;
        private messageForm msgForm = null;
        private System.Threading.Thread readThread;
        private cLogger logger;
        string exePath;
        private int batchNo = 0;
        private int entryNo = 0;
        /// <summary>
        /// 1-based position in itemNew_List of the current item, read as itemNew_List[rowNo_curr -
        /// 1]; 0 means no current item.
        /// </summary>
        private int rowNo_curr = 0;
        private int old_batchNo = 0;

        public Form1()
        {
            exePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string rlogPath = exePath + "\\log file\\log.log";
            logger = new cLogger(rlogPath);


            // Must come before the loaders, since they fill cb_com and cb_Crop.
            InitializeComponent();

            UpdateComPorts();

            LoadSeedParas();

            LoadInventory();

            // Controls stay locked until connect_Click reaches the counter.
            disableControls();

            FormClosing += new FormClosingEventHandler(form1_FormClosing);
        }
    }
}
