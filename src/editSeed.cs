/*
 * Grid editor for per-crop parameters. The constructor adds one row per dictionary entry. OK
 * validates every row, rewrites the file and only then exposes the new dictionary through
 * getSeedPara.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Edits the crops and their speed, sensitivity, hori gate and vert gate; OK saves them to
    /// the given path in the format LoadSeedParas reads.
    /// </summary>
    public partial class editSeed : Form
    {
        private string filePath;
        /// <summary>
        /// Stays empty until OK succeeds, so after Cancel getSeedPara returns an empty dictionary.
        /// </summary>
        private Dictionary<string, List<string>> d_seedPara = new Dictionary<string, List<string>>();

        public editSeed(Dictionary<string, List<string>> seedPara, string filePath)
        {
            InitializeComponent();
            this.filePath = filePath;
            foreach (var item in seedPara)
            {
                // Each list needs at least four values; only the first four are shown.
                dgv_seed.Rows.Add(item.Key, item.Value[0], item.Value[1], item.Value[2], item.Value[3]);
            }
        }

        public Dictionary<string, List<string>> getSeedPara()
        {
            return d_seedPara;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            var seedPara = new Dictionary<string, List<string>>();
            var lines = new List<string> { "/*", "Crop name, feed speed (0-200), sensitivity, feed gate hori, feed gate vert", "*/" };
            foreach (DataGridViewRow row in dgv_seed.Rows)
            {
                string crop = Convert.ToString(row.Cells[0].Value)?.Trim();
                // Skips the grid's blank new-entry row and rows that have no crop name.
                if (row.IsNewRow || string.IsNullOrEmpty(crop)) continue;

                var values = new List<string>();
                for (int i = 1; i < 5; i++)
                {
                    int value;
                    // Columns 1 to 4 must parse as non-negative ints, so "12a" or "-3" is
                    // rejected. The first bad cell returns before anything is written, so the file
                    // is never partly saved.
                    if (!int.TryParse(Convert.ToString(row.Cells[i].Value), out value) || value < 0)
                    {
                        MessageBox.Show("Only digit number ! (" + crop + ", " + dgv_seed.Columns[i].HeaderText + ")");
                        return;
                    }
                    values.Add(value.ToString());
                }
                // For a repeated crop name, the last row wins in the dictionary, but both lines
                // are written to the file.
                seedPara[crop] = values;
                lines.Add(crop + "," + string.Join(",", values));
            }
            File.WriteAllLines(filePath, lines);
            d_seedPara = seedPara;
            DialogResult = DialogResult.OK;
        }
    }
}
