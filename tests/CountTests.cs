/*
 * Drives Form1 end to end against a Counter that plays the device over a pty, checking both what
 * the form shows and each frame the program writes to the counter. Every test opens a Counter,
 * runs its steps inside Ui.WithForm, and reads the program's frames in order with counter.Next, so
 * asserting one frame also checks that no other frame came before it. The helpers reach the form's
 * controls by name and raise protected input handlers by reflection. Ui.Answering pairs an action
 * with handlers for the dialogs that action is expected to bring up. Checks on the inventory file
 * run only after Ui.WithForm has returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Sheet = DocumentFormat.OpenXml.Spreadsheet;

namespace Esc2_counter_remote.Tests
{
    /// <summary>
    /// The count jobs, through Form1 and the real Esc2Serial over a pty, the test playing the
    /// counter.
    /// </summary>
    public class CountTests
    {
        /// <summary>
        /// Selects the counter's port and clicks Connect. The enabled Disconnect button is the sign
        /// that both the open and the ping worked, so later steps can assume a live link.
        /// </summary>
        static void Connect(Form1 f, Counter counter)
        {
            Ui.Get<ComboBox>(f, "cb_com").Text = counter.AppPort;
            Ui.Get<Button>(f, "bt_connect").PerformClick();
            Assert.True(Ui.Get<Button>(f, "bt_disconnect").Enabled);
        }

        /// <summary>
        /// Raises a key on a control, as typing it does.
        /// </summary>
        static void Key(Control control, Keys key)
        {
            // OnKeyDown is protected on Control, so it is looked up with NonPublic | Instance and
            // invoked on the control itself. This raises the control's KeyDown handlers the same
            // way a real key would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        static void Type(Control control, char c)
        {
            // Does the same with OnKeyPress and a character, which is how the speed box receives
            // the '\r' and 'a' in the feed speed test.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyPressEventArgs(c) });
        }

        static void Mouse(Control control, string what)
        {
            // Builds the method name from what, so "MouseClick" calls OnMouseClick and "MouseUp"
            // calls OnMouseUp. The arguments give a single left click at (5, 5) with no wheel
            // delta.
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        static void EnterId(Form1 f, string id)
        {
            // Fills the ID box and raises Enter on it, the step that starts a totalize count or
            // opens batch line entry in the tests below.
            var box = Ui.Get<TextBox>(f, "tb_IDinput");
            box.Text = id;
            Key(box, Keys.Enter);
        }

        static ListViewItem Row(Form1 f, int index)
        {
            // The index is the row's position in listView1. Rows build up across counts within a
            // test, so later indices include every earlier row.
            return Ui.Get<ListView>(f, "listView1").Items[index];
        }

        static string Text(Form1 f, string name)
        {
            return Ui.Get<Control>(f, name).Text;
        }

        [Fact]
        public void Connect_pings_the_counter_and_disconnect_tells_it()
        {
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    // A port name that cannot exist makes the connect fail at the port, before the
                    // ping matters.
                    Ui.Get<ComboBox>(f, "cb_com").Text = counter.AppPort + "-none";
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_connect").PerformClick(), Ui.Message("Failed initial to port:"));

                    // With a valid port but no answer to the ping, the connect must fail without
                    // the program's ACK. esc2Serial must also be left closed, which the test
                    // checks through the private field and its IsOpen method.
                    counter.AnswerPing = false;
                    Ui.Get<ComboBox>(f, "cb_com").Text = counter.AppPort;
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_connect").PerformClick(), Ui.Message("Failed to connect to the counter"));
                    Assert.False(counter.Acked);
                    object serial = Ui.Field<object>(f, "esc2Serial");
                    Assert.False((bool)serial.GetType().GetMethod("IsOpen").Invoke(serial, null));

                    counter.AnswerPing = true;
                    Connect(f, counter);
                    // The ACK comes after the ping answer, so the test waits for it. A successful
                    // connect selects totalizer mode and enables Load file.
                    Ui.WaitFor(() => counter.Acked, "the program's ACK");
                    Assert.True(Ui.Get<RadioButton>(f, "rd_totalizer").Checked);
                    Assert.True(Ui.Get<Button>(f, "bt_loadFile").Enabled);

                    // The Disconnect button writes C|Disconnect and returns Connect, Disconnect
                    // and Load file to their unconnected states.
                    Ui.Get<Button>(f, "bt_disconnect").PerformClick();
                    Assert.Equal("C|Disconnect", counter.Next());
                    Assert.True(Ui.Get<Button>(f, "bt_connect").Enabled);
                    Assert.False(Ui.Get<Button>(f, "bt_loadFile").Enabled);
                });
            }
        }

        [Fact]
        public void Disconnect_sent_by_the_counter_closes_the_link()
        {
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    // Here the Disconnect frame comes from the counter, not the button. The form
                    // has to react on its own, so the test waits for Connect to come back before
                    // checking the other buttons.
                    counter.Reply("Disconnect");
                    Ui.WaitFor(() => Ui.Get<Button>(f, "bt_connect").Enabled, "the disconnect");
                    Assert.False(Ui.Get<Button>(f, "bt_disconnect").Enabled);
                    Assert.False(Ui.Get<Button>(f, "bt_loadFile").Enabled);
                });
            }
        }

        [Fact]
        public void Totalize_counts_two_ids_and_exit_writes_the_inventory()
        {
            // The inventory lives under the exe directory. It is read only after the form has
            // exited, because the exit is what writes it.
            string inventory = Path.Combine(Ui.ExeDir, "essential file", "esc2_inventory.txt");
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    // Each tuple holds an ID, its final count and the listView row it lands in: S1
                    // goes to row 0 and S2 to row 1.
                    foreach (var (id, count, row) in new[] { ("S1", 120, 0), ("S2", 80, 1) })
                    {
                        EnterId(f, id);
                        // In totalize mode, entering an ID sends a Start frame at once, and the
                        // new row turns green while it counts.
                        Assert.Equal("P|Wheat|1|1|0|0|0|0|180|Start", counter.Next());
                        Assert.Equal(Color("Green"), Row(f, row).BackColor);
                        // Two count frames arrive, and the box must end on the later one: 119 then
                        // 120 for S1, so tb_count shows 120. The 1 passed with each count shows up
                        // in tb_packageNo.
                        counter.Count(count - 1, 1);
                        counter.Count(count, 1);
                        Ui.WaitFor(() => Text(f, "tb_count") == count.ToString(), "the count");
                        Assert.Equal("1", Text(f, "tb_packageNo"));

                        // Done sends C|Reset and fills the row: column 1 gets the ID, column 6 the
                        // count and column 7 "Complete". itemState_List marks the row Done, and
                        // d_inventory stores the count as seedNo.
                        Ui.Get<Button>(f, "bt_done").PerformClick();
                        Assert.Equal("C|Reset", counter.Next());
                        Assert.Equal(new[] { id, count.ToString(), "Complete" }, new[] { Row(f, row).SubItems[1].Text, Row(f, row).SubItems[6].Text, Row(f, row).SubItems[7].Text });
                        Assert.Equal("Done", f.itemState_List[row]);
                        Assert.Equal(count.ToString(), f.d_inventory[id].seedNo);
                    }

                    // Exit asks for confirmation. Answering Yes sends C|Disconnect and writes one
                    // inventory line per ID, beginning with the ID, the crop and the count.
                    Ui.Answering(() => Ui.Menu(f, "exitToolStripMenuItem"), Ui.Click("Yes"));
                    Assert.Equal("C|Disconnect", counter.Next());
                });
            }
            string[] lines = File.ReadAllLines(inventory);
            Assert.Contains(lines, l => l.StartsWith("S1,Wheat,120,"));
            Assert.Contains(lines, l => l.StartsWith("S2,Wheat,80,"));
        }

        static System.Drawing.Color Color(string name)
        {
            // FromName gives the named color so it can be compared with a row's BackColor.
            return System.Drawing.Color.FromName(name);
        }

        static Action<Form> BatchLine(int packages, int seeds, string button)
        {
            // Returns a handler for one batch line dialog: it sets the package and seed counts,
            // then clicks the named button. The tests pass Next for every line but the last and OK
            // for the last.
            return form =>
            {
                Ui.Get<NumericUpDown>(form, "nud_packageNo").Value = packages;
                Ui.Get<NumericUpDown>(form, "nud_seedNo").Value = seeds;
                Ui.Click(button)(form);
            };
        }

        [Fact]
        public void Batch_count_with_delete_start_auto_dump_and_repeat()
        {
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    Ui.Get<RadioButton>(f, "rd_batch").PerformClick();
                    // B1's lines (2 packages, 50 seeds), (1, 30) and (4, 9) become rows 0 to 2.
                    // Row 1 shows the ID, crop, packages and seeds in columns 1 to 4.
                    Ui.Answering(() => EnterId(f, "B1"), BatchLine(2, 50, "Next"), BatchLine(1, 30, "Next"), BatchLine(4, 9, "OK"));
                    Assert.Equal(3, Ui.Get<ListView>(f, "listView1").Items.Count);
                    Assert.Equal(new[] { "B1", "Wheat", "1", "30" }, Enumerable.Range(1, 4).Select(i => Row(f, 1).SubItems[i].Text));

                    // Delete drops the last row, the (4, 9) line, which is why the Start frame
                    // below lists only the first two lines.
                    Ui.Get<Button>(f, "bt_delete").PerformClick();
                    Assert.Equal(2, Ui.Get<ListView>(f, "listView1").Items.Count);

                    for (int run = 0; run < 2; run++)
                    {
                        Ui.Get<Button>(f, "bt_start").PerformClick();
                        // After the crop the frame gives the line count, then seeds and packages
                        // for each line. Here that is 2, then 50|2 and 30|1 from the two rows
                        // left.
                        Assert.Equal("P|Wheat|2|50|2|30|1|0|0|0|180|Start", counter.Next());
                        // Each run's lines start at row run * 2. Run 0 counts rows 0 and 1; run 1
                        // counts rows 2 and 3, which Repeat added.
                        int first = run * 2;
                        Assert.Equal(Color("Green"), Row(f, first).BackColor);

                        // BatchF ends the current line: that row becomes Done and the next row
                        // turns green.
                        counter.Count(50, 2);
                        counter.Reply("BatchF");
                        Ui.WaitFor(() => Row(f, first + 1).BackColor == Color("Green"), "the next line");
                        Assert.Equal("Done", f.itemState_List[first]);
                        counter.Count(30, 1);
                        counter.Reply("BatchF");
                        // Full after the last line raises the "Sample ready" Warning. Empty then
                        // makes the program send C|Dump itself, and the counter's Dump reply marks
                        // the last row Complete.
                        counter.Reply("Full");
                        Ui.WaitFor(() => Application.OpenForms.Cast<Form>().Any(m => m.Text == "Warning"), "Sample ready");
                        counter.Reply("Empty");
                        Assert.Equal("C|Dump", counter.Next());
                        counter.Reply("Dump");
                        Ui.WaitFor(() => f.itemState_List[first + 1] == "Complete", "the dump");
                        // After the dump the delete button reads Repeat, column 6 keeps the last
                        // line's count of 30, and d_inventory holds 30 for B1.
                        Assert.Equal("Repeat", Ui.Get<Button>(f, "bt_delete").Text);
                        Assert.Equal("30", Row(f, first + 1).SubItems[6].Text);
                        Assert.Equal("30", f.d_inventory["B1"].seedNo);

                        if (run == 0)
                        {
                            // Repeat copies the batch's lines back, growing the list from 2 rows
                            // to 4. Row 2 repeats the first line: B1, Wheat, 2 packages, 50 seeds.
                            Ui.Get<Button>(f, "bt_delete").PerformClick();
                            Assert.Equal(4, Ui.Get<ListView>(f, "listView1").Items.Count);
                            Assert.Equal(new[] { "B1", "Wheat", "2", "50" }, Enumerable.Range(1, 4).Select(i => Row(f, 2).SubItems[i].Text));
                        }
                    }

                    // Reset is off once the batch has ended by its Dump: Start counts the new lines.
                    // Reset during the count removes the lines still to count.
                    Ui.Answering(() => EnterId(f, "B3"), BatchLine(1, 20, "Next"), BatchLine(1, 25, "Next"), BatchLine(1, 30, "OK"));
                    // This Reset writes nothing, since the next frame read is already the Start
                    // for B3's rows 4 to 6, with a line count of 3.
                    Ui.Get<Button>(f, "bt_reset").PerformClick();
                    Ui.Get<Button>(f, "bt_start").PerformClick();
                    Assert.Equal("P|Wheat|3|20|1|25|1|30|1|0|0|0|180|Start", counter.Next());
                    Assert.Equal(Color("Green"), Row(f, 4).BackColor);
                    // A Reset during the count sends C|Reset and drops rows 5 and 6, the lines not
                    // yet counted. Both the view and itemState_List go from 7 entries to 5.
                    Ui.Get<Button>(f, "bt_reset").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    Assert.Equal(5, Ui.Get<ListView>(f, "listView1").Items.Count);
                    Assert.Equal(5, f.itemState_List.Count);

                    // A totalize count after the batch auto-dumps.
                    Ui.Get<RadioButton>(f, "rd_totalizer").PerformClick();
                    // T1 takes row 5. Full and Empty with no batch running still lead to C|Dump,
                    // and the Dump reply closes the "Dump form" before Done resets the counter.
                    EnterId(f, "T1");
                    Assert.StartsWith("P|Wheat|1|1|0|", counter.Next());
                    counter.Reply("Full");
                    counter.Reply("Empty");
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => Application.OpenForms.Cast<Form>().All(m => m.Text != "Dump form"), "the dump");
                    Ui.Get<Button>(f, "bt_done").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());

                    // A new batch's lines can be deleted; Done marks the line still counting.
                    Ui.Get<RadioButton>(f, "rd_batch").PerformClick();
                    // B2 adds rows 6 to 8 with lines (3, 7), (1, 8) and (2, 9). For a new batch
                    // the button reads Delete again, and it drops row 8, leaving 8 rows.
                    Ui.Answering(() => EnterId(f, "B2"), BatchLine(3, 7, "Next"), BatchLine(1, 8, "Next"), BatchLine(2, 9, "OK"));
                    Assert.Equal("Delete", Ui.Get<Button>(f, "bt_delete").Text);
                    Ui.Get<Button>(f, "bt_delete").PerformClick();
                    Assert.Equal(8, Ui.Get<ListView>(f, "listView1").Items.Count);
                    Ui.Get<Button>(f, "bt_start").PerformClick();
                    // The frame holds only B2's two kept lines: 2, then 7|3 and 8|1.
                    Assert.Equal("P|Wheat|2|7|3|8|1|0|0|0|180|Start", counter.Next());
                    counter.Count(5, 1);
                    counter.Reply("BatchF");
                    Ui.WaitFor(() => Row(f, 7).BackColor == Color("Green"), "the next line");
                    // Done in the middle of row 7 sends C|Reset. Once the counter answers Reset,
                    // row 7 shows 5 in column 6 and the text "inComplete" in column 7.
                    Ui.Get<Button>(f, "bt_done").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    counter.Reply("Reset");
                    Assert.Equal(new[] { "5", "inComplete" }, new[] { Row(f, 7).SubItems[6].Text, Row(f, 7).SubItems[7].Text });

                    // The next batch counts its lines from the first; a Dump from the counter
                    // mid-batch marks the lines of this batch still to count.
                    Ui.Answering(() => EnterId(f, "B4"), BatchLine(1, 3, "Next"), BatchLine(1, 4, "OK"));
                    // B4 adds rows 8 and 9. Its frame lists only its own lines, 3|1 and 4|1, not
                    // row 7 of the earlier batch. After one BatchF, a Dump from the counter marks
                    // row 9 Incomplete while row 8 stays Done.
                    Ui.Get<Button>(f, "bt_start").PerformClick();
                    Assert.StartsWith("P|Wheat|2|3|1|4|1|", counter.Next());
                    counter.Reply("BatchF");
                    Ui.WaitFor(() => Row(f, 9).BackColor == Color("Green"), "the next line");
                    counter.Reply("Dump");
                    Ui.WaitFor(() => f.itemState_List[9] == "Incomplete", "the dump");
                    Assert.Equal(new[] { "Done", "Incomplete" }, f.itemState_List.Skip(8));
                });
            }
        }

        static void WriteSheet(string path, string sheetName, params string[][] rows)
        {
            // Builds a workbook with one sheet at path. Each inner array becomes a Row and each
            // text a string cell. A cell's reference is the letter 'A' + c followed by r + 1, so
            // the second array's first text lands in A2.
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Sheet.Workbook();
                var worksheetPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                var sheetData = new Sheet.SheetData(rows.Select((row, r) => new Sheet.Row(row.Select((text, c) =>
                    new Sheet.Cell { CellReference = (char)('A' + c) + (r + 1).ToString(), DataType = Sheet.CellValues.String, CellValue = new Sheet.CellValue(text) }))));
                worksheetPart.Worksheet = new Sheet.Worksheet(sheetData);
                // The Sheet entry links to the worksheet part by its relationship id, and carries
                // the sheet name the program looks for. The workbook is written when the using
                // block disposes the document.
                workbookPart.Workbook.AppendChild(new Sheet.Sheets(new Sheet.Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = sheetName }));
            }
        }

        [Fact]
        public void Load_file_counts_an_id_then_a_packet_id()
        {
            string wrong = Ui.TempPath("other.xlsx");
            WriteSheet(wrong, "Sheet1", new[] { "ID", "Seed" });
            string list = Ui.TempPath("list.xlsx");
            // The list has a header row, then two lines for L1 and two for L2, each giving a crop,
            // PackNo and Num/P.
            WriteSheet(list, "Esc2", new[] { "ID", "Seed", "PackNo", "Num/P" }, new[] { "L1", "Wheat", "2", "10" }, new[] { "L1", "Corn", "1", "20" }, new[] { "L2", "Oat", "1", "5" }, new[] { "L2", "Rye", "1", "6" });
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    var listView = Ui.Get<ListView>(f, "listView1");
                    // After a batch that ended by its Dump, the loaded list's first ID is taken as an ID.
                    Ui.Get<RadioButton>(f, "rd_batch").PerformClick();
                    // A one-line batch, 3 seeds in 1 package, is counted and dumped first. The
                    // load below then starts from a batch that ended by its Dump.
                    Ui.Answering(() => EnterId(f, "B1"), BatchLine(1, 3, "OK"));
                    Ui.Get<Button>(f, "bt_start").PerformClick();
                    Assert.StartsWith("P|", counter.Next());
                    counter.Count(3, 1);
                    counter.Reply("BatchF");
                    counter.Reply("Full");
                    counter.Reply("Empty");
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => f.itemState_List[0] == "Complete", "the dump");
                    // Load asks whether to clear the list (Yes) and whether to save it (No), then
                    // opens the file picker. The file whose only sheet is "Sheet1" is refused, and
                    // listView1 keeps its I.D.(Variety) column.
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_loadFile").PerformClick(), Ui.Message("Clear items in the Listview ?", "Yes"), Ui.Message("Save items in the Listview", "No"),
                        Ui.File(wrong), Ui.Message("No sheet name,'Esc2' or 'esc2', found in the Excel file."));
                    Assert.Equal("I.D.(Variety)", listView.Columns[1].Text);

                    var columns = new[] { "No.", "ID", "Seed", "PackNo", "Num/P", "Location", "Remainder", "Comments" };
                    // The good file replaces the columns with the sheet's header, plus No. before
                    // it and Location, Remainder and Comments after it. It also switches the form
                    // to batch mode.
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_loadFile").PerformClick(), Ui.File(list));
                    Assert.Equal(columns, listView.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                    Assert.Equal(4, listView.Items.Count);
                    Assert.True(Ui.Get<RadioButton>(f, "rd_batch").Checked);
                    // The button beside the ID box deletes the loaded rows, and the list loads again.
                    Ui.Get<Button>(f, "bt_delete").PerformClick();
                    // The rows are gone after Delete, and loading the same file again brings back
                    // all 4.
                    Assert.Empty(listView.Items);
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_loadFile").PerformClick(), Ui.File(list));
                    Assert.Equal(4, listView.Items.Count);

                    EnterId(f, "L1");
                    // Entering L1 sends both of its rows as one batch frame: 10 seeds in 2
                    // packages and 20 in 1, taken from the Num/P and PackNo columns. The frame's
                    // crop stays Wheat.
                    Assert.Equal("P|Wheat|2|10|2|20|1|0|0|0|180|Start", counter.Next());
                    counter.Reply("BatchF");
                    counter.Reply("BatchF");
                    counter.Count(20, 1);
                    counter.Reply("Full");
                    counter.Reply("Empty");
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => f.itemState_List[1] == "Complete", "the dump");
                    // After the dump, L1's rows are Done and Complete while L2's rows are still
                    // Raw, and the packet ID check box has appeared.
                    Assert.Equal(new[] { "Done", "Complete", "Raw", "Raw" }, f.itemState_List);
                    Assert.True(Ui.Get<CheckBox>(f, "cb_packetID").Visible);

                    // With cb_packetID checked, entering L2 relabels the box "package ID:". Each
                    // packet is then entered as crop;ID, and "Oat;L9" is refused because its ID is
                    // not L2.
                    Ui.Get<CheckBox>(f, "cb_packetID").Checked = true;
                    EnterId(f, "L2");
                    Assert.Equal("package ID:", Text(f, "lb_ID"));
                    Ui.Answering(() => EnterId(f, "Oat;L9"), Ui.Message("Source ID not match !"));
                    // The ID's last packet first; the dump after its other packet completes that row.
                    foreach (var (packet, frame) in new[] { ("Rye;L2", "P|Wheat|1|6|1|0|0|0|180|Start"), ("Oat;L2", "P|Wheat|1|5|1|0|0|0|180|Start") })
                    {
                        // Rye (row 3, 6 seeds) and then Oat (row 2, 5 seeds) each start a one-line
                        // frame. Before each packet the test waits for the ID box to be enabled
                        // again.
                        Ui.WaitFor(() => Ui.Get<TextBox>(f, "tb_IDinput").Enabled, "the packet ID");
                        EnterId(f, packet);
                        Assert.Equal(frame, counter.Next());
                        counter.Reply("BatchF");
                        counter.Count(5, 1);
                        counter.Reply("Full");
                        counter.Reply("Empty");
                    }
                    // Only one C|Dump comes, after both packets. Its reply makes row 2 Complete
                    // and leaves row 3 Done, and L2's seedNo is 5 from the last count.
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => f.itemState_List[2] == "Complete", "the dump");
                    Assert.Equal("Done", f.itemState_List[3]);
                    Assert.Equal("5", f.d_inventory["L2"].seedNo);

                    // A second load that keeps the rows, then a Save that clears the list, ends that list.
                    Ui.Answering(() => Ui.Get<Button>(f, "bt_loadFile").PerformClick(), Ui.Message("Clear items in the Listview ?", "No"), Ui.File(list));
                    // Answering No to the clear keeps the rows, and the columns stay those of the
                    // list.
                    Assert.Equal(columns, listView.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                    // Save, with Yes to clearing, writes to a temp list.txt and empties the view.
                    // Load, totalizer and crop are usable again, and N1 starts a plain totalize
                    // frame.
                    Ui.Answering(() => Ui.Menu(f, "saveToolStripMenuItem"), Ui.Message("Clear items in the List after saving", "Yes"), Ui.File(Ui.TempPath("list.txt")));
                    Assert.Empty(listView.Items);
                    Assert.True(Ui.Get<Button>(f, "bt_loadFile").Enabled && Ui.Get<RadioButton>(f, "rd_totalizer").Enabled && Ui.Get<ComboBox>(f, "cb_Crop").Enabled);
                    Ui.Get<RadioButton>(f, "rd_totalizer").PerformClick();
                    EnterId(f, "N1");
                    Assert.StartsWith("P|Wheat|1|1|0|", counter.Next());
                });
            }
        }

        [Fact]
        public void Counter_buttons_send_their_commands()
        {
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    EnterId(f, "S1");
                    Assert.StartsWith("P|", counter.Next());
                    // Empty with no "Sample ready" shown still auto-dumps.
                    counter.Reply("Empty");
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    // A count of 40 arrives after the auto dump and still shows in tb_count.
                    counter.Count(40, 1);
                    Ui.WaitFor(() => Text(f, "tb_count") == "40", "the count");

                    var stop = Ui.Get<Button>(f, "bt_stop");
                    // Stop sends C|Stop and relabels the button Continue. Pressing it again sends
                    // C|Start and restores the Stop label.
                    stop.PerformClick();
                    Assert.Equal("C|Stop", counter.Next());
                    Assert.Equal("Continue", stop.Text);
                    stop.PerformClick();
                    Assert.Equal("C|Start", counter.Next());
                    Assert.Equal("Stop", stop.Text);

                    // Zero sends C|Zero and sets tb_count to 0 without waiting for a reply from
                    // the counter.
                    Ui.Get<Button>(f, "bt_zero").PerformClick();
                    Assert.Equal("C|Zero", counter.Next());
                    Assert.Equal("0", Text(f, "tb_count"));

                    // The Dump button sends C|Dump, and the counter's Dump reply closes the "Dump
                    // form".
                    Ui.Get<Button>(f, "bt_dump").PerformClick();
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => Application.OpenForms.Cast<Form>().All(m => m.Text != "Dump form"), "the dump");

                    // Reset sends C|Reset and re-enables ID entry, so S2 can start straight away.
                    // Its Empty again leads to an automatic C|Dump.
                    Ui.Get<Button>(f, "bt_reset").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    Assert.True(Ui.Get<TextBox>(f, "tb_IDinput").Enabled);
                    EnterId(f, "S2");
                    Assert.StartsWith("P|", counter.Next());
                    counter.Reply("Empty");
                    Assert.Equal("C|Dump", counter.Next());
                });
            }
        }

        [Fact]
        public void Totalize_count_ends_by_done_reset_or_disconnect()
        {
            string inventory = Path.Combine(Ui.ExeDir, "essential file", "esc2_inventory.txt");
            // The inventory is deleted first, so the final check proves that this run's exit wrote
            // S2's line.
            File.Delete(inventory);
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    var stop = Ui.Get<Button>(f, "bt_stop");
                    // S1 counts 40 and is then stopped, which leaves the Stop button reading
                    // Continue.
                    EnterId(f, "S1");
                    Assert.StartsWith("P|", counter.Next());
                    counter.Count(40, 1);
                    stop.PerformClick();
                    Assert.Equal("C|Stop", counter.Next());

                    // Dump pressed while "Sample ready" shows goes once the counter's Empty closes it.
                    counter.Reply("Full");
                    Ui.WaitFor(() => Application.OpenForms.Cast<Form>().Any(m => m.Text == "Warning"), "Sample ready");
                    // Empty is sent from a timer thread 500 ms later, because this thread is
                    // inside the Dump click while the warning shows. The timer is disposed only
                    // after the click returns.
                    using (new System.Threading.Timer(_ => counter.Reply("Empty"), null, 500, System.Threading.Timeout.Infinite))
                    {
                        Ui.Get<Button>(f, "bt_dump").PerformClick();
                    }
                    Assert.Equal("C|Dump", counter.Next());
                    counter.Reply("Dump");
                    Ui.WaitFor(() => Application.OpenForms.Cast<Form>().All(m => m.Text != "Dump form"), "the dump");

                    // Done ends S1 with C|Reset. The crop can be chosen again, and Reset stays
                    // disabled until the next count.
                    Ui.Get<Button>(f, "bt_done").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    Assert.True(Ui.Get<ComboBox>(f, "cb_Crop").Enabled);
                    Assert.False(Ui.Get<Button>(f, "bt_reset").Enabled);

                    EnterId(f, "S2");
                    Assert.StartsWith("P|", counter.Next());
                    // A new count puts the button's label back to Stop. The rows end up as 40 for
                    // S1 in row 0 and 30 for S2 in row 1.
                    Assert.Equal("Stop", stop.Text);
                    counter.Count(30, 1);
                    Ui.WaitFor(() => Text(f, "tb_count") == "30", "the count");
                    Ui.Get<Button>(f, "bt_done").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    Assert.Equal(new[] { "40", "30" }, new[] { Row(f, 0).SubItems[6].Text, Row(f, 1).SubItems[6].Text });

                    EnterId(f, "S3");
                    Assert.StartsWith("P|", counter.Next());
                    // Reset during S3 sends C|Reset and disables Done and Stop. S3 keeps row 2, so
                    // S4 lands in row 3.
                    Ui.Get<Button>(f, "bt_reset").PerformClick();
                    Assert.Equal("C|Reset", counter.Next());
                    Assert.False(Ui.Get<Button>(f, "bt_done").Enabled || stop.Enabled);
                    Assert.True(Ui.Get<ComboBox>(f, "cb_Crop").Enabled);

                    EnterId(f, "S4");
                    Assert.StartsWith("P|", counter.Next());
                    counter.Count(10, 1);
                    Ui.WaitFor(() => Text(f, "tb_count") == "10", "the count");
                    // Disconnect while the read thread waits to show a count.
                    counter.Count(12, 1);
                    System.Threading.Thread.Sleep(300);
                    Ui.Get<Button>(f, "bt_disconnect").PerformClick();
                    Assert.Equal("C|Disconnect", counter.Next());
                    Assert.Equal(new[] { "12", "Incomplete" }, new[] { Row(f, 3).SubItems[6].Text, Row(f, 3).SubItems[7].Text });
                    Ui.Answering(() => Ui.Menu(f, "exitToolStripMenuItem"), Ui.Click("Yes"));
                });
            }
            Assert.Contains("S2,Wheat,30,", File.ReadAllText(inventory));
        }

        [Fact]
        public void Feed_speed_by_enter_and_arrows_within_limits()
        {
            using (var counter = new Counter())
            {
                Ui.WithForm(f =>
                {
                    Connect(f, counter);
                    var speed = Ui.Get<TextBox>(f, "tb_speed");
                    // A carriage return in the speed box sends the speed as C|M150, followed by
                    // C|Stop.
                    speed.Text = "150";
                    Type(speed, '\r');
                    Assert.Equal("C|M150", counter.Next());
                    Assert.Equal("C|Stop", counter.Next());

                    // 201 is over the limit and 'a' is not a digit. Each only shows its message,
                    // and nothing is read from the counter after either.
                    speed.Text = "201";
                    Ui.Answering(() => Type(speed, '\r'), Ui.Message("Max speed is 200."));
                    Ui.Answering(() => Type(speed, 'a'), Ui.Message("Only digit number !"));
                    speed.Text = "";
                    // An empty box is refused in Validating, which is raised by reflection with a
                    // fresh CancelEventArgs.
                    Ui.Answering(() => typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(speed, new object[] { new CancelEventArgs() }), Ui.Message("Empty not allowed"));

                    speed.Text = "199";
                    var up = Ui.Get<Button>(f, "tb_upArrow");
                    // A click on the up arrow at 199 makes it 200. The MouseUp then sends C|M200
                    // and C|Stop, and another click at 200 shows the limit message and keeps 200.
                    Mouse(up, "MouseClick");
                    Mouse(up, "MouseUp");
                    Assert.Equal("C|M200", counter.Next());
                    Assert.Equal("C|Stop", counter.Next());
                    Ui.Answering(() => Mouse(up, "MouseClick"), Ui.Message("Max speed is 200."));
                    Assert.Equal("200", speed.Text);

                    speed.Text = "0";
                    var down = Ui.Get<Button>(f, "bt_downArrow");
                    // At 0 the down arrow refuses to go lower, and its MouseUp sends the unchanged
                    // C|M0.
                    Ui.Answering(() => Mouse(down, "MouseClick"), Ui.Message("Speed can not be less than 0."));
                    Mouse(down, "MouseUp");
                    Assert.Equal("C|M0", counter.Next());
                });
            }
        }
    
        [Fact]
        public void Framing_joins_split_frames_and_splits_packed_ones()
        {
            using (var counter = new Counter())
            {
                // Esc2Serial is built directly by reflection from the port and a cLogger. Open and
                // ping must both succeed before any data is read.
                var type = typeof(Form1).Assembly.GetType("Esc2_counter_remote.Esc2Serial");
                object serial = Activator.CreateInstance(type, counter.AppPort, new cLogger(Ui.TempPath("framing.log")));
                Func<string, object> call = name => type.GetMethod(name, System.Type.EmptyTypes).Invoke(serial, null);
                Assert.True((bool)call("Open"));
                Assert.True((bool)call("ping"));
                try
                {
                    // The chunks cover two frames packed in one write, a frame split over two
                    // writes, noise between frames, and another split frame. The 300 ms pause
                    // keeps each chunk a separate write.
                    foreach (string chunk in new[] { "\u0002D|10|1|\u0003\u0002C|Full|\u0003\u0002D|2", "0|1|\u0003", "noise", "\u0002C|Emp", "ty|\u0003" })
                    {
                        counter.Write(chunk);
                        System.Threading.Thread.Sleep(300);
                    }
                    var frames = new List<string>();
                    // Polls Get_data up to 50 times, sleeping 50 ms after each empty string, until
                    // four frames have come.
                    for (int i = 0; i < 50 && frames.Count < 4; i++)
                    {
                        string frame = (string)call("Get_data");
                        // Fields in a frame from Get_data are compared after turning 0x1F back
                        // into '|', the form in which they were written.
                        if (frame != "") frames.Add(frame.Replace('\x1f', '|'));
                        else System.Threading.Thread.Sleep(50);
                    }
                    // Exactly the four frames come back in order, rejoined and split at their STX
                    // and ETX marks, and the noise yields no frame.
                    Assert.Equal(new[] { "\u0002D|10|1|\u0003", "\u0002C|Full|\u0003", "\u0002D|20|1|\u0003", "\u0002C|Empty|\u0003" }, frames);
                }
                finally
                {
                    // Dispose is called in finally, so it also runs when an assertion above fails.
                    call("Dispose");
                }
            }
        }
    }
}
