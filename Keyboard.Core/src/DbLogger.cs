/*
 * Static front over one NLog logger named "dbLogger", created through Lazy on first use of
 * Default. Lazy is thread-safe by default, so the logger is fetched once. Info, Warn and Debug
 * skip null or empty messages.
 */
namespace Keyboard.Core
{
    using NLog;
    using System;

    public class DbLogger
    {
        private static readonly Lazy<ILogger> LazyLogger = new Lazy<ILogger>(() => LogManager.GetLogger("dbLogger"));

        public static ILogger Default => LazyLogger.Value;

        public static void Info(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;
            Default.Info(message);
        }

        public static void Warn(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;
            Default.Warn(message);
        }

        public static void Debug(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;
            Default.Debug(message);
        }

        public static void Error(string message, Exception exception = null)
        {
            // Nothing is logged only when both parts are missing. An exception with an empty
            // message is still logged with the exception attached.
            if (string.IsNullOrEmpty(message) && exception == null)
                return;
            if (exception == null)
                Default.Error(message);
            else
                Default.Error(exception, message);
        }
    }
}
