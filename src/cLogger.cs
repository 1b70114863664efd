/*
 * Appends timestamped, level-tagged lines to one text file and creates that file's folder when the
 * logger is constructed.
 */
using System;
using System.IO;

namespace Esc2_counter_remote
{
    public class cLogger
    {
        public enum LogLevel
        {
            DEBUG,
            INFO
        }

        private readonly string filePath;
        private readonly object _loglock = new object();

        public cLogger(string path)
        {
            // Backslashes become the platform separator, so a Windows-style path also resolves on
            // other systems.
            filePath = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        }

        public void Log(string message, LogLevel level)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine;
            // The lock serialises appends from threads that share this instance.
            lock (_loglock)
            {
                File.AppendAllText(filePath, line);
            }
        }
    }
}
