/*
 * Covers a band's row-layout groups and row-layout style, the band's role as the root
 * ILayoutGroup, override-based settings, drag-drop indicator resolution and calc-network
 * registration. Setting RowLayoutStyle switches UseRowLayout, marks cached row-layout data dirty
 * and raises a property change. Every column and group row-layout info gets its ParentGroup
 * resolved against this band's Groups, first by key and then by index. The layout manager treats
 * the band as the outermost group, so only items whose parent is the band count as its children.
 * Most resolved properties check the band override, then the layout override, then a built-in
 * default, and several cache their results through StyleUtils.
 */
namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Drawing.Design;

    using Infragistics.Win;
    using Infragistics.Win.AppStyling;

    using Infragistics.Win.UltraWinGrid.Design;
    using Infragistics.Win.Layout;

    using System.ComponentModel;

    using Infragistics.Shared;

    public partial class UltraGridBand : KeyedSubObjectBase, ISelectionStrategyProvider, System.Runtime.Serialization.ISerializable, Infragistics.Win.Layout.ILayoutGroup
    {
        #region SerializedGroupId
        /// <summary>
        /// Returns null for a null group. Otherwise builds an id from the group's Index and Key,
        /// always through the band that owns the group.
        /// </summary>
        internal SerializedGroupID GetSerializedGroupId( UltraGridGroup group )
        {
            if ( null == group )
                return null;

            // A group from another band is handed to that band, so the index in the id is always
            // relative to the group's own band.
            if ( this != group.Band )
                return group.Band.GetSerializedGroupId( group );

            int groupIndex = group.Index;
            SerializedGroupID serializedID = new SerializedGroupID( groupIndex, group.Key );

            return serializedID;
        }
        #endregion SerializedGroupId

        #region GetSummaryLayoutManagerHelper

        /// <summary>
        /// Copies every item in srcLM into destLM, keeping each item's constraint from srcLM.
        /// Summary items are rebuilt around the given context, group items are rebuilt with a new
        /// grid-bag manager filled by recursion, and all other items are added as they are. Items
        /// are only added to destLM, never cleared from it.
        /// </summary>
        private static void GetSummaryLayoutManagerHelper( SummaryDisplayAreaContext context, LayoutManagerBase srcLM, LayoutManagerBase destLM )
        {
            foreach ( ILayoutItem item in srcLM.LayoutItems )
            {
                if ( item is SummaryLayoutItem )
                {
                    SummaryLayoutItem summaryItem = (SummaryLayoutItem)item;
                    if ( null != summaryItem )
                        destLM.LayoutItems.Add( new SummaryLayoutItem( summaryItem.Column, context ), srcLM.LayoutItems.GetConstraint( summaryItem ) );
                }
                else if ( item is GroupLayoutItemSummaryContent )
                {
                    GroupLayoutItemSummaryContent groupItem = (GroupLayoutItemSummaryContent)item;
                    LayoutManagerBase srcGroupLM = groupItem.LayoutManager;
                    // Each nested group gets its own new manager, so its summary items are also
                    // rebuilt for the context instead of sharing the source group's manager.
                    LayoutManagerBase destGroupLM = CreateGridBagLayoutManager( );

                    // Copy the group's contents recursively.
                    GetSummaryLayoutManagerHelper( context, srcGroupLM, destGroupLM );

                    GroupLayoutItemSummaryContent newGroupItem = new GroupLayoutItemSummaryContent( groupItem.Group, destGroupLM );
                    // The constraint is looked up with the source item, because newGroupItem has
                    // never been added to srcLM.
                    object constraint = srcLM.LayoutItems.GetConstraint( item );
                    destLM.LayoutItems.Add( newGroupItem, constraint );
                }
                else
                {
                    // Items that are neither summaries nor groups are added as the same instance,
                    // so srcLM and destLM share them.
                    destLM.LayoutItems.Add( item, srcLM.LayoutItems.GetConstraint( item ) );
                }
            }
        }

        #endregion GetSummaryLayoutManagerHelper

        #region Groups

        /// <summary>
        /// Builds the list of groups to show. In ColumnLayout and GroupLayout it returns the
        /// layout-visible groups from GetLayoutVisibleGroups(true). For None, or any other value,
        /// it goes on to the classic rules: null in card view, every group in Groups in collection
        /// order when GroupsDisplayed is set, and null otherwise.
        /// </summary>
        private System.Collections.Generic.List<UltraGridGroup> GetVisibleGroupsList()
        {
            switch( this.RowLayoutStyle )
            {
                case RowLayoutStyle.None:
                    break;
                case RowLayoutStyle.ColumnLayout:
                case RowLayoutStyle.GroupLayout:
                    UltraGridGroup[] visibleGroupHeaders = this.GetLayoutVisibleGroups( true );
                    return new System.Collections.Generic.List<UltraGridGroup>( visibleGroupHeaders );
            }
            
            // In card view the classic path returns no list at all.
            if ( this.CardView )
                return null;

            if ( this.GroupsDisplayed && this.Groups != null )
            {
                // The list starts with the group count as its capacity, and every group is copied
                // without any visibility filter.
                System.Collections.Generic.List<UltraGridGroup> groupsList = new System.Collections.Generic.List<UltraGridGroup>( this.Groups.Count );                
                foreach ( UltraGridGroup group in this.Groups )
                {
                    groupsList.Add( group );
                }

                return groupsList;
            }

            return null;
        }

        #endregion Groups

        #region GroupsVersion

        internal int GroupsVersion { get { return this.groupsVersion; } }
        #endregion GroupsVersion

        #region InitRowLayoutColumnInfo

        /// <summary>
        /// Resolves ParentGroup for each column's RowLayoutColumnInfo and each group's
        /// RowLayoutGroupInfo. It reads the backing fields, so a collection that hasn't been
        /// assigned is skipped.
        /// </summary>
        private void InitRowLayoutColumnInfo()
        {
            // Initialize the columns.
            //
            if ( null != this.columns )
            {
                foreach ( UltraGridColumn column in this.columns )
                    this.InitRowLayoutColumnInfo( column.RowLayoutColumnInfo );
            }

            if ( null != this.groups )
            {
                foreach ( UltraGridGroup group in this.groups )
                    this.InitRowLayoutColumnInfo( group.RowLayoutGroupInfo );
            }
        }

        private void InitRowLayoutColumnInfo( RowLayoutColumnInfo rowLayoutColumnInfo )
        {
            // Instance form of the static resolver, with this band as the source of groups.
            InitRowLayoutColumnInfo( rowLayoutColumnInfo, this );
        }

        /// <summary>
        /// Resolves the parent group of the specified row-layout info from the groups of the band.
        /// </summary>
        internal static void InitRowLayoutColumnInfo( RowLayoutColumnInfo rowLayoutColumnInfo,
            UltraGridBand band )
        {
            // The key wins over the index. If ParentGroupKey is set and exists in Groups, that
            // group is used. Otherwise ParentGroupIndex is used when it is in the range [0,
            // Count). Otherwise ParentGroup is cleared. Example with 3 groups: an unknown key and
            // index 2 gives Groups[2], while index 3 or -1 gives null.
            if ( rowLayoutColumnInfo.ParentGroupKey != null &&
                band.Groups.Exists( rowLayoutColumnInfo.ParentGroupKey ) )
                rowLayoutColumnInfo.ParentGroup = band.Groups[rowLayoutColumnInfo.ParentGroupKey];
            else if ( rowLayoutColumnInfo.ParentGroupIndex >= 0
                && rowLayoutColumnInfo.ParentGroupIndex < band.Groups.Count )
                rowLayoutColumnInfo.ParentGroup =
                    band.Groups[rowLayoutColumnInfo.ParentGroupIndex];
            else
                rowLayoutColumnInfo.ParentGroup = null;
        }

        #endregion InitRowLayoutColumnInfo

        #region GetVisibleGroupHeaders

        /// <summary>
        /// Calls VerifyRowLayoutCache before returning the cached header collection, so callers
        /// never see a list built for an older layout.
        /// </summary>
        internal HeadersCollection LayoutOrderedVisibleGroupHeaders
        {
            get 
            {
                this.VerifyRowLayoutCache();
                return this.layoutOrderedVisibleGroupHeaders; 
            }
        }
        #endregion GetVisibleGroupHeaders

        #region LevelCountResolved

        /// <summary>
        /// GroupLayout always reports a single level. Every other style reports LevelCount.
        /// Example: with LevelCount 3, ColumnLayout gives 3 and GroupLayout gives 1.
        /// </summary>
        internal int LevelCountResolved
        {
            get 
            { 
                if ( this.RowLayoutStyle == RowLayoutStyle.GroupLayout )
                    return 1;

                return LevelCount;
            }
        }

        #endregion LevelCountResolved

        #region ShouldAddGroupHeaderToCellArea
        /// <summary>
        /// Returns true if the group header should be added to the band's first row's cell area.
        /// </summary>
        internal static bool ShouldAddGroupHeaderToCellArea( UltraGridGroup group )
        {
            // Outside card view, a Left or Right label puts the group header in the cell area. In
            // card view, Top or Bottom does instead. Every other combination returns false.
            // Example: a Top label in a normal band gives false, and the same label in card view
            // gives true.
            LabelPosition labelPosition = group.RowLayoutGroupInfo.LabelPositionResolved;
            if ( !group.Band.CardView &&
                ( labelPosition == Infragistics.Win.UltraWinGrid.LabelPosition.Left
                || labelPosition == Infragistics.Win.UltraWinGrid.LabelPosition.Right ) )
                return true;
            else if ( group.Band.CardView &&
                ( labelPosition == Infragistics.Win.UltraWinGrid.LabelPosition.Top
                || labelPosition == Infragistics.Win.UltraWinGrid.LabelPosition.Bottom ) )
                return true;
            else
                return false;
        }
        #endregion ShouldAddGroupHeaderToCellArea

        #region ShouldIncludeInLayout

        /// <summary>
        /// None excludes everything, and ColumnLayout includes only columns, so groups are left
        /// out. GroupLayout includes columns and groups alike, but when getRootItemsOnly is set it
        /// keeps only items with no ParentGroup. Any other value includes the item.
        /// </summary>
        private bool ShouldIncludeInLayout( IProvideRowLayoutColumnInfo iProvideRowLayoutColumnInfo,
            bool getRootItemsOnly )
        {
            switch ( this.RowLayoutStyle )
            {
                case RowLayoutStyle.None:
                    return false;
                case RowLayoutStyle.ColumnLayout:
                    return iProvideRowLayoutColumnInfo is UltraGridColumn;
                case RowLayoutStyle.GroupLayout:
                    if ( getRootItemsOnly )
                        return iProvideRowLayoutColumnInfo.RowLayoutColumnInfo.ParentGroup == null;
                    return true;
                default:
                    return true;
            }
        }

        #endregion ShouldIncludeInLayout

        #region RowLayoutStyle

        /// <summary>
        /// Determines how the row layout functionality is applied to this band.
        /// </summary>
        [LocalizedDescription("LDR_UltraGridBand_P_RowLayoutStyle")]
        public Infragistics.Win.UltraWinGrid.RowLayoutStyle RowLayoutStyle
        {
            get { return this.rowLayoutStyle; }
            set
            {

                // Assigning the current value does nothing: no validation, no cache dirtying and
                // no notification.
                if (this.rowLayoutStyle != value)
                {
                    // Validation happens before the field is written, so an undefined value throws
                    // InvalidEnumArgumentException and leaves the old style in place.
                    if (!Enum.IsDefined(typeof(Infragistics.Win.UltraWinGrid.RowLayoutStyle), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("RowLayoutStyle", (int)value, typeof(Infragistics.Win.UltraWinGrid.RowLayoutStyle));

                    this.rowLayoutStyle = value;

                    // None turns UseRowLayout off without dirtying the row-layout cache. Both
                    // layout styles and any other value turn it on and dirty the cached row-layout
                    // info.
                    switch ( this.rowLayoutStyle )
                    {
                        case RowLayoutStyle.None:
                            this.SetUseRowLayoutNoWarning( false );
                            break;
                        case RowLayoutStyle.ColumnLayout:
                        case RowLayoutStyle.GroupLayout:
                            this.SetUseRowLayoutNoWarning( true );
                            this.DirtyRowLayoutCachedInfo();
                            break;
                        default:
                            this.SetUseRowLayoutNoWarning( true );
                            this.DirtyRowLayoutCachedInfo();
                            break;
                    }
                    // These three steps run on every real change, including a change to None.
                    this.BumpFixedHeadersVerifyVersion(true);
                    this.DirtyCachedContainsCheckboxOnTopOrBottom();
                    this.NotifyPropChange( PropertyIds.RowLayoutStyle );
                }
            }
        }

        /// <summary>
        /// Resets RowLayoutStyle to its default value.
        /// </summary>
        public void ResetRowLayoutStyle()
        {
            // None is the default, matching ShouldSerializeRowLayoutStyle below.
            this.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.None;
        }

        /// <summary> 
        /// Used by property browser to determine if RowLayoutStyle should be persisted.
        /// </summary>
        protected bool ShouldSerializeRowLayoutStyle() 
        {
            // The style is persisted only when it differs from None.
            return ( this.RowLayoutStyle != Infragistics.Win.UltraWinGrid.RowLayoutStyle.None );
        }

        #region SetUseRowLayoutNoWarning

        /// <summary>
        /// The single place where the RowLayoutStyle setter writes UseRowLayout.
        /// </summary>
        private void SetUseRowLayoutNoWarning( bool useRowLayout )
        {
            this.UseRowLayout = useRowLayout;
        }

        #endregion SetUseRowLayoutNoWarning

        #endregion RowLayoutStyle

		#region Refactored Layout.ILayoutGroup Implementation
		//Private ILayoutGroup Implementations
        System.Collections.Hashtable Layout.ILayoutGroup.GetResolvedGCs( System.Collections.Hashtable allConstraints )
        {

        	// Keeps only the constraints that belong to this band's root-level visible items. An
        	// item with no entry in allConstraints gets a null from the Hashtable and is left out
        	// of the result.
        	System.Collections.Generic.List<ILayoutItem> list = ((ILayoutGroup)this).GetVisibleLayoutItems();           
            
			System.Collections.Hashtable result = new System.Collections.Hashtable();
			foreach (ILayoutItem layoutItem in list)
			{
				// Entries in allConstraints are cast directly to GridBagConstraint, so each stored
				// value has to be one.
				Layout.GridBagConstraint gbc = (Layout.GridBagConstraint)allConstraints[layoutItem];
				if (gbc != null)
					result[layoutItem] = gbc;
			}

			return result;
        }
        
        System.Collections.Generic.List<ILayoutItem> Layout.ILayoutGroup.GetVisibleLayoutItems()
        {
            // The visible items come from the grid's design-time GridBagLayoutDragManager, reached
            // through IGridDesignInfo on Layout.Grid.
            Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo gridDesignInfo = this.Layout.Grid;
            Infragistics.Win.Layout.ILayoutItem[] allUsedLayoutItems = gridDesignInfo.GridBagLayoutDragStrategy.GridBagLayoutDragManager.GetVisibleLayoutItems();

			System.Collections.Generic.List<ILayoutItem> rootLayoutItems = new System.Collections.Generic.List<ILayoutItem>();

            // SSP 1/15/03 - Row Layout Functionality
            // 
            foreach ( Infragistics.Win.Layout.ILayoutItem itm in allUsedLayoutItems )
            {
                Infragistics.Win.Layout.ILayoutChildItem childItem = itm as Infragistics.Win.Layout.ILayoutChildItem;

                Infragistics.Win.Layout.ILayoutGroup parentGroup = childItem.ParentGroup;

                // Only items whose ParentGroup is this band are root items. Items nested in a
                // group report that group as their parent and are excluded.
                if ( this == parentGroup )
                    rootLayoutItems.Add( itm );
            }

            return rootLayoutItems;
        }

        Infragistics.Win.Layout.ILayoutItem Layout.ILayoutGroup.GetLayoutItem()
        {
            // The band is the outermost container, so it has no layout item of its own.
            return null;
        }

        System.Drawing.Size Layout.ILayoutGroup.LabelSpanSize
        {
            // The band shows no group label, so the label takes up no space.
            get { return System.Drawing.Size.Empty; }
        }

        System.Drawing.Point Layout.ILayoutGroup.OriginToAbsolute( System.Drawing.Point clientOrigin, UIElement containerElement )
        {
            // As the root group, the band adds no offset, so both conversions return the point
            // unchanged.
            return clientOrigin;
        }
        
        System.Drawing.Point Layout.ILayoutGroup.OriginToClient( System.Drawing.Point absoluteOrigin, UIElement containerElement )
        {
            return absoluteOrigin;
        }

		#endregion //Refactored Implementation of Layout.ILayoutGroup

		#region ActiveCellBorderThicknessResolved

		/// <summary>
		/// Returns the cached value when there is one. Otherwise it uses the band override if that
		/// was set explicitly, then the layout override, then 1, and caches the result. Example: no
		/// band setting and a layout override of 2 gives 2.
		/// </summary>
		internal int ActiveCellBorderThicknessResolved
		{
			get
			{
				object val;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.ActiveCellBorderThickness, out val ) )
				{
					const int defaultValue = 1;

					int newVal = defaultValue;

                    if ( this.HasOverride && this.Override.ShouldSerializeActiveCellBorderThickness( ) )
                        newVal = this.Override.ActiveCellBorderThickness;
                    else if ( null != this.Layout && this.Layout.HasOverride && this.Layout.Override.ShouldSerializeActiveCellBorderThickness( ) )
                        newVal = this.Layout.Override.ActiveCellBorderThickness;

					// The value returned and stored by StyleUtils is what the getter returns, so
					// later reads hit the cache and skip the override checks.
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.ActiveCellBorderThickness, newVal, defaultValue, defaultValue );
				}

				return (int)val;
			}
		}

		#endregion ActiveCellBorderThicknessResolved

		#region DragDropIndicatorBrushColorResolved

		/// <summary>
		/// Uses the same chain as the border thickness, but for the Color of
		/// DragDropIndicatorSettings. An explicitly set band color wins, then the layout's, then
		/// DragDropIndicatorSettings.DEFAULT_COLOR.
		/// </summary>
		internal System.Drawing.Color DragDropIndicatorBrushColorResolved
		{
			get
			{
				object val;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragDropIndicatorColor, out val ) )
				{
					System.Drawing.Color newVal = DragDropIndicatorSettings.DEFAULT_COLOR;

					// First check the band's override.
					if ( this.HasOverride && this.Override.HasDragDropIndicatorSettings && this.Override.DragDropIndicatorSettings.ShouldSerializeColor( ) )
						newVal = this.Override.DragDropIndicatorSettings.Color;
					// Then check the layout override.
					else if ( null != this.layout && this.layout.HasOverride && this.layout.Override.HasDragDropIndicatorSettings && this.layout.Override.DragDropIndicatorSettings.ShouldSerializeColor( ) )
						newVal = this.layout.Override.DragDropIndicatorSettings.Color;

					// The resolved color is cached with Color.Empty as the default arguments. The
					// next read returns the cached value.
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorColor, newVal, System.Drawing.Color.Empty, System.Drawing.Color.Empty );
				}

				return (System.Drawing.Color)val;
			}
		}

		#endregion DragDropIndicatorBrushColorResolved

		#region DefaultDropIndicatorArrowImageResolved

		/// <summary>
		/// Returns null when the layout has no UltraGrid. An empty color selects the plain default
		/// arrow. Any other color selects the colorizable arrow, so the color can be applied to it.
		/// </summary>
		private System.Drawing.Image DefaultDropIndicatorArrowImageResolved( System.Drawing.Color resolvedColor )
		{
			UltraGrid grid = ( null == layout ? null : layout.Grid as UltraGrid );
			if ( null == grid )
				return null;

			if ( resolvedColor.IsEmpty )
				return grid.DefaultDropIndicatorDownArrowImage;

			return grid.ColorizableDropIndicatorDownArrowImage;
		}

		#endregion DefaultDropIndicatorArrowImageResolved

		#region DragDropIndicatorSettingsResolved
		
		/// <summary>
		/// The resolved <see cref="UltraGridOverride.DragDropIndicatorSettings"/>.
		/// </summary>
        // DragDropIndicatorSettings should not be browsable otherwise it'll lead to an exception
        // when user is using the MultiUltraGrid control.
        // 
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DragDropIndicatorSettings DragDropIndicatorSettingsResolved
		{
			get
			{
				object imageTop;
				object imageRight;
				object imageLeft;
				object imageBottom;

				// If even one of the four images is cached, the settings are rebuilt only from the
				// cached values, and uncached images come back as null.
				bool anyCached = false;
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragDropIndicatorImageBottom, out imageBottom ) ) 
					anyCached = true;
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragDropIndicatorImageLeft, out imageLeft ) )
					anyCached = true;
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragDropIndicatorImageRight, out imageRight ) )
					anyCached = true;
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragDropIndicatorImageTop, out imageTop ) )
					anyCached = true;

				if ( anyCached )
				{
					bool shouldColorizeImage = false;

					// Colorizing is turned on only when the cached top image is the grid's
					// colorizable arrow. That is the default stored further below when the
					// resolved color is not empty.
					UltraGrid grid = ( null == layout ? null : layout.Grid as UltraGrid );
					if ( null != grid )
						shouldColorizeImage = object.Equals( imageTop, grid.ColorizableDropIndicatorDownArrowImage );

					return new DragDropIndicatorSettings( imageBottom as System.Drawing.Image, imageLeft as System.Drawing.Image,
						imageRight as System.Drawing.Image, imageTop as System.Drawing.Image, this.DragDropIndicatorBrushColorResolved, shouldColorizeImage );
				}

				DragDropIndicatorSettings resolved = new DragDropIndicatorSettings( );
				// tmpSettings collects only the images defined by the application style on the
				// layout.
				DragDropIndicatorSettings tmpSettings = new DragDropIndicatorSettings( );
				DragDropIndicatorSettings settings = null;
			
				// First override the drag indicator images with resolved image values.
				tmpSettings.ImageBottom = StyleUtils.GetStylePropertyValue( this.Layout, StyleUtils.CustomProperty.DragDropIndicatorImageBottom ) as System.Drawing.Image;
				tmpSettings.ImageLeft	= StyleUtils.GetStylePropertyValue( this.Layout, StyleUtils.CustomProperty.DragDropIndicatorImageLeft ) as System.Drawing.Image;
				tmpSettings.ImageRight	= StyleUtils.GetStylePropertyValue( this.Layout, StyleUtils.CustomProperty.DragDropIndicatorImageRight ) as System.Drawing.Image;
				tmpSettings.ImageTop	= StyleUtils.GetStylePropertyValue( this.Layout, StyleUtils.CustomProperty.DragDropIndicatorImageTop ) as System.Drawing.Image;
			
				// Get the Override's DragDropIndicatorSettings and start by overriding any image properties set on it.
				if ( this.HasOverride && this.Override.HasDragDropIndicatorSettings && this.Override.DragDropIndicatorSettings.IsAnyDropIndicatorImageSet )
					settings = (DragDropIndicatorSettings)this.Override.DragDropIndicatorSettings.Clone( );
				else if ( null != this.layout && this.layout.HasOverride && this.layout.Override.HasDragDropIndicatorSettings && this.layout.Override.DragDropIndicatorSettings.IsAnyDropIndicatorImageSet )
					settings = (DragDropIndicatorSettings)this.layout.Override.DragDropIndicatorSettings.Clone( );

				// The resolution order decides whether the style images or the override images
				// win. The style settings take part only when tmpSettings has something set.
				Infragistics.Win.AppStyling.ResolutionOrder resolutionOrder = StyleUtils.GetResolutionOrderEnum( this.layout );
                
				settings = (DragDropIndicatorSettings)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue( resolutionOrder, 
					tmpSettings.ShouldSerialize() ? tmpSettings : null, settings, null, null );
				
				// If it's still null then resolve the drop indicator settings from the defaults.
				//
				if ( null == settings )
					settings = new DragDropIndicatorSettings( null, null, null, null, this.DragDropIndicatorBrushColorResolved );
				else
				{
					// Whether we found an Override or not, we still need to exlicitly set the drop
					// indicator color since the Override.DragDropSettings.Color has a default value we
					// cannot determine whether or not it's been explicitly set from the default.
					// Thus we need to resolve the new DragDropIndicatorSettings from the Overrides as 
					// well as initializating the color from the band/layout drag-drop settings.
					settings.Color = this.DragDropIndicatorBrushColorResolved;
				}

				// Cache the resolved images.
				settings.ImageBottom = (System.Drawing.Image)StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorImageBottom, null, settings.ImageBottom, null, null );
				// Once these values are cached, the next read takes the fast path at the top
				// instead of resolving again.
				settings.ImageLeft = (System.Drawing.Image)StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorImageLeft, null, settings.ImageLeft, null, null );
				settings.ImageRight = (System.Drawing.Image)StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorImageRight, null, settings.ImageRight, null, null );
				settings.ImageTop = (System.Drawing.Image)StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorImageTop, null, settings.ImageTop, null, null );
			
				// When neither styles nor overrides supplied an image, the default arrow is cached
				// as the top image. It is colorized only for a non-empty color. Example: an empty
				// color gives the plain down arrow with ShouldColorizeImage false.
				if ( !settings.IsAnyDropIndicatorImageSet )
				{
					settings.ImageTop = (System.Drawing.Image)StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragDropIndicatorImageTop,
						this.DefaultDropIndicatorArrowImageResolved( settings.Color ), null, null );

					settings.ShouldColorizeImage = ! settings.Color.IsEmpty;
				}

				return settings;
			}
		}
		
		#endregion DragDropIndicatorSettingsResolved

        #region AddCalcReferences, RemoveCalcReferences

        /// <summary>
        /// Adds references to all trivial descendant bands calc references.
        /// </summary>
        internal void AddCalcReferences()
        {
            this.AddCalcReferencesHelper( true );
        }

        /// <summary>
        /// Removes references to all trivial descendant bands calc references.
        /// </summary>
        internal void RemoveCalcReferences()
        {
            this.AddCalcReferencesHelper( false );
        }

        /// <summary>
        /// shouldAdd true registers, and false unregisters, the formulas of every column and
        /// summary in each band that IsTrivialDescendantOf this one.
        /// </summary>
        private void AddCalcReferencesHelper( bool shouldAdd )
        {
            // Nothing happens for a layout that isn't the display layout, or while a layout is
            // being applied.
            if ( null == this.Layout || !this.Layout.IsDisplayLayout || this.Layout.IsApplyingLayout )
                return;

            UltraGridBase grid = this.Layout.Grid;

            // It also returns when there is no grid or calc manager, during grid initialization,
            // or while inSet_ListManager is set.
            if ( null == grid || null == grid.CalcManager || grid.Initializing || grid.inSet_ListManager )
                return;

            foreach ( UltraGridBand band in this.Layout.BandsInternal )
            {
                if ( band.IsTrivialDescendantOf( this ) )
                {
                    foreach ( UltraGridColumn column in band.Columns )
                    {
                        if ( column.HasFormulaHolder )
                        {
                            if ( shouldAdd )
                            {
                                // When adding, the parsed reference is cleared before registering,
                                // so the reference is parsed again. When removing, the formula is
                                // unregistered first and the reference cleared afterward.
                                column.CalcReference.ParsedReference = null;
                                column.FormulaHolder.AddReferenceToCalcNetwork( );
                            }
                            else
                            {
                                column.FormulaHolder.RemoveReferenceFromCalcNetwork( );
                                column.CalcReference.ParsedReference = null;
                            }
                        }
                    }

                    foreach ( SummarySettings summary in band.Summaries )
                    {
                        if ( summary.HasFormulaHolder )
                        {
                            if ( shouldAdd )
                            {
                                // Summaries follow the same clear-then-add and remove-then-clear
                                // order as columns.
                                summary.CalcReference.ParsedReference = null;
                                summary.FormulaHolder.AddReferenceToCalcNetwork( );
                            }
                            else
                            {
                                summary.FormulaHolder.RemoveReferenceFromCalcNetwork( );
                                summary.CalcReference.ParsedReference = null;
                            }
                        }
                    }
                }
            }

            // The calc manager's event queue is processed once, after all bands are handled,
            // whether or not any formula was found.
            grid.CalcManager.ProcessEventQueue( );
        }

        #endregion // AddCalcReferences, RemoveCalcReferences

        #region ActiveAppearancesEnabledResolved

        internal bool ActiveAppearancesEnabledResolved    
        {
            get
            {
                // An explicitly set band override decides the value, where only True means
                // enabled. Otherwise the layout's resolved value is used, so Layout must not be
                // null here.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeActiveAppearancesEnabled() )
                    return this.overrideObj.ActiveAppearancesEnabled == DefaultableBoolean.True;

                return this.layout.ActiveAppearancesEnabledResolved;
            }
        }

        #endregion ActiveAppearancesEnabledResolved
        
        #region SelectedAppearancesEnabledResolved


        internal bool SelectedAppearancesEnabledResolved    
        {
            get
            {
                // Uses the same band-then-layout rule as ActiveAppearancesEnabledResolved, for
                // selected appearances.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeSelectedAppearancesEnabled() )
                    return this.overrideObj.SelectedAppearancesEnabled == DefaultableBoolean.True;

                return this.layout.SelectedAppearancesEnabledResolved;
            }
        }

        #endregion SelectedAppearancesEnabledResolved

        #region AddRowEditNotificationInterface

        internal AddRowEditNotificationInterface EndEditNotificationInterfacesResolved
        {
            get
            {
                // Takes the band override's value, or Default when there is no override. A Default
                // then falls to the layout override, and a Default that still remains becomes
                // IEditableObjectOrICancelAddNew, so the result is never Default.
                AddRowEditNotificationInterface endEditInterfaces = this.HasOverride ? this.overrideObj.AddRowEditNotificationInterface : AddRowEditNotificationInterface.Default;

                if ( AddRowEditNotificationInterface.Default == endEditInterfaces && this.layout.HasOverride )
                    endEditInterfaces = this.layout.Override.AddRowEditNotificationInterface;

                if ( AddRowEditNotificationInterface.Default == endEditInterfaces )
                    endEditInterfaces = AddRowEditNotificationInterface.IEditableObjectOrICancelAddNew;

                return endEditInterfaces;
            }
        }

		#endregion //AddRowEditNotificationInterface

		#region AutoResizeColumnWidthOptionsResolved

		/// <summary>
		/// A non-Default band override wins, then a non-Default layout override. Otherwise the
		/// flags are built from ColumnAutoSizeModeResolved. Example: SiblingRowsOnly maps to
		/// AllRowsInBand, which gives IncludeCells, IncludeSummaryRows and IncludeHeader.
		/// </summary>
		internal AutoResizeColumnWidthOptions AutoResizeColumnWidthOptionsResolved
		{
			get
			{
				UltraGridOverride bandOverride = this.HasOverride ? this.Override : null;
				AutoResizeColumnWidthOptions flags = AutoResizeColumnWidthOptions.Default;
				if ( null != bandOverride )
				{
					flags = bandOverride.AutoResizeColumnWidthOptions;
					if ( AutoResizeColumnWidthOptions.Default != flags )
						return flags;
				}

				UltraGridLayout layout_ = this.Layout;
				UltraGridOverride layoutOverride = null != layout_ && layout_.HasOverride ? layout_.Override : null;
				if ( null != layoutOverride )
				{
					flags = layoutOverride.AutoResizeColumnWidthOptions;
					if ( AutoResizeColumnWidthOptions.Default != flags )
						return flags;
				}
				
				// Default and VisibleRows map to VisibleRows, None maps to None, and both
				// SiblingRowsOnly and AllRowsInBand map to AllRowsInBand.
				PerformAutoSizeType autoSizeType = PerformAutoSizeType.VisibleRows;

				switch ( this.ColumnAutoSizeModeResolved )
				{
					case ColumnAutoSizeMode.Default:
					case ColumnAutoSizeMode.VisibleRows:
						autoSizeType = PerformAutoSizeType.VisibleRows;
						break;
					case ColumnAutoSizeMode.None:
						autoSizeType = PerformAutoSizeType.None;
						break;
					case ColumnAutoSizeMode.SiblingRowsOnly:
					case ColumnAutoSizeMode.AllRowsInBand:
						autoSizeType = PerformAutoSizeType.AllRowsInBand;
						break;
					default:
						// An unknown mode asserts in debug builds and falls back to VisibleRows.
						Debug.Assert( false, "Unrecognized value" );
						autoSizeType = PerformAutoSizeType.VisibleRows;
						break;
				}

				return this.GetAutoResizeColumnWidthOptionsDefault( autoSizeType );
			}
		}

		/// <summary>
		/// The header is always included, and cells are included unless the type is None. nRows is
		/// 0 only for AllRowsInBand and -1 otherwise. Example: VisibleRows gives IncludeCells and
		/// IncludeHeader, and None gives IncludeHeader alone.
		/// </summary>
		internal AutoResizeColumnWidthOptions GetAutoResizeColumnWidthOptionsDefault( PerformAutoSizeType autoSizeType )
		{
			bool includeHeader = true;
			bool includeCells = PerformAutoSizeType.None != autoSizeType;

			// Don't let summaries throw off the auto-sizing. Passing in -1 for the nRows causes
			// summaries to be not get accounted for.
			// 
			int nRows = PerformAutoSizeType.AllRowsInBand == autoSizeType ? 0 : -1;

			return this.GetAutoResizeColumnWidthOptionsDefault( nRows, includeHeader, includeCells );
		}

		internal AutoResizeColumnWidthOptions GetAutoResizeColumnWidthOptionsDefault( int nRows )
		{
			// Shorthand that always includes both the header and the cells.
			return this.GetAutoResizeColumnWidthOptionsDefault( nRows, true, true );
		}

		internal AutoResizeColumnWidthOptions GetAutoResizeColumnWidthOptionsDefault( int nRows, bool includeHeader, bool includeCells )
		{
			// Starts from Default, so turning off both the header and the cells returns Default.
			// IncludeSummaryRows is added only when cells are included and nRows is exactly 0.
			AutoResizeColumnWidthOptions flags = AutoResizeColumnWidthOptions.Default;
			if ( includeCells )
			{
				flags |= AutoResizeColumnWidthOptions.IncludeCells;

				// Summary rows are only included when sizing to all rows in the band.
				if ( nRows == 0 )
					flags |= AutoResizeColumnWidthOptions.IncludeSummaryRows;
			}

			if ( includeHeader )
				flags |= AutoResizeColumnWidthOptions.IncludeHeader;

			return flags;
		}

		#endregion AutoResizeColumnWidthOptionsResolved

		#region ExternalDelegateCalls

		private void MergeExternalAppearance(
			ref AppearanceData appData,
			ref AppearancePropFlags flags,
			UltraGridOverride.OverrideAppearanceIndex index)
        {
            // Without a layout or a grid nothing is merged, and appData and flags stay as they
            // were.
            UltraGridLayout gridLayout = this.Layout;
            if (gridLayout == null)
            {
                return;
            }
            UltraGridBase grid = gridLayout.Grid;
            if (grid != null)
            {
                AppearanceBase externalAppearance = null;
                bool hasExternalAppearance = false;
                // Only the cell, header, row, row selector and row selector header indexes ask the
                // grid for an external appearance. Any other index merges nothing.
                switch (index)
                {
                    case UltraGridOverride.OverrideAppearanceIndex.Cell:
                        hasExternalAppearance = grid.GetExternalOverrideCellAppearance(this, out externalAppearance);
                        break;
                    case UltraGridOverride.OverrideAppearanceIndex.Header:
                        hasExternalAppearance = grid.GetExternalOverrideHeaderAppearance(this, out externalAppearance);
                        break;
                    case UltraGridOverride.OverrideAppearanceIndex.Row:
                        hasExternalAppearance = grid.GetExternalOverrideRowAppearance(this, out externalAppearance);
                        break;
                    case UltraGridOverride.OverrideAppearanceIndex.RowSelector:
                        hasExternalAppearance = grid.GetExternalOverrideRowSelectorAppearance(this, out externalAppearance);
                        break;
                    case UltraGridOverride.OverrideAppearanceIndex.RowSelectorHeaderAppearance:
                        hasExternalAppearance = grid.GetExternalOverrideRowSelectorHeaderAppearance(this, out externalAppearance);
                        break;
                }

                if (hasExternalAppearance)
                {
                    externalAppearance.MergeData(ref appData, ref flags);
                }
            }
        }
		#endregion

		#region GetNextInternalSummaryFormulaNameIndex

		internal int GetNextInternalSummaryFormulaNameIndex( )
		{
			// Row-layout
			// Instead of doing allocateindex stuff, use another variable to give out unique
			// numbers.
			// 
			int retValue = this.nextInternalFormulaSummaryIndex;

			if ( this.nextInternalFormulaSummaryIndex < int.MaxValue )
				this.nextInternalFormulaSummaryIndex++;
			else this.nextInternalFormulaSummaryIndex = 0;

			return retValue;
		}

		#endregion // GetNextInternalSummaryFormulaNameIndex

		#region GetNextInternalColumnFormulaNameIndex

		internal int GetNextInternalColumnFormulaNameIndex( )
		{
			// Row-layout
			// Instead of doing allocateindex stuff, use another variable to give out unique
			// numbers.
			// 
			int retValue = this.nextInternalFormulaColumnIndex;

			if ( this.nextInternalFormulaColumnIndex < int.MaxValue )
				this.nextInternalFormulaColumnIndex++;
			else this.nextInternalFormulaColumnIndex = 0;

			return retValue;
		}

		#endregion // GetNextInternalColumnFormulaNameIndex

        #region HasActiveCellColumnHeaderAppearance

        internal bool HasActiveCellColumnHeaderAppearance()
        {
            // The new way is for the grid to check if any band has it. From
            // this point though we want to return true if any column has it.
            //
            AppearanceData appData = new AppearanceData();
            // Starting from AllRender lets a change in requestedProps show that the override merge
            // resolved at least one property.
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

            // check the appearance on the band override
            this.MergeBLOverrideAppearances(ref appData, ref requestedProps, UltraGridOverride.OverrideAppearanceIndex.ActiveCellColumnHeaderAppearance);

            // if any properties were resolved then return true
            if (requestedProps != AppearancePropFlags.AllRender)
                return true;

            // With no columns the role check is skipped and the method returns false. Only the
            // first column's header is consulted.
            UltraGridColumn firstColumn = this.Columns.Count > 0 ? this.Columns[0] : null;

            if (firstColumn != null)
            {
                // JM 02-27-02 Skins & Styles support - use StyleUtils to get the correct role
                ResolutionOrderInfo orderInfo;
                // The app-style role for the column header reports whether an ActiveCell state
                // appearance is defined.
                Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(firstColumn.Header, StyleUtils.Role.ColumnHeader, out orderInfo);
                if (role.HasAppearance(Infragistics.Win.AppStyling.RoleState.ActiveCell))
                    return true;
            }

            return false;
        }

        #endregion HasActiveCellColumnHeaderAppearance

        #region UseExternalSummaryCalculatorResolved

        internal DefaultableBoolean UseExternalSummaryCalculatorResolved
        {
            get
            {
                // A non-Default band setting wins, then a non-Default layout setting. Otherwise
                // the result is False, so Default is never returned.
                UltraGridOverride bandOverride = HasOverride ? Override : null;
                DefaultableBoolean flags = DefaultableBoolean.Default;
                if (bandOverride != null)
                {
                    flags = bandOverride.UseExternalSummaryCalculator;                    
                    if (flags != DefaultableBoolean.Default)
                        return flags;

                }

                UltraGridLayout gridLayout = this.Layout;
                if (gridLayout != null)
                {
                    UltraGridOverride layoutOverride = gridLayout.HasOverride ? gridLayout.Override : null;
                    if (layoutOverride != null)
                    {
                        flags = layoutOverride.UseExternalSummaryCalculator;
                        if (flags != DefaultableBoolean.Default)
                            return flags;
                    }
                }
                
                return DefaultableBoolean.False;
            }
        }

        #endregion UseExternalSummaryCalculatorResolved

        #region NoRowsInDataSourceMessageTextResolved

        internal string NoRowsInDataSourceMessageTextResolved
        {
            get 
            {
                // Uses the band override's text only when it was set explicitly. Otherwise it uses
                // the layout's default text, which requires Layout to be non-null.
                if (this.HasOverride && this.overrideObj.ShouldSerializeNoRowsInDataSourceMessageText())
                    return this.overrideObj.NoRowsInDataSourceMessageText;
                else
                    return this.Layout.NoRowsInDataSourceMessageTextDefault;
            }
        }

        #endregion NoRowsInDataSourceMessageTextResolved
        
        #region NoVisibleRowsMessageTextResolved
        internal string NoVisibleRowsMessageTextResolved
        {
            get
            {
                // Follows the same band-override-then-layout-default rule for the message shown
                // when no rows are visible.
                if (this.HasOverride && this.overrideObj.ShouldSerializeNoVisibleRowsMessageText())
                    return this.overrideObj.NoVisibleRowsMessageText;
                else
                    return this.Layout.NoVisibleRowsMessageTextDefault;
            }
        }
        #endregion NoVisibleRowsMessageTextResolved
    }
}
