using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A row as a row scroll region shows it: the row, the visible row of its parent, its top in the region and
	/// whether its band's headers are shown above it.
	/// </summary>
	public class VisibleRow
	{
		private RowScrollRegion rowScrollRegion;
		private UltraGridRow row;
		private VisibleRow parentVisibleRow;
		private int top;
		private int origTop;
		private int tier;
		private int postRowSpacing;
		private bool hasHeader;
		private bool hasPrevSibling;
		private DefaultableBoolean isFullyVisibleOverride;
		private ViewStyleSpecialFlags specialFlags;

		/// <summary>
		/// Creates a visible row of the row scroll region.
		/// </summary>
		public VisibleRow( RowScrollRegion rowScrollRegion )
		{
			this.rowScrollRegion = rowScrollRegion;
		}

		/// <summary>
		/// Sets the row shown and the visible row of its parent.
		/// </summary>
		internal void Initialize( VisibleRow parentVisibleRow, UltraGridRow row )
		{
			this.parentVisibleRow = parentVisibleRow;
			this.row = row;
			this.top = 0;
			this.origTop = 0;
			this.hasHeader = false;
			this.postRowSpacing = 0;
		}

		#region Properties

		/// <summary>
		/// The row shown.
		/// </summary>
		public UltraGridRow Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// The band of the row shown.
		/// </summary>
		public UltraGridBand Band
		{
			get { return null != this.row ? this.row.Band : null; }
		}

		internal RowScrollRegion RowScrollRegion
		{
			get { return this.rowScrollRegion; }
		}

		/// <summary>
		/// The visible row of the row's parent row, null for a top level row.
		/// </summary>
		internal VisibleRow ParentVisibleRow
		{
			get { return this.parentVisibleRow; }
			set { this.parentVisibleRow = value; }
		}

		/// <summary>
		/// Whether the band's headers are shown above the row.
		/// </summary>
		internal bool HasHeader
		{
			get { return this.hasHeader; }
			set { this.hasHeader = value; }
		}

		internal bool HasPrevSibling
		{
			get { return this.hasPrevSibling; }
			set { this.hasPrevSibling = value; }
		}

		/// <summary>
		/// The tier of the row in a horizontal view.
		/// </summary>
		internal int Tier
		{
			get { return this.tier; }
			set { this.tier = value; }
		}

		/// <summary>
		/// The space after the row, before the next row.
		/// </summary>
		internal int PostRowSpacing
		{
			get { return this.postRowSpacing; }
			set { this.postRowSpacing = value; }
		}

		/// <summary>
		/// The top the row had when the visible rows were last laid out.
		/// </summary>
		internal int OrigTop
		{
			get { return this.origTop; }
			set { this.origTop = value; }
		}

		internal ViewStyleSpecialFlags SpecialFlags
		{
			get { return this.specialFlags; }
			set { this.specialFlags = value; }
		}

		internal DefaultableBoolean IsFullyVisibleOverride
		{
			get { return this.isFullyVisibleOverride; }
			set { this.isFullyVisibleOverride = value; }
		}

		/// <summary>
		/// Whether the visible row shows the card area of a card view band (its cards) rather than one row.
		/// </summary>
		internal bool IsCardArea
		{
			get { return null != this.row && this.row.Band.CardView; }
		}

		internal bool IsActiveRow
		{
			get { return null != this.row && this.row.IsActiveRow; }
		}

		internal int VisibleIndex
		{
			get { return null != this.rowScrollRegion ? this.rowScrollRegion.VisibleRows.IndexOf( this ) : -1; }
		}

		internal RowsCollection ParentCollection
		{
			get { return null != this.row ? this.row.ParentCollection : null; }
		}

		internal UltraGridRow ParentRow
		{
			get { return null != this.row ? this.row.ParentRow : null; }
		}

		internal FixedRowStyle FixedResolvedLocation
		{
			get { return null != this.row ? this.row.FixedResolvedLocation : FixedRowStyle.Default; }
		}

		#endregion // Properties

		#region Top and height

		/// <summary>
		/// The top of the visible row (of its header, when it has one) in the region.
		/// </summary>
		internal int Top
		{
			get { return this.top; }
		}

		internal int GetTop( )
		{
			return this.top;
		}

		internal void SetTop( int top )
		{
			this.top = top;
			this.origTop = top;
		}

		/// <summary>
		/// The height of the band's headers shown above the row.
		/// </summary>
		private int HeaderHeight
		{
			get { return this.hasHeader && null != this.Band ? this.Band.TotalHeaderHeight : 0; }
		}

		/// <summary>
		/// The top of the row itself, below its header and the spacing before the row.
		/// </summary>
		internal int GetTopOfRow( )
		{
			return this.GetTopOfRow( true );
		}

		internal int GetTopOfRow( bool includeRowSpacingBefore )
		{
			int rowTop = this.top + this.HeaderHeight;
			if ( includeRowSpacingBefore && null != this.row )
				rowTop += this.row.RowSpacingBeforeResolved;

			return rowTop;
		}

		/// <summary>
		/// The top of the row in the grid's client area.
		/// </summary>
		internal int GetTopOfRowInClient( )
		{
			return this.GetTopOfRow( ) - this.rowScrollRegion.ScrollOffset + this.rowScrollRegion.Origin;
		}

		/// <summary>
		/// Places the visible row so that the row itself starts at the top.
		/// </summary>
		internal void SetTopOfRow( int rowTop, bool includeRowSpacingBefore )
		{
			int delta = this.GetTopOfRow( includeRowSpacingBefore ) - this.top;
			this.SetTop( rowTop - delta );
		}

		/// <summary>
		/// The height of the header, the row and the spacing around the row.
		/// </summary>
		internal int GetTotalHeight( )
		{
			return this.GetTotalHeight( false );
		}

		internal int GetTotalHeight( bool includePostRowSpacing )
		{
			int height = this.HeaderHeight + ( null != this.row ? this.row.TotalHeight : 0 );
			if ( includePostRowSpacing )
				height += this.postRowSpacing;

			return height;
		}

		/// <summary>
		/// The bottom of the visible row in the region.
		/// </summary>
		internal int Bottom
		{
			get { return this.top + this.GetTotalHeight( ); }
		}

		/// <summary>
		/// The rectangle of the row, with its header and spacing, in the column scroll region: normalized to the region's scroll positions, or on
		/// the screen of the grid.
		/// </summary>
		internal Rectangle GetDimensions( ColScrollRegion csr, VisibleRowDimensions dimensions, DimOriginBase origin )
		{
			UltraGridBand band = this.Band;
			int left = band.GetOrigin( BandOrigin.PreRowArea );
			int width = band.GetExtent( BandOrigin.PreRowArea );
			int rowTop = this.top;
			int height = this.GetTotalHeight( );

			if ( DimOriginBase.OnScreen == origin )
			{
				left = left - csr.Position + csr.Origin;
				rowTop = rowTop - this.rowScrollRegion.ScrollOffset + this.rowScrollRegion.Origin;
			}

			return new Rectangle( left, rowTop, width, height );
		}

		/// <summary>
		/// Whether a row border above the row would double the bottom border of the row above it.
		/// </summary>
		internal bool SkipDblTopBorderDisplay( )
		{
			return !this.hasHeader && this.hasPrevSibling && null != this.row && 0 == this.row.RowSpacingBeforeResolved;
		}

		#endregion // Top and height

		internal void Dispose( )
		{
			this.row = null;
			this.parentVisibleRow = null;
			this.rowScrollRegion = null;
		}
	}
}
