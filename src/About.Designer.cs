namespace Esc2_counter_remote
{
    partial class About
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lb_name;
        private System.Windows.Forms.Label lb_version;
        private System.Windows.Forms.Label lb_text;
        private System.Windows.Forms.Button bt_ok;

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
            this.lb_name = new System.Windows.Forms.Label();
            this.lb_version = new System.Windows.Forms.Label();
            this.lb_text = new System.Windows.Forms.Label();
            this.bt_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_name
            // 
            this.lb_name.AutoSize = true;
            this.lb_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.lb_name.Location = new System.Drawing.Point(20, 20);
            this.lb_name.Name = "lb_name";
            this.lb_name.Text = "Esc2 Seed Counter";
            // 
            // lb_version
            // 
            this.lb_version.AutoSize = true;
            this.lb_version.Location = new System.Drawing.Point(22, 60);
            this.lb_version.Name = "lb_version";
            this.lb_version.Text = "version 3.0";
            // 
            // lb_text
            // 
            this.lb_text.AutoSize = true;
            this.lb_text.Location = new System.Drawing.Point(22, 90);
            this.lb_text.Name = "lb_text";
            this.lb_text.Text = "Remote control of the Esc2 seed counter over RS232";
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.Location = new System.Drawing.Point(190, 130);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(100, 35);
            this.bt_ok.TabIndex = 0;
            this.bt_ok.Text = "OK";
            // 
            // About
            // 
            this.AcceptButton = this.bt_ok;
            this.ClientSize = new System.Drawing.Size(480, 185);
            this.Controls.Add(this.lb_name);
            this.Controls.Add(this.lb_version);
            this.Controls.Add(this.lb_text);
            this.Controls.Add(this.bt_ok);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Esc2 Seed Counter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
