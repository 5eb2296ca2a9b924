namespace MediaWiki.MediaWikiConverter.Utilities.Logging
{
    /// <summary>
    /// Severity of a log entry, from the most to the least severe.
    /// </summary>
    public enum LogLevel
    {
        Critical,
        Error,
        Warning,
        Information,
        Verbose
    }
}
