/*
 * Checks the logger against real files in a fresh temporary folder: the static constructor points
 * the shared config path there, each test calls CheckFolder before writing, and expected file
 * names come from the current hour in yyyyMMddHH form.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace ROVMS
{
    public class DataLoggerTests
    {
        /// <summary>
        /// The N format gives 32 hex digits without hyphens, so each run gets its own folder.
        /// </summary>
        static readonly string folder = Path.Combine(Path.GetTempPath(), "rovms-" + Guid.NewGuid().ToString("N"));

        static DataLoggerTests()
        {
            Config.Datalogpath = folder;
        }

        [Fact]
        public void CheckFolderCreatesFolderAndEvents()
        {
            new DataLogger().CheckFolder();
            Assert.True(Directory.Exists(Path.Combine(folder, "Events")));
        }

        [Fact]
        public void DataLogAppendsToThisHoursFile()
        {
            DataLogger logger = new DataLogger();
            logger.CheckFolder();
            string header = "Time;TW Magnitude;TW Angle;AW Magnitude;AW Angle\r\n";
            string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHH") + ".txt");
            // Seeding this hour's file lets the test check that appends keep the existing header
            // and row.
            File.WriteAllText(path, header + "10:00:00;1;2;3;4\r\n");
            logger.WriteInLogFile("10:00:01;5.2;30;7.1;45\r\n");
            logger.WriteInLogFile("10:00:02;5.4;32;7.3;47\r\n");
            // Called after the writes, the expected bytes show this hour's file left unchanged.
            logger.CreateNewLogFile();
            Assert.Equal(Encoding.UTF8.GetBytes(header + "10:00:00;1;2;3;4\r\n10:00:01;5.2;30;7.1;45\r\n10:00:02;5.4;32;7.3;47\r\n"), File.ReadAllBytes(path));
        }

        [Fact]
        public void EventLogWritesUnderHeader()
        {
            DataLogger logger = new DataLogger();
            logger.CheckFolder();
            logger.WriteEventInFile("10:00:00;Logging started\r\n");
            logger.WriteEventInFile("10:00:01;Logging stopped\r\n");
            string path = Path.Combine(folder, "Events", DateTime.Now.ToString("yyyyMMddHH") + "_Events.txt");
            Assert.Equal("Time;Event\r\n10:00:00;Logging started\r\n10:00:01;Logging stopped\r\n", File.ReadAllText(path));
        }
    }
}
