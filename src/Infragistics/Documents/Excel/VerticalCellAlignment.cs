/*
 * Lists the vertical placements a cell's content may take.
 */
namespace Infragistics.Documents.Excel
{
	public enum VerticalCellAlignment
	{
		/// <summary>
		/// Default is 0, so unset fields hold it.
		/// </summary>
		Default,
		Bottom,
		Center,
		Distributed,
		Justify,
		Top,
	}
}
