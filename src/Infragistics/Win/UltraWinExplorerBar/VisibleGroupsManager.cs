using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


namespace Infragistics.Win.UltraWinExplorerBar
{
    #region VisibleGroupsManager

    /// <summary>
    /// Manages visible and dirty state of the groups.
    /// </summary>
    internal class VisibleGroupsManager
    {
        // Instance membevrs
        private bool visibleGroupsDirty = true;
        /// <summary>
        /// Cleared while the activateable list is rebuilt; setting it to true also bumps
        /// ActivateableItemsVersion and marks the control's activateable groups and items dirty.
        /// </summary>
        private bool activateableGroupsDirty = true;
        private bool groupPositionsDirty = true;
        private UltraExplorerBar explorerBar;
        /// <summary>
        /// Filled in Groups order, so each group's VisibleIndex is its position in this list;
        /// excluded groups get -1.
        /// </summary>
        private ArrayList visibleGroups;        
        private ArrayList activateableGroups;		
        private int scrollHeight;
        private bool scrollBarNeededOnLastReposition;
        /// <summary>
        /// Re-entrancy guards: the verify methods read properties that call back into them, and
        /// these flags make the nested calls return at once.
        /// </summary>
        private bool verifyingVisibleGroups;
        private bool verifyingActivateableGroups;
        private GroupArrayList visibleGroupArrayList;
        private GroupArrayList activateableGroupArrayList;
        /// <summary>
        /// While true, VerifyVisibleGroups returns without doing anything, so a batch of changes
        /// can be applied and verified once afterwards.
        /// </summary>
        private bool suspendVisibleGroupVerification = false;

        internal VisibleGroupsManager(UltraExplorerBar explorerBar) 
        {
            this.explorerBar = explorerBar;
        }

        #region Private methods

        /// <summary>
        /// The scrollbar narrows the group area, which changes item heights and so group heights,
        /// so the layout may have to be run a second time. In Auto mode the previous result is used
        /// as the first guess; only if the overall height then disagrees with that guess is the
        /// layout redone with the opposite assumption and the guess updated.
        /// </summary>
        private void ProcessGroupPositionsDirtyForStylesThatSupportExpandableGroups()
		{
			// Get the group area.
			Rectangle groupAreaRect = UltraExplorerBarUtility.RectMinusMargins(this.explorerBar.UIElement.RectInsideBorders, this.explorerBar.MarginsResolved);

			// Store the height so we dont have to make more than 1 call to rect.
			int groupAreaHeight = groupAreaRect.Height;

			// Determine if the scrollbar is needed and then show or hide it.
			bool scrollBarNeeded = false;

			// For always styles we need the scrollbar so its always needed
			if (this.explorerBar.Scrollbars == ScrollbarStyle.Always)
			{
				scrollBarNeeded = true;
			}
			// For never we don't need it
			else if (this.explorerBar.Scrollbars == ScrollbarStyle.Never)
			{
				scrollBarNeeded = false;
			}
			// For the auto we need the value of the last verification.
			else
			{
				// Auto starts from the previous outcome, so a stable layout costs one pass and a
				// second pass happens only when the answer flips.
				scrollBarNeeded = this.scrollBarNeededOnLastReposition;
			}

			// Recalculate the group positions using the provided value for
			// scrollbar visibility inside of the virtual space computation
			int overallHeight = this.RecalculateGroupPositionsForStylesThatSupportExpandableGroups(scrollBarNeeded);

			// Set the scrollbar visible if its always visible.
			if (this.explorerBar.Scrollbars == ScrollbarStyle.Always)
			{
				// With Always the bar is shown at all times but only enabled when the content is
				// taller than the group area.
				this.explorerBar.ScrollBar.Enabled = overallHeight > groupAreaHeight;
			}
			else if (this.explorerBar.Scrollbars == ScrollbarStyle.Auto)
			{
				// If the new height is different then the old height then update
				// the group positions again.
				if (overallHeight > groupAreaHeight)
				{
					if (scrollBarNeeded == false)
					{
						// DirtyItemHeights - the height of each item and thus
						// group is changed when putting in the scrollbar
						this.explorerBar.ItemPositionsVersion++;                        					
                        // Recalculate item positions again with the scrollbars enabled
						this.RecalculateGroupPositionsForStylesThatSupportExpandableGroups(true);
						// This second pass is not checked again; the result is recorded so the
						// next call starts from it.
						this.scrollBarNeededOnLastReposition = true;

					}
				}
				// Vice versa
				else 
				{
					if (scrollBarNeeded == true)
					{
						// DirtyItemHeights - the height of each item and thus
						// group is changed when removing the scrollbar
						this.explorerBar.ItemPositionsVersion++;
						// Recalculate item positions again with the scrollbars disabled
						this.RecalculateGroupPositionsForStylesThatSupportExpandableGroups(false);
						this.scrollBarNeededOnLastReposition = false;
					}
				}

                // Only Auto changes scrollbar visibility here, so the metrics are reset only for
                // that mode.
                this.explorerBar.ResetScrollbarMetrics();
			}
		}

