using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// One package line of a batch count. OK ends the batch, Next (Retry) asks for another line.
    /// </summary>
    public partial class batchForm : Form
    {
        public batchForm(string id, int rowNo, bool loc)
        {
            InitializeComponent();
            this.Text = "Batch line " + rowNo;
            this.lb_id.Text = "ID: " + id;
            this.tb_location.Enabled = loc;
        }

        public string getPackageNo()
        {
            return nud_packageNo.Value.ToString();
        }

        public string getSeedNo()
        {
            return nud_seedNo.Value.ToString();
        }

        public string getLocation()
        {
            return tb_location.Text;
        }

        public string getComments()
        {
            return tb_comments.Text;
        }
    }
}
