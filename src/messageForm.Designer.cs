namespace Esc2_counter_remote
{
    partial class messageForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lb_message;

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
            this.lb_message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lb_message
            // 
            this.lb_message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_message.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.lb_message.Name = "lb_message";
            this.lb_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // messageForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 140);
            this.Controls.Add(this.lb_message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "messageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
