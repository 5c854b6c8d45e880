// Stand-in for Read.dll's logging switch: once enabled, each call that the stand-in serves
// writes one line to standard error.
using System;

namespace VAIOREAD
{
    public enum LoggingLevel
    {
        Disable,
        High,
        Medium,
        Low,
        Error
    }

    public static class Utility
    {
        private static LoggingLevel _level = LoggingLevel.Disable;

        public static void EnableLog(LoggingLevel level)
        {
            _level = level;
        }

        internal static void Log(string caller, string message)
        {
            if (_level != LoggingLevel.Disable)
            {
                Console.Error.WriteLine("READ [{0}] {1}: {2}", _level, caller, message);
            }
        }
    }
}