        private void ProcessGroupPositionsDirtyForListbar()
		{
            this.RecalculateGroupPositionsForListbar();
		}

        private void ProcessGroupPositionsDirtyForNavigationPane()
        {
            this.RecalculateGroupPositionsForNavigationPane();
        }

        /// <summary>
		/// Recalculates group and item positions based on the given assumption
		/// that the scrollbar does or does not need to be visible - this lets you
		/// compute and see virtual space and results WITHOUT factoring in whether
		/// the scrollbar is really REQUIRED or not.
		/// </summary>
		/// <param name="assumeScrollbarVisible">specified whether to assume scrollbar is visible</param>
		private int RecalculateGroupPositionsForStylesThatSupportExpandableGroups(bool assumeScrollbarVisible)
		{
			#region Configure GroupAreaRect

			// Get the group area and if the browser style adjust for the scrollbar width
			Rectangle groupAreaRect = UltraExplorerBarUtility.RectMinusMargins(this.explorerBar.UIElement.RectInsideBorders, this.explorerBar.MarginsResolved);

			// if parameter says to assume the scrollbar is visible then 
			// compute the layout the group area with the scrollbar visible.
			if (assumeScrollbarVisible && this.explorerBar != null)
			{
				groupAreaRect.Width -= this.explorerBar.ScrollBarWidth;
			}

			#endregion Configure GroupAreaRect 
     		
			//The column manager helps manager the column widths and heights used
			VisibleGroupsManager.ColumnManager columnManager = 
				new VisibleGroupsManager.ColumnManager(explorerBar, groupAreaRect);
			int				columnNo          = 0;
			int				columnsSpanned    = 1;
			UltraExplorerBarGroup	group             = null;
			Point			columnGroupOrigin = Point.Empty;
			Rectangle		groupVirtualRect  = Rectangle.Empty;
			int				largeImageHeight  = 0;

			// Go through each group.
			foreach(UltraExplorerBarGroup visibleGroup in this.VisibleGroups)
			{
				group = visibleGroup;

				if (this.explorerBar.IsMultiColumn)
				{
					// Determine the number of columns this group will span
					columnsSpanned = group.ColumnsSpanned;

					// test for spanned columns overflowing explorer bar 
					// reduce span if needed
					if (columnNo + columnsSpanned > this.explorerBar.ColumnCountResolved)
					{
						// Clamp a span that would run past the last column. For example, with 3
						// columns, column 2 and ColumnsSpanned 2, the span becomes 1.
						columnsSpanned = this.explorerBar.ColumnCountResolved - columnNo;
					}

					// equalize column height for spanned columns
					if (columnsSpanned > 1)
					{
						// A spanning group must start below the tallest of its columns, so those
						// columns are first raised to the same height.
						columnManager.EqualizeColumnHeightUsed(columnNo, columnsSpanned);
					}
				}

				// set group width to width of spanned columns
				group.Width = 
					columnManager.GetWidthOfSpannedColumns(columnNo, columnsSpanned);

				// establish virtual rect for group based on columns
				columnGroupOrigin = columnManager.GetColumnGroupOrigin(columnNo);	
				groupVirtualRect = new Rectangle(0, 0, 0, 0);
				groupVirtualRect.X = columnGroupOrigin.X;
				groupVirtualRect.Y = columnGroupOrigin.Y;
				groupVirtualRect.Width = group.Width;
				groupVirtualRect.Height = group.OverallHeightExplorerBarStyle;
					
				// assign virtual rect to group
				group.VirtualRect = groupVirtualRect;

				// determine whether to globally increase spacing between groups based 
				// on whether large images are being used
				if (this.explorerBar.IsViewStyleExplorerBar
					&& columnManager.GetColumnHeightUsed(columnNo) == 0
					&& explorerBar.UseLargeGroupHeaderImagesResolved
					&& group.SettingsResolved.HeaderVisible)
				{
					// retrieve header image, if any. Use the function that takes 
					// an IAppearance member because we want to exclude from the 
					// appearance we retrieve any border-related settings.
					AppearanceData appearanceData = new AppearanceData();
					// Only the image is resolved, so border-related appearance settings are left
					// out.
					AppearancePropFlags flags = AppearancePropFlags.Image;
					group.ResolveHeaderAppearance(ref appearanceData,
						ref flags);

					// update bounds being used for column height if header 
					// image exists.
					if (appearanceData.Image != null)
					{
						Size size = this.explorerBar.GroupHeaderImageSize;
						// This is how far the large image sticks out above the header. For
						// example, an image 32 high on a header 24 high gives 8.
						int extra = size.Height - group.HeaderHeight;
						if (extra > 0)
						{
							// The largest overhang among top-row groups is used for every group,
							// so the columns stay aligned.
							largeImageHeight = Math.Max(largeImageHeight, extra);
						}
					}
				}

				// increment height used for the columns that the group will span
				columnManager.UpdateColumnHeightUsed(
					columnNo,
					columnsSpanned,
					group.OverallHeightExplorerBarStyle);
                
				// increment column count
				columnNo += columnsSpanned;

				// reset to first column if at end of columns
				if (columnNo >= this.explorerBar.ColumnCountResolved)
				{
					// Wrap to the first column so the next group starts a new row.
					columnNo = 0;
				}
			}

			// now shift down groups if need be based on use of large header images.
			if (largeImageHeight > 0)
			{
				// A second pass is needed because the overhang is only known once all groups have
				// been seen.
				foreach(UltraExplorerBarGroup visibleGroup in this.VisibleGroups)
				{
					group = visibleGroup;
					Rectangle virtualRect = group.VirtualRect;
					virtualRect.Offset(0, largeImageHeight);
					group.VirtualRect = virtualRect;
				}
			}

			// update the scroll height
			this.scrollHeight = columnManager.MaxColumnHeightUsed + largeImageHeight;

			// use the max column height as the scrollHeight
			return this.scrollHeight;
		}

