/*
 * Tests the main form's start-up state and its Option, View and Help menus with no counter
 * attached. The tests read or change files beside the executable: the seed parameter file, the
 * inventory file, the log and the manual. Tests that change one of these either restore it in a
 * finally block or rewrite it before the form starts. AddRows fills the list view and the form's
 * itemState_List together, so menus that save, review or print work on finished rows without a
 * count being run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Esc2_counter_remote.Tests
{
    /// <summary>
    /// The start and the Option, View and Help menus, without a counter.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Several tests depend on this file's crop list and values. The seed parameter edit test
        /// rewrites it, then restores the saved text so that later starts see the original crops
        /// again.
        /// </summary>
        static readonly string SeedParaPath = Path.Combine(Ui.ExeDir, "essential file", "SeedPara.txt");
        /// <summary>
        /// The start test deletes this file so that the form must create it. The inventory test
        /// overwrites it with a single record before the form starts.
        /// </summary>
        static readonly string InventoryPath = Path.Combine(Ui.ExeDir, "essential file", "esc2_inventory.txt");

        /// <summary>
        /// Puts finished rows into the list, as a count leaves them.
        /// </summary>
        static void AddRows(Form1 form, params string[] states)
        {
            // Each row fills the columns in the order of the saved record header: No, ID, seed,
            // pack number, count per pack, an empty location, remainder and the given state.
            var list = Ui.Get<ListView>(form, "listView1");
            foreach (string state in states)
            {
                // Numbers follow on from rows already present, and the ID repeats the number.
                // Adding three states to an empty list gives rows 1, 2 and 3 with IDs ID1, ID2 and
                // ID3.
                int no = list.Items.Count + 1;
                list.Items.Add(new ListViewItem(new[] { no.ToString(), "ID" + no, "Wheat", "1", "100", "", "100", state }));
                // Each state is also appended to itemState_List, so that list stays the same
                // length and in the same order as the list view rows.
                form.itemState_List.Add(state);
            }
        }

        /// <summary>
        /// Flattens each item into the texts of all its subitems, first column included, so index 1
        /// of each array is the ID column.
        /// </summary>
        static List<string[]> Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        }

        [Fact]
        public void Start_loads_crops_and_settings_creates_inventory_and_writes_log()
        {
            // Deleting the inventory first means the start must create a new file. The header and
            // log assertions after the form closes depend on that.
            File.Delete(InventoryPath);
            Ui.WithForm(f =>
            {
                var crops = Ui.Get<ComboBox>(f, "cb_Crop");
                // These expected crops, defaults and button states assume the unmodified seed
                // parameter file. A start button that is disabled while connect stays enabled
                // reflects that no counter is connected.
                Assert.Equal(new[] { "Wheat", "Corn", "Soybean", "Canola" }, crops.Items.Cast<string>());
                Assert.Equal("Wheat", crops.Text);
                Assert.Equal("180", Ui.Get<TextBox>(f, "tb_speed").Text);
                Assert.Equal("5", Ui.Get<TextBox>(f, "tb_sensitivity").Text);
                Assert.False(Ui.Get<Button>(f, "bt_start").Enabled);
                Assert.True(Ui.Get<Button>(f, "bt_connect").Enabled);
            });
            Assert.StartsWith("/*         Inventory file", File.ReadAllText(InventoryPath));
            Assert.Contains("New Inventory file has been created!", File.ReadAllText(Path.Combine(Ui.ExeDir, "log file", "log.log")));
        }

        [Fact]
        public void Crop_choice_updates_counter_settings()
        {
            Ui.WithForm(f =>
            {
                // Choosing a crop must refill all four setting boxes at once. The expected values
                // are the ones stored for Corn.
                Ui.Get<ComboBox>(f, "cb_Crop").SelectedItem = "Corn";
                Assert.Equal("120", Ui.Get<TextBox>(f, "tb_speed").Text);
                Assert.Equal("6", Ui.Get<TextBox>(f, "tb_sensitivity").Text);
                Assert.Equal("14", Ui.Get<TextBox>(f, "tb_horiGate").Text);
                Assert.Equal("14", Ui.Get<TextBox>(f, "tb_verGate").Text);
            });
        }

        [Fact]
        public void Save_as_txt_and_xlsx_then_open_sample_record_of_each()
        {
            Ui.WithForm(f =>
            {
                // Two finished rows are added, so each saved record holds rows 1 and 2.
                AddRows(f, "Complete", "Complete");
                foreach (string ext in new[] { ".txt", ".xlsx" })
                {
                    string path = Ui.TempPath("record" + ext);
                    // Answering No to clearing keeps both rows in the list. That lets the second
                    // format save the same rows, and the final count check still find two.
                    Ui.Answering(() => Ui.Menu(f, "saveToolStripMenuItem"), Ui.Message("Clear items in the List after saving", "No"), Ui.File(path));
                    List<string[]> shown = null;
                    Ui.Answering(() => Ui.Menu(f, "openSampleRecordToolStripMenuItem"), Ui.File(path), form =>
                    {
                        shown = Rows(Ui.Get<ListView>(form, "lv_record"));
                        form.Close();
                    });
                    // In the reopened record, row 0 is the title, 1 the date, 2 the counter name
                    // and 4 the crop. Row 6 is the column header and the data rows start at 7, so
                    // row 8 is the second finished row.
                    Assert.Equal("Esc2 counter sample data", shown[0][0]);
                    Assert.StartsWith("Date: ", shown[1][0]);
                    Assert.Equal("Esc2 seed counter1", shown[2][0]);
                    Assert.Contains("Crop: Wheat", shown[4]);
                    Assert.Equal(new[] { "No", "I.D.(Variety)", "Seed", "PackNo", "Num/P", "Location", "Remainder", "Commnets" }, shown[6]);
                    Assert.Equal(new[] { "2", "ID2", "Wheat", "1", "100", "", "100", "Complete" }, shown[8]);
                }
                Assert.Equal(2, Ui.Get<ListView>(f, "listView1").Items.Count);
            });
        }

        [Fact]
        public void Set_counter_returns_the_choices()
        {
            Ui.WithForm(f =>
            {
                // Pressing OK must copy each checkbox into bAlarm, bAutoDump and bLoc on the main
                // form.
                Ui.Answering(() => Ui.Menu(f, "setCounterToolStripMenuItem"), form =>
                {
                    Assert.True(Ui.Get<CheckBox>(form, "cb_alarm").Checked);
                    Ui.Get<CheckBox>(form, "cb_autodump").Checked = false;
                    Ui.Get<CheckBox>(form, "cb_lock").Checked = true;
                    Ui.Click("OK")(form);
                });
                Assert.True(f.bAlarm);
                Assert.False(f.bAutoDump);
                Assert.True(f.bLoc);

                // Cancel must discard the unchecked alarm box, so bAlarm stays true.
                Ui.Answering(() => Ui.Menu(f, "setCounterToolStripMenuItem"), form =>
                {
                    Ui.Get<CheckBox>(form, "cb_alarm").Checked = false;
                    Ui.Click("Cancel")(form);
                });
                Assert.True(f.bAlarm);
            });
        }

        [Fact]
        public void Edit_seed_para_updates_crops_and_is_read_at_the_next_start()
        {
            // The file is read before any change, so the finally block can put it back even when
            // an assertion fails.
            string saved = File.ReadAllText(SeedParaPath);
            try
            {
                Ui.WithForm(f =>
                {
                    Ui.Answering(() => Ui.Menu(f, "editSeedParaToolStripMenuItem"), form =>
                    {
                        var grid = Ui.Get<DataGridView>(form, "dgv_seed");
                        Assert.Equal(5, grid.Rows.Count);
                        // Row 0, column 1 holds the first crop's speed. After OK, the text box for
                        // the selected Wheat crop shows 99.
                        grid.Rows[0].Cells[1].Value = "99";
                        grid.Rows.Add("Rye", "100", "4", "8", "8");
                        Ui.Click("OK")(form);
                    });
                    Assert.Equal("99", Ui.Get<TextBox>(f, "tb_speed").Text);
                    Assert.Contains("Rye", Ui.Get<ComboBox>(f, "cb_Crop").Items.Cast<string>());
                });
                // A second form reads the file that the OK wrote. It holds five crops, the
                // original four plus Rye, and Rye's sensitivity of 4 comes from the added row.
                Ui.WithForm(f =>
                {
                    Assert.Equal(5, Ui.Get<ComboBox>(f, "cb_Crop").Items.Count);
                    Assert.Equal("99", Ui.Get<TextBox>(f, "tb_speed").Text);
                    Ui.Get<ComboBox>(f, "cb_Crop").SelectedItem = "Rye";
                    Assert.Equal("4", Ui.Get<TextBox>(f, "tb_sensitivity").Text);

                    Ui.Answering(() => Ui.Menu(f, "editSeedParaToolStripMenuItem"), form =>
                    {
                        // A non-digit value must make OK show the digit-only message. The test
                        // then cancels, so the file keeps the earlier edit until the finally block
                        // restores it.
                        Ui.Get<DataGridView>(form, "dgv_seed").Rows[1].Cells[2].Value = "x";
                        Ui.Click("OK")(form);
                    }, Ui.Message("Only digit number !"), Ui.Click("Cancel"));
                });
            }
            finally
            {
                File.WriteAllText(SeedParaPath, saved);
            }
        }

        [Fact]
        public void Counter_no_is_written_into_the_saved_record()
        {
            Ui.WithForm(f =>
            {
                Ui.Answering(() => Ui.Menu(f, "counterNoToolStripMenuItem"), form =>
                {
                    // The default counter number of 1 is the one behind the "counter1" text
                    // expected in the other tests.
                    Assert.Equal(1, Ui.Get<NumericUpDown>(form, "nud_counterNo").Value);
                    Ui.Get<NumericUpDown>(form, "nud_counterNo").Value = 3;
                    Ui.Click("OK")(form);
                });
                AddRows(f, "Complete");
                string path = Ui.TempPath("counterno.csv");
                Ui.Answering(() => Ui.Menu(f, "saveToolStripMenuItem"), Ui.Click("No"), Ui.File(path));
                // The third line of the saved file holds the counter name with the chosen number
                // 3.
                Assert.Equal("Esc2 seed counter 3", File.ReadAllLines(path)[2]);
            });
        }

        [Fact]
        public void Completed_items_review_shows_copies_of_the_finished_rows()
        {
            Ui.WithForm(f =>
            {
                // With an empty list, the review shows only a message.
                Ui.Answering(() => Ui.Menu(f, "reviewToolStripMenuItem"), Ui.Message("No items to review"));

                // The states are Complete, Raw and Done. The review lists ID1 and ID3 and leaves
                // out the Raw row, while the main list keeps all three rows.
                AddRows(f, "Complete", "Raw", "Done");
                List<string[]> shown = null;
                Ui.Answering(() => Ui.Menu(f, "reviewToolStripMenuItem"), form =>
                {
                    Assert.Equal("Esc2 seed counter1", Ui.Get<Label>(form, "lb_counterNo").Text);
                    shown = Rows(Ui.Get<ListView>(form, "lv_review"));
                    form.Close();
                });
                Assert.Equal(new[] { "ID1", "ID3" }, shown.Select(r => r[1]));
                Assert.Equal(3, Ui.Get<ListView>(f, "listView1").Items.Count);
            });
        }

        [Fact]
        public void Inventory_check_shows_the_inventory_file()
        {
            // The record after the comment block is split on commas. The first field becomes the
            // d_inventory key and the third field its seedNo.
            File.WriteAllLines(InventoryPath, new[] { "/*", "*/", "S7,Corn,250,2026-12-01" });
            Ui.WithForm(f =>
            {
                Assert.Equal("250", f.d_inventory["S7"].seedNo);
                List<string[]> shown = null;
                Ui.Answering(() => Ui.Menu(f, "iDVarietyToolStripMenuItem"), form =>
                {
                    shown = Rows(Ui.Get<ListView>(form, "lv_inventory"));
                    form.Close();
                });
                // The inventory window must show exactly one row, with the four fields in file
                // order.
                Assert.Equal(new[] { "S7", "Corn", "250", "2026-12-01" }, Assert.Single(shown));
            });
        }

        [Fact]
        public void Log_file_review_shows_the_log()
        {
            Ui.WithForm(f =>
            {
                string text = null;
                Ui.Answering(() => Ui.Menu(f, "editToolStripMenuItem"), form =>
                {
                    text = Ui.Get<TextBox>(form, "tb_log").Text;
                    form.Close();
                });
                // The text must hold both the start-up entry and the entry for the log review
                // itself.
                Assert.Contains("[INFO] Load seed parameters from file: ", text);
                Assert.Contains("[INFO] Log file review", text);
            });
        }

        [Fact]
        public void About_names_the_program_and_version()
        {
            Ui.WithForm(f =>
            {
                Ui.Answering(() => Ui.Menu(f, "aboutEsc2SeedCounterToolStripMenuItem"), Ui.Click("OK", "version 3.0"));
            });
        }

        [Fact]
        public void Exit_asks_for_confirmation()
        {
            Ui.WithForm(f =>
            {
                // Answering No leaves the form open, and Yes must close and dispose it.
                Ui.Answering(() => Ui.Menu(f, "exitToolStripMenuItem"), Ui.Message("Are you sure you want to exit?", "No"));
                Assert.True(f.Visible);
                Ui.Answering(() => Ui.Menu(f, "exitToolStripMenuItem"), Ui.Click("Yes"));
                Assert.True(f.IsDisposed);
            });
        }

        [Fact]
        public void Print_makes_a_pdf_page_for_each_twenty_rows()
        {
            // Runs the printer stub script, found four levels above the executable directory, and
            // waits for it before printing.
            Process.Start("bash", Path.Combine(Ui.ExeDir, "..", "..", "..", "..", "stubs", "printer.sh")).WaitForExit();
            string pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(pdfDir);
            // Files already in the folder are remembered, so only a new PDF counts.
            var before = new HashSet<string>(Directory.GetFiles(pdfDir));
            Ui.WithForm(f =>
            {
                // Twenty-five rows at twenty rows a page give two pages: 20 rows, then 5.
                AddRows(f, Enumerable.Repeat("Complete", 25).ToArray());
                Ui.Answering(() => Ui.Menu(f, "printToolStripMenuItem"), Ui.Message("Clear items in the List after printing", "No"), Ui.Click("OK"));
            });
            string pdf = null;
            // Polls up to 300 times at 100 ms, about 30 seconds. A file counts only once it
            // contains the end marker, which skips a PDF still being written.
            for (int i = 0; i < 300 && pdf == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                pdf = Directory.GetFiles(pdfDir).FirstOrDefault(p => !before.Contains(p) && File.ReadAllText(p).Contains("%%EOF"));
            }
            Assert.NotNull(pdf);
            // The character class after Page excludes the "/Pages" tree object, so only the page
            // objects are counted.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf), @"/Type\s*/Page[^s]").Count);
            // The "-" argument makes pdftotext write to standard output. The first line is row 1,
            // and the empty location column adds no word.
            var text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
            Assert.StartsWith("1 ID1 Wheat 1 100 100 Complete\n", text);
        }

        [Fact]
        public void Help_manual_goes_to_the_viewer_and_a_missing_file_gives_the_message()
        {
            string bin = Directory.CreateDirectory(Path.GetDirectoryName(Ui.TempPath("opened.txt")) + "/bin").FullName;
            string record = Ui.TempPath("opened.txt");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > " + record + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            string manual = Path.Combine(Ui.ExeDir, "ESC2-TSR USER MANUAL.pdf");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Ui.WithForm(f =>
                {
                    Ui.Menu(f, "manualToolStripMenuItem");
                    // The viewer runs as its own process, so the test waits until the record file
                    // has content before comparing it with the manual path.
                    Ui.WaitFor(() => File.Exists(record) && File.ReadAllText(record) != "", "the viewer");
                    Assert.Equal(manual, File.ReadAllText(record));

                    // With the manual renamed, the menu must report a missing file. The finally
                    // block moves it back so later tests and runs still find it.
                    File.Move(manual, manual + ".away");
                    try
                    {
                        Ui.Answering(() => Ui.Menu(f, "manualToolStripMenuItem"), Ui.Message("Manual file not found."));
                    }
                    finally
                    {
                        File.Move(manual + ".away", manual);
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
