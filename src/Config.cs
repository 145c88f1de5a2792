/*
 * Holds the log folder path shared statically by the logger, program and tests.
 */
namespace ROVMS
{
    static class Config
    {
        public static string Datalogpath = "Logs";
    }
}
