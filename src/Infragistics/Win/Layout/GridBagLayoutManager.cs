using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Lays its items out in a grid of columns and rows: each item's <see cref="IGridBagConstraint"/> gives the cell it
	/// starts in (a Relative origin follows the previous item), the columns and rows it spans (Remainder spans to the
	/// last column or row), its insets, how it fills or is anchored in its cells, and its weights. A column is as wide
	/// as the widest item in it (an item spanning several columns widens them evenly when they are too narrow), a row
	/// as high as its highest item. Space beyond the preferred sizes goes to the columns and rows by their weights;
	/// when there is less, they shrink from their preferred towards their minimum sizes. With no weights the space is
	/// left empty unless <see cref="ExpandToFitWidth"/> or <see cref="ExpandToFitHeight"/> shares it evenly.
	/// </summary>
	public class GridBagLayoutManager : LayoutManagerBase
	{
		private sealed class Cell
		{
			internal ILayoutItem Item;
			internal IGridBagConstraint Constraint;
			internal int X, Y, SpanX, SpanY;
		}

		private sealed class Grid
		{
			internal List<Cell> Cells = new List<Cell>( );
			internal int Columns, Rows;
		}

		/// <summary>
		/// How the items whose origin is Relative are placed.
		/// </summary>
		public enum GridBagLayoutMode
		{
			/// <summary>
			/// A Relative item follows the previous item in its row, left to right.
			/// </summary>
			LeftToRight
		}

		private bool expandToFitWidth;
		private bool expandToFitHeight;
		private GridBagLayoutMode layoutMode = GridBagLayoutMode.LeftToRight;

		/// <summary>
		/// Creates the layout manager.
		/// </summary>
		public GridBagLayoutManager( )
		{
		}

		/// <summary>
		/// Whether the columns share the width left over beyond their preferred widths evenly when no item has a
		/// horizontal weight (by default the space is left empty).
		/// </summary>
		public bool ExpandToFitWidth
		{
			get { return this.expandToFitWidth; }
			set { this.expandToFitWidth = value; }
		}

		/// <summary>
		/// Whether the rows share the height left over beyond their preferred heights evenly when no item has a
		/// vertical weight (by default the space is left empty).
		/// </summary>
		public bool ExpandToFitHeight
		{
			get { return this.expandToFitHeight; }
			set { this.expandToFitHeight = value; }
		}

		/// <summary>
		/// The preferred widths of the columns the visible items make, from the first column to the last.
		/// </summary>
		public int[] ColumnWidths
		{
			get { return this.GetSizes( this.CreateGrid( ), true, true ); }
		}

		/// <summary>
		/// The preferred heights of the rows the visible items make, from the first row to the last.
		/// </summary>
		public int[] RowHeights
		{
			get { return this.GetSizes( this.CreateGrid( ), false, true ); }
		}

		/// <summary>
		/// How the items whose origin is Relative are placed.
		/// </summary>
		public GridBagLayoutMode LayoutMode
		{
			get { return this.layoutMode; }
			set { this.layoutMode = value; }
		}

		/// <summary>
		/// The size the items need at their minimum sizes.
		/// </summary>
		public override Size CalculateMinimumSize( ILayoutContainer container, object containerContext )
		{
			Grid grid = this.CreateGrid( );
			return new Size( Sum( this.GetSizes( grid, true, false ) ), Sum( this.GetSizes( grid, false, false ) ) );
		}

		/// <summary>
		/// The size the items need at their preferred sizes.
		/// </summary>
		public override Size CalculatePreferredSize( ILayoutContainer container, object containerContext )
		{
			Grid grid = this.CreateGrid( );
			return new Size( Sum( this.GetSizes( grid, true, true ) ), Sum( this.GetSizes( grid, false, true ) ) );
		}

		/// <summary>
		/// Positions each visible item in the container's bounds.
		/// </summary>
		public override void LayoutContainer( ILayoutContainer container, object containerContext )
		{
			Grid grid = this.CreateGrid( );
			GridBagLayoutItemDimensionsCollection dimensions = this.Layout( grid, container.GetBounds( containerContext ) );

			foreach ( Cell cell in grid.Cells )
				container.PositionItem( cell.Item, dimensions[cell.Item].Bounds, containerContext );
		}

		/// <summary>
		/// The cells and bounds the visible items take in the container's bounds, with the edges of the columns and rows.
		/// </summary>
		public GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions( ILayoutContainer container, object containerContext )
		{
			return this.Layout( this.CreateGrid( ), container.GetBounds( containerContext ) );
		}

		/// <summary>
		/// Only grid bag constraints are taken.
		/// </summary>
		protected override void ValidateConstraintObject( object constraint )
		{
			if ( !( constraint is IGridBagConstraint ) )
				throw new ArgumentException( "The constraint of an item of a grid bag layout must be an IGridBagConstraint.", "constraint" );
		}

		private Grid CreateGrid( )
		{
			Grid grid = new Grid( );
			LayoutItemsCollection items = this.LayoutItems;
			int lastX = -1, lastY = 0, lastSpanX = 1;

			for ( int i = 0; i < items.Count; i++ )
			{
				ILayoutItem item = items[i];
				IGridBagConstraint constraint = items.GetConstraint( item ) as IGridBagConstraint;
				if ( null == item || null == constraint || !item.IsVisible )
					continue;

				Cell cell = new Cell( );
				cell.Item = item;
				cell.Constraint = constraint;
				cell.Y = constraint.OriginY >= 0 ? constraint.OriginY : lastY;
				cell.X = constraint.OriginX >= 0 ? constraint.OriginX : ( cell.Y == lastY && lastX >= 0 ? lastX + lastSpanX : 0 );
				cell.SpanX = constraint.SpanX;
				cell.SpanY = constraint.SpanY;
				grid.Cells.Add( cell );

				lastX = cell.X;
				lastY = cell.Y;
				lastSpanX = Math.Max( 1, cell.SpanX );
			}

			foreach ( Cell cell in grid.Cells )
			{
				grid.Columns = Math.Max( grid.Columns, cell.X + Math.Max( 1, cell.SpanX ) );
				grid.Rows = Math.Max( grid.Rows, cell.Y + Math.Max( 1, cell.SpanY ) );
			}

			foreach ( Cell cell in grid.Cells )
			{
				if ( cell.SpanX <= GridBagConstraintConstants.Remainder )
					cell.SpanX = Math.Max( 1, grid.Columns - cell.X );
				if ( cell.SpanY <= GridBagConstraintConstants.Remainder )
					cell.SpanY = Math.Max( 1, grid.Rows - cell.Y );
			}

			return grid;
		}

		private int[] GetSizes( Grid grid, bool horizontal, bool preferred )
		{
			int count = horizontal ? grid.Columns : grid.Rows;
			int[] sizes = new int[count];

			// Items in one column or row first, then the spanning items widen the columns or rows they cover.
			for ( int pass = 0; pass < 2; pass++ )
			{
				foreach ( Cell cell in grid.Cells )
				{
					int origin = horizontal ? cell.X : cell.Y;
					int span = horizontal ? cell.SpanX : cell.SpanY;
					if ( ( 0 == pass ) != ( 1 == span ) )
						continue;

					int needed = ItemExtent( cell, horizontal, preferred );
					int have = 0;
					for ( int i = origin; i < origin + span; i++ )
						have += sizes[i];

					if ( needed <= have )
						continue;

					int extra = needed - have;
					for ( int i = 0; i < span; i++ )
						sizes[origin + i] += extra / span + ( i < extra % span ? 1 : 0 );
				}
			}

			return sizes;
		}

		private static int ItemExtent( Cell cell, bool horizontal, bool preferred )
		{
			Size size = preferred ? cell.Item.PreferredSize : cell.Item.MinimumSize;
			Insets insets = cell.Constraint.Insets;
			int margins = null == insets ? 0 : ( horizontal ? insets.Left + insets.Right : insets.Top + insets.Bottom );
			return Math.Max( 0, ( horizontal ? size.Width : size.Height ) + margins );
		}

		private float[] GetWeights( Grid grid, bool horizontal )
		{
			float[] weights = new float[horizontal ? grid.Columns : grid.Rows];

			foreach ( Cell cell in grid.Cells )
			{
				int origin = horizontal ? cell.X : cell.Y;
				int span = horizontal ? cell.SpanX : cell.SpanY;
				float weight = ( horizontal ? cell.Constraint.WeightX : cell.Constraint.WeightY ) / span;

				for ( int i = origin; i < origin + span; i++ )
					weights[i] = Math.Max( weights[i], weight );
			}

			return weights;
		}

		private int[] Distribute( Grid grid, bool horizontal, int available )
		{
			int[] preferred = this.GetSizes( grid, horizontal, true );
			int total = Sum( preferred );

			if ( available >= total )
			{
				float[] weights = this.GetWeights( grid, horizontal );
				float totalWeight = 0;
				foreach ( float weight in weights )
					totalWeight += weight;

				if ( totalWeight > 0 )
				{
					int extra = available - total, given = 0, last = -1;
					for ( int i = 0; i < preferred.Length; i++ )
					{
						if ( weights[i] <= 0 )
							continue;

						int share = (int)( extra * weights[i] / totalWeight );
						preferred[i] += share;
						given += share;
						last = i;
					}

					if ( last >= 0 )
						preferred[last] += extra - given;
				}
				else if ( preferred.Length > 0 && ( horizontal ? this.expandToFitWidth : this.expandToFitHeight ) )
				{
					// No weights: with expand to fit, every column or row takes an even share.
					int extra = available - total;
					for ( int i = 0; i < preferred.Length; i++ )
						preferred[i] += extra / preferred.Length + ( i < extra % preferred.Length ? 1 : 0 );
				}

				return preferred;
			}

			// Too little room: each column or row gives up a share of what it has over its minimum.
			int[] minimum = this.GetSizes( grid, horizontal, false );
			int slack = total - Sum( minimum );
			int shortage = total - Math.Max( available, Sum( minimum ) );
			int[] sizes = new int[preferred.Length];
			int taken = 0;

			for ( int i = 0; i < sizes.Length; i++ )
			{
				int over = Math.Max( 0, preferred[i] - minimum[i] );
				int take = slack > 0 ? (int)( (long)shortage * over / slack ) : 0;
				sizes[i] = preferred[i] - take;
				taken += take;
			}

			for ( int i = sizes.Length - 1; i >= 0 && taken < shortage; i-- )
			{
				int take = Math.Min( shortage - taken, sizes[i] - minimum[i] );
				if ( take > 0 )
				{
					sizes[i] -= take;
					taken += take;
				}
			}

			return sizes;
		}

		private GridBagLayoutItemDimensionsCollection Layout( Grid grid, Rectangle bounds )
		{
			int[] widths = this.Distribute( grid, true, bounds.Width );
			int[] heights = this.Distribute( grid, false, bounds.Height );
			int[] columnDims = Edges( widths, bounds.Left );
			int[] rowDims = Edges( heights, bounds.Top );

			GridBagLayoutItemDimensionsCollection dimensions = new GridBagLayoutItemDimensionsCollection( columnDims, rowDims );

			foreach ( Cell cell in grid.Cells )
			{
				Rectangle rect = dimensions.CalculateLogicalCellRect( cell.X, cell.Y, cell.SpanX, cell.SpanY );
				Insets insets = cell.Constraint.Insets;
				if ( null != insets )
					rect = Rectangle.FromLTRB( rect.Left + insets.Left, rect.Top + insets.Top, Math.Max( rect.Left + insets.Left, rect.Right - insets.Right ), Math.Max( rect.Top + insets.Top, rect.Bottom - insets.Bottom ) );

				rect = Place( rect, cell.Item.PreferredSize, cell.Constraint.Fill, cell.Constraint.Anchor );
				dimensions.Add( cell.Item, new GridBagLayoutItemDimensions( cell.X, cell.Y, cell.SpanX, cell.SpanY, rect ) );
			}

			return dimensions;
		}

		private static Rectangle Place( Rectangle area, Size preferred, FillType fill, AnchorType anchor )
		{
			Rectangle rect = area;

			if ( FillType.Both != fill && FillType.Horizontal != fill )
			{
				rect.Width = Math.Min( area.Width, preferred.Width );
				if ( AnchorType.Right == anchor )
					rect.X = area.Right - rect.Width;
				else if ( AnchorType.Left != anchor )
					rect.X = area.Left + ( area.Width - rect.Width ) / 2;
			}

			if ( FillType.Both != fill && FillType.Vertical != fill )
			{
				rect.Height = Math.Min( area.Height, preferred.Height );
				if ( AnchorType.Bottom == anchor )
					rect.Y = area.Bottom - rect.Height;
				else if ( AnchorType.Top != anchor )
					rect.Y = area.Top + ( area.Height - rect.Height ) / 2;
			}

			return rect;
		}

		private static int[] Edges( int[] sizes, int start )
		{
			int[] edges = new int[sizes.Length + 1];
			edges[0] = start;
			for ( int i = 0; i < sizes.Length; i++ )
				edges[i + 1] = edges[i] + sizes[i];

			return edges;
		}

		private static int Sum( int[] values )
		{
			int sum = 0;
			foreach ( int value in values )
				sum += value;

			return sum;
		}
	}
}
