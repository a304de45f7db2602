using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where a column scroll region's splitter bar crosses a row scroll region's.
	/// </summary>
	public class RowColSplitterIntersectionUIElement : SplitterIntersectionUIElement
	{
		internal RowColSplitterIntersectionUIElement( UIElement parent, SplitterUIElement colSplitter, SplitterUIElement rowSplitter )
			: base( parent, colSplitter, rowSplitter )
		{
		}
	}
}
