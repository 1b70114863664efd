namespace Esc2_counter_remote
{
    partial class CounterNo
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label l_counterNo;
        private System.Windows.Forms.NumericUpDown nud_counterNo;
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
            this.l_counterNo = new System.Windows.Forms.Label();
            this.nud_counterNo = new System.Windows.Forms.NumericUpDown();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_counterNo)).BeginInit();
            this.SuspendLayout();
            // 
            // l_counterNo
            // 
            this.l_counterNo.AutoSize = true;
            this.l_counterNo.Location = new System.Drawing.Point(20, 25);
            this.l_counterNo.Name = "l_counterNo";
            this.l_counterNo.Text = "Counter No.";
            // 
            // nud_counterNo
            // 
            this.nud_counterNo.Location = new System.Drawing.Point(140, 22);
            this.nud_counterNo.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            this.nud_counterNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_counterNo.Name = "nud_counterNo";
            this.nud_counterNo.Size = new System.Drawing.Size(80, 26);
            this.nud_counterNo.TabIndex = 0;
            this.nud_counterNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.Location = new System.Drawing.Point(20, 70);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(100, 35);
            this.bt_ok.TabIndex = 1;
            this.bt_ok.Text = "OK";
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(140, 70);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(100, 35);
            this.bt_cancel.TabIndex = 2;
            this.bt_cancel.Text = "Cancel";
            // 
            // CounterNo
            // 
            this.AcceptButton = this.bt_ok;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(265, 125);
            this.Controls.Add(this.l_counterNo);
            this.Controls.Add(this.nud_counterNo);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_cancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CounterNo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Counter No";
            ((System.ComponentModel.ISupportInitialize)(this.nud_counterNo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