        /// <summary>
        /// Listbar/toolbox layout: groups above and including the selected one stack down from the
        /// top, and the selected group stretches to fill the space left over. Groups below the
        /// selected one stack up from the bottom. Groups that do not fit get an empty VirtualRect.
        /// </summary>
        private void RecalculateGroupPositionsForListbar()
		{
			// Get the group area and if the browser style adjust for the scrollbar width
			Rectangle groupAreaRect = UltraExplorerBarUtility.RectMinusMargins(this.explorerBar.UIElement.RectInsideBorders, this.explorerBar.MarginsResolved);
		
			UltraExplorerBarGroup	group = null;
			int[]			groupHeights;
			int				totalHeightOfGroups = 0;
			// Assumed to be a one-pixel gap between headers for the styles checked below; each
			// header adds it to the height it consumes.
			int				borderAdjustment = 0;				

			if (explorerBar.IsToolboxStyle && explorerBar.IsViewStyleOffice2000)
				borderAdjustment = 1;
			else if (explorerBar.IsListbarStyle || explorerBar.IsToolboxStyle)
			{
				if (explorerBar.IsViewStyleExplorerBar)
					borderAdjustment = 1;
			}
			
			// Reduce GroupArea heighth by bottom border adjustment if any
			groupAreaRect.Height -= borderAdjustment;

			// Determine the number of visible headers and establish the total height 
			// of all headers plus borders and cache header heights.
			groupHeights	= new int[this.VisibleGroups.Count];
			for (int i=0; i<this.VisibleGroups.Count; i++)
			{
				group = this.VisibleGroups[i] as UltraExplorerBarGroup;	

				// Cache this groups header height to save us from calculating it all the time.
				groupHeights[i] = this.explorerBar.Metrics.Header.GetHeight(group, groupAreaRect.Width);

				// Sum the group heights plus any border adjustment
				totalHeightOfGroups	+= groupHeights[i] + borderAdjustment;
			}

			// If the selected group is at the bottom - special offiec2k toolbox case we have to compensate
			// for the border underneath it.
			int specialCaseToolbox = 0;
			// In toolbox style, when the last group is the selected one, the bottom-up pass starts
			// one header height higher.
			if (this.explorerBar.IsToolboxStyle && this.VisibleGroups.Count > 0
				&& (this.VisibleGroups[this.VisibleGroups.Count - 1] as UltraExplorerBarGroup).Selected)
			{
				// Safe because Count > 0 was checked above, and groupHeights has one entry for
				// each visible group.
				specialCaseToolbox = groupHeights[groupHeights.Length - 1];
			}

			// Establish available heavy for non-selected and selected groups by 
			// substracting totalHeightOfGroups from groupAreaHeight.
			int totalHeightOfNonSelectedGroups = groupAreaRect.Height;
			// Walking up from the bottom, this subtracts the headers below the selected group.
			// What remains is the bottom edge available to the top-down pass. With no group
			// selected, every header is subtracted.
			for (int i = this.VisibleGroups.Count - 1; i > -1; i--)
			{
				group = this.VisibleGroups[i] as UltraExplorerBarGroup;
				if (group.Selected)
					break;
				// For example, a height of 300 with two 24-pixel headers below the selected group
				// and an adjustment of 1 leaves 250.
				totalHeightOfNonSelectedGroups -= groupHeights[i] + borderAdjustment;
			}

			// Layout groups in first-to-last order skipping the selected group, 
			// determining whether there is enough room to fit all the groups in 
			// which case we can stop laying out groups once that is extablished
			int heightCheck = 0; 
			// Once heightCheck passes the limit, every later group up to the selected one is
			// hidden. The loop stops at the selected group, because the bottom-up pass handles the
			// groups after it.
			int groupHeight = 0;
			for (int i=0; i<this.VisibleGroups.Count;i++)
			{
				group = this.VisibleGroups[i] as UltraExplorerBarGroup;

				// if there is no longer enough room...
				if (heightCheck > totalHeightOfNonSelectedGroups)
				{
					// set virtual rect to empty
					group.VirtualRect = Rectangle.Empty;

					// stop processing if we're on the selected group
					if (group.Selected)
						break;
					
					// otherwise, try the next group
					continue;
				}
				
				// determine current height as nominal cached header height...
				groupHeight = groupHeights[i];

				// modify height if this is the selected group
				if (group.Selected)
				{
					// add height so we get to the bottom of the selected group
					if ((heightCheck + groupHeight) < totalHeightOfNonSelectedGroups)
						groupHeight += 
							totalHeightOfNonSelectedGroups - (heightCheck+groupHeight) - borderAdjustment;
				}

				// assign width of group
				group.Width = groupAreaRect.Width;

				// assign virtual rect to group, adjusting height by group height and 
				// any border thickness 
				Rectangle groupVirtualRect = new Rectangle(0, heightCheck, groupAreaRect.Width, groupHeight);
				// The selected group now reaches the bottom limit. If even its header does not
				// fit, it keeps only its header height.
				group.VirtualRect = groupVirtualRect;
	
				// update height check so that we assign next group immediately below current
				heightCheck += groupHeight + borderAdjustment;
			}

			// Layout groups in last-to-first order skipping the selected group
			heightCheck = groupAreaRect.Height - specialCaseToolbox; // start at bottom of group area
			// Stops at the selected group, so groups placed by this pass are never overwritten by
			// the top-down pass.
			for (int i=this.VisibleGroups.Count-1; i>-1; i--)
			{
				group = this.VisibleGroups[i] as UltraExplorerBarGroup;

				// if we encounter the selected group then we've already established 
				// its empty rect and we must stop processing
				if (group.Selected)
					break;

				// if there is insufficient room, we must establish an empty virtual rect
				if (heightCheck < 0)
				{
					// Stays empty once the running bottom edge goes negative.
					group.VirtualRect = Rectangle.Empty;
					continue;
				}

				// establish this group's height which is the cached header height...
				groupHeight = groupHeights[i];

				// assign width of group
				group.Width = groupAreaRect.Width;

				// establish virtual rect of group
				Rectangle groupVirtualRect = new Rectangle(0, heightCheck-groupHeight, groupAreaRect.Width, groupHeight);
				group.VirtualRect = groupVirtualRect;

				// update height check so next group is positioned above this one
				heightCheck -= groupHeight + borderAdjustment;
			}
		}

