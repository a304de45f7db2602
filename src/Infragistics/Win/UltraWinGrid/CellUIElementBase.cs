using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The element of a cell: the row and column it shows, the editor element that draws and edits
	/// the cell's value, and the cell's appearance.
	/// </summary>
	public abstract class CellUIElementBase : UIElement
	{
		#region Member Variables

		private UltraGridColumn column;
		private UltraGridRow row;
		private Rectangle clipSelfRect = Rectangle.Empty;

		/// <summary>
		/// The editor the element used last; the cell keeps it while the element exists.
		/// </summary>
		internal EmbeddableEditorBase embeddableEditorLastUsed;

		/// <summary>
		/// True while the mouse is over the cell.
		/// </summary>
		internal bool isMouseOverCell;

		/// <summary>
		/// The column's child element cache version the children were last positioned for.
		/// </summary>
		internal int VerifiedCellChildElementsCacheVersion = int.MinValue;

		#endregion // Member Variables

		#region Constructors

		internal CellUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Creates the element of a column's cell, for elements created outside the grid's own
		/// positioning.
		/// </summary>
		public CellUIElementBase( UIElement parent, UltraGridColumn column ) : base( parent )
		{
			this.column = column;
		}

		#endregion // Constructors

		#region Row, column and cell

		/// <summary>
		/// Ties the element to the cell of the row in the column.
		/// </summary>
		internal void InitializeCell( UltraGridColumn column, UltraGridRow row )
		{
			if ( column != this.column || row != this.row )
			{
				this.column = column;
				this.row = row;
				this.embeddableEditorLastUsed = null;
				this.VerifiedCellChildElementsCacheVersion = int.MinValue;
				this.DirtyChildElements();
			}
		}

		/// <summary>
		/// The cell's column.
		/// </summary>
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The cell's row: the one the element was tied to, or else its row element's.
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				if ( null == this.row && null != this.Parent )
					return (UltraGridRow)this.Parent.GetContext( typeof( UltraGridRow ), true );

				return this.row;
			}
		}

		/// <summary>
		/// The cell; asking for it creates the cell object.
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{
				UltraGridRow row = this.Row;
				return null == row || null == this.column ? null : row.Cells[ this.column ];
			}
		}

		/// <summary>
		/// True when the cell object exists, so Cell creates none.
		/// </summary>
		internal bool HasCell
		{
			get
			{
				UltraGridRow row = this.Row;
				return null != row && null != this.column && null != row.GetCellIfAllocated( this.column );
			}
		}

		/// <summary>
		/// The row, the column, the cell and the layout, for the element and its children.
		/// </summary>
		public override object GetContext( Type type, bool checkParentElements )
		{
			if ( typeof( UltraGridColumn ) == type && null != this.column )
				return this.column;

			if ( typeof( UltraGridRow ) == type && null != this.row )
				return this.row;

			if ( typeof( UltraGridCell ) == type && this.HasCell )
				return this.Cell;

			return base.GetContext( type, checkParentElements );
		}

		/// <summary>
		/// The row's cell area element the cell is in.
		/// </summary>
		internal RowCellAreaUIElementBase RowCellAreaElement
		{
			get { return this.GetAncestor( typeof( RowCellAreaUIElementBase ) ) as RowCellAreaUIElementBase; }
		}

		#endregion // Row, column and cell

		#region Clipping

		/// <summary>
		/// The part of the cell that is drawn, when fixed columns cover the rest; empty when the
		/// whole cell is drawn.
		/// </summary>
		internal Rectangle ClipSelfRect
		{
			get { return this.clipSelfRect; }
		}

		/// <summary>
		/// Sets the part of the cell that is drawn.
		/// </summary>
		internal void InternalSetClipSelfRegion( Rectangle clipRect )
		{
			this.clipSelfRect = clipRect;
		}

		/// <summary>
		/// The element is clipped when a ClipSelfRect is set.
		/// </summary>
		protected override bool ClipSelf
		{
			get { return !this.clipSelfRect.IsEmpty; }
		}

		/// <summary>
		/// The drawn part: the ClipSelfRect when one is set, else the whole element.
		/// </summary>
		public override Region Region
		{
			get { return this.clipSelfRect.IsEmpty ? base.Region : new Region( this.clipSelfRect ); }
		}

		#endregion // Clipping

		#region Editor element

		/// <summary>
		/// Finds the cell's editor element among its children; extract takes it out of them.
		/// </summary>
		internal EmbeddableUIElementBase FindEmbeddableUIElement( bool extract )
		{
			return FindEmbeddableUIElement( this.childElementsCollection, extract );
		}

		/// <summary>
		/// Finds the cell's editor element among its children.
		/// </summary>
		internal EmbeddableUIElementBase FindEmbeddableUIElement()
		{
			return this.FindEmbeddableUIElement( false );
		}

		/// <summary>
		/// Finds the first editor element in the elements; extract takes it out of them.
		/// </summary>
		internal static EmbeddableUIElementBase FindEmbeddableUIElement( UIElementsCollection elements, bool extract )
		{
			if ( null == elements )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				EmbeddableUIElementBase element = elements[ i ] as EmbeddableUIElementBase;

				if ( null != element )
				{
					if ( extract )
						elements.RemoveAt( i );

					return element;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the editor element of the cell of the row in the column, reusing
		/// currentEditorElement when the same editor draws it.
		/// </summary>
		internal EmbeddableUIElementBase GetEmbeddableEditorElementHelper( UltraGridColumn column, UltraGridRow row,
			RowScrollRegion rsr, ColScrollRegion csr, UltraGridCell cell, EmbeddableUIElementBase currentEditorElement )
		{
			EmbeddableEditorBase editor = null != cell ? cell.EditorResolved : column.GetEditor( row );

			if ( null == editor )
				return null;

			this.embeddableEditorLastUsed = editor;

			bool isActiveCell = null != cell && cell.IsActiveCell;

			return editor.GetEmbeddableElement( this, column.EditorOwnerInfo, this,
				isActiveCell, isActiveCell, false, false, currentEditorElement );
		}

		/// <summary>
		/// Positions the cell's editor element in the cell.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraGridColumn column = this.Column;
			UltraGridRow row = this.Row;

			if ( null == column || null == row )
			{
				this.ChildElements.Clear();
				return;
			}

			RowColRegionIntersectionUIElement intersection = this.GetAncestor( typeof( RowColRegionIntersectionUIElement ) ) as RowColRegionIntersectionUIElement;

			this.PositionChildElementsHelper( column, row,
				null == intersection ? null : intersection.RowScrollRegion,
				null == intersection ? null : intersection.ColScrollRegion );

			this.VerifiedCellChildElementsCacheVersion = column.CellChildElementsCacheVersion;
		}

		/// <summary>
		/// Lays out the children of the cell of the row in the column: its editor element over the
		/// area inside the borders.
		/// </summary>
		internal virtual void PositionChildElementsHelper( UltraGridColumn column, UltraGridRow row, RowScrollRegion rsr, ColScrollRegion csr )
		{
			EmbeddableUIElementBase editorElement = this.FindEmbeddableUIElement( true );
			UltraGridCell cell = row.GetCellIfAllocated( column );

			this.ChildElements.Clear();

			editorElement = this.GetEmbeddableEditorElementHelper( column, row, rsr, csr, cell, editorElement );

			if ( null != editorElement )
			{
				editorElement.Rect = this.RectInsideBorders;
				this.ChildElements.Add( editorElement );
			}
		}

		#endregion // Editor element

		#region Appearance

		/// <summary>
		/// Resolves the cell's appearance from its row.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridRow row = this.Row;

			if ( null != row && null != this.column )
				row.ResolveCellAppearance( this.column, ref appearance, ref requestedProps, false, false, ForceActive.None, false, this.isMouseOverCell, false, false );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the cell's appearance, for the elements drawn over it.
		/// </summary>
		internal void InternalInitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // Appearance

		#region Mouse

		/// <summary>
		/// Notes whether the mouse is over the cell and redraws it for hot tracking.
		/// </summary>
		internal void OnMouseEnterLeave( bool enter )
		{
			if ( enter == this.isMouseOverCell )
				return;

			this.isMouseOverCell = enter;
			this.Invalidate();
		}

		/// <summary>
		/// Redraws the cell when the mouse is over it; returns true when it did.
		/// </summary>
		internal bool InvalidateIfHotTracked()
		{
			if ( !this.isMouseOverCell )
				return false;

			this.Invalidate();
			return true;
		}

		/// <summary>
		/// The mouse went down on the cell's editor element: the cell becomes the active cell.
		/// </summary>
		internal void OnEmbeddableElementMouseDown( object sender, EmbeddableMouseDownEventArgs e )
		{
			UltraGridRow row = this.Row;
			UltraGrid grid = null == row ? null : row.Layout.Grid as UltraGrid;

			if ( null != grid && null != this.column )
				grid.ActiveCell = row.Cells[ this.column ];
		}

		#endregion // Mouse

		#region PositionImageElement

		/// <summary>
		/// Places the image element in the rectangle by the alignments, at the image's size or
		/// scaled down to fit.
		/// </summary>
		internal static void PositionImageElement( Image image, ImageUIElement imageElement, Rectangle rect, HAlign hAlign, VAlign vAlign )
		{
			if ( null == image || null == imageElement )
				return;

			Size size = image.Size;

			if ( size.Width > rect.Width || size.Height > rect.Height )
			{
				double scale = Math.Min( (double)rect.Width / Math.Max( 1, size.Width ), (double)rect.Height / Math.Max( 1, size.Height ) );
				size = new Size( Math.Max( 1, (int)( size.Width * scale ) ), Math.Max( 1, (int)( size.Height * scale ) ) );
				imageElement.Scaled = true;
			}

			Rectangle imageRect = new Rectangle( rect.Location, size );
			DrawUtility.AdjustHAlign( hAlign, ref imageRect, rect );
			DrawUtility.AdjustVAlign( vAlign, ref imageRect, rect );
			imageElement.Rect = imageRect;
		}

		#endregion // PositionImageElement
	}
}
