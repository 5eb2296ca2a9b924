using System;
using System.Globalization;
using MediaWiki.Common;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging
{
    /// <summary>
    /// Base of the log writers that <see cref="Logger.Writers"/> holds.
    /// </summary>
    public abstract class LogWriterBase
    {
        #region - Public Method(s) -

        public abstract void Write(LogEntry logEntry);
        #endregion

        #region - Protected Method(s) -

        /// <summary>
        /// Formats an entry as its time, level, indentation and message, then its categories in
        /// brackets, then its exception on the next line.
        /// </summary>
        protected string FormatMessage(LogEntry logEntry)
        {
            var message = "{0} {1}: {2}{3}".FormatWith(
                logEntry.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                logEntry.LogLevel,
                new string(' ', logEntry.IndentLevel * 2),
                logEntry.Message);

            if (logEntry.Categories.Count > 0)
                message += " [" + string.Join(", ", logEntry.Categories) + "]";

            if (logEntry.Exception != null)
                message += Environment.NewLine + logEntry.Exception;

            return message;
        }
        #endregion
    }
}
