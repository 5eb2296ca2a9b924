/*
 * Each test gets a new instance, whose constructor adds a TextFileWriter for a new temp file to
 * Logger.Writers and whose Dispose removes it and deletes the file. The tests log through Logger
 * and LogTrace, read the file back line by line and match each line against Stamp plus the level,
 * indentation, message and categories that LogWriterBase.FormatMessage builds. The TraceWriter
 * test instead sends entries through Trace.Listeners into a StringWriter.
 */
using System;
using System.Diagnostics;
using System.IO;
using MediaWiki.MediaWikiConverter.Utilities.Logging;
using MediaWiki.MediaWikiConverter.Utilities.Logging.Writers;
using Xunit;

namespace MediaWiki.MediaWikiConverter.Utilities.Tests
{
    /// <summary>
    /// Logger.Writers and Trace.Listeners are static: these tests share one class, which xunit
    /// never runs in parallel with itself, and each test removes what it added.
    /// </summary>
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// Matches the "yyyy-MM-dd HH:mm:ss.fff" time and the space after it, anchored at line
        /// start, so each pattern only appends level and message and ends with $.
        /// </summary>
        private const string Stamp = @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} ";

        /// <summary>
        /// A GUID name keeps the file new for each test, so line counts see only that test's
        /// entries.
        /// </summary>
        private readonly string _logPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        private readonly TextFileWriter _fileWriter;

        public LoggingTests()
        {
            _fileWriter = new TextFileWriter(_logPath);
            Logger.Writers.Add(_fileWriter);
        }

        public void Dispose()
        {
            Logger.Writers.Remove(_fileWriter);
            File.Delete(_logPath);
        }

        /// <summary>
        /// With indent, "Verbose: " plus two spaces for indent level 1 gives the three spaces
        /// before "inside"; the bracket is escaped for the regex.
        /// </summary>
        [Theory]
        [InlineData(true, "Verbose:   inside \\[Cat]")]
        [InlineData(false, "Verbose: inside \\[Cat]")]
        public void Trace_WritesStartAndEnd_AndIndentsWhatIsLoggedInside(bool indent, string inside)
        {
            // A stray Unindent leaves the level at zero.
            Logger.Unindent();
            var trace = new LogTrace("Op", "Registry", indent);
            trace.Start();
            // LogEntry drops the null and empty categories, leaving only " [Cat]".
            Logger.Verbose("inside", "Cat", null, "");
            trace.Complete();
            Logger.Verbose("after");

            var lines = File.ReadAllLines(_logPath);
            Assert.Equal(4, lines.Length);
            Assert.Matches(Stamp + "Verbose: Trace Start: Registry - Op$", lines[0]);
            Assert.Matches(Stamp + inside + "$", lines[1]);
            // The elapsed time may be whole or have a fraction; only the End line carries the
            // trace's category.
            Assert.Matches(Stamp + @"Verbose: Trace End: Registry - Op \(elapsed time: \d+(\.\d+)? seconds\) \[Registry]$", lines[2]);
            // "after" has no indentation, so Complete must have brought the level back down.
            Assert.Matches(Stamp + "Verbose: after$", lines[3]);
        }

        [Fact]
        public void Trace_StartedTwiceOrCompletedBeforeStart_Throws()
        {
            var trace = new LogTrace("Op", null, false);

            // Assert.Throws<Exception> requires exactly Exception, not a derived type.
            Assert.Throws<Exception>(() => trace.Complete());
            trace.Start();
            Assert.Throws<Exception>(() => trace.Start());
            trace.Complete();
            Assert.Throws<Exception>(() => trace.Complete());
        }

        [Fact]
        public void TraceError_LogsTheExceptionAsAnError()
        {
            var trace = new LogTrace("Op", "Registry", true);
            trace.Start();
            trace.Error(new InvalidOperationException("boom"));
            Assert.Throws<ArgumentNullException>(() => trace.Error(null));
            trace.Complete();

            var lines = File.ReadAllLines(_logPath);
            Assert.Matches(Stamp + @"Error:   Trace Error: Registry - Op \[Registry]$", lines[1]);
            // FormatMessage puts the exception on its own line; one never thrown has no stack
            // trace, so it is one line.
            Assert.Equal("System.InvalidOperationException: boom", lines[2]);
        }

        [Fact]
        public void TextFileWriter_CreatesTheFile_AndAppendsToIt()
        {
            Logger.Verbose("first");
            Logger.Verbose("second");

            var lines = File.ReadAllLines(_logPath);
            Assert.Equal(2, lines.Length);
            Assert.Matches(Stamp + "Verbose: first$", lines[0]);
            Assert.Matches(Stamp + "Verbose: second$", lines[1]);
        }

        [Fact]
        public void TraceWriter_WritesEachEntryAsATraceEventOfItsLevel()
        {
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            var traceWriter = new TraceWriter();
            Trace.Listeners.Add(listener);
            Logger.Writers.Add(traceWriter);
            try
            {
                // "{0}" with no arguments must come out literally, so the message is not used as a
                // format string.
                Logger.LogException(LogLevel.Warning, "disk {0} low", null);
                Logger.LogException(LogLevel.Critical, "down", new IOException("gone"));
                // Level 5 lies past Verbose, the last defined level.
                Assert.Throws<ArgumentOutOfRangeException>(() => traceWriter.Write(new LogEntry((LogLevel)5, "x", null, new string[0], 0)));
            }
            finally
            {
                // Removing both in finally keeps a failed assertion from leaving them attached for
                // later tests.
                Logger.Writers.Remove(traceWriter);
                Trace.Listeners.Remove(listener);
            }
            // Flushing pushes buffered listener output into the StringWriter before it is read.
            listener.Flush();

            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length);
            // " Warning: 0 : " is the listener's header for an event of type Warning with id 0.
            Assert.Contains(" Warning: 0 : ", lines[0]);
            Assert.EndsWith(" Warning: disk {0} low", lines[0]);
            Assert.Contains(" Critical: 0 : ", lines[1]);
            Assert.EndsWith(" Critical: down", lines[1]);
            // Three lines means the out-of-range entry wrote nothing.
            Assert.Equal("System.IO.IOException: gone", lines[2]);
        }
    }
}
