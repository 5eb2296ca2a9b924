using System;
using System.Collections.Generic;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging
{
    /// <summary>
    /// Makes one <see cref="LogEntry"/> for each call and passes it to every writer in
    /// <see cref="Writers"/>, in order.
    /// </summary>
    public static class Logger
    {
        #region - Private Member(s) -

        private static int _indentLevel;
        #endregion

        #region - Constructor(s) -

        static Logger()
        {
            Writers = new List<LogWriterBase>();
        }
        #endregion

        #region - Public Method(s) -

        /// <summary>
        /// The writers that every entry is passed to.
        /// </summary>
        public static IList<LogWriterBase> Writers { get; private set; }

        public static void Verbose(string message, params string[] categories)
        {
            Write(new LogEntry(LogLevel.Verbose, message, null, categories, _indentLevel));
        }

        public static void LogException(LogLevel logLevel, string message, Exception exception, params string[] categories)
        {
            Write(new LogEntry(logLevel, message, exception, categories, _indentLevel));
        }

        public static void Indent()
        {
            _indentLevel++;
        }

        /// <summary>
        /// The indent level never goes below zero.
        /// </summary>
        public static void Unindent()
        {
            if (_indentLevel > 0)
                _indentLevel--;
        }
        #endregion

        #region - Private Method(s) -

        private static void Write(LogEntry logEntry)
        {
            foreach (var writer in Writers)
                writer.Write(logEntry);
        }
        #endregion
    }
}
