/*
 * Logs and times one named operation as a start/end pair of verbose entries. Start logs the start
 * message, pushes the category as a logical operation, optionally indents the Logger output and
 * starts a stopwatch. Complete undoes these steps in reverse and logs the elapsed seconds. Start
 * must be called once, before Complete. Error can log an exception in between.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using MediaWiki.Common;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging
{
    public class LogTrace
    {
        #region - Private Enum(s) -
        /// <summary>
        /// Only moves forward, NotStarted to Started to Completed, so a trace cannot be restarted
        /// or completed twice.
        /// </summary>
        private enum TraceState
        {
            NotStarted,
            Started,
            Completed
        }
        #endregion

        #region - Private Member(s) -
        // Used to keep track of state of a trace.
        private TraceState _state;

        private Stopwatch _stopwatch;
        #endregion

        #region - Constructor(s) -

        public LogTrace(string message, string category, bool indent)
        {
            Message = message;
            Category = category;
            Indent = indent;
            _state = TraceState.NotStarted;
        }
        #endregion

        #region - Public Method(s) -

        public string Message { get; private set; }

        public string Category { get; private set; }

        public bool Indent { get; private set; }

        public void Start()
        {
            // A second Start throws, even after Complete.
            if (_state != TraceState.NotStarted)
                throw new Exception("Trace has already been started.");

            _state = TraceState.Started;

            // Complete pops the logical operation under the same non-empty check, which keeps the
            // correlation stack balanced.
            if (!string.IsNullOrEmpty(Category))
            {
                Trace.CorrelationManager.StartLogicalOperation(Category);
            }

            Logger.Verbose("Trace Start: " + FormatMessage(Message, Category));
            if (Indent)
                Logger.Indent();
            // The stopwatch starts last, so the start logging is not counted in the elapsed time.
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        /// <summary>
        /// Can be called in any state and does not change the state.
        /// </summary>
        public void Error(Exception ex)
        {
            ValidationUtils.ArgumentNotNull(ex, "ex");

            Logger.LogException(LogLevel.Error, "Trace Error: " + FormatMessage(Message, Category), ex, Category);
        }

        private string FormatMessage(string message, string category)
        {
            if (string.IsNullOrEmpty(category))
                return message;

            // For example, category "Import" and message "Load" give "Import - Load".
            return category + " - " + message;
        }

        public void Complete()
        {
            if (_state != TraceState.Started)
                throw new Exception("Trace has not been started.");

            _state = TraceState.Completed;

            if (!string.IsNullOrEmpty(Category))
            {
                Trace.CorrelationManager.StopLogicalOperation();
            }

            if (Indent)
                Logger.Unindent();

            // Invariant culture makes the seconds always use a dot as the decimal separator.
            var timeElapsed = _stopwatch == null ? "n/a" : GetSecondsElapsed(_stopwatch.ElapsedMilliseconds).ToString(CultureInfo.InvariantCulture);

            var message = "Trace End: {0} (elapsed time: {1} seconds)"
                .FormatWith(FormatMessage(Message, Category), timeElapsed);
            Logger.Verbose(message, Category);
        }

        private static decimal GetSecondsElapsed(long milliseconds)
        {
            // The decimal divisor avoids integer division, so 1234 ms gives 1.234 rather than 1.
            var timeElapsed = milliseconds / 1000m;

            return Math.Round(timeElapsed, 6);
        }
        #endregion
    }
}
