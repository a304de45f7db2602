using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The columns shown in the details view (the main column and the visible sub-item columns) in their visible
	/// order, with the width of each. Rebuilt when it is accessed after being marked dirty.
	/// </summary>
	public class VisibleColumnsCollection
	{
		private UltraListView listView;
		private List<UltraListViewColumnBase> columns = new List<UltraListViewColumnBase>( );
		private List<int> columnWidths = new List<int>( );
		private UltraListViewColumnBase lastResizedColumn;
		private bool isDirty = true;

		internal VisibleColumnsCollection( UltraListView listView )
		{
			this.listView = listView;
		}

		internal bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}

		/// <summary>
		/// The number of visible columns.
		/// </summary>
		public int Count
		{
			get { return this.columns.Count; }
		}

		/// <summary>
		/// The visible column at the index.
		/// </summary>
		public UltraListViewColumnBase this[ int index ]
		{
			get { return this.columns[index]; }
		}

		/// <summary>
		/// The widths of the visible columns, in their visible order.
		/// </summary>
		internal List<int> ColumnWidths
		{
			get { return this.columnWidths; }
		}

		/// <summary>
		/// The column the user resized last.
		/// </summary>
		internal UltraListViewColumnBase LastResizedColumn
		{
			get { return this.lastResizedColumn; }
			set { this.lastResizedColumn = value; }
		}

		/// <summary>
		/// The position of the column among the visible columns, -1 when it is not shown.
		/// </summary>
		public int IndexOf( UltraListViewColumnBase column )
		{
			return this.columns.IndexOf( column );
		}

		/// <summary>
		/// Whether the column is shown.
		/// </summary>
		public bool Contains( UltraListViewColumnBase column )
		{
			return this.columns.Contains( column );
		}

		internal void VerifyCollection( )
		{
			if ( !this.isDirty )
				return;

			this.isDirty = false;
			this.columns.Clear( );
			this.columnWidths.Clear( );

			if ( null == this.listView )
				return;

			List<UltraListViewColumnBase> all = new List<UltraListViewColumnBase>( );
			all.Add( this.listView.MainColumn );
			foreach ( UltraListViewSubItemColumn column in this.listView.SubItemColumns )
			{
				if ( column.SettingsResolved.Visible )
					all.Add( column );
			}

			ColumnVisiblePositionComparer comparer = new ColumnVisiblePositionComparer( UltraListViewStyle.Details );
			foreach ( UltraListViewColumnBase column in all.OrderBy( c => c, Comparer<UltraListViewColumnBase>.Create( comparer.Compare ) ) )
			{
				this.columns.Add( column );
				this.columnWidths.Add( column.SettingsResolved.Width );
			}
		}
	}
}
