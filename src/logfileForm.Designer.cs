namespace Esc2_counter_remote
{
    partial class logfileForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tb_log;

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
            this.tb_log = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_log
            // 
            this.tb_log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_log.Multiline = true;
            this.tb_log.Name = "tb_log";
            this.tb_log.ReadOnly = true;
            this.tb_log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_log.WordWrap = false;
            // 
            // logfileForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.tb_log);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.Name = "logfileForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log file review";
            this.ResumeLayout(false);
        }
    }
}
