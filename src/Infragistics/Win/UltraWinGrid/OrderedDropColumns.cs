/*
 * Simulates a column drop inside one group before it happens. It copies the group's resolved
 * columns into per-level ordered lists held in an OrderedGroupColLevels, takes the dragged column
 * headers out of those lists, and reinserts them at the drop target. Afterwards GetHeaderList
 * yields the group's headers in their new level-by-level order. The constructor does all the work
 * through CreateDropColumnsList, Valid reports whether a drop position was found, and Dispose
 * releases the level lists once the caller has read the result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

namespace Infragistics.Win.UltraWinGrid
{
	#region OrderedDropColumns Class

	// If RearrangeColumnsInGroupByRow is true, we need quite a bit of logic to handle drop of columns.
	// 
	// Added OrderedDropColumns class for the above enhancement.
	//
	/// <summary>
	/// Used internally to simulate visible position changes of columns in order to create
	/// list of visible positions where the dragged elements need to be dropped.
	/// </summary>
	internal class OrderedDropColumns
	{
		#region Private Vars

		/// <summary>
		/// Is Valid
		/// </summary>
		private bool valid;

		/// <summary>
		/// Drop Group Header
		/// </summary>
		private GroupHeader dropGroupHeader;

		/// <summary>
		/// Drop Location
		/// </summary>
		private DropLocation dropLocation;

		/// <summary>
		/// Drag Items
		/// </summary>
		private List<HeaderBase> dragItems;

		/// <summary>
		/// Object of type OrderedGroupColLevels which is basically a group
		/// expanded where each level has it's own columns arranged in the 
		/// effective visible order
		/// </summary>
		private OrderedGroupColLevels groupColLevels;	
	
		#endregion Private Vars

		#region Constructor

		internal OrderedDropColumns( DropLocationInfo dropLocationInfo, List<HeaderBase> dragItems )
		{						
			this.dropLocation = dropLocationInfo.DropLocation;
			this.dragItems = dragItems;
			this.dropGroupHeader = dropLocationInfo.GroupHeader;
			this.groupColLevels = null;
			// Valid is set before the lists are built, so the only thing that turns it false is
			// CreateDropColumnsList failing to locate the drop position.
			this.Valid = true;
			this.CreateDropColumnsList( dropLocationInfo );
		}
		#endregion Constructor

		#region Dispose
		internal void Dispose( )
		{
			if ( null != this.groupColLevels )
			{
				this.groupColLevels.Dispose( );
				this.groupColLevels = null;
			}
		}
		#endregion Dispose

		#region GetHeaderList
		/// <summary>
		/// Flattens the simulated levels, level 0 first and each level left to right. Returns null
		/// when no levels were built.
		/// </summary>
		internal List<HeaderBase> GetHeaderList( )
		{
			if ( null != this.groupColLevels )
			{
				return this.groupColLevels.GetHeaderList( );
			}

			return null;
		}
		#endregion GetHeaderList

		#region GetPositionInfo

		/// <summary>
		/// Finds the header's level and its index within that level's list. Because the dragged
		/// headers have already been removed, that index is where the dragged ones will be
		/// inserted. Returns null when no levels exist or the header is in none of them, for
		/// example when the drop target column is itself one of the dragged items.
		/// </summary>
		internal PositionInfo GetPositionInfo( ColumnHeader columnHeader )
		{
			PositionInfo posInfo = new PositionInfo( );

			if ( null == this.groupColLevels )
				return null;

			posInfo.Level = -1;
			posInfo.VisiblePos = -1;
			posInfo.Group = null;

			for ( int i = 0; i < this.groupColLevels.LevelCount; i++ )
			{
				List<ColumnHeader> colHeaderList = this.groupColLevels.GetLevelColHeaderList( i );

				if ( null != colHeaderList  )
				{
					int visiblePos = 0;

					for ( int j = 0; j < colHeaderList.Count ; j++ )
					{
						// The comparison is by reference, and visiblePos always equals j, so the
						// position is simply the list index.
						if ( columnHeader == colHeaderList[j] )
						{
							posInfo.Level = (short)i;
							posInfo.VisiblePos = (short)visiblePos;
							posInfo.Group = this.dropGroupHeader.Group;
							return posInfo;
						}

						visiblePos ++;
					}
				}
			}

			return null;
		}
		#endregion GetPositionInfo

		#region Properties

		/// <summary>
		/// Gets/Sets Is Valid
		/// </summary>
		internal bool Valid
		{
			get
			{
				return this.valid;
			}
			set
			{
				this.valid = value;
			}
		}

		#endregion Properties

		#region CreateDropColumnsList
		/// <summary>
		/// Rebuilds the level lists from scratch for the given target, clearing any earlier lists
		/// first, so calling it again replaces the previous simulation.
		/// </summary>
		internal bool CreateDropColumnsList( DropLocationInfo dropLocationInfo )
		{
			GroupHeader groupHeader = dropLocationInfo.GroupHeader;
			ColumnHeader columnHeader = dropLocationInfo.ColumnHeader;

			bool success = false;

			if ( null != this.groupColLevels )
			{
				this.groupColLevels.ClearLevels( );
				this.groupColLevels = null;
			}

			if ( null == this.dragItems || null == groupHeader )
				return false;

			IEnumerable<UltraGridColumn> columnsEnumerable = groupHeader.Group.ColumnsResolved;

			List<ColumnHeader> colHeaderList = new List<ColumnHeader>( );

			using ( IEnumerator<UltraGridColumn> enumerator = columnsEnumerable.GetEnumerator( ) )
			{
				while ( enumerator.MoveNext() )
				{
					UltraGridColumn col = enumerator.Current;
					colHeaderList.Add( col.Header );
				}
			}

			if ( null == columnsEnumerable )
				return false;

			// The band's resolved level count decides how many level lists are made, including
			// empty ones for levels that hold no column.
			this.groupColLevels = new OrderedGroupColLevels( colHeaderList, groupHeader.Band.LevelCountResolved );

			// Remove all elements from all the levels first
			for ( int i = 0; i < this.dragItems.Count; i++ )
			{
				ColumnHeader ch = this.dragItems[i] as ColumnHeader;

				if ( null != ch )
				{
					this.Remove( ch );
				}
			}

			// Then insert the elements in their respective new visible positions
			PositionInfo dropPosInfo = new PositionInfo( );

			// A column target takes that column's level and index. A group target with no column
			// drops at index 0 of level 0, or of the given level when the target is an empty
			// level.
			if ( null != columnHeader )
			{
				dropPosInfo = this.GetPositionInfo( columnHeader );
				success = null != dropPosInfo;
			}
			else if ( null != groupHeader )
			{
				dropPosInfo.Group = groupHeader.Group;
				dropPosInfo.VisiblePos = 0;					
				if ( dropLocationInfo.IsDropTargetGroup )
					dropPosInfo.Level = 0;
				else if ( dropLocationInfo.IsDropTargetEmptyLevel )
					dropPosInfo.Level = (short)dropLocationInfo.Level;
				success = true;
			}
			else
            {
                Debug.Assert(false);
				success = false;
            }

			if ( !success )
			{
				this.Valid = false;
				return false;
			}

			// Dropping after the target shifts the insert point one place right; for example, a
			// target at index 2 gives index 3.
			if (  DropLocation.After == this.dropLocation )
			{
                dropPosInfo.VisiblePos++;
			}

			// Inserting in reverse order at one fixed index keeps the dragged order. Dragging A
			// and B to index 2 first puts B at 2, then A at 2 pushes B to 3, giving A, B.
			for ( int i = this.dragItems.Count - 1; i >= 0; i-- )
			{
				ColumnHeader ch = this.dragItems[i] as ColumnHeader;

				if ( null != ch )
				{
					this.Insert( ch, dropPosInfo );
				}
			}
			return success;
		}
		#endregion CreateDropColumnsList

		#region Insert

		/// <summary>
		/// Inserts into the list of the requested level, and an index past the end is clamped so
		/// the header is appended. An unknown level returns false without inserting.
		/// </summary>
		internal bool Insert( ColumnHeader columnHeader, PositionInfo newPosInfo )
		{
			if ( null == this.groupColLevels )
				return false;

			bool success = false;

			List<ColumnHeader> colHeaderList = this.groupColLevels.GetLevelColHeaderList( newPosInfo.Level );

			try
			{
				if ( null != colHeaderList )
				{
					colHeaderList.Insert( Math.Min( newPosInfo.VisiblePos, colHeaderList.Count ), columnHeader );
					success = true;
				}
			}
			catch ( Exception )
			{
				return false;
			}

			return success;
		}
		#endregion Insert

		#region Remove

		/// <summary>
		/// Headers from another group are reported as removed without touching the lists, since
		/// they were never in them. A header not found in its level's list is also treated as
		/// success.
		/// </summary>
		internal bool Remove( ColumnHeader columnHeader )
		{
			if ( null == this.groupColLevels )
				return false;

			UltraGridGroup group = columnHeader.Group;
			if ( null == group || group.Header != this.dropGroupHeader )
				return true;

			bool success = false;

			List<ColumnHeader> colHeaderList = this.groupColLevels.GetLevelColHeaderList( columnHeader.Column.LevelResolved );

			if ( null != colHeaderList )
			{
				try
				{
					if ( colHeaderList.IndexOf( columnHeader ) >= 0 )
						colHeaderList.Remove( columnHeader );

					success = true;
				}
				catch ( Exception )
				{
					success = false;
				}
			}
			return success;
		}
		#endregion Remove
	}
	#endregion OrderedDropColumns Class
}
