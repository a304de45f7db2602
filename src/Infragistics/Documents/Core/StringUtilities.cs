/*
 * Static helpers that pass straight through to the framework's culture-aware string comparison and
 * character case conversion, with no state of their own.
 */
namespace Infragistics.Documents.Core
{
    using System;
    using Infragistics;
    using System.Globalization;

    internal static class StringUtilities
    {
        public static StringComparison StringComparisonInvariantCultureIgnoreCase { get { return StringComparison.InvariantCultureIgnoreCase; } }
        public static StringComparer StringComparerInvariantCultureIgnoreCase { get { return StringComparer.InvariantCultureIgnoreCase; } }
        public static StringComparison StringComparisonInvariantCulture { get { return StringComparison.InvariantCulture; } }
        public static StringComparer StringComparerInvariantCulture { get { return StringComparer.InvariantCulture; } }

        /// <summary>
        /// Returns negative, zero or positive as String.Compare does; a null string sorts before
        /// any non-null string, and two nulls compare equal.
        /// </summary>
        public static int StringCompare(string s1, string s2, CultureInfo cultureInfo, CompareOptions compareOptions)
        {
            return String.Compare(s1, s2, cultureInfo, compareOptions);
        }

        /// <summary>
        /// Case mapping follows the given culture, so results for some letters differ between
        /// cultures.
        /// </summary>
        public static char ToLower(char ch, CultureInfo cultureInfo)
        {
            return Char.ToLower(ch, cultureInfo);
        }

        public static char ToUpper(char ch, CultureInfo cultureInfo)
        {
            return Char.ToUpper(ch, cultureInfo);
        }
    }
}
