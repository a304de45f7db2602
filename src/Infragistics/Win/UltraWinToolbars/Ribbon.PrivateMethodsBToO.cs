using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Ribbon Class

	public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner
        , IProvideUIAutomation
	{
		#region Methods

		#region Internal Methods

		#region VerifySelectedTab

		internal void VerifySelectedTab()
		{
			RibbonTab newSelectedTab = this.SelectedTab;

			// A selected tab that was removed, disposed or moved to another ribbon is replaced by
			// the first visible tab, or by none if no tab is visible.
			if (this.SelectedTab == null ||
				this.SelectedTab.Ribbon != this ||
				this.SelectedTab.Index < 0 ||
				this.SelectedTab.Disposed)
			{
				if (this.Tabs.VisibleTabsCount > 0)
					newSelectedTab = (RibbonTab)this.TabManager.FirstVisibleTabItem;
				else
					newSelectedTab = null;
			}
			else if (false == this.SelectedTab.VisibleResolved)
			{
				if (this.IsDesignMode)
				{
					// In design mode, don't simply default back to the first tab
					// when the selected tab goes away or becomes invisible. This
					// results in the selected tab effectively "flipping" back and
					// forth depending on whether you do something to the selected
					// tab to cause it to go away or become visible or whether you 
					// did something to the new selected tab (like make it appear).
					//
					// Instead, favor the next visible tab first and then
					// the previous visible tab (rule is the same as for the controls
					// on the form).
					//
					newSelectedTab = (RibbonTab)this.TabManager.GetNextVisibleTabItem(this.SelectedTab, false);
					// The next visible tab can be the designer's add tab, which cannot be
					// selected, so the previous visible tab is used in that case.
					if (newSelectedTab == null || newSelectedTab == this.DesignerAddTab)
						newSelectedTab = (RibbonTab)this.TabManager.GetPreviousVisibleTabItem(this.SelectedTab, false);
				}
				else
					newSelectedTab = (RibbonTab)this.TabManager.FirstVisibleTabItem;
			}

			// Never allow the DesignerAddTab to be selected
			if (newSelectedTab == this.DesignerAddTab)
				newSelectedTab = null;

			this.SelectedTab = newSelectedTab;
		} 
		#endregion // VerifySelectedTab

		#region BringIntoView

		private void BringIntoView( RibbonGroup group, bool canThrowExceptions )
		{
			Exception ex = null;
			if ( null == group )
				ex = new ArgumentNullException( "group" );
			else if ( group.Ribbon != this )
				ex = new ArgumentException( SR.GetString( "Ribbon_SpecifiedItemDoesNotBelongToRibbon" ) );
			else if ( false == group.VisibleResolved )
				ex = new ArgumentException( SR.GetString( "Ribbon_SpecifiedGroupIsHidden" ) );
			else if ( false == this.VisibleResolved )
				ex = new InvalidOperationException( SR.GetString( "Ribbon_MustBeVisible" ) );
			else if ( null == group.Tab || false == group.Tab.VisibleResolved )
			{
				// A hidden or missing tab is allowed only when the group has an underlying group,
				// since merged content can appear through it.
				if ( null == group.UnderlyingGroup )
					ex = new ArgumentException( SR.GetString( "Ribbon_TabIsHidden" ) );
			}

			if ( null != ex )
			{
				// With exceptions off, bad input makes the call do nothing.
				if ( canThrowExceptions )
					throw ex;

				return;
			}

			// A collapsed group is shown by its drop-down button, so that button is what gets
			// scrolled into view.
			UIElement itemElement = ( false == group.Layout.IsCollapsed ) 
				? group.UIElement : group.DropDownButtonUIElement;

			RibbonLayoutItemBase layoutItem = group.Layout;

			this.BringIntoView( itemElement, layoutItem, group, null );
		}

		private void BringIntoView( ToolBase tool, bool canThrowExceptions )
		{
			RibbonGroup group = ( null != tool ) ? tool.OwningRibbonGroup : null;

			Exception ex = null;
			if ( null == tool )
				ex = new ArgumentNullException( "tool" );
			else if ( null == group || group.Ribbon != this )
				ex = new ArgumentException( SR.GetString( "Ribbon_SpecifiedItemDoesNotBelongToRibbon" ) );
			else if ( false == tool.VisibleResolved )
				ex = new ArgumentException( SR.GetString( "Ribbon_ToolIsHidden" ) );
			else if ( false == this.VisibleResolved )
				ex = new InvalidOperationException( SR.GetString( "Ribbon_MustBeVisible" ) );
			else if ( false == group.VisibleResolved )
				ex = new ArgumentException( SR.GetString( "Ribbon_ContainingGroupIsHidden" ) );
			else if ( null == group.Tab || false == group.Tab.VisibleResolved )
			{
				if ( null == group.UnderlyingGroup )
					ex = new ArgumentException( SR.GetString( "Ribbon_TabIsHidden" ) );
			}

			if ( null != ex )
			{
				if ( canThrowExceptions )
					throw ex;

				return;
			}

			UIElement itemElement = tool.UIElement;

			RibbonLayoutItemBase layoutItem = null;

			this.BringIntoView( itemElement, layoutItem, group, tool );
		}

		private void BringIntoView( UIElement itemElement, RibbonLayoutItemBase layoutItem, RibbonGroup group, ToolBase tool )
		{
			// Get the starting scroll position
			bool isSelectedTab = group.Tab == this.SelectedTab;
			// The current group-area scroll applies only to the selected tab; other tabs are
			// measured from zero.
			int oldScrollPosition = isSelectedTab ? this.CurrentGroupAreaScrollPosition : 0;

			// Cause sure the element exist 
			this.Metrics.VerifyTabLayout( group.Tab, false );

			// A tool with no element of its own, such as one inside a collapsed group, is found
			// through its layout item after item positions are computed.
			if ( null == itemElement && null != tool )
			{
				RibbonGroupLayoutItem groupLayout = ( false == group.Layout.IsCollapsed )
					? group.Layout : group.GroupMenuAgent.GroupLayout;

				groupLayout.CalculateItemPositions();
				layoutItem = groupLayout.FindToolLayoutItem( tool );
			}

			// Determine the new scroll position
			int newScrollPosition = this.BringIntoView( itemElement, layoutItem, typeof( RibbonGroupAreaUIElement ), null, oldScrollPosition, isSelectedTab );

			// Adjust the scroll position of the tab
			group.Tab.ScrollPosition = newScrollPosition;

			// If the group tab is not current, then select the tab
			if ( group.Tab != this.SelectedTab && null == group.OwningPopupTool )
			{
				// Make sure the child elements are verified after the tab changed.
				this.SelectedTab = group.Tab;

				if ( this.UIElement != null )
					this.UIElement.VerifyChildElements();
			}

			// Drop down the tab if the minimized
			if ( group.Tab == this.SelectedTab )
			{
				// A minimized ribbon is dropped down so the brought-in item can be seen.
				if ( this.IsMinimized_Legacy && false == this.IsTabPopupOpen )
					this.DropDown();

				// If the tab is already dropped down but the tab page wasn't in view but now is
				// position in view then drop down the group menu if the tool is in that group
				if ( this.IsTabPageInView && group.Layout.IsCollapsed && tool != null )
					group.DropDown();
			}
			else
			{
				// If the the tab is not the selected tab then the tab page is in view
				// so reset the scroll position of the tab
				group.Tab.ScrollPosition = 0;
			}
		}

		private int BringIntoView(
			UIElement itemElement,
			RibbonLayoutItemBase layoutItem,
			Type contentElementType,
			object contentElementContext,
			int currentPagerPosition,
			bool updatePagerElement )
		{
			int distanceToMove = 0;

			if ( itemElement != null )
			{
				Rectangle itemRect = itemElement.Rect;
				Rectangle clippedRect = itemElement.ClipRect;

				// An element whose width equals its clipped width is fully shown, so the pager
				// keeps its position.
				if ( itemRect.Width == clippedRect.Width )
					return currentPagerPosition;

				// When the left edges match, the element is clipped on the right, so the pager
				// moves by the hidden right part; otherwise it moves back by the hidden left part.
				// Example: rect right 300 with clip right 260 moves the pager 40.
				if ( itemRect.X == clippedRect.X )
					distanceToMove = itemRect.Right - clippedRect.Right;
				else
					distanceToMove = itemRect.Left - clippedRect.Left;
			}

			// Find the element that corresponds to the specified type
			UIElement contentElement = this.toolbarsManager.GetUIElement( contentElementType, contentElementContext );

			// Move the pager, if we found one
			if ( null != contentElement )
			{
				// Verify the child elements to make sure they are properly positioned and have rectangles
				contentElement.VerifyChildElements();

				RibbonPagerAreaUIElement pagerElement = contentElement.GetAncestor( typeof( RibbonPagerAreaUIElement ) ) as RibbonPagerAreaUIElement;

				if ( null != pagerElement )
				{
					// If we didn't get a itemElement, then this must be a hidden group menu
					if ( distanceToMove == 0 )
					{
						// Get the position of the tool
						Rectangle toolPos = layoutItem.LastPosition;

						// Get the effective pager rectangle
						Rectangle pagerRect = pagerElement.Rect;

						// If the leading edge of the group menu is before the leftmost edge
						// of the visible are of the pager, position to avoid clipping
						if ( toolPos.Left < pagerRect.Left )
							distanceToMove = toolPos.Left - pagerRect.Left + -this.Metrics.PagerButtonExtentResolved;
						else
							distanceToMove = toolPos.Right - pagerRect.Right + this.Metrics.PagerButtonExtentResolved;
					}

					if ( distanceToMove != 0 )
					{
						// If the current pager position is zero then that means the pager
						// offset is not taken into acount because the tab page margin is
						// zero so we need to add the pager button extents so that we can
						// factor them into the next calculation.
						if ( currentPagerPosition == 0 )
							currentPagerPosition += this.Metrics.PagerButtonExtentResolved;

						// Add the distance to the current position of the pager
						currentPagerPosition += distanceToMove;

						// When the tab is not selected, only the new position is returned and no
						// element is touched.
						if ( updatePagerElement )
						{
							// Adjust the pager position
							pagerElement.Position = currentPagerPosition;

							// Force a recalc of all of the check child elements
							pagerElement.DirtyChildElements();
							pagerElement.VerifyChildElements();
						}
					}
				}
			}

			// Return the new pager position
			return currentPagerPosition;
		}

		private void BringIntoView( RibbonTab tab, bool canThrowExceptions )
		{
			this.BringIntoView( tab, canThrowExceptions, false );
		}

		private void BringIntoView( RibbonTab tab, bool canThrowExceptions, bool selectTabAndDropDown )
		{
            // If the container doesn't exist or its handle isn't created yet, exit.
            if ( RibbonContainer == null || !RibbonContainer.IsHandleCreated ) 
                return;

			Exception ex = null;
			if ( null == tab )
				ex = new ArgumentNullException( "tab" );
			else if ( tab.Ribbon != this )
				ex = new ArgumentException( SR.GetString( "Ribbon_SpecifiedItemDoesNotBelongToRibbon" ) );
			else if ( false == tab.VisibleResolved )
				ex = new ArgumentException( SR.GetString( "Ribbon_SpecifiedTabIsHidden" ) );
			else if ( false == this.VisibleResolved )
				ex = new InvalidOperationException( SR.GetString( "Ribbon_MustBeVisible" ) );

			if ( null != ex )
			{
				if ( canThrowExceptions )
					throw ex;

				return;
			}

			// Get the element for the specified tab, if any
			UIElement tabElement = this.TabManager.GetUIElement( tab );

			int distanceToMove = 0;
			bool needToScroll = true;

			// Find out how far to move the list of tab items, if any
			if ( null != tabElement )
			{
				// Get the NECESSARY absolute rects
				Rectangle itemRect = tabElement.Rect;
				Rectangle clippedRect = tabElement.ClipRect;

				// Equal widths mean the tab is fully shown and no scrolling is done. With no tab
				// element at all, the offset is worked out from the preceding tab widths instead.
				if ( itemRect.Width != clippedRect.Width )
				{
					// Calculate the distance to move
					if ( itemRect.X == clippedRect.X )
						distanceToMove = itemRect.Right - clippedRect.Right;
					else
						distanceToMove = itemRect.Left - clippedRect.Left;
				}
				else
				{
					needToScroll = false;
				}
			}

			if ( needToScroll )
			{
				// Find the tab item area
				RibbonTabItemAreaUIElement tabItemArea = this.GetRibbonElement( typeof( RibbonTabItemAreaUIElement ) ) as RibbonTabItemAreaUIElement;

				if ( null != tabItemArea )
				{
					// Verify the child elements to make sure they are properly positioned and have rectangles
					tabItemArea.VerifyChildElements();

					RibbonPagerAreaUIElement pagerElement = tabItemArea.GetAncestor( typeof( RibbonPagerAreaUIElement ) ) as RibbonPagerAreaUIElement;

					if ( null != pagerElement )
					{
						// We need to move the position of the pager, if we found the tab
						if ( distanceToMove != 0 )
						{
							// Bring the distance to move to an offset of the current pager position
							if ( pagerElement.Position == 0 )
								pagerElement.Position += this.Metrics.PagerButtonExtentResolved;

							pagerElement.Position += distanceToMove;
						}
						else
						{
							// Tally up the extent of all of the tab items before the tab
							int tabOffset = 0;
							IList visibleTabs = this.Tabs.VisibleTabs;
							int tabSpacing = this.TabManager.InterTabSpacingResolved;

							// Tabs are summed in visible order until the target tab. Example: two
							// tabs of width 60 with spacing 4 give offset 128.
							for ( int i = 0; i < visibleTabs.Count; i++ )
							{
								RibbonTab precedingTab = (RibbonTab)visibleTabs[i];

								if ( false == precedingTab.VisibleResolved )
									continue;

								// Hit you limit, Jack
								if ( precedingTab == tab )
									break;

								// Add it's width to the total offset
								tabOffset += this.TabManager.GetTabItemSize( precedingTab ).Width;

								// Don't forget the spacing
								tabOffset += tabSpacing;
							}

							// See whether we can reset the position of the pager
							if ( tabOffset < pagerElement.Position )
							{
								pagerElement.Position = tabOffset;
							}
							else
							{
								// This will position the rightmost edge of the tab near but just within
								// the right edge of the pager. We know it will be within (not at the edge) 
								// because when we went through these calcuations above, it wasn't clipped at the
								// right edge.
								pagerElement.Position = tabOffset - pagerElement.Rect.Width + this.TabManager.GetTabItemSize( tab ).Width + this.Metrics.PagerButtonExtentResolved * 2;
							}
						}

						// Force a recalc of the pager
						pagerElement.DirtyChildElements();
						pagerElement.VerifyChildElements();
					}
				}
			}

			if ( selectTabAndDropDown )
			{
				if ( tab != this.SelectedTab )
					this.SelectedTab = tab;

				// Drop down only when the selection really became this tab, since setting
				// SelectedTab may be refused.
				if ( this.IsMinimized_Legacy && tab == this.SelectedTab )
					this.DropDown();
			}
		}

		#endregion // BringIntoView

		#region CreateAppearancesManager

		private void CreateAppearancesManager()
		{
			Enum[] propIds = Ribbon.AppearanceManagerPropIds;

			this.appearances = new AppearancesManager(propIds);
			this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			if (this.toolbarsManager != null)
				this.appearances.Appearances = toolbarsManager.Appearances;
		}

		#endregion // CreateAppearancesManager

		#region CreateQatItem

		private RibbonItem CreateQatItem(bool first, ToolBase startingTool, bool canBeOnTop, bool canBeOnBottom)
		{
			// If the QAT isn't visble, exit early.
			if (false == this.QuickAccessToolbar.VisibleResolvedInternal)
				return null;

			// Should we be looking at the QAT, given the current location of it?
			if ( canBeOnTop != this.IsQatAboveRibbon && canBeOnBottom != this.IsQatBelowRibbon )
				return null;

			// Get the next or previous tool in the QAT relative to the specified tool
			ToolBase tool;
			if ( first )
				tool = QuickAccessToolbar.GetNextTool(startingTool, true, true);
			else
				tool = QuickAccessToolbar.GetPreviousTool(startingTool, true, true);

			if (tool != null)
				return new RibbonItem(RibbonItemType.QatTool, tool);

			return null;
		} 
		#endregion // CreateQatItem

		#region CreateTabItemToolbarItem

		private RibbonItem CreateTabItemToolbarItem(bool first, ToolBase startingTool )
		{
			// Should we even be looking at this?
			if (this.IsTabItemToolbarVisible )
			{
				ToolBase tool;

				// Get the next or previous tool in the toolbar relative to the specified tool
				if ( first )
					tool = this.TabItemToolbar.GetNextTool(startingTool, true, true);
				else
					tool = this.TabItemToolbar.GetPreviousTool(startingTool, true, true);

				// Return a new RibbonItem initialized with the tool
				if ( null != tool )
					return new RibbonItem( RibbonItemType.TabItemToolbarTool, tool );
			}

			// Return null for failure (or if the toolbar isn't visible)
			return null;
		}

		#endregion // CreateTabItemToolbarItem

		#region CreateTabMetricsFont

		internal Font CreateTabMetricsFont()
		{
			// Create the font for each tab
			UltraToolbarsManager manager = this.ToolbarsManager;
			UltraToolbarsDockArea container = this.RibbonContainer;
			// Without a container the system menu font is used as the base.
			Font controlFont = (null != container) ? container.Font : SystemInformation.MenuFont;
			RibbonTabSettings tabSettingsResolved = this.TabSettings;
			UIRole role = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabItem);
			ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

			// Determine the largest font among the selected, hot, and normal states
			AppearanceData[] foundAppearances = {	RibbonTab.ResolveTabFontAppearance(TabState.Selected | TabState.Hot, tabSettingsResolved, role, resOrder),
													RibbonTab.ResolveTabFontAppearance(TabState.Selected, tabSettingsResolved, role, resOrder),
													RibbonTab.ResolveTabFontAppearance(TabState.Hot, tabSettingsResolved, role, resOrder),
													RibbonTab.ResolveTabFontAppearance(TabState.Normal, tabSettingsResolved, role, resOrder) };

			return Infragistics.Win.Misc.Utilities.CreateLargestFont(
				foundAppearances, controlFont,
				DrawUtility.GetGdiDrawStringFlags(this.ToolbarsManager));
		}

		#endregion // CreateTabMetricsFont

		#region DirtyTabManager

		internal void DirtyTabManager(TabManagerChangeType changeType)
		{
			// Don't create a new one just to dirty it.
			if (null == this.tabManager)
				return;

			// A None change has no flag set, so nothing is done.
			if (TabManagerChangeType.None == changeType)
				return;

			// Dirty the font if we need to. This needs to happen first since
			// anything else that needs to be updated might be affected by the
			// font change.
			if (0 != (TabManagerChangeType.Font & changeType))
				this.TabManager.DirtyFont();

			bool invalidate = 0 != (TabManagerChangeType.Invalidate & changeType);
			bool resetCollection = 0 != (TabManagerChangeType.Collection & changeType);
			bool resetAllMetrics = 0 != (TabManagerChangeType.AllMetrics & changeType);

			// Dirty the tab manager if necessary.
			if (invalidate || resetCollection || resetAllMetrics)
				this.TabManager.Dirty(invalidate, resetCollection, resetAllMetrics);

			// If the font changed then invalidate the ribbon metrics
			if (0 != (TabManagerChangeType.Font & changeType))
				this.Metrics.Dirty(RibbonMetricsFlags.TabFontChanged);
		}

		#endregion // DirtyTabManager

		#region DirtyTabItem

		internal void DirtyTabItem(RibbonTab tab, bool invalidate, bool textChanged, bool imageChanged)
		{
			// While the manager is updating, or when there is none, the tab is still dirtied but
			// not repainted.
			if (null == this.toolbarsManager ||
				this.toolbarsManager.IsUpdating)
			{
				invalidate = false;
			}

			this.TabManager.DirtyTabItem(tab, invalidate, textChanged, imageChanged);
		}

		#endregion // DirtyTabItem

		#region DirtyVisibleTabs

		private void DirtyVisibleTabs()
		{
			this.Tabs.DirtyVisibleTabs();
		}

		#endregion // DirtyVisibleTabs

		#region DisconnectMergedContextualTabGroups

		private void DisconnectMergedContextualTabGroups()
		{
			// Only groups created by merging are cut from their child groups; groups the user
			// defined are left as they are.
			foreach (ContextualTabGroup tabGroup in this.ContextualTabGroups)
			{
				if (tabGroup.IsMdiMergeContextualTabGroup)
				{
					tabGroup.InternalSetUnderlyingTabGroup(null);					
				}
			}
		}

		#endregion // DisconnectMergedContextualTabGroups

		#region DisconnectMergedTabs

		private void DisconnectMergedTabs()
		{
			foreach (RibbonTab tab in this.Tabs)
				tab.DisconnectMergedGroups();
		}

		#endregion // DisconnectMergedTabs

		#region GetIntersectingQatTool

		private ToolBase GetIntersectingQatTool(Rectangle rect, bool returnLastToolIfNoIntersection)
		{
			Rectangle qatRect;
			UltraToolbarBase.ToolbarToolRow[] qatRows = this.GetQatRows(out qatRect);

			int centerX = rect.Left + rect.Width / 2;

			ToolBase tool = null;

			// A point past the QAT's right edge can only be on the quick customize button.
			if (this.IsQatAboveRibbon && centerX >= qatRect.Right)
			{
				// we have the button side of the layout
				Rectangle customRect = qatRect;
				customRect.X = qatRect.Right;

				// Account for the extra 10 pixels we reserve in office 2007 style
				if (this.Style == RibbonStyle.Office2007)
				{
					// Office 2007 style reserves a 9-pixel gap plus a 1-pixel offset before the
					// customize button, 10 pixels in all.
					customRect.X += 9;

					// There is a one pixel offset between the first pixel of the button and the end of the drop area.
					customRect.X++;
				}

				customRect.Width = this.Metrics.QatCustomizeButtonWidth;

				if ((centerX >= customRect.X && centerX <= customRect.Right) || RibbonContainerLayoutItem.RectangleIntersectsWith(rect, customRect, Orientation.Horizontal))
				{
					tool = this.QuickAccessToolbar.QuickCustomizeTool;
				}
			}
			else if (qatRows != null && qatRows.Length > 0)
			{
				// Tool offsets are relative to the QAT, so the center is made relative to the
				// QAT's left edge.
				centerX -= qatRect.Left;

				tool = qatRows[0].GetToolAtOffset(centerX, true);
			}

			// When nothing is hit and the caller asks for it, the last QAT tool is returned.
			if (returnLastToolIfNoIntersection && null == tool)
				tool = this.QuickAccessToolbar.GetPreviousTool(null, true, true);

			return tool;
		}

		#endregion // GetIntersectingQatTool

		#region GetMergedParentTabGroupKey

        /// <summary>
        /// The key used to identify special merge contextualtabgroup(s) in a ribbon.
        /// </summary>
        /// <returns>String</returns>
		private static string GetMergedParentTabGroupKey(ContextualTabGroup childTabGroup)
		{
			return "_mdichild.merge.contextualtabgroup.key_"
				+ ((IKeyedSubObjectEx)childTabGroup).KeyLowercaseInterned;
		} 
		#endregion // GetMergedParentTabGroupKey

		#region GetMergedParentTabKey

        /// <summary>
        /// The key used to identify special merge tab(s) in a ribbon. 
        /// </summary>
        /// <returns>String</returns>
		internal static string GetMergedParentTabKey(RibbonTab childTab)
		{
			ContextualTabGroup childParentTabGroup = childTab.ContextualTabGroup;
			// A tab in a contextual group gets that group's key between the prefix and the tab
			// key, so equal tab keys under different groups give distinct merged keys; a tab with
			// no group leaves that slot empty.
			string keyForAssociatingMergedTabWithTabGroup
				= childParentTabGroup != null
					? ((IKeyedSubObjectEx)childParentTabGroup).KeyLowercaseInterned
					: null;

			return "_mdichild.merge.ribbontab.key_"
				+ keyForAssociatingMergedTabWithTabGroup
				+ "_"							// needed to deal with empty string keys
				+ ((IKeyedSubObjectEx)childTab).KeyLowercaseInterned;
		} 
		#endregion // GetMergedParentTabKey

		#region GetParentTabGroupToMergeWith

		private ContextualTabGroup GetParentTabGroupToMergeWith(ContextualTabGroup childTabGroup)
		{
			// If the child is not a contextual tab, then merge the tab immediately.
			if (null == childTabGroup)
				return null;

			// First, check for a matching tab group by key.
			string key = childTabGroup.Key;
			// A group with the child group's own key is preferred; the generated merge key is
			// tried only when that lookup fails.
			int index = this.ContextualTabGroups.IndexOf(key);
			if (index >= 0)
				return this.ContextualTabGroups[index];

			// Now, check for one that we have made in the case where
			// we removed auto-gen numbers from the child tabs. Getting
			// the actual parent tab to merge with may in turn have to
			// merge a tab into this, which is why we might need to 
			// lazily add this.
			key = GetMergedParentTabGroupKey(childTabGroup);
			index = this.ContextualTabGroups.IndexOf(key);
			if (index >= 0)
				return this.ContextualTabGroups[index];

			// If we do not, then add a new tab group to house the new 
			// merged tab. Associate it with the child by setting the 
			// underlying tab group of the merged one.
			ContextualTabGroup mergedTabGroup 
				= new ContextualTabGroup(key, childTabGroup.Caption, true );
			mergedTabGroup.InitializeMdiMergeTabGroupFromChild(childTabGroup);
			this.ContextualTabGroups.InternalAdd(mergedTabGroup, true);
			return mergedTabGroup;
		} 
		#endregion // GetParentTabGroupToMergeWith

		#region GetParentTabToMergeWith

		private RibbonTab GetParentTabToMergeWith(RibbonTab childTab)
		{
			// First, if neither this ribbon nor the child ribbon enforces
			// Office 2007 resolution, then check for a matching tab by key.
			// Otherwise, and if there was no such tab, then we'll check for a
			// tab that we auto-create by merging in child tabs.
			int index;

			if ( false == this.ToolbarsManager.EnforceOffice2007Resolution &&
				 false == childTab.ToolbarsManager.EnforceOffice2007Resolution )
			{
				index = this.Tabs.IndexOf(childTab.Key);
				if (index >= 0)
				{
					RibbonTab existingDirectTabMatch = this.Tabs[index];

					ContextualTabGroup existingDirectTabMatchTabGroup = existingDirectTabMatch.ContextualTabGroup;
					ContextualTabGroup childTabGroup = childTab.ContextualTabGroup;
					string parentGroupKey_forExistingDirectMatchTab = existingDirectTabMatchTabGroup != null ? ((IKeyedSubObjectEx)existingDirectTabMatchTabGroup).KeyLowercaseInterned : null;
					string childTabGroupKey = childTabGroup != null ? ((IKeyedSubObjectEx)childTabGroup).KeyLowercaseInterned : null;

					// A key match alone is not enough: both tabs must sit in the same contextual
					// group, or both in none, before the existing tab is reused.
					if (parentGroupKey_forExistingDirectMatchTab == childTabGroupKey)
						return this.Tabs[index];
				}
			}

			// Now, check for one that we have made in the case where
			// we removed auto-gen numbers from the child tabs. Getting
			// the actual parent tab to merge with may in turn have to
			// merge a tab into this, which is why we might need to 
			// merge lazily.

			// We additionally need to take parent QATs into account
			// when they were modified by the user. In those cases,
			// we have no choice but to check the names of the matching
			// tab name anyway (otherwise we end up with an exception trying
			// to add duplicate keys).
			string mergedParentTabKey = GetMergedParentTabKey(childTab);

			// When the ribbon has been customized, or there is no manager, a child tab whose
			// merged key is listed in NonAutogenerateMergeTabKeys gets no parent tab, and the
			// caller skips it.
			if (this.ToolbarsManager == null || this.ToolbarsManager.HasBeenRibbonCustomized)
			{
				if (this.HasNonAutogenerateMergeTabKeys &&
					this.NonAutogenerateMergeTabKeys.Contains(mergedParentTabKey))
				{
					return null;
				}
			}

			// Gets the actual parent group we will be merging the tab into.
			ContextualTabGroup mergedParentTabGroup = this.GetParentTabGroupToMergeWith(childTab.ContextualTabGroup);

			// Only groups created for merging are pointed at the child's group; a group matched
			// directly by key keeps its own settings.
			if (null != mergedParentTabGroup &&
				mergedParentTabGroup.IsMdiMergeContextualTabGroup)
			{
				mergedParentTabGroup.InternalSetUnderlyingTabGroup(childTab.ContextualTabGroup);
			}

			// Now that we have a real parent group, we can lazily 
			// add the parent ribbon tab if we need to.
			index = this.Tabs.IndexOf(mergedParentTabKey);
			RibbonTab parentTab;
			// The merged tab is added to the ribbon's tab list first and then to its contextual
			// group, so it belongs to both.
			if (index < 0)
			{
				// If we do not, then add a new keyed tab to house the new 
				// merged tab. Associate it with the child by setting the 
				// underlying tab group of the merged one.
				parentTab = new RibbonTab(mergedParentTabKey, childTab.Caption, true);
				this.Tabs.InternalAdd(parentTab, true);

				if (null != mergedParentTabGroup)
					mergedParentTabGroup.Tabs.InternalAdd(parentTab, true);
			}
			else
			{
				parentTab = this.Tabs[index];
			}

			// Initialize the merged tab
			parentTab.InitializeMdiMergeTabFromChild( childTab );
			return parentTab;
		}

		#endregion // GetParentTabToMergeWith

		#region GetQatRows

		private UltraToolbarBase.ToolbarToolRow[] GetQatRows( out Rectangle qatRect)
		{
			this.Metrics.AdjustQatWidthIfNecessary( );

			// get the qat rect and toolbar rect
			qatRect	= this.Metrics.CalculateQatRect();

			UltraToolbarBase.ToolAreaInformation areaInfo = UltraToolbarBase.ToolAreaInformation.FromToolbar( this.QuickAccessToolbar, qatRect );

			return areaInfo.ToolbarMetrics.GetToolRows( );
		}

		#endregion // GetQatRows

		#region GetStartingTabOperation

		private Ribbon.RibbonTabOperation GetStartingTabOperation(RibbonItemType type)
		{
			// Depending on the item we're resolving from, return the tab operation
			// that we need to break the result into tab groups.
			switch (type)
			{
				case (RibbonItemType.TabItemToolbarTool):
					return Ribbon.RibbonTabOperation.TabItemTool;
				case (RibbonItemType.QatTool):
					if (this.IsQatBelowRibbon)
						return Ribbon.RibbonTabOperation.BottomQatTool;
					else
						return Ribbon.RibbonTabOperation.TopQatTool;
				case (RibbonItemType.ApplicationMenu):
				case (RibbonItemType.SystemMenu):
					return Ribbon.RibbonTabOperation.FileOrSystemMenu;
				case (RibbonItemType.RibbonTool):
					return Ribbon.RibbonTabOperation.RibbonGroupTool;							
				case (RibbonItemType.RibbonGroupDialogBoxLauncher):
					return Ribbon.RibbonTabOperation.DialogBoxLauncherInGroup;
				case (RibbonItemType.RibbonGroupDropDownButton):
					return Ribbon.RibbonTabOperation.GroupOnSelectedTab;
			}

			return Ribbon.RibbonTabOperation.SelectedTab;
		}

		#endregion // GetStartingTabOperation

		#region GetTabChangeType

		private static Ribbon.TabManagerChangeType GetTabChangeType(PropertyIds property, Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			switch (property)
			{
				case (PropertyIds.Appearance):
				case (PropertyIds.HotTrackAppearance):
				case (PropertyIds.HotTrackSelectedAppearance):
				case (PropertyIds.SelectedAppearance):
				case (PropertyIds.CaptionAppearance):
				case (PropertyIds.CaptionSelectedAppearance):
				case (PropertyIds.ActiveCaptionAppearance):
				case (PropertyIds.ActiveTabItemAppearance):
					{
						// A change with no trigger, or a font change, may resize tabs, so every
						// metric is reset along with the font.
						if (propChangeInfo.Trigger == null ||
							IsFontDataChange(propChangeInfo))
						{
							return
								Ribbon.TabManagerChangeType.AllMetrics |
								Ribbon.TabManagerChangeType.Invalidate |
								Ribbon.TabManagerChangeType.Font;
						}

						if (propChangeInfo != null &&
							propChangeInfo.PropId is AppearancePropIds)
						{
							AppearancePropIds appPropId = (AppearancePropIds)propChangeInfo.PropId;

							switch (appPropId)
							{
								case (AppearancePropIds.TextHAlign):
								case (AppearancePropIds.TextVAlign):
								case (AppearancePropIds.ImageHAlign):
								case (AppearancePropIds.ImageVAlign):
								case (AppearancePropIds.ForeColor):
								case (AppearancePropIds.Appearance):
									return
										Ribbon.TabManagerChangeType.AllMetrics |
										Ribbon.TabManagerChangeType.Invalidate;
							}
						}

						// Any other change to these appearances needs only a repaint.
						return Ribbon.TabManagerChangeType.Invalidate;
					}
			}

			return Ribbon.TabManagerChangeType.None;
		}

		#endregion // GetTabChangeType

		#region InitializeTabManagerSelectedTab

		internal void InitializeTabManagerSelectedTab(ITabItem tabToSelect, bool ignoreSelectedTabEvents)
		{
			this.InitializeTabManagerSelectedTab( tabToSelect, ignoreSelectedTabEvents, true ); 
		}

		internal void InitializeTabManagerSelectedTab(ITabItem tabToSelect, bool ignoreSelectedTabEvents, bool allowMinimizeRibbonDropDown)
		{
			// Both flags are saved and restored in finally, so nested calls and exceptions leave
			// the earlier values in place.
			bool saveAllowMinimizeRibbonDropDown = this.allowMinimizeRibbonDropDown;
			this.allowMinimizeRibbonDropDown = allowMinimizeRibbonDropDown;

			bool suppressTabManagerSelectEventsSave = this.suppressTabManagerSelectEvents;
			this.suppressTabManagerSelectEvents = ignoreSelectedTabEvents;

			try
			{
				this.TabManager.SelectedTabItem = tabToSelect;
			}
			finally
			{
				this.suppressTabManagerSelectEvents = suppressTabManagerSelectEventsSave;
				this.allowMinimizeRibbonDropDown = saveAllowMinimizeRibbonDropDown;
			}
		}

		#endregion // InitializeTabManagerSelectedTab

		#region IsFontDataChange

		private static bool IsFontDataChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			if (propChangeInfo == null)
				return false;

			if (propChangeInfo.PropId is FontDataPropIds)
				return true;

			// An appearance raising a change for a nested object is followed down to that object's
			// own change.
			if (propChangeInfo.Source is AppearanceBase &&
							propChangeInfo.Trigger != null)
			{
				return IsFontDataChange(propChangeInfo.Trigger);
			}

			if (propChangeInfo.PropId is AppearancePropIds)
			{
				AppearancePropIds propId = (AppearancePropIds)propChangeInfo.PropId;
				if (
					propId == AppearancePropIds.FontData ||
					propId == AppearancePropIds.Appearance)
				{
					return true;
				}
			}

			return false;
		}

		#endregion // IsFontDataChange

		#region MergeMdiChildTabs

		private void MergeMdiChildTabs(Ribbon childRibbon)
		{
			// If the specified ribbon does not belong to the active MDI child
			// manager, bail. We're only supposed to be merging that child.
			if (childRibbon.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
				return;

			// Make a list of 'our' tabs for possible removal along the way
			ArrayList tabsToRemove = new ArrayList(this.Tabs);

			// Start by merging tabs and, if an empty group is found, groups
			foreach (RibbonTab tab in childRibbon.Tabs)
			{
				RibbonTab parentTab = this.GetParentTabToMergeWith(tab);

				if (parentTab != null)
				{
					// Do the actual merging, which may or may not in turn merge the tab
					// into additional keyed containers due to runtime auto-creation
					// of keyed ribbon tabs in the GetParentTabToMergeWith method.
					parentTab.MergeMdiChildTab(tab);

					// This one tab got paired, so we don't need to merge it
					tabsToRemove.Remove(parentTab);
				}
			}

			// If this ribbon has been customized (or has no manager), then use the
			// stored keys of child tabs / groups to match merged parents.
			bool mergeMdiOrdinalTabsGroups;

			// With no manager the stored-key matching is always used, the same as for a customized
			// ribbon.
			if (null != this.ToolbarsManager)
				mergeMdiOrdinalTabsGroups = toolbarsManager.HasBeenRibbonCustomized;
			else
				mergeMdiOrdinalTabsGroups = true;

			// Look for unmatched parent tabs and try to pair them with a child tab.
			foreach (RibbonTab tab in tabsToRemove)
			{
				// First, check to see if this tab has stored the key of its corresponding
				// child ribbon tab. If there was no key, then don't bother
				int indexOfChildRibbonTab;

				// A tab that merges whole through its stored child tab key skips the
				// group-by-group pass.
				if (mergeMdiOrdinalTabsGroups && tab.ShouldSerializeRibbonCustomizationMergedTabKey())
				{
					indexOfChildRibbonTab = childRibbon.Tabs.IndexOf(tab.RibbonCustomizationMergedTabKey);
					if (indexOfChildRibbonTab >= 0)
					{
						tab.MergeMdiChildTab(childRibbon.Tabs[indexOfChildRibbonTab]);
						continue;
					}
				}

				// Next, if the tab did not merge via key, merge its groups.
				foreach (RibbonGroup group in tab.Groups)
				{
					// A group is matched by both its stored child tab key and its stored child
					// group key; if either lookup fails it falls back to a keyless tool merge.
					if (mergeMdiOrdinalTabsGroups &&
						group.ShouldSerializeRibbonCustomizationMergedGroupKey() &&
						group.ShouldSerializeRibbonCustomizationMergedTabKey())
					{				
						indexOfChildRibbonTab = childRibbon.Tabs.IndexOf(group.RibbonCustomizationMergedTabKey);
						if (indexOfChildRibbonTab >= 0)
						{
							RibbonTab childTab = childRibbon.Tabs[indexOfChildRibbonTab];
							int indexOfChildGroup = childTab.Groups.IndexOf(group.RibbonCustomizationMergedGroupKey);
							if (indexOfChildGroup >= 0)
							{
								group.MergeMdiChildGroup(childTab.Groups[indexOfChildGroup]);
								continue;
							}
						}
					}

					// Merge when the groups have tools
					if (group.HasTools)
					{
						// Merge no matter what, even if the tools didn't contain keys.
						group.Tools.MergeMdiChildTools(null);
					}
				}
			}

			// Make sure the tabs are sorted
			// Apply the tab sort comparer on the collection if it has more than one tab
			if ( this.Tabs.Count > 1 )
				this.Tabs.Sort( new RibbonTabMergeOrderComparer() );
		}

		#endregion // MergeMdiChildTabs

		#region OnGroupAreaScrollPositionChanged

		private void OnGroupAreaScrollPositionChanged( int newScrollPosition )
		{
			RibbonTab tab = this.SelectedTab;

			if ( null != tab )
				tab.ScrollPosition = newScrollPosition;
		}

		#endregion // OnGroupAreaScrollPositionChanged

		#region OnSelectedTabItemChanged

		private void OnSelectedTabItemChanged(object sender, TabManager.SelectedTabItemChangedEventArgs e)
		{
			// Don't fire any events if we are supposed to be suppressing them.
			if (this.suppressTabManagerSelectEvents)
				return;

			// Cache whether the tab changed, if it makes sense to check.
			bool selectedTabChanged = e.TabItem != this.selectedTab;

			// The isSettingSelectingTab check skips SetSelectedTab when this change came from a
			// selection already being set, which avoids re-entering it.
			if (null != e.TabItem && false == this.isSettingSelectingTab)
				this.SetSelectedTab(e.TabItem as RibbonTab, this.allowMinimizeRibbonDropDown, true);

			if ((null != this.ToolbarsManager) && selectedTabChanged)
			{
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterRibbonTabSelected,
					new RibbonTabEventArgs(e.TabItem as RibbonTab));
			}
		}

		#endregion // OnSelectedTabItemChanged		

		#endregion // Internal Methods

		#endregion // Methods
	}

    #endregion //Ribbon Class
}
