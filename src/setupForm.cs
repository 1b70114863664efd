using System;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Counter options: alarm popups, auto dump after Empty, and location input in batch lines.
    /// </summary>
    public partial class setupForm : Form
    {
        public bool bAlarm;
        public bool bAutodump;
        public bool bLock;

        public setupForm(bool alarm, bool autodump, bool loc)
        {
            InitializeComponent();
            cb_alarm.Checked = bAlarm = alarm;
            cb_autodump.Checked = bAutodump = autodump;
            cb_lock.Checked = bLock = loc;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            bAlarm = cb_alarm.Checked;
            bAutodump = cb_autodump.Checked;
            bLock = cb_lock.Checked;
        }
    }
}
