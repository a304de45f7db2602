/*
 * Keeps per-group caches of the items that are currently shown, the subset of those that can be
 * activated, each shown item's virtual rectangle, row and column, the height of each layout row
 * and the total item area height. The list accessors create their list lazily and then call
 * VerifyVisibleItems or VerifyActivateableItems. Those methods rebuild only when a local dirty
 * flag is set or when the group's stored version numbers differ from the explorer bar's. A
 * visible-items rebuild forces a position layout, either a snaking grid for the image styles or
 * one item per row for the rest. Setting VisibleItemsDirty also marks the activateable list dirty,
 * and ItemArrayList gives typed indexed access to a list.
 */
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region Infragistics Source Cleanup (Region)




	#region Using directives

	using System;
    using System.Collections;
	using System.Windows.Forms;
    using Infragistics.Win;
    using System.Drawing;
	#endregion // Using directives

	#endregion // Infragistics Source Cleanup (Region)

	// Used for processing and storing visibleItemStuff.
	//
	internal class VisibleItemsManager
	{
        #region Private Members

        /// <summary>
        /// Owning group, whose Items, settings and version numbers are read and written here; the
        /// explorer bar is reached through it.
        /// </summary>
        private UltraExplorerBarGroup   group;
        /// <summary>
        /// Shown items in the order of the group's Items collection; each entry's VisibleIndex
        /// equals its position here, and items left out get -1.
        /// </summary>
        private ArrayList               visibleItems;
        /// <summary>
        /// Items that can be activated, each with ActivateableIndex equal to its position here;
        /// excluded items get -1.
        /// </summary>
        private ArrayList               activateableItems;
        /// <summary>
        /// Result of the last layout, including margins and borders; it is zero when the layout
        /// produced no rows.
        /// </summary>
        private int                     itemAreaHeight;
        /// <summary>
        /// Reentrancy guard: the VisibleItems and RowHeights getters used during verification call
        /// VerifyVisibleItems again, and this flag makes those inner calls return at once.
        /// </summary>
        private bool                    verifyingVisibleItems;
        /// <summary>
        /// Reentrancy guard for VerifyActivateableItems, which reaches itself again through the
        /// ActivateableItems getter.
        /// </summary>
        private bool                    verifyingActivateableItems;
        /// <summary>
        /// One boxed int per layout row, in row order, summed by GetRowTop.
        /// </summary>
        private ArrayList               rowHeights;
        /// <summary>
        /// Wrapper created once over visibleItems; the list object is only cleared and refilled,
        /// never replaced, so the wrapper always sees the current contents.
        /// </summary>
        private ItemArrayList           visibleItemArrayList;
        private ItemArrayList           activateableItemArrayList;

        /// <summary>
        /// The dirty flags start true so the first access builds everything.
        /// </summary>
        private bool                    visibleItemsDirty = true;
        private bool                    activateableItemsDirty = true;
        private bool                    itemPositionsDirty = true;

        #endregion Private Members

		#region Constructor

		/// <summary>
		/// Only stores the group; no lists are created until an accessor is first read.
		/// </summary>
		internal VisibleItemsManager( UltraExplorerBarGroup group )
		{
            this.group = group;
		}

		#endregion Constructor

        #region VerifyActivateableItems

        /// <summary>
        /// Rebuilds the activateable list when ActivateableItemsDirty is set or the group's
        /// ActivateableItemsVersion differs from the explorer bar's. Example: items A
        /// (activateable), B (not) and C (activateable) give the list [A, C], with
        /// ActivateableIndex values 0, -1 and 1.
        /// </summary>
        internal void VerifyActivateableItems()
        {
            // Without an explorer bar or group nothing is rebuilt, and the existing list is left
            // unchanged.
            if ( this.verifyingActivateableItems || this.ExplorerBar == null  || this.group == null )
                return;

            try
            {
                this.verifyingActivateableItems = true;

                // Fast path: the list is kept when it is clean and the group's version still
                // matches.
                if ( this.ActivateableItemsDirty == false )
                {
                    if ( this.group.ActivateableItemsVersion == this.ExplorerBar.ActivateableItemsVersion )
                        return;
                }

                // The flag and version are updated before the rebuild, so any reentrant call made
                // through the getters below sees a clean state.
                this.ActivateableItemsDirty = false;

                this.group.ActivateableItemsVersion = this.ExplorerBar.ActivateableItemsVersion;

                this.ActivateableItems.Clear();

                // In Visual Studio 2005 toolbox style, every item in the group is considered, not
                // just the visible ones.
                if ( this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
                {
                    for ( int i = 0; i < this.group.Items.Count; i++ )
                    {
                        if ( this.group.Items[i].IsActivateable )
                            this.group.Items[i].ActivateableIndex = this.ActivateableItems.Add( this.group.Items[i] );
                        else
                            this.group.Items[i].ActivateableIndex = -1;
                    }
                }
                else
                {
                    // In other styles only visible items qualify; reading VisibleItemsArray first
                    // brings the visible list up to date.
                    for ( int i = 0; i < this.VisibleItemsArray.Count; i++ )
                    {
                        if ( this.VisibleItemsArray[i].IsActivateable )
                            this.VisibleItemsArray[i].ActivateableIndex = this.ActivateableItems.Add( this.VisibleItemsArray[i] );
                        else
                            this.VisibleItemsArray[i].ActivateableIndex = -1;
                    }
                }
            }
            finally
            {
                this.verifyingActivateableItems = false;
            }
        }

        #endregion VerifyActivateableItems

		#region VerifyVisibleItems
		/// <summary>
		/// Brings the visible list and item positions up to date. Positions are recomputed whenever
		/// the visible list is rebuilt, or when only the positions flag or version is stale.
		/// </summary>
		internal void VerifyVisibleItems()
		{
            if ( this.verifyingVisibleItems )
                return;

            UltraExplorerBar explorerBar = this.ExplorerBar;
            if ( explorerBar == null )
                return;

            // Don't verify version numbers if the explorer bar is in the middle of an
            // expand or collapse animation, because they may not be in sync and may cause
            // all sorts of problems.
            // 
            if ( explorerBar.AnimationGroup == this.group && ! explorerBar.IsAnimationPending )
            {
                // Returning here leaves the dirty flags and versions untouched, so a later call
                // after the animation still performs the rebuild.
                if ( explorerBar.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarCollapse
                    || explorerBar.AnimationType == UltraExplorerBar.AnimationTypes.ExplorerBarExpand )
                {
                    return;
                }
            }

            try
            {
                this.verifyingVisibleItems = true;

                if ( null != this.ExplorerBar )
                {
                    // Fast path: nothing is done when both flags are clear and both version
                    // numbers match the explorer bar's.
                    if ( this.VisibleItemsDirty == false && this.ItemPositionsDirty == false )
                    {
                        if ( this.group.VisibleItemsVersion == this.ExplorerBar.VisibleItemsVersion
                            && this.group.ItemPositionsVersion == this.ExplorerBar.ItemPositionsVersion )
                        {
                            return;
                        }
                    }

                    // The visible list is rebuilt when its flag is set or its version is stale;
                    // the positions step below always runs afterwards, because ItemPositionsDirty
                    // is set here.
                    if ( this.VisibleItemsDirty || this.group.VisibleItemsVersion != this.ExplorerBar.VisibleItemsVersion )
                    {
                        this.VisibleItemsDirty = false;

                        this.group.VisibleItemsVersion = this.ExplorerBar.VisibleItemsVersion;

                        // Visible items need to be recaulcated.
                        this.ItemPositionsDirty = true;

                        // Clear comes first.
                        //
                        this.VisibleItems.Clear();

                        // Add all the items that are not hidden for this group.
                        //
                        for ( int i = 0; i < this.group.Items.Count; i++ )
                        {
                            // If the group isn't expanded or the explorerBar is not expanded don't show
                            // any items and set the visibleItem
                            //
                            // Control containers just take up the space.
                            if ( this.group.IsControlContainer 
                                || 
								( !this.group.Items[i].VisibleResolved ) || 
								( explorerBar.CurrentStyleSupportsExpandableGroups && !this.group.Expanded ) ||
								( !explorerBar.CurrentStyleSupportsExpandableGroups && !this.group.Selected ) )
                            {
                                // An item is left out when the group is a control container, when
                                // the item does not resolve as visible, or when the group is
                                // collapsed (expandable styles) or not selected (other styles). A
                                // control container group therefore always ends up with an empty
                                // visible list.
                                this.group.Items[i].VisibleIndex = -1;

                                // Reset virtual row and column on invisible items
                                //
                                this.group.Items[i].VirtualRow = -1;
                                this.group.Items[i].VirtualColumn = -1;
                            }
                            else
                            {
                                // ArrayList.Add returns the new index, which keeps VisibleIndex
                                // equal to the item's position in the list.
                                this.group.Items[i].VisibleIndex = this.visibleItems.Add( this.group.Items[i] );
                            }
                        }
                    }

                    // Also runs when the visible list is unchanged and only the explorer bar's
                    // ItemPositionsVersion has moved on.
                    if ( this.ItemPositionsDirty || this.group.ItemPositionsVersion != this.ExplorerBar.ItemPositionsVersion )
                    {
                        this.ItemPositionsDirty = false;

                        this.group.ItemPositionsVersion = this.ExplorerBar.ItemPositionsVersion;

                        this.RecalculateItemPositions();
                    }
                }
            }
            finally
            {
                this.verifyingVisibleItems = false;
            }
		}
		#endregion VerifyVisibleItems

        #region RecalculateItemPositions

        /// <summary>
        /// The image padding is reset first. Then the resolved group style chooses the layout:
        /// LargeImages and SmallImages items flow into rows of columns, and every other style
        /// stacks one item per row.
        /// </summary>
        private void RecalculateItemPositions()
        {
            // Recaulcte the image padding.
            this.group.ResetImagePaddingSmall();

            if ( this.group.SettingsResolved.Style == GroupStyle.LargeImages
                || this.group.SettingsResolved.Style == GroupStyle.SmallImages )
            {
                this.RecalculateItemPositionsSnaking();
            }
            else
            {
                this.RecalculateItemPositionsVertical();
            }
        }
        #endregion RecalculateItemPositions

        #region RecalculateItemPositionsSnaking

        /// <summary>
        /// Places items left to right and starts a new row when maxColumns is reached. A horizontal
        /// separator or label always gets a row of its own: it closes the row in progress before it
        /// and forces a new row after it. Afterwards the method fills RowHeights and
        /// itemAreaHeight.
        /// </summary>
        private void RecalculateItemPositionsSnaking()
        {
            this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups( );

            int itemRow = 0;

            // The current row.
            int row = 0;

            Margins outerMargins = this.group.SettingsResolved.ItemAreaOuterMargins;

            Margins innerMargins = this.group.SettingsResolved.ItemAreaInnerMargins;

            int leftHorzMargins = innerMargins.Left + outerMargins.Left;
            int rightHorzMargins = innerMargins.Right + outerMargins.Right;
            int topVertMargins = innerMargins.Top + outerMargins.Top;
            int bottomVertMargins = innerMargins.Bottom + outerMargins.Bottom;

            int areaWidth = this.group.ItemAreaWidth;

            // Height of all of the items on a row.
            //
            int rowHeight = 0;

            // Needed for determining the possible columns for this group.
            //
            int maxColumns = 0;

            // A Column is only as wide as the BIGGEST ITEM per COLUMN.
            if ( this.VisibleItems.Count > 0 )
            {
                UltraExplorerBarItem item = this.VisibleItems[0] as UltraExplorerBarItem;

                if ( null != item )
                {
                    // Figure out the possible number of columns we can have.
                    //
                    Size iconSize                 = item.ImageSize;
                    int  iconWidth                = iconSize.Width + item.ImagePadding.Left + item.ImagePadding.Right;
                    Padding    padding               = this.ExplorerBar.Metrics.Item.GetImagePadding( item );

                    // The column count comes from the first visible item's image width only. For
                    // example, with areaWidth 200, iconWidth 40 and a spacing of 10, it is 200 /
                    // 50 = 4. Integer division gives 0 when the area is narrower than one cell.
                    maxColumns = areaWidth / (iconWidth + UltraExplorerBarGroup.HORIZONTAL_SPACING_BETWEEN_ITEM_ICONS);
                }
            }

            // Make sure maxColumns is at least 1.
            //
            maxColumns = Math.Max(maxColumns, 1);

            // The same constant separates columns horizontally and is the top offset of the first
            // row.
            int verticalSpaceBetweenIcons   = UltraExplorerBarGroup.HORIZONTAL_SPACING_BETWEEN_ITEM_ICONS;
            int rowTop                      = verticalSpaceBetweenIcons;
            bool needToFinishThisRow        = false;

            foreach( UltraExplorerBarItem item in this.VisibleItems )
            {
                // A separator or label arriving in the middle of a row closes that row first, so
                // it starts at column 0.
                if ( itemRow > 0 )
                {
                    if ( item.IsHorizontalSeparator || item.IsLabel  )
                    {
                        needToFinishThisRow = true;
                    }
                }

                // Finish up the last row.
                //
                if ( needToFinishThisRow )
                {
                    needToFinishThisRow = false;
                    // The next row starts at the accumulated rowHeight. Example: a first-row item
                    // 32 high with spacing 4 gives row 0 a top of 4 and rowHeight 36, so row 1
                    // starts at 36.
                    rowTop = rowHeight;

                    // Set this row to have 0 columns since we are skipping it as the next item for layout we
                    // are done with this one
                    //
                    itemRow                  = 0;
                    row++;
                }

                Rectangle virtualRect = new Rectangle(0, 0, 0, 0);

                // Initialize the rect.
                // The virtual rect contains the client area only.
                // The ExpandGroupArea is not included in the virtual rect;
                // this is the responsibility of the ItemArea.
                // Store virtual row/column.
                virtualRect.X     = itemRow * (item.GetWidth(areaWidth) + verticalSpaceBetweenIcons);
                virtualRect.Y     = rowTop;
                virtualRect.Width = item.GetWidth(areaWidth);
                virtualRect.Height = item.Height;

                item.VirtualRect = virtualRect;

                // We only need to set the height of the row once.
                // This is done by an ExplorerGroup with the tallest icon.
                // It then sets the row height for the enitre group.
                //
                if (itemRow == 0)
                    rowHeight += virtualRect.Height + UltraExplorerBarGroup.HORIZONTAL_SPACING_BETWEEN_ITEM_ICONS;

                item.VirtualRow = row;
                item.VirtualColumn = itemRow;

                itemRow++;

                // We are either at maxColumns, a HorizontalSeparator or a Lable (which means to finish up
                // this row and start the next).
                //
                if ( itemRow >= maxColumns || item.IsHorizontalSeparator || item.IsLabel )
                {
                    needToFinishThisRow = true;
                }
                else
                    needToFinishThisRow = false;
            }

            // One entry is added per row, taken from its column 0 item's Height plus the vertical
            // icon spacing; the list follows row order because it follows visible order.
            this.RowHeights.Clear();

            foreach( UltraExplorerBarItem item in this.VisibleItems )
            {
                if ( item.VirtualColumn == 0 )
                {
                    int spacing = item.Height + UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_ITEM_ICONS;
                    this.RowHeights.Add( spacing );
                }
            }

            // Total height is the combined row height.
            UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( this.group.SettingsResolved.BorderStyleItemArea );

            // With no visible items rowHeight stays 0, and the area height is zero rather than
            // just margins and borders.
            if (rowHeight > 0)
            {
                itemAreaHeight = rowHeight + topVertMargins + bottomVertMargins + borders.Top + borders.Bottom;
            }
            else
            {
                itemAreaHeight = 0;
            }
        }
        #endregion RecalculateItemPositionsSnaking

        #region RecalculateItemPositionsVertical

        /// <summary>
        /// Stacks each visible item in its own row: VirtualRow equals VisibleIndex, VirtualColumn
        /// is 0, and each item's top follows the previous item's bottom.
        /// </summary>
        private void RecalculateItemPositionsVertical()
        {
            this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups( );

            Margins outerMargins = group.SettingsResolved.ItemAreaOuterMargins;

            Margins innerMargins = group.SettingsResolved.ItemAreaInnerMargins;

            int topVertMargins = innerMargins.Top + outerMargins.Top;
            int bottomVertMargins = innerMargins.Bottom + outerMargins.Bottom;

            int areaWidth = group.ItemAreaWidth;

            int rowTop = 0;

            // The indent applies only when the group shows item text. It moves X right and narrows
            // Width by the same amount, so the right edge stays put.
            bool displayItemText = this.group.IsDisplayingItemText;

            int indent = 0;

            this.RowHeights.Clear( );

            foreach( UltraExplorerBarItem item in this.VisibleItems )
            {
                // We only add the vertical spacing if we are not the first item.
                // 
                bool verticalSpaceBetweenItems = ( rowTop > 0 );

                Rectangle virtualRect = new Rectangle(0, 0, 0, 0);

                indent = 0;

                // Adjust for indent
                //
                if ( displayItemText )
                    indent = item.SettingsResolved.Indent;

                virtualRect.X      = indent;
                // Each item sits one text spacing below the previous bottom. With spacing 2 and
                // heights 20 and 20: item 0 gets Y 2 and rowTop becomes 22, then item 1 gets Y 24
                // and rowTop becomes 44.
                virtualRect.Y      = rowTop + UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_TEXT_ITEMS;
                virtualRect.Width  = item.GetWidth(areaWidth) - indent;
                virtualRect.Height = item.Height;

                // Set the VirtualRect.
                //
                item.VirtualRect = virtualRect;

                // We need to add the actual item rect to our heights.
                //
                rowTop += virtualRect.Height + UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_TEXT_ITEMS;

                item.VirtualRow    = item.VisibleIndex;
                item.VirtualColumn = 0;

                // The first row entry is the bare item height; later entries add the icon spacing
                // constant, not the text spacing used for the rectangles above.
                this.RowHeights.Add( virtualRect.Height 
                    + ( verticalSpaceBetweenItems ? UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_ITEM_ICONS : 0) 
                );
            }

            // Total height is the last rowTop + rowHeight.
            UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( group.SettingsResolved.BorderStyleItemArea );

            // rowTop already includes every item's height and spacing; it is zero only when
            // nothing is visible.
            if (rowTop > 0)
            {
                this.itemAreaHeight = rowTop + topVertMargins + bottomVertMargins + borders.Top + borders.Bottom;
            }
            else
            {
                this.itemAreaHeight = 0;
            }
        }
        #endregion RecalculateItemPositionsVertical

        #region GetRowTop

        /// <summary>
        /// Sums RowHeights before rowIndex. Row 0 returns 0 without reading RowHeights. A rowIndex
        /// equal to Count is accepted and returns the bottom of the last row, while negative or
        /// larger values return -1. Example: RowHeights [20, 24, 24] with rowIndex 2 gives 44.
        /// </summary>
        internal int GetRowTop( int rowIndex )
        {
            // Row top is 0 for the first row.
            //
            if ( rowIndex == 0 )
                return 0;

            if ( rowIndex < 0 || rowIndex > this.RowHeights.Count )
                return -1;

            // The row top is just the total combined height of all the previous rows.
            //
            int rowTop = 0;
            int heightOfPreviousRow = 0;

            for ( int i = 0; i < rowIndex; i++ )
            {
                // Get the height of the current row we are processing.
                //
                heightOfPreviousRow = (int)this.RowHeights[i];

                // Add it to our total rowTop.
                //
                rowTop += heightOfPreviousRow;
            }

            return rowTop;
        }

        #endregion GetRowTop

        #region GetItemAtRowColumn

        /// <summary>
        /// Linear scan by stored row and column; it returns null when no visible item occupies that
        /// cell. Each VisibleItems read verifies first, which is the cheap fast path once the list
        /// is current.
        /// </summary>
        internal UltraExplorerBarItem GetItemAtRowColumn( int row, int column )
        {
            for( int i = 0; i < this.VisibleItems.Count; i++ )
            {
                UltraExplorerBarItem item = this.VisibleItems[i] as UltraExplorerBarItem;

                if ( item.VirtualRow == row && item.VirtualColumn == column )
                    return item;
            }

            return null;
        }

        #endregion GetItemAtRowColumn

        #region ActivateableItems

        /// <summary>
        /// On first use the list is created and marked dirty; its capacity comes from VisibleItems,
        /// which itself brings the visible list up to date. Every read then verifies the contents.
        /// </summary>
        internal ArrayList ActivateableItems
        {
            get
            {
                if ( this.activateableItems == null )
                {
                    this.activateableItems = new ArrayList( this.VisibleItems.Count );
                    this.ActivateableItemsDirty = true;
                }

                this.VerifyActivateableItems( );

                return this.activateableItems;
            }
        }

        #endregion // ActivateableItems

        #region ActivateableItemsArray

        /// <summary>
        /// The wrapper shares the ActivateableItems list object, so it reflects each rebuild.
        /// </summary>
        internal ItemArrayList ActivateableItemsArray
        {
            get
            {
                if ( null == this.activateableItemArrayList )
                    this.activateableItemArrayList = new ItemArrayList( this.ActivateableItems );

                this.VerifyActivateableItems();

                return this.activateableItemArrayList;
            }
        }

        #endregion ActivateableItemsArray

        #region ActivateableItemsDirty

        internal bool ActivateableItemsDirty
        {
            get
            {
                return this.activateableItemsDirty;
            }
            set
            {
                this.activateableItemsDirty = value;
            }
        }

        #endregion ActivateableItemsDirty

        #region ExplorerBar

		/// <summary>
		/// Returns null when there is no group; verification and ItemAreaHeight treat that as
		/// nothing to compute.
		/// </summary>
		internal UltraExplorerBar ExplorerBar
		{
			get
			{
                if ( this.group != null )
                    return this.group.ExplorerBar;

				return null;
			}
		}

        #endregion ExplorerBar

        #region ItemPositionsDirty

        internal bool ItemPositionsDirty
        {
            get
            {
                return this.itemPositionsDirty;
            }
            set
            {
                this.itemPositionsDirty = value;
            }
        }

        #endregion ItemPositionsDirty

        #region ItemAreaHeight
        /// <summary>
        /// Expandable styles return the height measured by the last layout, after verifying. Other
        /// styles derive the height from the group's virtual rectangle: for example, height 300,
        /// header 24, outer margins 2+2, inner margins 3+3 and borders 1+1 give 264. In toolbox
        /// style, the selected last visible group subtracts the header again, giving 240.
        /// </summary>
        internal int ItemAreaHeight
        {
            get
            {
                if ( this.ExplorerBar == null )
                    return 0;
                else
                {
                    // In expanded style the item are area height is measured in a special way.
                    // Verify the visible items to calculate row positions, etc..
                    //
                    if ( this.ExplorerBar.CurrentStyleSupportsExpandableGroups )
                    {	
                        this.VerifyVisibleItems();				
                    }
                    else
                    {
                        Rectangle virtualRect = this.group.VirtualRect;

                        int newHeight = virtualRect.Height - this.group.HeaderHeight;

                        // First modify by the inner and outer margins.
                        //
                        newHeight -= this.group.SettingsResolved.ItemAreaOuterMargins.Top + 
                                     this.group.SettingsResolved.ItemAreaOuterMargins.Bottom;

                        newHeight -= this.group.SettingsResolved.ItemAreaInnerMargins.Top +
                                     this.group.SettingsResolved.ItemAreaInnerMargins.Bottom;

                        // Then by the current borders.
                        //
                        UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( this.group.SettingsResolved.BorderStyleItemArea, Border3DSide.All );

                        newHeight -= borders.Top + borders.Bottom;

                        if ( this.ExplorerBar.IsToolboxStyle && this.group.IsLastVisibleGroup && this.group.Selected )
                        {
                            newHeight -= this.group.HeaderHeight;
                        }

                        return newHeight;
                    }
                }

                // Reached only in the expandable-style branch, after VerifyVisibleItems has
                // refreshed itemAreaHeight.
                return this.itemAreaHeight;
            }
        }

        #endregion ItemAreaHeight

        #region VisibleItems

        /// <summary>
        /// The list is created with room for all items plus ten and marked dirty, so the
        /// verification that follows fills it.
        /// </summary>
        internal ArrayList VisibleItems
        {
            get
            {
                if ( this.visibleItems == null )
                {
                    this.visibleItems = new ArrayList( this.group.Items.Count + 10 );
                    this.VisibleItemsDirty = true;
                }

                this.VerifyVisibleItems();

                return this.visibleItems;
            }
        }

        #endregion VisibleItems

        #region VisibleItemsArray

        internal ItemArrayList VisibleItemsArray
        {
            get
            {
                if ( this.visibleItemArrayList == null )
                    this.visibleItemArrayList = new ItemArrayList( this.VisibleItems );

                this.VerifyVisibleItems();

                return this.visibleItemArrayList;
            }
        }

        #endregion VisibleItemsArray

        #region RowHeights

        /// <summary>
        /// Creating the list marks the visible items dirty. The verification that follows then
        /// rebuilds the visible list and relays out positions, which fills the row heights.
        /// </summary>
        internal ArrayList RowHeights
        {
            get
            {
                if ( this.rowHeights == null )
                {
                    this.rowHeights = new ArrayList( this.group.Items.Count + 10 );
                    this.VisibleItemsDirty = true;
                }

                this.VerifyVisibleItems();

                return this.rowHeights;
            }
        }

        #endregion RowHeights

        #region VisibleItemsDirty

        /// <summary>
        /// Setting true also marks the activateable list dirty, because it is derived from the
        /// visible list; setting false leaves that flag alone.
        /// </summary>
        internal bool VisibleItemsDirty
        {
            get
            {
                return this.visibleItemsDirty;
            }
            set
            {
                this.visibleItemsDirty = value;

                if ( value )
                {
                    this.ActivateableItemsDirty = true;
                }
            }
        }

        #endregion VisibleItemsDirty
    }

    /// <summary>
    /// Typed, read-only indexer and count over an ArrayList it does not copy, so it sees later
    /// changes to that list; an entry that is not an UltraExplorerBarItem reads as null.
    /// </summary>
    internal class ItemArrayList
    {
        private ArrayList itemsArrayList;

        internal ItemArrayList( ArrayList itemsArrayList )
        {
            this.itemsArrayList = itemsArrayList;
        }

        internal int Count
        {
            get
            {
                return this.itemsArrayList.Count;
            }
        }

        internal UltraExplorerBarItem this[int index]
        {
            get
            {
                return this.itemsArrayList[ index ] as UltraExplorerBarItem;
            }
        }
    }
}
