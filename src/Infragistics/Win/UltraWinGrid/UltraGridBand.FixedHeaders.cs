/*
 * Copies band settings from another band and keeps track of which headers are fixed (pinned) to
 * the left or right side of a column scroll region, along with the pixel offsets used to place
 * them. A version counter, bumped by BumpFixedHeadersVerifyVersion when fixing or ordering
 * changes, lets VerifyFixedHeadersVersion rebuild the cached left and right fixed-header arrays
 * only when they are stale. Most fixed-header queries (extent, is-fixed, first or last fixed
 * header) read through GetFixedHeaders and that cache. Code that reorders headers
 * (SetVisiblePosition, OnHeadersDropped) first regroups the ordered headers as left fixed,
 * unfixed, right fixed, then chaptered, and only then renumbers visible positions. The offset
 * helpers combine the region's scroll position with band extents, recursing through parent bands
 * in view styles with multiple row tiers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

using Infragistics.Shared;
using ComponentModAlias = System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridBand Class

    public partial class UltraGridBand : KeyedSubObjectBase,
                                 ISelectionStrategyProvider,
                                 ISerializable, Infragistics.Win.Layout.ILayoutGroup
    {
        #region InitializeFrom

        /// <summary>
        /// Copies band-level settings, sub-objects and collections from source only when the Bands
        /// flag is set; sorted columns, groups, summaries and filters each also need their own
        /// category flag. The order of steps matters: columns before sorted columns and groups, the
        /// ordered header lists after groups and header, caches dirtied near the end, and
        /// VisiblePosition last.
        /// </summary>
        internal void InitializeFrom(UltraGridBand source, PropertyCategories propCat)
        {
            // only initialize the group structure if it's not a layout type
            //
            if ((propCat & PropertyCategories.Bands) == 0)
                return;

            // The key is copied only when this band has no layout or its layout is neither a
            // display, print nor export layout; bands in those layouts keep their current key.
            if (null == this.layout ||
                !(this.layout.IsDisplayLayout ||
                  this.layout.IsPrintLayout ||
                  this.layout.IsExportLayout))
            {
                this.Key = source.Key;
            }

            this.addButtonCaption = source.addButtonCaption;
            this.addButtonToolTipText = source.addButtonToolTipText;
            this.autoPreviewMaxLines = source.autoPreviewMaxLines;
            this.autoPreviewEnabled = source.autoPreviewEnabled;
            this.autoPreviewField = source.AutoPreviewField;
            this.ScrollTipField = source.ScrollTipField;
            this.summaryFooterCaption = source.summaryFooterCaption;

            // Tag is copied only when the source would serialize it; otherwise this band's
            // existing tag value is left as is.
            if (source.ShouldSerializeTag())
                this.tagValue = source.Tag;

            this.LevelCount = source.LevelCount;

            this.cardView = source.cardView;
            this.colHeaderLines = source.colHeaderLines;
            this.groupHeaderLines = source.groupHeaderLines;

            this.indentation = source.indentation;
            this.HeaderVisible = source.headerVisible;
            
            this.groupHeadersVisible = source.groupHeadersVisible;
            this.colHeadersVisible = source.colHeadersVisible;
            this.expandable = source.expandable;
            
            this.autoPreviewIndentation = source.autoPreviewIndentation;

            this.rowLayoutLabelPosition = source.rowLayoutLabelPosition;
            this.rowLayoutLabelStyle = source.rowLayoutLabelStyle;

            this.rowLayoutStyle = source.rowLayoutStyle;
            this.excludeFromColumnChooser = source.excludeFromColumnChooser;
            this.specialRowPromptField = source.specialRowPromptField;

            // When the source has no override, this band's override is reset rather than keeping
            // earlier values; the reset also goes through the Override accessor.
            if ( source.HasOverride )
            {
                // call the Override property accessor to ensure 
                // that the override object is created
                //
                UltraGridOverride over = this.Override;

                over.InitializeFrom(source.Override, propCat);
            }
            else 
            {
                this.Override.Reset();
            }

            // Card settings follow the same pattern as the override: copy when the source has
            // them, otherwise reset this band's settings.
            if ( source.HasCardSettings )
            {
                // call the CardSettings property accessor to ensure 
                // that the settings object is created
                //
                UltraGridCardSettings cardSettings = this.CardSettings;

                cardSettings.InitializeFrom( source.CardSettings, propCat );
            }
            else 
            {
                this.CardSettings.Reset();
            }

            // Columns are copied before the sorted column and group steps, because the group step
            // below walks this band's Columns and expects them to already reflect the source.
            this.Columns.InitializeFrom( source.Columns, propCat );

            // Runs only when both the Bands and SortedColumns flags are set. A source list that
            // has sorted columns, or that still holds serialized column ids, is copied; otherwise
            // any existing sorted list here is cleared. In every case the layout's synchronized
            // column lists and scroll region metrics are marked dirty afterwards.
            if ( ( PropertyCategories.Bands | PropertyCategories.SortedColumns ) == ( propCat & ( PropertyCategories.Bands | PropertyCategories.SortedColumns ) ) )
            {	
				if( null != source.sortedColumns && source.HasSortedColumns )
                    this.SortedColumns.InitializeFrom( source.SortedColumns, propCat );
				else if (null != source.sortedColumns && source.sortedColumns.HasSerializedColumnIDs)
					SortedColumns.InitializeFrom(source.SortedColumns, propCat);
                else if (this.sortedColumns != null)
                    this.sortedColumns.Clear(); 

                this.Layout.SynchronizedColListsDirty = true;
                this.Layout.ColScrollRegions.DirtyMetrics();
            }

            // If the GroupsDisplayed is true, then we shouldn't do the initialization
            // because the columns must have been re-arranged such that they're in the
            // same order as groups with columns within each group.
            // 
            if ( 0 != ( propCat & PropertyCategories.Bands ) && ! this.GroupsDisplayed )
            {
                // With an empty source ordering the column order is rebuilt now from this band's
                // columns; otherwise it is only flagged dirty so it is rebuilt on next use.
                if ( source.OrderedColumnHeaders.Count < 1 ) 
                    this.InitializeOrderedColumns( );
                else
                    this.orderedColumnsDirty = true;
            }

            // Groups are copied only when both the Bands and Groups flags are set.
            if ( ( PropertyCategories.Bands | PropertyCategories.Groups ) == ( propCat & ( PropertyCategories.Bands | PropertyCategories.Groups ) ) )
            {
                if ( source.HasGroups )
                {
                    // Save the RowLayoutColumnInfo objects and associated
                    // group information, so we can reset the new columns to
                    // exist in the same groups.  55164
                    // 
                    if ( this.Groups != null )
                    {
                        // Records, for each column whose row-layout info has a parent group, that
                        // group's key, so the link can be restored by key once the group objects
                        // have been replaced. Columns without a parent group are not recorded and
                        // are not touched afterwards.
                        Dictionary<UltraGridColumn, string> indexToKeyMap = new Dictionary<UltraGridColumn, string>( this.Columns.Count );
                        foreach ( UltraGridColumn c in this.Columns )
                        {
                            if ( c.HasRowLayoutColumnInfo )
                            {
                                UltraGridGroup g = c.RowLayoutColumnInfo.ParentGroup;
                                if ( g != null )
                                    indexToKeyMap[c] = g.Key;
                            }
                        }

                        // Now initialize the groups
                        // 
                        this.Groups.InitializeFrom( source.Groups, propCat );

                        // Re-make the old relationships
                        // 
                        foreach ( UltraGridColumn c in indexToKeyMap.Keys )
                        {
                            string oldParentKey = indexToKeyMap[c];

                            // Only keys that still exist among the copied groups are re-linked;
                            // columns whose old group key is gone are skipped.
                            if ( this.Groups.Exists( oldParentKey ) )
                            {
                                UltraGridGroup group = this.Groups[oldParentKey];
                                c.RowLayoutColumnInfo.ParentGroup = group;
                            }
                        }
                    }
                }
                else
                {
                    // When the source has no groups, this band's groups are cleared only if it has
                    // any.
                    if ( this.HasGroups )
                        this.Groups.Clear( );
                }

                // After any group change, row-layout column info is re-initialized and the cached
                // group order is dropped, so both are rebuilt against the new groups.
                this.InitRowLayoutColumnInfo( );
                this.orderedGroups = null;
            }

            // Copy RowLayouts collection
            //
            if ( source.rowLayouts != null &&
                 source.rowLayouts.Count > 0 )
            {
                // Row layouts are copied only when the source has at least one; otherwise an
                // existing collection here is cleared, and no new collection is created.
                this.RowLayouts.InitializeFrom( source.rowLayouts );
            }
            else
            {
                if ( this.rowLayouts != null )
                    this.rowLayouts.Clear();
            }

            this.Header.InitializeFrom( source.Header, propCat );
            
            // Both ordered lists are rebuilt after columns, groups and header have been copied, so
            // they reflect the new structure. Ordered columns are kept when groups are displayed.
            if ( ! this.GroupsDisplayed )
                this.InitializeOrderedColumns( );
            this.InitializeOrderedGroups( );

            this.Hidden = source.hidden;

            // Copy Summaries in this band.
            //
            if ( ( PropertyCategories.Bands | PropertyCategories.Summaries ) == ( ( PropertyCategories.Bands | PropertyCategories.Summaries ) & propCat ) )
            {
                // Copy summaries if either source band or this band has them
                if ( null != this.summaries || null != source.summaries )
                    this.Summaries.InitializeFrom( source.Summaries, propCat );
            }

            if ( ( PropertyCategories.Bands | PropertyCategories.ColumnFilters ) == ( ( PropertyCategories.Bands | PropertyCategories.ColumnFilters ) & propCat ) )
            {
                // Copy filters if either source band or this band has them
                if ( null != this.columnFilters || null != source.columnFilters )
                    this.ColumnFilters.InitializeFrom( source.ColumnFilters, propCat );	
            }
			
			// Cached header font heights, height values and row-layout info are discarded because
			// the copied settings can change all of them.
			this.ClearCachedHeaderFontHeights( );
			this.ClearCachedHeightValues( );
			this.DirtyRowLayoutCachedInfo( );

            // Bumping the version makes the next fixed-header query rebuild the left and right
            // arrays from the new header order.
            this.BumpFixedHeadersVerifyVersion( );

            this.minRows = source.minRows;
            this.maxRows = source.maxRows;
            this.xsdSuppliedConstraints = source.xsdSuppliedConstraints;

            this.indentationGroupByRow = source.indentationGroupByRow;
            this.indentationGroupByRowExpansionIndicator = source.indentationGroupByRowExpansionIndicator;

            this.rowEditTemplate = source.rowEditTemplate;
            // A row edit template whose band level is -1 takes this band's hierarchical level; a
            // template that already has a level keeps it.
            if ( null != this.rowEditTemplate && -1 == this.rowEditTemplate.BandHierarchyLevel )
                this.rowEditTemplate.BandHierarchyLevel = this.HierarchicalLevel;
            
            this.rowEditTemplateControlName = source.rowEditTemplateControlName;

            // Order is important here, so this comes last.
            VisiblePosition = source.visiblePosition;

        }
		
        #endregion InitializeFrom

        #region SetVisiblePosition

        /// <summary>
        /// Moves a group header to newPos in the ordered groups, then restores fixed-before-unfixed
        /// ordering and renumbers every visible position. changed is false only when the group is
        /// already at newPos. Because the fixed-header regrouping runs after the insert, the
        /// group's final index can differ from newPos.
        /// </summary>
        internal void SetVisiblePosition( UltraGridGroup group, int newPos, ref bool changed)
        {
            changed= false;

            int currPosition = GetVisiblePosition( group );
            if ( newPos == currPosition )
                return;

            // The header is removed before being inserted, so newPos is an index into the list
            // without the moved header.
            this.orderedGroups.InternalRemove( group.Header );
            this.orderedGroups.InternalInsert( newPos, group.Header );

            this.EnsureFixedHeadersBeforeNonFixed( );
            // Renumbering after the regroup makes the stored visible position of each ordered
            // header equal its final index.
            this.SetVisiblePositionsToActual( );

            changed = true;
        }

        #endregion // SetVisiblePosition

        #region CanInitializeFrom

        /// <summary>
        /// Returns true when the two keys are equal ignoring case, or when neither band has a
        /// parent band, even if their keys differ.
        /// </summary>
        internal bool CanInitializeFrom( UltraGridBand Source )
        {
            System.Collections.CaseInsensitiveComparer comp = new CaseInsensitiveComparer();

            // Either the keys match or both bands have a null ParentBand.
            //
            if ( comp.Compare( this.Key, Source.Key ) == 0 )
                return true;

			if ( Source.ParentBand == null && this.parentBand == null)
			    return true;

			return false;
        }
        #endregion CanInitializeFrom

        #region GetVisiblePosition

        /// <summary>
        /// Returns the group header's index among this band's ordered group headers, or -1 when the
        /// group belongs to another band or its header is not in the list. The count comes from
        /// OrderedGroupHeaders while the lookup indexes the orderedGroups field.
        /// </summary>
        internal int GetVisiblePosition( UltraGridGroup group ) 
        {
            if ( group.Band != this )
                return -1;

            int count = this.OrderedGroupHeaders.Count;

            for ( int i = 0; i < count; i++ ) 
            {
                if ( this.orderedGroups[i] == group.Header )
                    return i;
            }

            return -1;
        }
        #endregion GetVisiblePosition

        #region GetSerializedColumnId

        /// <summary>
        /// Builds a SerializedColumnID for a column, delegating to the column's own band when it
        /// belongs to another band; returns null for a null column. Bound columns store their
        /// collection index, unbound ones an index relative to the bound column count: with 5 bound
        /// columns, an unbound column at index 7 is stored as 2.
        /// </summary>
        internal SerializedColumnID GetSerializedColumnId( UltraGridColumn column )
        {
            if ( null == column )
                return null;

            if ( this != column.Band )
                return column.Band.GetSerializedColumnId( column );

            int index = column.Index;
            if ( ! column.IsBound )
                index -= this.Columns.BoundColumnsCount;

            SerializedColumnID serializedColumnId = 
                new SerializedColumnID( index, column.IsBound,
                column.SortIndicator, column.IsGroupByColumn, column.Key );

            return serializedColumnId;
        }

        #endregion // GetSerializedColumnId

        #region GetMatchingColumn

        /// <summary>
        /// Reverses GetSerializedColumnId: tries the key first, then falls back to the stored
        /// index, adding the bound column count back for unbound ids (relative index 2 with 5 bound
        /// columns gives index 7). Exceptions from either lookup are swallowed, so the result is
        /// null when neither matches.
        /// </summary>
        internal UltraGridColumn GetMatchingColumn( SerializedColumnID serializedColumnId )
        {
			UltraGridColumn column = null;

			try
			{
				// An empty key skips the key lookup, and so does a key that does not exist in this
				// band's columns.
				if (serializedColumnId.Key.Length > 0 && this.Columns.Exists(serializedColumnId.Key))
					column = this.Columns[serializedColumnId.Key];
			}
			catch (Exception)
			{
			}

            if ( null == column )
            {
                int index = serializedColumnId.RelativeIndex;
                if ( ! serializedColumnId.Bound )
                    index += this.Columns.BoundColumnsCount;

                try
                {
                    column = this.Columns[index];
                }
                catch (Exception)
                {
                }
            }

            return column;
        }

        #endregion // GetMatchingColumn

        #region ColumnAutoSizeModeResolved

        /// <summary>
        /// Uses the override's value only when it is explicitly set (it would serialize); otherwise
        /// falls back to the layout's default mode.
        /// </summary>
        internal ColumnAutoSizeMode ColumnAutoSizeModeResolved
        {
            get
            {
                if ( this.HasOverride && this.Override.ShouldSerializeColumnAutoSizeMode( ) )
                    return this.Override.ColumnAutoSizeMode;
                else
                    return this.Layout.ColumnAutoSizeModeDefault;
            }
        }

        #endregion // ColumnAutoSizeModeResolved

        #region UnfixAllHeaders

        /// <summary>
        /// Unfixes all group and column headers in this band.
        /// </summary>
		public void UnfixAllHeaders()
		{
            // Reads the groups and columns fields directly and skips whichever is null; group
            // headers are unfixed before column headers.
            GroupsCollection groups = this.groups;
            if (groups != null )
                foreach ( UltraGridGroup group in groups )
                    group.Header.Fixed = false;

            ColumnsCollection columns = this.columns;
            if ( columns != null )
                foreach ( UltraGridColumn col in columns )
                    col.Header.Fixed = false;
		}
		

		#endregion // UnfixAllHeaders

        #region BumpFixedHeadersVerifyVersion

        /// <summary>
        /// Bumps the version without marking the ordered column and group lists dirty.
        /// </summary>
        internal void BumpFixedHeadersVerifyVersion( )
        {
            this.BumpFixedHeadersVerifyVersion( false );
        }

        /// <summary>
        /// Increments the fixed-headers version so the next VerifyFixedHeadersVersion rebuilds the
        /// cached arrays, then dirties dependent layout state: grand verify version, grid element,
        /// scroll region metrics, synchronized column lists, the cell child element cache and tab
        /// order. With dirtyOrderedHeaders true and fixed headers in use, the ordered column and
        /// group lists are also flagged for rebuilding.
        /// </summary>
        internal void BumpFixedHeadersVerifyVersion( bool dirtyOrderedHeaders )
        {
            ++this.fixedHeadersVerifyVersion;

            if ( dirtyOrderedHeaders && this.UseFixedHeaders )
            {
                // No need to dirty the ordered columns if the UseFixedHeaders is false because
                // fixed headers with group headers setting will get used depending on the value 
                // of the UseFixedHeaders flag. Also there is no point in dirtying it because
                // UseFixedHeaders would be false if the AllowColSwapping is set to None.
                // 
                this.orderedGroupsDirty = this.orderedColumnsDirty = true;
            }

            // Without a layout, all layout-level dirtying is skipped and only the tab order is
            // dirtied.
            if ( null != this.Layout )
            {
                this.Layout.BumpGrandVerifyVersion( );
                this.Layout.DirtyGridElement( true );

                if ( null != this.Layout.ColScrollRegions )
                    this.Layout.ColScrollRegions.DirtyMetrics();

                this.Layout.SynchronizedColListsDirty = true;
                this.Layout.BumpCellChildElementsCacheVersion( );
            }
				
            // This won't change the header order nor visible columns -- just tab ordering
            //
            this.DirtyTabOrderedColumns( );
        }

        #endregion // BumpFixedHeadersVerifyVersion

        #region VerifyFixedHeadersVersion

        /// <summary>
        /// Rebuilds the cached arrays when the version has moved on or either cache is null. Left
        /// fixed headers are the leading run of visible headers that are fixed but not on the
        /// right. Right fixed headers are every visible header from the first right-fixed one to
        /// the end. Example: order A (left fixed), B (hidden), C (left fixed), D (unfixed), E
        /// (right fixed) gives left [A, C] and right [E].
        /// </summary>
        internal void VerifyFixedHeadersVersion( )
        {
            // If the version hasn't bumped up then no need to re-calculate the fixed
            // headers.
            // 
            if ( this.verifiedFixedHeadersVersion == this.FixedHeadersVerifyVersion
                && null != this.leftFixedHeadersCached && null != this.rightFixedHeadersCached )
                return;

            this.verifiedFixedHeadersVersion = this.FixedHeadersVerifyVersion;

			HeadersCollection headers = this.OrderedHeaders;
            
            // Sort out the fixed headers into two separate arrays of headers - left fixed
            // headers and right fixed headers. Both arrays will have the right group and
            // column header instances.
            // 
			List<HeaderBase> leftFixedHeaders = new List<HeaderBase>( headers.Count );
			int fb = 0;
			for (; fb < headers.Count; fb++)
			{
				HeaderBase h = headers[fb];
				if (h.Hidden)
					continue;
				
				// The left run ends at the first visible header that is unfixed or fixed on the
				// right; later left-fixed headers are not collected.
				if (!h.FixedResolved || h.FixOnRightResolved)
					break;

				leftFixedHeaders.Add(h);
			}

			// Skip ahead to the first right fixed header.
			// 
			for (; fb < headers.Count; fb++)
			{
				if (headers[fb].FixedResolved && headers[fb].FixOnRightResolved)
					break;
			}

			// Taking everything after the first right-fixed header depends on
			// EnsureFixedHeadersBeforeNonFixed having moved right-fixed headers to the end.
			List<HeaderBase> rightFixedHeaders = new List<HeaderBase>( headers.Count );
			for (; fb < headers.Count; fb++)
			{
				HeaderBase h = headers[fb];
				if (!h.Hidden)
					rightFixedHeaders.Add(h);
			}

            this.leftFixedHeadersCached = leftFixedHeaders.ToArray( );
            this.rightFixedHeadersCached = rightFixedHeaders.ToArray( );
        }

        #endregion // VerifyFixedHeadersVersion

        #region OnHeadersDropped

        /// <summary>
        /// After a drag-and-drop of cloned headers, copies each clone's fixed state onto the real
        /// ordered header it corresponds to, then regroups and renumbers the ordered headers. Does
        /// nothing when the band does not use fixed headers.
        /// </summary>
        internal void OnHeadersDropped( HeaderBase[] cloneHeaders )
        {
            if ( ! this.UseFixedHeaders )
                return;

			HeadersCollection headers = this.OrderedHeaders;
			
			List<HeaderBase> newLeftFixedHeaders = new List<HeaderBase>( );
			List<HeaderBase> leftFixedColumns = new List<HeaderBase>( );
			List<HeaderBase> rightFixedColumns = new List<HeaderBase>( );
            
            // Figure out which headers the dropped column/group headers have been cloned from.
            // 
			for ( int i = 0; i < headers.Count; i++ )
            {
                bool foundReplacementHeader = false;
                bool cloneFixed = false;
                bool cloneFixOnRightResolved = false;
    
				UltraGridColumn activeColumn = headers[i].Column;
				UltraGridGroup activeGroup = headers[i].Group;
    
                // A clone matches an ordered header when its column or group is the same object,
                // its header is that header, or it was cloned from that column or group; the first
                // matching clone wins.
                for ( int j = 0; j < cloneHeaders.Length; j++ )
                {
                    UltraGridColumn testColumn = cloneHeaders[j].Column;

                    if ( null != testColumn &&
                        ( testColumn == activeColumn || 
                        testColumn.Header == headers[i] ||
                        testColumn.ClonedFromColumn == activeColumn ) )
                    {
                        foundReplacementHeader = true;
                        cloneFixed = cloneHeaders[j].Fixed;
                        cloneFixOnRightResolved = cloneHeaders[j].FixOnRightResolved;
                        break;
                    }

                    UltraGridGroup testGroup = cloneHeaders[j].Group;
                    
                    if ( null != testGroup &&
                        ( testGroup == activeGroup || testGroup.Header == headers[i] ||
                        testGroup.GetClonedFromGroup( ) == activeGroup ) )
                    {
                        foundReplacementHeader = true;
                        cloneFixed = cloneHeaders[j].Fixed;
                        cloneFixOnRightResolved = cloneHeaders[j].FixOnRightResolved;
                        break;
                    }
                }
    
                if ( foundReplacementHeader )
                {
                    // A fixed clone queues the real header for its side only when the header is
                    // not already fixed on that side. An unfixed clone queues a currently fixed
                    // header to be unfixed; despite its name, newLeftFixedHeaders also collects
                    // right-fixed headers.
                    if ( cloneFixed )
                    {
                        bool alreadyFixed = headers[i].Fixed;
                        if ( cloneFixOnRightResolved )
                        {
                            if ( !alreadyFixed || ! headers[i].FixOnRightResolved )
                                rightFixedColumns.Add( headers[i] );
                        }
                        else
                        {
                            if ( !alreadyFixed || headers[i].FixOnRightResolved )
                                leftFixedColumns.Add( headers[i] );
                        }
                    }
                    else
                    {
                        if ( headers[i].Fixed ) 
                            newLeftFixedHeaders.Add( headers[i] );
                    }
                }
            }
    
            // Changes are applied only after the matching scan is complete. FixOnRight is set
            // explicitly on both sides, so a header moved from one side to the other ends up on
            // the clone's side.
            for ( int i = 0; i < leftFixedColumns.Count; i++ ) 
            {
                leftFixedColumns[i].Fixed = true;
                leftFixedColumns[i].FixOnRight = DefaultableBoolean.False;
            }

            for ( int i = 0; i < newLeftFixedHeaders.Count; i++ ) 
                newLeftFixedHeaders[i].Fixed = false;

            for ( int i = 0; i < rightFixedColumns.Count; i++ ) 
            {
                rightFixedColumns[i].Fixed = true;
                rightFixedColumns[i].FixOnRight = DefaultableBoolean.True;
            }

			// Regrouping and renumbering both work on the same headers collection that was read at
			// the start.
			EnsureFixedHeadersBeforeNonFixed( headers );
			SetVisiblePositionsToActual( headers );
        }

        #endregion // OnHeadersDropped

        #region EnsureFixedHeadersBeforeNonFixed

        /// <summary>
        /// Regroups only when fixed headers are in use and the ordered headers exist.
        /// </summary>
        internal void EnsureFixedHeadersBeforeNonFixed( )
        {
            if ( ! this.UseFixedHeaders )
                return;

            HeadersCollection orderedHeaders = this.OrderedHeaders;
            if ( null != orderedHeaders )
				UltraGridBand.EnsureFixedHeadersBeforeNonFixed( orderedHeaders );
        }

        #endregion // EnsureFixedHeadersBeforeNonFixed

        #region EnsureFixedHeadersBeforeNonFixed

        /// <summary>
        /// Reorders headers in place as left fixed, unfixed, right fixed, then chaptered columns,
        /// keeping the relative order within each group. A first pass only looks for a violation,
        /// so an already ordered list is left untouched. Example: [U1, L1, R1, U2] becomes [L1, U1,
        /// U2, R1].
        /// </summary>
        internal static void EnsureFixedHeadersBeforeNonFixed( HeadersCollection headers )
        {
            if ( null == headers )
                return;

            bool needToVerifyOrder = false;
            bool foundLeftFixed = false;
            bool foundLeftNonFixed = false;
            bool foundRightFixed = false;

            for ( int i = 0; i < headers.Count; i++ )
            {
                HeaderBase ch = headers[i];
                // The right-fixed test must come first because right-fixed headers also have
                // FixedResolved true.
                if ( ch.FixedResolved && ch.FixOnRightResolved )
                    foundRightFixed = true;
                else if ( ch.FixedResolved )
                {
                    if ( foundLeftNonFixed || foundRightFixed )
                    {
                        needToVerifyOrder = true;
                        break;
                    }
                }
                else
                {
                    if ( foundRightFixed )
                    {
                        // All column headers that are chaptered are to be unfixed. So don't cause
                        // the reordering of the headers because of a chaptered column header.
                        // 
                        if ( ch.Column != null && ch.Column.IsChaptered )
                            continue;

                        needToVerifyOrder = true;
                        break;
                    }
                    else
                        foundLeftNonFixed = true;
                }
            }

            if ( needToVerifyOrder )
            {
				List<HeaderBase> tmpLeftFixedColumns = new List<HeaderBase>( headers.Count );
				List<HeaderBase> tmpLeftNonFixedColumns = new List<HeaderBase>( headers.Count );
				List<HeaderBase> tmpRightFixedColumns = new List<HeaderBase>(headers.Count);
				List<HeaderBase> tmpChapteredColumns = new List<HeaderBase>( headers.Count );

                for ( int i = 0; i < headers.Count; i++ )
                {
                    HeaderBase ch = headers[i];
                    // Chaptered columns are sorted out before their fixed state is checked, so
                    // they always go last whatever their fixed flags.
                    if ( null != ch.Column && ch.Column.IsChaptered )
                        tmpChapteredColumns.Add( ch );
                    else if ( ch.FixedResolved )
                    {
                        if ( ch.FixOnRightResolved )
                            tmpRightFixedColumns.Add( ch );
                        else
                            tmpLeftFixedColumns.Add( ch );
                    }
                    else
                        tmpLeftNonFixedColumns.Add( ch );
                }

                // The four lists together hold every header exactly once, so writing back by index
                // fills the collection without gaps or duplicates.
                int k = 0;

                for ( int i = 0; i < tmpLeftFixedColumns.Count; i++ )
                    headers[k++] = tmpLeftFixedColumns[i];

                for ( int i = 0; i < tmpLeftNonFixedColumns.Count; i++ )
                    headers[k++] = tmpLeftNonFixedColumns[i];

                for ( int i = 0; i < tmpRightFixedColumns.Count; i++ )
                    headers[k++] = tmpRightFixedColumns[i];

                for ( int i = 0; i < tmpChapteredColumns.Count; i++ )
                    headers[ k++ ] = tmpChapteredColumns[ i ];
            }
        }

        #endregion // EnsureFixedHeadersBeforeNonFixed

        #region SetVisiblePositionsToActual

        internal void SetVisiblePositionsToActual( )
        {
            SetVisiblePositionsToActual( this.OrderedHeaders );
        }

        /// <summary>
        /// Sets each header's visible position to its index, so positions run 0 to Count-1 in list
        /// order.
        /// </summary>
        internal static void SetVisiblePositionsToActual( HeadersCollection headers )
        {
            if ( null != headers )
            {
                for ( int i = 0; i < headers.Count; i++ )
                    headers[i].InternalSetVisiblePosValue( i );
            }
        }

        #endregion // SetVisiblePositionsToActual

        #region FixedHeadersVerifyVersion

        internal int FixedHeadersVerifyVersion
        {
            get
            {
                return this.fixedHeadersVerifyVersion;
            }
        }

        #endregion // FixedHeadersVerifyVersion

        #region UseFixedHeaders

        /// <summary>
        /// False when there is no layout or the layout does not use fixed headers, as well as in
        /// card view.
        /// </summary>
        internal bool UseFixedHeaders
        {
            get
            {
				// Fixed headers are not used in card-view.
				// 
                return this.layout != null && this.layout.UseFixedHeaders && !this.CardView;
            }
        }

        #endregion // UseFixedHeaders

        #region AreFixedHeadersAllowed

        /// <summary>
        /// Fixed headers take effect only for a usable scroll region, outside row-layout mode and
        /// in a display layout. GetFixedHeaders returns null whenever this check fails.
        /// </summary>
        internal bool AreFixedHeadersAllowed( ColScrollRegion csr )
        {
			return this.UseFixedHeadersResolved(csr) &&
				!this.UseRowLayoutResolved &&
				layout.IsDisplayLayout;
        }

        #endregion // AreFixedHeadersAllowed

        #region AddSwapDropdownFixUnfixItem

        // Adds items to the column swap drop down value list to fix or unfix the header.
        // 
        internal void AddSwapDropdownFixUnfixItem( ValueList swapDropDown, HeaderBase header )
        {
            // With no layout or no active scroll region, nothing is added.
            ColScrollRegion csr = null != this.Layout ? this.Layout.ActiveColScrollRegion : null;

            // Items are added only when the header's resolved indicator places fix actions in the
            // swap drop-down. Fix or Unfix is chosen by IsHeaderFixed, which also treats a column
            // inside a fixed group as fixed. A null or empty caption adds no item.
            if ( null != swapDropDown && null != csr && this.AreFixedHeadersAllowed( csr ) 
                && FixedHeaderIndicator.InSwapDropDown == header.FixedHeaderIndicatorResolved )
            {
                string itemCaption = null;

                // If the header is not fixed, then add the fix item.
                // 
                if ( ! this.IsHeaderFixed( csr, header ) )
                {
                    itemCaption = Shared.SR.GetString( "FixedHeaders_FixHeaderSwapItem" );
                    if ( null != itemCaption && itemCaption.Length > 0 )
                        swapDropDown.ValueListItems.Add( SWAP_DROPDOWN_ITEM_FIX_HEADER, itemCaption );
                }
                else
                {
                    // Otherwise add the unfix item.
                    // 
                    itemCaption = Shared.SR.GetString( "FixedHeaders_UnfixHeaderSwapItem" );
                    if ( null != itemCaption && itemCaption.Length > 0 )
                        swapDropDown.ValueListItems.Add( SWAP_DROPDOWN_ITEM_UNFIX_HEADER, itemCaption );
                }

                // Also add the "Unfix all headers" item.
                // 
                if ( this.HasFixedHeaders( csr ) )
                {
                    // Unfix All is offered whenever any header on either side is fixed, alongside
                    // the Fix or Unfix item.
                    itemCaption = Shared.SR.GetString( "FixedHeaders_UnfixAllHeadersSwapItem" );
                    if ( null != itemCaption && itemCaption.Length > 0 )
                        swapDropDown.ValueListItems.Add( SWAP_DROPDOWN_ITEM_UNFIX_ALL_HEADERS, itemCaption );
                }
            }
        }

        #endregion // AddSwapDropdownFixUnfixItem

        #region HasFixedHeaders

        /// <summary>
        /// True when either cached array is non-empty; a null array from a disallowed region counts
        /// as no fixed headers.
        /// </summary>
        internal bool HasFixedHeaders( ColScrollRegion csr )
        {
            return this.HasFixedHeaders( csr, false ) || this.HasFixedHeaders( csr, true );
        }

        private bool HasFixedHeaders( ColScrollRegion csr, bool checkRightFixedHeaders )
        {
            HeaderBase[] fixedHeaders = this.GetFixedHeaders( csr, checkRightFixedHeaders );
            return null != fixedHeaders ? fixedHeaders.Length > 0 : false;
        }

        #endregion // HasFixedHeaders

        #region UseFixedHeadersResolved

        // When fixed headers are used while the scroll region has exclusive items, then
        // interactive UI for column/group header operations such as moving, swapping,
        // resizing and fixing is disabled.
        // 
        internal bool UseFixedHeadersResolved( ColScrollRegion csr )
        {
            // A null scroll region also turns fixed headers off.
            return this.UseFixedHeaders && null != csr && ! csr.HasExclusiveItems;
        }

        #endregion // UseFixedHeadersResolved

        #region GetFixedHeaders_ExtentDelta

        /// <summary>
        /// Returns zero when fixed headers are not in effect or the layout is not a display layout.
        /// Otherwise returns the scroll amount capped at the row cell area extent minus the fixed
        /// headers' extent. Root bands, and view styles without multiple row tiers, use the region
        /// position directly. Example: position 300, row cell area 500 and fixed extent 250 give
        /// min(300, 250) = 250.
        /// </summary>
        internal int GetFixedHeaders_ExtentDelta( ColScrollRegion csr )
        {
            if ( !this.UseFixedHeadersResolved( csr ) || !this.layout.IsDisplayLayout )
                return 0;

            if ( this.Layout.ViewStyleImpl.HasMultiRowTiers )
            {
                if ( null == this.ParentBand )
                    return Math.Min( csr.Position, this.GetExtent( BandOrigin.RowCellArea ) - this.GetFixedHeadersExtent( csr ) );
                else
                {
                    int scrollDelta = csr.Position;
                    int parentOrigin, parentExtent;
                    // For a child band in multi-row tiers, the scroll amount is first reduced by
                    // what parent bands clip; the parent origin and extent outputs are not used.
                    UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( this.ParentBand, csr, ref scrollDelta, out parentOrigin, out parentExtent );
                    return Math.Min( scrollDelta, this.GetExtent( BandOrigin.RowCellArea ) - this.GetFixedHeadersExtent( csr ) );
                }
            }
            else
            {
                return Math.Min( csr.Position, this.GetExtent( BandOrigin.RowCellArea ) - this.GetFixedHeadersExtent( csr ) );
            }
        }

        #endregion // GetFixedHeaders_ExtentDelta

        #region GetFixedHeaders_BandHeader_SummaryFooter_RightDelta

        /// <summary>
        /// When fixed headers are in use but none are fixed, returns the capped extent delta minus
        /// the scroll offset if that is negative, otherwise zero. Example: scroll 300 capped at 250
        /// gives -50.
        /// </summary>
        internal int GetFixedHeaders_BandHeader_SummaryFooter_RightDelta( ColScrollRegion csr )
        {
            if ( null != csr && this.UseFixedHeadersResolved( csr ) && !this.HasFixedHeaders( csr ) && this.layout.IsDisplayLayout )
            {
                int scrollOffset = csr.Position;

                if ( null != this.ParentBand && this.Layout.ViewStyleImpl.HasMultiRowTiers )
                {
                    int indent;
                    // Both out values go to the same throwaway variable; only the adjusted scroll
                    // offset is used.
                    UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( this.ParentBand, csr, ref scrollOffset, out indent, out indent );
                }

                int right = this.GetFixedHeaders_ExtentDelta( csr ) - scrollOffset;
                if ( right < 0 )
                    return right;
            }

            return 0;
        }

        #endregion // GetFixedHeaders_BandHeader_SummaryFooter_RightDelta

        #region GetFixedHeaders_OriginDelta

        /// <summary>
        /// Returns the shift added back to left fixed headers: the region position, or for a child
        /// band in multi-row tiers, the scroll left after parent bands' clipping. Zero when fixed
        /// headers are not in effect or the layout is not a display layout.
        /// </summary>
        internal int GetFixedHeaders_OriginDelta( ColScrollRegion csr )
        {
            if ( !this.UseFixedHeadersResolved( csr ) || !this.layout.IsDisplayLayout )
                return 0;

            if ( this.Layout.ViewStyleImpl.HasMultiRowTiers )
            {
                if ( null == this.ParentBand )
                {
                    return csr.Position;
                }
                else
                {
                    int scrollDelta = csr.Position;
                    int origin, extent;
                    UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( this.ParentBand, csr, ref scrollDelta, out origin, out extent );
                    return scrollDelta;
                }
            }
            else
            {
                return csr.Position;
            }
        }

        #endregion // GetFixedHeaders_OriginDelta

        #region GetRightFixedHeaders_OriginDelta

        /// <summary>
        /// For root bands, and view styles without multiple row tiers, this is the remaining scroll
        /// distance Range - Position: range 400 at position 150 gives 250. Child bands in multi-row
        /// tiers return the parent-adjusted scroll delta, the same value
        /// GetFixedHeaders_OriginDelta returns.
        /// </summary>
        internal int GetRightFixedHeaders_OriginDelta( ColScrollRegion csr )
        {
            if ( !this.UseFixedHeadersResolved( csr ) || !this.layout.IsDisplayLayout )
            {
                return 0;
            }

            if ( this.Layout.ViewStyleImpl.HasMultiRowTiers )
            {
                if ( null == this.ParentBand )
                {
                    return csr.Range - csr.Position;
                }
                else
                {
                    int scrollDelta = csr.Position;
                    int origin, extent;
                    UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( this.ParentBand, csr, ref scrollDelta, out origin, out extent );
                    return scrollDelta;
                }
            }
            else
            {
                return csr.Range - csr.Position;
            }
        }

        #endregion // GetRightFixedHeaders_OriginDelta

        #region GetBandOriginExtent_HorizontalViewStyle

        /// <summary>
        /// Recurses to the root band first, so each ancestor reduces scrollDelta by the pixels it
        /// clips off its left edge before this band does. A band's extent is its header extent
        /// minus the remaining scroll, but never less than its pre-row area, row selector and fixed
        /// header widths. Example: header extent 400, scroll 300, minimum 150 gives extent 150 and
        /// leaves 300 - (400 - 150) = 50 for the child.
        /// </summary>
        internal static void GetBandOriginExtent_HorizontalViewStyle( UltraGridBand band, ColScrollRegion csr,
            ref int scrollDelta, out int origin, out int extent )
        {
            origin = 0;
            extent = 0;

            if ( null != band.ParentBand ) 
            {
                int parentOrigin, parentExtent;
                // The recursion is run only for its effect on scrollDelta; the parent origin and
                // extent are not used.
                UltraGridBand.GetBandOriginExtent_HorizontalViewStyle( band.ParentBand, csr, ref scrollDelta, out parentOrigin, out parentExtent );
            }

            int bandOriginAdjustment = band.PreRowAreaExtent + band.RowSelectorExtent + band.GetFixedHeadersExtent( csr );
            int headersExtent = csr.GetBandExtent( band );

            origin = csr.GetBandOrigin( band );
            extent = Math.Max( bandOriginAdjustment, headersExtent - scrollDelta );
            // The origin moves left by the scroll already consumed by ancestor bands, which is
            // Position minus the scroll still remaining.
            origin = origin - ( csr.Position - scrollDelta );

            // Decrement the scroll delta by the number of pixels we're clipping off the left edge of the band
            //
            scrollDelta = scrollDelta - ( headersExtent - extent );
        }

        #endregion // GetBandOriginExtent_HorizontalViewStyle

        #region GetFixedHeaders

        /// <summary>
        /// Returns null when fixed headers are not allowed for the region. Otherwise brings the
        /// cache up to date and returns the cached array itself.
        /// </summary>
        internal HeaderBase[] GetFixedHeaders( ColScrollRegion csr, bool getRightFixedHeaders )
        {
            if ( ! this.AreFixedHeadersAllowed( csr ) )
                return null;

            this.VerifyFixedHeadersVersion( );
            return getRightFixedHeaders ? this.rightFixedHeadersCached : this.leftFixedHeadersCached;
        }

        #endregion // GetFixedHeaders

        #region GetFirstNonFixedHeader

        /// <summary>
        /// Scans OrderedHeaders rather than the cache for the first visible header that is not
        /// fixed. Returns null when fixed headers are not in effect or every visible header is
        /// fixed. Unlike GetFixedHeaders, it does not check row-layout mode or the layout kind.
        /// </summary>
        internal HeaderBase GetFirstNonFixedHeader( ColScrollRegion csr )
        {
            if ( ! this.UseFixedHeadersResolved( csr ) )
                return null;

            this.VerifyFixedHeadersVersion( );

            HeadersCollection headers = this.OrderedHeaders;
            for ( int i = 0; i < headers.Count; i++ ) 
            {
                HeaderBase h = headers[i];
                if ( ! h.Hidden && ! h.FixedResolved )
                    return h;
            }

            return null;
        }

        #endregion // GetFirstNonFixedHeader

        #region GetFirstRightFixedHeader

        /// <summary>
        /// The first entry of the right array, or null when there are no right fixed headers or
        /// they are not allowed.
        /// </summary>
        internal HeaderBase GetFirstRightFixedHeader( ColScrollRegion csr )
        {
            HeaderBase[] headers = this.GetFixedHeaders( csr, true );
            return null != headers && headers.Length > 0 ? headers[0] : null;
        }

        #endregion // GetFirstRightFixedHeader

        #region GetLastLeftFixedHeader

        /// <summary>
        /// The last entry of the left array, or null when it is null or empty.
        /// </summary>
        internal HeaderBase GetLastLeftFixedHeader( ColScrollRegion csr )
        {
            HeaderBase[] headers = this.GetFixedHeaders( csr, false );
            return null != headers && headers.Length > 0 ? headers[headers.Length - 1] : null;
        }

        #endregion // GetLastLeftFixedHeader

        #region GetFixedHeadersExtent

        internal int GetFixedHeadersExtent( ColScrollRegion csr )
        {
            return this.GetFixedHeadersExtent( csr, false ) + this.GetFixedHeadersExtent( csr, true );
        }

        /// <summary>
        /// Sums each fixed header's extent minus its row selector extent; zero when fixed headers
        /// are not allowed. Example: headers 120 and 80 wide, the first including a 20 pixel row
        /// selector, give 100 + 80 = 180.
        /// </summary>
        internal int GetFixedHeadersExtent( ColScrollRegion csr, bool getRightExtent )
        {
            HeaderBase[] headers = this.GetFixedHeaders( csr, getRightExtent );
			if ( null == headers )
				return 0;
			
			int extent = 0;
			for ( int i = 0; i < headers.Length; i++ ) 
			{
				HeaderBase header = headers[i];
				extent += header.Extent - header.RowSelectorExtent;
			}
			
			return extent;
        }

        #endregion // GetFixedHeadersExtent

        #region IsHeaderFixed

        /// <summary>
        /// A header is fixed if it appears in either cached array, or if it is a column header
        /// whose resolved group is a fixed group.
        /// </summary>
        internal bool IsHeaderFixed( ColScrollRegion csr, HeaderBase testHeader )
        {
            return this.IsHeaderFixed( csr, testHeader, false ) || this.IsHeaderFixed( csr, testHeader, true );
        }

        private bool IsHeaderFixed( ColScrollRegion csr, HeaderBase testHeader, bool checkRightColumns )
        {
            HeaderBase[] fixedHeaders = this.GetFixedHeaders( csr, checkRightColumns );

            if ( null != fixedHeaders )
            {
                for ( int i = 0; i < fixedHeaders.Length; i++ ) 
                {
                    HeaderBase header = fixedHeaders[i];
                    if ( header == testHeader )
                        return true;
            
                    // A column inside a fixed group counts as fixed through its group header, even
                    // though the column header itself is not in the array.
                    if ( header is GroupHeader && testHeader is ColumnHeader &&
                        header.Group == testHeader.Column.GroupResolved )
                        return true;
                }
            }

            return false;
        }

        #endregion // IsHeaderFixed

        #region GetLeftFixedHeadersAreaRight

        /// <summary>
        /// Gives the right edge of the left fixed area: row cell area origin plus the left fixed
        /// width, minus the scroll position, plus the origin delta. For a root band the last two
        /// terms cancel, so the edge stays in place while the region scrolls.
        /// </summary>
        internal int GetLeftFixedHeadersAreaRight( ColScrollRegion csr )
        {
            return 
                 this.GetOrigin( BandOrigin.RowCellArea ) 
                 + this.GetFixedHeadersExtent( csr, false )
                 - csr.Position + this.GetFixedHeaders_OriginDelta( csr );
        }

        #endregion // GetLeftFixedHeadersAreaRight

        #region GetRightFixedHeadersAreaLeft

        internal int GetRightFixedHeadersAreaLeft( ColScrollRegion csr )
        {
            HeaderBase[] headers = this.GetFixedHeaders( csr, true );

            // There are no right fixed headers, so return a value beyond
            // any header's right edge.
            // 
            if ( null == headers || headers.Length == 0 )
                return 0x7FFF8000;

            // Otherwise the left edge of the area is the on-screen origin of the first right fixed
            // header.
            HeaderBase header = headers[0];
            return header.GetOnScreenOrigin( csr, true );
        }

        #endregion // GetRightFixedHeadersAreaLeft

        #region IsHeaderScrolledUnderFixedHeaders

        /// <summary>
        /// Fixed headers always return false. A non-fixed header is under the fixed areas when its
        /// left edge is before the left area's right edge, or its right edge passes the right
        /// area's left edge. With no right fixed headers the large return value keeps the right
        /// test false.
        /// </summary>
        internal bool IsHeaderScrolledUnderFixedHeaders( ColScrollRegion csr, HeaderBase header, bool considerLeftFixedHeaders = true, bool considerRightFixedHeaders = true )
        {
            if ( this.IsHeaderFixed( csr, header ) )
                return false;
            
            int headerOrigin = 0, headerExtent = 0;
            header.GetDimensions( PositionDimensions.InsideRowSelectors, DimOriginBase.Relative, ref headerOrigin, ref headerExtent, csr );

            if ( considerLeftFixedHeaders )
            {
                int leftFixedHeadersAreaRight = GetLeftFixedHeadersAreaRight( csr );
                if ( headerOrigin < leftFixedHeadersAreaRight )
                    return true;
            }

            if ( considerRightFixedHeaders )
            {
                // The right area's edge is taken from the header's own band rather than from this
                // band.
                int rightFixedHeadersAreaLeft = header.Band.GetRightFixedHeadersAreaLeft( csr );
                if ( headerOrigin + headerExtent > rightFixedHeadersAreaLeft )
                    return true;
            }

            return false;
        }

        internal bool IsHeaderScrolledUnderFixedHeadersLeft( ColScrollRegion csr, HeaderBase header )
        {
            return this.IsHeaderScrolledUnderFixedHeaders( csr, header, true, false );
        }

        internal bool IsHeaderScrolledUnderFixedHeadersRight( ColScrollRegion csr, HeaderBase header )
        {
            return this.IsHeaderScrolledUnderFixedHeaders( csr, header, false, true );
        }

        #endregion // IsHeaderScrolledUnderFixedHeaders

        #region AreNonFixedHeadersScrolledUnderneathFixedHeaders

        /// <summary>
        /// Checks without looking at individual headers. For the left side, any non-zero extent
        /// delta means content has scrolled under it. For the right side, the band must be wider
        /// than the region's safe extent. If the left check finds nothing and the right side is
        /// considered, the right result is returned.
        /// </summary>
        internal bool AreNonFixedHeadersScrolledUnderneathFixedHeaders( ColScrollRegion csr, bool considerLeftFixedHeaders = true, bool considerRightFixedHeaders = true )
        {
            if ( this.UseFixedHeadersResolved( csr ) )
            {
                // If there are fixed columns of group header, then there could be columns 
                // that are being scrolled under the fixed columns.
                // 
                if ( considerLeftFixedHeaders )
                {
					int fixedRowColumnDelta = this.GetFixedHeaders_ExtentDelta( csr );
					if ( fixedRowColumnDelta != 0 )
						return true;
                }

                if ( considerRightFixedHeaders )
                {
                    // If the columns extent is not more than the scroll region's extent then
                    // none of the headers would actually be under right fixed headers. If
                    // the position is less than the range then some of them might be under
                    // the right fixed headers.
                    // 
                    if ( this.GetExtent( BandOrigin.RowCellArea ) <= csr.SafeExtent )
                        return false;

                    // A position below the range means some content is still to the right, so part
                    // of it lies under the right fixed area.
                    return csr.Position < csr.Range;
                }
            }

            return false;
        }

        internal bool AreNonFixedHeadersScrolledUnderneathFixedHeadersLeft( ColScrollRegion csr )
        {
            return this.AreNonFixedHeadersScrolledUnderneathFixedHeaders( csr, true, false );
        }

        internal bool AreNonFixedHeadersScrolledUnderneathFixedHeadersRight( ColScrollRegion csr )
        {
            return this.AreNonFixedHeadersScrolledUnderneathFixedHeaders( csr, false, true );
        }

        #endregion // AreNonFixedHeadersScrolledUnderneathFixedHeaders

        #region FixedCellSeparatorColorResolved

        // Resolved color of the separator drawn next to fixed cells.
        // 
        internal Color FixedCellSeparatorColorResolved
        {
            get
            {
                object value;

                // The resolved color is cached through StyleUtils. On a cache miss it comes from
                // the override when explicitly set, else from the layout default, and Gray is
                // passed for the remaining arguments.
                if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.FixedCellSeparatorColor, out value ) )
                {
                    Color color = Color.Gray;

                    if ( this.HasOverride && this.overrideObj.ShouldSerializeFixedCellSeparatorColor( ) )
                        color = this.overrideObj.FixedCellSeparatorColor;
                    else
                        color = this.layout.FixedCellSeparatorColorDefault;

                    value = StyleUtils.CachePropertyValue( this, 
						StyleUtils.CustomProperty.FixedCellSeparatorColor, color, Color.Gray, Color.Gray );
                }

                return (Color)value;
            }
        }

        #endregion // FixedCellSeparatorColorResolved

        #region TotalHeaderHeight

        /// <summary>
        /// Returns the total height of all headers (e.g. column and group header rows).
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public int TotalHeaderHeight
        {
            get 
            {
                // Computed by GetTotalHeaderHeight on every read; nothing is cached here.
                return this.GetTotalHeaderHeight();
            }
        }
        #endregion // TotalHeaderHeight

		#region UseRowLayout

		/// <summary>
		/// Returns or sets a value that determines whether a row layout is used for this band.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("This property is obsolete. Use RowLayoutStyle, instead")]
		[LocalizedDescription("LDR_UltraGridBand_P_UseRowLayout")]
		public bool UseRowLayout
		{
			get
			{
				return this.RowLayoutStyle != RowLayoutStyle.None;
			}
			set
			{
				// Setting true keeps any existing non-None style and only changes None to
				// ColumnLayout; setting false sets None. The change notification fires only when
				// the value actually changes.
				if (this.UseRowLayout != value)
				{
					if ( value )
					{
						if ( this.RowLayoutStyle == RowLayoutStyle.None )
							this.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
					}
					else
						this.RowLayoutStyle = RowLayoutStyle.None;

					this.NotifyPropChange( PropertyIds.UseRowLayout );
				}
			}
		}
		#endregion // UseRowLayout

		#region RowLayouts
		/// <summary>
		/// Returns The collection of RowLayoutsCollection objects associated with this band
		/// </summary>
		/// <remarks>
		/// <p class="body">Once you have created and populated a RowLayoutsCollection object then it may be assigned to the band by the following methods:
		/// <ul>
		/// <li>Set a value of RowLayouts.ActiveLayout at design time to the name of a saved RowLayout.</li>
		/// <li>Use the AddNew method of the RowLayouts collection to create a new layout which includes the assignment. I.e. myBand.RowLayouts.AddNew( "myLayout" ) would create a new layout called "myLayout" and assign it to the grid as the RowLayouts.ActiveLayout.</li>
		/// <li>Set the value of RowLayouts.ActiveLayout to the name of some existing RowLayout.</li>
		/// </ul>
		/// </p>		
		/// </remarks>
		[LocalizedDescription("LDR_UltraGridBand_P_RowLayouts")]
		[ComponentModAlias.DesignerSerializationVisibility(ComponentModAlias.DesignerSerializationVisibility.Content)]
		public RowLayoutsCollection RowLayouts
		{
			get
			{
				// The collection is created on first read and hooked to
				// SubObjectPropChangeHandler, so property changes inside it reach the band.
				if ( this.rowLayouts == null )
				{
					this.rowLayouts = new RowLayoutsCollection( this );
					this.rowLayouts.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.rowLayouts;
			}			
		}
		#endregion // RowLayouts
    }
    #endregion UltraGridBand Class
}
