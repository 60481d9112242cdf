using System;
using System.Diagnostics;

namespace GARTEBEX.DataExchange.Utilities
{
    /// <summary>
    /// Log of the data-exchange client; it goes to the trace listeners of the process.
    /// </summary>
    public static class Log
    {
        private const string Category = "GARTEBEX";

        public static void Debug(string message)
        {
            System.Diagnostics.Debug.WriteLine(message, Category);
        }

        public static void Info(string message)
        {
            Trace.TraceInformation("{0}: {1}", Category, message);
        }

        public static void Error(string message, Exception exception = null)
        {
            Trace.TraceError("{0}: {1}{2}", Category, message, exception == null ? string.Empty : Environment.NewLine + exception);
        }

        /// <summary>
        /// Requests and replies of the web services, written in debug builds only.
        /// </summary>
        public static void WebVerbose(string message)
        {
            System.Diagnostics.Debug.WriteLine(message, Category);
        }
    }
}
