namespace MediaWiki.MediaWikiConverter.Utilities.Win32
{
    /// <summary>
    /// List of result codes returned by many Win32 methods.
    /// </summary>
    /// <remarks>
    /// See http://msdn.microsoft.com/library/default.asp?url=/library/en-us/debug/base/system_error_codes.asp
    /// for more info.
    /// </remarks>
    internal class Win32ResultCode
    {
        /// <summary>
        /// Zero means the call succeeded. The other constants are failure or status codes compared
        /// against the same return value.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// The system cannot find the file specified.
        /// </summary>
        public const int FileNotFound = 2;

        /// <summary>
        /// Access is denied.
        /// </summary>
        public const int AccessDenied = 5;

        /// <summary>
        /// The parameter is incorrect.
        /// </summary>
        public const int InvalidParameter = 87;

        /// <summary>
        /// More data is available.
        /// </summary>
        public const int MoreData = 234;

        /// <summary>
        /// No more data is available.
        /// </summary>
        public const int NoMoreEntries = 259;

        /// <summary>
        /// The service is marked for deletion.
        /// </summary>
        public const int MarkedForDeletion = 1018;
    }
}
