using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The sub-item columns shown in an item's tool tip, ordered by their
	/// <see cref="UltraListViewSubItemColumn.VisiblePositionInToolTip"/> (columns without a position follow in
	/// collection order). Rebuilt when it is accessed after being marked dirty.
	/// </summary>
	internal class VisibleToolTipSubItemColumnsCollection
	{
		private UltraListView listView;
		private List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>( );
		private bool isDirty = true;

		internal VisibleToolTipSubItemColumnsCollection( UltraListView listView )
		{
			this.listView = listView;
		}

		internal bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}

		internal int Count
		{
			get { return this.columns.Count; }
		}

		internal UltraListViewSubItemColumn this[ int index ]
		{
			get { return this.columns[index]; }
		}

		internal void VerifyCollection( )
		{
			if ( !this.isDirty )
				return;

			this.isDirty = false;
			this.columns.Clear( );

			if ( null == this.listView )
				return;

			List<UltraListViewSubItemColumn> visible = new List<UltraListViewSubItemColumn>( );
			foreach ( UltraListViewSubItemColumn column in this.listView.SubItemColumns )
			{
				if ( column.SettingsResolved.VisibleInToolTip )
					visible.Add( column );
			}

			this.columns.AddRange( visible.OrderBy( c => c.VisiblePositionInToolTip < 0 ? int.MaxValue : c.VisiblePositionInToolTip ) );
		}
	}
}
