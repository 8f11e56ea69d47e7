/*
 * Same static logging front as the db logger, but the logger comes from NLog's
 * GetCurrentClassLogger instead of a fixed name.
 */
using NLog;
using System;

namespace Keyboard.Core
{
    public class LoggerHelper
    {
        /// <summary>
        /// Lazy runs the factory on first use of Default, not at type load, and by default only one
        /// thread runs it.
        /// </summary>
        private static readonly Lazy<ILogger> LazyLogger = new Lazy<ILogger>(LogManager.GetCurrentClassLogger);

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
            // Nothing is logged only when the message and the exception are both absent. An
            // exception alone is logged with an empty message.
            if (string.IsNullOrEmpty(message) && exception == null)
                return;
            if (exception == null)
                Default.Error(message);
            else
                Default.Error(exception, message);
        }
    }
}
