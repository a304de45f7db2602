using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	// The URI of the target of an external link relationship: a path that may be relative
	// ("Book2.xlsx", "../Data/Book2.xlsx", "/Data/Book2.xlsx") or absolute with a scheme ("file:///C:/Book2.xlsx").
	internal static class UriUtilities
	{
		/// <summary>
		/// An absolute URI when the value starts with a scheme, else a relative one (a path that starts with '/' stays
		/// relative to the server root, where the runtime would otherwise take it for an absolute file path).
		/// </summary>
		public static Uri CreateRelativeOrAbsoluteURI(string value)
		{
			Uri uri;
			int colonIndex = value.IndexOf(':');
			if (colonIndex > 0 && value.StartsWith("/", StringComparison.Ordinal) == false &&
				Uri.TryCreate(value, UriKind.Absolute, out uri))
				return uri;

			return new Uri(value, UriKind.Relative);
		}
	}
}
