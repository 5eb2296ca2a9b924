using System.Globalization;

namespace MediaWiki.Common
{
    /// <summary>
    /// Extension methods for strings.
    /// </summary>
    public static class StringUtils
    {
        #region - Public Method(s) -

        /// <summary>
        /// Formats the string with the given arguments, using the invariant culture.
        /// </summary>
        /// <param name="format">The composite format string.</param>
        /// <param name="args">The objects to format.</param>
        /// <returns>The formatted string.</returns>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
        #endregion
    }
}