        /// <summary>
        /// Navigation pane layout: the selected group takes the content area at the top. The first
        /// NavigationGroupHeaderCount headers stack below it, and the remaining groups become
        /// overflow buttons placed left to right, up to the available number of buttons.
        /// </summary>
        private void RecalculateGroupPositionsForNavigationPane()
        {
            // Get the group area and if the browser style adjust for the scrollbar width
            Rectangle groupAreaRect = UltraExplorerBarUtility.RectMinusMargins(this.explorerBar.UIElement.RectInsideBorders, this.explorerBar.MarginsResolved);
           
			UltraExplorerBarGroup group = null;
			int groupHeight = 0;
			
			// Starting point for positioning of groups
			int locationY = 0;

			// Adjustment between groups if any
			int borderAdjustment = (this.explorerBar.IsViewStyleExplorerBar == true) ? 1 : 0;

			// Reset any cached navpane layout stuff
			this.explorerBar.Metrics.NavigationPane.ResetCachedMetrics();
			
			#region Position selected group

			// Force the selected item to get laid out first
			if (null != this.explorerBar.SelectedGroup)
			{
				// Assign width of group
				this.explorerBar.SelectedGroup.Width = groupAreaRect.Width;

				// Assign virtual rect to group
				Rectangle groupVirtualRect = new Rectangle(0, locationY, groupAreaRect.Width, this.explorerBar.Metrics.NavigationPane.CurrentGroupAreaHeight);
				// Placed first, so that the header loop below can leave the selected group's rect
				// alone and only fill in its header-area rect.
				this.explorerBar.SelectedGroup.VirtualRect = groupVirtualRect;
			}
			#endregion //Position selected group
						
			#region Position Group Headers

			// Reduce the available layout width by the width occupied by the fixed button area; the overflow
			// buttons are positioned starting from there.
			int remainingNavigationOverflowButtonAreaWidth = groupAreaRect.Width 
				- this.explorerBar.Metrics.NavigationPane.NavigationQuickCustomizeButtonWidth
				- this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonCount * this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonWidth;

			// Track how many overflow button areas we've already positioned.
			int groupOverflowButtonRectCount = 0;

			// Store the number of visbile headers
			int numberOfVisibleHeaders = Math.Min(this.explorerBar.Metrics.NavigationPane.NavigationGroupHeaderCount, this.explorerBar.VisibleGroups.Count);

			// Iterate through all the groups...
			for (int i=0; i<this.explorerBar.VisibleGroups.Count; i++)
			{
				// Uses this manager's VisibleGroups while the bound comes from
				// explorerBar.VisibleGroups, so both lists are expected to hold the same groups.
				group = this.VisibleGroups[i] as UltraExplorerBarGroup;

				// We only reserve space for the number of group headers that will actually be visible
				if (i < numberOfVisibleHeaders)
				{
					groupHeight = this.explorerBar.Metrics.Header.GetHeight(group, groupAreaRect.Width);
					Rectangle groupVirtualRect = new Rectangle(0, locationY, groupAreaRect.Width, groupHeight);

					// Store where the header will be
					if (!group.Selected)
					{
						// The selected group's VirtualRect is its content area, so only its
						// header-area rect is set here.
						group.VirtualRect = groupVirtualRect;
					}

					// Store where the header would be located if it were sitting in the fixed vertical button area.
					group.VirtualRectNavigationGroupHeaderArea = groupVirtualRect;

					// Set the virtual rect for the overflow button area to empty because this group is visible using all 
					// the available vertical layout space.
					group.VirtualRectNavigationOverflowButtonArea = Rectangle.Empty;

					// Increment the starting location of the next group.
					locationY += groupHeight + borderAdjustment;

				}
				else
				{
					// we need to position the group header button in the fixed button area
					// and position this group header to not be visible since it doesn't fit in the vertical layout.

					// Establish the virtual rect of this groups header as empty so it isn't draggd
					if (!group.Selected)
					{
						group.VirtualRect = Rectangle.Empty;
					}

					// Establish the position of this groups header in the navigation area.
					group.VirtualRectNavigationGroupHeaderArea = Rectangle.Empty;

					// Groups beyond the available overflow buttons get no position at all.
					if (groupOverflowButtonRectCount >= this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonCount)
					{
						// If we've exhausted the number of buttons always make sure the virtual rect is empty.
						group.VirtualRectNavigationOverflowButtonArea = Rectangle.Empty;
					}
					else
					{
						// Buttons start at the left edge of the fixed button strip and advance by
						// one button width per group.
						Rectangle overflowButtonAreaRect = new Rectangle(remainingNavigationOverflowButtonAreaWidth, 0, this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonWidth, this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonAreaHeight);
						group.VirtualRectNavigationOverflowButtonArea = overflowButtonAreaRect;

						// Update where the fixed overflow button area should be for the next one inline.
						remainingNavigationOverflowButtonAreaWidth += this.explorerBar.Metrics.NavigationPane.NavigationOverflowButtonWidth;

						// Increment the overflow count so far.
						groupOverflowButtonRectCount += 1;
					}
					
				}
				group.Width = groupAreaRect.Width;

			}

			#endregion //Position Group Headers
		}

