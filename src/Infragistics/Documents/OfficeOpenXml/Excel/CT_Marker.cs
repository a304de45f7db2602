using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// <para class="CT_Marker">Marker</para>
	/// </summary>
	internal class CT_Marker
	{
		/// <summary>
		/// Column
		/// </summary>
		public int Col { get; set; }

		/// <summary>
		/// Horizontal Margin from the Left of the Cell to the Left of the Anchorable Object
		/// </summary>
		public ST_Coordinate ColOff { get; set; }

		/// <summary>
		/// Row
		/// </summary>
		public int Row { get; set; }

		/// <summary>
		/// Vertical Margin from the Top of the Cell to the Top of the Object
		/// </summary>
		public ST_Coordinate RowOff { get; set; }
	}
}
