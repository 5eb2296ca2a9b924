using System;

namespace MediaWiki.Common
{
    /// <summary>
    /// Argument checks shared by the library's public methods.
    /// </summary>
    public static class ValidationUtils
    {
        #region - Public Method(s) -

        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> for the named parameter when the value is null.
        /// </summary>
        /// <param name="value">The argument's value.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        public static void ArgumentNotNull(object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
        #endregion
    }
}