        #endregion //Private methods

        #region Internal properties
		
        /// <summary>
		/// Returns an array list containing all the activateable visible groups.
		/// </summary>
		internal ArrayList ActivateableGroups
		{			
			// Creating the list forces a rebuild, because an empty list would otherwise be taken
			// as current.
			get
			{
				if (this.activateableGroups == null)
				{
					this.activateableGroups = new ArrayList(this.VisibleGroups.Count);
					this.ActivateableGroupsDirty = true;
				}

				this.VerifyActivateableGroups();
				return this.activateableGroups;
			}
		}

		/// <summary>
		/// Returns an ExplorerBarVisibleGroupArrayList array containing all the activateable visible groups.
		/// </summary>
		internal GroupArrayList ActivateableGroupsArray
		{			
			get
			{
				if (this.activateableGroupArrayList == null)
				{
					// This wraps the same ArrayList instance, so it stays current as that list is
					// cleared and refilled.
					this.activateableGroupArrayList = new GroupArrayList(this.ActivateableGroups);
				}

				this.VerifyActivateableGroups();
				return this.activateableGroupArrayList;
			}
		}

        /// <summary>
		/// Flag to set the activateable items or visible items of the control as dirty.
		/// </summary>
		internal bool ActivateableGroupsDirty
		{
			get { return this.activateableGroupsDirty; }
			set 
			{ 
				if ( value )
				{
					// This will clear the cache that stores the active item for group.
					this.explorerBar.ActivateableItemsVersion++;
					this.explorerBar.ActivateableGroupsAndItemsDirty = true;
				}
                
				this.activateableGroupsDirty = value;              
			}
		}

		/// <summary>
		/// Flag to set the group positions as dirty.
		/// </summary>
		internal bool GroupPositionsDirty
		{
			get { return this.groupPositionsDirty; }
			set 
			{
				if (value)
				{
					// Marking positions dirty invalidates cached item positions at the same
					// moment.
					this.explorerBar.ItemPositionsVersion++;
				}
				this.groupPositionsDirty = value; 
			}
		}

        /// <summary>
		/// The Height to scroll to the bottom of the explorer bar
		/// </summary>
		internal int ScrollHeight
		{
			get
			{
				// Verifying first means the value reflects the latest layout; it stays 0 until the
				// expandable-styles layout has run.
				this.VerifyVisibleGroups();
				return this.scrollHeight;
			}
		}

        /// <summary>
		/// Used to stop the visible groups from being verified.  This property is used when
		/// we want to group a situation where we don't need to re-verify the groups multiple times.
		/// </summary>
		internal bool SuspendVisibleGroupVerification
		{
			get { return this.suspendVisibleGroupVerification; }
			set 
			{ 
				this.suspendVisibleGroupVerification = value;
			}
		}

