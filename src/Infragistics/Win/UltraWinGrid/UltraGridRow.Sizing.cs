using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Height

		/// <summary>
		/// The least height the row may be sized to.
		/// </summary>
		internal int MinRowHeight
		{
			get { return this.BandInternal.GetMinRowHeight( ); }
		}

		/// <summary>
		/// Sets the row's own height, as sized by the user.
		/// </summary>
		internal void SetHeight( int height )
		{
			this.SetHeight( height, true );
		}

		/// <summary>
		/// Sets the row's own height; setManually tells whether it was sized by the user (such a
		/// height is kept when the band's preview area changes) or set by the grid.
		/// </summary>
		internal void SetHeight( int height, bool setManually )
		{
			UltraGridBand band = this.BandInternal;

			this.rootHeight = Math.Max( height, this.MinRowHeight );
			this.heightSetManually = setManually;
			this.synchronizedRowHeightVersion = RowSizing.Sychronized == band.RowSizingResolved
				? band.SynchronizedRowHeightVersion
				: band.MajorRowHeightVersion;

			UltraGridLayout layout = band.Layout;
			if ( null != layout && this.IsPotentiallyVisibleOnScreen )
			{
				layout.BumpGrandVerifyVersion( );
				layout.DirtyGridElement( );
			}
		}

		/// <summary>
		/// Drops the row's own height, so the row takes the band's height again.
		/// </summary>
		internal void InternalDirtyRowHeight( )
		{
			this.rootHeight = 0;
			this.isAutoSized = false;
			this.heightSetManually = false;
		}

		/// <summary>
		/// Gives an ancestor row the height its descendant was synchronized to when the view
		/// style shows parent and child rows side by side on one tier.
		/// </summary>
		internal void SynchSameTierParentRows( int newHeight )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout || ! ( layout.ViewStyleImpl is ViewStyleHorizontal ) )
				return;

			this.SetHeight( newHeight, false );
		}

		/// <summary>
		/// Sizes the row to fit its cells' contents (and its auto preview area), as resizing it by
		/// hand does.
		/// </summary>
		public void PerformAutoSize( )
		{
			UltraGridBand band = this.BandInternal;
			if ( null == band || ! this.SupportsCells )
				return;

			int height = 0;

			if ( band.UseRowLayoutResolved )
			{
				height = this.RowAutoSizeLayoutManagerHolder.RowLayoutPreferredSize.Height;
			}
			else
			{
				foreach ( UltraGridColumn column in band.Columns )
				{
					if ( column.Hidden || column.IsChaptered )
						continue;

					EmbeddableEditorBase editor = this.GetEditorResolved( column );
					GridEmbeddableEditorOwnerInfoBase owner = this.GetEditorOwnerInfo( column );
					if ( null == editor || null == owner )
						continue;

					height = Math.Max( height, editor.GetSize( owner, this, true, true, true, column.Width ).Height );
				}

				height += 2 * band.CellPaddingResolved;
			}

			if ( this.AutoPreviewEnabled )
				height += this.AutoPreviewHeight;

			this.isAutoSized = true;
			band.ResizeRow( this, Math.Max( height, this.MinRowHeight ), true );
		}

		#endregion // Height
	}
}
