using System;
using System.IO;

namespace OCR340Library
{
    /// <summary>
    /// The program's log: one file in the program's folder, an entry a time-stamped line.
    /// </summary>
    public static class LogFile
    {
        public static void WriteLog(string message)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }

        public static void WriteLog(string message, Exception ex)
        {
            // The exception's type, message and stack trace follow the entry's line.
            WriteLog(message + Environment.NewLine + ex);
        }
    }
}
