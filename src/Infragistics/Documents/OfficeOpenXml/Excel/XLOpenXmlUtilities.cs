using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	#region Static class XLOpenXmlUtilities

	/// <summary>
	/// Various OpenXML utilities and extension methods.
	/// </summary>
	internal static class XLOpenXmlUtilities
	{
		/// <summary>
		/// Returns a string representing the specific enum value.
		/// </summary>
		/// <param name="cellType">The ST_CellType value being considered.</param>
		/// <returns>
		/// A string representing the ST_CellType value being considered.
		/// </returns>
		/// <remarks>
		/// <br />
		/// This method is faster than the inherent enum conversion
		/// to string because it uses a switch statement instead of
		/// string reflection.IMPORTANT: This routine is unsafe because
		/// it assumes the correctness of its argument.
		/// </remarks>
		public static string ToStringFast( this ST_CellType cellType )
		{
			// A switch avoids reflection based enum formatting.
			switch ( cellType )
			{
				case ST_CellType.b:
					return "b";
				case ST_CellType.d:
					return "d";
				case ST_CellType.n:
					return "n";
				case ST_CellType.e:
					return "e";
				case ST_CellType.s:
					return "s";
				case ST_CellType.str:
					return "str";
				case ST_CellType.inlineStr:
					return "inlineStr";
			}

			// Any value not listed, such as an out of range cast, is written as str.
			return "str";
		}
	} 
	#endregion //Static class XLOpenXmlUtilities

}
