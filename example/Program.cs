/*
 * Reads standard input until it ends, writing each line to the data log with an HH:mm:ss
 * timestamp, and brackets the run with start and stop events; an optional first argument replaces
 * the log folder.
 */
using System;

namespace ROVMS
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Config.Datalogpath = args[0];
            }
            DataLogger logger = new DataLogger();
            logger.CheckFolder();
            logger.WriteEventInFile(DateTime.Now.ToString("HH:mm:ss") + ";Logging started\r\n");
            string line;
            // ReadLine returns null at end of input, which ends the loop so the stop event gets
            // written.
            while ((line = Console.ReadLine()) != null)
            {
                logger.WriteInLogFile(DateTime.Now.ToString("HH:mm:ss") + ";" + line + "\r\n");
            }
            logger.WriteEventInFile(DateTime.Now.ToString("HH:mm:ss") + ";Logging stopped\r\n");
        }
    }
}
