/*
 * Reads a saved sample record into a header-less list. The file extension picks the parser: .xlsx
 * goes through the Open XML SDK, and anything else is read as comma-separated text. Both paths
 * build a list of string rows. If reading fails, the error is shown and logged, and any rows read
 * before the failure are still displayed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    /// <summary>
    /// Shows a sample record saved by Option > Save (.txt, .csv or .xlsx), one file row a list row.
    /// </summary>
    public partial class recodfileForm : Form
    {
        public recodfileForm(string fileName, cLogger logger)
        {
            InitializeComponent();
            this.Text = "Sample record: " + Path.GetFileName(fileName);

            List<List<string>> rows = new List<List<string>>();
            try
            {
                if (Path.GetExtension(fileName).ToLowerInvariant() == ".xlsx")
                {
                    using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(fileName, false))
                    {
                        var workbookPart = document.WorkbookPart;
                        // Only the first sheet in workbook order is read.
                        var sheet = workbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>().First();
                        var worksheetPart = (DocumentFormat.OpenXml.Packaging.WorksheetPart)workbookPart.GetPartById(sheet.Id);
                        foreach (var row in worksheetPart.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>())
                        {
                            // Only the cell elements stored in the row are taken, so a row missing
                            // stored cells for empty positions shifts its later values left.
                            rows.Add(row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(cell => Form1.GetCellValue(workbookPart, cell)).ToList());
                        }
                    }
                }
                else
                {
                    foreach (string line in File.ReadAllLines(fileName))
                    {
                        // The split has no quote handling, so a,"b,c" becomes three cells.
                        rows.Add(line.Split(',').ToList());
                    }
                }
                logger.Log("Open sample record: " + fileName, cLogger.LogLevel.INFO);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The file could not be read: " + ex.Message);
                logger.Log("The file could not be read: " + ex.Message, cLogger.LogLevel.INFO);
            }

            // Columns are sized to the widest row, and shorter rows leave their trailing cells
            // blank. The empty check is needed because Max throws on an empty sequence.
            int columnCount = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            for (int i = 0; i < columnCount; i++)
            {
                lv_record.Columns.Add("", 120);
            }
            foreach (List<string> row in rows)
            {
                lv_record.Items.Add(new ListViewItem(row.ToArray()));
            }
        }
    }
}
