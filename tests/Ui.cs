using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Esc2_counter_remote;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Esc2_counter_remote.Tests
{
    /// <summary>
    /// Drives Form1 as a user would: finds its controls by name, clicks them, and answers the
    /// modal windows (message boxes, file dialogs, the program's own dialogs) that a click opens.
    /// </summary>
    static class Ui
    {
        public static readonly string ExeDir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);

        /// <summary>
        /// Runs a test body on its own STA thread with a fresh main window, which is closed
        /// (answering the exit question) at the end.
        /// </summary>
        public static void WithForm(Action<Form1> body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    var form = new Form1();
                    form.Show();
                    Pump();
                    try
                    {
                        body(form);
                    }
                    finally
                    {
                        if (!form.IsDisposed)
                        {
                            Answering(() => form.Close(), Click("Yes"));
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(60000), "the window did not finish in time");
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public static T Get<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Menu(Form1 form, string name)
        {
            Field<ToolStripMenuItem>(form, name).PerformClick();
        }

        /// <summary>
        /// Processes window messages for the given time, so replies read by other threads land.
        /// </summary>
        public static void Pump(int milliseconds = 100)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        /// <summary>
        /// Pumps messages until the condition holds, or fails after the time-out.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Pump(20);
            }
        }

        /// <summary>
        /// Runs the action while a timer answers each modal window it opens, in order, with the
        /// given answers; fails if an answer was left over.
        /// </summary>
        public static void Answering(Action action, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var inProgress = new HashSet<Form>();
            var answered = new Dictionary<Form, DateTime>();
            Exception error = null;
            var timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // The top modal window; one whose answer is still running or has just closed it
                // waits.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                DateTime last;
                if (form == null || queue.Count == 0 || inProgress.Contains(form)) return;
                if (answered.TryGetValue(form, out last) && DateTime.Now - last < TimeSpan.FromSeconds(1)) return;
                inProgress.Add(form);
                var answer = queue.Dequeue();
                // Answered after this tick returns, so an answer that opens another modal window
                // does not hold up the timer.
                form.BeginInvoke((MethodInvoker)delegate ()
                {
                    try
                    {
                        answer(form);
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        form.Close();
                    }
                    inProgress.Remove(form);
                    answered[form] = DateTime.Now;
                });
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (error != null) throw new Exception(error.Message, error);
            Assert.Empty(queue);
        }

        /// <summary>
        /// Clicks the button of a message box or dialog that shows the given text.
        /// </summary>
        public static Action<Form> Click(string button, string expectedMessage = null)
        {
            return form =>
            {
                var texts = All(form).Select(c => c.Text).ToList();
                if (expectedMessage != null)
                {
                    Assert.Contains(texts, t => t.Contains(expectedMessage));
                }
                All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            };
        }

        /// <summary>
        /// Answers a message box: checks its text (Mono draws the text, so it is read from the
        /// form's private field) and clicks the button.
        /// </summary>
        public static Action<Form> Message(string expectedMessage, string button = "OK")
        {
            return form =>
            {
                string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form.Text;
                Assert.Contains(expectedMessage, text);
                Click(button)(form);
            };
        }

        /// <summary>
        /// Answers a file dialog with the given full path.
        /// </summary>
        public static Action<Form> File(string path)
        {
            return form =>
            {
                var combos = form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                var nameBox = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                nameBox.Text = path;
                form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control k in All(c)) yield return k;
            }
        }

        public static string TempPath(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "esc2-tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            System.IO.File.Delete(path);
            return path;
        }
    }
}
