namespace Infragistics.Win.CalcEngine
{
	using System;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Globalization;

	using Infragistics.Shared;
	using Infragistics.Win;

	internal static class Utilities
	{
		public const RegexOptions RegexOptionsCompiled = RegexOptions.Compiled;

        public static CultureInfo CurrentCulture
        {
            get
            {
                return CultureInfo.CurrentCulture;
            }
        }

		public static DateTime DateTimeFromOADate(double d)
		{
			return DateTime.FromOADate(d);
		}
        

		/// <summary>
		/// The message is ignored, and the method does nothing.
		/// </summary>
		public static void DebugFail(string message)
		{
		}

        /// <summary>
        /// Returns the range of bits indicated.  
        /// <para>The value of the firstBitIndex parameter determines the least significant bit of the range and 
        /// the value of the lastBitIndex parameter determines the most significant bit of the range.</para>
        /// </summary>
        /// <param name="value">The value to interrogate.</param>
        /// <param name="firstBitIndex">The first index of the range.</param>
        /// <param name="lastBitIndex">The last index of the range.</param>
        /// <returns>The bits of the range, shifted to the least significant position.</returns>
        public static int GetBits(int value, int firstBitIndex, int lastBitIndex)
        {
            // Both bounds are inclusive. For example firstBitIndex 4 and lastBitIndex 7 give count
            // 4 and mask 0xF, so 0xAB returns 0xA. A count of 32 or more wraps the shift and gives
            // a wrong mask.
            int count = lastBitIndex - firstBitIndex + 1;
            int mask = (1 << count) - 1;

            // An arithmetic right shift sign-extends, but the mask removes the extended bits when
            // count is below 32.
            int result = (value >> firstBitIndex) & mask;
            return result;
        }


		public static string GetString(string name)
		{
			return SR.GetString(name);
		}
		
		public static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		/// <summary>
		/// DBNull is treated the same as null.
		/// </summary>
		public static bool IsNullResolved( object value )
		{
			// a null value or DBNull are considered null values.
			return value == null || value == DBNull.Value;
		}

		public static int StringCompare(String s1, String s2, CultureInfo cultureInfo, CompareOptions compareOptions)
		{
			return String.Compare(s1, s2, cultureInfo, compareOptions);
		}
	}
}
