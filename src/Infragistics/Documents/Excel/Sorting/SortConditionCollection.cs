using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// The sort conditions of sort settings, each keyed by what it sorts on (a column or row of the sort region), in
	/// the order of their priority (the order they were added).
	/// </summary>
	public sealed class SortConditionCollection<T> : IEnumerable<KeyValuePair<T, SortCondition>>
		where T : class, ISortable
	{
		#region Member Variables

		private readonly SortSettings<T> owner;
		private readonly List<KeyValuePair<T, SortCondition>> conditions = new List<KeyValuePair<T, SortCondition>>();

		#endregion // Member Variables

		#region Constructor

		internal SortConditionCollection( SortSettings<T> owner )
		{
			this.owner = owner;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds the condition on the item as the one of lowest priority; the cells are sorted again.
		/// </summary>
		public void Add( T sortItem, SortCondition sortCondition )
		{
			this.Add( sortItem, sortCondition, true );
		}

		/// <summary>
		/// Adds the condition on the item; validate tells whether the item is checked against the sort region (a shift
		/// of the region re-keys its conditions unchecked).
		/// </summary>
		internal void Add( T sortItem, SortCondition sortCondition, bool validate )
		{
			if ( sortItem == null )
				throw new ArgumentNullException( "sortItem" );

			if ( sortCondition == null )
				throw new ArgumentNullException( "sortCondition" );

			if ( validate )
				this.owner.ValidateItem( sortItem );

			if ( this.IndexOf( sortItem ) >= 0 )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_SortConditionAlreadyExists" ), "sortItem" );

			this.conditions.Add( new KeyValuePair<T, SortCondition>( sortItem, sortCondition ) );
			this.owner.OnSortSettingsModified();
		}

		/// <summary>
		/// Removes all conditions; the owner is told.
		/// </summary>
		public void Clear()
		{
			if ( this.conditions.Count == 0 )
				return;

			this.conditions.Clear();
			this.owner.OnSortSettingsModified();
		}

		/// <summary>
		/// Removes all conditions without telling the owner (after a load).
		/// </summary>
		internal void ClearNoUndo()
		{
			this.conditions.Clear();
		}

		/// <summary>
		/// Whether there is a condition on the item.
		/// </summary>
		public bool Contains( T sortItem )
		{
			return this.IndexOf( sortItem ) >= 0;
		}

		/// <summary>
		/// Gets an enumerator of the items and their conditions, in the order of their priority.
		/// </summary>
		public IEnumerator<KeyValuePair<T, SortCondition>> GetEnumerator()
		{
			return this.conditions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Gets the priority of the condition on the item (0 the highest); -1 when there is none.
		/// </summary>
		public int IndexOf( T sortItem )
		{
			for ( int i = 0; i < this.conditions.Count; i++ )
			{
				if ( object.Equals( this.conditions[ i ].Key, sortItem ) )
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Removes the condition on the item; false when there is none. The cells are sorted again.
		/// </summary>
		public bool Remove( T sortItem )
		{
			if ( this.RemoveNoUndo( sortItem ) == false )
				return false;

			this.owner.OnSortSettingsModified();
			return true;
		}

		/// <summary>
		/// Removes the condition on the item without telling the owner (the region got smaller).
		/// </summary>
		internal bool RemoveNoUndo( T sortItem )
		{
			int index = this.IndexOf( sortItem );
			if ( index < 0 )
				return false;

			this.conditions.RemoveAt( index );
			return true;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of conditions.
		/// </summary>
		public int Count
		{
			get { return this.conditions.Count; }
		}

		/// <summary>
		/// Gets the condition on the item; null when there is none.
		/// </summary>
		public SortCondition this[ T sortItem ]
		{
			get
			{
				int index = this.IndexOf( sortItem );
				return index < 0 ? null : this.conditions[ index ].Value;
			}
		}

		#endregion // Properties
	}
}
