using System;
using System.Collections.Generic;
using System.Linq;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging
{
    /// <summary>
    /// One entry made by a <see cref="Logger"/> call and handed to every log writer.
    /// </summary>
    public class LogEntry
    {
        #region - Constructor(s) -

        public LogEntry(LogLevel logLevel, string message, Exception exception, IEnumerable<string> categories, int indentLevel)
        {
            LogLevel = logLevel;
            Message = message;
            Exception = exception;
            // Null or empty categories, such as the one of a trace without a category, are left out.
            Categories = categories.Where(c => !string.IsNullOrEmpty(c)).ToList();
            IndentLevel = indentLevel;
            TimeStamp = DateTime.Now;
        }
        #endregion

        #region - Public Properties -

        public LogLevel LogLevel { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// Null when the entry has no exception.
        /// </summary>
        public Exception Exception { get; private set; }

        public IList<string> Categories { get; private set; }

        public int IndentLevel { get; private set; }

        public DateTime TimeStamp { get; private set; }
        #endregion
    }
}
