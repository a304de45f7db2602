using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A header a column scroll region shows; the region hears of the header's changes through it.
	/// </summary>
	public class VisibleHeader
	{
		private ColScrollRegion colScrollRegion;
		private HeaderBase header;

		internal VisibleHeader( ColScrollRegion colScrollRegion, HeaderBase header )
		{
			this.colScrollRegion = colScrollRegion;
			this.header = header;
			this.Hook( );
		}

		/// <summary>
		/// The header shown.
		/// </summary>
		public HeaderBase Header
		{
			get { return this.header; }
		}

		private void Hook( )
		{
			if ( null != this.header )
				this.header.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnHeaderPropChanged );
		}

		/// <summary>
		/// Stops hearing of the header's changes.
		/// </summary>
		internal void Unhook( )
		{
			if ( null != this.header )
				this.header.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnHeaderPropChanged );
		}

		private void OnHeaderPropChanged( PropChangeInfo propChange )
		{
			if ( null != this.colScrollRegion )
				this.colScrollRegion.OnHeaderPropChange( this, propChange );
		}

		internal VisibleHeader Clone( ColScrollRegion colScrollRegion )
		{
			return new VisibleHeader( colScrollRegion, this.header );
		}
	}
}