        /// <summary>
		/// Returns an ArrayList of all the visisble groups on the control.
		/// </summary>
		internal ArrayList VisibleGroups
		{			
			get
			{
				if (this.visibleGroups == null)
				{
					// Setting the dirty flag makes the first verification fill the list.
					this.visibleGroups = new ArrayList(this.explorerBar.Groups.Count + 10);
					this.VisibleGroupsDirty = true;
				}

				this.VerifyVisibleGroups();
				return this.visibleGroups;
			}
		}

		/// <summary>
		/// Returns a GroupArray containing all the visisble groups on the control.
		/// </summary>
		internal GroupArrayList VisibleGroupsArray
		{			
			get
			{
				if (this.visibleGroupArrayList == null)
				{
					this.visibleGroupArrayList = new GroupArrayList(this.VisibleGroups);
				}

				this.VerifyVisibleGroups();
				return this.visibleGroupArrayList;
			}
		}

        /// <summary>
		/// Flag to set the visible groups as dirty.
		/// </summary>		
		internal bool VisibleGroupsDirty
		{
			get { return this.visibleGroupsDirty; }
			set 
			{ 
				// When this is bumped to dirty then we know that the group positions
				// must also inherintantly be dirty.
				if (value)
				{
					// A change in visibility invalidates item positions and activateable caches as
					// well.
					this.explorerBar.ItemPositionsVersion++;

					// This will clear the cache that stores the active item for group.
					this.explorerBar.ActivateableItemsVersion++;
					this.explorerBar.ActivateableGroupsAndItemsDirty = true;
				}
				this.visibleGroupsDirty = value; 
			}
		}

        /// <summary>
		/// Returns true if the visible groups are currently being verified up until the
		/// point that they are verified.  This is used internally to make sure we don't
		/// reverity something that is trying to get verified.
		/// </summary>
		internal bool IsVerifyingVisibleGroups
		{
			get
			{
				return this.verifyingVisibleGroups;
			}
		}
        #endregion //Internal properties

        #region Internal methods

        /// <summary>
		/// Verifies the activateable groups.
		/// </summary>
		internal void VerifyActivateableGroups()
		{
			// This is used so that it prevents itself from getting into a recurrsion
			// loop because it is called a lot.
			if (this.verifyingActivateableGroups)
				return;

			try
			{
				this.verifyingActivateableGroups = true;
				// The flag is cleared before the rebuild, so reads made during the rebuild do not
				// trigger it again.
				if (this.ActivateableGroupsDirty)
				{                                
					this.ActivateableGroupsDirty = false;
					this.ActivateableGroups.Clear();

                    // Verify each group in the array to determine what groups need to
					// be added to the visible groups collection.
					for (int i = 0; i < this.VisibleGroupsArray.Count; i++)
					{
						// ActivateableIndex is the position in the activateable list, or -1 when
						// the group cannot be activated.
						if (this.VisibleGroupsArray[i].IsActivateable)
							this.VisibleGroupsArray[i].ActivateableIndex = this.activateableGroups.Add(this.VisibleGroupsArray[i]);
						else
							this.VisibleGroupsArray[i].ActivateableIndex = -1;
					}
				}
			}
			finally
			{
				this.verifyingActivateableGroups = false;
			}}

