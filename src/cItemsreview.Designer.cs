namespace Esc2_counter_remote
{
    partial class cItemsreview
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lb_counterNo;
        private System.Windows.Forms.ListView lv_review;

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
            this.lb_counterNo = new System.Windows.Forms.Label();
            this.lv_review = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lb_counterNo
            // 
            this.lb_counterNo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb_counterNo.Name = "lb_counterNo";
            this.lb_counterNo.Size = new System.Drawing.Size(900, 30);
            // 
            // lv_review
            // 
            this.lv_review.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_review.FullRowSelect = true;
            this.lv_review.GridLines = true;
            this.lv_review.Name = "lv_review";
            this.lv_review.View = System.Windows.Forms.View.Details;
            // 
            // cItemsreview
            // 
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.lv_review);
            this.Controls.Add(this.lb_counterNo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "cItemsreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Completed items review";
            this.ResumeLayout(false);
        }
    }
}
