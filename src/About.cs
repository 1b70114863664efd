/*
 * Modal dialog that shows the program name, version and description and is closed by OK.
 */
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
