using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The saved layouts of a grid, by key.
	/// </summary>
	public class LayoutsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraGridBase grid;

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public LayoutsCollection( )
		{
		}

		/// <summary>
		/// The layout at the index.
		/// </summary>
		public UltraGridLayout this[int index]
		{
			get { return (UltraGridLayout)this.GetItem( index ); }
		}

		/// <summary>
		/// The layout of the key.
		/// </summary>
		public UltraGridLayout this[string key]
		{
			get { return (UltraGridLayout)this.GetItem( key ); }
		}

		/// <summary>
		/// Layouts are added by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Removes all layouts.
		/// </summary>
		public void Clear( )
		{
			this.InternalClear( );
			this.NotifyPropChange( PropertyIds.Layouts );
		}

		/// <summary>
		/// Gives each layout the grid.
		/// </summary>
		internal void InitGrid( UltraGridBase grid )
		{
			this.grid = grid;

			for ( int i = 0; i < this.Count; i++ )
				this[i].InitGrid( grid );
		}
	}
}
