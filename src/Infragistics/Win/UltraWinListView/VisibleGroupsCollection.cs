using System;
using System.Collections.Generic;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The groups of the control that are shown (visible and holding items), in the order of
	/// <see cref="UltraListView.Groups"/>. Rebuilt when it is accessed after being marked dirty.
	/// </summary>
	public class VisibleGroupsCollection
	{
		private UltraListView listView;
		private List<UltraListViewGroup> groups = new List<UltraListViewGroup>( );
		private bool isDirty = true;

		internal VisibleGroupsCollection( UltraListView listView )
		{
			this.listView = listView;
		}

		internal bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}

		/// <summary>
		/// The number of visible groups.
		/// </summary>
		public int Count
		{
			get { return this.groups.Count; }
		}

		/// <summary>
		/// The visible group at the index.
		/// </summary>
		public UltraListViewGroup this[ int index ]
		{
			get { return this.groups[index]; }
		}

		/// <summary>
		/// The position of the group among the visible groups, -1 when it is not shown.
		/// </summary>
		public int IndexOf( UltraListViewGroup group )
		{
			return this.groups.IndexOf( group );
		}

		internal void VerifyCollection( )
		{
			if ( !this.isDirty )
				return;

			this.isDirty = false;
			this.groups.Clear( );

			if ( null == this.listView )
				return;

			UltraListViewGroupsCollection allGroups = this.listView.Groups;
			for ( int i = 0; i < allGroups.Count; i++ )
			{
				UltraListViewGroup group = allGroups[i];
				if ( group.VisibleResolved )
					this.groups.Add( group );
			}
		}
	}
}
