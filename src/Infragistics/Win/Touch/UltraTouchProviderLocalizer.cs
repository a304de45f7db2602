using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The strings of the touch provider (its exception messages), read from the assembly's string
	/// resources in the given culture (null for the current UI culture).
	/// </summary>
	internal static class UltraTouchProviderLocalizer
	{
		/// <summary>The string of the resource name in the culture.</summary>
		public static string GetString(CultureInfo culture, string name)
		{
			return SR.GetString(culture, name);
		}

		/// <summary>The string of the resource name in the culture, formatted with the arguments.</summary>
		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return SR.GetString(culture, name, args);
		}
	}
}
