using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The element of a data cell, which a merged cell element can draw over together with the
	/// cells of the same value above and below it.
	/// </summary>
	public class CellUIElement : CellUIElementBase
	{
		private MergedCellUIElement mergedCellElement;

		internal CellUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Creates the element of a column's cell, for elements created outside the grid's own
		/// positioning.
		/// </summary>
		public CellUIElement( UIElement parent, UltraGridColumn column ) : base( parent, column )
		{
		}

		/// <summary>
		/// The merged cell element that draws this cell, or null.
		/// </summary>
		internal MergedCellUIElement MergedCellElement
		{
			get { return this.mergedCellElement; }
		}

		/// <summary>
		/// Sets the merged cell element that draws this cell, or none.
		/// </summary>
		internal void SetMergedCellElement( MergedCellUIElement mergedCellElement )
		{
			this.mergedCellElement = mergedCellElement;
		}

		/// <summary>
		/// True while the cell is being edited.
		/// </summary>
		internal bool IsInEditMode
		{
			get
			{
				EmbeddableUIElementBase editorElement = this.FindEmbeddableUIElement( false );
				return null != editorElement && editorElement.IsInEditMode;
			}
		}
	}
}
