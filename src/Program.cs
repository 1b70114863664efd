using System;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    static class Program
    {
        /// <summary>
        /// Under Mono the serial link reads the port itself (no DataReceived) and the Help items
        /// hand their documents to xdg-open (no shell-execute of a document).
        /// </summary>
        internal static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
