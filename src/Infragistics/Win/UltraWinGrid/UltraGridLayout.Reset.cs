/*
 * Returns the layout to its defaults. It resets the base settings first and then writes the
 * layout's own fields straight to fixed values. Objects that already exist (appearance holders,
 * scrollbar look, empty row settings) are reset in place, and the override, boxes, value lists,
 * row selector images and bands reset themselves. Cached values are dropped and the grid element
 * is marked dirty last, so later measuring sees only the reset settings.
 */
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		/// <summary>
		/// Resets the layout's settings to their defaults, with those of its override, boxes,
		/// bands, value lists and appearances.
		/// </summary>
		public override void Reset( )
		{
			base.Reset( );

			this.autoFitStyle = AutoFitStyle.None;
			this.borderStyle = UIElementBorderStyle.Default;
			this.borderStyleCaption = UIElementBorderStyle.Default;
			this.interBandSpacing = 5;
			this.maxColScrollRegions = 10;
			this.maxRowScrollRegions = 10;
			this.rowConnectorColor = Color.Empty;
			this.rowConnectorStyle = RowConnectorStyle.Default;
			this.scrollbars = Scrollbars.Automatic;
			this.scrollStyle = ScrollStyle.Deferred;
			this.scrollBounds = ScrollBounds.ScrollToLastItem;
			this.useScrollWindow = UseScrollWindow.Both;
			this.tabNavigation = TabNavigation.NextCell;
			this.viewStyle = ViewStyle.MultiBand;
			this.viewStyleBand = ViewStyleBand.Vertical;
			this.maxBandDepth = 100;
			this.newColumnLoadStyle = NewColumnLoadStyle.Show;
			this.newBandLoadStyle = NewBandLoadStyle.Show;
			this.loadStyle = LoadStyle.PreloadRows;
			// Assigned to the field rather than through CaptionVisible, so its setter's
			// DirtyGridElement and NotifyPropChange calls are skipped here; the element is dirtied
			// once at the end instead.
			this.captionVisible = DefaultableBoolean.Default;
			this.columnChooserEnabled = DefaultableBoolean.Default;
			this.noDataSourceMessageEnabled = DefaultableBoolean.Default;
			this.noDataSourceMessageText = string.Empty;
			this.allowCardPrinting = AllowCardPrinting.Never;
			this.cellHottrackInvalidationStyle = CellHottrackInvalidationStyle.Never;
			this.bandExpansionIndicators = BandExpansionIndicators.None;
			// With these null, ClipboardCellDelimiterResolved, ClipboardCellSeparatorResolved and
			// ClipboardRowSeparatorResolved fall back to an empty string, a tab and a line break.
			this.clipboardCellDelimiter = null;
			this.clipboardCellSeparator = null;
			this.clipboardRowSeparator = null;
			this.columnScrollbarSmallChange = 30;
			this.priorityScrolling = false;
			this.useFixedHeaders = false;
			this.showDeleteRowsPrompt = true;
			this.allowCancelAsyncExport = true;
			this.selectionOverlayColor = Color.Empty;
			this.selectionOverlayBorderColor = Color.Empty;
			this.selectionOverlayBorderThickness = -1;
			this.defaultSelectedBackColor = SystemColors.Highlight;
			this.defaultSelectedForeColor = SystemColors.HighlightText;

			// Clearing these makes FixedHeaderOnImage and FixedHeaderOffImage return their
			// resource images again, and FilterDropDownButtonImageActive return
			// FilterDropDownButtonImage.
			this.sortIndicatorAscendingImage = null;
			this.sortIndicatorDescendingImage = null;
			this.sigmaImage = null;
			this.filterDropDownButtonImage = null;
			this.filterDropDownButtonImageActive = null;
			this.fixedHeaderOnImage = null;
			this.fixedHeaderOffImage = null;
			this.fixedRowOnImage = null;
			this.fixedRowOffImage = null;
			this.asyncExportCompleteImage = null;

			// The holders stay in their slots, so GetAppearance reuses them rather than creating
			// new ones.
			if ( null != this.appearanceHolders )
			{
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder )
						holder.Reset( );
				}
			}

			if ( null != this.scrollbarLook )
				this.scrollbarLook.Reset( );

			if ( null != this.emptyRowSettings )
				this.emptyRowSettings.Reset( );

			this.ResetOverride( );
			this.ResetAddNewBox( );
			this.ResetGroupByBox( );
			this.ResetValueLists( );
			this.ResetRowSelectorImages( );
			this.ResetBands( );

			this.cachedCaptionHeight = 0;
			StyleUtils.DirtyCachedPropertyVals( this );

			// The view style is made again from the reset settings.
			this.ClearViewStyle( true );
			// Runs after every setting above has its default value, so positioning uses those
			// values.
			this.DirtyGridElement( true, true );
		}
	}
}
