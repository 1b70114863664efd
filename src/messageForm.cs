using System.Drawing;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Modeless notice ("Sample ready", "Dumping..."); Form1 closes it when the counter answers.
    /// </summary>
    public partial class messageForm : Form
    {
        public messageForm(string title, string msg, Form1 owner)
        {
            InitializeComponent();
            this.Text = title;
            this.lb_message.Text = msg;
            this.Location = new Point(owner.Left + (owner.Width - this.Width) / 2, owner.Top + (owner.Height - this.Height) / 2);
        }
    }
}
