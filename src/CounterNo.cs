using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Asks the counter number written into saved records; starts at the number now in use.
    /// </summary>
    public partial class CounterNo : Form
    {
        public CounterNo(string lastChar)
        {
            InitializeComponent();
            int value;
            if (int.TryParse(lastChar, out value) && value >= 1)
            {
                nud_counterNo.Value = value;
            }
        }

        public string CounterNumber
        {
            get { return nud_counterNo.Value.ToString(); }
        }
    }
}
