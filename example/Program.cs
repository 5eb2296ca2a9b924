using System;
using System.Diagnostics;
using MediaWiki.MediaWikiConverter.Utilities.Logging;
using MediaWiki.MediaWikiConverter.Utilities.Logging.Writers;
using MediaWiki.MediaWikiConverter.Utilities.Registry;

namespace Example
{
    /// <summary>
    /// Sets a registry value and reads it back inside a timed trace, logged to the console and to a file.
    /// Usage: Example.exe "key name" "value name" "value" "log file"
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            Logger.Writers.Add(new TraceWriter());
            Logger.Writers.Add(new TextFileWriter(args[3]));

            var trace = new LogTrace("Set and get " + args[1], "Registry", true);
            trace.Start();
            try
            {
                RegistryEx.SetValue(args[0], args[1], args[2]);
                Logger.Verbose("Read back: " + RegistryEx.GetValue(args[0], args[1], null));
            }
            catch (ArgumentException ex)
            {
                trace.Error(ex);
            }
            finally
            {
                trace.Complete();
            }
        }
    }
}
