using System;
using System.Collections.Generic;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Grid

		/// <summary>
		/// Ties the layout to the grid that shows, prints or exports it.
		/// </summary>
		internal void InitGrid( UltraGridBase grid )
		{
			if ( this.grid == grid )
				return;

			this.grid = grid;

			// The view style is chosen for the kind of grid.
			this.viewStyleImpl = null;
		}

		/// <summary>
		/// Makes the layout a copy of the grid's data to print (isExport false) or export: it takes
		/// the grid and binds its band zero to the grid's data source.
		/// </summary>
		internal void InitializeForExport( UltraGridBase grid, bool isExport )
		{
			this.isExportLayout = isExport;
			this.InitGrid( grid );
			this.ListManagerUpdated( );
		}

		#endregion // Grid

		#region InitializeFrom

		/// <summary>
		/// Copies the settings of the categories from the source layout: the flat settings, the
		/// override and the layout's own appearances (General), the appearances collection, the
		/// value lists, the scroll regions and the bands' settings.
		/// </summary>
		internal void InitializeFrom( UltraGridLayout source, PropertyCategories propertyCategories )
		{
			if ( null == source || source == this )
				return;

			this.isInInitializeFrom = true;

			try
			{
				// A layout that has a key (in a collection, say) keeps it.
				if ( 0 == this.Key.Length )
					this.Key = source.Key;

				if ( source.ShouldSerializeTag( ) )
					this.tagValue = source.Tag;

				// The appearances come first, so the holders copied below find the ones they name.
				if ( 0 != ( propertyCategories & PropertyCategories.AppearanceCollection ) )
				{
					this.Appearances.Clear( );
					if ( null != source.appearances )
						this.Appearances.CloneAndAppendContents( source.appearances );
				}

				if ( 0 != ( propertyCategories & PropertyCategories.General ) )
					this.InitializeGeneralFrom( source, propertyCategories );

				if ( 0 != ( propertyCategories & PropertyCategories.ValueLists ) && null != source.valuelists )
					this.ValueLists.InitializeFrom( source.valuelists );

				if ( 0 != ( propertyCategories & PropertyCategories.ColScrollRegions ) && null != source.colScrollRegions )
					this.ColScrollRegions.InitializeFrom( source.colScrollRegions, propertyCategories );

				if ( 0 != ( propertyCategories & PropertyCategories.RowScrollRegions ) && null != source.rowScrollRegions )
					this.RowScrollRegions.InitializeFrom( source.rowScrollRegions, propertyCategories );

				// The bands this layout has take the settings of the source's bands of the same keys.
				// Without bands yet, the bands of a layout that is no grid's (one loaded from a
				// stream) wait to be applied when this layout binds to its data.
				if ( 0 != ( propertyCategories & PropertyCategories.Bands ) && null != source.bands )
				{
					if ( null != this.bands && this.bands.Count > 0 )
						this.bands.InitializeFrom( source.bands, propertyCategories );
					else if ( null == source.grid )
						this.InitializeBandsSerializeFromBandsHelper( source.bands );
				}
			}
			finally
			{
				this.isInInitializeFrom = false;
			}

			this.InitAppearanceHolders( );

			this.viewStyleImpl = null;
			this.synchronizedColListsDirty = true;
			this.BumpGrandVerifyVersion( );

			if ( null != this.colScrollRegions )
				this.colScrollRegions.DirtyMetrics( );

			this.DirtyGridElement( true );
		}

		private void InitializeGeneralFrom( UltraGridLayout source, PropertyCategories propertyCategories )
		{
			this.autoFitStyle = source.autoFitStyle;
			this.borderStyle = source.borderStyle;
			this.borderStyleCaption = source.borderStyleCaption;
			this.interBandSpacing = source.interBandSpacing;
			this.maxColScrollRegions = source.maxColScrollRegions;
			this.maxRowScrollRegions = source.maxRowScrollRegions;
			this.rowConnectorColor = source.rowConnectorColor;
			this.rowConnectorStyle = source.rowConnectorStyle;
			this.scrollbars = source.scrollbars;
			this.tabNavigation = source.tabNavigation;
			this.viewStyle = source.viewStyle;
			this.viewStyleBand = source.viewStyleBand;
			this.maxBandDepth = source.maxBandDepth;
			this.scrollStyle = source.scrollStyle;
			this.priorityScrolling = source.priorityScrolling;
			this.useFixedHeaders = source.useFixedHeaders;
			this.columnScrollbarSmallChange = source.columnScrollbarSmallChange;
			this.useScrollWindow = source.useScrollWindow;
			this.scrollBounds = source.scrollBounds;
			this.loadStyle = source.loadStyle;
			this.captionVisible = source.captionVisible;
			this.newColumnLoadStyle = source.newColumnLoadStyle;
			this.newBandLoadStyle = source.newBandLoadStyle;
			this.columnChooserEnabled = source.columnChooserEnabled;
			this.clipboardCellDelimiter = source.clipboardCellDelimiter;
			this.clipboardCellSeparator = source.clipboardCellSeparator;
			this.clipboardRowSeparator = source.clipboardRowSeparator;
			this.cellHottrackInvalidationStyle = source.cellHottrackInvalidationStyle;
			this.allowCardPrinting = source.allowCardPrinting;
			this.selectionOverlayColor = source.selectionOverlayColor;
			this.selectionOverlayBorderColor = source.selectionOverlayBorderColor;
			this.selectionOverlayBorderThickness = source.selectionOverlayBorderThickness;
			this.defaultSelectedBackColor = source.defaultSelectedBackColor;
			this.defaultSelectedForeColor = source.defaultSelectedForeColor;
			this.allowCancelAsyncExport = source.allowCancelAsyncExport;
			this.noDataSourceMessageText = source.noDataSourceMessageText;
			this.noDataSourceMessageEnabled = source.noDataSourceMessageEnabled;
			this.showDeleteRowsPrompt = source.showDeleteRowsPrompt;
			this.bandExpansionIndicators = source.bandExpansionIndicators;

			this.sigmaImage = source.sigmaImage;
			this.filterDropDownButtonImage = source.filterDropDownButtonImage;
			this.filterDropDownButtonImageActive = source.filterDropDownButtonImageActive;
			this.fixedHeaderOnImage = source.fixedHeaderOnImage;
			this.fixedHeaderOffImage = source.fixedHeaderOffImage;
			this.fixedRowOnImage = source.fixedRowOnImage;
			this.fixedRowOffImage = source.fixedRowOffImage;
			this.sortIndicatorAscendingImage = source.sortIndicatorAscendingImage;
			this.sortIndicatorDescendingImage = source.sortIndicatorDescendingImage;
			this.asyncExportCompleteImage = source.asyncExportCompleteImage;

			// The layout's own appearances: each holder is cloned, or the slot cleared.
			for ( int i = 0; i <= UltraGridLayout.LastLayoutAppearanceIndex; i++ )
			{
				AppearanceHolder sourceHolder = null != source.appearanceHolders ? source.appearanceHolders[i] : null;

				if ( null != sourceHolder && sourceHolder.HasAppearance )
					this.AppearanceHolders[i] = sourceHolder.Clone( );
				else if ( null != this.appearanceHolders && null != this.appearanceHolders[i] )
					this.appearanceHolders[i].Reset( );
			}

			if ( source.HasOverride )
				this.Override.InitializeFrom( source.Override, propertyCategories );
			else if ( null != this.overrideObj )
				this.overrideObj.Reset( );

			if ( null != source.addNewBox )
				this.AddNewBox.InitializeFrom( source.addNewBox, propertyCategories );

			if ( null != source.groupByBox )
				this.GroupByBox.InitializeFrom( source.groupByBox, propertyCategories );

			if ( null != source.rowSelectorImages )
				this.RowSelectorImages.InitializeFrom( source.rowSelectorImages );

			this.scrollbarLook = null != source.scrollbarLook ? source.scrollbarLook.Clone( ) : null;
		}

		#endregion // InitializeFrom

		#region ActionHistory

		/// <summary>
		/// The undo and redo history of the multi-cell operations done on the layout's cells.
		/// </summary>
		internal ActionHistory ActionHistory
		{
			get
			{
				if ( null == this.actionHistory )
					this.actionHistory = new ActionHistory( new MultiCellOperationInfo( this ) );

				return this.actionHistory;
			}
		}

		#endregion // ActionHistory

		#region Calc

		/// <summary>
		/// Adds the column's formula, when its calculation is deferred to the visible rows, to the
		/// calc manager again, so that (with the deferral overridden by the caller) the formula is
		/// calculated for every row.
		/// </summary>
		internal void AddRecalcDeferredFormulasToRecalcChain_Helper( ColumnReference colRef )
		{
			IUltraCalcManager calcManager = this.CalcManager;
			if ( null == calcManager || null == colRef || !colRef.RecalcDeferredBase || null == colRef.Formula )
				return;

			RefUtils.RemoveFormulaHelper( calcManager, colRef.Formula );
			RefUtils.AddFormulaHelper( calcManager, colRef.Formula );
		}

		/// <summary>
		/// The references the formula designer shows for the layout: band zero's, with its
		/// columns, summaries and child bands beneath it; null without bands.
		/// </summary>
		internal ReferenceNode GetDesignerReferences( )
		{
			if ( null == this.bands || this.bands.Count < 1 || null == this.bands[0] )
				return null;

			return this.GetDesignerReferences( this.bands[0] );
		}

		private ReferenceNode GetDesignerReferences( UltraGridBand band )
		{
			List<ReferenceNode> children = new List<ReferenceNode>( );

			foreach ( UltraGridColumn column in band.Columns )
			{
				if ( !column.IsChaptered )
					children.Add( new ReferenceNode( column.CalcReference, null, true, column.Key ) );
			}

			if ( band.HasSummaries )
			{
				foreach ( SummarySettings summary in band.Summaries )
					children.Add( new ReferenceNode( summary.CalcReference, null, true, summary.Key ) );
			}

			foreach ( UltraGridBand childBand in this.bands )
			{
				if ( null != childBand && childBand.ParentBand == band )
					children.Add( this.GetDesignerReferences( childBand ) );
			}

			return new ReferenceNode( band.CalcReference, children.ToArray( ), false, band.Key );
		}

		#endregion // Calc
	}
}
