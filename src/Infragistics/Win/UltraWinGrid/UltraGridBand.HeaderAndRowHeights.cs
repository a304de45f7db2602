/*
 * Routes property-change notifications from the band's sub-objects (override, columns, groups,
 * header, card settings, column filters, summaries, row layouts) to the cache invalidation each
 * one needs, then re-raises them as band-level notifications. It also computes header and row
 * heights from font heights, line counts, border thickness and fixed padding. The height code
 * reads lazily cached font heights behind flags that the change handler clears, so an appearance
 * change must clear its flag before the next height query or a stale value is returned. Row
 * resizing either sets one row's height or, under synchronized sizing, applies it to every visible
 * row of this band in each row scroll region.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand : KeyedSubObjectBase, ISelectionStrategyProvider, ISerializable, Infragistics.Win.Layout.ILayoutGroup
	{
		/// <summary>
		/// Each branch ends in a return, so at most one source is handled per call; a source that
		/// matches no branch gets only the grand verify version bump and is not re-raised.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Without a layout the method returns before any NotifyPropChange, so the change is
			// not forwarded to the band's own listeners either.
			if ( null == this.layout )
				return;

			// Bumped for every change that reaches here, before the source is even identified.
			this.layout.BumpGrandVerifyVersion( );

			// Override changes clear only the caches tied to the changed property, but
			// layout.OnOverrideChanged and the Override notification run for every override
			// change, including ones whose PropId is not a PropertyIds value.
			if ( propChange.Source == this.overrideObj )
			{
				if ( propChange.PropId is PropertyIds )
				{
					switch ( (PropertyIds)propChange.PropId )
					{
						// Header appearance feeds the column header, group header and card label
						// font heights. The card font cache uses the opposite polarity: it is
						// marked dirty by setting true.
						case PropertyIds.HeaderAppearance:
						case PropertyIds.GroupByColumnHeaderAppearance:
							// Header fonts may have changed so the cached font heights are no longer valid.
							//
							this.isColHdrFontHeightCached = false;
							this.isGroupHdrFontHeightCached = false;
							this.isCardLabelFontHeightCached = false;
							this.isColumnCardFontCacheDirty = true;
							break;
						case PropertyIds.CardCaptionAppearance:
						case PropertyIds.ActiveCardCaptionAppearance:
						case PropertyIds.SelectedCardCaptionAppearance:
							this.isCardCaptionFontHeightCached = false;
							break;
						// Padding and spacing feed the minimum row height, so its cached flag is
						// cleared here.
						case PropertyIds.CellPadding:
						case PropertyIds.CellSpacing:
							this.isMinRowHeightCached = false;
							break;
						case PropertyIds.HeaderCheckBoxVisibility:
							this.DirtyRowLayoutCachedInfo( );
							this.DirtyCachedContainsCheckboxOnTopOrBottom( );
							break;
						// Alignment also dirties the band's style-resolved property values, which
						// a visibility change does not.
						case PropertyIds.HeaderCheckBoxAlignment:
							StyleUtils.DirtyCachedPropertyVals( this );
							this.DirtyRowLayoutCachedInfo( );
							this.DirtyCachedContainsCheckboxOnTopOrBottom( );
							break;
					}
				}

				this.layout.OnOverrideChanged( propChange, this );
				this.NotifyPropChange( PropertyIds.Override, propChange );
				return;
			}

			// Column collection changes split in two: structural changes (Add, ClearUnbound,
			// Remove), and changes to a single column, which are identified by the column-level
			// change carried in Trigger.
			if ( propChange.Source == this.columns )
			{
				if ( propChange.PropId is PropertyIds )
				{
					PropertyIds propId = (PropertyIds)propChange.PropId;

					if ( PropertyIds.Add == propId
						|| PropertyIds.ClearUnbound == propId
						|| PropertyIds.Remove == propId )
					{
						// While the layout is initializing all sub-items, OnColumnsChanged and
						// grid element dirtying are skipped. The synchronized column list flag and
						// the cache versions below are still set, so the data is rebuilt later.
						if ( ! this.layout.InitializingAllSubItems )
							this.OnColumnsChanged( );

						this.layout.SynchronizedColListsDirty = true;

						if ( ! this.layout.InitializingAllSubItems )
						{
							this.layout.DirtyGridElement( false );

							// Metrics are dirtied only when column scroll regions are returned by
							// GetColScrollRegions(false).
							if ( null != this.layout.GetColScrollRegions( false ) )
								this.layout.GetColScrollRegions( false ).DirtyMetrics( );
						}

						this.layout.BumpCellChildElementsCacheVersion( );
						this.DirtyRowLayoutCachedInfo( );
						this.BumpFixedHeadersVerifyVersion( );
						this.DirtyCachedContainsCheckboxOnTopOrBottom( );
					}
					else
					{
						// These flags collect what the trigger switch asks for. They are applied
						// after it, so DirtyGridElement runs exactly once, with the deepest level
						// any case requested.
						bool dirtyGridElementDeep = false;
						bool bumpGrandVerifyVersion = false;

						// With a null trigger or a non-PropertyIds trigger, no case runs and only
						// the shallow DirtyGridElement below happens.
						if ( null != propChange.Trigger && propChange.Trigger.PropId is PropertyIds )
						{
							PropertyIds triggerId = (PropertyIds)propChange.Trigger.PropId;

							switch ( triggerId )
							{
								// These column properties change column positions or sizes, so
								// column lists, scroll metrics, cached heights and row layout data
								// are all invalidated together.
								case PropertyIds.ColSpan:
								case PropertyIds.Columns:
								case PropertyIds.Group:
								case PropertyIds.Hidden:
								case PropertyIds.Level:
								case PropertyIds.VisiblePosition:
								case PropertyIds.Width:
								case PropertyIds.IsGroupByColumn:
								case PropertyIds.HiddenWhenGroupBy:
								case PropertyIds.Fixed:
								case PropertyIds.FixOnRight:
									// The column metrics have changed.
									//
									this.layout.SynchronizedColListsDirty = true;
									if ( null != this.layout.GetColScrollRegions( false ) )
										this.layout.GetColScrollRegions( false ).DirtyMetrics( );
									this.ClearCachedHeightValues( );
									this.BumpMajorRowHeightVersion( );
									this.layout.BumpCellChildElementsCacheVersion( );
									this.DirtyRowLayoutCachedInfo( );
									// The argument is true only when Fixed itself triggered the
									// change.
									this.BumpFixedHeadersVerifyVersion( PropertyIds.Fixed == triggerId );
									this.DirtyTabOrderedColumns( );

									// Only visibility changes can add or remove a visible header
									// checkbox among these triggers.
									if ( PropertyIds.Hidden == triggerId || PropertyIds.HiddenWhenGroupBy == triggerId )
										this.DirtyCachedContainsCheckboxOnTopOrBottom( );
									break;
								// Style, button style and value list can change a column's editor,
								// so header checkbox state and cached heights are refreshed and a
								// deep grid element dirty is requested.
								case PropertyIds.ButtonDisplayStyle:
								case PropertyIds.Style:
								case PropertyIds.ValueList:
									this.Layout.BumpCellChildElementsCacheVersion( );
									dirtyGridElementDeep = true;
									this.ClearCachedHeightValues( );
									this.BumpHeaderCheckBoxSynchronizationVersion( );
									this.DirtyCachedContainsCheckboxOnTopOrBottom( );
									break;
								case PropertyIds.CellMultiLine:
									this.layout.BumpCellChildElementsCacheVersion( );
									bumpGrandVerifyVersion = true;
									break;
								// Dirties the grid element through the two-argument overload here.
								// The shallow DirtyGridElement after the switch still runs as
								// well.
								case PropertyIds.CellDisplayStyle:
									this.Layout.BumpCellChildElementsCacheVersion( );
									this.Layout.DirtyGridElement( false, true );
									break;
								case PropertyIds.Case:
								case PropertyIds.AllowRowFiltering:
								case PropertyIds.UseEditorMaskSettings:
								case PropertyIds.ShowInkButton:
								case PropertyIds.CharacterCasing:
								case PropertyIds.ActiveAppearancesEnabled:
								case PropertyIds.SelectedAppearancesEnabled:
									// Of this group, only AllowRowFiltering also dirties the
									// per-column filtering version; all of them bump the grand
									// verify version after the switch.
									if ( PropertyIds.AllowRowFiltering == triggerId )
										this.DirtyAllColumnsDisallowFilteringVersion( );

									bumpGrandVerifyVersion = true;
									break;
								case PropertyIds.MergedCellStyle:
								case PropertyIds.MergedCellContentArea:
								case PropertyIds.MergedCellEvaluationType:
								case PropertyIds.MergedCellEvaluator:
								case PropertyIds.MergedCellAppearance:
									this.BumpMergedCellVersion( );
									break;
								// Filter UI settings re-verify editors; only FilterOperandStyle
								// also dirties the per-column filtering version.
								case PropertyIds.FilterOperandStyle:
								case PropertyIds.FilterOperatorLocation:
								case PropertyIds.FilterOperatorDefaultValue:
								case PropertyIds.FilterOperatorDropDownItems:
									if ( PropertyIds.FilterOperandStyle == triggerId )
										this.DirtyAllColumnsDisallowFilteringVersion( );

									this.layout.BumpVerifyEditorVersionNumber( this );
									break;
								case PropertyIds.GroupByMode:
									this.BumpGroupByHierarchyVersion( );
									this.layout.DirtyGridElement( true );
									break;
								// Sort comparison changes matter only when the band already has
								// sorted columns. In that case the sort and group-by hierarchy
								// versions are bumped and a deep dirty is requested.
								case PropertyIds.SortComparisonType:
									if ( this.HasSortedColumns )
									{
										this.SortedColumns.BumpSortVersion( );
										dirtyGridElementDeep = true;
										this.BumpGroupByHierarchyVersion( );
									}
									break;
								case PropertyIds.Editor:
									this.BumpHeaderCheckBoxSynchronizationVersion( );
									this.DirtyCachedContainsCheckboxOnTopOrBottom( );
									break;
								// A column header change nests one level further: the trigger's
								// own trigger holds the header property that changed. A caption
								// change clears the draw cache only in card view.
								case PropertyIds.Header:
									PropChangeInfo headerTrigger = propChange.Trigger.Trigger;

									if ( null != headerTrigger && headerTrigger.PropId is PropertyIds )
									{
										PropertyIds headerPropId = (PropertyIds)headerTrigger.PropId;

										if ( PropertyIds.Caption == headerPropId )
										{
											if ( this.CardView )
												this.ClearDrawCache( );
										}
										else if ( PropertyIds.HeaderCheckBoxVisibility == headerPropId
											|| PropertyIds.HeaderCheckBoxAlignment == headerPropId )
										{
											this.DirtyCachedContainsCheckboxOnTopOrBottom( );
										}
									}
									break;
							}
						}

						// Runs for every per-column change, including unmatched or missing
						// triggers. It is shallow unless a case above set the deep flag.
						this.layout.DirtyGridElement( dirtyGridElementDeep );

						if ( bumpGrandVerifyVersion )
							this.layout.BumpGrandVerifyVersion( );
					}
				}
				else
				{
					// A PropId that is not a PropertyIds value gets only a shallow dirty before
					// being re-raised.
					this.layout.DirtyGridElement( false );
				}

				this.NotifyPropChange( PropertyIds.Columns, propChange );
				return;
			}

			// Any group collection change clears cached heights and column metrics. Only Add,
			// Group and Remove also dirty the row layout data.
			if ( propChange.Source == this.groups )
			{
				this.ClearCachedHeightValues( );
				this.layout.SynchronizedColListsDirty = true;
				this.layout.DirtyGridElement( false );

				if ( null != this.layout.GetColScrollRegions( false ) )
					this.layout.GetColScrollRegions( false ).DirtyMetrics( );

				// The PropId is cast without the type check used in the other branches.
				PropertyIds groupsPropId = (PropertyIds)propChange.PropId;

				if ( PropertyIds.Add == groupsPropId
					|| PropertyIds.Group == groupsPropId
					|| PropertyIds.Remove == groupsPropId )
					this.DirtyRowLayoutCachedInfo( );

				this.BumpFixedHeadersVerifyVersion( );
				this.NotifyPropChange( PropertyIds.Groups, propChange );
				this.DirtyTabOrderedColumns( );
				return;
			}

			// For a caption change on a band header whose resolved text orientation is set and not
			// horizontal, the cached caption height is cleared and a deep dirty is done, because
			// measured rotated text depends on the caption. Any other header change gets a shallow
			// dirty.
			if ( propChange.Source == this.header )
			{
				if ( propChange.PropId is PropertyIds
					&& PropertyIds.Caption == (PropertyIds)propChange.PropId
					&& null != this.header.TextOrientationResolved
					&& ! object.Equals( this.header.TextOrientationResolved, TextOrientationInfo.Horizontal ) )
				{
					this.layout.ClearCachedCaptionHeight( );
					this.layout.DirtyGridElement( true );
				}
				else
				{
					if ( propChange.PropId is PropertyIds )
					{
						PropertyIds headerPropId = (PropertyIds)propChange.PropId;

						if ( PropertyIds.HeaderCheckBoxVisibility == headerPropId
							|| PropertyIds.HeaderCheckBoxAlignment == headerPropId )
							this.DirtyCachedContainsCheckboxOnTopOrBottom( );
					}

					this.layout.DirtyGridElement( false );
				}

				this.NotifyPropChange( PropertyIds.Header, propChange );
				return;
			}

			// Card settings always dirty column metrics and layout-level style values. Row layout
			// data is dirtied only while the band is in card view.
			if ( propChange.Source == this.cardSettings )
			{
				this.layout.DirtyGridElement( false );

				if ( null != this.layout.GetColScrollRegions( false ) )
					this.layout.GetColScrollRegions( false ).DirtyMetrics( );

				if ( this.CardView )
					this.DirtyRowLayoutCachedInfo( );

				StyleUtils.DirtyCachedPropertyVals( this.layout );
				this.NotifyPropChange( PropertyIds.CardSettings, propChange );
				return;
			}

			// Filter conditions trigger re-filtering and a refresh of visible rows only when the
			// resolved mode applies filters to all rows in the band. In the other mode only the
			// notification goes out, and it carries no propChange argument.
			if ( null != this.columnFilters && propChange.Source == this.columnFilters )
			{
				if ( RowFilterMode.AllRowsInBand == this.RowFilterModeResolved )
				{
					this.BumpRowFiltersVersion( );
					this.Layout.BumpScrollableRowCountVersion( );
					this.Layout.RowScrollRegions.DirtyAllVisibleRows( );
					this.Layout.DirtyGridElement( );
				}

				this.NotifyPropChange( PropertyIds.ColumnFilters );
				return;
			}

			// Summary changes always refresh visible rows and row layout data, because summaries
			// can change row contents.
			if ( null != this.summaries && propChange.Source == this.summaries )
			{
				this.Layout.RowScrollRegions.DirtyAllVisibleRows( );
				this.Layout.DirtyGridElement( );
				this.DirtyRowLayoutCachedInfo( );
				this.NotifyPropChange( PropertyIds.Summaries );
				return;
			}

			// The null check is on the field while the comparison uses the RowLayouts property; a
			// match is re-raised as a Band change.
			if ( null != this.rowLayouts && propChange.Source == this.RowLayouts )
			{
				this.NotifyPropChange( PropertyIds.Band, propChange );
				return;
			}
		}

		/// <summary>
		/// Always marks ordered and tab-ordered columns dirty. If the layout is none of display,
		/// print or export, or the grid is inside InitializeLayout, it only sets a flag on the rows
		/// collection (when allocated) and returns. Otherwise it verifies sorted columns and tells
		/// each non-null row.
		/// </summary>
		private void OnColumnsChanged()
		{
			this.orderedColumnsDirty = true;
			this.DirtyTabOrderedColumns( );

			if ( ( ! this.Layout.IsDisplayLayout && ! this.Layout.IsPrintLayout && ! this.Layout.IsExportLayout )
				|| this.Layout.Grid.InInitializeLayout )
			{
				if ( this.Layout.IsRowsCollectionAllocated )
					this.Layout.Rows.fireInitializeRowsOnAllRow = true;

				return;
			}

			if ( null != this.sortedColumns )
				this.sortedColumns.VerifyColumns( );

			foreach ( UltraGridRow row in this.Layout.Rows.NonNullItems )
				row.OnColumnsChanged( );
		}

		/// <summary>
		/// Number of stacked column header levels. It is 1 unless groups are displayed and the
		/// style is not GroupLayout. For example, with groups shown and levelCount 3, the column
		/// header height is multiplied by 3.
		/// </summary>
		internal int ActualColDisplayLevels
		{
			get
			{
				if ( ! this.GroupsDisplayed || RowLayoutStyle.GroupLayout == this.RowLayoutStyle )
					return 1;

				return this.levelCount;
			}
		}

		/// <summary>
		/// Returns the total header height for this band (not including indent)
		/// </summary>
		internal int GetTotalHeaderHeight()
		{
			return this.GetTotalHeaderHeight( true );
		}

		/// <summary>
		/// Returns the total header height for this band (not including indent)
		/// </summary>
		internal int GetTotalHeaderHeight( bool includeOverlappedBorders )
		{
			// When the view style enables fixed header height caching, a memoized total for this
			// band is returned. The cache key is only the band, so both includeOverlappedBorders
			// values share one entry.
			ViewStyleBase viewStyle = this.layout == null ? null : this.layout.ViewStyleImpl;

			if ( null != viewStyle 
				&& viewStyle.FixedHeaderHeightCachingEnabled )
			{
				int tmp;
				if ( viewStyle.TotalHeaderHeightCache.TryGetValue( this, out tmp ) )
					return tmp;
			}

			// The total starts from the band header height, and each area below adds to it.
			int totalHeaderHeight = this.Header.GetBandHeaderHeight();

			// In row layout mode the column area height comes from the preferred header layout
			// size. When that is 0 and a column chooser button is shown, one text line plus
			// borders plus 4 is reserved; with font height 13 and border 1 that gives 13+2+4 = 19.
			if ( this.UseRowLayoutResolved )
			{
				if ( this.ColHeadersVisibleInSeparateAreaResolved
						|| this.GroupHeadersVisibleInSeparateAreaResolved)
				{
					Size preferredHeaderLayoutSize = this.PreferredHeaderLayoutSize;
					if(preferredHeaderLayoutSize.Height != 0 )
						totalHeaderHeight += preferredHeaderLayoutSize.Height;
					else if (this.RowSelectorHeaderStyleResolved == RowSelectorHeaderStyle.ColumnChooserButtonFixedSize
					|| this.RowSelectorHeaderStyleResolved == RowSelectorHeaderStyle.ColumnChooserButton )
					{
						// Add 1 extra 'line' to the height to account for the necessary extra height caused
						// by the column chooser button image
						totalHeaderHeight += this.GetColumnHeaderHeightHelper(1); 
						// and padding
						totalHeaderHeight += 4;
					}
				}
			}
			else
			{
				totalHeaderHeight +=  this.GetColumnHeaderHeight( includeOverlappedBorders );
			}

			// Group header height is added outside card view, except for ColumnLayout and
			// GroupLayout styles, where groups are not laid out as a separate header row.
			RowLayoutStyle rowLayoutStyle;
			if ( false == this.CardView )
			{
				rowLayoutStyle = this.RowLayoutStyle;

				switch ( rowLayoutStyle )
				{
					case RowLayoutStyle.ColumnLayout:
					case RowLayoutStyle.GroupLayout:
						break;
					default:
						totalHeaderHeight += this.GroupHeaderHeight;
						break;
				}
			}

			// The separator is added only when some header height exists, so a band with no
			// headers gets none.
			if (totalHeaderHeight > 0 && this.HasSpecialRowSeparatorAfterHeaders)
				totalHeaderHeight += this.SpecialRowSeparatorHeightResolved;

			UltraGridBase grid = null == this.layout ? null : this.layout.Grid;
			if ( null != grid )
			{
				// A grid-supplied minimum can raise the total but never lowers it.
				int? bandHeadersHeight = grid.GetMinimumBandHeadersHeight( this );
				if ( bandHeadersHeight.HasValue )
					totalHeaderHeight = Math.Max( totalHeaderHeight, bandHeadersHeight.Value );
			}

			if ( null != viewStyle && viewStyle.FixedHeaderHeightCachingEnabled )
				viewStyle.TotalHeaderHeightCache[this] = totalHeaderHeight;

			return totalHeaderHeight;
		}

		internal bool HasSpecialRowSeparatorAfterHeaders
		{
			get
			{
				// Tests the RowSpecificSeparator bit of the resolved separator flags, resolved
				// with a null argument.
				return (SpecialRowSeparator.RowSpecificSeparator & this.GetSpecialRowSeparatorResolved( null )) != 0;
			}
		}

		/// <summary>
		/// The current GroupHeaderHedight.
		/// </summary>
		internal int GroupHeaderHeight
		{
			get { return this.GetGroupHeaderHeight( false ); }
		}

		/// <summary>
		/// Returns 0 when there is no visible groups list, the list is empty, or group headers are
		/// hidden and ignoreHidden is false. Otherwise the cached font height times
		/// GroupHeaderLines is the base. Each visible group can raise it through measured vertical
		/// text or wrapped label height. Borders and 4 pixels are added last; for example, font 13
		/// with 2 lines gives 26, plus 2 for border 1, plus 4 gives 32.
		/// </summary>
		internal int GetGroupHeaderHeight( bool ignoreHidden )
		{
			List<UltraGridGroup> groupsList = this.GetVisibleGroupsList();

			if ( null == groupsList )
				return 0;

			if ( ( ! ignoreHidden
					&&  ! this.groupHeadersVisible )
				|| 0 == groupsList.Count)
				return 0;

			// The cached font height is the larger of the tallest group caption font and the
			// override header font. The flag is cleared in OnSubObjectPropChanged on header
			// appearance changes.
			if ( !isGroupHdrFontHeightCached )
			{
				int groupCaptionHeight = 0;
				if ( null != this.groups ) 
				{
					groupCaptionHeight = this.groups.MaxHeaderFontHeight;
				}

				int headerFontHeight = 
					this.GetBLOverrideAppearanceFontHeight( 
					UltraGridOverride.OverrideAppearanceIndex.Header, 
					StyleUtils.Role.GroupHeader, 
					Infragistics.Win.AppStyling.RoleState.Normal );

				this.cachedGroupHdrFontHeight = Math.Max( headerFontHeight, groupCaptionHeight );
				this.isGroupHdrFontHeightCached = true;
			}
            
            // Multiply by the GroupHeaderLines to account for multi-line captions.
            //
            int headerHeight = this.cachedGroupHdrFontHeight * this.GroupHeaderLines;

            // need to account for union of all group headers within this band.
            bool hasFixedHeader = false;
			// The result is the tallest of all visible group headers. Measured vertical text takes
			// priority over the wrapped label size, because of the else-if.
			foreach ( UltraGridGroup group in groupsList )
			{				
				if ( group.HiddenResolved || group.Header.Hidden )
					continue;

				if ( FixedHeaderIndicator.Button == group.Header.FixedHeaderIndicatorResolved
					&& this.UseFixedHeaders )
					hasFixedHeader = true;

				TextOrientationInfo headerTextOrientationResolved = group.Header.TextOrientationResolved;
				bool useVertTextInHeader = headerTextOrientationResolved != null &&
					false == object.Equals( headerTextOrientationResolved, TextOrientationInfo.Horizontal );
                
				bool wrapHeaderText = this.WrapHeaderTextResolved;

				if ( useVertTextInHeader || wrapHeaderText )
				{
					AppearanceData appData = new AppearanceData( );
					group.Header.ResolveAppearance( ref appData, AppearancePropFlags.FontData );

					if ( useVertTextInHeader )
					{
						Size size = this.Layout.CalculateFontSize( ref appData, group.Header.Caption, -1, headerTextOrientationResolved );

						headerHeight = Math.Max( headerHeight, size.Height );
					}
					else if ( wrapHeaderText )
					{
						headerHeight = Math.Max( headerHeight, group.CardLabelSize.Height );
					}
				}            
			}

			headerHeight += 2 * this.HeaderBorderThickness;
			headerHeight += 4;

			// Touch mode adjustment applies only when some visible group shows a fixed-header
			// button and fixed headers are in use.
			if ( hasFixedHeader )
				headerHeight = this.layout.AdjustForTouchMode(headerHeight, false, 0);
			return headerHeight;
		}

		/// <summary>
		/// Returns the override that has the lowest precedence in inheritance between this band
		/// and its parents. The lowest level override is determined as follows (layout level
		/// settings are used as last resort):
		/// <list type="">
		/// <item><see cref="UltraGridBand.HasOverride"/> is true. In this case returned 
		/// value will be <see cref="UltraGridBand.Override"/>.
		/// <seealso cref="UltraGridLayout.Override"/>.
		/// </item>
		/// <item><see cref="UltraGridBand.HasOverride"/> is false and <see cref="UltraGridLayout.HasOverride"/> 
		/// is true. In this case returned value will be <see cref="UltraGridLayout.Override"/>.
		/// </item>
		/// </list>
		/// </summary>
		/// <seealso cref="UltraGridBand.Override"/>
		/// <seealso cref="UltraGridBand.HasOverride"/>
		/// <seealso cref="UltraGridLayout.Override"/>
		/// <seealso cref="UltraGridLayout.HasOverride"/>
		internal UltraGridOverride LowestLevelOverride
		{
			// Band override first, then the layout override if it exists, else null. The field is
			// read rather than the Override property.
			get
			{
				if ( this.overrideObj != null )
					return this.overrideObj;

				if ( this.layout.HasOverride )
					return this.layout.Override;

				return null;
			}
		}

		/// <summary>
		/// Returns the height required for the column header area. If <see cref="ColHeadersVisibleInSeparateAreaResolved"/> is false
		/// then 0 is returned.
		/// </summary>
		public int GetColumnHeaderHeight()
		{
			return this.GetColumnHeaderHeight( true );
		}
        

		/// <summary>
		/// ignoreHidden makes this return a real height even when column headers are not shown in a
		/// separate area, which cell height logic needs.
		/// </summary>
		internal int GetColumnHeaderHeightIgnoreHidden()
		{
			return this.GetColumnHeaderHeight( true, false, true );
		}

		/// <summary>
		/// Returns the height needed for the column label headers in card view - calculation uses
		/// the default Header Appearance for the card label in order to get consistent row heights
		/// </summary>
		internal int CardLabelHeightDefault
		{
			get
			{
				// Outside card view this is 0. Only the override header font for the column header
				// role is used, not per-column fonts, so every card label row gets the same
				// height.
				if ( false == this.CardView )
					return 0;

				if ( false == this.isCardLabelFontHeightCached )
				{
					int cardLabelHeight = 0;

					cardLabelHeight =
						this.GetBLOverrideAppearanceFontHeight(
						UltraGridOverride.OverrideAppearanceIndex.Header,
						StyleUtils.Role.ColumnHeader,
						RoleState.Normal );

					this.cachedCardLabelFontHeight = cardLabelHeight;
					this.isCardLabelFontHeightCached = true;
				}

				return this.cachedCardLabelFontHeight;
			}
		}

		internal int GetColumnHeaderHeight(bool includeOverlappedBorders)
		{
			return this.GetColumnHeaderHeight( includeOverlappedBorders, false, false );
		}

		/// <summary>
		/// The wrap path takes the tallest visible column label size and adds no border. The
		/// non-wrap path uses font height times colHeaderLines, raised by measured vertical
		/// captions, plus borders. Checkbox height and 4 pixels follow, then touch adjustment.
		/// Example: font 13, 1 line, border 1 gives 15, plus 4 is 19; two levels give 38; 37 when
		/// overlapped borders are excluded and row borders are shared.
		/// </summary>
		internal int GetColumnHeaderHeight( bool includeOverlappedBorders, bool singleHeaderHeight, bool ignoreHidden )
		{
            // GetColumnHeaderHeight is used by cell height calculating logic and we don't want to calculate
            // the height of the cell to be 0 if the cell is hidden because neighboring cells might occupy
            // that space (mainly in group-by rows). Therefore ignoreHidden gets the header height that 
            // ignores whether the header is visible or not.
            //
			if ( ! ignoreHidden && ! singleHeaderHeight && ! this.ColHeadersVisibleInSeparateAreaResolved )
				return 0;

			this.CacheColumnHeaderFontHeight( );

			int columnHeaderHeightBeforePadding = 0;

			if ( this.WrapHeaderTextResolved )
			{
				foreach ( UltraGridColumn column in this.Columns )
				{
					if ( column.Hidden || column.Header.HiddenResolved  )
						continue;

					columnHeaderHeightBeforePadding = Math.Max( columnHeaderHeightBeforePadding, column.CardLabelSize.Height );
				}

				if ( RowSelectorHeaderStyle.ColumnChooserButtonFixedSize == this.RowSelectorHeaderStyleResolved
					|| RowSelectorHeaderStyle.ColumnChooserButton == this.RowSelectorHeaderStyleResolved )
					columnHeaderHeightBeforePadding = Math.Max( columnHeaderHeightBeforePadding, this.GetColumnHeaderHeightHelper( 1 ) );
			}
			else
			{
				columnHeaderHeightBeforePadding = this.cachedColHdrFontHeight * this.colHeaderLines;

				foreach ( UltraGridColumn column in this.Columns )
				{
					if ( column.Hidden || column.Header.HiddenResolved )
						continue;

					TextOrientationInfo textOrientationResolved = column.Header.TextOrientationResolved;

					if ( null != textOrientationResolved && 
						!object.Equals( textOrientationResolved, TextOrientationInfo.Horizontal ) )
					{
						AppearanceData appData = new AppearanceData( );
						column.Header.ResolveAppearance( ref appData, AppearancePropFlags.FontData );

						Size size = this.Layout.CalculateFontSize( ref appData, column.Header.Caption, -1, textOrientationResolved );

						columnHeaderHeightBeforePadding = Math.Max( columnHeaderHeightBeforePadding, size.Height );
					}
				}

				columnHeaderHeightBeforePadding += 2 * this.HeaderBorderThickness;
			}

			// A checkbox above or below the caption stacks on the text height instead of
			// overlapping it.
			if ( this.ContainsColumnWithVisibleHeaderCheckBoxOnTopOrBottom )
			{
				Size size = this.GetHeaderCheckBoxSize( GlyphType.CheckBox, this.Layout.UIElementInternal );
				columnHeaderHeightBeforePadding += size.Height;
			}

			int columnHeaderHeight = columnHeaderHeightBeforePadding + 4;
			
			columnHeaderHeight = this.AdjustForTouchMode(columnHeaderHeight, false, 0);

			// singleHeaderHeight returns one level, before level multiplication and border
			// sharing.
			if ( singleHeaderHeight )
				return columnHeaderHeight;

            if ( this.UseRowLayoutResolved )
            {
				// In row layout mode the computed value is discarded for the preferred layout
				// height, and the border decrement below is skipped.
				return this.PreferredHeaderLayoutSize.Height;
            }
            else
            {
                columnHeaderHeight *= this.ActualColDisplayLevels;
            }			

			// if the border style doesn't allow for overlapping, 
			// make sure we account for it here.
			//
			if ( !includeOverlappedBorders && this.ShareRowBorders )
				--columnHeaderHeight;

			return columnHeaderHeight;
		}

		/// <summary>
		/// One header of colHeaderLines text lines plus both borders, without the 4-pixel padding
		/// that callers add themselves.
		/// </summary>
		private int GetColumnHeaderHeightHelper( int colHeaderLines )
		{
			this.CacheColumnHeaderFontHeight( );

			// allow one line for the caption
			// 
			int columnHeaderHeight = this.cachedColHdrFontHeight * colHeaderLines;

			// account for the border around the cel
			//
			columnHeaderHeight += 2 * this.HeaderBorderThickness;

			return columnHeaderHeight;
		}

		private void CacheColumnHeaderFontHeight()
		{
			// The larger of the tallest column caption font and the override header font. Computed
			// once until OnSubObjectPropChanged clears the flag.
			if ( !this.isColHdrFontHeightCached )
			{
				int columnCaptionsHeight = 0;
				if ( null != this.columns ) 
					columnCaptionsHeight = this.columns.MaxHeaderFontHeight;

				int headerHeight = 
					this.GetBLOverrideAppearanceFontHeight( 
					UltraGridOverride.OverrideAppearanceIndex.Header, 
					StyleUtils.Role.ColumnHeader, 
					RoleState.Normal );

				this.cachedColHdrFontHeight = Math.Max( headerHeight, columnCaptionsHeight );
				this.isColHdrFontHeightCached = true;
			}
		}

		/// <summary>
		/// Walks up the parent chain recursively; the band itself is not its own descendant. When
		/// ancestorBand is null, this returns true for a band with no parent, since both sides are
		/// null.
		/// </summary>
		internal bool IsDescendantOfBand( UltraGridBand ancestorBand )
		{

			if ( ancestorBand == this.parentBand )
				return true;
		
			if ( null == this.parentBand )
				return false;

			return this.parentBand.IsDescendantOfBand( ancestorBand );
		}

		/// <summary>
		/// Like IsDescendantOfBand, but also true when band is this band.
		/// </summary>
		internal bool IsTrivialDescendantOf(UltraGridBand band)
		{
			if (this == band)
				return true;
			else 
				return IsDescendantOfBand( band );
		}

		// used when rows are de-indented since band will be 
		// at a lower level.
		//
		internal void AdjustOrigin(int adjustment)
		{
			origin += adjustment;
		}

		internal bool ShareRowBorders
		{
			get
			{
				return this.Layout.CanMergeAdjacentBorders( this.BorderStyleRowResolved );
			}
		}

		internal bool GroupsDisplayed
		{
			// True only when groups exist, are non-empty, and the style is not ColumnLayout.
			get { return (null != this.groups &&
				this.RowLayoutStyle != RowLayoutStyle.ColumnLayout && this.groups.Count > 0); }
		}

		/// <summary>
		/// Returns true if the UltraGridBand has sibling bands.
		/// </summary>
		internal bool HasSiblingBands
		{
			// False outside multi-band display or for a band without a parent. The scan starts at
			// index 1 of SortedBands, and a sibling is any other non-hidden band with the same
			// parent.
			get 
			{
				if (!this.layout.ViewStyleImpl.IsMultiBandDisplay || this.parentBand == null)
					return false;

				int bandCount = this.layout.SortedBands.Count;

				for ( int i = 1; i < bandCount; i ++ )
				{
					if ( this != this.layout.SortedBands[i] &&
						!this.layout.SortedBands[i].HiddenResolved &&
						this.layout.SortedBands[i].ParentBand == this.parentBand)
						return true;
				}

				return false;
			}
		}

		internal int MinHeightRequiredByColumns	
		{
			get 
			{
				// With no columns collection there is no requirement, so 0 is returned.
				if ( null != this.columns )
					return this.columns.MinHeightRequiredByColumns;

				return 0;
			}
		}

		// We need to synchronize row sizes when RowSizing is Synchronized for all the bands.
		// 
		internal void ResizeRow( UltraGridRow row, int newHeight, bool fireEvents )
		{
			UltraGrid grid = this.Layout.Grid as UltraGrid;

			if ( fireEvents && null != grid )
			{
				BeforeRowResizeEventArgs e = new BeforeRowResizeEventArgs( row, newHeight );

				// fire the BeforeRowResize
				grid.FireEvent( GridEventIds.BeforeRowResize, e );

				if ( e.Cancel )
					return;
			}

			// The isSynchronizingRowHeights guard sends a nested ResizeRow, made while rows are
			// being updated, to the single-row path instead of restarting synchronization.
			if ( ! this.isSynchronizingRowHeights && RowSizing.Sychronized == this.RowSizingResolved )
			{
				this.synchronizedRowHeight = newHeight - ( null != row ? row.AutoPreviewHeight : 0 );
				// The version is bumped before and after the row updates. If there are no row
				// scroll regions, only the first bump happens.
				this.synchronizedRowHeightVersion++;

				this.isSynchronizingRowHeights = true;

				if (this.Layout.RowScrollRegions != null)
					try
					{
						// Synchronize across all the bands, not just rows of this band.
						// 
						int regionsCount = this.Layout.RowScrollRegions.Count;

						for ( int regionN = 0; regionN < regionsCount; regionN++ )
						{
							RowScrollRegion region = this.Layout.RowScrollRegions[ regionN ];

							if ( null != region )
							{
								bool isFirstRow = true;
								int visibleRowsCount = region.VisibleRows.Count;

								for ( int i = 0; i < visibleRowsCount; i++ )
								{
									VisibleRow vr = region.VisibleRows[i];
									if (null != vr && null != vr.Row && this == vr.Band)
									{
										vr.Row.SetHeight( newHeight );

										// isFirstRow resets per region, so the resized row's
										// ancestors are synchronized once for each region that
										// holds a row of this band.
										if ( isFirstRow )
										{
											UltraGridRow parentRow = row;

											while ( null != parentRow )
											{
												parentRow = parentRow.ParentRow;

												if ( null != parentRow )
													parentRow.SynchSameTierParentRows( newHeight );
											}

											isFirstRow = false;
										}
									}
								}
							}
						}

						this.synchronizedRowHeightVersion++;

						// We need to clear metric information for all the regions of all the bands.
						//
						this.Layout.BumpGrandVerifyVersion( );
						// All regions' visible rows are dirtied, because changed heights shift
						// every row below.
						this.Layout.RowScrollRegions.DirtyAllVisibleRows( false );

						this.Layout.DirtyGridElement( false );
					}
					catch ( Exception )
					{
						Debug.Assert( false );
					}

				this.isSynchronizingRowHeights = false;
			}
			else
			{
				// This path calls SetHeight on row directly, while the synchronized path allows
				// row to be null.
				row.SetHeight( newHeight );
			}

			if ( fireEvents && null != grid )
			{
				grid.FireEvent( GridEventIds.AfterRowResize, new RowEventArgs( row ) );
			}
		}

		/// <summary>
		/// Only an explicitly set MinRowHeight counts, as tested by ShouldSerializeMinRowHeight,
		/// band override before layout override. -1 means neither sets it.
		/// </summary>
		internal int OverrideMinRowHeight
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeMinRowHeight( ) )
					return this.overrideObj.MinRowHeight;

				if ( this.layout.HasOverride && this.layout.Override.ShouldSerializeMinRowHeight( ) )
					return this.layout.Override.MinRowHeight;

				return -1;
			}
		}

		internal int GetMinRowHeight()
		{
			return this.GetMinRowHeightHelper( true );
		}
	}
}
