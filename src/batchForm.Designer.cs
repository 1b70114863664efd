namespace Esc2_counter_remote
{
    partial class batchForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lb_id;
        private System.Windows.Forms.Label l_packageNo;
        private System.Windows.Forms.Label l_seedNo;
        private System.Windows.Forms.Label l_location;
        private System.Windows.Forms.Label l_comments;
        private System.Windows.Forms.NumericUpDown nud_packageNo;
        private System.Windows.Forms.NumericUpDown nud_seedNo;
        private System.Windows.Forms.TextBox tb_location;
        private System.Windows.Forms.TextBox tb_comments;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_next;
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
            this.lb_id = new System.Windows.Forms.Label();
            this.l_packageNo = new System.Windows.Forms.Label();
            this.l_seedNo = new System.Windows.Forms.Label();
            this.l_location = new System.Windows.Forms.Label();
            this.l_comments = new System.Windows.Forms.Label();
            this.nud_packageNo = new System.Windows.Forms.NumericUpDown();
            this.nud_seedNo = new System.Windows.Forms.NumericUpDown();
            this.tb_location = new System.Windows.Forms.TextBox();
            this.tb_comments = new System.Windows.Forms.TextBox();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_next = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_packageNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_seedNo)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_id
            // 
            this.lb_id.AutoSize = true;
            this.lb_id.Location = new System.Drawing.Point(20, 15);
            this.lb_id.Name = "lb_id";
            // 
            // l_packageNo
            // 
            this.l_packageNo.AutoSize = true;
            this.l_packageNo.Location = new System.Drawing.Point(20, 52);
            this.l_packageNo.Name = "l_packageNo";
            this.l_packageNo.Text = "Package No.";
            // 
            // l_seedNo
            // 
            this.l_seedNo.AutoSize = true;
            this.l_seedNo.Location = new System.Drawing.Point(20, 89);
            this.l_seedNo.Name = "l_seedNo";
            this.l_seedNo.Text = "Seeds per package";
            // 
            // l_location
            // 
            this.l_location.AutoSize = true;
            this.l_location.Location = new System.Drawing.Point(20, 126);
            this.l_location.Name = "l_location";
            this.l_location.Text = "Location";
            // 
            // l_comments
            // 
            this.l_comments.AutoSize = true;
            this.l_comments.Location = new System.Drawing.Point(20, 163);
            this.l_comments.Name = "l_comments";
            this.l_comments.Text = "Comments";
            // 
            // nud_packageNo
            // 
            this.nud_packageNo.Location = new System.Drawing.Point(180, 50);
            this.nud_packageNo.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nud_packageNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_packageNo.Name = "nud_packageNo";
            this.nud_packageNo.Size = new System.Drawing.Size(180, 26);
            this.nud_packageNo.TabIndex = 0;
            this.nud_packageNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nud_seedNo
            // 
            this.nud_seedNo.Location = new System.Drawing.Point(180, 87);
            this.nud_seedNo.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nud_seedNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_seedNo.Name = "nud_seedNo";
            this.nud_seedNo.Size = new System.Drawing.Size(180, 26);
            this.nud_seedNo.TabIndex = 1;
            this.nud_seedNo.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // tb_location
            // 
            this.tb_location.Location = new System.Drawing.Point(180, 124);
            this.tb_location.Name = "tb_location";
            this.tb_location.Size = new System.Drawing.Size(180, 26);
            this.tb_location.TabIndex = 2;
            // 
            // tb_comments
            // 
            this.tb_comments.Location = new System.Drawing.Point(180, 161);
            this.tb_comments.Name = "tb_comments";
            this.tb_comments.Size = new System.Drawing.Size(180, 26);
            this.tb_comments.TabIndex = 3;
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_ok.Location = new System.Drawing.Point(20, 210);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(100, 35);
            this.bt_ok.TabIndex = 4;
            this.bt_ok.Text = "OK";
            // 
            // bt_next
            // 
            this.bt_next.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.bt_next.Location = new System.Drawing.Point(140, 210);
            this.bt_next.Name = "bt_next";
            this.bt_next.Size = new System.Drawing.Size(100, 35);
            this.bt_next.TabIndex = 5;
            this.bt_next.Text = "Next";
            // 
            // bt_cancel
            // 
            this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_cancel.Location = new System.Drawing.Point(260, 210);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(100, 35);
            this.bt_cancel.TabIndex = 6;
            this.bt_cancel.Text = "Cancel";
            // 
            // batchForm
            // 
            this.AcceptButton = this.bt_ok;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(380, 265);
            this.Controls.Add(this.lb_id);
            this.Controls.Add(this.l_packageNo);
            this.Controls.Add(this.l_seedNo);
            this.Controls.Add(this.l_location);
            this.Controls.Add(this.l_comments);
            this.Controls.Add(this.nud_packageNo);
            this.Controls.Add(this.nud_seedNo);
            this.Controls.Add(this.tb_location);
            this.Controls.Add(this.tb_comments);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.bt_next);
            this.Controls.Add(this.bt_cancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "batchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nud_packageNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_seedNo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