        /// <summary>
		/// Verifies the visible groups.
		/// </summary>
		internal void VerifyVisibleGroups()
		{
			// This is used so that it prevents itself from getting into a recurrsion
			// loop because it is called a lot.
			if (this.verifyingVisibleGroups)
				return;

			// This is used to verify multiple changes to be consolidate together 
			// and not verified until some operation is completed.
			if (this.SuspendVisibleGroupVerification)
				return;

			// Make sure its been laid out for the first time.
			if (!this.explorerBar.HasPainted)
				return;

			try
			{
				this.verifyingVisibleGroups = true;

                ControlUIElementBase controlElement = this.explorerBar.UIElement;
				if (controlElement!=null)
				{
					Rectangle controlRect = controlElement.Rect;
					// If the element has no rect yet but the control has a size, it is given the
					// client rectangle so the layout has an area to work in.
					if (controlRect.IsEmpty)
					{
						Size size = this.explorerBar.Size;						
						if (!size.IsEmpty)
						{							
							controlElement.Rect = this.explorerBar.ClientRectangle;
						}
					}
				}

				// If nothing is dirty then don't verify anything.
				if (!this.VisibleGroupsDirty && !this.GroupPositionsDirty)
					return;

				if (this.VisibleGroupsDirty)
				{

					this.VisibleGroupsDirty = false;

					// Set the GroupPositionsDirty to true so that the GroupPositionsDirty
					// are always updated after the VisibleGroupsDirty is updated.
					this.GroupPositionsDirty = true;

                    this.VisibleGroups.Clear();                    

                    for (int i=0;i<this.explorerBar.Groups.Count;i++)
                    {
                        // If the group supportes expandable group and is not visible 
                        if ( this.explorerBar.CurrentStyleSupportsExpandableGroups && !this.explorerBar.Groups[i].VisibleResolved)
                        {
                            this.explorerBar.Groups[i].VisibleIndex = -1;
                        }
						else
						{
							// If we are in anything except the explorer bar style or the VSTB 2005 style...
							if (false == this.explorerBar.IsExplorerBarStyle && false == this.explorerBar.IsVisualStudio2005ToolboxStyle)
							{
								// If the group is not visible at all, set its VisibleIndex to -1 and skip it.
								if (false == this.explorerBar.Groups[i].VisibleResolved)
								{
									this.explorerBar.Groups[i].VisibleIndex = -1;
									continue;
								}

								// If the header is not visible and we are not in the explorer bar style or the VSTB 2005 style, we can't 
								// interact with it at all. Set its VisibleIndex to -1 and skip it. Note that we say "if it is not visible 
								// and it isn't the selected group" because the selected group is not allowed to have its header hidden. 
								if (false == this.explorerBar.Groups[i].SettingsResolved.HeaderVisible &&
									false == this.explorerBar.Groups[i].Selected)
								{
									this.explorerBar.Groups[i].VisibleIndex = -1;
									continue;
								}
							}

							// Otherwise, add the group.
							this.explorerBar.Groups[i].VisibleIndex = this.visibleGroups.Add(this.explorerBar.Groups[i]);
						}
                    }
				}

				if (this.GroupPositionsDirty)
				{
					this.GroupPositionsDirty = false;

					// On these styles we allow the groups to be expanded and have focus
					// rectangles that surrounds the whole group.  Thus we have to do a split
					// column/row style layout and check if we need a scrollbar.
					this.explorerBar.BumpItemHeightVersion();

					if (this.explorerBar.CurrentStyleSupportsExpandableGroups)
					{                       
						this.ProcessGroupPositionsDirtyForStylesThatSupportExpandableGroups();
					}
					else if (this.explorerBar.IsOutlookNavigationPaneStyle)
					{
                        this.ProcessGroupPositionsDirtyForNavigationPane();               
					}
					else
					{
                        this.ProcessGroupPositionsDirtyForListbar();                    
					}
				}
			
				// Update the scrollbar.
					this.explorerBar.ResetScrollbarMetrics();
					this.explorerBar.ConfigureScrollBar();

				// Make sure the headers are cached instantly because this way we eliminate the
				// potential for recalculation of things that are dependent on the header height
				// in other functions... just to be on the safe side.
				this.explorerBar.Groups.DirtyCachedHeaderHeights();
			}
			finally
			{
				this.verifyingVisibleGroups = false;
			}
		}

		#endregion //Internal methods
		        
        #region ColumnManager
        /// <summary>
		/// Class used to manage columns for the column layout.
		/// </summary>
		private class ColumnManager
		{			
			#region ColumnManager Private Members

			private UltraExplorerBar explorerBar;
			private int[]        columnHeightUsed;
			private int[]        columnWidth;
			Rectangle groupAreaRect = Rectangle.Empty;

			#endregion //ColumnManager Private Members

			#region ColumnManager Constructor

			internal ColumnManager(UltraExplorerBar explorerBar, Rectangle groupAreaRect)
			{
				this.explorerBar = explorerBar;
				this.groupAreaRect = groupAreaRect;

				// create the array
				this.columnHeightUsed = new int[this.explorerBar.ColumnCountResolved];
				for( int i = 0; i < this.columnHeightUsed.Length; i++ )
					this.columnHeightUsed[i] = 0;

				// compute individual column widths
				int totalWidth =
					groupAreaRect.Width - 
						(this.explorerBar.ColumnCountResolved - 1) * 
						this.explorerBar.ColumnSpacing;
				// Column spacing is removed first, and the remainder is spread one pixel at a time
				// from the left. For example, a width of 100 with 3 columns and spacing 5 leaves
				// 90, giving widths of 30, 30 and 30. With 92 they would be 31, 31 and 30.
				int baseWidth = totalWidth/this.explorerBar.ColumnCountResolved;
				int leftOver  = totalWidth % this.explorerBar.ColumnCountResolved;
				this.columnWidth = new int[this.explorerBar.ColumnCountResolved];
				for (int colNo = 0; colNo < this.columnWidth.Length; colNo++)
				{
					this.columnWidth[colNo] = baseWidth;
					if (leftOver > 0)
					{
						this.columnWidth[colNo]++;
						leftOver--;
					}
				}
			}

			#endregion //ColumnManager Constructor
						
			#region ColumnManager.MaxColumnHeightUsed

			internal int MaxColumnHeightUsed
			{
				get
				{
					int maxColumnHeight = 0;

					for (int i = 0; i < this.columnHeightUsed.Length; i++)
						maxColumnHeight = Math.Max(this.columnHeightUsed[i], maxColumnHeight);

					return maxColumnHeight;
				}
			}

			#endregion //ColumnManager.MaxColumnHeightUsed

			#region ColumnManager.EqualizeColumnHeightUsed

