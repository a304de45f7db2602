using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row layout of one row, for rows whose height is fitted to their cells: a layout manager with an item for
	/// each of the band's columns, placed by the column's row layout info.
	/// </summary>
	internal class RowAutoSizeLayoutManagerHolder
	{
		private UltraGridRow row;
		private LayoutManagerBase rowLayoutManager;

		internal RowAutoSizeLayoutManagerHolder( UltraGridRow row )
		{
			this.row = row;
		}

		/// <summary>
		/// The layout manager of the row's cells, made once from the band's columns.
		/// </summary>
		internal LayoutManagerBase RowLayoutManager
		{
			get
			{
				if ( null == this.rowLayoutManager )
				{
					this.rowLayoutManager = UltraGridBand.CreateGridBagLayoutManager( );

					ColumnsCollection columns = this.row.Band.Columns;
					for ( int i = 0; i < columns.Count; i++ )
					{
						UltraGridColumn column = columns[i];
						if ( !column.Hidden )
							this.rowLayoutManager.LayoutItems.Add( new CellLayoutItem( this.row, column ), column.RowLayoutColumnInfo );
					}
				}

				return this.rowLayoutManager;
			}
		}

		/// <summary>
		/// The size the row's cells take when each has its preferred size.
		/// </summary>
		internal Size RowLayoutPreferredSize
		{
			get
			{
				LayoutContainerCalcSize container = this.row.Band.GetCachedLayoutContainerCalcSize( );
				container.Initialize( );
				return this.RowLayoutManager.CalculatePreferredSize( container, null );
			}
		}

		/// <summary>
		/// A cell of the row as an item of the row's layout.
		/// </summary>
		internal class CellLayoutItem : ILayoutItem
		{
			private UltraGridRow row;
			private UltraGridColumn column;

			internal CellLayoutItem( UltraGridRow row, UltraGridColumn column )
			{
				this.row = row;
				this.column = column;
			}

			/// <summary>
			/// The column of the cell.
			/// </summary>
			internal UltraGridColumn Column
			{
				get { return this.column; }
			}

			Size ILayoutItem.MinimumSize
			{
				get { return this.column.RowLayoutColumnInfo.MinimumCellSize; }
			}

			Size ILayoutItem.PreferredSize
			{
				get { return this.column.RowLayoutColumnInfo.PreferredCellSize; }
			}

			bool ILayoutItem.IsVisible
			{
				get { return !this.row.IsCellHidden( this.column ); }
			}
		}
	}
}
