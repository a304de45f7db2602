/*
 * Presents the non-inherited groups of a ContextualTabGroupCollection as a filtered view; AddRange
 * and Clear change the underlying collection. Nothing is cached, so Count, the indexer and
 * enumeration filter the collection again on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The contextual tab groups of a ribbon that are not inherited from a base form, which the designer saves.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NonInheritedContextualTabGroups : ICollection
	{
		private ContextualTabGroupCollection tabGroups;

		public NonInheritedContextualTabGroups( ContextualTabGroupCollection tabGroups )
		{
			this.tabGroups = tabGroups;
		}

		public int Count
		{
			get
			{
				int count = 0;
				for ( int i = 0; i < this.tabGroups.Count; i++ )
				{
					if ( !this.tabGroups[ i ].Inherited )
						count++;
				}

				return count;
			}
		}

		public bool IsSynchronized
		{
			get { return this.tabGroups.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return this.tabGroups.SyncRoot; }
		}

		public ContextualTabGroup this[ int index ]
		{
			get
			{
				// Walks the filtered groups; an index past the end or below zero returns null
				// instead of throwing.
				foreach ( ContextualTabGroup group in this )
				{
					if ( index-- == 0 )
						return group;
				}

				return null;
			}
		}

		public void CopyTo( Array array, int index )
		{
			foreach ( ContextualTabGroup group in this )
				array.SetValue( group, index++ );
		}

		public IEnumerator GetEnumerator()
		{
			// Copies the matching groups into a new list, so later changes to the collection do
			// not affect an enumeration already begun.
			List<ContextualTabGroup> groups = new List<ContextualTabGroup>();

			for ( int i = 0; i < this.tabGroups.Count; i++ )
			{
				if ( !this.tabGroups[ i ].Inherited )
					groups.Add( this.tabGroups[ i ] );
			}

			return groups.GetEnumerator();
		}

		public void AddRange( ContextualTabGroup[] tabGroups )
		{
			// Groups are added to the underlying collection unfiltered, so any inherited ones stay
			// hidden from this view.
			this.tabGroups.AddRange( tabGroups );
		}

		/// <summary>
		/// Removes the groups that are not inherited.
		/// </summary>
		public void Clear()
		{
			// Walks backward so that RemoveAt does not shift groups not yet visited; inherited
			// groups are kept.
			for ( int i = this.tabGroups.Count - 1; i >= 0; i-- )
			{
				if ( !this.tabGroups[ i ].Inherited )
					this.tabGroups.RemoveAt( i );
			}
		}
	}
}
