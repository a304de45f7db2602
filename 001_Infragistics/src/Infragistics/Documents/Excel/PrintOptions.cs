using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The print options of a worksheet (<see cref="Worksheet.PrintOptions"/>), or the print options a custom view saves
	/// for it.
	/// </summary>
	public class PrintOptions : PrintOptionsBase
	{
		internal PrintOptions( Worksheet worksheet, bool isOwnedByCustomView )
			: base( worksheet, isOwnedByCustomView )
		{
		}
	}
}