			internal void EqualizeColumnHeightUsed(int startingColumn, int numberOfColumns)
			{
				if (numberOfColumns < 2)
					return;

				// paranoia: test for overflow error - if found, reduce to avoid.
				if (startingColumn + numberOfColumns > this.explorerBar.ColumnCountResolved)
				{
					// This clamp is one column shorter than the one the caller applies.
					numberOfColumns = this.explorerBar.ColumnCountResolved - 1 - startingColumn;
				}

				// First, establish the max of the columns we're to span
				int maxColumnHeight = 0;
				for (int i = startingColumn; i < startingColumn + numberOfColumns; i++)
				{
					maxColumnHeight =
						Math.Max(this.columnHeightUsed[i], maxColumnHeight);
				}

				// Now, reset all spanned columns to this max.
				for (int i = startingColumn; i < startingColumn + numberOfColumns; i++)
				{
					this.columnHeightUsed[i] = maxColumnHeight;
				}
			}

			#endregion //ColumnManager.EqualizeColumnHeightUsed

			#region ColumnManager.GetColumnHeightUsed

			internal int GetColumnHeightUsed(int column)
			{
				return this.columnHeightUsed[column];
			}

			#endregion //ColumnManager.GetColumnHeightUsed

			#region ColumnManager.GetColumnGroupOrigin

			internal Point GetColumnGroupOrigin(int column)
			{
				// Compute left part of point
				int pointX = this.groupAreaRect.Left; 
				for (int i = 0; i < column; i++)
				{
					pointX += this.GetColumnWidth(i) + this.explorerBar.ColumnSpacing;
				}

				// Compute top part of left
				int pointY = this.GetColumnHeightUsed(column);
				// An empty column starts at 0. Otherwise GroupSpacingResolved is added below the
				// height already used.
				if (this.GetColumnHeightUsed(column) > 0)
					pointY += this.explorerBar.GroupSpacingResolved;

				// Return point
				return new Point(pointX, pointY);
			}

			#endregion //ColumnManager.GetColumnGroupOrigin

			#region ColumnManager.GetColumnWidth

			internal int GetColumnWidth(int column)
			{
				return this.columnWidth[column];
			}

			#endregion //ColumnManager.GetColumnWidth

			#region ColumnManager.GetWidthOfSpannedColumns

			internal int GetWidthOfSpannedColumns(int startingColumn, int numberOfColumns)
			{
				// Compute width of all columns
				int width = 0;
				for (int i = startingColumn; i < startingColumn + numberOfColumns; i++)
				{
					width += this.columnWidth[i];
				}

				// Add widths of the spacings between the columns
				width += ((numberOfColumns - 1) * this.explorerBar.ColumnSpacing);

				// Return width
				return width;
			}

			#endregion //ColumnManager.GetWidthOfSpannedColumns

			#region ColumnManager.UpdateColumnHeightUsed

			internal void UpdateColumnHeightUsed(int startingColumn, int numberOfColumns, int columnHeightUsed)
			{
				if (columnHeightUsed == 0)
					return; // nothing to update, short-circuit quickly.

				// paranoia: test for overflow error - if found, reduce to avoid.
				if (startingColumn + numberOfColumns > this.explorerBar.ColumnCountResolved)
				{
					numberOfColumns = this.explorerBar.ColumnCountResolved - 1 - startingColumn;
				}

				// Update all columns we need to
				for (int i = startingColumn; i < startingColumn + numberOfColumns; i++)
				{
					// is this the second group within the column?
					bool needAdditionalSpacing = this.columnHeightUsed[i] > 0;

					// add in the bounds assigned to this column
					this.columnHeightUsed[i] += columnHeightUsed;

					// add in additional spacing for more than one group in a column
					if (needAdditionalSpacing)
						this.columnHeightUsed[i] += this.explorerBar.GroupSpacingResolved;
				}
			}

			#endregion //ColumnManager.UpdateColumnHeightUsed
		}
		#endregion // ColumnManager
    }
    #endregion //VisibleGroupsManager

    #region GroupArrayList

    /// <summary>
	/// ExplorerBarVisibleGroupList contains the list of visible groups.  An ArrayList is
	/// maintained by the ExplorerBar to save quick accessing the visible groups.
	/// </summary>
	internal class GroupArrayList
	{
		#region Private Members

		// Stores the arraylist from the explorer bar.
		private System.Collections.ArrayList groupsArrayList;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Holds a reference to the list, not a copy, so Count and the indexer reflect later
		/// changes to it.
		/// </summary>
		internal GroupArrayList(System.Collections.ArrayList groupsArrayList)
		{
			this.groupsArrayList = groupsArrayList;
		}
		#endregion //Constructor

		#region Methods

		#region Internal Methods
		
		#region Count

		internal int Count
		{
			get
			{
				return this.groupsArrayList.Count;
			}		
		}
		#endregion //Count
		#endregion //Internal Methods

		#region Public Methods

		#region Item
		/// <summary>
		/// Indexer for this list.
		/// </summary>
		internal UltraExplorerBarGroup this[int index]
		{ 
			get
			{
				// Since this is a derived class we need to cast this to the Group type.
				return this.groupsArrayList[index] as UltraExplorerBarGroup;
			}
		}
		#endregion //Item
		#endregion //Public Methods
		#endregion //Methods
	}
    #endregion //GroupArrayList
}
