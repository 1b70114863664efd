namespace Esc2_counter_remote
{
    partial class setupForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox cb_alarm;
        private System.Windows.Forms.CheckBox cb_autodump;
        private System.Windows.Forms.CheckBox cb_lock;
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
            this.cb_alarm = new System.Windows.Forms.CheckBox();
            this.cb_autodump = new System.Windows.Forms.CheckBox();
            this.cb_lock = new System.Windows.Forms.CheckBox();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cb_alarm
            // 
            this.cb_alarm.AutoSize = true;
            this.cb_alarm.Location = new System.Drawing.Point(25, 20);
            this.cb_alarm.Name = "cb_alarm";
            this.cb_alarm.TabIndex = 0;
            this.cb_alarm.Text = "Alarm (Sample ready message)";
            // 
            // cb_autodump
            // 
            this.cb_autodump.AutoSize = true;
            this.cb_autodump.Location = new System.Drawing.Point(25, 55);
            this.cb_autodump.Name = "cb_autodump";
            this.cb_autodump.TabIndex = 1;
            this.cb_autodump.Text = "Auto dump";
            // 
            // cb_lock
            // 
            this.cb_lock.AutoSize = true;
            this.cb_lock.Location = new System.Drawing.Point(25, 90);
            this.cb_lock.Name = "cb_lock";
            this.cb_lock.TabIndex = 2;
            this.cb_lock.Text = "Location input in batch lines";
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.Location = new System.Drawing.Point(60, 135);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(100, 35);
            this.bt_ok.TabIndex = 3;
            this.bt_ok.Text = "OK";
            this.bt_ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(180, 135);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(100, 35);
            this.bt_cancel.TabIndex = 4;
            this.bt_cancel.Text = "Cancel";
            // 
            // setupForm
            // 
            this.AcceptButton = this.bt_ok;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(340, 190);
            this.Controls.Add(this.cb_alarm);
            this.Controls.Add(this.cb_autodump);
            this.Controls.Add(this.cb_lock);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "setupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Counter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
