// Stands in for Microsoft.AppCenter.Crashes.Crashes, GetErrorAttachmentsCallback, ErrorReport and
// ErrorAttachmentLog: errors and crashes are written as log lines with their attachments; nothing
// is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public static class Crashes
    {
        private static bool _enabled;

        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null,
            params ErrorAttachmentLog[] attachments)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            string propertiesText = properties == null
                ? string.Empty
                : string.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine($"AppCenter: error {exception.GetType().Name}: {exception.Message}"
                + $" [{propertiesText}]{Describe(attachments)} (not sent)");
        }

        // On a crash the real service asks GetErrorAttachments for the report's attachments;
        // here that happens as the process goes down, and the report is only written to the log.
        internal static void Enable()
        {
            if (_enabled)
            {
                return;
            }

            _enabled = true;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var report = new ErrorReport(e.ExceptionObject as Exception);
            IEnumerable<ErrorAttachmentLog> attachments = null;
            try
            {
                attachments = GetErrorAttachments?.Invoke(report);
            }
            catch (Exception ex)
            {
                Console.WriteLine("AppCenter: GetErrorAttachments failed: " + ex.Message);
            }

            Console.WriteLine($"AppCenter: crash {report.Exception?.GetType().Name}: {report.Exception?.Message}"
                + $"{Describe(attachments?.ToArray())} (not sent)");
        }

        private static string Describe(ErrorAttachmentLog[] attachments)
        {
            if (attachments == null || attachments.Length == 0)
            {
                return string.Empty;
            }

            var sb = new StringBuilder(", attachments:");
            foreach (ErrorAttachmentLog attachment in attachments.Where(a => a != null))
            {
                sb.Append($" {attachment.FileName} ({attachment.Data.Length} bytes)");
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// The public AppCenter ErrorReport carries more, such as an id, times and a stack trace; this
    /// stub holds only the exception.
    /// </summary>
    public class ErrorReport
    {
        internal ErrorReport(Exception exception)
        {
            Exception = exception;
        }

        internal Exception Exception { get; }
    }

    public class ErrorAttachmentLog
    {
        private ErrorAttachmentLog(byte[] data, string fileName)
        {
            Data = data;
            FileName = fileName;
        }

        internal byte[] Data { get; }

        internal string FileName { get; }

        /// <summary>
        /// The public class also has AttachmentWithBinary for raw bytes with a content type; this
        /// stub offers only the text form, stored as UTF-8.
        /// </summary>
        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            return new ErrorAttachmentLog(Encoding.UTF8.GetBytes(text), fileName);
        }
    }
}
