/*
 * Binds the layout to its data source, builds its band structure from the binding manager's item
 * properties, and holds lazily created sub-objects and layout display settings. ListManagerUpdated
 * is the core: a null manager tears down rows and bands, and a real one trims Bands to band zero,
 * binds it, then calls ApplyLoadedBands to copy deserialized band settings from the
 * BandsSerializer into the live bands. ExtractDataStructure runs that same path with
 * extractDataStructureOnly set, so only the schema is built and the rows are dropped. The fields
 * loadedBands, loadedBandsApplied, isApplyingLayout and extractDataStructureOnly carry state
 * between these calls. The class also resolves selection strategies, view style objects and cached
 * style-resolved values.
 */
namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win;

    public partial class UltraGridLayout : KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, System.Runtime.Serialization.ISerializable, IImageListProvider, ISupportPresets
    {
        /// <summary>
        /// Attaches the grid's data source on demand. Once dataSourceAttachedAtLeastOnce is true,
        /// every later call returns at once. The in_EnsureDataSourceAttached flag stops a nested
        /// call from starting a second attach while one is already running, for example if
        /// VerifyDataSourceAttached leads back here.
        /// </summary>
        internal void EnsureDataSourceAttached()
        {
            if (dataSourceAttachedAtLeastOnce || in_EnsureDataSourceAttached)
                return;

            // Reading Rows creates the root rows collection if it doesn't exist yet. Without a
            // root band there is nothing to attach to.
            if (Rows == null || Rows.Band == null)
                return;

            in_EnsureDataSourceAttached = true;
            try
            {
                // The layout counts as already attached when band zero has a binding manager and
                // the grid has a binding context. Recording that here lets later calls exit at the
                // first check.
                dataSourceAttachedAtLeastOnce = bands != null
                                                && bands.Count > 0
                                                && bands[0].BindingManager != null
                                                && Grid != null
                                                && Grid.BindingContext != null;

                // Only tries to attach when the grid has finished initializing, isn't disposed,
                // has both a DataSource and a BindingContext, still has a single unbound band, and
                // data loading isn't suppressed by dontLoadDataSource.
                if (!dataSourceAttachedAtLeastOnce
                    && grid != null
                    && !grid.Initializing
                    && !Disposed
                    && grid.DataSource != null
                    && grid.BindingContext != null
                    && Bands.Count == 1
                    && Bands[0].BindingManager == null
                    && !grid.dontLoadDataSource)
                {
                    grid.VerifyDataSourceAttached();
                    // Set after the verify call so that later calls skip the whole check.
                    dataSourceAttachedAtLeastOnce = true;
                }
            }
            finally
            {
                // Cleared in finally so that an exception during attach doesn't block every later
                // attempt.
                in_EnsureDataSourceAttached = false;
            }
        }

        /// <summary>
        /// Set by ApplyLoadedBands. ListManagerUpdated reads it after ending its update block to
        /// decide whether to fire InitializeLayout and notify a combo.
        /// </summary>
        private bool LoadedBandsApplied
        {
            get { return loadedBandsApplied; }
        }

        /// <summary>
        /// Copies deserialized band settings from loadedBands into the live Bands, across every
        /// property category. When the serializer's first entry is the live band zero object
        /// itself, the copy is skipped. That is the case after
        /// InitializeBandsSerializeFromBandsHelper has filled the serializer from Bands.
        /// </summary>
        internal void ApplyLoadedBandsHelper()
        {
            if (sortedBands == null || sortedBands.Count <= 0)
                return;

            if (loadedBands != null)
            {
                if (loadedBands.Count <= 0 || loadedBands[0] != SortedBands[0])
                    Bands.InitializeFrom(loadedBands, PropertyCategories.All);
            }

            // Appearance holders are initialized whether or not anything was copied.
            SortedBands.InitAppearanceHolders();
        }

        /// <summary>
        /// Pushes the deserialized band settings onto the bound bands, then invalidates rows,
        /// scroll regions and the grid element so everything is recomputed. isApplyingLayout stays
        /// true for the whole call and is cleared in finally, even on an early return.
        /// </summary>
        internal void ApplyLoadedBands()
        {
            isApplyingLayout = true;
            try
            {
                if (Grid == null || Grid.BindingContext == null)
                    return;

                // In design mode the settings are applied even without a DataSource, so the
                // designer can show bands. At run time a grid with no DataSource skips the call.
                if (Grid.DataSource == null && !Grid.DesignMode)
                    return;

                UltraGrid ultraGrid = Grid as UltraGrid;
                if (ultraGrid != null && ultraGrid.Printing_DontInitializeRows)
                    return;

                if (SortedBands.Count > 0)
                {
                    // Set before the helper runs so that ListManagerUpdated sees the bands as
                    // applied, even if no settings needed copying.
                    loadedBandsApplied = true;
                    ApplyLoadedBandsHelper();
                    // Dropped so the same deserialized settings are never copied twice. The
                    // BandsSerializer getter creates an empty serializer on its next access.
                    loadedBands = null;

                    // InitializeLayout fires only once band zero has columns, and only if it
                    // hasn't fired already. Rows are dirtied so they rebuild against the new
                    // schema.
                    if (SortedBands[0].Columns.Count > 0)
                    {
                        if (!grid.InitializeLayoutFired)
                            grid.FireInitializeLayout(new InitializeLayoutEventArgs(this));

                        if (rows != null)
                            rows.DirtyRows();
                    }

                    SortedBands.DirtyOrigins();
                    RowScrollRegions.DirtyAllVisibleRows();
                    ColScrollRegions.DirtyMetrics(false);

                    // Column scroll region metrics are initialized right away only for layouts
                    // that aren't the display layout. The display layout just has its metrics
                    // dirtied above.
                    if (!IsDisplayLayout)
                        ColScrollRegions.InitializeMetrics();

                    if (rows != null)
                        rows.BumpRowFiltersVersion();

                    DirtyGridElement(true);
                }
            }
            finally
            {
                isApplyingLayout = false;
            }
        }

        /// <summary>
        /// Bands are serialized when at least one band exists and AlwaysSerializeBandsAndColumns is
        /// set, or when any band reports settings of its own. A null bands collection yields false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBands()
        {
            if (bands != null)
            {
                if (bands.Count > 0 && AlwaysSerializeBandsAndColumns)
                    return true;

                foreach (UltraGridBand band in bands)
                {
                    if (band.ShouldSerialize())
                        return true;
                }
            }
            return false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BandsSerializer BandsSerializer
        {
            // This is the object the designer serializes band settings through, and the object
            // loaded settings land in, for ApplyLoadedBands to use later. The getter creates an
            // empty serializer on demand. During design-time serialization it can also refill the
            // serializer from the live Bands, so the saved content matches what is on screen.
            get
            {
                if (loadedBands == null)
                    loadedBands = new BandsSerializer(this);

                // An exact UltraGridLayout whose sortedBands exist and whose serializer is empty
                // gets the serializer back unchanged. A derived layout type always goes through
                // the refresh check below.
                bool keepLoadedBands = typeof(UltraGridLayout) == GetType()
                                       && sortedBands != null
                                       && loadedBands.Count <= 0;

                if (!keepLoadedBands)
                {
                    // A refresh is considered only while the designer is actively serializing a
                    // fully initialized grid and the list manager isn't being set.
                    bool reinitialize = grid != null
                                        && !grid.Initializing
                                        && grid.DesignMode
                                        && !grid.InternalInSet_ListManager
                                        && grid.IsSerializing;

                    if (reinitialize)
                    {
                        // Refills when the grid is bound. When unbound, it refills if the
                        // serializer is empty or holds any band not in Bands. Example: the
                        // serializer holds bands A and B while Bands holds only A; B fails
                        // Contains, so the serializer is rebuilt to hold just A.
                        reinitialize = Grid.BindingManager != null;

                        if (!reinitialize && loadedBands.Count <= 0)
                            reinitialize = true;

                        if (!reinitialize)
                        {
                            foreach (UltraGridBand band in loadedBands)
                            {
                                if (!Bands.Contains(band))
                                {
                                    reinitialize = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (reinitialize)
                        InitializeBandsSerializeFromBandsHelper(Bands);
                }

                return loadedBands;
            }
        }

        /// <summary>
        /// Replaces the serializer's contents with the given bands, in order. Each non-null band is
        /// flagged addedInBandsSerializer. A null collection leaves the serializer empty but still
        /// allocated.
        /// </summary>
        private void InitializeBandsSerializeFromBandsHelper(BandsCollection bands)
        {
            if (loadedBands == null)
                loadedBands = new BandsSerializer(this);

            loadedBands.Clear();

            if (bands != null)
            {
                foreach (UltraGridBand band in bands)
                {
                    loadedBands.Add(band);
                    if (band != null)
                        band.addedInBandsSerializer = true;
                }
            }
        }

        /// <summary>
        /// Empties the serializer without discarding it. The next ApplyLoadedBandsHelper then sees
        /// a count of zero.
        /// </summary>
        internal void InternalClearLoadedBands()
        {
            if (loadedBands != null)
                loadedBands.Clear();
        }

        /// <summary>
        /// Raw field access. Unlike the BandsSerializer getter, it neither creates nor refreshes
        /// the serializer and may return null.
        /// </summary>
        internal BandsSerializer LoadedBandsInternal
        {
            get { return loadedBands; }
        }

        /// <summary>
        /// Mirrors ShouldSerializeBands, so the serializer property is persisted exactly when Bands
        /// would be.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeBandsSerializer()
        {
            return ShouldSerializeBands();
        }

        /// <summary>
        /// Resets each existing band's own settings. The bands themselves stay in the collection.
        /// </summary>
        public void ResetBands()
        {
            if (bands != null)
            {
                foreach (UltraGridBand band in bands)
                    band.Reset();
            }
        }

        /// <summary>
        /// Builds the band and column structure for a data source and data member without keeping
        /// any rows. The flag makes ListManagerUpdated discard loadedBands instead of applying
        /// them. Afterwards the rows it may have loaded are cleared and unbound. The flag is set
        /// before any early return so that the finally block always has a matching reset.
        /// </summary>
        internal void ExtractDataStructure(object dataSource, string dataMember)
        {
            try
            {
                extractDataStructureOnly = true;

                if (Grid == null)
                    return;

                // The binding context hands back the binding manager for this source and member
                // pair. Its item properties then drive the band schema.
                BindingManagerBase bindingManager = Grid.BindingContext[dataSource, dataMember];
                if (bindingManager == null)
                    return;

                ListManagerUpdated(bindingManager);

                if (rows != null)
                {
                    rows.InternalClearHelper();
                    rows.UnBind();
                }
            }
            finally
            {
                extractDataStructureOnly = false;
            }
        }

        internal bool ExtractDataStructureOnly
        {
            get { return extractDataStructureOnly; }
        }

        /// <summary>
        /// Rebinds to whatever binding manager the grid currently has. A null manager takes the
        /// teardown path.
        /// </summary>
        internal void ListManagerUpdated()
        {
            if (Grid != null)
                ListManagerUpdated(Grid.BindingManager);
        }

        /// <summary>
        /// Data is shown only when the grid is bound and not in design mode. An unbound grid always
        /// yields false.
        /// </summary>
        internal bool ShouldDisplayDataFromDataSource
        {
            get
            {
                if (grid != null && grid.BindingManager != null)
                    return !grid.DesignMode;
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the layout for a new binding manager, or tears it down when the manager is
        /// null. Calc manager notifications are suspended and the grid is put in an update block
        /// for the duration. The InitializeLayout and combo notifications run after the finally, so
        /// they see the grid out of the update block.
        /// </summary>
        private void ListManagerUpdated(BindingManagerBase bindingManager)
        {
            if (grid == null)
                return;

            SuspendCalcManagerNotifications();

            // Only the call that began the update ends it. This keeps a caller's surrounding
            // BeginUpdate from being closed early.
            bool wasUpdating = grid.IsUpdating;
            if (!wasUpdating)
                grid.BeginUpdate();

            try
            {
                // Snapshots MaxBandDepth for the band build that follows.
                maxBandDepthCurrentlyEnforced = MaxBandDepth;

                if (bindingManager == null)
                {
                    if (grid != null)
                        grid.ClearActiveRow();

                    if (rows != null)
                    {
                        rows.InternalClearHelper();
                        rows.UnBind();
                        rows.Dispose();
                        rows = null;
                    }

                    if (bands != null)
                    {
                        // In design mode, or while a DataSource is still set, the bands are kept
                        // for serialization. The live bands are copied into the serializer if it
                        // is empty, then Bands is cleared rather than disposed, so the band
                        // objects survive in the serializer. Otherwise the bands are disposed.
                        bool keepBandsForSerialization = grid != null
                                                         && (grid.DesignMode || grid.DataSource != null);

                        if (keepBandsForSerialization)
                        {
                            // Reading the property, not the field, creates the serializer if
                            // needed and may refresh it first.
                            BandsSerializer serializer = BandsSerializer;
                            if ((serializer == null || serializer.Count == 0) && bands.Count > 0)
                                InitializeBandsSerializeFromBandsHelper(bands);

                            bands.Clear();
                        }
                        else
                        {
                            bands.Dispose();
                        }

                        bands = null;
                    }

                    // The fields are checked so that teardown doesn't allocate scroll regions that
                    // were never created.
                    if (colScrollRegions != null)
                    {
                        synchronizedColListsDirty = true;
                        ColScrollRegions.DirtyMetrics(true);
                    }

                    if (rowScrollRegions != null)
                        RowScrollRegions.DirtyAllVisibleRows(true);

                    BumpSortedBandsVersion();
                    DirtyGridElement(true);
                    return;
                }

                // Guarantees exactly one root band before binding. Extra bands are removed and
                // handed to InitListManager together with band zero.
                UltraGridBand[] removedBands = null;
                if (Bands.Count < 1)
                    Bands.InternalAdd(null, null, null);
                else if (Bands.Count > 1)
                    removedBands = Bands.ClearAllButBandZero();

                string dataMember = grid.DataMember;

                PropertyDescriptorCollection itemProperties = bindingManager.GetItemProperties();
                bool hasNonListProperty = false;
                string firstListPropertyName = null;

                // A property counts as a list when its type implements IList and is not an array.
                // The scan stops at the first non-list property, keeping only the name of the
                // first list property seen.
                foreach (PropertyDescriptor property in itemProperties)
                {
                    if (typeof(IList).IsAssignableFrom(property.PropertyType)
                        && !typeof(Array).IsAssignableFrom(property.PropertyType))
                    {
                        if (firstListPropertyName == null)
                            firstListPropertyName = property.Name;
                    }
                    else
                    {
                        hasNonListProperty = true;
                        break;
                    }
                }

                // When every item property is a list, the grid binds one level deeper, to the
                // first list. Example: DataMember "Orders" whose items expose only IList
                // properties "Lines" and "Notes" becomes "Orders.Lines". An empty DataMember
                // becomes just "Lines".
                if (!hasNonListProperty && firstListPropertyName != null)
                {
                    if (dataMember != null && dataMember.Length != 0)
                        dataMember = dataMember + "." + firstListPropertyName;
                    else
                        dataMember = firstListPropertyName;

                    // The binding manager is looked up again for the extended member path on
                    // Grid.DataSource.
                    bindingManager = Grid.BindingContext[Grid.DataSource, dataMember];
                }

                bands[0].InitListManager(bindingManager, dataMember, removedBands);

                // In extract-only mode the deserialized settings are thrown away rather than
                // applied, so the extracted schema stays free of them.
                if (!ExtractDataStructureOnly)
                    ApplyLoadedBands();
                else
                    loadedBands = null;
            }
            finally
            {
                ResumeCalcManagerNotifications();
                if (!wasUpdating)
                    grid.EndUpdate();
            }

            // Fires InitializeLayout only if ApplyLoadedBands applied bands and the event hasn't
            // fired already. An UltraCombo is then told its data source is ready.
            if (LoadedBandsApplied)
            {
                if (!grid.InitializeLayoutFired)
                    grid.FireInitializeLayout(new InitializeLayoutEventArgs(this));

                UltraCombo combo = grid as UltraCombo;
                if (combo != null)
                    combo.InternalDataSourceInitialized();
            }
        }

        /// <summary>
        /// Only an UltraGrid has selection strategies; any other control gets null. A strategy
        /// supplied by the Override object takes precedence. Otherwise an extended strategy is
        /// created once and cached for reuse.
        /// </summary>
        SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyCell
        {
            get
            {
                UltraGrid ultraGrid = grid as UltraGrid;
                if (ultraGrid == null)
                    return null;

                SelectionStrategyBase strategy = HasOverride
                    ? ((ISelectionStrategyProvider)overrideObj).SelectionStrategyCell
                    : null;
                if (strategy != null)
                    return strategy;

                if (selectionStrategyCell == null)
                    selectionStrategyCell = new SelectionStrategyExtended(ultraGrid);
                return selectionStrategyCell;
            }
        }

        /// <summary>
        /// Resolves the same way as the cell strategy, with its own cached instance for rows.
        /// </summary>
        SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyRow
        {
            get
            {
                UltraGrid ultraGrid = grid as UltraGrid;
                if (ultraGrid == null)
                    return null;

                SelectionStrategyBase strategy = HasOverride
                    ? ((ISelectionStrategyProvider)overrideObj).SelectionStrategyRow
                    : null;
                if (strategy != null)
                    return strategy;

                if (selectionStrategyRow == null)
                    selectionStrategyRow = new SelectionStrategyExtended(ultraGrid);
                return selectionStrategyRow;
            }
        }

        /// <summary>
        /// Resolves the same way as the cell strategy, with its own cached instance for group-by
        /// rows.
        /// </summary>
        SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyGroupByRow
        {
            get
            {
                UltraGrid ultraGrid = grid as UltraGrid;
                if (ultraGrid == null)
                    return null;

                SelectionStrategyBase strategy = HasOverride
                    ? ((ISelectionStrategyProvider)overrideObj).SelectionStrategyGroupByRow
                    : null;
                if (strategy != null)
                    return strategy;

                if (selectionStrategyGroupByRow == null)
                    selectionStrategyGroupByRow = new SelectionStrategyExtended(ultraGrid);
                return selectionStrategyGroupByRow;
            }
        }

        /// <summary>
        /// Resolves the same way as the cell strategy, with its own cached instance for columns.
        /// </summary>
        SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyColumn
        {
            get
            {
                UltraGrid ultraGrid = grid as UltraGrid;
                if (ultraGrid == null)
                    return null;

                SelectionStrategyBase strategy = HasOverride
                    ? ((ISelectionStrategyProvider)overrideObj).SelectionStrategyColumn
                    : null;
                if (strategy != null)
                    return strategy;

                if (selectionStrategyColumn == null)
                    selectionStrategyColumn = new SelectionStrategyExtended(ultraGrid);
                return selectionStrategyColumn;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public RowsCollection Rows
        {
            // Creates the root rows collection on first access, tied to band zero. It is marked
            // dirty so EnsureNotDirty rebuilds it from the data, and InitializeRowsCollection
            // fires once for the new collection.
            get
            {
                if (rows == null)
                {
                    rows = RowsCollection.CreateEmptyRowsCollection();
                    rows.Initialize(Bands[0], null, null);
                    rows.DirtyRows();
                    rows.FireInitializeRowsCollection();
                }
                return rows;
            }
        }

        /// <summary>
        /// Lets callers check for the rows collection without the Rows getter creating one.
        /// </summary>
        internal bool IsRowsCollectionAllocated
        {
            get { return rows != null; }
        }

        /// <summary>
        /// May return null. Use this where creating the rows collection as a side effect must be
        /// avoided.
        /// </summary>
        internal RowsCollection RowsIfAllocated
        {
            get { return rows; }
        }

        /// <summary>
        /// Does nothing unless the rows collection exists and is dirty. After a resync, an
        /// UltraGrid gets its pending temporary active row assigned.
        /// </summary>
        internal void EnsureRowsSyncedWithDataSource()
        {
            if (rows != null && rows.IsRowsDirty)
            {
                rows.EnsureNotDirty();

                UltraGrid ultraGrid = grid as UltraGrid;
                if (ultraGrid != null)
                    ultraGrid.EnsureTempActiveRowAssigned();
            }
        }

        /// <summary>
        /// The next Rows access builds a fresh, empty collection.
        /// </summary>
        internal void DisposeRows()
        {
            if (rows != null)
            {
                rows.Dispose();
                rows = null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal ViewStyleBase ViewStyleImpl
        {
            // Chooses and caches the view style object, and this getter never clears the cache.
            // Controls other than UltraGrid always use the single-band style, and a null grid is
            // treated like an UltraGrid. In MultiBand, Horizontal and Vertical map to their own
            // styles and any other band style maps to the multi-band group-by style. In
            // single-band mode, OutlookGroupBy picks the single group-by style and anything else
            // picks plain single.
            get
            {
                if (viewStyleImpl == null)
                {
                    if (grid == null || grid is UltraGrid)
                    {
                        if (viewStyle == Infragistics.Win.UltraWinGrid.ViewStyle.MultiBand)
                        {
                            if (viewStyleBand == Infragistics.Win.UltraWinGrid.ViewStyleBand.Horizontal)
                                viewStyleImpl = new ViewStyleHorizontal(this);
                            else if (viewStyleBand == Infragistics.Win.UltraWinGrid.ViewStyleBand.Vertical)
                                viewStyleImpl = new ViewStyleVertical(this);
                            else
                                viewStyleImpl = new ViewStyleOutlookGroupBy(this);
                        }
                        else if (this.ViewStyleBand == Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy)
                        {
                            viewStyleImpl = new ViewStyleOutlookGroupBySingle(this);
                        }
                        else
                        {
                            viewStyleImpl = new ViewStyleSingle(this);
                        }
                    }
                    else
                    {
                        viewStyleImpl = new ViewStyleSingle(this);
                    }
                }
                return viewStyleImpl;
            }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_Override")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraGridOverride Override
        {
            // Created on first access and hooked to SubObjectPropChangeHandler, so changes inside
            // it propagate to the layout. Setting null makes HasOverride false, and the next get
            // creates a fresh object.
            get
            {
                if (overrideObj == null)
                {
                    overrideObj = new UltraGridOverride(this);
                    overrideObj.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return overrideObj;
            }
            set
            {
                if (value != overrideObj)
                {
                    overrideObj = value;
                    NotifyPropChange(PropertyIds.Override, null);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasOverride
        {
            // Checks for an override without creating one. The selection strategy getters rely on
            // it.
            get { return overrideObj != null; }
        }

        internal UltraGridOverride OverrideInternal
        {
            get { return overrideObj; }
        }

        /// <summary>
        /// Persisted only when an override exists and holds non-default settings.
        /// </summary>
        protected bool ShouldSerializeOverride()
        {
            return HasOverride && overrideObj.ShouldSerialize();
        }

        public void ResetOverride()
        {
            if (HasOverride)
                overrideObj.Reset();
        }

        [LocalizedDescription("LD_UltraGridLayout_P_ValueLists")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ValueListsCollection ValueLists
        {
            // Created on first access, sharing the layout's Appearances collection, and hooked for
            // property change notification.
            get
            {
                if (valuelists == null)
                {
                    valuelists = new ValueListsCollection(Appearances);
                    valuelists.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return valuelists;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeValueLists()
        {
            // Persisted only when the collection exists and has at least one value list.
            return HasValueLists && valuelists.Count > 0;
        }

        /// <summary>
        /// Clears the entries but keeps the collection and its event hookup.
        /// </summary>
        public void ResetValueLists()
        {
            if (valuelists != null)
                valuelists.Clear();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasValueLists
        {
            get { return valuelists != null; }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_GroupByBox")]
        [LocalizedCategory("LC_Display")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupByBox GroupByBox
        {
            // Created on first access and hooked for property change notification.
            get
            {
                if (groupByBox == null)
                {
                    groupByBox = new GroupByBox(this);
                    groupByBox.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return groupByBox;
            }
        }

        /// <summary>
        /// HasGroupByBox is checked first so that a serialization check doesn't create the box.
        /// </summary>
        protected bool ShouldSerializeGroupByBox()
        {
            return HasGroupByBox && this.GroupByBox.ShouldSerialize();
        }

        public void ResetGroupByBox()
        {
            if (HasGroupByBox)
                this.GroupByBox.Reset();
        }

        internal bool HasGroupByBox
        {
            get { return groupByBox != null; }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_AddNewBox")]
        [LocalizedCategory("LC_Display")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AddNewBox AddNewBox
        {
            // Created on first access and hooked for property change notification.
            get
            {
                if (addNewBox == null)
                {
                    addNewBox = new AddNewBox(this);
                    addNewBox.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return addNewBox;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAddNewBox
        {
            get { return addNewBox != null; }
        }

        protected bool ShouldSerializeAddNewBox()
        {
            // Persisted only when the box exists and holds non-default settings.
            return HasAddNewBox && addNewBox.ShouldSerialize();
        }

        public void ResetAddNewBox()
        {
            if (HasAddNewBox)
                addNewBox.Reset();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridBase Grid
        {
            get { return grid; }
        }

        internal UIElementBorderStyle BorderStyleResolved
        {
            // Returns the cached resolved border style when there is one. On a miss it resolves
            // from the control area role, the explicit setting, and a default of Solid for print
            // layouts or InsetSoft otherwise, then caches the result.
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyleLayout, out value))
                {
                    StyleUtils.Role role = StyleUtils.GetControlAreaRole(this);
                    UIElementBorderStyle borderStyleSetting = BorderStyle;
                    UIElementBorderStyle defaultBorderStyle = IsPrintLayout
                        ? UIElementBorderStyle.Solid
                        : UIElementBorderStyle.InsetSoft;

                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderStyleLayout,
                                                                     role, borderStyleSetting, defaultBorderStyle);
                }
                return (UIElementBorderStyle)value;
            }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_BorderStyle")]
        [LocalizedCategory("LC_Display")]
        public UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                // The value is validated only when it differs from the current one. An undefined
                // enum value throws and leaves the field unchanged.
                if (value != borderStyle)
                {
                    if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_163"));

                    borderStyle = value;
                    NotifyPropChange(PropertyIds.BorderStyle, null);
                }
            }
        }

        protected bool ShouldSerializeBorderStyle()
        {
            // Default is the unset state and is not persisted.
            return borderStyle != UIElementBorderStyle.Default;
        }

        public void ResetBorderStyle()
        {
            BorderStyle = UIElementBorderStyle.Default;
        }

        [LocalizedDescription("LD_UltraGridLayout_P_InterBandSpacing")]
        [LocalizedCategory("LC_Display")]
        public int InterBandSpacing
        {
            get { return interBandSpacing; }
            set
            {
                // Negative spacing throws, and zero is accepted. 5 is the value that Reset
                // restores and that isn't persisted.
                if (value != interBandSpacing)
                {
                    if (value < 0)
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_163"),
                                                              SR.GetString("LE_ArgumentOutOfRangeException_332"));

                    interBandSpacing = value;
                    NotifyPropChange(PropertyIds.InterBandSpacing, null);
                }
            }
        }

        protected bool ShouldSerializeInterBandSpacing()
        {
            return interBandSpacing != 5;
        }

        public void ResetInterBandSpacing()
        {
            InterBandSpacing = 5;
        }

        [LocalizedDescription("LD_UltraGridLayout_P_MaxColScrollRegions")]
        [LocalizedCategory("LC_Behavior")]
        public int MaxColScrollRegions
        {
            get
            {
                // ResizeAllColumns caps the visible value at 1 whatever was stored. Serialization
                // still looks at the stored field. Example: a stored value of 3 under
                // ResizeAllColumns reads as 1 but is persisted as 3.
                if (this.AutoFitStyle == Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns)
                    return 1;
                return maxColScrollRegions;
            }
            set
            {
                // The range is checked before the equality test, so zero or a negative value
                // always throws. 10 is the value that Reset restores and that isn't persisted.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_165"),
                                                          SR.GetString("LE_ArgumentOutOfRangeException_333"));

                if (value != maxColScrollRegions)
                {
                    maxColScrollRegions = value;
                    NotifyPropChange(PropertyIds.MaxColScrollRegions, null);
                }
            }
        }

        protected bool ShouldSerializeMaxColScrollRegions()
        {
            return maxColScrollRegions != 10;
        }

        public void ResetMaxColScrollRegions()
        {
            MaxColScrollRegions = 10;
        }

        [LocalizedDescription("LD_UltraGridLayout_P_MaxRowScrollRegions")]
        [LocalizedCategory("LC_Behavior")]
        public int MaxRowScrollRegions
        {
            get { return maxRowScrollRegions; }
            set
            {
                // Same rule as the column limit: zero or a negative value throws, and 10 is the
                // default. The auto-fit cap doesn't apply to rows.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_167"),
                                                          SR.GetString("LE_ArgumentOutOfRangeException_333"));

                if (value != maxRowScrollRegions)
                {
                    maxRowScrollRegions = value;
                    NotifyPropChange(PropertyIds.MaxRowScrollRegions, null);
                }
            }
        }

        protected bool ShouldSerializeMaxRowScrollRegions()
        {
            return maxRowScrollRegions != 10;
        }

        public void ResetMaxRowScrollRegions()
        {
            MaxRowScrollRegions = 10;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color RowConnectorColorResolved
        {
            get
            {
                object value;
                // Cached. On a miss, Color.Empty is passed as the not-set value and
                // SystemColors.ControlDark as the fallback.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.RowConnectorColor, out value))
                {
                    value = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.RowConnectorColor,
                                                          rowConnectorColor, Color.Empty, SystemColors.ControlDark);
                }
                return (Color)value;
            }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_RowConnectorColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color RowConnectorColor
        {
            get { return rowConnectorColor; }
            set
            {
                if (value != rowConnectorColor)
                {
                    rowConnectorColor = value;
                    NotifyPropChange(PropertyIds.RowConnectorColor, null);
                }
            }
        }

        /// <summary>
        /// Color.Empty is the unset state and is not persisted.
        /// </summary>
        protected bool ShouldSerializeRowConnectorColor()
        {
            return rowConnectorColor != Color.Empty;
        }

        public void ResetRowConnectorColor()
        {
            RowConnectorColor = Color.Empty;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RowConnectorStyle RowConnectorStyleResolved
        {
            get
            {
                object value;
                // Cached. On a miss, Default is passed as the not-set value and Dotted as the
                // fallback.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.RowConnectorStyle, out value))
                {
                    value = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.RowConnectorStyle,
                                                          rowConnectorStyle,
                                                          Infragistics.Win.UltraWinGrid.RowConnectorStyle.Default,
                                                          Infragistics.Win.UltraWinGrid.RowConnectorStyle.Dotted);
                }
                return (RowConnectorStyle)value;
            }
        }

        [LocalizedDescription("LD_UltraGridLayout_P_RowConnectorStyle")]
        [LocalizedCategory("LC_Appearance")]
        public RowConnectorStyle RowConnectorStyle
        {
            get { return rowConnectorStyle; }
            set
            {
                if (value != rowConnectorStyle)
                {
                    // An undefined enum value throws before the field changes.
                    if (!Enum.IsDefined(typeof(RowConnectorStyle), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_ArgumentException_168"));

                    rowConnectorStyle = value;
                    NotifyPropChange(PropertyIds.RowConnectorStyle, null);
                }
            }
        }

        protected bool ShouldSerializeRowConnectorStyle()
        {
            return rowConnectorStyle != Infragistics.Win.UltraWinGrid.RowConnectorStyle.Default;
        }

        public void ResetRowConnectorStyle()
        {
            this.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Default;
        }

        [LocalizedDescription("LD_UltraGridLayout_P_AutoFitColumns")]
        [LocalizedCategory("LC_Behavior")]
        [Obsolete("Use AutoFitStyle property instead", false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoFitColumns
        {
            // Maps the obsolete flag onto AutoFitStyle. The getter reads false under
            // ExtendLastColumn. Setting false under ExtendLastColumn switches the style to None.
            get { return this.AutoFitStyle == Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns; }
            set
            {
                this.AutoFitStyle = value
                    ? Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns
                    : Infragistics.Win.UltraWinGrid.AutoFitStyle.None;
            }
        }

        /// <summary>
        /// Resets each band's record of how far the last auto-fit adjustment was fully applied.
        /// Null entries are skipped, and nothing happens before sortedBands exists.
        /// </summary>
        internal void ResetAutoFit_ColumnLastAdjustmentFullyAppliedToIndex()
        {
            if (sortedBands != null)
            {
                for (int index = 0; index < sortedBands.Count; index++)
                {
                    UltraGridBand band = sortedBands[index];
                    if (band != null)
                        band.ResetAutoFit_ColumnLastAdjustmentFullyAppliedToIndex();
                }
            }
        }

        protected bool ShouldSerializeAutoFitColumns()
        {
            // Never persisted. AutoFitStyle carries the value instead.
            return false;
        }

        public void ResetAutoFitColumns()
        {
            ResetAutoFitStyle();
        }

        [LocalizedDescription("LD_UltraGridLayout_P_AutoFitStyle")]
        [LocalizedCategory("LC_Behavior")]
        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set
            {
                if (value != autoFitStyle)
                {
                    // Validated only on change. Both the style and the obsolete bool derived from
                    // it raise change notifications.
                    GridUtils.ValidateEnum(typeof(AutoFitStyle), value);
                    autoFitStyle = value;
                    NotifyPropChange(PropertyIds.AutoFitStyle);
                    NotifyPropChange(PropertyIds.AutoFitColumns);
                }
            }
        }

        internal bool AutoFitAllColumns
        {
            get { return this.AutoFitStyle == Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns; }
        }

        internal bool AutoFitExtendLastColumn
        {
            // Extend-last-column fitting applies only with ExtendLastColumn, allocated column
            // scroll regions, and exactly one region. Example: two column scroll regions give
            // false, and so do regions that were never allocated.
            get
            {
                if (this.AutoFitStyle == Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn
                    && ColScrollRegionsAllocated)
                {
                    return ColScrollRegions.Count == 1;
                }
                return false;
            }
        }
    }
}
