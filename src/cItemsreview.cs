/*
 * Shows the given rows in a separate list. It adds one 100-pixel column per header, clones each
 * row in with the list's own background, and logs the row count at INFO.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Shows copies of the rows that are no longer Raw, under the main list's columns.
    /// </summary>
    public partial class cItemsreview : Form
    {
        public cItemsreview(List<string> columns, List<ListViewItem> items, cLogger logger, string counterNo)
        {
            InitializeComponent();
            lb_counterNo.Text = counterNo;
            foreach (string column in columns)
            {
                lv_review.Columns.Add(column, 100);
            }
            foreach (ListViewItem item in items)
            {
                // A ListViewItem can belong to only one ListView, so the original cannot be added
                // while it is still in the main list.
                ListViewItem copy = (ListViewItem)item.Clone();
                copy.BackColor = lv_review.BackColor;
                lv_review.Items.Add(copy);
            }
            logger.Log("Completed items review: " + items.Count + " items", cLogger.LogLevel.INFO);
        }
    }
}
