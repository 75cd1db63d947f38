using System;
using System.IO;
using System.Text;
using System.Configuration;

namespace ProjectDirector.Domain.Concretes
{
    /// <summary>
    /// Class contains error handling methods.
    /// </summary>
    public class DiagnosticLog
    {
        /// <summary>
        /// Read once when the class is first used; a missing ErrorPath setting makes ToString
        /// throw, failing the type initializer.
        /// </summary>
        private static string errorPath =
            ConfigurationManager.AppSettings["ErrorPath"].ToString();

        private static string monitorPath =
            ConfigurationManager.AppSettings["MonitorPath"].ToString();

        /// <summary>
        /// Requests that log at the same time write the file one after another.
        /// </summary>
        private static readonly object recordLock = new object();
        

        /// <summary>
        /// Coordinates the recording of the error log. Passes the StringBuilder
        /// with exception data to the RecordError method.
        /// </summary>
        public static void LogError(Exception ex)
        {
            StringBuilder strBldr = new StringBuilder();
            strBldr.AppendLine("Error Log - Date and Time of exception: " +
                DateTime.Now.ToString());

            strBldr.AppendLine("Exception: " + ex.Message);
            strBldr.AppendLine("Stack Trace: " + ex.StackTrace);
            // The trailing newline leaves a blank line between entries in the log.
            strBldr.AppendLine("Source: " + ex.Source + Environment.NewLine);

            RecordError(strBldr.ToString());
        }

        /// <summary>
        /// Coordinates the recording of error that does not throw an exception.
        /// </summary>
        public static void LogModelError(string errorMessage)
        {
            StringBuilder strBldr = new StringBuilder();
            strBldr.AppendLine("Model Error Log - Date and Time of exception: " +
                DateTime.Now.ToString());
            strBldr.AppendLine(errorMessage + Environment.NewLine);

            RecordError(strBldr.ToString());
        }

        /// <summary>
        /// Record the error string to the error log file.
        /// </summary>
        private static void RecordError(string error)
        {
            // Both builders always add a timestamp line, so this check never skips their entries.
            if (!String.IsNullOrEmpty(error))
            {
                // Appends only when the file already exists; a missing log file means the entry is
                // silently dropped rather than a new file being created.
                if (File.Exists(errorPath))
                {
                    lock (recordLock)
                    {
                        // The true argument opens in append mode, so earlier entries are kept and each
                        // entry goes at the end of the file.
                        StreamWriter writer = new StreamWriter(errorPath, true);
                        writer.WriteLine(error);
                        writer.Close();
                    }
                }
            }
        }
    }
}
