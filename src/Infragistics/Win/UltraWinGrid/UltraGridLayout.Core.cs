using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Bands

		/// <summary>
		/// The layout's bands: band zero and the bands of its relations, each added after its
		/// parent band.
		/// </summary>
		public BandsCollection Bands
		{
			get
			{
				if ( null == this.bands )
					this.bands = new BandsCollection( this );

				return this.bands;
			}
		}

		/// <summary>
		/// The bands in their order, each band after its parent band.
		/// </summary>
		internal BandsCollection SortedBands
		{
			get
			{
				this.sortedBands = this.Bands;
				return this.sortedBands;
			}
		}

		#endregion // Bands

		#region Scroll regions

		/// <summary>
		/// The layout's column scroll regions.
		/// </summary>
		public ColScrollRegionsCollection ColScrollRegions
		{
			get
			{
				if ( null == this.colScrollRegions )
					this.colScrollRegions = new ColScrollRegionsCollection( this );

				return this.colScrollRegions;
			}
		}

		/// <summary>
		/// The layout's row scroll regions.
		/// </summary>
		public RowScrollRegionsCollection RowScrollRegions
		{
			get
			{
				if ( null == this.rowScrollRegions )
					this.rowScrollRegions = new RowScrollRegionsCollection( this );

				return this.rowScrollRegions;
			}
		}

		#endregion // Scroll regions

		#region Appearances

		/// <summary>
		/// The layout's named appearances.
		/// </summary>
		public AppearancesCollection Appearances
		{
			get
			{
				if ( null == this.appearances )
					this.appearances = new AppearancesCollection( this );

				return this.appearances;
			}
		}

		#endregion // Appearances

		#region Kind of layout

		/// <summary>
		/// Whether the layout is the one its grid shows.
		/// </summary>
		internal bool IsDisplayLayout
		{
			get { return null != this.grid && this == this.grid.DisplayLayout; }
		}

		/// <summary>
		/// Whether the layout is the one its grid prints.
		/// </summary>
		internal bool IsPrintLayout
		{
			get { return null != this.grid && this == this.grid.PrintLayout; }
		}

		/// <summary>
		/// Whether the layout is one an exporter lays the grid out with.
		/// </summary>
		internal bool IsExportLayout
		{
			get { return this.isExportLayout; }
		}

		#endregion // Kind of layout

		#region Grid element

		/// <summary>
		/// The layout's element, with its child elements verified.
		/// </summary>
		internal UltraGridUIElement UIElement
		{
			get { return this.GetUIElement( true ) as UltraGridUIElement; }
		}

		/// <summary>
		/// Whether the layout's element is created.
		/// </summary>
		internal bool HasUIElement
		{
			get { return null != this.element; }
		}

		internal void DirtyGridElement( )
		{
			this.DirtyGridElement( true );
		}

		internal void DirtyGridElement( bool invalidate )
		{
			this.DirtyGridElement( invalidate, false );
		}

		internal void DirtyGridElement( bool invalidate, bool resize )
		{
			this.DirtyGridElement( invalidate, resize, false );
		}

		/// <summary>
		/// Marks the layout's element to position its child elements again (its rect too, when
		/// resize is true), invalidating it when invalidate is true and painting it at once when
		/// update is true.
		/// </summary>
		internal void DirtyGridElement( bool invalidate, bool resize, bool update )
		{
			if ( null == this.element )
				return;

			if ( resize && null != this.grid && this.grid.IsHandleCreated )
				this.InternalInitializeUltraGridUIElementRect( false );

			this.element.DirtyChildElements( invalidate );

			if ( invalidate && update )
				this.element.Invalidate( true );
		}

		#endregion // Grid element
			#region ExitEditModeHelper

		/// <summary>
		/// Takes the active cell (when exitCellEditMode is true) and the header being edited (when
		/// exitHeaderEditMode is true) out of edit mode, writing their edited values. Returns false
		/// when one of them stays in edit mode.
		/// </summary>
		internal bool ExitEditModeHelper( bool exitCellEditMode, bool exitHeaderEditMode )
		{
			if ( exitCellEditMode )
			{
				UltraGridCell cell = this.ActiveCell;
				if ( null != cell && cell.IsInEditMode )
				{
					cell.ExitEditMode( );
					if ( cell.IsInEditMode )
						return false;
				}
			}

			if ( exitHeaderEditMode )
			{
				HeaderBase header = this.HeaderInEditMode;
				if ( null != header && header.IsInEditMode )
				{
					header.ExitEditMode( );
					if ( header.IsInEditMode )
						return false;
				}
			}

			return true;
		}

		#endregion // ExitEditModeHelper

		#region EmptyRowSettings

		/// <summary>
		/// The settings of the empty rows shown below the last row.
		/// </summary>
		public EmptyRowSettings EmptyRowSettings
		{
			get
			{
				if ( null == this.emptyRowSettings )
					this.emptyRowSettings = new EmptyRowSettings( this );

				return this.emptyRowSettings;
			}
		}

		#endregion // EmptyRowSettings

		#region EmbeddableElementBeingEdited

		/// <summary>
		/// The editor element in edit mode, with the scroll regions it was put in edit mode in.
		/// </summary>
		internal EmbeddableUIElementBase EmbeddableElementBeingEdited
		{
			get { return this.embeddableElementBeingEdited; }
			set
			{
				this.embeddableElementBeingEdited = value;
				this.embeddableElementBeingEdited_RowScrollRegion = null != value ? this.ActiveRowScrollRegion : null;
				this.embeddableElementBeingEdited_ColScrollRegion = null != value ? this.ActiveColScrollRegion : null;
			}
		}

		internal RowScrollRegion EmbeddableElementBeingEdited_RowScrollRegion
		{
			get { return this.embeddableElementBeingEdited_RowScrollRegion; }
			set { this.embeddableElementBeingEdited_RowScrollRegion = value; }
		}

		internal ColScrollRegion EmbeddableElementBeingEdited_ColScrollRegion
		{
			get { return this.embeddableElementBeingEdited_ColScrollRegion; }
			set { this.embeddableElementBeingEdited_ColScrollRegion = value; }
		}

		#endregion // EmbeddableElementBeingEdited

		#region GrandVerifyVersion

		/// <summary>
		/// Bumped on each change that makes the rows, scroll regions and metrics verify again.
		/// </summary>
		internal int GrandVerifyVersion
		{
			get { return this.grandVerifyVersion; }
		}

		/// <summary>
		/// Bumps the grand verify version; with bumpVerifyVersionNumber the root rows' verify version too.
		/// </summary>
		internal void BumpGrandVerifyVersion( bool bumpVerifyVersionNumber = false )
		{
			// Wraps to Int32.MinValue instead of overflowing, so the version always changes.
			if ( this.grandVerifyVersion != Int32.MaxValue )
				this.grandVerifyVersion++;
			else
				this.grandVerifyVersion = Int32.MinValue;

			if ( bumpVerifyVersionNumber && this.IsRowsCollectionAllocated )
				this.Rows.BumpVerifyVersion( );
		}

		#endregion // GrandVerifyVersion
	}
}
