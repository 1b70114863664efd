/*
 * Fills a details list from the inventory text file beside the executable, one comma-separated
 * line per row.
 */
using System.IO;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Shows essential file/esc2_inventory.txt: source ID, crop, seed number and date a row.
    /// </summary>
    public partial class Inventory : Form
    {
        public Inventory(string exePath)
        {
            InitializeComponent();
            string filepath = Path.Combine(exePath, "essential file", "esc2_inventory.txt");
            if (!File.Exists(filepath))
            {
                MessageBox.Show("esc2_inventory.txt not found !");
                // If the file is missing, the constructor returns and the list stays empty.
                return;
            }
            foreach (string line in File.ReadAllLines(filepath))
            {
                // RemoveEmptyEntries drops empty fields, so "A,,B,C,D" fills the four columns with
                // A, B, C, D; a line with fewer than four non-empty fields is skipped, and any
                // extra fields are ignored.
                string[] parts = line.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4)
                {
                    lv_inventory.Items.Add(new ListViewItem(new[] { parts[0], parts[1], parts[2], parts[3] }));
                }
            }
        }
    }
}
