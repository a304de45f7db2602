using System;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// The object ids of the drawing objects, the screen resolution of the workbook, the strict form of the .xlsx format
	// a file turns out to be in, and the format provider numbers are written to files with.
	public partial class Workbook
	{
		/// <summary>
		/// The format provider numbers are written to and read from files with.
		/// </summary>
		internal static IFormatProvider InvariantFormatProvider
		{
			get { return CultureInfo.InvariantCulture; }
		}

		/// <summary>
		/// The screen resolution (dots per inch, across and down) the workbook's pixels are measured in.
		/// </summary>
		internal SizeF ScreenDpiResolved
		{
			get
			{
				return new SizeF(
					(float)Workbook.GetScreenDpi( this, false ),
					(float)Workbook.GetScreenDpi( this, true ) );
			}
		}

		/// <summary>
		/// Moves the object id on to the next id a drawing object takes: ids run from 1 to 65535 (0 is no id), and after
		/// 65535 the ids start at 1 again.
		/// </summary>
		internal void GetNextObjId( ref ushort objId )
		{
			objId = objId == ushort.MaxValue ? (ushort)1 : (ushort)( objId + 1 );
		}

		/// <summary>
		/// Sets the workbook's format as a loaded file shows it (a strict Office Open XML package read as .xlsx).
		/// </summary>
		internal void SetCurrentFormatInternal( WorkbookFormat format )
		{
			this.currentFormat = format;
		}
	}
}
