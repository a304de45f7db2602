using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid {
    /// <summary>
    /// Represents a column in an <see cref="UltraGrid"/> object.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use the <see cref="Column"/> property of the <see cref="UltraGridCell"/> object to retrieve the corresponding <b>UltraGridColumn</b> in a cell object.</para>
    /// </remarks>
    /// <seealso cref="UltraGridColumns"/>
    /// 
    public partial class UltraGridColumn : KeyedSubObjectBase, ISerializable, IValueListsCollectionProvider, ILayoutChildItem, IGridBagConstraint, IEditType, IFormulaProviderEx, IProvideRowLayoutColumnInfo
    {
        /// <summary>
        /// Clamps the requested width, then applies it in one of two ways. When fireEvents is set
        /// and the grid exists, the change goes through a cancelable BeforeColPosChanged and then
        /// AfterColPosChanged. Otherwise it is applied silently. If the clamped width equals the
        /// current Width, the method returns without events, notification or change to HasWidthSet.
        /// </summary>
        internal void SetWidth(int newWidth, bool byMouse, bool fireEvents,
            bool adjustAllColsInGroup, //If true, adjust all columns if part of a group
            bool adjustGroupWidthAlso, //If true, adjust group width also if column is part of a group
            bool syncOtherColumns, //If true, make sure other columns in the linked list are synced up
            bool enforceColumnMinWidthMaxWidth,
            bool autoFit)
        {
            // When enforceColumnMinWidthMaxWidth is false, GetColumnWidthRange supplies the range,
            // and the range can then depend on byMouse and adjustGroupWidthAlso. A maximum of 0
            // means there is no upper limit.
            int minWidthActual = 0;
            int maxWidthActual = 0;
            if (enforceColumnMinWidthMaxWidth)
            {
                minWidthActual = this.MinWidthActual;
                maxWidthActual = this.MaxWidthActual;
            }
            else
                GetColumnWidthRange(byMouse, adjustGroupWidthAlso, ref minWidthActual, ref maxWidthActual);

            // The minimum is applied before the maximum, so a nonzero maximum wins when the two
            // conflict. Example: with min 50, max 40 and a request of 30, the width becomes 50 and
            // then 40.
            newWidth = Math.Max(newWidth, minWidthActual);

            if (maxWidthActual > 0)
                newWidth = Math.Min(newWidth, maxWidthActual);

            // The comparison uses the clamped value. A request of 10 with a minimum of 20, on a
            // column already 20 wide, returns here.
            if (newWidth == this.Width)
                return;

            // This is captured before the width changes, so the delta passed to
            // SynchColsOnWidthChange runs from the old actual width. Example: actual 100 and new
            // 120 gives +20.
            int actualWidth = this.GetActualWidth();

            UltraGridBase grid = this.Band.Layout.Grid;

            if (fireEvents && grid != null)
            {
                ColumnHeader[] colHeaders = new ColumnHeader[1];

                UltraGridColumn clone = null;

                if (colHeaders == null)
                    throw new OutOfMemoryException(Shared.ResourceStrings.GetString("LE_Exception_90"));

                // Handlers see a clone that carries the proposed width. This column stays
                // untouched until the event comes back uncancelled.
                clone = this.Clone();

                if (clone == null)
                    throw new OutOfMemoryException(Shared.ResourceStrings.GetString("LE_Exception_91"));

                if (clone.CloneData == null)
                    throw new OutOfMemoryException(Shared.ResourceStrings.GetString("LE_Exception_92"));

                clone.CloneData.width = newWidth;
                clone.width = newWidth;

                colHeaders[0] = clone.Header;

                BeforeColPosChangedEventArgs bCPEventArgs = new BeforeColPosChangedEventArgs(PosChanged.Sized, colHeaders, PosChangedType.Sized);
                // Use the FireCommonEvent method so firing of events can be iterated and/or 
                // sent to the various integrated controls like filter row.
                //
                grid.FireCommonEvent(CommonEventIds.BeforeColPosChanged, bCPEventArgs);
                bool cancel = bCPEventArgs.Cancel;

                if (cancel)
                    return;

                // The width is read back from the clone after the event, so whatever
                // CloneData.width holds then is applied. That value is not clamped again.
                this.width = clone.CloneData.width;
                this.hasWidthSet = true;

                // On this path, group widths are adjusted only when syncOtherColumns is true. The
                // silent path below adjusts them even when it is false.
                if (syncOtherColumns)
                {
                    if (this.NextLinkedListItem != null || this.PrevLinkedListItem != null)
                    {
                        this.SynchColsOnWidthChange(this.width - actualWidth, true);

                        // Sync is on so set synchronizedWidth to width
                        //
                        if (0 != this.synchronizedWidth)
                            this.synchronizedWidth = this.width;
                    }
                    else
                    {
                        UltraGridGroup group = this.GroupResolved;

                        if (null != group && adjustAllColsInGroup)
                            group.AdjustAllColumnWidths(true, false, false, false, false, this);
                    }
                }

                this.NotifyPropChange(PropertyIds.Width);

                // The same array is reused, so the after-event reports this column's real header
                // rather than the clone's.
                colHeaders[0] = this.Header;
                grid.FireCommonEvent(CommonEventIds.AfterColPosChanged, new AfterColPosChangedEventArgs(PosChanged.Sized, colHeaders, PosChangedType.Sized));
            }
            else
            {
                // On the silent path there are no events and no chance to cancel.
                this.width = newWidth;
                this.hasWidthSet = true;

                // Sync is on so set synchronizedWidth to width
                //
                if (0 != this.synchronizedWidth)
                    this.synchronizedWidth = this.width;

                // Linked-column sync and group adjustment are mutually exclusive here. Sync takes
                // precedence whenever the column has a linked neighbour.
                if (syncOtherColumns &&
                    (this.NextLinkedListItem != null ||
                    this.PrevLinkedListItem != null))
                    this.SynchColsOnWidthChange(this.width - actualWidth, false);
                else
                {
                    UltraGridGroup group = this.GroupResolved;

                    if (null != group && adjustAllColsInGroup)
                        group.AdjustAllColumnWidths(true, false, false, false, false, this);
                }

                // Notification is skipped only for auto-fit changes made while the grid is in
                // design mode.
                if (!autoFit
                    || null == grid || !grid.DesignMode)
                    this.NotifyPropChange(PropertyIds.Width);
            }
        }

        /// <summary>
        /// Every applied SetWidth sets this. A cancelled or no-op call leaves it unchanged.
        /// </summary>
        [Browsable(false)]
        internal bool HasWidthSet
        {
            get { return this.hasWidthSet; }
            set { this.hasWidthSet = value; }
        }

        /// <summary>
        /// A new snapshot is built on every get. Level and VisiblePos are narrowed to short.
        /// </summary>
        internal PositionInfo PositionInfo
        {
            get
            {
                PositionInfo posInfo = new PositionInfo();

                posInfo.Level = (short)this.Level;
                posInfo.Group = this.Group;
                posInfo.VisiblePos = (short)this.InternalGetVisiblePosition();

                return posInfo;
            }
        }

        /// <summary>
        /// Only a clone accepts the position, and a live column returns false. Only VisiblePos is
        /// copied. Group and Level are ignored.
        /// </summary>
        internal bool SetPositionInfo(PositionInfo posInfo)
        {
            if (this.CloneData == null)
                return false;

            this.CloneData.visiblePosition = posInfo.VisiblePos;
            return true;
        }

        /// <summary>
        /// Moves the column into group at the given position and level, or out of its current group
        /// when group is null. Throws if group belongs to another band.
        /// </summary>
        internal void SetGroup(UltraGridGroup group, int visiblePosition, int level)
        {
            if (group != null && group.Band != this.Band)
                throw new Exception(Shared.ResourceStrings.GetString("LE_Exception_93"));

            // if the level value wasn't valid, set it to the highest level
            //
            if (level < 0 || level >= this.Band.LevelCount)
            {
                // Example: with LevelCount 3, a level of 5 or -1 becomes 2. When the group is
                // unchanged, the early return below skips applying the level.
                level = this.Band.LevelCount - 1;
            }

            if (this.Group == group)
                return;

            // When group is null, this.Group cannot be null here, because the check above returned
            // when both were null.
            GroupColumnsCollection columns = group != null ? group.Columns : this.Group.Columns;

            if (group != null)
            {
                // The column is removed from its old collection before being added, so it is never
                // listed in two groups.
                if (this.group != null)
                    this.group.Columns.InternalRemove(this);

                this.group = group;

                columns.InternalAdd(this, visiblePosition, level);
            }
            else
            {
                columns.InternalRemove(this);

                this.level = 0;
                this.group = null;
            }

            // In both branches the level is assigned after the move, including the clamped level
            // on removal.
            this.level = level;

            // A group change can change spans, so the cached colspan state is dirtied.
            this.DirtyHasColSpan();

            this.NotifyPropChange(PropertyIds.Group);
        }

        internal void InitSortIndicator(SortIndicator sortIndicator)
        {
            this.sortIndicator = sortIndicator;
        }

        /// <summary>
        /// When called from EndInit, the group is resolved from the stored groupId, and a groupId
        /// of 0 leaves the group as it is. Otherwise, the cell appearance holder is attached to the
        /// layout's appearances and the header is bound. The row-layout info is bound in both
        /// cases.
        /// </summary>
        internal void InitBand(UltraGridBand band, bool calledFromEndInit)
        {
            this.band = band;

            if (calledFromEndInit)
            {
                if (this.band != null && 0 != groupId)
                {
                    this.@group = this.band.Groups.GetGroupFromInternalID( groupId );
                }
            }
            else
            {
                if (this.band != null && this.cellAppearanceHolder != null)
                    this.cellAppearanceHolder.Collection = this.band.Layout.Appearances;

                if (this.header != null)
                {
                    this.header.InitColumn(this);
                }
            }

            if (this.rowLayoutColumnInfo != null)
                this.rowLayoutColumnInfo.InitColumn(this);

        }

        internal void InternalSetVisiblePosition(int newVisPos)
        {
            bool posChanged;

            this.InternalSetVisiblePosition(newVisPos, out posChanged);
        }

        /// <summary>
        /// Throws for a clone, which holds its position only in CloneData. Group collections are
        /// used only outside GroupLayout. In GroupLayout, positions are kept band-wide.
        /// Notification happens only when the collection reports a change.
        /// </summary>
        internal void InternalSetVisiblePosition(int newVisPos, out bool posChanged)
        {
            if (this.cloneData != null)
                throw new NotSupportedException(Shared.ResourceStrings.GetString("LE_NotSupportedException_95"));

            posChanged = false;

            // In rowlayout mode, even though column belongs to a group, we position it in the
            // band with the rest of the columns.
            //
            if (this.Group != null && this.Band != null && this.Band.RowLayoutStyle != RowLayoutStyle.GroupLayout)
            {
                GroupColumnsCollection groupColumns = this.Group.Columns;

                if (groupColumns == null)
                    throw new OutOfMemoryException();

                groupColumns.SetVisiblePosition(this, (short)newVisPos, ref posChanged);
            }
            else
                this.Band.SetVisiblePosition(this, newVisPos, ref posChanged);

            if (posChanged)
                this.NotifyPropChange(PropertyIds.VisiblePosition);
        }

        /// <summary>
        /// With notify false, only the field changes. With notify true, the level changes only
        /// through the group's collection, so a column without a group keeps its level.
        /// NotifyPropChange fires in every case except an unchanged level.
        /// </summary>
        internal void InternalSetLevel(int level, bool notify)
        {
            if (this.level == level)
                return;

            if (notify == false)
                this.level = level;
            else
            {
                UltraGridGroup group = this.Group;

                if (group != null)
                {
                    GroupColumnsCollection groupColumns = group.Columns;

                    if (groupColumns != null)
                    {
                        // The posChanged value after the call is not read.
                        bool posChanged = true;
                        groupColumns.SetLevel(this, (short)level, ref posChanged);
                        this.level = level;
                    }
                }
            }

            this.NotifyPropChange(PropertyIds.Level);
        }

        internal void InternalSetGroup(UltraGridGroup group)
        {
            this.group = group;
        }

        /// <summary>
        /// Applies a swap using position snapshots taken before any move. Later steps therefore
        /// never read positions that an earlier step has already changed.
        /// </summary>
        internal void InternalSwapPosition(UltraGridColumn swapColumn, PositionInfo thisColInfo, PositionInfo swapColInfo)
        {
            // If we are using RowLayoutStyle.GroupLayout mode, then we don't move the columns to their groups
            // so we can just straight swap the positions of the two columns.
            //
            if (this.Band != null && this.Band.RowLayoutStyle == RowLayoutStyle.GroupLayout)
            {
                this.InternalSetVisiblePosition(swapColInfo.VisiblePos);
                swapColumn.InternalSetVisiblePosition(thisColInfo.VisiblePos);
            }
            else
            if (thisColInfo.Group != swapColInfo.Group)
            {
                // Move the columns between groups while preserving the positions.
				swapColumn.SetGroup(thisColInfo.Group, thisColInfo.VisiblePos, thisColInfo.Level);
				this.SetGroup(swapColInfo.Group, swapColInfo.VisiblePos, swapColInfo.Level);
            }
            else
            {
                // Both groups are equal and one is non-null, so both columns sit in this.Group and
                // its collection can swap them directly.
                if (thisColInfo.Group != null || swapColInfo.Group != null)
                {
                    GroupColumnsCollection groupColumns = this.Group.Columns;

                    if (groupColumns != null)
                        groupColumns.Swap(this, swapColumn);
                }
                else
                {
                    // The calls are wrapped in a try-catch to avoid a StackOverflowException.
                    try
                    {
                        // Each column's moves are attempted on their own. A failure for this
                        // column still lets swapColumn move. Level is set after position.
                        this.InternalSetVisiblePosition(swapColInfo.VisiblePos);
                        this.InternalSetLevel(swapColInfo.Level, true);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        swapColumn.InternalSetVisiblePosition(thisColInfo.VisiblePos);
                        swapColumn.InternalSetLevel(thisColInfo.Level, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// A clone returns its stored position. The group's collection is used only when the band
        /// is not in a row layout. A collection that does not set the value leaves -1.
        /// </summary>
        internal int InternalGetVisiblePosition()
        {
            if (null != this.cloneData)
            {
                // If this column is a clone that was created for firing events, retrieve the
                // visible position from the clone.
                //
                return this.cloneData.visiblePosition;
            }

            if (null != this.group && RowLayoutStyle.None == this.Band.RowLayoutStyle)
            {
                GroupColumnsCollection groupColumns = this.group.Columns;

                if (null == groupColumns)
                    throw new OutOfMemoryException();

                int visiblePosition = -1;
                groupColumns.GetVisiblePosition(this, ref visiblePosition);
                return visiblePosition;
            }

            return this.Band.GetVisiblePosition(this);
        }

        /// <summary>
        /// Allows the user to move column positions programmaticaly.
        /// </summary>
        /// <param name="swapColumn">The column that will be swapped with</param>
        public void Swap(UltraGridColumn swapColumn)
        {
            // Throws NotSupportedException unless the layout's grid is an UltraGrid. A null
            // swapColumn returns with no effect. The sequence is: build clones holding each
            // other's positions, fire a cancelable BeforeColPosChanged, apply the swap, then fire
            // AfterColPosChanged with the live columns.
            UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

            if (grid == null)
                throw new NotSupportedException(Shared.ResourceStrings.GetString("LE_NotSupportedException_96"));

            if (swapColumn != null && grid != null)
            {
                List<UltraGridColumn> cols = new List<UltraGridColumn>(2);

                if (cols == null)
                    return;

                UltraGridColumn thisClone = this.Clone();
                UltraGridColumn swapClone = swapColumn.Clone();

                if (thisClone == null || swapClone == null ||
                    thisClone.CloneData == null || swapClone.CloneData == null)
                    return;

                bool fixedStatusChanged = false;

                ColScrollRegion activeRegion
                    = null != this.Band && null != this.Band.Layout ? this.Band.Layout.ActiveColScrollRegion : null;

                bool thisIsFixed = false, swapIsFixed = false;

                // Visible positions are read before anything changes. They are only used when the
                // two headers exchange fixed state.
                int thisVisiblePos = this.Header.VisiblePosition;
                int swapColVisiblePos = swapColumn.Header.VisiblePosition;

                // If the band is not in H/V or RowLayout mode and
                // uses fixed headers, we need to determine if the
                // headers should be swapped also.
                // For band with groups fixed headers are not supported.
                if (null != activeRegion && this.Band.AreFixedHeadersAllowed(activeRegion)
                    && !this.Band.HasGroups)
                {
                    thisIsFixed = thisClone.Header.FixedResolved;
                    swapIsFixed = swapClone.Header.FixedResolved;

                    // Fixed state is exchanged only when the two headers differ. In that case the
                    // headers trade their fixed flag and visible position directly, and
                    // InternalSwapPosition is never called.
                    if (thisIsFixed != swapIsFixed)
                    {
                        // Invert the fixed states of the headers so the 
                        // BeforeColPos/AfterColPos events have the correct info
                        //
                        thisClone.Header.InternalSetFixed(swapIsFixed);
                        swapClone.Header.InternalSetFixed(thisIsFixed);

                        fixedStatusChanged = true;
                    }
                }

                PositionInfo thisColPosInfo = this.PositionInfo;
                PositionInfo swapColPosInfo = swapColumn.PositionInfo;

                // Each clone takes the other column's position, so handlers see the result of the
                // swap before it happens.
                thisClone.SetPositionInfo(swapColPosInfo);
                swapClone.SetPositionInfo(thisColPosInfo);

                // Initialize the clones' RowLayoutColumnInfo before the event so the 
                // user can cancel that also.
                //
                if (this.Band.UseRowLayoutResolved)
                {
                    // swapClone is initialized from this column's live info rather than from
                    // thisClone, because thisClone was overwritten on the line above.
                    thisClone.RowLayoutColumnInfo.InitializeFrom(swapClone.RowLayoutColumnInfo);
                    swapClone.RowLayoutColumnInfo.InitializeFrom(this.RowLayoutColumnInfo);
                }

                // Inserting at index 0 twice leaves the list ordered swapColumn, this. The same
                // order is used for the after-event.
                cols.Insert(0, thisClone);
                cols.Insert(0, swapClone);

                BeforeColPosChangedEventArgs bCPEventArgs = new BeforeColPosChangedEventArgs(
                    PosChanged.Swapped, DragStrategy.ToColumnHeaderArray(cols.ToArray()), PosChangedType.Swapped);

                // Fire the column change event. This event gets
                // called BEFORE the visible position is swapped. It is cancelable.
                //
                grid.FireBeforeColPosChanged(bCPEventArgs);

                if (bCPEventArgs.Cancel)
                    return;

                if (fixedStatusChanged)
                {
                    this.Header.InternalSetFixed(swapIsFixed);
                    swapColumn.Header.InternalSetFixed(thisIsFixed);

					this.Header.InternalSetVisiblePosValue(swapColVisiblePos);
					swapColumn.Header.InternalSetVisiblePosValue(thisVisiblePos);

					// Bumping the version makes the band re-verify its fixed headers after the
					// exchange.
					this.Band.BumpFixedHeadersVerifyVersion(true);

                    swapColumn.Header.NotifyFixedChanged();
                    this.Header.NotifyFixedChanged();
                }
                else
                {
                    this.InternalSwapPosition(swapColumn, thisColPosInfo, swapColPosInfo);
                }


                // We need to do this after the placement of the position info because
                // otherwise the colspans in RowLayout don't work right.
                // 
                if (this.Band.UseRowLayoutResolved)
                {
                    // Any change a handler made to the clones' RowLayoutColumnInfo carries over to
                    // the live columns.
                    this.RowLayoutColumnInfo.InitializeFrom(thisClone.RowLayoutColumnInfo);
                    swapColumn.RowLayoutColumnInfo.InitializeFrom(swapClone.RowLayoutColumnInfo);
                }


                cols.Clear();

                cols.Insert(0, this);
                cols.Insert(0, swapColumn);

                grid.FireAfterColPosChanged(new AfterColPosChangedEventArgs(PosChanged.Swapped,
                    DragStrategy.ToColumnHeaderArray(cols.ToArray()), PosChangedType.Swapped));

                cols.Clear();
            }
        }

        internal bool AllowSwapping
        {
            get
            {
                AllowColSwapping allowSwapping = this.Band.AllowColSwappingResolved;

                return allowSwapping != AllowColSwapping.NotAllowed;
            }
        }

        /// <summary>
        /// Determines whether a particular column should take part in filtering the row
        /// </summary>
        /// <param name="value"></param>
        /// <exception cref="InvalidEnumArgumentException"></exception>
        /// <seealso cref="AllowRowFilteringResolved"/>
        /// <seealso cref="UltraGridBand.AllowRowFiltering"/>
        /// <seealso cref="UltraGridColumn.AllowRowFiltering"/>
        /// <seealso cref="UltraGridLayout.AllowRowFilteringDefault"/>
        /// <seealso cref="UltraGrid.ActiveRowFilterCondition"/>
        /// <seealso cref="UltraGrid.RowFilterChanged"/>
        /// <seealso cref= "UltraGrid.BeforeRowFilterChanged"/>
        /// <seealso cref="FilterRow"/>
        /// <seealso cref="RowFilters"/>
        /// 
        [Shared.LocalizedDescription("LDR_Column_AllowRowFiltering")]
        public DefaultableBoolean AllowRowFiltering
        {
            get { return this.allowRowFiltering; }
            // Listeners are notified before the field is assigned, so they still read the old
            // value. AllowRowSummaries below assigns first.
            set 
            {
                if (this.allowRowFiltering != value)
                {
					if( !Enum.IsDefined( typeof(DefaultableBoolean), value ) )
						throw new InvalidEnumArgumentException( Shared.ResourceStrings.GetString("LE_ArgumentException_104"), (int)value, typeof(DefaultableBoolean));

                    // Notify the property has changed
                    //
                    this.NotifyPropChange( PropertyIds.AllowRowFiltering, null );

                    // Set the column's value
                    //
                    this.allowRowFiltering = value; 
                }
            }
        
        }

        /// <summary>
        /// Determines if the serializer should serialize this property
        /// </summary>
        /// <returns>indicates if this property should be serialized</returns>
        protected bool ShouldSerializeAllowRowFiltering() 
        {
            return DefaultableBoolean.Default != this.allowRowFiltering;
        }

        /// <summary>
        /// Resets this property to its default value
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetAllowRowFiltering()
        {
            this.AllowRowFiltering = DefaultableBoolean.Default;
        }

        /// <summary>
        /// The column's own value wins only when it is not Default.
        /// </summary>
        internal DefaultableBoolean AllowRowFilteringResolved
        {
            get 
            {
                // First of all, see if column has a non-default value
                //
                if (this.ShouldSerializeAllowRowFiltering())
                    return this.AllowRowFiltering;

                // Otherwise, return the band's resolved setting which
                // may be inherited all the way from the layout's
                //
                return this.Band.AllowRowFilteringResolved;
            }
        }

        [ Shared.LocalizedDescription("LDR_Column_AllowRowSummaries") ]
        public AllowRowSummaries AllowRowSummaries
        {
            get { return allowRowSummaries; }
            set
            {
                if ( AllowRowSummaries != value )
                {
                    if ( !Enum.IsDefined( typeof( AllowRowSummaries ), value ) )
                        throw new InvalidEnumArgumentException( Shared.ResourceStrings.GetString( "LE_ArgumentException_314" ), (int)value, typeof( AllowRowSummaries ) );

                    this.allowRowSummaries = value;

                    NotifyPropChange( PropertyIds.AllowRowSummaries, null );
                }
            }
        }

        /// <summary>
        /// Nullable types are unwrapped, so int? counts as numeric. char, bool and non-primitive
        /// types do not.
        /// </summary>
        internal bool IsColumnNumeric
        {
            get
            {
                //Determine whether the column holds a number.
                System.Type type = this.DataType;
                System.Type underlyingNullableType = System.Nullable.GetUnderlyingType(type);

                if (null != underlyingNullableType)
                {
                    type = underlyingNullableType;
                }

                return( 
                    typeof(int) == type || 
                    typeof(uint) == type || 
                    typeof(short) == type || 
                    typeof(ushort) == type || 
                    typeof(long) == type || 
                    typeof(ulong) == type || 
                    typeof(float) == type ||
                    typeof(double) == type ||
                    typeof(decimal) == type ||
                    typeof(byte) == type ||
                    typeof(sbyte) == type );
            }
        }

        internal bool SingleSummariesOnly
        {
            get
            {
                // Default falls back to the band. The result is true for both single-summary
                // modes, regardless of data type.
                AllowRowSummaries allowRowSummaries = this.AllowRowSummaries;

                if ( AllowRowSummaries.Default == allowRowSummaries )
                    allowRowSummaries = this.Band.AllowRowSummariesResolved;

                return AllowRowSummaries.SingleSummary == allowRowSummaries ||
                    AllowRowSummaries.SingleSummaryBasedOnDataType == allowRowSummaries;
            }
        }

        internal bool AllowRowSummariesResolved
        {
            get
            {
                // Summaries are never allowed unless the layout's grid is an UltraGrid.
                if ( null == this.Layout || !(this.Layout.Grid is UltraGrid) )
                    return false;

                AllowRowSummaries summs = this.AllowRowSummaries;

                if ( AllowRowSummaries.Default == summs )
                    summs = this.Band.AllowRowSummariesResolved;

                switch ( summs )
                {
                    case AllowRowSummaries.True:
                    case AllowRowSummaries.SingleSummary:
                        return true;
                    // The BasedOnDataType modes allow summaries only on numeric columns.
                    case AllowRowSummaries.BasedOnDataType:
                    case AllowRowSummaries.SingleSummaryBasedOnDataType:
                        return this.IsColumnNumeric;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Determines if the serializer should serialize this property
        /// </summary>
        /// <returns>indicates if this property should be serialized</returns>
        protected bool ShouldSerializeAllowRowSummaries()
        {
            return AllowRowSummaries.Default != this.allowRowSummaries;
        }

        /// <summary>
        /// Resets this property to its default value
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetAllowRowSummaries()
        {
            this.AllowRowSummaries = AllowRowSummaries.Default;
        }

        internal DefaultableBoolean AllowGroupByResolved
        {
            get
            {
                // if the SortIndicator is disabled, the user can not sort the
                // column and thus cannot group by the column since that action
                // requires user interaction with the header UI
                //
                if ( SortIndicator.Disabled == this.SortIndicator )
                    return DefaultableBoolean.False;

                // if the column doesn't override, return the band's resolved value
                //
                if ( this.AllowGroupBy == DefaultableBoolean.Default )
                    return this.Band.AllowGroupByResolved;

                // otherwise, if the band doesn't allow groupby then return false
                //
                if ( DefaultableBoolean.False == this.Band.AllowGroupByResolved)
                    return DefaultableBoolean.False;

                // return the column setting
                //
                return this.AllowGroupBy;
            }
        }

        /// <summary>
        /// Indicates whether or not this column, if visible in the band, should take part in Grouping. This property is applicable 
        /// only to data bands.
        /// <p class="note"><b>Note</b>This property only applies when <see cref="UltraGridBand.ViewStyleBand"/> is set
        /// to an OutlookGroupBy vie style.</p>
        /// </summary>
        /// <remarks>
        /// <p class="body">This property overrides the settings at the <see cref="UltraGrid"/> and <see cref="UltraGridBand"/> levels.</p>
        /// </remarks>
        /// 
        [Shared.LocalizedDescription("LD_AppearanceCache_P_AllowGroupBy")]
        [Shared.CategoryKey("LC_Behavior")]
        public DefaultableBoolean AllowGroupBy
        {
            get
            {
                // When the field is Default, the getter returns the band's resolved value.
                // Serialization and the setter's comparison use the field instead.
                return DefaultableBoolean.Default == this.allowGroupBy ? this.Band.AllowGroupByResolved : this.allowGroupBy;
            }

            set
            {
                if ( value != this.allowGroupBy )
                {
                    if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("AllowGroupBy", (int)value, typeof(DefaultableBoolean));

                    this.allowGroupBy = value;

                    // Notify the property has changed - it will do the necessary
                    // things required when values are changed so we don't
                    // need to do anything else here
                    //
                    this.NotifyPropChange( PropertyIds.AllowGroupBy, null );
                }
            }
        }

        /// <summary>
        /// Returns a flag indicating whether the column is the groupby column
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsGroupByColumn
        {
            get
            { 
                // A set flag still reports false when the current view style can't show group-by
                // rows. Without a layout or view style, the flag is reported as is.
                if ( !this.isGroupByColumn )
                    return false;

                // If the layout doesn't support the groupby-rows, then return false.
                // 
                if ( null != this.Layout && null != this.Layout.ViewStyleImpl )
                    return this.Layout.ViewStyleImpl.SupportsGroupByRows;

                return true;
            }
        }

        /// <summary>
        /// Keeps the sorted columns in step with grouping. Grouping adds the column as a sorted
        /// column, keeping its current direction, or Ascending when that is None or Disabled.
        /// Ungrouping removes the column from the sorted columns.
        /// </summary>
        internal void SetGroupByColumnStatus( bool groupedBy )
        {
            // sync the sorted columns with the column being grouped/ungrouped
            //
            if ( groupedBy != this.isGroupByColumn )
            {
                SortIndicator sortWhenUngrouped = SortIndicator.Ascending;

                if ( this.SortIndicator != SortIndicator.None && this.SortIndicator != SortIndicator.Disabled )
                    sortWhenUngrouped = this.SortIndicator;

                // SortIndicator has special handling when trying to set it to Disabled
                // which is what we want to do but we need to set it to SortIndicator.None
                // so it doesn't throw an exception. Since all this is done at the internal
                // level, do this directly
                //
                if ( SortIndicator.Disabled == sortIndicator )
                    sortIndicator = SortIndicator.None;

                if ( groupedBy )
                    this.Band.SetSortedColumn( this, sortWhenUngrouped, true, false );
                else
                {
                    if ( this.Band.HasSortedColumns && this.Band.SortedColumns.Count > 0 )
                    {
                        try
                        {
                            // Exceptions during removal are swallowed, so ungrouping still reaches
                            // the notification.
                            int idx = this.Band.SortedColumns.GetColumnIndex( this );

                            if ( idx >= 0 )
                                this.Band.SortedColumns.Remove( idx );
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // When the column is not grouped, set the HiddenWhenGroupByOverride back to default.
                // So when the column is regrouped, the default behavior is used to determine 
                // whether to hide the column.
                //
                if ( !this.IsGroupByColumn )
                    this.hiddenWhenGroupByOverride = DefaultableBoolean.Default;

                // Tell the world about the change here
                //
                this.NotifyPropChange( PropertyIds.IsGroupByColumn, null );
            }
        }        

        /// <summary>
        /// Toggles the sort direction between Ascending and Descending. Any other value, including
        /// None, becomes Ascending. When the grid is not an UltraGrid, the toggle happens with no
        /// events and in Lazy mode.
        /// </summary>
        internal void ClickGroupByButton()
        {
            UltraGrid grid;
            ProcessMode processMode = ProcessMode.Lazy;
            
            grid = this.Band.Layout.Grid as UltraGrid;

            if( null != grid )
            {
                // The field is flipped briefly so BeforeSortChange handlers see the direction
                // about to be applied. It is restored before the cancel check, so a cancelled
                // event leaves the indicator as it was.
                SortIndicator si = this.sortIndicator;						

                if ( SortIndicator.Ascending == this.SortIndicator )
                    this.sortIndicator = SortIndicator.Descending;
                else
                    this.sortIndicator = SortIndicator.Ascending;

                BeforeSortChangeEventArgs eArgs = new BeforeSortChangeEventArgs( this.Band, this.Band.SortedColumns );

                grid.FireEvent( GridEventIds.BeforeSortChange, eArgs );

                this.sortIndicator = si;
                
                if ( eArgs.Cancel )
                    return;

                // The ProcessMode chosen by the handler controls how rows are re-sorted and
                // re-filtered below.
                processMode = eArgs.ProcessMode;
            }
            
            // toggle the sort indicator
            //
            if( SortIndicator.Ascending == this.SortIndicator )
                this.InternalSetSortIndicator( SortIndicator.Descending );
            else
                this.InternalSetSortIndicator( SortIndicator.Ascending );		

            this.Band.SortedColumns.OnSortChanged();
            this.band.Layout.DirtyGridElement();

            if( null != grid )
            {
                grid.Rows.EnsureSortedAndFilteredHelper( processMode, this.Band );
		
                BandEventArgs eArgs = new BandEventArgs( this.Band );

                grid.FireEvent( GridEventIds.AfterSortChange, eArgs );
            }
        }

        internal bool TempIsGroupByColumn
        {
            get { return this.tempIsGroupByColumn; }
            set   { this.tempIsGroupByColumn = value; }
        }

        /// <summary>
        /// used by property browser to decide if the value should be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeIsGroupByColumn()
        {
            return this.IsGroupByColumn; 
        }

        /// <summary>
        /// Used by the property browser to reset the value
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetIsGroupByColumn()
        {
            this.SetGroupByColumnStatus( false );	
        }

        // Only notify the propchange when the value has changed
        //
        internal void InternalSetIsGroupByColumn(bool val)
        { 
			if ( this.isGroupByColumn != val )
			{
				this.isGroupByColumn = val;

                // ColumnClone would set isCloneForEvents to true.
                // 
                if ( this.isCloneForEvents )
                    return;

				// Column needs to be removed/added to the fixed header collection when
				// we setting this property.
				// 
				if ( null != this.Band )
					this.Band.BumpFixedHeadersVerifyVersion( );

				this.NotifyPropChange( PropertyIds.IsGroupByColumn );
			}
        }

        internal bool InternalGetIsGroupByColumn( )
        { 
            return this.isGroupByColumn;
        }

        /// <summary>
        /// used by property browser to decide if the value should be serialized
        /// </summary>
        protected bool ShouldSerializeAllowGroupBy()
        {
            return DefaultableBoolean.Default != this.allowGroupBy;
        }

        /// <summary>
        /// Resets this property to its default value
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void ResetAllowGroupBy()
        {
            this.AllowGroupBy = DefaultableBoolean.Default;
        }

        internal bool IsSwappingAllowed
        {
            get 
            {
                AllowColSwapping allowSwapping = this.Band.AllowColSwappingResolved;

                return allowSwapping != AllowColSwapping.NotAllowed;
            }
        }

        /// <summary>
        /// Fills swapDropDown with the columns this one may swap with. Each item's value is the
        /// column and its text is the caption. The fix/unfix item is added first. The column
        /// itself, chaptered columns and hidden columns are never listed.
        /// </summary>
        internal void CreateSwapList( ValueList swapDropDown )
        {
            ColumnsCollection columns = this.Band.Columns;
            if (columns != null)
            {
                ColScrollRegion activeRegion
                    = null != this.Band && null != this.Band.Layout ? this.Band.Layout.ActiveColScrollRegion : null;

				this.Band.AddSwapDropdownFixUnfixItem( swapDropDown, this.Header );
            
                UltraGridGroup thisGroup = this.GroupResolved;

                for( int j = 0; j < columns.Count; j++ )
                {
                    UltraGridColumn column = columns[j];

                    //Don't show the column itself, chaptered or hidden columns
                    if ( this != column && !column.IsChaptered && !column.HiddenResolved )
                    {
                        UltraGridGroup otherGroup = column.GroupResolved;

                        AllowColSwapping allowedValue = this.Band.AllowColSwappingResolved;

                        // If the band is not in H/V or RowLayout mode and
                        // uses fixed headers, we need to account for mixed
                        // fixed/unfixed header
                        //
                        if ( activeRegion != null && this.Band.AreFixedHeadersAllowed( activeRegion ) )
                        {
                            // Mixed fixed/unfixed rules apply only when the active scroll region
                            // allows fixed headers.
                            if ( null != thisGroup || null != otherGroup )
                            {
                                // a grouped column can't be swapped with an ungrouped one
                                if ( null == thisGroup || null == otherGroup )
                                    continue;

                                // we can't mix fixed/unfixed unless we own the unfixed version
                                if ( this.Band.IsHeaderFixed( activeRegion, Header ) !=
                                     this.Band.IsHeaderFixed( activeRegion, column.Header )  )
                                {
                                    if ( FixedHeaderIndicator.None == thisGroup.Header.FixedHeaderIndicatorResolved )
                                        continue;
                                    if ( FixedHeaderIndicator.None == otherGroup.Header.FixedHeaderIndicatorResolved )
                                        continue;

                                }
                                else if( 
                                    FixedHeaderIndicator.None == thisGroup.Header.FixedHeaderIndicatorResolved ==
                                        (FixedHeaderIndicator.None == otherGroup.Header.FixedHeaderIndicatorResolved) == false )
                                    continue;
                            }
                            else
                            {
                                // we can't mix fixed/unfixed unless we own the unfixed version
                                if ( this.Band.IsHeaderFixed( activeRegion, Header ) !=
                                    this.Band.IsHeaderFixed( activeRegion, column.Header ) &&
                                    ( FixedHeaderIndicator.None == Header.FixedHeaderIndicatorResolved ||
                                    FixedHeaderIndicator.None == column.Header.FixedHeaderIndicatorResolved ) )
                                {
                                    continue; 
                                }

                            }
                        }


                        // With WithinGroup, only columns in the same resolved group are listed.
                        // Two ungrouped columns count as the same group because both are null.
                        if ( allowedValue == AllowColSwapping.WithinGroup )
                        {
                            if ( thisGroup == otherGroup )
                                swapDropDown.ValueListItems.Add( column, column.Header.Caption );

                            continue;
                        }
                        else
                            swapDropDown.ValueListItems.Add( column, column.Header.Caption );
                    }
                }


            }

        }

        /// <summary>
        /// Shrinks a cell rectangle for row borders. The top is always trimmed. The left is trimmed
        /// only for the first item, and only when adjacent borders can't merge or there is no row
        /// selector. The right is trimmed only for the last item. The bottom is never trimmed. A
        /// border thickness below 1 leaves the rectangle unchanged.
        /// </summary>
        internal void AdjustForRowBorders(ref Rectangle rect)
        {
            UIElementBorderStyle borderStyle = this.Band.BorderStyleRowResolved;

            int borderThickness = this.Layout.GetBorderThickness( borderStyle );

            if (borderThickness < 1)
                return;

            // If the rectangle is smaller than 2 border thicknesses, then
            // just make it as small as possible
            int halfWidth = rect.Width / 2 - (1 + borderThickness);
            // Example: width 10 with thickness 3 gives 5 - 4 = 1, so sides lose 1. Height 4 with
            // thickness 1 gives 2 - 2 = 0, so the top is not moved.
            int halfHeight = rect.Height / 2 - (1 + borderThickness);

            //
            // Now deal with the other borders
            // Adjust so they are at least 1 pixel thick
            // 
            int topBorderAdjust = Math.Max(0, Math.Min(borderThickness, halfHeight));
            // The clamps keep each adjustment between 0 and the border thickness, so a small
            // rectangle is never given a negative size.
            int leftRightBorderAdjust = Math.Max(0, Math.Min(borderThickness, halfWidth));

            // apply extra border around the top
            rect.Offset(0, topBorderAdjust);
            rect.Height -= topBorderAdjust;

            // When the sides cannot be trimmed, the top adjustment above still stands.
            if (leftRightBorderAdjust < 1)
                return;

            // see if this is the first and last column, adjust for borders as appropriate
            if (this.FirstItem)
            {
                if ( ! this.Layout.CanMergeAdjacentBorders( this.band.BorderStyleRowResolved ) || this.band.RowSelectorExtent < 1)
                {
                    rect.X += leftRightBorderAdjust;
                    rect.Width -= leftRightBorderAdjust;
                }
            }

            if (this.LastItem)
                rect.Width -= leftRightBorderAdjust;
        }

        internal void AdjustForCellLevel(ref Rectangle rect, UltraGridRow Row)
        {
            // Bottom is taken before the offset, so the adjusted rectangle never extends past the
            // original bottom. Example: top 0 and bottom 60, with a level offset of 20 and a level
            // height of 25, gives top 20 and height min(40, 25) = 25.
            int bottom = rect.Bottom;

            // restrict the level so the display level count doesn't exceed the 
            // band's display level count
            //
            int displayLevel = this.GetDisplayLevel();
        
            rect.Offset( 0, Row.GetLevelOffset( displayLevel, true ) );
            rect.Height = Math.Min( bottom - rect.Top, Row.GetLevelHeight( displayLevel ) );
        }

        internal void AdjustForCellSpacing(ref Rectangle rect)
        {
            int cellSpacing = band.CellSpacingResolved;

            if (cellSpacing < 1)
                return;

            // If the rectangle is smaller than 2 border thicknesses, then
            // just make it as small as possible
            int borderThickness = this.Layout.GetBorderThickness(band.Layout.BorderStyle);
            // The thickness comes from the layout's BorderStyle, not the row border style.
            // Example: 40 x 20, spacing 2 and thickness 1 give half sizes of 18 and 8, so both
            // adjustments are 2.
            int halfWidth = rect.Width / 2 - (1 + borderThickness);
            int halfHeight = rect.Height / 2 - (1 + borderThickness);

            // Adjust so they take up the correct row spacing
            int topBorderAdjust = Math.Max(0, Math.Min(cellSpacing, halfHeight));
            int leftRightBorderAdjust = Math.Max(0, Math.Min(cellSpacing, halfWidth));

            // A negative Inflate trims both sides, so the example above becomes 36 x 16.
            rect.Inflate(-leftRightBorderAdjust, -topBorderAdjust);
        }

        /// <summary>
        /// A positive explicit minWidth is returned as is. Otherwise the default depends on the
        /// cell style. Styles with a button or check area use the layout's edit button width, or
        /// the system vertical scroll bar width when there is no layout. All other styles use 8.
        /// </summary>
        protected int GetMinWidth()
        {
            if (minWidth > 0)
                return minWidth;

            int cxDefault = 0;				// column bitmap size

            // get the default width based on the column style type
            //
            switch (this.GetStyleResolved(null))
            {
                case ColumnStyle.EditButton:
                case ColumnStyle.CheckBox:
                case ColumnStyle.TriStateCheckBox:
                case ColumnStyle.DropDown:
                case ColumnStyle.DropDownList:
                case ColumnStyle.DropDownValidate:
                case ColumnStyle.DropDownCalendar:

                case ColumnStyle.RadioButtonByBand:
                case ColumnStyle.RadioButtonByRowsCollection:
                    cxDefault = null == this.Layout ?
                        ScaledSystemInformation.GetVerticalScrollBarWidth(null) :
                        this.Layout.EditButtonWidth;
                    break;
                default:
                    cxDefault = 8;
                    break;
            }

            // if the band header style is windowsxpcommand, then take into account the
            // additional width of the margins
            if (null != this.Band && HeaderStyle.WindowsXPCommand == this.Band.HeaderStyleResolved)
                cxDefault += 6;

            // minWidth is at most 0 here, so this yields cxDefault whenever cxDefault is
            // non-negative.
            return Math.Max(minWidth, cxDefault);
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that if <see cref="UltraGridBand.MaxWidth"/> of the band that the column belongs is set, the column
        /// will not be able to size larger than the width limit specified by the <see cref="UltraGridBand.MaxWidth"/> of the band.</p>
        /// <p class="body">If <see cref="UltraGrid.DisplayLayout"/>.<see cref="UltraGridLayout.RowLayoutColumnSpanSizing"/> is set the Auto-Fit will 
        /// size horizontal column span sizing as needed by the row-layout functionality.</p>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        /// </remarks>
        public void PerformAutoResize( int nRows )
        {
            // nRows must be positive. Passing 0 for the collection limit means traverse as many as
            // possible.
            if ( nRows <= 0 )
                throw new ArgumentOutOfRangeException( "nRows", nRows, Shared.ResourceStrings.GetString("LER_ArgumentException_3") );

            this.PerformAutoResizeHelper( null, nRows, 0 );
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that if <see cref="UltraGridBand.MaxWidth"/> of the band that the column belongs is set, the column
        /// will not be able to size larger than the width limit specified by the <c>UltraGridBand.MaxWidth</c> of the band.</p>
        /// <p class="body">If <see cref="UltraGrid.DisplayLayout"/>.<see cref="UltraGridLayout.RowLayoutColumnSpanSizing"/> is set the Auto-Fit will 
        /// size horizontal column span sizing as needed by the row-layout functionality.</p>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        /// </remarks>
        public void PerformAutoResize( int nRows, int maxRowCollectionsToTraverse )
        {
            if ( nRows <= 0 )
                throw new ArgumentOutOfRangeException( "nRows", nRows, Shared.ResourceStrings.GetString("LER_ArgumentException_3") );

            if ( maxRowCollectionsToTraverse <= 0 )
                throw new ArgumentOutOfRangeException( "maxRowCollectionsToTraverse", maxRowCollectionsToTraverse, Shared.ResourceStrings.GetString("LER_ArgumentException_3") );

            this.PerformAutoResizeHelper( null, nRows, maxRowCollectionsToTraverse );
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. This method allows the user to 
        /// speicify which type of rows should take part in determining the width of the column. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that if <see cref="UltraGridBand.MaxWidth"/> of the band that the column belongs is set, the column
        /// will not be able to size larger than the width limit specified by the <c>UltraGridBand.MaxWidth</c> of the band. Note
        /// also that this method does not take into account width of the row-selector and the border.</p>
        /// <p class="body">If <see cref="UltraGrid.DisplayLayout"/>.<see cref="UltraGridLayout.RowLayoutColumnSpanSizing"/> is set the Auto-Fit will 
        /// size horizontal column span sizing as needed by the row-layout functionality.</p>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        /// </remarks>
        public void PerformAutoResize( PerformAutoSizeType autoSizeType )
        {
            this.PerformAutoResize( autoSizeType, true );
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. This method allows the user to 
        /// speicify which type of rows should take part in determining the width of the column. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that if <see cref="UltraGridBand.MaxWidth"/> of the band that the column belongs is set, the column
        /// will not be able to size larger than the width limit specified by the <c>UltraGridBand.MaxWidth</c> of the band. Note
        /// also that this method does not take into account width of the row-selector and the border.</p>
        /// <p class="body">If <see cref="UltraGrid.DisplayLayout"/>.<see cref="UltraGridLayout.RowLayoutColumnSpanSizing"/> is set the Auto-Fit will 
        /// size horizontal column span sizing as needed by the row-layout functionality.</p>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        /// </remarks>
        public void PerformAutoResize( PerformAutoSizeType autoSizeType, bool includeHeader )
        {
            int nRows = PerformAutoSizeType.AllRowsInBand == autoSizeType 
                ? 0 : -1;

            this.PerformAutoResizeHelper(null, nRows, true, includeHeader, true);
        }

        /// <summary>
        ///  Allows the user to perform an auto-size operation on the source object. 
        /// </summary>
        /// <seealso cref="PerformAutoResize()"/>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        public void PerformAutoResize( )
        {
            // Does nothing when the column has no band. It uses the band's resolved resize
            // options.
            if ( null != this.band )
            {
                AutoResizeColumnWidthOptions autoResizeColumnWidthOptions = this.band.AutoResizeColumnWidthOptionsResolved;

                this.PerformAutoResizeHelper( null, -1, true, autoResizeColumnWidthOptions, 0 );
            }
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. This method allows the user to 
        /// speicify which type of rows should take part in determining the width of the column and specify which rows will take part in determining
        /// the column width of the row of the column width calculations.
        /// </summary>
        /// <seealso cref="PerformAutoResize()"/>
        /// <seealso cref="PerformAutoResize(int)"/>
        /// <seealso cref="PerformAutoResize(int, int)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, bool)"/>
        /// <seealso cref="PerformAutoResize(PerformAutoSizeType, AutoResizeColumnWidthOptions)"/>
        public void PerformAutoResize( PerformAutoSizeType autoSizeType, AutoResizeColumnWidthOptions autoResizeColumnWidthOptions )
        {
            // Options of 0 mean the band's default options for this size type are used.
            if ( 0 == autoResizeColumnWidthOptions )
                autoResizeColumnWidthOptions = this.band.GetAutoResizeColumnWidthOptionsDefault( autoSizeType );

            // A value of 0 for maxRowsCollectionsToTraverse means traverse maximum elements.
            //
            this.PerformAutoResizeHelper( null, PerformAutoSizeType.AllRowsInBand == autoSizeType ? -1 : 0, true, autoResizeColumnWidthOptions, 0 );
        }

        /// <summary>
        /// Causes the width of the column to automatically size to fit the contents of the column within the width. This method allows the user to 
        /// speicify which type of rows should take part in determining the width of the column. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that if <see cref="UltraGridBand.MaxWidth"/> of the band that the column belongs is set, the column
        /// will not be able to size larger than the width limit specified by the <c>UltraGridBand.MaxWidth</c> of the band.</p>
        /// <seealso cref="CalculateAutoResizeWidth(PerformAutoSizeType, bool)"/>
        /// <seealso cref="CalculateAutoResizeWidth(int, bool)"/>
        /// </remarks>
        public int CalculateAutoResizeWidth( PerformAutoSizeType autoSizeType, bool includeHeader )
        {
            // If the auto-size type is None, then just return the column's width 
            // (as long as the header should be used).
            if ( PerformAutoSizeType.None == autoSizeType )
            {
                // For None with the header included, the width is measured from the header alone
                // with 0 rows. Without the header, the current Width is returned.
                if ( includeHeader )
                    return this.PerformAutoResizeHelper( null, 0, false, true, false );
                
                return this.Width;
            }

            int nRows = PerformAutoSizeType.AllRowsInBand == autoSizeType 
                ? -1 : 0;
            
            return this.PerformAutoResizeHelper( null, nRows, false, includeHeader, true );
        }

        /// <summary>
        /// Returns the width that would be used by <see cref="PerformAutoResize(int)"/> method call with the
        /// specified parameters without actually resizing the column.
        /// </summary>
        /// <param name="nRows">Specifies the max number of rows to take into account when resizing the column. -1 can be used to specify all rows.</param>
        /// <param name="includeHeader">Indicates whether column's header caption should be taken into account.</param>
        /// <seealso cref="CalculateAutoResizeWidth(PerformAutoSizeType, bool)"/>
        /// <seealso cref="CalculateAutoResizeWidth(int, bool)"/>
        public int CalculateAutoResizeWidth( int nRows, bool includeHeader )
        {
            // nRows must be positive here.
            if ( nRows <= 0 )
                throw new ArgumentOutOfRangeException( "nRows", nRows, Shared.ResourceStrings.GetString("LER_ArgumentException_3") );

            return this.PerformAutoResizeHelper( null, nRows, false, includeHeader, false );
        }
	}
}
