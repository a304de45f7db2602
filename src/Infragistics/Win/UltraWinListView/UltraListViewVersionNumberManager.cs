using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Keeps track of the various collection versions.
	/// </summary>
	internal class UltraListViewVersionNumberManager
	{
		public int ItemTextSizeVersion;

		public int GroupItemsCollectionVersion;

		public int GroupItemsSortCollectionVersion;

		public int SubItemsCollectionVersion;

		/// <summary>
		/// Set to true to suspend updates so that collections such as GroupItemsCollection,
		/// UltraListViewItemsCollection and SubItemsCollection will not set their respective
		/// versions as dirtied when properties on them are changed. This is used while adding
		/// or removing multiple items to and from list view to avoid bogging down the
		/// performance.
		/// </summary>
		public bool SuspendCollectionUpdates;

		/// <summary>
		/// Increments passed in versinNumber by 1 but makes sure it doesn't equal the version
		/// number not used.
		/// </summary>
		/// <param name="versionNumber"></param>
		public void DirtyVersionNumber( ref int versionNumber )
		{
			// Wraps from int.MaxValue to int.MinValue explicitly, so the increment never throws in
			// a checked context and the version keeps cycling through the full int range.
			if ( versionNumber == int.MaxValue )
				versionNumber = int.MinValue;
			else
				versionNumber++;

			// Skips the reserved dirty marker so a live version never equals it; for example, if
			// notUsedNumber were 5, a version of 4 would become 6.
			if ( versionNumber == notUsedNumber )
				versionNumber++;
		}

		/// <summary>
		/// The value is taken from the item-level version numbers, so collection versions and item
		/// versions share one reserved marker.
		/// </summary>
		private static readonly int notUsedNumber = UltraListViewItemVersionNumbers.dirtyNumber;

		/// <summary>
		/// Dirties all version numbers.
		/// </summary>
		public void DirtyAll( )
		{
			// Each version is bumped on its own, so every cached value that stores an older
			// version will read as stale.
			DirtyVersionNumber( ref this.ItemTextSizeVersion );
			DirtyVersionNumber( ref this.GroupItemsCollectionVersion );
			DirtyVersionNumber( ref this.GroupItemsSortCollectionVersion );
			DirtyVersionNumber( ref this.SubItemsCollectionVersion );
		}
	}
}
