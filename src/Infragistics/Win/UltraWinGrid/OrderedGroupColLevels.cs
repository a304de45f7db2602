/*
 * Splits an ordered list of column headers into one list per row level. It walks the headers in
 * order and starts the next level each time a header's resolved level differs from the current
 * one. It then pads with empty lists so that levels up to LevelCount minus one exist. Callers get
 * the per-level lists from GetLevelColHeaderList and edit them in place, and GetHeaderList joins
 * them back in level order.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	#region OrderedGroupColLevels Class

	// If RearrangeColumnsInGroupByRow is true, we need quite a bit of logic to handle drop of columns.
	// 
	// Added OrderedGroupColLevels class for the above enhancement.
	//
	/// <summary>
	/// Represents all the levels in the group by rows band.
	/// </summary>
	internal class OrderedGroupColLevels
	{
		#region Private Vars

		private List<List<ColumnHeader>> levels;
		/// <summary>
		/// Holds the count given to the constructor, not the number of lists actually built;
		/// lookups are bounded by Levels.Count instead.
		/// </summary>
		private int levelCount = -1;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// OrderedGroupColLevels constructor
		/// </summary>
		/// <param name="colHeaderList"></param>
		/// <param name="levelCount"></param>
		internal OrderedGroupColLevels( List<ColumnHeader> colHeaderList, int levelCount )
		{
			this.levelCount = levelCount;
			this.CreateColLevels( colHeaderList );
		}
		#endregion Constructor

		#region Dispose
		internal void Dispose( )
		{
			if ( null != this.levels )
                this.Levels.Clear();		
		}
		#endregion Dispose

		#region GetLevelColHeaderList

		/// <summary>
		/// Returns the live list for that level, so a caller's edits to it change what
		/// GetHeaderList later returns. Out-of-range levels give null.
		/// </summary>
		internal List<ColumnHeader> GetLevelColHeaderList( int level )
		{
			if ( level < 0 || level >= this.Levels.Count )
				return null;

			return this.Levels[level];

		}
		#endregion GetLevelColHeaderList

		#region Properties
		/// <summary>
		/// Returns List of ColLevels
		/// </summary>
		internal List<List<ColumnHeader>> Levels
		{
			get
			{
				if ( null == this.levels )
					this.levels = new List<List<ColumnHeader>>();
				return this.levels;
			}
		}

		/// <summary>
		/// Returns Number of Levels
		/// </summary>
		internal int LevelCount
		{
			get
			{
				return this.levelCount;
			}
		}
		#endregion Properties

		#region GetHeaderList

		internal List<HeaderBase> GetHeaderList( )
		{
			List<HeaderBase> headerList = new List<HeaderBase>();


			for ( int i = 0; i < this.LevelCount; i++ )
			{
				List<ColumnHeader> colHeaders = this.GetLevelColHeaderList( i );

				if ( null != colHeaders )
				{
					for ( int j = 0; j < colHeaders.Count; j++ )
					{
						try
						{
							headerList.Add( colHeaders[j] );
						}
						catch ( Exception )
						{
							headerList.Clear( );
							headerList = null;
							return null;
						}
					}
				}
			}

			return headerList;
		}

		#endregion GetHeaderList

		#region ClearLevels

		/// <summary>
		/// Empties each level list and then the outer list, so lists obtained earlier from
		/// GetLevelColHeaderList end up empty too.
		/// </summary>
		internal bool ClearLevels( )
		{
			for ( int level = 0; level < this.Levels.Count; level++ )
			{
				List<ColumnHeader> colHeaderList = this.Levels[level];

				if ( null != colHeaderList )
				{
					ClearLevel( colHeaderList );
					colHeaderList.Clear( );
					colHeaderList = null;
				}
			}
			this.Levels.Clear( );
			return true;
		}

		#endregion ClearLevels

		#region ClearLevel
		internal static bool ClearLevel( List<ColumnHeader> columnHeaderList )
		{
			if ( null == columnHeaderList )
				return false;
			columnHeaderList.Clear( );
			return true;
		}
		#endregion ClearLevel

		#region CreateColLevels
		internal bool CreateColLevels( List<ColumnHeader> colHeaderList )
		{
			this.ClearLevels( );

			this.CreateLevel( colHeaderList, 0, 0 );

			return true;
		}
		#endregion CreateColLevels

		#region CreateLevel
		/// <summary>
		/// Each call appends one level list and fills it from startCol until a header with a
		/// different resolved level appears, then recurses for the next level starting at that
		/// header. A skipped level yields an empty list: headers at levels 0 and 2 give a level 0
		/// list, an empty list, and a level 2 list. With LevelCount 3 and every header at level 0,
		/// the tail recursion adds two empty lists. Headers must arrive grouped by ascending level
		/// for the split to match their levels.
		/// </summary>
		internal bool CreateLevel( List<ColumnHeader> colHeaderList, int startCol, int lastLevel )
		{
			int level = lastLevel;

			bool success = true;

			// List to add to Levels list
			List<ColumnHeader> myLevelColHeaderList = new List<ColumnHeader>();

			// An empty header list still produces one empty list per level. A null list skips this
			// branch; reading its Count then throws inside the try, so the call returns false
			// after one empty level was added.
			if ( null != colHeaderList && colHeaderList.Count == 0 )
			{
				try
				{
					this.Levels.Add( myLevelColHeaderList );
				}
				catch ( Exception )
				{
					success = false;
				}

				if ( level < this.LevelCount - 1 )
				{
					this.CreateLevel( colHeaderList, 0, ++level );
				}
				return true;
			}

			try
			{
				this.Levels.Add( myLevelColHeaderList );

				int i;

				for ( i = startCol; i < colHeaderList.Count; i++ )
				{
					ColumnHeader columnHeader = colHeaderList[i];

					if ( null != columnHeader )
					{
						if ( level != columnHeader.Column.LevelResolved )
						{
							this.CreateLevel( colHeaderList, i, ++level );

							return true;
						}

						myLevelColHeaderList.Add( columnHeader );
					}
				}

				if ( i >= colHeaderList.Count && level < this.LevelCount - 1 )
				{
					this.CreateLevel( colHeaderList, i, ++level );

					return true;
				}
			}
			catch ( Exception )
			{
				success = false;
			}

			return success;
		}
		#endregion CreateLevel
		
	}
	#endregion OrderedGroupColLevels Class
}
