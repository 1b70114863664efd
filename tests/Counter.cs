/*
 * Plays the counter in tests over a socat pseudo-terminal pair. A background thread reads the
 * counter end byte by byte: it answers ENQ with ACK while AnswerPing is set, records an incoming
 * ACK in Acked, and queues each STX…ETX frame body. Next hands those bodies to the test thread,
 * and Send, Reply and Count write frames back.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Esc2_counter_remote.Tests
{
    /// <summary>
    /// The test's side of the serial line: a socat pty pair whose one end the program opens as
    /// its COM port and whose other end the test reads and writes as the counter. Frames are
    /// shown with '|' for US.
    /// </summary>
    sealed class Counter : IDisposable
    {
        public readonly string AppPort;
        public bool AnswerPing = true;
        public bool Acked;
        private readonly Process socat;
        private readonly FileStream port;
        private readonly BlockingCollection<string> frames = new BlockingCollection<string>();

        public Counter()
        {
            AppPort = Ui.TempPath("app");
            string counterPort = Ui.TempPath("counter");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + AppPort + " pty,raw,echo=0,link=" + counterPort) { UseShellExecute = false });
            // Waits at most 100 × 50 ms, about five seconds, for socat to create both link files.
            for (int i = 0; i < 100 && !(File.Exists(AppPort) && File.Exists(counterPort)); i++)
            {
                Thread.Sleep(50);
            }
            // A buffer size of 1 sends each write straight to the pty instead of holding it in the
            // stream.
            port = new FileStream(counterPort, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            // Runs in the background, so a read blocked on the pty does not keep the test process
            // alive.
            new Thread(ReadLoop) { IsBackground = true }.Start();
        }

        private void ReadLoop()
        {
            // STX clears the builder, so only the body since the last STX is queued. For example,
            // STX C US O K US ETX queues "C|OK|".
            var frame = new StringBuilder();
            var one = new byte[1];
            try
            {
                while (port.Read(one, 0, 1) == 1)
                {
                    char c = (char)one[0];
                    if (c == '\x05' && AnswerPing) Write("\x06");
                    else if (c == '\x06') Acked = true;
                    else if (c == '\x02') frame.Clear();
                    else if (c == '\x03') frames.Add(frame.ToString().Replace('\x1f', '|'));
                    else frame.Append(c);
                }
            }
            catch (IOException)
            {
            }
        }

        public void Write(string text)
        {
            // Maps '|' to US on the wire, the reverse of ReadLoop's mapping, so tests write bodies
            // such as "C|OK|".
            byte[] data = Encoding.ASCII.GetBytes(text.Replace('|', '\x1f'));
            port.Write(data, 0, data.Length);
            port.Flush();
        }

        /// <summary>
        /// The next frame the program sent, waited for while the window keeps running.
        /// </summary>
        public string Next()
        {
            string frame = null;
            // TryTake does not block, so WaitFor keeps pumping the window between polls and fails
            // after its time-out.
            Ui.WaitFor(() => frames.TryTake(out frame), "a frame from the program");
            return frame;
        }

        public void Send(string body)
        {
            Write("\x02" + body + "\x03");
        }

        public void Reply(string word)
        {
            Send("C|" + word + "|");
        }

        public void Count(int count, int package)
        {
            // Count(5, 2) sends STX "D|5|2|" ETX, with each '|' sent as US.
            Send("D|" + count + "|" + package + "|");
        }

        public void Dispose()
        {
            // Kill throws on an exited process, hence the check; WaitForExit lets socat finish
            // before the port stream is closed.
            if (!socat.HasExited) socat.Kill();
            socat.WaitForExit();
            port.Dispose();
        }
    }
}
