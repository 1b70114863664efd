namespace Esc2_counter_remote
{
    partial class recodfileForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lv_record;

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
            this.lv_record = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lv_record
            // 
            this.lv_record.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_record.FullRowSelect = true;
            this.lv_record.GridLines = true;
            this.lv_record.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_record.Name = "lv_record";
            this.lv_record.View = System.Windows.Forms.View.Details;
            // 
            // recodfileForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.lv_record);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "recodfileForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
