namespace Esc2_counter_remote
{
    partial class Inventory
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lv_inventory;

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
            this.lv_inventory = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lv_inventory
            // 
            this.lv_inventory.Columns.Add("Source ID", 150);
            this.lv_inventory.Columns.Add("Crop", 120);
            this.lv_inventory.Columns.Add("Seed number", 120);
            this.lv_inventory.Columns.Add("Date", 120);
            this.lv_inventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_inventory.FullRowSelect = true;
            this.lv_inventory.GridLines = true;
            this.lv_inventory.Name = "lv_inventory";
            this.lv_inventory.View = System.Windows.Forms.View.Details;
            // 
            // Inventory
            // 
            this.ClientSize = new System.Drawing.Size(540, 400);
            this.Controls.Add(this.lv_inventory);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Name = "Inventory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Inventory check";
            this.ResumeLayout(false);
        }
    }
}
