using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// A layout manager that places its visible items one after another in rows, each at its preferred size,
	/// and starts a new row when the next item does not fit in the container's width.
	/// </summary>
	public class FlowLayoutManager : LayoutManagerBase
	{
		#region Member Variables

		private DefaultableFlowLayoutAlignment horizontalAlignment = DefaultableFlowLayoutAlignment.Default;
		private DefaultableFlowLayoutAlignment verticalAlignment = DefaultableFlowLayoutAlignment.Default;
		private int horizontalGap;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Returns or sets where the items of each row are placed across the container's width.
		/// </summary>
		public DefaultableFlowLayoutAlignment HorizontalAlignment
		{
			get { return this.horizontalAlignment; }
			set { this.horizontalAlignment = value; }
		}

		/// <summary>
		/// Returns or sets where the rows are placed within the container's height.
		/// </summary>
		public DefaultableFlowLayoutAlignment VerticalAlignment
		{
			get { return this.verticalAlignment; }
			set { this.verticalAlignment = value; }
		}

		/// <summary>
		/// Returns or sets the space between two items of a row.
		/// </summary>
		public int HorizontalGap
		{
			get { return this.horizontalGap; }
			set { this.horizontalGap = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the size of the largest visible item: the container must hold at least one item a row.
		/// </summary>
		public override Size CalculateMinimumSize( ILayoutContainer container, object containerContext )
		{
			Size size = Size.Empty;

			foreach ( ILayoutItem item in this.VisibleItems )
			{
				size.Width = Math.Max( size.Width, item.PreferredSize.Width );
				size.Height = Math.Max( size.Height, item.PreferredSize.Height );
			}

			return size;
		}

		/// <summary>
		/// Returns the size of all the visible items in a single row.
		/// </summary>
		public override Size CalculatePreferredSize( ILayoutContainer container, object containerContext )
		{
			Size size = Size.Empty;
			List<ILayoutItem> items = this.VisibleItems;

			foreach ( ILayoutItem item in items )
			{
				size.Width += item.PreferredSize.Width;
				size.Height = Math.Max( size.Height, item.PreferredSize.Height );
			}

			if ( items.Count > 1 )
				size.Width += ( items.Count - 1 ) * this.horizontalGap;

			return size;
		}

		/// <summary>
		/// Breaks the visible items into rows that fit the container's width and positions them.
		/// </summary>
		public override void LayoutContainer( ILayoutContainer container, object containerContext )
		{
			Rectangle bounds = container.GetBounds( containerContext );
			List<List<ILayoutItem>> rows = new List<List<ILayoutItem>>();
			List<ILayoutItem> row = null;
			int rowWidth = 0;

			foreach ( ILayoutItem item in this.VisibleItems )
			{
				int width = item.PreferredSize.Width;

				// An item that does not fit after the others starts a new row; a row holds at least one item.
				if ( null == row || rowWidth + this.horizontalGap + width > bounds.Width )
				{
					row = new List<ILayoutItem>();
					rows.Add( row );
					rowWidth = width;
				}
				else
					rowWidth += this.horizontalGap + width;

				row.Add( item );
			}

			int totalHeight = 0;
			foreach ( List<ILayoutItem> r in rows )
				totalHeight += RowHeight( r );

			int y = bounds.Y + Offset( this.verticalAlignment, bounds.Height - totalHeight );

			foreach ( List<ILayoutItem> r in rows )
			{
				int width = ( r.Count - 1 ) * this.horizontalGap;
				foreach ( ILayoutItem item in r )
					width += item.PreferredSize.Width;

				int x = bounds.X + Offset( this.horizontalAlignment, bounds.Width - width );

				foreach ( ILayoutItem item in r )
				{
					Size size = item.PreferredSize;
					container.PositionItem( item, new Rectangle( x, y, size.Width, size.Height ), containerContext );
					x += size.Width + this.horizontalGap;
				}

				y += RowHeight( r );
			}
		}

		/// <summary>
		/// Any constraint is accepted: the items flow in the order they were added.
		/// </summary>
		protected override void ValidateConstraintObject( object constraint )
		{
		}

		private List<ILayoutItem> VisibleItems
		{
			get
			{
				List<ILayoutItem> items = new List<ILayoutItem>();

				for ( int i = 0; i < this.LayoutItems.Count; i++ )
				{
					if ( this.LayoutItems[i].IsVisible )
						items.Add( this.LayoutItems[i] );
				}

				return items;
			}
		}

		private static int RowHeight( List<ILayoutItem> row )
		{
			int height = 0;
			foreach ( ILayoutItem item in row )
				height = Math.Max( height, item.PreferredSize.Height );
			return height;
		}

		private static int Offset( DefaultableFlowLayoutAlignment alignment, int extent )
		{
			if ( extent <= 0 )
				return 0;

			switch ( alignment )
			{
				case DefaultableFlowLayoutAlignment.Center:
					return extent / 2;
				case DefaultableFlowLayoutAlignment.Far:
					return extent;
				default:
					return 0;
			}
		}

		#endregion //Methods
	}
}
