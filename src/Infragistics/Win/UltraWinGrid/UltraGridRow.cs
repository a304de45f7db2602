/*
 * Represents one data row of a band: it keeps its band, its parent rows collection, its lazily
 * made cells and child bands, and a cached list object that is read again from the data list
 * whenever the parent collection's verify version moves on. Cell values are read and written
 * through each column's property descriptor, with type conversion, cancellable before and after
 * update events, summary dirtying and calc manager notices on each successful write. Commit and
 * cancel go to the list object's IEditableObject and the list's ICancelAddNew, in the order and
 * combination that the band's EndEditNotificationInterfacesResolved picks. The row also tracks its
 * card compression state, its visibility counter, and a cached position in its collection that is
 * checked again on every read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinGrid
{
    [StrongNameIdentityPermission(SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
    public partial class UltraGridRow : ActivateableGridItemBase, IUIElementTextProvider, IUIElementProvider, Infragistics.Shared.ISparseArrayMultiItem, Infragistics.Shared.ISparseArrayItem
    {
        /// <summary>
        /// The three states of a cached filter result; cachedIsFilteredOut starts at -1, which
        /// matches the never-evaluated state.
        /// </summary>
        private const sbyte FILTERED_OUT = 0;
        private const sbyte FILTERED_IN = 1;
        private const sbyte FILTERS_NEVER_EVALUATED = -1;
        /// <summary>
        /// Groups the four image properties of an appearance: horizontal and vertical image
        /// alignment, the image itself and its alpha.
        /// </summary>
        private const AppearancePropFlags DATA_ERROR_APPEARANCE_EXCLUDE_PROPS = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image | AppearancePropFlags.ImageAlpha;

        private UltraGridBand band;
        private System.Windows.Forms.AccessibleObject accessibilityObject;
        private System.Windows.Forms.AccessibleObject colHeadersAccessibilityObject;
        /// <summary>
        /// The list object last read from the data list, null until first read; it is always set
        /// through InternalCachedListObject, so that listObject_ForComparison stays in step with
        /// it.
        /// </summary>
        private object listObject;
        internal object listObject_ForComparison;
        /// <summary>
        /// The parent collection's VerifyVersion at which listObject was last read on the
        /// binding-list path of ListObject; when the two differ, ListObject reads the data list
        /// again.
        /// </summary>
        private int lastVerifiedVersion;
        private RowsCollection parentCollection;
        private CellsCollection cells;
        internal ChildBandsCollection childBands;
        /// <summary>
        /// The band's synchronized or major row height version taken when SetHeight stored
        /// rootHeight, depending on the band's row sizing mode.
        /// </summary>
        private int synchronizedRowHeightVersion;
        private Activation activation;
        private Appearance appearance;
        private Appearance cellAppearance;
        private bool hidden;
        internal bool deleted;
        private bool autoPreviewHidden;
        private bool resizing;
        private bool dataChanged;
        internal bool dataChangedViaCalcManager;
        private bool expanded;
        private int drawSequence;
        private int cachedCardHeight;
        private ShowExpansionIndicator expansionIndicator;
        private DefaultableBoolean fixedHeight;
        private Appearance rowSelectorAppearance;
        private Appearance previewAppearance;
        internal bool inInitializeRowEvent;
        internal bool initializeRowEventFired;
        private bool synchronizing;
        /// <summary>
        /// The row's own height; 0 means none is set, and BaseHeight then falls back to the band's
        /// row height.
        /// </summary>
        private int rootHeight;
        private bool isAutoSized;
        private bool isAddRow;
        /// <summary>
        /// Set once EndEdit has run; after that, cancelling no longer removes the row as an
        /// uncommitted add row.
        /// </summary>
        private bool endEditCalled;
        internal bool heightSetManually;
        internal object unsortedRows_SparseArrayOwnerData;
        internal object sortedRows_SparseArrayOwnerData;
        private RowReferenceBase calcReference;
        /// <summary>
        /// A byte-sized count read by IsPotentiallyVisibleOnScreen; 0 means the row is counted as
        /// off screen unless it is a card.
        /// </summary>
        private byte visibleRowCounter;
        private DefaultableBoolean allowFixing;
        private string toolTipText;
        private RowAutoSizeLayoutManagerHolder rowAutoSizeLayoutManagerHolder;
        internal bool forceTemplateCloseOnActionRowChanged;
        private UltraGridRow.UltraGridRowDataErrorInfo dataErrorInfo;
        private UltraGridRow.ResolvedUltraGridRowDataErrorInfo resolvedUltraGridRowDataErrorInfo;
        internal FixedRowStyle fixedResolvedLocationOverride;
        private UltraGridRowEditTemplate rowEditTemplate;
        /// <summary>
        /// -1 means the row has no spacing of its own, and the resolved spacing properties use the
        /// band's defaults instead.
        /// </summary>
        private int rowSpacingBefore = -1;
        private int rowSpacingAfter = -1;
        private string description = string.Empty;
        private string cardCaption = string.Empty;
        /// <summary>
        /// Holds one of the three filter states declared above; it starts as never evaluated.
        /// </summary>
        private sbyte cachedIsFilteredOut = -1;
        /// <summary>
        /// Only reported by IsCardCompressed when the band shows compressed cards; new card rows
        /// start compressed.
        /// </summary>
        private bool isCardCompressed = true;
        /// <summary>
        /// Last known position in the parent collection, -1 until Index is first read; Index checks
        /// it again on every read.
        /// </summary>
        private int cachedIndex = -1;

        /// <summary>
        /// The band is required and is checked before anything is stored; the parent collection may
        /// be null here and set later through InitRowsCollection.
        /// </summary>
        internal UltraGridRow(UltraGridBand band, RowsCollection parentCollection)
        {
            isAutoSized = false;
            if (band == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.ResourceStrings.GetString("LE_ArgumentNullException_225"));
            }
            this.band = band;
            this.parentCollection = parentCollection;
        }

        internal void InitRowsCollection(RowsCollection parentCollection)
        {
            this.parentCollection = parentCollection;
        }

        public override UltraGridBand Band
        {
            get { return band; }
        }

        internal UltraGridBand BandInternal
        {
            get { return band; }
        }

        internal override bool PivotOnRowScrollRegion
        {
            get { return true; }
        }

        internal override bool PivotOnColScrollRegion
        {
            get { return false; }
        }

        /// <summary>
        /// A row is valid only while it is not disposed, is found in its parent collection
        /// (template add rows and filter rows are exempt from that lookup), is not deleted, and
        /// every ancestor is valid in turn; a root row must also belong to the layout's top-level
        /// Rows. Any exception raised while checking gives false.
        /// </summary>
        public virtual bool IsStillValid
        {
            get
            {
                try
                {
                    if (Disposed)
                    {
                        return false;
                    }

                    // With no parent collection the index is -1, so such a row counts as valid
                    // only when it is a template add row or a filter row.
                    int rowIndex = ParentCollection == null ? -1 : ParentCollection.GetRowIndex(this, true);
                    if ((rowIndex < 0 && !IsTemplateAddRow && !IsFilterRow) || IsDeleted)
                    {
                        return false;
                    }

                    UltraGridRow parentRow = ParentRow;
                    if (parentRow != null)
                    {
                        return parentRow.IsStillValid;
                    }

                    // Reached only by root rows, after the recursion above has climbed from a
                    // child row to its root.
                    return parentCollection == this.Layout.Rows;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public virtual bool IsCard
        {
            get
            {
                if (band != null)
                {
                    return band.CardView;
                }
                return false;
            }
        }

        internal bool IsCardStyleCompressed
        {
            get
            {
                return Band != null && IsCard && Band.CardSettings.StyleResolved == CardStyle.Compressed;
            }
        }

        internal bool IsCardStyleVariableHeight
        {
            get
            {
                if (IsCard && band.HasCardSettings)
                {
                    return band.CardSettings.StyleResolved == CardStyle.VariableHeight;
                }
                return false;
            }
        }

        /// <summary>
        /// Design mode always reports cards as expanded. Outside it, the stored flag is reported
        /// only for card rows in a band whose card style resolves to compressed; every other row
        /// reports false.
        /// </summary>
        public virtual bool IsCardCompressed
        {
            get
            {
                UltraGridBand currentBand = Band;
                if (currentBand != null && currentBand.Layout != null && currentBand.Layout.Grid.DesignMode)
                {
                    return false;
                }
                if (IsCard && IsCardStyleCompressed)
                {
                    return isCardCompressed;
                }
                return false;
            }
            set
            {
                // Setting the same value again does nothing and raises no notification.
                if (isCardCompressed == value)
                {
                    return;
                }
                // The change is refused when the layout cannot leave edit mode, so no cell editor
                // is left over a card whose height is about to change.
                if (Band != null && Band.Layout != null && !Band.Layout.ExitEditModeHelper(true, true))
                {
                    return;
                }
                isCardCompressed = value;
                // Resets the cached card height to -1, so the height is measured again at the new
                // compression state.
                cachedCardHeight = -1;
                if (this.Layout != null)
                {
                    this.Layout.DirtyGridElement();
                }
                NotifyPropChange(PropertyIds.IsCardCompressed);
            }
        }

        /// <summary>
        /// Fires the cancellable before event, flips compression through the property setter,
        /// scrolls the row into the active row scroll region, selects the card when asked and the
        /// band's row selection strategy is single or multi select, and then fires the after event.
        /// </summary>
        internal void ToggleCardCompressedState(bool selectCard)
        {
            UltraGrid grid = Band.Layout == null ? null : Band.Layout.Grid as UltraGrid;
            // Computed before the flip, so both events report the state being moved to: a
            // compressed card gives Expanded.
            CardCompressedState newState = IsCardCompressed ? CardCompressedState.Expanded : CardCompressedState.Compressed;

            if (grid != null)
            {
                BeforeCardCompressedStateChangedEventArgs beforeArgs = new BeforeCardCompressedStateChangedEventArgs(this, newState);
                grid.FireEvent(GridEventIds.BeforeCardCompressedStateChanged, beforeArgs);
                if (beforeArgs.Cancel)
                {
                    return;
                }
            }

            IsCardCompressed = !IsCardCompressed;

            RowScrollRegion scrollRegion = Band.Layout.ActiveRowScrollRegion;
            if (scrollRegion != null)
            {
                scrollRegion.ScrollRowIntoView(this);
            }

            if (selectCard)
            {
                ISelectionStrategyProvider strategyProvider = Band;
                SelectionStrategyBase rowStrategy = strategyProvider.SelectionStrategyRow;
                if (grid != null && strategyProvider != null && rowStrategy != null)
                {
                    if (rowStrategy.IsSingleSelect || rowStrategy.IsMultiSelect)
                    {
                        grid.InternalSelectItem(this, true, true);
                    }
                }
            }

            if (grid != null)
            {
                grid.FireEvent(GridEventIds.AfterCardCompressedStateChanged, new AfterCardCompressedStateChangedEventArgs(this, newState));
            }
        }

        /// <summary>
        /// True only when every ancestor chain up to the root is current in its band's binding
        /// manager. Group-by rows count as current, because they have no list item; a data row with
        /// no binding manager counts as not current.
        /// </summary>
        internal bool AreAllAncestorsCurrentRows
        {
            get
            {
                UltraGridRow parentRow = ParentRow;
                if (parentRow != null && !parentRow.AreAllAncestorsCurrentRows)
                {
                    return false;
                }
                if (IsGroupByRow)
                {
                    return true;
                }
                System.Windows.Forms.BindingManagerBase bindingManager = BandInternal.BindingManager;
                if (bindingManager != null)
                {
                    return bindingManager.Position == ListIndex;
                }
                return false;
            }
        }

        /// <summary>
        /// Skips group-by ancestors and returns the nearest data row above this one, or null for a
        /// row with no data row ancestor.
        /// </summary>
        internal UltraGridRow FindActualAncestorRow
        {
            get
            {
                UltraGridRow parentRow = ParentRow;
                if (parentRow is UltraGridGroupByRow)
                {
                    return parentRow.FindActualAncestorRow;
                }
                return parentRow;
            }
        }

        /// <summary>
        /// Moves the stored version one below its current value, so that it no longer equals the
        /// collection's version and the next ListObject read on the binding-list path fetches the
        /// item again.
        /// </summary>
        internal void InternalDecrementVerifiedVersion()
        {
            lastVerifiedVersion = lastVerifiedVersion - 1;
        }

        internal object InternalCachedListObject
        {
            get { return listObject; }
            set
            {
                listObject = value;
                listObject_ForComparison = RowsCollection.GetObjectForRowComparision(listObject);
            }
        }

        /// <summary>
        /// Returns the cached item while it is set and its version matches the parent collection's;
        /// otherwise the item at ListIndex is read again. A negative ListIndex gives null.
        /// </summary>
        public object ListObject
        {
            get
            {
                if (listObject == null || lastVerifiedVersion != parentCollection.VerifyVersion)
                {
                    // Without a binding list, the cache is cleared first, so a failed read returns
                    // null. This path stores the item but leaves lastVerifiedVersion as it is.
                    if (band.BindingList == null)
                    {
                        listObject = null;
                        try
                        {
                            int index = ListIndex;
                            if (index < 0)
                            {
                                return null;
                            }
                            object item = ParentCollection.Data_List[index];
                            InternalCachedListObject = item;
                            return item;
                        }
                        catch (Exception ex)
                        {
                            if (parentCollection != null && IsStillValid)
                            {
                                parentCollection.DirtyRows();
                            }
                            UltraGridLayout layout = this.Layout;
                            if (layout != null)
                            {
                                layout.Grid.InternalHandleDataError(Infragistics.Shared.ResourceStrings.GetString("DataError_RowListObjectRetrieval"), ex, true);
                            }
                        }
                        return null;
                    }

                    // On the binding-list path, the item comes from ResolvedDataList and the
                    // version is stored only after a successful read. On failure, listObject keeps
                    // whatever it held before, and that is what is returned.
                    try
                    {
                        int index = ListIndex;
                        if (index < 0)
                        {
                            return null;
                        }
                        IList dataList = parentCollection.ResolvedDataList;
                        InternalCachedListObject = dataList[index];
                        lastVerifiedVersion = parentCollection.VerifyVersion;
                    }
                    catch (Exception ex)
                    {
                        if (parentCollection != null && IsStillValid)
                        {
                            parentCollection.DirtyRows();
                        }
                        UltraGridLayout layout = this.Layout;
                        if (layout != null)
                        {
                            layout.Grid.InternalHandleDataError(Infragistics.Shared.ResourceStrings.GetString("DataError_RowListObjectRetrieval"), ex, true);
                        }
                    }
                }
                return listObject;
            }
        }

        /// <summary>
        /// The row's position among the parent collection's UnSortedActualRows, the order that
        /// ListObject uses to index the data list.
        /// </summary>
        public int ListIndex
        {
            get { return ParentCollection.UnSortedActualRows.IndexOf(this); }
        }

        /// <summary>
        /// Returns null for a row that is not potentially on screen. Otherwise the layout's
        /// elements are got for verifyElements, and the data area element is searched for the row
        /// element that matches this row and both scroll regions.
        /// </summary>
        public override UIElement GetUIElement(RowScrollRegion rsr, ColScrollRegion csr, bool verifyElements)
        {
            if (!IsPotentiallyVisibleOnScreen)
            {
                return null;
            }
            UIElement element = band.Layout.GetUIElement(verifyElements);
            element = band.Layout.DataAreaElement;
            if (element != null)
            {
                element = element.GetDescendant(typeof(RowUIElementBase), new object[] { this, rsr, csr });
            }
            return element;
        }

        internal byte VisibleRowCounter
        {
            get { return visibleRowCounter; }
        }

        /// <summary>
        /// Card rows count as potentially visible even when the counter is zero.
        /// </summary>
        internal bool IsPotentiallyVisibleOnScreen
        {
            get
            {
                if (VisibleRowCounter <= 0)
                {
                    return IsCard;
                }
                return true;
            }
        }

        internal void IncrementVisibleRowCounter()
        {
            visibleRowCounter = (byte)(visibleRowCounter + 1);
        }

        internal void DecrementVisibleRowCounter()
        {
            visibleRowCounter = (byte)(visibleRowCounter - 1);
        }

        /// <summary>
        /// Only list objects that implement IEditableObject are told an edit begins; other objects
        /// are written directly.
        /// </summary>
        internal void BeginEdit()
        {
            IEditableObject editableObject = ListObject as IEditableObject;
            if (editableObject != null)
            {
                editableObject.BeginEdit();
            }
        }

        /// <summary>
        /// Looks for the nearest data row with false, then with true, before cancelling, because
        /// cancelling an add row can remove this row. Once this row has become invalid, the nearest
        /// row is activated if it is still valid and there was no active row or this row was the
        /// active one.
        /// </summary>
        internal void CancelEditHelper_ActivateNearestRow()
        {
            UltraGridLayout layout = this.Layout;
            UltraGridRow nearestRow = GridUtils.GetNearestDataRow(this, false);
            if (nearestRow == null)
            {
                nearestRow = GridUtils.GetNearestDataRow(this, true);
            }

            CancelEdit();

            if (nearestRow != null && nearestRow.IsStillValid && !IsStillValid && layout != null)
            {
                if (layout.ActiveRowInternal == null || layout.ActiveRowInternal == this)
                {
                    nearestRow.Activate();
                }
            }
        }

        /// <summary>
        /// Returns false when the list object has no IEditableObject, so that CancelEdit can try
        /// the other interface or its default. Otherwise the selection change events surround the
        /// cancel, the edit template is told, the changed flag is cleared, and the calc manager and
        /// summaries are refreshed.
        /// </summary>
        private bool CancelEditOnIEditableObject(IEditableObject editableObject)
        {
            if (editableObject == null)
            {
                return false;
            }

            UltraGrid grid = GetGrid() as UltraGrid;
            bool selectionChangeFired = grid == null ? false : FireBeforeSelectionChangeForRowAboutToBeDeleted(grid);

            editableObject.CancelEdit();

            UltraGridRowEditTemplate template = RowEditTemplateResolved;
            if (template != null)
            {
                template.OnRowCancelEdit();
            }

            SetDataChanged(false);
            ParentCollection.NotifyCalcManager_ValueChanged(this);
            ParentCollection.DataChanged_DirtySummaries();
            FireAfterSelectionChangeForRowThatWasDeleted(grid, selectionChangeFired);
            return true;
        }

        /// <summary>
        /// Applies only to an add row whose edit has not been ended, and only when its list index
        /// falls inside the data list; in every other case it reports false.
        /// </summary>
        private bool CancelEditOnICancelAddNew(ICancelAddNew cancelAddNew, IList dataList)
        {
            if (!endEditCalled && IsAddRow)
            {
                int index = ListIndex;
                if (cancelAddNew != null && index >= 0 && index < dataList.Count)
                {
                    cancelAddNew.CancelNew(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When neither interface handled the cancel, an uncommitted add row is removed through
        /// DeleteHelper; other rows are left as they are.
        /// </summary>
        private void CancelEditDefault()
        {
            if (!endEditCalled && IsAddRow)
            {
                DeleteHelper();
            }
        }

        /// <summary>
        /// For the "And" settings, the non-short-circuit | runs both handlers, and the default runs
        /// if either one refused. For example, an add row whose list is ICancelAddNew but whose
        /// item is not IEditableObject is cancelled through CancelNew and still reaches
        /// CancelEditDefault. For the "Or" settings, the second handler runs only when the first
        /// refused, and the default runs only when both refused.
        /// </summary>
        internal void CancelEdit()
        {
            bool useDefault = false;
            IList dataList = ParentCollection.Data_List;
            IEditableObject editableObject = ListObject as IEditableObject;
            ICancelAddNew cancelAddNew = dataList as ICancelAddNew;

            switch (Band.EndEditNotificationInterfacesResolved)
            {
                case AddRowEditNotificationInterface.ICancelAddNewAndIEditableObject:
                    useDefault = !CancelEditOnICancelAddNew(cancelAddNew, dataList);
                    useDefault = useDefault | !CancelEditOnIEditableObject(editableObject);
                    if (useDefault)
                    {
                        CancelEditDefault();
                    }
                    break;
                case AddRowEditNotificationInterface.ICancelAddNewOrIEditableObject:
                    if (!CancelEditOnICancelAddNew(cancelAddNew, dataList) && !CancelEditOnIEditableObject(editableObject))
                    {
                        CancelEditDefault();
                    }
                    break;
                case AddRowEditNotificationInterface.IEditableObjectAndICancelAddNew:
                    useDefault = !CancelEditOnIEditableObject(editableObject);
                    useDefault = useDefault | !CancelEditOnICancelAddNew(cancelAddNew, dataList);
                    if (useDefault)
                    {
                        CancelEditDefault();
                    }
                    break;
                case AddRowEditNotificationInterface.IEditableObjectOrICancelAddNew:
                    if (!CancelEditOnIEditableObject(editableObject) && !CancelEditOnICancelAddNew(cancelAddNew, dataList))
                    {
                        CancelEditDefault();
                    }
                    break;
            }
        }

        /// <summary>
        /// Only add rows are ended through ICancelAddNew, at their list index, when that index lies
        /// inside the data list.
        /// </summary>
        private bool EndEditOnICancelAddNew(ICancelAddNew cancelAddNew, IList dataList)
        {
            if (!IsAddRow || cancelAddNew == null)
            {
                return false;
            }
            int index = ListIndex;
            if (index >= 0 && index < dataList.Count)
            {
                cancelAddNew.EndNew(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The edit template is told before the object commits; exceptions thrown by EndEdit reach
        /// the caller, which is where Update turns them into a data error.
        /// </summary>
        private bool EndEditOnIEditableObject(IEditableObject editableObject)
        {
            if (editableObject == null)
            {
                return false;
            }
            UltraGridRowEditTemplate template = RowEditTemplateResolved;
            if (template != null)
            {
                template.OnRowEndEdit();
            }
            editableObject.EndEdit();
            return true;
        }

        /// <summary>
        /// Picks the same order and combination of interfaces as CancelEdit, but with no fallback
        /// when neither applies.
        /// </summary>
        internal void EndEdit()
        {
            IList dataList = ParentCollection.Data_List;
            IEditableObject editableObject = ListObject as IEditableObject;
            ICancelAddNew cancelAddNew = dataList as ICancelAddNew;

            switch (Band.EndEditNotificationInterfacesResolved)
            {
                case AddRowEditNotificationInterface.ICancelAddNewAndIEditableObject:
                    EndEditOnICancelAddNew(cancelAddNew, dataList);
                    EndEditOnIEditableObject(editableObject);
                    break;
                case AddRowEditNotificationInterface.ICancelAddNewOrIEditableObject:
                    if (!EndEditOnICancelAddNew(cancelAddNew, dataList))
                    {
                        EndEditOnIEditableObject(editableObject);
                    }
                    break;
                case AddRowEditNotificationInterface.IEditableObjectAndICancelAddNew:
                    EndEditOnIEditableObject(editableObject);
                    EndEditOnICancelAddNew(cancelAddNew, dataList);
                    break;
                case AddRowEditNotificationInterface.IEditableObjectOrICancelAddNew:
                    if (!EndEditOnIEditableObject(editableObject))
                    {
                        EndEditOnICancelAddNew(cancelAddNew, dataList);
                    }
                    break;
            }

            // Runs only when no handler threw. It marks the add row as committed, so a later
            // CancelEdit will not delete it, and it releases the collection's current add row
            // slot.
            endEditCalled = true;
            if (ParentCollection.CurrentAddRow == this)
            {
                ParentCollection.CurrentAddRow = null;
            }
            SetDataChanged(false);
        }

        /// <summary>
        /// The cached index is trusted only while the collection still holds this row at that slot.
        /// For example, if the row moves from slot 3 to slot 5, slot 3 now holds another row, so
        /// IndexOf returns 5 and that is cached.
        /// </summary>
        public int Index
        {
            get
            {
                if (0 <= cachedIndex && cachedIndex < ParentCollection.Count && ParentCollection[cachedIndex] == this)
                {
                    return cachedIndex;
                }
                cachedIndex = ParentCollection.IndexOf(this);
                return cachedIndex;
            }
        }

        /// <summary>
        /// -1 for a row with no parent collection.
        /// </summary>
        public int VisibleIndex
        {
            get
            {
                if (parentCollection == null)
                {
                    return -1;
                }
                return parentCollection.GetVisibleIndex(this);
            }
        }

        /// <summary>
        /// Puts the scroll position in the high 32 bits and the index in the low bits, so rows
        /// order first by scroll position and then by index. For example, scroll position 2 and
        /// index 5 give 2 × 2^32 + 5 = 8589934597.
        /// </summary>
        internal long OverallSelectionPosition
        {
            get { return ((long)ScrollPosition << 32) + Index; }
        }

        public bool AllAncestorsExpanded
        {
            get
            {
                UltraGridRow parentRow = ParentRow;
                if (parentRow == null)
                {
                    return true;
                }
                if (!parentRow.Expanded)
                {
                    return false;
                }
                return parentRow.AllAncestorsExpanded;
            }
        }

        public bool InInitializeRowEvent
        {
            get { return inInitializeRowEvent; }
        }

        internal bool Synchronizing
        {
            get { return synchronizing; }
        }

        /// <summary>
        /// When SuspendInitializeRowFor returns true, nothing is fired and nothing is resumed.
        /// Otherwise the event args carry whether the event fired before, and the finally block
        /// marks the row as initialized and resumes it, even if a handler throws.
        /// </summary>
        internal virtual void FireInitializeRow()
        {
            UltraGridLayout layout = this.Layout;
            bool suspended = layout.SuspendInitializeRowFor(this);
            if (suspended)
            {
                return;
            }

            inInitializeRowEvent = true;
            try
            {
                layout.Grid.FireInitializeRow(new InitializeRowEventArgs(this, initializeRowEventFired));
            }
            finally
            {
                initializeRowEventFired = true;
                inInitializeRowEvent = false;
                layout.ResumeInitializeRowFor(this);
            }
        }

        /// <summary>
        /// Made on first use, and only for bands that have child bands; otherwise this stays null.
        /// </summary>
        public virtual ChildBandsCollection ChildBands
        {
            get
            {
                if (childBands == null && band.HasChildBands(false))
                {
                    childBands = new ChildBandsCollection(this);
                }
                return childBands;
            }
        }

        /// <summary>
        /// Only child bands whose rows were already initialized are bumped, so unloaded child rows
        /// are not created by this call.
        /// </summary>
        internal void BumpChildRowsVerifyVersion()
        {
            if (childBands == null)
            {
                return;
            }
            for (int i = 0; i < childBands.Count; i++)
            {
                UltraGridChildBand childBand = childBands[i];
                if (childBand != null && childBand.HaveRowsBeenInitialized)
                {
                    childBand.Rows.BumpVerifyVersion();
                }
            }
        }

        /// <summary>
        /// False when child bands were never created or the band is not one of them, without
        /// creating anything.
        /// </summary>
        internal bool HaveChildRowsBeenCreated(UltraGridBand band)
        {
            if (childBands != null)
            {
                int count = childBands.Count;
                for (int i = 0; i < count; i++)
                {
                    UltraGridChildBand childBand = childBands[i];
                    if (band == childBand.Band)
                    {
                        return childBand.HaveRowsBeenInitialized;
                    }
                }
            }
            return false;
        }

        internal bool HasChildRows
        {
            get { return HasChildRowsInternal(IncludeRowTypes.DataRowsOnly); }
        }

        internal bool HasChildRowsInternal(IncludeRowTypes includeRowTypes)
        {
            // Returns early when no child bands exist and the band has none, so the ChildBands
            // collection is not created just to answer this.
            if (childBands == null && band.GetChildBandCount() == 0)
            {
                return false;
            }
            if (ChildBands != null)
            {
                return ChildBands.HasChildRowsInternal(includeRowTypes);
            }
            return false;
        }

        /// <summary>
        /// Made on first use; HasCells, HasCell and GetCellIfAllocated below answer without
        /// creating the collection.
        /// </summary>
        public virtual CellsCollection Cells
        {
            get
            {
                if (cells == null)
                {
                    cells = new CellsCollection(this);
                }
                return cells;
            }
        }

        internal bool HasCells
        {
            get { return cells != null; }
        }

        public bool HasCell(UltraGridColumn column)
        {
            if (cells != null)
            {
                return cells.HasCell(column);
            }
            return false;
        }

        public bool HasCell(int columnIndex)
        {
            if (cells != null)
            {
                return cells.HasCell(columnIndex);
            }
            return false;
        }

        public bool HasCell(string columnKey)
        {
            if (cells != null)
            {
                return cells.HasCell(columnKey);
            }
            return false;
        }

        internal UltraGridCell GetCellIfAllocated(UltraGridColumn column)
        {
            if (cells != null)
            {
                return cells.GetCellIfAllocated(column);
            }
            return null;
        }

        /// <summary>
        /// A deleted row is also hidden, so it drops out of the visible rows.
        /// </summary>
        internal void OnDeleted()
        {
            deleted = true;
            hidden = true;
        }

        public bool IsDeleted
        {
            get { return deleted; }
        }

        internal override UltraGridRow GetRow()
        {
            return this;
        }

        /// <summary>
        /// Uses the active row scroll region and the active column scroll region.
        /// </summary>
        internal void GetCellRect(UltraGridColumn column, ref Rectangle rect, ref AppearanceData appData)
        {
            RowScrollRegion rowScrollRegion = this.Layout.ActiveRowScrollRegion;
            ColScrollRegion colScrollRegion = this.Layout.GetActiveColScrollRegion(false);
            GetCellRect(column, ref rect, ref appData, rowScrollRegion, colScrollRegion);
        }

        internal void GetCellRect(UltraGridColumn column, ref Rectangle rect, ref AppearanceData appData, RowScrollRegion rsr, ColScrollRegion csr)
        {
            if (rsr == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.ResourceStrings.GetString("LE_ArgumentNullException_226"), Infragistics.Shared.ResourceStrings.GetString("LE_ArgumentNullException_339"));
            }
            if (csr == null)
            {
                throw new ArgumentNullException(Infragistics.Shared.ResourceStrings.GetString("LE_ArgumentNullException_228"), Infragistics.Shared.ResourceStrings.GetString("LE_ArgumentNullException_340"));
            }

            // A row that is not among the region's visible rows gets an empty rectangle and no
            // appearance resolution.
            VisibleRow visibleRow = rsr.GetVisibleRow(this);
            if (visibleRow == null)
            {
                rect = Rectangle.Empty;
                return;
            }

            ResolveCellAppearance(column, ref appData, AppearancePropFlags.AllRender);

            Rectangle unusedRect = Rectangle.Empty;
            column.Header.GetDimensions(visibleRow, PositionDimensions.CellTextAndPicture, DimOriginBase.OnScreen, out rect, csr, ref appData, ref unusedRect);

            int levelCount = Band.LevelCountResolved;
            // With several levels, the rectangle is moved down to the column's level, and the
            // level height is the total height split evenly, rounded to nearest: 60 pixels over 3
            // levels gives (60 + 1) / 3 = 20. The horizontal extent is restored afterwards,
            // because the border and padding adjustments must change only the vertical extent.
            if (levelCount > 1)
            {
                int left = rect.Left;
                int right = rect.Right;
                int displayLevel = column.GetDisplayLevel();
                int levelOffset = GetLevelOffset(displayLevel, true);
                rect.Y = rect.Y + levelOffset;
                int totalHeight = rect.Bottom - rect.Top;
                int levelHeight = (totalHeight + levelCount / 2) / levelCount;
                rect.Height = rect.Bottom - rect.Y + rect.Top + levelHeight - 1;
                column.AdjustForRowBorders(ref rect);
                column.Header.AdjustForCellPadding(ref rect);
                rect.X = left;
                rect.Width = right - left;
            }
        }

        /// <summary>
        /// Deleted rows show empty text; everything else is formatted by the column.
        /// </summary>
        public string GetCellText(UltraGridColumn column)
        {
            if (deleted)
            {
                return string.Empty;
            }
            return column.GetCellText(this);
        }

        internal static object GetSampleDataForType(Type type)
        {
            return DataBindingUtils.GetSampleDataForType(type);
        }

        public object GetCellValue(string columnKey)
        {
            UltraGridColumn column = Band.Columns[columnKey];
            return GetCellValue(column);
        }

        /// <summary>
        /// Checks in this order: template add rows read the collection's stored values, unbound
        /// columns read their cell, a row with no cached item in a layout that does not show source
        /// data gets sample data of the column type, and deleted rows give null. Only then is the
        /// bound property read from ListObject.
        /// </summary>
        public virtual object GetCellValue(UltraGridColumn column)
        {
            if (IsTemplateAddRow)
            {
                return parentCollection.GetTemplateAddRowValue(column);
            }
            if (!column.IsBound)
            {
                return Cells[column].Value;
            }
            if (listObject == null && !this.Layout.ShouldDisplayDataFromDataSource)
            {
                return GetSampleDataForType(column.DataType);
            }
            if (deleted)
            {
                return null;
            }

            try
            {
                return column.PropertyDescriptor.GetValue(ListObject);
            }
            catch (Exception ex)
            {
                UltraGridLayout layout = this.Layout;
                if (layout != null)
                {
                    layout.Grid.InternalHandleDataError(Infragistics.Shared.ResourceStrings.GetString("DataError_CellValueRetrieval"), ex, true);
                }
            }
            return null;
        }

        /// <summary>
        /// This chain of overloads supplies the defaults: the error prompt is shown, nothing is
        /// thrown, DataChanged fires, and no cell update events fire.
        /// </summary>
        internal bool SetCellValue(UltraGridColumn column, object val)
        {
            return SetCellValue(column, val, false);
        }

        internal bool SetCellValue(UltraGridColumn column, object val, bool suppressErrorMessagePrompt)
        {
            return SetCellValue(column, val, suppressErrorMessagePrompt, false);
        }

        internal virtual bool SetCellValue(UltraGridColumn column, object val, bool suppressErrorMessagePrompt, bool throwExceptionOnError)
        {
            return SetCellValue(column, val, suppressErrorMessagePrompt, throwExceptionOnError, true);
        }

        internal bool SetCellValue(UltraGridColumn column, object val, bool suppressErrorMessagePrompt, bool throwExceptionOnError, bool fireDataChanged)
        {
            return SetCellValue(column, val, suppressErrorMessagePrompt, throwExceptionOnError, fireDataChanged, false);
        }

        /// <summary>
        /// IsInSetCellValue stays set for the whole call and is cleared in the finally block, even
        /// on early returns and thrown conversion errors. Deleted rows and a null column refuse the
        /// write, and template add rows store the value in their collection.
        /// </summary>
        internal bool SetCellValue(UltraGridColumn column, object val, bool suppressErrorMessagePrompt, bool throwExceptionOnError, bool fireDataChanged, bool fireCellUpdateEvents)
        {
            UltraGridLayout layout = this.Layout;
            try
            {
                if (layout != null)
                {
                    layout.IsInSetCellValue = true;
                }
                if (deleted)
                {
                    return false;
                }
                if (column == null)
                {
                    return false;
                }
                if (IsTemplateAddRow)
                {
                    parentCollection.SetTemplateAddRowValue(column, val);
                    return true;
                }

                BeginEdit();

                object convertedValue = null;
                bool converted = false;
                // A null value in a column whose Nullable is Nothing skips conversion: converted
                // stays false and convertedValue stays null, so the check below lets the write go
                // on and stores null.
                if (val != null || column.Nullable != Nullable.Nothing)
                {
                    converted = column.ConvertValueToDataType(val, out convertedValue);
                }

                if (!converted && convertedValue == null && (val != null || column.Nullable != Nullable.Nothing))
                {
                    UltraGridCell cell = HasCell(column) ? Cells[column] : null;
                    bool inCommitEditValue = cell != null && cell.InCommitEditValue;

                    // While a cell is committing its edit value, or when the caller asks for it, a
                    // failed conversion throws instead of being reported.
                    if (inCommitEditValue || throwExceptionOnError)
                    {
                        throw new Exception(Infragistics.Shared.ResourceStrings.GetString("DataErrorCellUpdateUnableToConvert", new object[]
                        {
                            val == null ? "null" : val.GetType().ToString(),
                            column.PropertyDescriptor.PropertyType
                        }));
                    }

                    // Otherwise the failure is reported as a data error only when the grid is an
                    // UltraGrid, and the method returns false.
                    if (this.Layout.Grid is UltraGrid)
                    {
                        Infragistics.Win.UltraWinGrid.DataErrorInfo errorInfo = new Infragistics.Win.UltraWinGrid.DataErrorInfo(
                            null,
                            val,
                            this,
                            Cells[column],
                            DataErrorSource.CellUpdate,
                            Infragistics.Shared.ResourceStrings.GetString("DataErrorCellUpdateUnableToConvert", new object[]
                            {
                                val != null ? val.GetType() : "(null)",
                                column.PropertyDescriptor.PropertyType
                            }));
                        ((UltraGrid)this.Layout.Grid).InternalHandleDataError(errorInfo, suppressErrorMessagePrompt);
                    }
                    return false;
                }

                // A column without a property descriptor stores nothing here, yet the call still
                // returns true.
                if (column.PropertyDescriptor != null)
                {
                    UltraGrid grid = layout == null ? null : this.Layout.Grid as UltraGrid;

                    if (fireCellUpdateEvents && grid != null)
                    {
                        BeforeCellUpdateEventArgs beforeArgs = new BeforeCellUpdateEventArgs(this, column, convertedValue);
                        grid.FireEvent(GridEventIds.BeforeCellUpdate, beforeArgs);
                        if (beforeArgs.Cancel)
                        {
                            return false;
                        }
                    }

                    // A ValuePropertyDescriptor is given the row itself. Any other descriptor
                    // writes to the list object and marks the row changed, so that Update will
                    // commit it.
                    if (column.PropertyDescriptor is ValuePropertyDescriptor)
                    {
                        column.PropertyDescriptor.SetValue(this, convertedValue);
                    }
                    else
                    {
                        column.PropertyDescriptor.SetValue(ListObject, convertedValue);
                        SetDataChanged(true);
                    }

                    if (ParentCollection != null)
                    {
                        ParentCollection.DataChanged_DirtySummaries();
                        if (fireDataChanged)
                        {
                            string columnKey = column == null ? string.Empty : column.Key;
                            ParentCollection.FireDataChanged(new CheckedListSettings.DataChangedEventArgs(this, columnKey, null));
                        }
                    }

                    // When the written column is the band's auto preview field (matched without
                    // regard to case), the grid element is dirtied and the verify version bumped,
                    // because the preview text and height may change.
                    if (Band != null && Band.Layout != null && Band.AutoPreviewEnabled && Band.AutoPreviewField != null && column.Key != null
                        && string.Compare(Band.AutoPreviewField, column.Key, true, CultureInfo.CurrentCulture) == 0)
                    {
                        Band.Layout.DirtyGridElement(true, true);
                        this.Layout.BumpGrandVerifyVersion();
                    }

                    if (fireCellUpdateEvents && grid != null)
                    {
                        grid.FireEvent(GridEventIds.AfterCellUpdate, new CellEventArgs(this, column));
                    }

                    ParentCollection.NotifyCalcManager_ValueChanged(this, column);
                }
                return true;
            }
            finally
            {
                if (layout != null)
                {
                    layout.IsInSetCellValue = false;
                }
            }
        }

        /// <summary>
        /// Returns false without writing when the current value, turned into the column's enum
        /// type, already equals the new value. InitializeRow stays suspended during the write so
        /// that it fires exactly once afterwards, in the finally block, even when the write fails.
        /// The row is resumed only if this call took the suspension.
        /// </summary>
        internal bool SetCellValueConditionally(UltraGridColumn column, object val)
        {
            object currentValue = GetCellValue(column);
            currentValue = ResolveEnumValue(column, currentValue);
            if (currentValue != null && currentValue.Equals(val))
            {
                return false;
            }

            InvalidateCellAllRegions(column, true, false);

            bool wasSuspended = this.Layout.IsInitializeRowSuspendedFor(this);
            this.Layout.SuspendInitializeRowFor(this);
            try
            {
                if (column.PropertyDescriptor != null)
                {
                    // Bound columns go through the full write with DataChanged and cell update
                    // events; other columns set the cell's own value.
                    return SetCellValue(column, val, false, false, true, true);
                }
                return Cells[column].SetValueInternal(val);
            }
            finally
            {
                if (!wasSuspended)
                {
                    this.Layout.ResumeInitializeRowFor(this);
                }
                FireInitializeRow();
            }
        }

        /// <summary>
        /// Turns a stored number into the column's enum type, so that it compares equal to an enum
        /// value. For example, a stored 2 matches the enum member whose value is 2. A value that
        /// Enum.ToObject rejects, such as null, is returned unchanged.
        /// </summary>
        private static object ResolveEnumValue(UltraGridColumn column, object currentValue)
        {
            if (column.DataType != null && column.DataType.IsEnum)
            {
                try
                {
                    return Enum.ToObject(column.DataType, currentValue);
                }
                catch (Exception)
                {
                }
            }
            return currentValue;
        }

        /// <summary>
        /// The overload chain defaults to not spanning bands, not excluding card bands, and data
        /// rows only.
        /// </summary>
        public UltraGridRow GetSibling(SiblingRow sibling)
        {
            return GetSibling(sibling, false);
        }

        public UltraGridRow GetSibling(SiblingRow sibling, bool spanBands)
        {
            return GetSibling(sibling, spanBands, false);
        }

        public UltraGridRow GetSibling(SiblingRow sibling, bool spanBands, bool excludeCardBands)
        {
            return GetSibling(sibling, spanBands, excludeCardBands, IncludeRowTypes.DataRowsOnly);
        }

        public UltraGridRow GetSibling(SiblingRow sibling, bool spanBands, bool excludeCardBands, bool includeSpecialRows)
        {
            // true maps to the special row types, false to data rows only.
            IncludeRowTypes includeRowTypes = includeSpecialRows ? IncludeRowTypes.SpecialRows : IncludeRowTypes.DataRowsOnly;
            return GetSibling(sibling, spanBands, excludeCardBands, includeRowTypes);
        }
    }
}
