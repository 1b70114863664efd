/*
 * Loads the whole log file into a read-only text box and scrolls to its end.
 */
using System.IO;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Shows log file/log.log, read while the logger may still append to it.
    /// </summary>
    public partial class logfileForm : Form
    {
        public logfileForm(cLogger logger, string exePath)
        {
            InitializeComponent();
            string filepath = Path.Combine(exePath, "log file", "log.log");
            // When the logger writes to this same file, this entry is already included in the text
            // read below.
            logger.Log("Log file review", cLogger.LogLevel.INFO);
            // FileShare.ReadWrite allows the open while another handle is still writing to the
            // file.
            using (var stream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                tb_log.Text = reader.ReadToEnd();
            }
            // Placing the caret at the end and scrolling to it shows the newest lines first.
            tb_log.SelectionStart = tb_log.TextLength;
            tb_log.ScrollToCaret();
        }
    }
}
