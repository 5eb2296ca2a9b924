using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;

namespace MediaWiki.MediaWikiConverter.Utilities.Logging.Writers
{
    public class TraceWriter : LogWriterBase
    {
        #region - Private Member(s) -

        /// <summary>
        /// Filled on first access and reused after that. Null means it has not been computed yet.
        /// </summary>
        private static string _appName;
        private static readonly object _lock = new object();

        #endregion

        #region - Private Method(s) -

        /// <summary>
        /// Any LogLevel outside these five throws, so a new level needs a case here before it can
        /// be written.
        /// </summary>
        private static TraceEventType GetTraceEventType(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Critical:
                    return TraceEventType.Critical;
                case LogLevel.Error:
                    return TraceEventType.Error;
                case LogLevel.Warning:
                    return TraceEventType.Warning;
                case LogLevel.Information:
                    return TraceEventType.Information;
                case LogLevel.Verbose:
                    return TraceEventType.Verbose;
                default:
                    throw new ArgumentOutOfRangeException("logLevel");
            }
        }

        #endregion

        /// <summary>
        /// Gets the friendly name of the application in the case that it has not been
        /// specified by the user.
        /// </summary>
        /// <value>The app name.</value>
        internal static string AppName
        {
            get
            {
                if (_appName == null)
                {
                    // Asserts read access to the Path environment variable before the command line
                    // is read.
                    new EnvironmentPermission(EnvironmentPermissionAccess.Read, "Path").Assert();
                    // Keeps only the file name of the executable. For example, "C:\Tools\conv.exe"
                    // becomes "conv.exe".
                    _appName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
                }

                return _appName;
            }
        }


        /// <summary>
        /// Writes a trace event to every registered trace listener.
        /// </summary>
        /// <param name="eventType">The type of the trace event.</param>
        /// <param name="id">The event identifier.</param>
        /// <param name="format">The formatted string that contains zero or more
        /// format items, which correspond to objects in the <paramref name="args"/>
        /// array.</param>
        /// <param name="args">An <see cref="object"/> array containing zero or
        /// more objects to format.</param>
        public static void TraceEvent(TraceEventType eventType, int id, string format, params object[] args)
        {
            // One cache is shared by all listeners, so they record the same time and thread for
            // this event.
            var eventCache = new TraceEventCache();
            // When Trace.UseGlobalLock is set, all listeners are written under one lock. Otherwise
            // only listeners that are not thread-safe are locked, each one individually.
            if (Trace.UseGlobalLock)
            {
                lock (_lock)
                {
                    // A null args array selects the overload without args, which passes format to
                    // the listener as it is.
                    if (args == null)
                    {
                        foreach (TraceListener listener in Trace.Listeners)
                        {
                            listener.TraceEvent(eventCache, AppName, eventType, id, format);
                            // With Trace.AutoFlush, each listener is flushed right after it
                            // writes, while the lock is still held.
                            if (Trace.AutoFlush)
                                listener.Flush();
                        }
                    }
                    else
                    {
                        foreach (TraceListener listener in Trace.Listeners)
                        {
                            listener.TraceEvent(eventCache, AppName, eventType, id, format, args);
                            if (Trace.AutoFlush)
                                listener.Flush();
                        }
                    }
                }
            }
            else if (args == null)
            {
                foreach (TraceListener listener in Trace.Listeners)
                {
                    if (!listener.IsThreadSafe)
                    {
                        // Locks the listener object itself so that concurrent callers cannot
                        // interleave writes to that listener.
                        lock (listener)
                        {
                            listener.TraceEvent(eventCache, AppName, eventType, id, format);
                            if (Trace.AutoFlush)
                                listener.Flush();
                        }
                    }
                    else
                    {
                        listener.TraceEvent(eventCache, AppName, eventType, id, format);
                        if (Trace.AutoFlush)
                            listener.Flush();
                    }
                }
            }
            else
            {
                foreach (TraceListener listener in Trace.Listeners)
                {
                    if (!listener.IsThreadSafe)
                    {
                        lock (listener)
                        {
                            listener.TraceEvent(eventCache, AppName, eventType, id, format, args);
                            if (Trace.AutoFlush)
                                listener.Flush();
                        }
                    }
                    else
                    {
                        listener.TraceEvent(eventCache, AppName, eventType, id, format, args);
                        if (Trace.AutoFlush)
                            listener.Flush();
                    }
                }
            }
        }

        public override void Write(LogEntry logEntry)
        {
            // Every log entry is written with event id 0. Null args pass the message to the
            // listeners as it is, so braces in it are not read as format items.
            TraceEvent(GetTraceEventType(logEntry.LogLevel), 0, FormatMessage(logEntry), null);
        }
    }
}
