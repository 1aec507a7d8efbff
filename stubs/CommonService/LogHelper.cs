// Replaces the maker's CommonService library, which is not served: only the members this library calls.
using System;
using System.IO;

namespace CommonService
{
    public static class LogHelper
    {
        private static readonly object locker = new object();

        /// <summary>
        /// Appends one line (time, title, msg) to Log/Interface_yyyyMMdd.log beside the running program.
        /// </summary>
        public static void InfoInterface(string title, string msg)
        {
            DateTime now = DateTime.Now;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + title + " " + msg + Environment.NewLine;
            lock (locker)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "Interface_" + now.ToString("yyyyMMdd") + ".log"), line);
            }
        }
    }
}
