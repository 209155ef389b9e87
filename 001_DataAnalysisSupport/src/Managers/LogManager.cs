using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DataAnalysisSupport.Managers
{
    /// <summary>
    /// Log output of the program (missing from the checkout): each line carries the time, the level
    /// and the calling method, and goes to the System.Diagnostics trace listeners.
    /// </summary>
    public static class LogManager
    {
        public static void Trace(string message, [CallerMemberName] string caller = "") => Write("TRACE", caller, message);

        public static void Info(string message, [CallerMemberName] string caller = "") => Write("INFO", caller, message);

        public static void Error(string message, [CallerMemberName] string caller = "") => Write("ERROR", caller, message);

        public static void Error(Exception exception, [CallerMemberName] string caller = "") => Write("ERROR", caller, exception?.ToString());

        static void Write(string level, string caller, string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, level, caller, message));
        }
    }
}
