using System;

namespace Dorsavel.Base.Shared
{
    /// <summary>
    /// Writes the framework's log lines to standard error, one line each with its level.
    /// </summary>
    public static class Logger
    {
        public static void LogInfo(string Message)
        {
            Console.Error.WriteLine("INFO: " + Message);
        }

        public static void LogError(string Message)
        {
            Console.Error.WriteLine("ERROR: " + Message);
        }

        public static void LogException(Exception e)
        {
            // ToString carries the type, the message and the stack trace.
            Console.Error.WriteLine("EXCEPTION: " + e.ToString());
        }
    }
}
