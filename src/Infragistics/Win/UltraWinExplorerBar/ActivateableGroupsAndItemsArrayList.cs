using System.Collections;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// An arraylist derived class that contains instances of UltraExplorerBarGroup
	/// and UltraExplorerBarGroupItem objects.
	/// </summary>
	internal class ActivateableGroupsAndItemsArrayList : ArrayList
	{
		/// <summary>
		/// Kept from the constructor; the list members shown here never read it.
		/// </summary>
		private UltraExplorerBar explorerBar;

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		/// <param name="explorerBar"></param>
		/// <param name="capacity"></param>
		public ActivateableGroupsAndItemsArrayList( UltraExplorerBar explorerBar, int capacity ) : base( capacity )
		{
			this.explorerBar = explorerBar;
		}

		/// <summary>
		/// Returns the first UltraExplorerBarGroup or UltraExplorerBarItem in the list.
		/// </summary>
		public object FirstActivateableGroupOrItem
		{
			get
			{
				// Scans forward and skips entries that are neither groups nor items, so the result
				// is the first activateable entry rather than the entry at index 0.
				for ( int i = 0; i < this.Count; i++ )
				{
					UltraExplorerBarGroup group = this[i] as UltraExplorerBarGroup;

					if ( group != null )
						return group;

					UltraExplorerBarItem item = this[i] as UltraExplorerBarItem;

					if ( item != null )
						return item;
				}

				// Returns null on an empty list or on a list that holds no group or item.
				return null;
			}
		}

		/// <summary>
		/// Returns the last UltraExplorerBarGroup or UltraExplorerBarItem in the list.
		/// </summary>
		public object LastActivateableGroupOrItem
		{
			get
			{
				// Mirrors FirstActivateableGroupOrItem by scanning from the end.
				for ( int i = this.Count - 1; i >= 0; i-- )
				{
					UltraExplorerBarGroup group = this[i] as UltraExplorerBarGroup;

					if ( group != null )
						return group;

					UltraExplorerBarItem item = this[i] as UltraExplorerBarItem;

					if ( item != null )
						return item;
				}

				return null;
			}
		}
	}
}
