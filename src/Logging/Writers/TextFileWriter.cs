/*
 * Appends each formatted log entry as one line to a text file. The file is opened and closed again
 * for every entry.
 */
using System.IO;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging.Writers
{
    public class TextFileWriter : LogWriterBase
    {
        #region - Private Member(s) -

        private readonly string _filePath;
        /// <summary>
        /// This lock is static, so writes from all instances are serialized, even when they use
        /// different files.
        /// </summary>
        private static readonly object _lock = new object();
        #endregion

        #region - Constructor(s) -

        public TextFileWriter(string filePath)
        {
            _filePath = filePath;
        }
        #endregion

        #region - Public Method(s) -

        public override void Write(LogEntry logEntry)
        {
            var formattedMessage = FormatMessage(logEntry);

            lock (_lock)
            {
                // Append mode creates the file if it is missing. FileShare.Read lets other readers
                // open the file while a line is written.
                using (var fileStream = new FileStream(_filePath, FileMode.Append, FileAccess.Write, FileShare.Read))
                using (var sw = new StreamWriter(fileStream))
                    sw.WriteLine(formattedMessage);
            }
        }
        #endregion
    }
}
