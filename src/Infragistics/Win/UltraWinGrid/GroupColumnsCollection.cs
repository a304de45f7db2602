using System;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The columns of a group, placed on the group's levels. The columns of a level share the group's width: the
	/// group is as wide as its widest level, and the columns of each level are sized to fill it.
	/// </summary>
	public class GroupColumnsCollection : SubObjectsCollectionBase, IEnumerable<UltraGridColumn>
	{
		private UltraGridGroup group;

		internal GroupColumnsCollection( UltraGridGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// The group the columns belong to.
		/// </summary>
		public UltraGridGroup Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// The column at the index.
		/// </summary>
		public UltraGridColumn this[int index]
		{
			get { return (UltraGridColumn)this.GetItem( index ); }
		}

		/// <summary>
		/// Columns are added to a group through the group.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Returns a type-safe enumerator of the group's columns.
		/// </summary>
		public GroupColumnEnumerator GetEnumerator( )
		{
			return new GroupColumnEnumerator( this );
		}

		IEnumerator<UltraGridColumn> IEnumerable<UltraGridColumn>.GetEnumerator( )
		{
			for ( int i = 0; i < this.Count; i++ )
				yield return this[i];
		}

		#region Adding and removing

		internal int InternalAdd( UltraGridColumn column )
		{
			return base.InternalAdd( column );
		}

		internal void InternalInsert( int index, UltraGridColumn column )
		{
			base.InternalInsert( Math.Min( Math.Max( index, 0 ), this.Count ), column );
		}

		/// <summary>
		/// Adds the column at the visible position among the columns of the level (after its last column when the
		/// position is -1 or past them); returns the index in the collection.
		/// </summary>
		internal int InternalAdd( UltraGridColumn column, int visiblePosition, int level )
		{
			int index = this.Count;
			int lastOfLevel = -1;
			int position = 0;

			for ( int i = 0; i < this.Count; i++ )
			{
				if ( level != this[i].LevelResolved )
					continue;

				if ( position++ == visiblePosition )
				{
					index = i;
					lastOfLevel = -1;
					break;
				}

				lastOfLevel = i;
			}

			if ( lastOfLevel >= 0 )
				index = lastOfLevel + 1;

			this.InternalInsert( index, column );
			return index;
		}

		internal void InternalRemove( UltraGridColumn column )
		{
			base.InternalRemove( column );
		}

		internal void Remove( UltraGridColumn column )
		{
			this.InternalRemove( column );
		}

		internal void RemoveAt( int index )
		{
			this.InternalRemove( index );
		}

		internal void Clear( )
		{
			this.InternalClear( );
		}

		/// <summary>
		/// A copy of the collection, of the same group and columns.
		/// </summary>
		internal GroupColumnsCollection Clone( )
		{
			GroupColumnsCollection clone = new GroupColumnsCollection( this.group );
			for ( int i = 0; i < this.Count; i++ )
				clone.InternalAdd( this[i] );

			return clone;
		}

		/// <summary>
		/// Fills the collection with the columns read with a layout, in the order of their index in the group.
		/// </summary>
		internal void InitDuringDeserialization( UltraGridColumn[] fill )
		{
			this.InternalClear( );

			foreach ( UltraGridColumn column in fill )
			{
				if ( null != column )
					this.InternalAdd( column );
			}
		}

		internal void InitBand( UltraGridBand band, UltraGridGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// Takes the columns of the other group: this band's columns of the same keys.
		/// </summary>
		internal void InitializeFrom( GroupColumnsCollection source, PropertyCategories propertyCategories )
		{
			this.InternalClear( );

			ColumnsCollection columns = this.group.Band.Columns;
			for ( int i = 0; i < source.Count; i++ )
			{
				string key = source[i].Key;
				if ( columns.Exists( key ) )
					this.InternalAdd( columns[key] );
			}
		}

		#endregion // Adding and removing

		#region Widths

		private int LevelCount
		{
			get
			{
				int levels = 1;
				for ( int i = 0; i < this.Count; i++ )
					levels = Math.Max( levels, this[i].LevelResolved + 1 );

				return levels;
			}
		}

		/// <summary>
		/// The range of the group's width: at least the widest level's minimum widths, at most the narrowest limit of
		/// a level whose columns all have a maximum width (0: no limit).
		/// </summary>
		internal void GetGroupWidthRange( bool byMouse, bool groupResize, ref int minWidth, ref int maxWidth, ref int minWidthFromMins )
		{
			int levelCount = this.LevelCount;
			int min = 0;
			int max = 0;

			for ( int level = 0; level < levelCount; level++ )
			{
				int levelMin = 0;
				int levelMax = 0;
				bool limited = true;

				for ( int i = 0; i < this.Count; i++ )
				{
					UltraGridColumn column = this[i];
					if ( column.HiddenResolved || level != column.LevelResolved )
						continue;

					levelMin += column.MinWidth;

					if ( column.MaxWidth > 0 )
						levelMax += column.MaxWidth;
					else
						limited = false;
				}

				min = Math.Max( min, levelMin );

				if ( limited && levelMax > 0 )
					max = 0 == max ? levelMax : Math.Min( max, levelMax );
			}

			minWidth = min;
			maxWidth = max;
			minWidthFromMins = min;
		}

		/// <summary>
		/// The range of the column's width: its own minimum and maximum, and, when the group keeps its width, no more
		/// than the group's width less the minimum widths of the other columns of its level.
		/// </summary>
		internal void GetColumnWidthRange( bool byMouse, bool adjustGroupWidthAlso, UltraGridColumn column, ref int minWidth, ref int maxWidth )
		{
			minWidth = column.MinWidth;
			maxWidth = column.MaxWidth;

			if ( adjustGroupWidthAlso )
				return;

			int othersMin = 0;
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridColumn other = this[i];
				if ( other != column && !other.HiddenResolved && other.LevelResolved == column.LevelResolved )
					othersMin += other.MinWidth;
			}

			int available = Math.Max( minWidth, this.group.Width - othersMin );
			maxWidth = maxWidth > 0 ? Math.Min( maxWidth, available ) : available;
		}

		/// <summary>
		/// Makes the group as wide as its widest level.
		/// </summary>
		internal void AdjustGroupWidth( bool byMouse, bool groupResize, bool duringDrag )
		{
			int levelCount = this.LevelCount;
			int width = 0;

			for ( int level = 0; level < levelCount; level++ )
			{
				int levelWidth = 0;
				for ( int i = 0; i < this.Count; i++ )
				{
					UltraGridColumn column = this[i];
					if ( !column.HiddenResolved && level == column.LevelResolved )
						levelWidth += column.Width;
				}

				width = Math.Max( width, levelWidth );
			}

			if ( width > 0 )
				this.group.SetWidth( width, byMouse, false, false, false );
		}

		/// <summary>
		/// Sizes the columns of each level to fill the group's width, keeping their proportions; the last column of a
		/// level takes what is left.
		/// </summary>
		internal void AdjustAllColumnWidths( bool byMouse, bool groupResize, bool duringDrag, bool fireGroupResizeEvent, bool columnAdded, UltraGridColumn column )
		{
			int groupWidth = this.group.Width;
			int levelCount = this.LevelCount;

			for ( int level = 0; level < levelCount; level++ )
			{
				int total = 0;
				UltraGridColumn last = null;

				for ( int i = 0; i < this.Count; i++ )
				{
					UltraGridColumn levelColumn = this[i];
					if ( !levelColumn.HiddenResolved && level == levelColumn.LevelResolved )
					{
						total += levelColumn.Width;
						last = levelColumn;
					}
				}

				if ( null == last || total <= 0 || total == groupWidth )
					continue;

				int used = 0;
				for ( int i = 0; i < this.Count; i++ )
				{
					UltraGridColumn levelColumn = this[i];
					if ( levelColumn.HiddenResolved || level != levelColumn.LevelResolved )
						continue;

					int newWidth = levelColumn == last
						? groupWidth - used
						: (int)( (long)levelColumn.Width * groupWidth / total );

					newWidth = Math.Max( newWidth, levelColumn.MinWidth );
					levelColumn.Header.InternalSetWidth( newWidth, false );
					used += newWidth;
				}
			}
		}

		#endregion // Widths

		#region Positions

		/// <summary>
		/// Sets visiblePosition to the column's position in the group; leaves it when the column
		/// is not in the group.
		/// </summary>
		internal void GetVisiblePosition( UltraGridColumn column, ref int visiblePosition )
		{
			int index = this.IndexOf( column );
			if ( index >= 0 )
				visiblePosition = index;
		}

		/// <summary>
		/// Moves the column to the position in the group; posChanged tells whether it moved.
		/// </summary>
		internal void SetVisiblePosition( UltraGridColumn column, short visiblePosition, ref bool posChanged )
		{
			posChanged = false;

			int index = this.IndexOf( column );
			if ( index < 0 || index == visiblePosition )
				return;

			this.InternalRemove( index );
			this.InternalInsert( visiblePosition, column );
			posChanged = true;
		}

		/// <summary>
		/// Moves the column that goes to the level behind the columns already on that level, so
		/// the group's columns stay in the order of their levels; posChanged tells whether the
		/// level changes. The column takes the level itself.
		/// </summary>
		internal void SetLevel( UltraGridColumn column, short level, ref bool posChanged )
		{
			posChanged = false;

			int index = this.IndexOf( column );
			if ( index < 0 || column.Level == level )
				return;

			this.InternalRemove( index );

			int insertAt = 0;
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].Level <= level )
					insertAt = i + 1;
			}

			this.InternalInsert( insertAt, column );
			posChanged = true;
		}

		/// <summary>
		/// Exchanges the positions and levels of two columns of the group.
		/// </summary>
		internal void Swap( UltraGridColumn column, UltraGridColumn swapColumn )
		{
			int index = this.IndexOf( column );
			int swapIndex = this.IndexOf( swapColumn );
			if ( index < 0 || swapIndex < 0 || index == swapIndex )
				return;

			this.InternalRemove( index );
			this.InternalInsert( index, swapColumn );
			this.InternalRemove( swapIndex );
			this.InternalInsert( swapIndex, column );

			int level = column.Level;
			column.InternalSetLevel( swapColumn.Level, false );
			swapColumn.InternalSetLevel( level, false );
		}

		#endregion // Positions
	}
}
