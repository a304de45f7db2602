using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Elements

		/// <summary>
		/// The element of the grid's data area, null when the grid's elements are not made yet.
		/// </summary>
		internal DataAreaUIElement DataAreaElement
		{
			get
			{
				UIElement mainElement = this.element;
				return null != mainElement ? mainElement.GetDescendant( typeof( DataAreaUIElement ) ) as DataAreaUIElement : null;
			}
		}

		/// <summary>
		/// The active cell while it is in edit mode, null otherwise.
		/// </summary>
		internal UltraGridCell CellInEditMode
		{
			get
			{
				UltraGridCell activeCell = this.ActiveCell;
				return null != activeCell && activeCell.IsInEditMode ? activeCell : null;
			}
		}

		#endregion // Elements

		#region Cached graphics

		/// <summary>
		/// A graphics of the grid to measure with; ReleaseCachedGraphics gives it back.
		/// </summary>
		internal Graphics GetCachedGraphics( )
		{
			return DrawUtility.GetCachedGraphics( this.grid );
		}

		internal void ReleaseCachedGraphics( Graphics graphics )
		{
			DrawUtility.ReleaseCachedGraphics( graphics );
		}

		#endregion // Cached graphics
	}
}
