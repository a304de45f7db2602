using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
	// The helpers of the serialization in the object model's Utilities.
	internal static partial class Utilities
	{
		#region _GetXlsxWorkbookFormatFunc

		/// <summary>
		/// The format of the workbook an .xlsx package holds (Excel2007, Excel2007Template, macro-enabled, strict...),
		/// installed by the .xlsx load manager when it is first used; null when the package holds no workbook.
		/// </summary>
		internal static Func<IPackage, WorkbookFormat?> _GetXlsxWorkbookFormatFunc;

		#endregion // _GetXlsxWorkbookFormatFunc

		#region ForEach

		/// <summary>
		/// Runs the action on each item in order.
		/// </summary>
		internal static void ForEach<T>(IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
				action(item);
		}

		#endregion // ForEach

		#region GetFileName

		/// <summary>
		/// The path of the file a stream reads or writes, or null when it is no file stream.
		/// </summary>
		internal static string GetFileName(Stream stream)
		{
			FileStream fileStream = stream as FileStream;
			return fileStream != null ? fileStream.Name : null;
		}

		#endregion // GetFileName

		#region IsCurrentCultureJapanese

		/// <summary>
		/// Whether the current culture is Japanese (the theme fonts have a script font for it).
		/// </summary>
		internal static bool IsCurrentCultureJapanese
		{
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja"; }
		}

		#endregion // IsCurrentCultureJapanese

		#region TestFlag

		/// <summary>
		/// Whether every bit of <paramref name="flag"/> is set in <paramref name="value"/>.
		/// </summary>
		internal static bool TestFlag<T>(T value, T flag) where T : struct, IConvertible
		{
			long flagBits = flag.ToInt64(CultureInfo.InvariantCulture);
			return (value.ToInt64(CultureInfo.InvariantCulture) & flagBits) == flagBits;
		}

		#endregion // TestFlag

		#region ParseA1RegionAddress

		/// <summary>
		/// The region of the worksheet an A1 address names (one cell, or two cells around a ':' in either order); null
		/// when the text is no such address.
		/// </summary>
		internal static WorksheetRegion ParseA1RegionAddress(string address, Worksheet worksheet, CultureInfo culture)
		{
			if (string.IsNullOrEmpty(address))
				return null;

			string[] cells = address.Split(':');
			if (cells.Length > 2)
				return null;

			WorkbookFormat format = worksheet.CurrentFormat;

			short firstColumn, lastColumn;
			int firstRow, lastRow;
			if (Utilities.ParseA1CellAddress(cells[0], format, culture, out firstColumn, out firstRow) == false)
				return null;

			lastColumn = firstColumn;
			lastRow = firstRow;
			if (cells.Length == 2 &&
				Utilities.ParseA1CellAddress(cells[1], format, culture, out lastColumn, out lastRow) == false)
				return null;

			return worksheet.GetCachedRegion(
				Math.Min(firstRow, lastRow), Math.Min(firstColumn, lastColumn),
				Math.Max(firstRow, lastRow), Math.Max(firstColumn, lastColumn));
		}

		#endregion // ParseA1RegionAddress
	}
}
