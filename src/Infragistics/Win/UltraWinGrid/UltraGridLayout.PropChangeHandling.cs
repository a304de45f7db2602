/*
 * Turns property-change notifications on a grid layout into invalidation of its cached state, then
 * passes each change on to the layout's own listeners. OnSubObjectPropChanged finds which owned
 * sub-object raised a change by reference comparison. Changes from the override go to
 * OnOverrideChanged, which picks per property which caches to drop: band row heights, column
 * scroll region metrics, the grid UI element, and a set of version counters. The version bumps
 * chain: a row-filter bump also bumps the cell child-elements version, which in turn bumps the row
 * child-elements version. Clone and CopyFrom build or refill a layout through InitializeFrom, and
 * CopyFrom keeps the key and holds calc-manager notifications while it runs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridLayout

    /// <summary>
    /// Represents the user interface settings and display behavior of an <see cref="UltraGrid"/> control.
    /// </summary>
    /// <remarks>
    /// <p class="body">The UltraGridLayout object defines many characteristics of the UltraGrid control, which can be grouped as follows:</p>
    /// <ul>
    /// <li>Structural - consisting of bands (<see cref="Bands"/>), columns (<see cref="UltraGridBand.Columns"/>), and scroll regions (<see cref="ColScrollRegions"/> and <see cref="RowScrollRegions"/>)</li>
    /// <li>Cosmetic - consisting of <see cref="Appearance"/> objects and scrollbar presentation (<see cref="ScrollBarLook"/>).</li>
    /// <li>Behavior - consisting of sizing, scrolling, and selection behaviors.</li>
    /// </ul>
    /// </remarks>
    public partial class UltraGridLayout : Infragistics.Shared.KeyedSubObjectBase, System.ICloneable, ISelectionStrategyProvider, System.Runtime.Serialization.ISerializable, Infragistics.Win.IImageListProvider, Infragistics.Win.ISupportPresets
	{
        /// <summary>
        /// Resolves the layout-wide default for group-by row selection: the override's value is
        /// used only when ShouldSerializeSelectTypeGroupByRow reports it as explicitly set,
        /// otherwise Extended. HasOverride is tested first, so overrideObj is only read when the
        /// layout reports having one.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),            
        ]
        internal SelectType SelectTypeGroupByRowDefault
        {
            get
            {
                if ( this.HasOverride && this.overrideObj.ShouldSerializeSelectTypeGroupByRow() )
                    return this.overrideObj.SelectTypeGroupByRow;

                return SelectType.Extended;
            }
        }
        /// <summary>
        /// Same resolution pattern as SelectTypeGroupByRowDefault: the override's row connector tip
        /// style wins only when ShouldSerializeTipStyleRowConnector is true, otherwise the default
        /// is Show.
        /// </summary>
        [
        Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),            
        ]
        internal TipStyle TipStyleRowConnectorDefault
        {
            get
            {
                if ( this.HasOverride && this.overrideObj.ShouldSerializeTipStyleRowConnector() )
                    return this.overrideObj.TipStyleRowConnector;

                return TipStyle.Show;
            }
        }

        /// <summary>
        /// Read-only view of a counter that only BumpCellChildElementsCacheVersion changes, and it
        /// only ever increments it. Any stored copy that differs from the current value means a
        /// cell-affecting change happened since that copy was taken.
        /// </summary>
        internal int CellChildElementsCacheVersion
        {
            get
            {
                return this.cellChildElementsCacheVersion;
            }
        }

        /// <summary>
        /// A cell-level invalidation always reaches rows too, because the row child-elements
        /// version is bumped in the same call; callers never need to bump both.
        /// </summary>
        internal void BumpCellChildElementsCacheVersion()
        {
            this.cellChildElementsCacheVersion++;
            this.BumpRowChildElementsCacheVersion();
        }

        // ValueListItems cached in the EmbeddableUIElementBase are
        // keyed off of the RowFiltersVersion property. This tracks the version of the filters.
        //
        internal int RowFiltersVersion
        {
            get
            {
                return this.rowFiltersVersionNumber;
            }
        }

        /// <summary>
        /// One call fans out three ways: the filters counter, the cell child-elements counter (and
        /// through it the row counter), and the grand verify version. For example, changing
        /// RowFilterMode in the override arrives here and so dirties the filters, the cell and row
        /// caches, and the verify pass.
        /// </summary>
        internal void BumpRowFiltersVersion()
        {			
            this.rowFiltersVersionNumber++;
            // Dirty the child elements cache since "N of M" summary footers rely on the
            // RowFiltersVersion number.
            //
            this.BumpCellChildElementsCacheVersion();

            // We should also bump the grand verify version number so the verify filters
            // code in the rows collection gets fired and we can verify the filters
            // on the current rows.
            //
            this.BumpGrandVerifyVersion( );
        }

        /// <summary>
        /// Asks each band that has summaries to bump its own summaries version; there is no
        /// layout-level summaries counter here.
        /// </summary>
        internal void BumpSummariesVersion( )
        {
            // Taken into a local once; a layout with no bands collection yet returns without doing
            // anything.
            BandsCollection bands = this.bands;

            if ( null == bands )
                return;

            // Indexed walk over the bands; null entries and bands whose HasSummaries is false are
            // skipped, so only bands reporting summaries are touched.
            for ( int i = 0; i < bands.Count; i++ )
            {
                UltraGridBand band = bands[i];

                if ( null != band && band.HasSummaries )
                    band.Summaries.BumpSummariesVersion( );
            }
        }

        // Called when a property of the override has changed.
        //
        internal void OnOverrideChanged(Infragistics.Shared.PropChangeInfo propChange, 
            UltraGridBand band)
        {
            // Runs for every override change before anything is examined, including property ids
            // the switch below ignores, so the verify pass is always rescheduled.
            this.BumpGrandVerifyVersion(); // BumpVerifyVersionNumber is false by default

            // Clear the cached values of properties that depend on the locale.
            //
            StyleUtils.DirtyCachedPropertyVals( this );
			
            // There are associated properties that we want to 
            // dirty depending on what changed
            //
            if ( propChange.PropId is PropertyIds )
            {
                // Only ids of type PropertyIds are dispatched; any other id type stops after the
                // verify bump and the style cache clearing above. The band argument is null when
                // the change came from the layout's own override, and ClearBandRowHeightMetrics
                // treats null as every band.
                PropertyIds propId = (PropertyIds)propChange.PropId;

                // Most cases do targeted invalidation and return. The cases that end in break,
                // CellPadding, CellSpacing and the long "Handled below" list, continue into the
                // broad invalidation after the switch. The default case returns, so unlisted ids
                // get nothing beyond the verify bump and style cache clearing.
                switch ( propId )
                {
                    // Selection, active and row selector settings change row heights and column
                    // metrics, so heights are cleared for the band (or all bands when band is
                    // null), the grid element is dirtied, the cell and row caches are bumped and
                    // the row layout version moves.
                    case (PropertyIds.ActiveCellAppearance):
                    case (PropertyIds.ActiveRowAppearance):
                    case (PropertyIds.SelectecCellAppearance):
                    case (PropertyIds.SelectedRowAppearance):
                    case (PropertyIds.RowSelectors):
                    case (PropertyIds.RowSelectorWidth):
                    case (PropertyIds.RowSelectorNumberStyle):
                    case (PropertyIds.RowSelectorHeaderStyle):
                    case (PropertyIds.RowSelectorStyle):
                    case (PropertyIds.ActiveCardCaptionAppearance):
                    case (PropertyIds.SelectedCardCaptionAppearance):
                    case (PropertyIds.ActiveCellBorderThickness):
                    case (PropertyIds.SelectedAppearancesEnabled):
                    case (PropertyIds.ActiveAppearancesEnabled):
                    case (PropertyIds.GroupByRowIndentation):
                    case (PropertyIds.RowSelectorHeaderAppearance):
                    case (PropertyIds.RowSelectorAppearance):
                        this.ClearBandRowHeightMetrics( band );
                        this.DirtyGridElement( true );
                        // Guarded on the backing field: when no column scroll regions exist there
                        // are no metrics to dirty.
                        if ( this.colScrollRegions != null )
							this.GetColScrollRegions( false ).DirtyMetrics( );
						
                        this.BumpCellChildElementsCacheVersion();

						this.BumpRowLayoutVersion();
                        return;

                    // Editability only needs the elements rebuilt and the cell children refreshed;
                    // no size or metric cache depends on it here.
                    case (PropertyIds.AllowUpdate):
                        this.DirtyGridElement( true );
                        this.BumpCellChildElementsCacheVersion();
                        return;

                    // Fixed header indicators change column positions, so besides metrics the
                    // synchronized column lists are marked dirty and the fixed headers verify
                    // version is bumped.
                    case (PropertyIds.FixedHeaderIndicator):
                        if ( this.colScrollRegions != null )
                            this.ColScrollRegions.DirtyMetrics( );

                        this.SynchronizedColListsDirty = true;
                        this.DirtyGridElement();
                        this.BumpRowLayoutVersion();
                        this.BumpFixedHeadersVerifyVersion();
                        return;

                    case (PropertyIds.HeaderAppearance):
                    case (PropertyIds.NullText):
                    case (PropertyIds.RowAppearance):
                    case (PropertyIds.RowAlternateAppearance):
                    case (PropertyIds.RowPreviewAppearance):
                    case (PropertyIds.CellAppearance):
                    case (PropertyIds.CardAreaAppearance):
                    case (PropertyIds.GroupByRowAppearance):
                        // FindPropId looks for a font change inside the nested appearance change.
                        // A font change goes through base-font handling, which is band-wide when a
                        // band and a bands collection exist and layout-wide otherwise. Any other
                        // appearance change only dirties the grid element. For example,
                        // HeaderAppearance.FontData takes the first path and
                        // RowAppearance.BackColor takes the second.
                        if ( null != propChange.FindPropId( Infragistics.Win.AppearancePropIds.FontData ) )
                        {
                            if ( null != this.bands && null != band )
                                this.bands.OnBaseFontChanged( );
                            else
                                this.OnBaseFontChanged( );
                        }
                        else
                        {
                            this.DirtyGridElement();

                            // Of the eight appearances in this group, only the three row-level
                            // ones feed cell child elements, so only they bump that cache.
                            if ( propId == PropertyIds.RowPreviewAppearance ||
                                 propId == PropertyIds.RowAppearance ||
                                 propId == PropertyIds.RowAlternateAppearance )
                                this.BumpCellChildElementsCacheVersion();
                        }

                        this.BumpRowLayoutVersion();
                        return;

                    case (PropertyIds.HeaderStyle):
                        this.DirtyGridElement();
                        if ( this.colScrollRegions != null )
                            this.GetColScrollRegions( false ).DirtyMetrics( );

                        this.BumpRowLayoutVersion();
                        return;

                    case (PropertyIds.AllowAddNew):
                    case (PropertyIds.AllowGroupBy):
                        // Without a grid there is nothing to dirty, so the change is dropped here;
                        // with a grid, adding rows or group-by changes how many rows can scroll.
                        if ( null == this.grid )
                            return;

                        this.DirtyGridElement( true, true );
                        this.BumpScrollableRowCountVersion();
                        return;

                    // Padding and spacing clear their own heights and metrics and then break, so
                    // the shared invalidation after the switch runs as well.
                    case (PropertyIds.CellPadding):
                    case (PropertyIds.CellSpacing):
                        this.ClearBandRowHeightMetrics( band );
                        this.DirtyGridElement( true );
                        if ( this.colScrollRegions != null )
                            this.colScrollRegions.DirtyMetrics( );
                        break;

                    // Every id in this list breaks to the shared invalidation after the switch. A
                    // few of them, FilterOperandStyle, the fixed-row trio, FilterUIType,
                    // FilterUIProvider and SummaryDisplayArea, get extra work there first.
                    case (PropertyIds.DefaultColWidth):
                    case (PropertyIds.ExpansionIndicator):
                    case (PropertyIds.GroupByRowDescriptionMask):
                    case (PropertyIds.RowEditTemplateUIType) :
                    case (PropertyIds.RowEditTemplateRowSelectorImage) :
                    case (PropertyIds.FilterOperandStyle):
                    case (PropertyIds.FixedRowStyle):
                    case (PropertyIds.FixedRowsLimit):
                    case (PropertyIds.FixedRowSortOrder):
                    case (PropertyIds.FilterUIType):
                    case (PropertyIds.FilterUIProvider):
                    case (PropertyIds.SummaryDisplayArea):
                    case (PropertyIds.FilterEvaluationTrigger):
                    case (PropertyIds.FilterClearButtonLocation):
                    case (PropertyIds.FixedRowIndicator):
                    case (PropertyIds.SummaryFooterCaptionVisible):
                    case (PropertyIds.FilterOperatorDefaultValue):
                    case (PropertyIds.FilterOperatorDropDownItems):
                    case (PropertyIds.FilterOperatorLocation):
                    case (PropertyIds.FilterOperatorAppearance):
                    case (PropertyIds.FilterOperandDropDownItems):
                    case (PropertyIds.FilterComparisonType):
                    case (PropertyIds.FilterRowAppearance):
                    case (PropertyIds.FilterRowSelectorAppearance):
                    case (PropertyIds.FilterRowPromptAppearance):
                    case (PropertyIds.FilterCellAppearanceActive):
                    case (PropertyIds.FilterRowSelectorImage):
                    case (PropertyIds.AddRowAppearance):
                    case (PropertyIds.AddRowCellAppearance):
                    case (PropertyIds.TemplateAddRowAppearance):
                    case (PropertyIds.TemplateAddRowPromptAppearance):
                    case (PropertyIds.AddRowSpacingBefore):
                    case (PropertyIds.AddRowSpacingAfter):
                    case (PropertyIds.TemplateAddRowSpacingBefore):
                    case (PropertyIds.TemplateAddRowSpacingAfter):
                    case (PropertyIds.FilterRowSpacingBefore):
                    case (PropertyIds.FilterRowSpacingAfter):
                    case (PropertyIds.SequenceFilterRow):
                    case (PropertyIds.SequenceFixedAddRow):
                    case (PropertyIds.SequenceSummaryRow):
                    case (PropertyIds.SpecialRowSeparatorAppearance):
                    case (PropertyIds.FixedRowSelectorAppearance):
                    case (PropertyIds.FixedCellAppearance):
                    case (PropertyIds.FixedCellSeparatorColor):
                    case (PropertyIds.FixedRowAppearance):
                    case (PropertyIds.FixedHeaderAppearance):
                    case (PropertyIds.AllowMultiCellOperations):
                    case (PropertyIds.MaxSelectedRows):
                    case (PropertyIds.MaxSelectedCells):
                    case (PropertyIds.ColumnAutoSizeMode):
                    case (PropertyIds.ButtonStyle):
                    case (PropertyIds.SupportDataErrorInfo):
                    case (PropertyIds.DataErrorRowAppearance):
                    case (PropertyIds.DataErrorCellAppearance):
                    case (PropertyIds.DataErrorRowSelectorAppearance):
                    case (PropertyIds.SummaryValueAppearance):
                    case (PropertyIds.GroupBySummaryDisplayStyle):
                    case (PropertyIds.GroupBySummaryValueAppearance):
                    case (PropertyIds.ShowInkButton):
                    case (PropertyIds.MultiCellSelectionMode):
                    case (PropertyIds.WrapHeaderText):
                    case (PropertyIds.HeaderPlacement):
                    case (PropertyIds.CellClickAction):
                    case (PropertyIds.AllowColSizing):
                    case (PropertyIds.AllowDelete):
                    case (PropertyIds.BorderStyleHeader):
                    case (PropertyIds.SummaryFooterCaptionAppearance):
                    case (PropertyIds.SummaryFooterAppearance):
                    case (PropertyIds.CardCaptionAppearance):
                    case (PropertyIds.MinColWidth):
                        // Handled below.
                        //
                        break;

                    // Row height and spacing settings need cached heights and every visible row
                    // dirtied, but no column metrics or version bumps.
                    case (PropertyIds.DefaultRowHeight):
                    case (PropertyIds.RowSpacingBefore):
                    case (PropertyIds.RowSpacingAfter):
                    case (PropertyIds.RowSizing):
                    case (PropertyIds.RowSizingAutoMaxLines):
                    case (PropertyIds.MinRowHeight):
                    case (PropertyIds.GroupByRowSpacingBefore) :
                    case (PropertyIds.GroupByRowSpacingAfter) :
                    case (PropertyIds.SummaryFooterSpacingBefore) :
                    case (PropertyIds.SummaryFooterSpacingAfter) :
                        this.ClearBandRowHeightMetrics( band );
                        if ( null != rowScrollRegions )
                            rowScrollRegions.DirtyAllVisibleRows();
                        this.DirtyGridElement(true);
                        return;

                    // Only the cell currently in edit mode shows this appearance, so only that
                    // cell is repainted; nothing happens when no cell is in edit mode.
                    case (PropertyIds.EditCellAppearance):
                        if ( this.CellInEditMode != null )
                            this.CellInEditMode.InvalidateItem();

                        return;

                    // Header interaction settings change column metrics. AllowRowFiltering differs
                    // from the rest: instead of dirtying the grid element it dirties each column's
                    // filtering-disallow version and the scrollable row count, since filter rows
                    // can appear or disappear.
                    case (PropertyIds.AllowRowFiltering):
                    case (PropertyIds.AllowColSwapping):
                    case (PropertyIds.AllowGroupSwapping):
                    case (PropertyIds.AllowColMoving):
                    case (PropertyIds.AllowGroupMoving):
                    case (PropertyIds.HeaderClickAction):
                    case (PropertyIds.ColumnSizingArea):
                        if ( this.ColScrollRegions != null )
                            this.ColScrollRegions.DirtyMetrics( );

                        if ( propId != PropertyIds.AllowRowFiltering )
                        {
                            this.DirtyGridElement( false );
                        }
                        else
                        {
                            this.DirtyAllColumnsDisallowFilteringVersionForAllBands( );
                            this.BumpScrollableRowCountVersion();
                        }

                        this.BumpRowLayoutVersion();
                        return;

                    // Card spacing clears heights on every band, passing null even when a specific
                    // band raised the change.
                    case (PropertyIds.CardSpacing):
                        this.DirtyGridElement( true );
                        this.ClearBandRowHeightMetrics( null );
                        return;

                    // The filter mode or action changes which rows pass the filters, so both the
                    // filters chain and the scrollable row count are bumped.
                    case (PropertyIds.RowFilterMode):
                    case (PropertyIds.RowFilterAction):
                        this.BumpRowFiltersVersion( );
                        this.BumpScrollableRowCountVersion();
                        return;

                    // Border styles, separators, prompts and multi-line cells change row drawing,
                    // so visible rows are dirtied and the grid element is rebuilt; cached heights
                    // and column metrics are left as they are.
                    case (PropertyIds.BorderStyleRow):
                    case (PropertyIds.BorderStyleCell):
                    case (PropertyIds.BorderStyleCardArea):
                    case (PropertyIds.BorderStyleAddRow):
                    case (PropertyIds.BorderStyleTemplateAddRow):
                    case (PropertyIds.BorderStyleFilterRow):
                    case (PropertyIds.BorderStyleFilterCell):
                    case (PropertyIds.BorderStyleFilterOperator):
                    case (PropertyIds.BorderStyleSpecialRowSeparator):
                    case (PropertyIds.BorderStyleSummaryFooter):
                    case (PropertyIds.BorderStyleSummaryValue):
                    case (PropertyIds.BorderStyleSummaryFooterCaption):
                    case (PropertyIds.BorderStyleFixedRow):
                    case (PropertyIds.SpecialRowSeparator):
                    case (PropertyIds.SpecialRowSeparatorHeight):
                    case (PropertyIds.TemplateAddRowPrompt):
                    case (PropertyIds.FilterRowPrompt):
                    case (PropertyIds.CellMultiLine):
                        if ( null != rowScrollRegions )
                            rowScrollRegions.DirtyAllVisibleRows();
                        this.DirtyGridElement(true);
                        return;

                    // These cell-level appearances only need elements rebuilt and cell child
                    // elements refreshed.
                    case PropertyIds.ReadOnlyCellAppearance :
                    case PropertyIds.ActiveRowCellAppearance :
                    case PropertyIds.CellButtonAppearance :
                    case PropertyIds.FilterCellAppearance :
                    case PropertyIds.FilterClearButtonAppearance :
                    case PropertyIds.FixedRowCellAppearance :
                    case PropertyIds.TemplateAddRowCellAppearance :
                        this.DirtyGridElement( );
                        this.BumpCellChildElementsCacheVersion( );
                        return;

                    // Every merged cell setting is handled by the merged-cell version alone; the
                    // grid element is not dirtied here.
                    case PropertyIds.MergedCellStyle :
                    case PropertyIds.MergedCellContentArea :
                    case PropertyIds.MergedCellAppearance :
                    case PropertyIds.MergedCellEvaluationType :
                    case PropertyIds.MergedCellEvaluator :
                        this.BumpMergedCellVersion( );
                        return;

                    // Only the sort version moves, so sorting is redone without any layout
                    // invalidation.
                    case PropertyIds.SortComparisonType :
                        this.BumpSortVersionNumber( );
                        return;

				// Text orientation changes header size, so the cached caption height is reset
				// along with the row layout, and the band's header checkbox helper is dirtied.
				case (PropertyIds.ColumnHeaderTextOrientation):
				case (PropertyIds.GroupHeaderTextOrientation):
					// Dirty the cached caption height to force the GridBagLayoutManager
					// to recalc that width of the header element based on the 
					// TextOrientation property
					//
					this.ClearCachedCaptionHeight();

					this.DirtyGridElement();

					this.BumpRowLayoutVersion();

					this.DirtyHeaderCheckBoxHelper(band);

					return;

				case (PropertyIds.RowEditTemplateNewRowTemplateType):
					this.BumpFixedHeadersVerifyVersion();
					return;

                // The band is passed on, so the synchronization bump can be scoped to the band
                // that changed.
                case (PropertyIds.HeaderCheckBoxSynchronization):
					this.BumpHeaderCheckBoxSynchronizationVersion( band );
					return;

				// Braces give the local its own scope, since activeCell is declared again in later
				// cases. The active cell is read from the grid only when the grid is an UltraGrid,
				// and it is repainted in every region.
				case (PropertyIds.TabIndex):
				{
					// Though the TabIndex property is a band level property, the active cell is on the layout.
					// So we also need to bump the layout level changes.
					// 
					UltraGridCell activeCell = ( this.Grid as UltraGrid ) == null ? null : ( this.Grid as UltraGrid ).ActiveCellInternal;
					if ( null != activeCell )
						activeCell.InvalidateItemAllRegions( );
					return;
				}

				case (PropertyIds.HeaderCheckBoxVisibility):
				case (PropertyIds.HeaderCheckBoxAlignment):
					this.DirtyHeaderCheckBoxHelper(band);
					return;

				// Only the header of the active cell's column shows this appearance, so only that
				// header is repainted.
				case (PropertyIds.ActiveCellColumnHeaderAppearance):
				{
					UltraGridCell activeCell = this.ActiveCellInternal;
					if ( null != activeCell )
						activeCell.Column.Header.InvalidateItemAllRegions( );
					return;
				}

				// Finds the active row's RowUIElement, then its row selector descendant, and
				// invalidates just that; each lookup may yield null, in which case nothing is
				// repainted.
				case (PropertyIds.ActiveCellRowSelectorAppearance):
				{
					UltraGridCell activeCell = this.ActiveCellInternal;
					if ( null != activeCell )
					{
						RowUIElement rowElement = activeCell.Row.GetUIElement( ) as RowUIElement;
						UIElement rowSelectorElement = null != rowElement ? rowElement.GetDescendant( typeof( RowSelectorUIElementBase ) ) : null;
						if ( null != rowSelectorElement )
							rowSelectorElement.Invalidate( );
					}
					return;
				}

				// Hot-tracking appearances only need the element tree rebuilt.
				case (PropertyIds.HotTrackCellAppearance):
				case (PropertyIds.HotTrackRowAppearance):
				case (PropertyIds.HotTrackRowCellAppearance):
				case (PropertyIds.HotTrackHeaderAppearance):
				case (PropertyIds.HotTrackRowSelectorAppearance):
				case (PropertyIds.HotTrackRowSelectorImage):
					this.DirtyGridElement();
					return;

                // A null band means the layout-level override changed, so every band that resolves
                // to row layout mode drops its cached row layout info; otherwise only the given
                // band does, and only when it uses row layout.
                case (PropertyIds.VariableRowHeights):
                case (PropertyIds.AllowRowLayoutCellSizing):
                    if ( null == band )
                    {
                        if ( null != this.bands )
                        foreach ( UltraGridBand layoutBand in this.bands )
                        {
                            if ( layoutBand.UseRowLayoutResolved )
                                layoutBand.DirtyRowLayoutCachedInfo( );
                        }
                    }
                    else if ( band.UseRowLayoutResolved )
                    {
                        band.DirtyRowLayoutCachedInfo( );
                    }

                    this.DirtyGridElement();
                    return;

				// These group-by settings dirty the grid element with false, the lighter form also
				// used for header interaction settings above.
				case (PropertyIds.GroupByColumnsHidden):
				case (PropertyIds.GroupByColumnHeaderAppearance):
				case (PropertyIds.GroupByRowConnectorColor):
					this.DirtyGridElement( false );
					return;

				// Unlisted ids, including those that may be handled elsewhere, cause no work
				// beyond the verify bump at the top.
				default:
					return;
                }

				// From here on only ids that broke out of the switch arrive; the checks below add
				// work for specific ids before the shared invalidation.
				if ( PropertyIds.FilterOperandStyle == propId )
				{
					this.DirtyAllColumnsDisallowFilteringVersionForAllBands( );					
				}

				if (PropertyIds.FixedRowStyle == propId
					|| PropertyIds.FixedRowsLimit == propId
					|| PropertyIds.FixedRowSortOrder == propId)
				{
					this.BumpFixedRowsCollectionsVersion();
				}

				// Changing the filter UI empties the items of an existing filter drop-down, so its
				// value lists get built again when the popup is next shown; it is not recreated.
				if ( propId == PropertyIds.FilterUIType 
					|| propId == PropertyIds.FilterUIProvider )
				{
					// We need to clear the items in the filter drop-down so when the grid's
					// filter popup gets recreated, its value lists get reinitialized. We don't
					// necessarily need to recreate the grid's filter drop-down, however we need
					// to clear its items.
					//
					if ( null != this.grid && this.grid.HasFilterDropDown )
						this.grid.FilterDropDown.ValueListItems.Clear( );
				}

				// Scrollable row count of rows depend on the summary display area as well since
				// only the root summaries based on their display area may be visible.
				//
				if ( PropertyIds.SummaryDisplayArea == propId 
					|| PropertyIds.FilterUIProvider == propId 
					|| PropertyIds.FilterUIType == propId )
				{
					// These three ids change which special rows, such as root summaries, count as
					// scrollable.
					this.BumpScrollableRowCountVersion();
				}

				// Editors are re-verified for all columns, because null is passed rather than a
				// specific column.
				this.BumpVerifyEditorVersionNumber( null );
            
				// Make sure to set the dirty flag on the synchronized columns
				//
				this.synchronizedColListsDirty = true;		

				// The shared tail clears column metrics, then band heights, then visible rows,
				// then rebuilds the grid element and bumps the cell and row layout versions,
				// covering any setting that can change size or content.
				if ( this.colScrollRegions != null )
				{
					this.GetColScrollRegions( false ).DirtyMetrics( );
				}

				this.ClearBandRowHeightMetrics( band );

				if ( null != rowScrollRegions )
					rowScrollRegions.DirtyAllVisibleRows();

				this.DirtyGridElement(true);
            
				// Dirty the child elements cache since "N of M" summary footers rely on the
				// RowFiltersVersion number.
				//
				this.BumpCellChildElementsCacheVersion( );
			
				this.BumpRowLayoutVersion();
            }
        }

        /// <summary>
        /// Parameterless form clears heights on every band.
        /// </summary>
        internal void ClearBandRowHeightMetrics( )
        {
            this.ClearBandRowHeightMetrics( null );
        }

        /// <summary>
        /// A non-null band clears only its own cached heights. Null clears every band in
        /// sortedBands, and does nothing when sortedBands has not been built yet.
        /// </summary>
        internal void ClearBandRowHeightMetrics( UltraGridBand band )
        {
			if ( null != band )
			{
				band.ClearCachedHeightValues( );
				return;
			}

            if ( null == this.sortedBands )
                return;

            for ( int i = 0; i < this.sortedBands.Count; i++ )
            {
                this.sortedBands[i].ClearCachedHeightValues();
            }
        }

		/// <summary>
		/// Called when a property of one of the sub objects has changed.
		/// </summary>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{
			// Each branch matches the sender by reference against a field of the layout; only the
			// first match is handled. The override is handled with a null band so its changes
			// apply layout-wide.
			if ( propChange.Source == this.overrideObj )
			{
				// There are associated properties that we want to dirty
				// depending on what changed
				//
				OnOverrideChanged( propChange, null );

				// Forwarded under the Override id with the original change nested inside, after
				// the caches above are dropped.
				this.NotifyPropChange( PropertyIds.Override, propChange );
			}
			else if ( propChange.Source == this.addNewBox )
			{
				// Style, appearance, button appearance or visibility changes rebuild the whole
				// grid element, since the box can change size. Any other id only dirties the
				// children of the AddNewBoxUIElement, when one is present. Non-PropertyIds ids
				// cause no invalidation but are still forwarded.
				bool dirtyAll = false;

				if ( propChange.PropId is PropertyIds )
				{
					switch ((PropertyIds)propChange.PropId)
					{
						case (PropertyIds.AddNewBoxStyle):
						case (PropertyIds.Appearance):
						case (PropertyIds.ButtonAppearance):
						case (PropertyIds.Hidden):
							dirtyAll = true;
							break;
					}

					if ( dirtyAll )
						this.DirtyGridElement( true );
					else
					{
						UIElement element = this.GetUIElement( false );
						if ( null != element )
						{
							element = element.GetDescendant( typeof (AddNewBoxUIElement) );
							if ( null != element )
								element.DirtyChildElements();
						}
					}
				}

				this.NotifyPropChange( PropertyIds.AddNewBox, propChange );
			}
			else if ( propChange.Source == this.groupByBox )
			{
				// Same pattern as the add-new box with a longer list of ids that rebuild the whole
				// grid element; other ids only dirty the children of the GroupByBoxUIElement, when
				// one is present.
				bool dirtyAll = false;

				if ( propChange.PropId is PropertyIds )
				{
					switch ((PropertyIds)propChange.PropId)
					{
						case (PropertyIds.AddNewBoxStyle):
						case (PropertyIds.Appearance):
						case (PropertyIds.ButtonAppearance):
						case (PropertyIds.Hidden):
						case (PropertyIds.Prompt):
						case PropertyIds.ShowBandLabels:
						case (PropertyIds.BandLabelBorderStyle):
						case (PropertyIds.GroupByBoxStyle):
							dirtyAll = true;
							break;
					}

					if ( dirtyAll )
						this.DirtyGridElement( true );
					else
					{
						UIElement element = this.GetUIElement( false );
						if ( null != element )
						{
							element = element.GetDescendant( typeof (GroupByBoxUIElement) );
							if ( null != element )
								element.DirtyChildElements();
						}
					}
				}

				this.NotifyPropChange( PropertyIds.GroupByBox, propChange );
			}
			else if ( propChange.Source == this.bands )
			{
				// Bands, scroll regions, value lists, appearances, scrollbar look and the filter
				// operator list are only forwarded under their own ids; no cache is dropped here.
				this.NotifyPropChange( PropertyIds.Bands, propChange );
			}
			else if ( propChange.Source == this.colScrollRegions )
			{
				this.NotifyPropChange( PropertyIds.ColScrollRegions, propChange );
			}
			else if ( propChange.Source == this.rowScrollRegions )
			{
				this.NotifyPropChange( PropertyIds.RowScrollRegions, propChange );
			}
			else if ( propChange.Source == this.valuelists )
			{
				this.NotifyPropChange( PropertyIds.ValueLists, propChange );
			}
			else if ( propChange.Source == this.appearances )
			{
				this.NotifyPropChange( Infragistics.Win.AppearancePropIds.AppearancesCollection, propChange );
			}
			else if ( propChange.Source == this.scrollbarLook )
			{
				this.NotifyPropChange( PropertyIds.ScrollBarLook, propChange );
			}
			else if ( this.filterOperatorValueListAll == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.FilterOperatorsValueList, propChange );
			}
			else if ( this.emptyRowSettings == propChange.Source )
			{
				// Empty row settings affect verification, cell children and the element tree, so
				// all three are invalidated before forwarding.
				this.BumpGrandVerifyVersion( );

				this.BumpCellChildElementsCacheVersion( );

				this.DirtyGridElement( true );
				this.NotifyPropChange( PropertyIds.EmptyRowSettings, propChange );
			}
			else if ( this.rowSelectorImages == propChange.Source )
			{
				this.DirtyGridElement( );
				this.NotifyPropChange( PropertyIds.RowSelectorImages, propChange );
			}
			else
			{
				// Falls back to the appearance holders: the holder whose root appearance sent the
				// change picks, by its index, which id in AppearancePropIds is used to forward it.
				// Index 0 gets extra handling as the layout's base appearance. For example, an
				// Image change on holder 0 calls OnBaseFontChanged, bumps the cell cache, rebuilds
				// the grid element, resets the caption height and notifies with
				// AppearancePropIds[0].
				if ( this.appearanceHolders != null )
				{
					for ( int i = 0; i < this.appearanceHolders.Length; i++ )
					{
						if ( this.appearanceHolders[i] != null && 
							this.appearanceHolders[i].HasAppearance && 
							propChange.Source == this.appearanceHolders[i].RootAppearance )
						{
							// There are associated properties that we want to dirty
							// depending on what changed
							//
							bool needToDirtyRows = 
								null != propChange.FindPropId( Infragistics.Win.AppearancePropIds.FontData );
                                
							bool imageChanged = 
								null != propChange.FindPropId( Infragistics.Win.AppearancePropIds.Image );

							bool imageAlignChanged = 
								null != propChange.FindPropId( Infragistics.Win.AppearancePropIds.ImageHAlign )
								|| null != propChange.FindPropId( Infragistics.Win.AppearancePropIds.ImageVAlign );
                            

							if ( i == 0 )
							{                                 
								// refresh the backcolors of the scrollbars if needed
								//
								if ( (Infragistics.Win.AppearancePropIds)propChange.PropId == Infragistics.Win.AppearancePropIds.BackColor )
									this.SynchGridBackColor();

								// Dirty any of the other cached font data resolved values
								//
								this.OnBaseFontChanged();

								if ( imageChanged )
									this.BumpCellChildElementsCacheVersion();
							}

							// Font, image and image alignment can change sizes, so only these
							// rebuild the whole grid element; other appearance changes still reset
							// the caption height and are forwarded.
							if ( needToDirtyRows || imageChanged || imageAlignChanged )
							{
								this.DirtyGridElement( true );
							}

							// Need to clear the cached colheader height
							//
							this.cachedCaptionHeight = 0;

							// fire the NotifyPropChange
							this.NotifyPropChange( UltraGridLayout.AppearancePropIds[i], propChange );

							// Stops at the first holder that matches, so a change is forwarded
							// once.
							break;
						}
					}
				}				
			}
		}
        
		/// <summary>
		/// Called when one of our object properties have changed.
		/// </summary>
		protected override void OnObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			// Handles changes to the layout's own properties; a null change or a non-PropertyIds
			// id skips the switch, but base.OnObjectPropChanged is called in every case.
			if ( propChange != null && propChange.PropId is PropertyIds )
			{
				switch ( (PropertyIds)propChange.PropId )
				{
					// These settings are resolved through style-cached values, so the cache is
					// cleared and the next read resolves again.
					case (PropertyIds.BorderStyle):
					case (PropertyIds.BorderStyleCaption):
					case (PropertyIds.RowConnectorColor):
					case (PropertyIds.RowConnectorStyle):
					case (PropertyIds.ScrollStyle):
					case (PropertyIds.ScrollBounds):
					case (PropertyIds.TabNavigation):
					case (PropertyIds.FixedHeaderOnImage):
					case (PropertyIds.FixedHeaderOffImage):
					case (PropertyIds.FixedRowOnImage):
					case (PropertyIds.FixedRowOffImage):
					case (PropertyIds.StationaryMarginsOutlookGroupBy):
					case (PropertyIds.GroupByRowExpansionStyle):
						StyleUtils.DirtyCachedPropertyVals( this );
						break;

                    case (PropertyIds.AsyncExportCompleteImage):
                        StyleUtils.DirtyCachedPropertyVals( this );

                        // The new image is pushed to the export status display only for the
                        // display layout of an UltraGrid that already has one; otherwise the value
                        // is only stored.
                        if ( this.IsDisplayLayout && 
                            this.Grid is UltraGrid && ( this.Grid as UltraGrid ).HasAsyncExportStatusDisplay )
                            ( this.Grid as UltraGrid ).AsyncExportStatusDisplay.AsyncExportCompleteImage = this.AsyncExportCompleteImage;
                        break;

                    case (PropertyIds.AllowCancelAsyncExport):
                        StyleUtils.DirtyCachedPropertyVals( this );

                        // Same condition as the image case: the cancel button setting reaches the
                        // status display only when it already exists.
                        if ( this.IsDisplayLayout && 
                            this.Grid is UltraGrid && ( this.Grid as UltraGrid ).HasAsyncExportStatusDisplay )
						{
							( this.Grid as UltraGrid ).AsyncExportStatusDisplay.ShowCancelButton = this.AllowCancelAsyncExport;
						}
                        break;

                    // Band expansion indicators only need the data area element dirtied.
                    case PropertyIds.BandExpansionIndicators:
						this.DirtyDataAreaElement(false, true, false);						
                        break;
				}
			}

			base.OnObjectPropChanged( propChange );
		}

        /// <summary>
        /// Resets the cached caption height.
        /// </summary>
        internal void ClearCachedCaptionHeight()
        {
            cachedCaptionHeight = 0;
        }

		/// <summary>
        /// Creates a new UltraGridLayout object as a clone of this UltraGridLayout.
		/// </summary>
        /// <returns>A new UltraGridLayout object with the same property settings as this UltraGridLayout.</returns>
		public UltraGridLayout Clone()
		{
			// Copies every property category.
			return this.Clone( PropertyCategories.All );
		}

		/// <summary>
		/// Creates a new UltraGridLayout object as a clone of this UltraGridLayout.
		/// </summary>
		/// <param name="propertyCategories">A PropertyCategories mask that specifies which property settings are cloned.</param>
		/// <returns>UltraGridLayout object that is a clone of this UltraGridLayout</returns>
		/// <remarks>For a list of PropertyCategories flags, see the PropertyCategories enumeration.</remarks>
		public UltraGridLayout Clone( PropertyCategories propertyCategories )
		{
			// A fresh layout is filled through InitializeFrom; unlike CopyFrom, no calc-manager
			// notifications are suspended and no key is kept.
			UltraGridLayout newItem = new UltraGridLayout();

			newItem.InitializeFrom( this, propertyCategories );

			return newItem;
		}

		/// <summary>
		/// Copies the settings from the UltraGridLayout specified into this UltraGridLayout. 
		/// The value of the key of this UltraGridLayout is preserved.
		/// </summary>
		/// <param name="source">UltraGridLayout from which to copy settings.</param>
		/// <remarks>
		/// <p class="body">You can use this method to copy the settings from one UltraGridLayout object to another without overwriting the key that associates it with its collection.</p>
		/// </remarks>
		public void CopyFrom( UltraGridLayout source )
		{
			this.CopyFrom( source, PropertyCategories.All );
		}

        /// <summary>
		/// Copies the settings specified by the mask from the UltraGridLayout specified into this UltraGridLayout. 
		/// The value of the key of this UltraGridLayout is preserved.
		/// </summary>
        /// <param name="source">UltraGridLayout from which to copy settings.</param>
		/// <param name="propertyCategories">PropertyCategories mask that specifies property setting categories which are copied.</param>
		/// <remarks>
		/// <p class="body">You can use this method to copy the settings from one UltraGridLayout object to another without overwriting the key that associates it with its collection.</p>
		/// <p class="body">The PropertyCategories flags identify the categories of UltraGridLayout within which individual properties are grouped. You can combine flags using the Or bitwise operator. For a list of PropertyCategories flags, see the PropertyCategories enumeration.</p>
		/// </remarks>
		public void CopyFrom( UltraGridLayout source, PropertyCategories propertyCategories )
		{
			// The key is saved first because InitializeFrom may overwrite it; it is put back
			// afterwards so the layout keeps its place in its collection. A null source leaves the
			// layout untouched.
			string tmpKey = this.Key;

			if ( null != source )
			{
                // Calc-manager notifications are held and initializingAllSubItems is raised while
                // settings are copied. Both are undone in the finally block, so an exception from
                // InitializeFrom still restores them, though the key is then not put back.
                this.SuspendCalcManagerNotifications();
				
				this.initializingAllSubItems = true;

				try
				{
					this.InitializeFrom( source, propertyCategories );                    
				}				
				finally
				{
					this.initializingAllSubItems = false;
					this.ResumeCalcManagerNotifications();
				}
				
				this.Key = tmpKey;
			}
		}
        
		/// <summary>
		/// Forwards to the two-argument overload with false as the second argument.
		/// </summary>
		internal void ClipToParent( ref Rectangle rectToClip )
		{
			this.ClipToParent( ref rectToClip, false );
		}
	}
    #endregion UltraGridLayout
}
