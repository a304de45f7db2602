using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The headers a column scroll region shows, from its left to its right.
	/// </summary>
	public class VisibleHeadersCollection : SubObjectsCollectionBase
	{
		private ColScrollRegion colScrollRegion;

		internal VisibleHeadersCollection( ColScrollRegion colScrollRegion )
		{
			this.colScrollRegion = colScrollRegion;
		}

		/// <summary>
		/// The visible header at the index.
		/// </summary>
		public VisibleHeader this[int index]
		{
			get { return (VisibleHeader)this.GetItem( index ); }
		}

		/// <summary>
		/// The visible headers are laid out by the region.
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
			get { return 10; }
		}

		/// <summary>
		/// Adds a visible header of the header.
		/// </summary>
		internal VisibleHeader InternalAdd( HeaderBase header )
		{
			VisibleHeader visibleHeader = new VisibleHeader( this.colScrollRegion, header );
			base.InternalAdd( visibleHeader );
			return visibleHeader;
		}

		internal new void InternalClear( )
		{
			this.Unhook( );
			base.InternalClear( );
		}

		/// <summary>
		/// Stops every visible header hearing of its header's changes.
		/// </summary>
		internal void Unhook( )
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].Unhook( );
		}

		/// <summary>
		/// A copy of the headers for the other region.
		/// </summary>
		internal VisibleHeadersCollection Clone( ColScrollRegion colScrollRegion )
		{
			VisibleHeadersCollection clone = new VisibleHeadersCollection( colScrollRegion );
			for ( int i = 0; i < this.Count; i++ )
				clone.InternalAdd( this[i].Header );

			return clone;
		}
	}
}
