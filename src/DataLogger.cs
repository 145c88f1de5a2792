/*
 * Writes text to hourly files: one stream for data rows and one for events, each in its own folder
 * under the configured data log path. Before each write, a method checks that its stream is open
 * and was opened in the current hour. If not, it disposes the old stream and opens a file named by
 * year, month, day and hour, then writes a semicolon-separated header. Each write seeks to the end
 * and flushes. CheckFolder must run first, because FileStream cannot create missing folders.
 */
using System;
using System.Text;
using System.IO;

namespace ROVMS
{
    class DataLogger
    {

        /// <summary>
        /// Static fields read Config once, when the type is first used.
        /// </summary>
        private static string datalogpath = Config.Datalogpath;
        private static string eventlogpath = Path.Combine(Config.Datalogpath, "Events");

        private FileStream logstream = null;
        private int logginghour = 0;
        string _newline = "\r\n";

        private FileStream eventstream = null;
        private int eventlogginghour = 0;

        public void CheckFolder()
        {
            Directory.CreateDirectory(datalogpath);
            Directory.CreateDirectory(eventlogpath);
        }

        public void CreateNewLogFile()
        {

            DateTime now = DateTime.Now;
            String logname = now.ToString("yyyy") + now.ToString("MM") + now.ToString("dd") + now.ToString("HH");

            if (logstream == null)
            {
                logstream = new FileStream(Path.Combine(datalogpath, logname + ".txt"), FileMode.OpenOrCreate);
                // GetBytes never emits a byte order mark, even with true; the header is plain
                // UTF-8.
                Byte[] firstline = (new UTF8Encoding(true)).GetBytes("Time;TW Magnitude;TW Angle;AW Magnitude;AW Angle" + _newline);
                logstream.Write(firstline, 0, firstline.Length);
                logginghour = now.Hour;
            }
        }

        public void WriteInLogFile(string writethis)
        {
            // Only the hour of day is compared. For example, a write at 14:59 and then one at
            // 15:00 gives 14 != 15, so the file changes to one ending in 15.
            if (logstream == null || logginghour != DateTime.Now.Hour)
            {
                if (logstream != null)
                {
                    logstream.Dispose();
                    logstream = null;
                }
                CreateNewLogFile();
            }
            Byte[] fileContents = (new UTF8Encoding(true)).GetBytes(writethis);
            // Seeking to the end puts each entry after any existing content, including a file
            // reopened for the same hour.
            logstream.Seek(0, SeekOrigin.End);
            logstream.Write(fileContents, 0, fileContents.Length);
            // Flushing makes each entry reach disk right away instead of waiting in the buffer.
            logstream.Flush();
        }

        public void CreateNewEventFile()
        {

            DateTime now = DateTime.Now;
            String logname = now.ToString("yyyy") + now.ToString("MM") + now.ToString("dd") + now.ToString("HH") + "_Events";

            if (eventstream == null)
            {
                eventstream = new FileStream(Path.Combine(eventlogpath, logname + ".txt"), FileMode.OpenOrCreate);
                Byte[] firstline = (new UTF8Encoding(true)).GetBytes("Time;Event" + _newline);
                eventstream.Write(firstline, 0, firstline.Length);
                eventlogginghour = now.Hour;
            }
        }

        public void WriteEventInFile(string writethis)
        {
            // Rotates the event file by hour in the same way as the data log.
            if (eventstream == null || eventlogginghour != DateTime.Now.Hour)
            {
                if (eventstream != null)
                {
                    eventstream.Dispose();
                    eventstream = null;
                }
                CreateNewEventFile();
            }
            Byte[] fileContents = (new UTF8Encoding(true)).GetBytes(writethis);
            eventstream.Seek(0, SeekOrigin.End);
            eventstream.Write(fileContents, 0, fileContents.Length);
            eventstream.Flush();
        }
    }
}
