/*
 * Turns an UltraExplorerBarAction into changes of the control's active group or item, scroll
 * position, group expansion, item check state, edit mode or navigation pane flyout.
 * PerformKeyAction first asks KeyActionMappings whether the action is allowed in CurrentState. It
 * then handles each action in one switch. Most cases end edit mode, pick a target from the
 * activateable or visible group and item collections or from the laid-out UI element tree, assign
 * ActiveGroup or ActiveItem, and scroll the new target into view. The method returns false for
 * every action except the two flyout-closing actions, which return true only when the flyout was
 * open.
 */
#region Using Directives

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinExplorerBar;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

#endregion Using Directives

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBar

    public partial class UltraExplorerBar : UltraControlBase, IUltraLicensedComponent, IImageListProvider, ISupportInitialize, ICodeDomSerializableEX, ICodeDomSerializable, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner		
	{
    
		#region PerformKeyAction

		/// <summary>
		/// Performs the requested UltraExplorerBar action.
		/// </summary>
		/// <param name="actionCode"><see cref="UltraExplorerBarAction"/> enumeration member specifying the requested action to perform.</param>
		/// <param name="shift">True if the shift key is pressed.</param>
		/// <param name="control">True if the control key is pressed.</param>
		/// <returns>True if the action requested was handled.</returns>
		public virtual bool PerformKeyAction( UltraExplorerBarAction actionCode, bool shift, bool control )
		{
            // Check if this action is allowed in the current modifier state
            //
            if (!this.KeyActionMappings.IsActionAllowed(actionCode, (long)CurrentState))
                return false;

			// Read once before the switch, so the Activate and ToggleCheckStateButton cases test
			// the item that was active when the action started, while other cases reread
			// ActiveItem after assigning it.
			UltraExplorerBarItem activeItem = this.ActiveItem;

			// Each case either breaks to the final return false or, for the flyout close actions,
			// returns directly. A break inside a case but outside any loop leaves the switch at
			// once and skips the rest of that case.
			switch ( actionCode )
			{
				// Page Up
				case UltraExplorerBarAction.ActivatePageUp:
				{
					// Ends any edit in progress before activation moves, as most cases below do.
					this.ExitEditMode();

                    // Two strategies apply. When the style supports expandable groups and group
                    // scrolling is required, the whole group area moves by one viewport and the
                    // lowest qualifying target is activated. Otherwise the active group scrolls
                    // its own item list.
                    if (this.CurrentStyleSupportsExpandableGroups && this.IsGroupScrollingRequired)
                    {
                        #region Outlook 2003

                        // With no root element there is nothing laid out to measure, so the key
                        // only ends edit mode.
                        if (this.UIElement != null)
                        {
                            // The group area element supplies both the viewport height used as the
                            // scroll step and the bounds that group and item rectangles are tested
                            // against.
                            GroupAreaUIElement containerUIElement = this.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;

                            if (containerUIElement != null)
                            {
                                // Update the scroll related metrics for the update below to work.
                                // 
                                this.ResetScrollbarMetrics(); this.ScrollPosition += containerUIElement.RectInsideBorders.Height;
                                // The search below reads element rectangles, so it depends on them
                                // reflecting the new ScrollPosition, which is why the reset and
                                // this Update come first. Example: ScrollPosition 120 with an
                                // inside height of 300 becomes 420 before any rectangle is
                                // examined.
                                this.Update();

                                // Then loop through the groups starting from the last group going backwards until we find
                                // a fully visible group
                                //
                                GroupUIElement groupUIElement = null;
                                // Reset for every group so that a hit found in one group never
                                // carries into the test on the next.
                                ItemUIElement lastItemThatIsCompletelyVisible = null;

                                // Walks groups from last to first, so the first match is the
                                // lowest group on screen that qualifies.
                                for (int i = containerUIElement.ChildElements.Count - 1; i > -1; i--)
                                {
                                    groupUIElement = containerUIElement.ChildElements[i] as GroupUIElement;
                                    lastItemThatIsCompletelyVisible = null;

                                    if (groupUIElement != null)
                                    {
                                        // Items sit under the group's inner item area element.
                                        // When that element is absent, only the header test below
                                        // applies to the group.
                                        ItemAreaInnerUIElement itemUIElement = groupUIElement.GetDescendant(typeof(ItemAreaInnerUIElement)) as ItemAreaInnerUIElement;

                                        // Then loop through the items in the group going backwards until find a fully visible item
                                        //
                                        if (itemUIElement != null)
                                        {
                                            // Scans items from last to first and stops at the
                                            // first activateable item whose bottom edge is at or
                                            // above the group area's bottom.
                                            for (int j = itemUIElement.ChildElements.Count - 1; j > -1; j--)
                                            {
                                                // The child elements of the item area ui element may not all be in fact instances
                                                // of ItemUIElements (like for example ExpansionResultUIElements). 
                                                // 
                                                if ( itemUIElement.ChildElements[j] is ItemUIElement )
												{
													ItemUIElement item = itemUIElement.ChildElements[j] as ItemUIElement;

													// Only process this item if it has a reference and is activateable...
													//
													if ( item != null &&
														item.Item.IsActivateable )
													{
														// Only the bottom edge is compared. For example, an
														// item spanning 380 to 420 in an area ending at 400
														// is rejected, while one ending at exactly 400 is
														// accepted.
														if ( item.Rect.Bottom <= containerUIElement.Rect.Bottom )
														{
															lastItemThatIsCompletelyVisible = item;
															break;
														}
													}
												}
                                            }
                                        }
                                    }

                                    // If we didn't find any items in this group, just move onto the next group
                                    //
                                    if (lastItemThatIsCompletelyVisible == null)
                                    {
                                        // A non-group child element (null as-cast result) is
                                        // skipped.
                                        if (groupUIElement != null && groupUIElement.Group.IsActivateable &&
                                            groupUIElement.Rect.Top + groupUIElement.Group.HeaderHeight < containerUIElement.Rect.Bottom
                                            )
                                        {
                                            // With no qualifying item, the group itself is
                                            // activated when it is activateable and the bottom of
                                            // its header band (top plus HeaderHeight) lies above
                                            // the area's bottom. For example, a group at top 350
                                            // with a 30-pixel header in an area ending at 400
                                            // qualifies, since 380 < 400.
                                            this.ActiveGroup = groupUIElement.Group;
                                            break;
                                        }
                                        else
                                            continue;
                                    }
                                    else
                                    {
                                        // An item match wins over its own group's header, and the
                                        // outer loop stops at the first group that yields either
                                        // one.
                                        this.ActiveItem = lastItemThatIsCompletelyVisible.Item;
                                        break;
                                    }
                                }
                            }
                        }

                        #endregion Outlook 2003
                    }
                    else
                    {
                        // Listbar-style fallback: the scroll target is the active group, or the
                        // active item's group when only an item is active. With neither active,
                        // nothing scrolls.
                        UltraExplorerBarGroup activeGroup = this.ActiveGroup;

                        if (activeGroup == null && this.ActiveItem != null)
                            activeGroup = this.ActiveItem.Group;

                        // LargeIncrement pages the group's own item list. Page Down uses
                        // LargeDecrement, Home uses First and End uses Last in the same way.
                        if (activeGroup != null)
                            activeGroup.DoVerticalScroll_Listbar(ScrollEventType.LargeIncrement);
                    }
				}
				break;

				// Page Down
				case UltraExplorerBarAction.ActivatePageDown:
				{
					// Page Down mirrors Page Up, but it subtracts one viewport height and searches
					// from the top.
					this.ExitEditMode();

                    if (this.CurrentStyleSupportsExpandableGroups && this.IsGroupScrollingRequired)
                    {
                        #region Outlook 2003

                        if (this.UIElement != null)
                        {
                            GroupAreaUIElement containerUIElement = this.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;

                            if (containerUIElement != null)
                            {
                                // Update the scroll related metrics for the update below to work.
                                // 
                                this.ResetScrollbarMetrics(); this.ScrollPosition -= containerUIElement.RectInsideBorders.Height;
                                // Example: ScrollPosition 420 with a 300-pixel viewport drops to
                                // 120. Update runs before the rectangles below are read.
                                this.Update();

                                // Then loop through the groups starting from the first group until we find
                                // a group or item below the top edge
                                //
                                GroupUIElement groupUIElement = null;
                                ItemUIElement lastItemThatIsCompletelyVisible = null;

                                // Groups are scanned from first to last. Unlike Page Up, an
                                // activateable group whose top is strictly below the area's top is
                                // taken before its items are examined.
                                for (int i = 0; i < containerUIElement.ChildElements.Count; i++)
                                {
                                    groupUIElement = containerUIElement.ChildElements[i] as GroupUIElement;
                                    lastItemThatIsCompletelyVisible = null;

                                    if (groupUIElement != null)
                                    {
                                        // A group whose top lies exactly on the area's top fails
                                        // this test, so the search goes on into that group's
                                        // items.
                                        if (groupUIElement.Group.IsActivateable &&
                                            groupUIElement.Rect.Top > containerUIElement.Rect.Top
                                        )
                                        {
                                            this.ActiveGroup = groupUIElement.Group;
                                            break;
                                        }

                                        // Reached when the group itself did not qualify, either
                                        // because it is not activateable or because its top is at
                                        // or above the area's top.
                                        ItemAreaInnerUIElement itemUIElement = groupUIElement.GetDescendant(typeof(ItemAreaInnerUIElement)) as ItemAreaInnerUIElement;

                                        // Then loop through the items in the group until we find one below the top edge
                                        //
                                        if (itemUIElement != null)
                                        {
                                            // Takes the first activateable item, in display order,
                                            // whose top is strictly below the area's top. The
                                            // variable keeps the Page Up name even though here it
                                            // holds this first item.
                                            for (int j = 0; j < itemUIElement.ChildElements.Count; j++)
                                            {
                                                // The child elements of the item area ui element may not all be in fact instances
                                                // of ItemUIElements (like for example ExpansionResultUIElements). 
                                                // 
                                                if (itemUIElement.ChildElements[j] is ItemUIElement)
                                                {
                                                    ItemUIElement item = itemUIElement.ChildElements[j] as ItemUIElement;

                                                    // Only process this item if it has a reference and is activateable...
                                                    //
                                                    if (item != null &&
                                                        item.Item.IsActivateable)
                                                    {
                                                        if (item.Rect.Top > containerUIElement.Rect.Top)
                                                        {
                                                            lastItemThatIsCompletelyVisible = item;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Only an item match ends the loop here; a group match has
                                    // already broken out above. A group yielding neither lets the
                                    // scan continue with the next group.
                                    if (lastItemThatIsCompletelyVisible != null)
                                    {
                                        this.ActiveItem = lastItemThatIsCompletelyVisible.Item;
                                        break;
                                    }

                                }
                            }
                        }

                        #endregion Outlook 2003
                    }
                    else
                    {
				    UltraExplorerBarGroup activeGroup = this.ActiveGroup;
				    
                        if (activeGroup == null && this.ActiveItem != null)
						    activeGroup = this.ActiveItem.Group;

                        if (activeGroup != null)
						    activeGroup.DoVerticalScroll_Listbar(ScrollEventType.LargeDecrement);
                    }
				}
				break;

				// Home
				case UltraExplorerBarAction.ActivateHome:
				{
					// Home: in group-scrolling mode the area returns to position zero. Nothing is
					// activated; the view is only scrolled.
					this.ExitEditMode();

                    if (this.CurrentStyleSupportsExpandableGroups && this.IsGroupScrollingRequired)
                    {
                        #region Outlook 2003

                        // Resets the scroll metrics before writing the position, as the paging
                        // cases do. No Update or activation follows.
                        this.ResetScrollbarMetrics(); this.ScrollPosition = 0;

                        #endregion Outlook 2003
                    }
                    else
                    {
                        // Same fallback as Page Up, scrolling the active group's list to its first
                        // entry.
                        UltraExplorerBarGroup activeGroup = this.ActiveGroup;

                        if (activeGroup == null && this.ActiveItem != null)
                            activeGroup = this.ActiveItem.Group;

                        if (activeGroup != null)
                            activeGroup.DoVerticalScroll_Listbar(ScrollEventType.First);
                    }
				}
				break;

				// End
				case UltraExplorerBarAction.ActivateEnd:
				{
					this.ExitEditMode();
                    
                    // End: the group-scrolling branch assigns a fixed literal rather than a
                    // computed end position, and nothing is activated.
                    if (this.CurrentStyleSupportsExpandableGroups && this.IsGroupScrollingRequired)
                    {
                        #region Outlook 2003

                        this.ResetScrollbarMetrics(); this.ScrollPosition = 999999;

                        #endregion Outlook 2003
                    }
                    else
					{
						// Fallback scrolls the active group's list to its last entry.
						UltraExplorerBarGroup activeGroup = this.ActiveGroup;

						if (activeGroup == null && this.ActiveItem != null)
							activeGroup = this.ActiveItem.Group;
						
						if (activeGroup != null)
							activeGroup.DoVerticalScroll_Listbar(ScrollEventType.Last);
					}
				}
				break;

				// Scroll up single row
				case UltraExplorerBarAction.ActivateLineUp:
				{
					// handled on up event
				}
				// Breaks straight to the final false return with no side effects.
				break;

				// Scroll down single row
				case UltraExplorerBarAction.ActivateLineDown:
				{
					// Line Down moves activation from the active item up to its owning group
					// header, provided that group is activateable. With no active item, it only
					// ends edit mode.
					this.ExitEditMode();
				
					if ( this.ActiveItem != null && 
						this.ActiveItem.Group != null &&
						this.ActiveItem.Group.IsActivateable )
					{
						// Every group activation in this method calls
						// InternalEnsureGroupHeaderInView with true after the assignment.
						this.ActiveGroup = this.ActiveItem.Group;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;

				// Up
				case UltraExplorerBarAction.ActivateUp:
				{
					this.ExitEditMode();
					
					// Up jumps to the first activateable group whatever is active now. Down,
					// below, jumps to the last one.
					UltraExplorerBarGroup firstGroup = this.FirstActivateableGroup;

					if ( firstGroup != null )
					{
						this.ActiveGroup = firstGroup;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;

				// Down
				case UltraExplorerBarAction.ActivateDown:
				{
					this.ExitEditMode();

					// Checks the activateable group count before reading LastActivateableGroup.
					// The null check that follows also covers a null result.
					if ( this.ActivateableGroups.Count > 0 )
					{
						this.ActiveGroup = this.LastActivateableGroup;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;

				// Next Group
				case UltraExplorerBarAction.ActivateNextGroup:
				{
					this.ExitEditMode();

					// Steps to the next activateable group relative to the current activation.
					// When NextActivateableGroup is null, activation stays where it is.
					UltraExplorerBarGroup nextGroup = this.NextActivateableGroup;
					
					if ( nextGroup != null )
					{
						this.ActiveGroup = nextGroup;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;

				// Previous Group
				case UltraExplorerBarAction.ActivatePreviousGroup:
				{
					this.ExitEditMode();

					// In the navigation pane style, when the quick customize button holds
					// activation (set by ActivateQuickCustomize below), stepping back lands on the
					// last activateable group. No header scrolling is requested on this path.
					if ( this.IsOutlookNavigationPaneStyle && this.IsQuickCustomizeButtonActive )
					{
						this.ActiveGroup = this.LastActivateableGroup;
					}
					else
					{
						// Otherwise moves to the previous activateable group. A null result leaves
						// activation unchanged.
						UltraExplorerBarGroup previousGroup = this.PreviousActivateableGroup;

						if ( previousGroup != null )
						{
							// Make the previous group active...
							//
							this.ActiveGroup = previousGroup;
							
							if ( this.ActiveGroup != null )
								this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
						}
					}
				}
				break;
				
				// Next Item
				case UltraExplorerBarAction.ActivateNextItem:
				{
					// Next Item moves only within the active item's group, by position among that
					// group's activateable items. It never crosses into another group, and it does
					// nothing when only a group is active.
					this.ExitEditMode();
					
					// We are not concerned with visibility in this method...
					//
					if ( this.ActiveItem != null && 
						( this.ActiveItem.ActivateableIndex < ( this.ActiveItem.Group.ActivateableItems.Count - 1 ) ) )
					{
						// Example: with 5 activateable items and the active one at
						// ActivateableIndex 3, index 4 becomes active. At index 4 the bound test
						// fails and nothing happens.
						this.ActiveItem = this.ActiveItem.Group.ActivateableItems[ this.ActiveItem.ActivateableIndex+1 ];
						
						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Previous Item
				case UltraExplorerBarAction.ActivatePreviousItem:
				{
					this.ExitEditMode();

					// We are not concerned with visibility in this method...
					//
					if ( this.ActiveItem != null && 
						( this.ActiveItem.ActivateableIndex > 0 ) )
					{
						// Mirror of Next Item with index 0 as the lower bound, so the first
						// activateable item stays active.
						this.ActiveItem = this.ActiveItem.Group.ActivateableItems[ this.ActiveItem.ActivateableIndex - 1 ];
						
						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}					
				}
				break;				

				// Next Group or Item
				case UltraExplorerBarAction.ActivateNextGroupOrItem:
				{
					// Walks the flat ordered list of activateable groups and items. A step can
					// move from an item onto the next group's header, and from a header into its
					// items.
					this.ExitEditMode();

					if ( this.ActiveGroup != null || this.ActiveItem != null )					
					{
						// An active group takes precedence over an active item when locating the
						// current position.
						int activeGroupOrItemIndex = -1;
						
						if ( this.ActiveGroup != null )
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveGroup );					
						else
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveItem );					
						
						// An index of -1 (current target not in the list) or the last position
						// leaves activation unchanged. In a list of 6 entries, index 5 stops and
						// index 2 moves to 3.
						if ( activeGroupOrItemIndex > -1 && 
							activeGroupOrItemIndex < ( this.ActivateableGroupsAndItems.Count - 1 ) )
						{
							// The next entry's type decides which property is set and which
							// scroll-into-view call runs.
							if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] is UltraExplorerBarGroup )
							{				
								this.ActiveGroup = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] as UltraExplorerBarGroup;

								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}
							else if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] is UltraExplorerBarItem )
							{				
								this.ActiveItem = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] as UltraExplorerBarItem;
												
								if ( this.ActiveItem != null )
									this.ActiveItem.EnsureItemInView( false );
							}
						}
					}					
				} 
				break;

				// Previous Group or Item
				case UltraExplorerBarAction.ActivatePreviousGroupOrItem:
				{
					this.ExitEditMode();

					if ( this.ActiveGroup != null || this.ActiveItem != null )					
					{
						int activeGroupOrItemIndex = -1;

						if ( this.ActiveGroup != null )
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveGroup );					
						else
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveItem );					
						
						// The > 0 test also covers -1. Index 0 has no predecessor, so the first
						// entry keeps activation.
						if ( activeGroupOrItemIndex > -1 && activeGroupOrItemIndex > 0 )
						{
							if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] is UltraExplorerBarGroup )
							{				
								this.ActiveGroup = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] as UltraExplorerBarGroup;
												
								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}
							else if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] is UltraExplorerBarItem )
							{				
								this.ActiveItem = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] as UltraExplorerBarItem;
												
								if ( this.ActiveItem != null )
									this.ActiveItem.EnsureItemInView( false );
							}
						}
					}					
				}
				break;

				// First Visible Group
				case UltraExplorerBarAction.ActivateFirstVisibleGroup:
				{
					this.ExitEditMode();

					// The target is the first activateable item of the first visible group, not
					// the group itself. A visible group without activateable items leaves
					// activation unchanged.
					UltraExplorerBarGroup firstVisibleGroup = this.FirstVisibleGroup;

					if ( firstVisibleGroup != null && 
						firstVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = firstVisibleGroup.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Active Group First Item
				case UltraExplorerBarAction.ActivateActiveGroupFirstItem:
				{
					this.ExitEditMode();

					if ( this.ActiveGroup != null && 
						this.ActiveGroup.ActivateableItems.Count > 0 )
					{
						// Uses the active group, not the active item's group. With only an item
						// active, this case does nothing, unlike ActivateActiveItemGroupFirstItem
						// below.
						this.ActiveItem = this.ActiveGroup.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Active Items's Group First Item
				case UltraExplorerBarAction.ActivateActiveItemGroupFirstItem:
				{
					this.ExitEditMode();

					if ( this.ActiveItem != null && 
						this.ActiveItem.Group != null &&
						this.ActiveItem.Group.ActivateableItems.Count > 0 )
					{
						// Resolves the group from the active item, so it works when an item rather
						// than a group is active.
						this.ActiveItem = this.ActiveItem.Group.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;
				
				// Next Visible Group
				case UltraExplorerBarAction.ActivateNextVisibleGroup:
				{
					this.ExitEditMode();

					// The first activateable item of the next visible group becomes active. A
					// missing group or one without activateable items leaves activation as it is.
					UltraExplorerBarGroup nextVisibleGroup = this.NextVisibleGroup;

					if ( nextVisibleGroup != null && 
						nextVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = nextVisibleGroup.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Previous Visible Group
				case UltraExplorerBarAction.ActivatePreviousVisibleGroup:
				{
					this.ExitEditMode();

					// Same as above, using the previous visible group's first activateable item.
					UltraExplorerBarGroup previousVisibleGroup = this.PreviousVisibleGroup;

					if ( previousVisibleGroup != null && 
						previousVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = previousVisibleGroup.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// First Group or Item
				case UltraExplorerBarAction.ActivateFirstGroupOrItem:
				{	
					this.ExitEditMode();
					
					if ( this.ActivateableGroupsAndItems.Count > 0 )
					{						
						// The first entry of the flat list is read twice and cast both ways. Only
						// one cast can succeed, and the test order prefers a group.
						UltraExplorerBarGroup firstGroup = this.ActivateableGroupsAndItems.FirstActivateableGroupOrItem as UltraExplorerBarGroup;
						UltraExplorerBarItem  firstItem = this.ActivateableGroupsAndItems.FirstActivateableGroupOrItem as UltraExplorerBarItem;

						if ( firstGroup != null )
						{				
							this.ActiveGroup = firstGroup;
							
							if ( this.ActiveGroup != null )
								this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
						}
						else if ( firstItem != null )
						{
							this.ActiveItem = firstItem;
						
							if ( this.ActiveItem != null )
								this.ActiveItem.EnsureItemInView( false );
						}	
					}
				}
				break;

				// Last Visible Group
				case UltraExplorerBarAction.ActivateLastVisibleGroup:
				{
					this.ExitEditMode();

					// The last activateable item of the last visible group becomes active. For
					// example, with activateable indexes 0 to 3, index 3 is chosen.
					UltraExplorerBarGroup lastVisibleGroup = this.LastVisibleGroup;

					if ( lastVisibleGroup != null && 
						lastVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = lastVisibleGroup.ActivateableItems[ lastVisibleGroup.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Active Group Last Item
				case UltraExplorerBarAction.ActivateActiveGroupLastItem:
				{
					this.ExitEditMode();

					// Uses only the active group. When just an item is active, this case does
					// nothing.
					if ( this.ActiveGroup != null && 
						this.ActiveGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = this.ActiveGroup.ActivateableItems[ this.ActiveGroup.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false ); 
					}
				}
				break;

				// Active Item's Group Last Item
				case UltraExplorerBarAction.ActivateActiveItemGroupLastItem:
				{
					this.ExitEditMode();

					// Prefers the active group when it has activateable items. Otherwise it falls
					// back to the active item's group, so the case also works when only an item is
					// active.
					if ( this.ActiveGroup != null && 
						this.ActiveGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = this.ActiveGroup.ActivateableItems[ this.ActiveGroup.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
					else if ( this.ActiveItem != null && 
						this.ActiveItem.Group != null &&
						this.ActiveItem.Group.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = this.ActiveItem.Group.ActivateableItems[ this.ActiveItem.Group.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Next Visible Group
				case UltraExplorerBarAction.ActivateNextVisibleGroupLastItem:
				{
					// The next visible group's last activateable item becomes active.
					this.ExitEditMode();

					// This case takes NextVisibleGroup, as the similar cases do.
					UltraExplorerBarGroup nextVisibleGroup = this.NextVisibleGroup;

					if ( nextVisibleGroup != null && 
						nextVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = nextVisibleGroup.ActivateableItems[ nextVisibleGroup.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Previous Visible Group
				case UltraExplorerBarAction.ActivatePreviousVisibleGroupLastItem:
				{
					this.ExitEditMode();

					// The previous visible group's last activateable item becomes active.
					UltraExplorerBarGroup previousVisibleGroup = this.PreviousVisibleGroup;
					
					if ( previousVisibleGroup != null  && 
						previousVisibleGroup.ActivateableItems.Count > 0 )
					{
						this.ActiveItem = previousVisibleGroup.ActivateableItems[ previousVisibleGroup.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
							this.ActiveItem.EnsureItemInView( false );
					}
				}
				break;

				// Last Group or Item
				case UltraExplorerBarAction.ActivateLastGroupOrItem:
				{	
					this.ExitEditMode();

					// Mirror of ActivateFirstGroupOrItem using the flat list's last entry; a group
					// is preferred over an item.
					if ( this.ActivateableGroupsAndItems.Count > 0 )
					{						
						UltraExplorerBarGroup lastGroup = this.ActivateableGroupsAndItems.LastActivateableGroupOrItem as UltraExplorerBarGroup;
						UltraExplorerBarItem  lastItem = this.ActivateableGroupsAndItems.LastActivateableGroupOrItem as UltraExplorerBarItem;

						if ( lastGroup != null )
						{				
							this.ActiveGroup = lastGroup;
							
							if ( this.ActiveGroup != null )
								this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
						}
						else if ( lastItem != null )
						{
							this.ActiveItem = lastItem;
						
							if ( this.ActiveItem != null )
								this.ActiveItem.EnsureItemInView( false );
						}	
					}
				}
				break;

				// Press Button
				case UltraExplorerBarAction.ActivateThisItem:
				{
					// Acts on the active group only. With just an item active, it does nothing
					// beyond ending edit mode.
					this.ExitEditMode();

					// Verify that the group is active...
					//
					if ( this.ActiveGroup != null )
					{
						// Expandable-group styles toggle expansion. Other styles select the group
						// if it is not yet selected and leave an already selected group as it is.
						if ( this.CurrentStyleSupportsExpandableGroups )
							this.ActiveGroup.Expanded = !this.ActiveGroup.Expanded;
						else if ( !this.ActiveGroup.Selected )
						{
							// Make sure the group is selected...
							//
							this.ActiveGroup.Selected = true;

							Infragistics.Win.UIElement element = this.UIElement;

							if ( element != null )
							{
								// Marks the root's child elements dirty and verifies them at once,
								// so the element tree is rebuilt for the newly selected group
								// before the click event fires.
								element.DirtyChildElements();
								element.VerifyChildElements();
							}
						}

						// GroupClick fires on every path through this block, including an
						// expansion toggle and an already selected group.
						GroupEventArgs ge = new GroupEventArgs( this.ActiveGroup );
						
						this.FireEvent( UltraExplorerBarEventIds.GroupClick, ge );
					}
				}
				break;

				// Activate The Item
				case UltraExplorerBarAction.Activate:
				{
					this.ExitEditMode();

					// The item captured before the switch decides whether the event fires, while
					// the event args carry the current ActiveItem.
					if ( activeItem != null )
					{	
						// Don't fire ItemClick for toggle buttons since they raise their own events.
						// 
						if ( activeItem.SettingsResolved.Style != ItemStyle.StateButton )
						{
							// ItemClick is raised for every resolved style except StateButton.
							ItemEventArgs ie = new ItemEventArgs( this.ActiveItem );
							this.FireEvent( UltraExplorerBarEventIds.ItemClick, ie );
						}
					}
				}
				break;

				// Rename the active group
				case UltraExplorerBarAction.RenameGroup:
				{
					// Nothing happens when no group is active.
					if ( this.ActiveGroup != null )
					{
						// Scrolls the header into view before renaming. Unlike most cases, neither
						// rename action calls ExitEditMode first.
						this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
						this.ActiveGroup.Rename();
					}
				}
				break;

				// Rename the active item
				case UltraExplorerBarAction.RenameItem:
				{
					// As with renaming groups, nothing happens when no item is active.
					if ( this.ActiveItem != null )
					{
						// Brings the item into view before its rename starts.
						this.ActiveItem.EnsureItemInView( false );
						this.ActiveItem.Rename();
					}
				}
				break;

				// Exit the edit mode
				case UltraExplorerBarAction.CancelEditMode:
				{
					// Only ends edit mode; activation and scrolling are untouched.
					this.ExitEditMode();			
				}
				break;

				// Perform UIElement Key Action...
				case UltraExplorerBarAction.UIElementPerformAction:
				{
					// handled on key down event
				}
				// Breaks to the final false return with no side effects.
				break;

				// Previous focusable element
				case UltraExplorerBarAction.PreviousCue:
				{
					this.ExitEditMode();

					// The tab target is computed from the current active group or item. A null
					// target means there is nowhere to move, and nothing changes.
					object target = this.GetTargetForTabPreviousFromActiveGroupOrItem( );

					if ( target != null )
					{
						// The type test chooses between group activation with header scrolling and
						// item activation with item scrolling. The nested null checks repeat the
						// result of the type test.
						if ( target is UltraExplorerBarGroup )
						{				
							UltraExplorerBarGroup g = target as UltraExplorerBarGroup;
							
							if ( g != null )
							{
								this.ActiveGroup = g;
								
								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}		
						}
						else if ( target is UltraExplorerBarItem )
						{				
							UltraExplorerBarItem it = target as UltraExplorerBarItem;
												
							if ( it != null )
							{
								this.ActiveItem = it;
								
								if ( this.ActiveItem != null )
									this.ActiveItem.EnsureItemInView( false );
							}
						}
					}
				}
				break;

				// Next focusable element
				case UltraExplorerBarAction.NextCue:
				{
					this.ExitEditMode();

					// Same dispatch as PreviousCue, using the forward tab target.
					object target = this.GetTargetForTabNextFromActiveGroupOrItem( );

					if ( target != null )
					{
						if ( target is UltraExplorerBarGroup )
						{				
							UltraExplorerBarGroup g = target as UltraExplorerBarGroup;
							
							if ( g != null )
							{
								this.ActiveGroup = g;
								
								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}		
						}
						else if ( target is UltraExplorerBarItem )
						{				
							UltraExplorerBarItem it = target as UltraExplorerBarItem;
												
							if ( it != null )
							{
								this.ActiveItem = it;
								
								if ( this.ActiveItem != null )
									this.ActiveItem.EnsureItemInView( false );
							}
						}
					}
				}
				break;

				// Show all items
				case UltraExplorerBarAction.ToggleShowAllItems:
				{
					this.ExitEditMode();

					// Outside the explorer bar style, activates the first visible item of the
					// active item's group. In explorer bar style only edit mode ends.
					if ( !this.IsExplorerBarStyle )
						this.ActiveItem = this.ActiveItem.Group.FirstVisibleItem;
				}
				break;

				// Show some items
				case UltraExplorerBarAction.ToggleShowSomeItems:
				{
					this.ExitEditMode();

					// Outside the explorer bar style, activates the last fully visible item of the
					// active item's group.
					if ( !this.IsExplorerBarStyle )
						this.ActiveItem = this.ActiveItem.Group.LastFullyVisibleItem;
				}
				break;

				// Active Group or Item First Visible Item
				case UltraExplorerBarAction.ActivateFirstCurrentlyVisibleActivateableGroupOrItem:
				{					
					this.ExitEditMode();

					// Anything that is not a group is treated as an item by the else branch.
					// Neither branch scrolls anything into view.
					object firstCurentlyVisibleActivateableGroupOrItem = this.FirstCurrentlyVisibleActivateableGroupOrItem;

					if ( firstCurentlyVisibleActivateableGroupOrItem != null )
					{
						if ( firstCurentlyVisibleActivateableGroupOrItem is UltraExplorerBarGroup )
							this.ActiveGroup = firstCurentlyVisibleActivateableGroupOrItem as UltraExplorerBarGroup;
						else
							this.ActiveItem = firstCurentlyVisibleActivateableGroupOrItem as UltraExplorerBarItem;
					}
				}
				break;

				// Active Group or Item Last Visible Item
				case UltraExplorerBarAction.ActivateLastCurrentlyVisibleActivateableGroupOrItem:
				{					
					this.ExitEditMode();

					// Mirror of the case above, using the last currently visible activateable
					// group or item.
					object lastCurrentlyVisibleActivateableGroupOrItem = this.LastCurrentlyVisibleActivateableGroupOrItem;

					if ( lastCurrentlyVisibleActivateableGroupOrItem != null )
					{
						if ( lastCurrentlyVisibleActivateableGroupOrItem is UltraExplorerBarGroup )
							this.ActiveGroup = lastCurrentlyVisibleActivateableGroupOrItem as UltraExplorerBarGroup;
						else
							this.ActiveItem = lastCurrentlyVisibleActivateableGroupOrItem as UltraExplorerBarItem;
					}
				}
				break;

				// Activate the quick customize button
				case UltraExplorerBarAction.ActivateQuickCustomize:
				{
					this.ExitEditMode();

					// Only sets a flag. ActivatePreviousGroup reads it in the navigation pane
					// style to jump to the last activateable group.
					this.IsQuickCustomizeButtonActive = true;
				}
				break;

				// Open the quick customize menu
				case UltraExplorerBarAction.OpenQuickCustomize:
				{
					this.ExitEditMode();

					// Shows the navigation overflow button area's quick customize menu after edit
					// mode ends.
					this.ShowNavigationOverflowButtonAreaQuickCustomizeMenu( );
				}
				break;

				// Action when the NavigateKeyAction* is performed.
				case UltraExplorerBarAction.ActionWhenNavigationKeyActionPerformed:
				{
					// handled on key down event
				}
				// Breaks to the final false return with no side effects, like
				// UIElementPerformAction.
				break;

				#region StateButton Actions

				// Next Item
				case UltraExplorerBarAction.StateButtonNextItem:
				{
					// State-button navigation follows two rules. Moving onto an item also checks
					// it when its own Settings.Style is Default or StateButton. Moving onto a
					// group header clears CheckedItem unless the resolved check style is
					// ExclusiveWithinGroup.
					this.ExitEditMode();
					
					// We are not concerned with visibility in this method...
					//
					if ( this.ActiveGroup != null || this.ActiveItem != null )					
					{
						// Handles an active item inside a collapsed group. Index here is the
						// item's position in the group's full Items collection, not among its
						// activateable items.
						if ( this.IsActiveItemInCollapsedGroup )
						{
							// At the group's last item, activation moves to the next activateable
							// group, or this group is expanded when it is the last one. Either way
							// the case ends.
							if ( this.activeItem.Index == this.activeItem.Group.Items.Count - 1 )
							{
								int activeGroupIndex = -1;
								
								// Linear search of ActivateableGroups for the item's group.
								// Example: with groups [A, B, C] and the item in B, the index is
								// 1, so C becomes active.
								for ( int i = 0; i < this.ActivateableGroups.Count; i++)
								{
									if ( this.ActivateableGroups[ i ] == this.activeItem.Group )
									{
										activeGroupIndex = i;
										break;
									}
								}

								// A group missing from ActivateableGroups leaves the index at -1,
								// and the case ends without change.
								if ( activeGroupIndex <= -1 )
									break;
								
								if ( activeGroupIndex < this.ActivateableGroups.Count - 1 )
									this.ActiveGroup = this.ActivateableGroups[ activeGroupIndex + 1 ];
								else
									this.activeItem.Group.Expanded = true;

								// Leaves the switch, skipping the general navigation below.
								break;
							}
							else
								this.activeItem.Group.Expanded = true;
						}

						// When the item was not last, its group has just been expanded, and
						// navigation continues from here.
						int activeGroupOrItemIndex = -1;

						// First try and move to the next expanded group...
						//
						if ( this.ActiveGroup != null && !this.ActiveGroup.ExpandedResolved )
						{
							// First verify that there would be a next group to move the user too...
							//
							ArrayList newList = new ArrayList();

							// Add only the groups...
							//
							foreach( object o in this.ActivateableGroupsAndItems )
							{	
								// Keeps only groups, in the flat list's order, so this step goes
								// from one group header to the next and skips items.
								if ( o is UltraExplorerBarGroup )
									newList.Add( o );
							}

							// Position of the active group among groups only. Example: groups at
							// flat indexes 0, 4 and 7 give [g0, g4, g7]; with g4 active the index
							// is 1, so g7 comes next.
							activeGroupOrItemIndex = newList.IndexOf( this.ActiveGroup );

							// Then try and move to the next group if there is one...
							//
							if ( activeGroupOrItemIndex > -1 && 
								activeGroupOrItemIndex < newList.Count - 1 )
							{
								// Clears the checked item before the active group changes. Under
								// ExclusiveWithinGroup the check is kept.
								if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
									this.CheckedItem != null  )
								{					
									this.CheckedItem.Checked = false;
								}

								// The last group in the list has no successor, so activation stays
								// where it is.
								this.ActiveGroup = newList[ activeGroupOrItemIndex + 1 ] as UltraExplorerBarGroup;

								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}
						}
						else
						{
							// An expanded active group, or an item-only activation, steps through
							// the flat list as ActivateNextGroupOrItem does, adding the
							// state-button check rules.
							activeGroupOrItemIndex = -1;

							if ( this.ActiveGroup != null )
								activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveGroup );					
							else
								activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveItem );					
						
							if ( activeGroupOrItemIndex > -1 && 
								activeGroupOrItemIndex < ( this.ActivateableGroupsAndItems.Count - 1 ) )
							{
								// Moving onto a group header clears the checked item under the
								// same rule as above.
								if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] is UltraExplorerBarGroup )
								{
									if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
										this.CheckedItem != null  )
									{					
										this.CheckedItem.Checked = false;
									}

									this.ActiveGroup = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] as UltraExplorerBarGroup;

									if ( this.ActiveGroup != null )
										this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
								}
								else if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] is UltraExplorerBarItem )
								{				
									// The style test below reads the item's own Settings.Style.
									this.ActiveItem = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex + 1 ] as UltraExplorerBarItem;
												
									if ( this.ActiveItem != null )
									{
										// If the style is the default or a state button, then check the 
										// active item...
										//
										if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
											this.ActiveItem.Settings.Style == ItemStyle.StateButton )
										{
											// Checks the newly active item when its style is
											// Default or StateButton.
											this.ActiveItem.Checked = true;
										}
										
										this.ActiveItem.EnsureItemInView( false );
									}
								}
							}
						}
					}					
				} 
				break;

				// Previous Item
				case UltraExplorerBarAction.StateButtonPreviousItem:
				{
					this.ExitEditMode();
					
					// We are not concerned with visibility in this method...
					//
					if ( this.ActiveGroup != null || this.ActiveItem != null )					
					{
						// Handles a collapsed group when going back. From the first item, the
						// group header itself becomes active and the case ends. From a later item,
						// the group is expanded and navigation continues.
						if ( this.IsActiveItemInCollapsedGroup )
						{
							// If the first item's group is not activateable, nothing special
							// happens and the general path below runs.
							if ( this.activeItem.Index == 0 && this.activeItem.Group.IsActivateable )
							{
								this.ActiveGroup = this.activeItem.Group;
								break;
							}
							else if ( this.activeItem.Index > 0 )
							{									
								this.activeItem.Group.Expanded = true;
							}
						}

						int activeGroupOrItemIndex = -1;

						// First try and move to the previous expanded group...
						//
						if ( this.ActiveGroup != null )
						{
							// First verify that there would be a previous group to move the user too...
							//
							ArrayList newList = new ArrayList();

							// Add only the groups...
							//
							foreach( object o in this.ActivateableGroupsAndItems )
							{	
								// The groups-only list is built here whenever a group is active,
								// not only when that group is collapsed.
								if ( o is UltraExplorerBarGroup )
									newList.Add( o );
							}

							// The previous group is taken through this shortcut only when it is
							// collapsed. An expanded previous group falls through to the flat-list
							// step, which can land on that group's last item.
							activeGroupOrItemIndex = newList.IndexOf( this.ActiveGroup );

							// Then try and move to the group if there is one...
							//
							if ( activeGroupOrItemIndex > 0 )
							{
								// An index of 0 (the first group) or -1 skips this shortcut.
								UltraExplorerBarGroup aeg = newList[ activeGroupOrItemIndex - 1 ] as UltraExplorerBarGroup;
								
								if ( !aeg.ExpandedResolved  )
								{	
									if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
										this.CheckedItem != null  )
									{					
										this.CheckedItem.Checked = false;
									}

									this.ActiveGroup = aeg;

									if ( this.ActiveGroup != null )
										this.ActiveGroup.InternalEnsureGroupHeaderInView( true );

									// Leaves the switch once the collapsed previous group is
									// active.
									break;
								}
							}
						}

						// Steps backwards through the flat list, mirroring
						// ActivatePreviousGroupOrItem with the state-button check rules.
						activeGroupOrItemIndex = -1;

						if ( this.ActiveGroup != null )					
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveGroup );					
						else
							activeGroupOrItemIndex = this.ActivateableGroupsAndItems.IndexOf( this.ActiveItem );					
						
						if ( activeGroupOrItemIndex > -1 && activeGroupOrItemIndex > 0 )
						{
							if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] is UltraExplorerBarGroup )
							{				
								if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
									this.CheckedItem != null  )
								{					
									this.CheckedItem.Checked = false;
								}

								this.ActiveGroup = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] as UltraExplorerBarGroup;
												
								if ( this.ActiveGroup != null )
									this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
							}
							else if ( this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] is UltraExplorerBarItem )
							{				
								this.ActiveItem = this.ActivateableGroupsAndItems[ activeGroupOrItemIndex - 1 ] as UltraExplorerBarItem;
												
								if ( this.ActiveItem != null )
								{
									// If the style is the default or a state button, then check the 
									// active item...
									//
									if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
										this.ActiveItem.Settings.Style == ItemStyle.StateButton )
									{
										this.ActiveItem.Checked = true;
									}

									// Unlike the forward case, the item is brought into view with
									// true.
									this.ActiveItem.EnsureItemInView( true );
								}
							}
						}
					}					
				}
				break;
				
				// Next Visible Group
				case UltraExplorerBarAction.StateButtonNextVisibleGroup:
				{
					this.ExitEditMode();

					// Requires an active item as well as a next visible group with activateable
					// items. A group-only activation does nothing here.
					UltraExplorerBarGroup nextVisibleGroup = this.NextVisibleGroup;

					if ( nextVisibleGroup != null && 
						nextVisibleGroup.ActivateableItems.Count > 0 && 
						this.ActiveItem != null )
					{
						// The first activateable item of that group becomes active and, for
						// Default or StateButton styles, checked.
						this.ActiveItem = nextVisibleGroup.ActivateableItems[ 0 ];
						
						// If the style is the default or a state button, then check the 
						// active item...
						//
						if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
							this.ActiveItem.Settings.Style == ItemStyle.StateButton )
						{
							this.ActiveItem.Checked = true;
						}
						
						// Expands the target group if it is collapsed. Afterwards, a Button-style
						// item marks the visible groups dirty before the item is scrolled into
						// view with true.
						if ( nextVisibleGroup != null && !nextVisibleGroup.Expanded )
							nextVisibleGroup.Expanded = true;

						if ( nextVisibleGroup != null && !nextVisibleGroup.Expanded )
							nextVisibleGroup.Expanded = true;

						// The button style is supposed to be full sized since it doesn't have
						// any selection indication. So copy over the fullsizeditem code.
						// 
						if ( this.ActiveItem.Settings.Style == ItemStyle.Button )
							this.VisibleGroupsManager.VisibleGroupsDirty = true;

						// Make the item visible...
						//
						this.ActiveItem.EnsureItemInView( true );
					}
				}
				break;

				// Previous Visible Group
                case UltraExplorerBarAction.StateButtonPreviousVisibleGroup:
				{
					this.ExitEditMode();

					// Expands the previous visible group before choosing its last activateable
					// item, and does so even when that group has no activateable items.
					UltraExplorerBarGroup previousVisibleGroup = this.PreviousVisibleGroup;

					if ( previousVisibleGroup != null && 
						!previousVisibleGroup.Expanded )
							previousVisibleGroup.Expanded = true;

					if ( previousVisibleGroup != null && 
						previousVisibleGroup.ActivateableItems.Count > 0 )
					{
						// Make the last item active...
						//
						this.ActiveItem = previousVisibleGroup.ActivateableItems[ previousVisibleGroup.ActivateableItems.Count - 1 ];

						// Same check and Button-style dirtying as the forward case, but the item
						// is scrolled into view with false.
						if ( this.ActiveItem != null )
						{
							// If the style is the default or a state button, then check the 
							// active item...
							//
							if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
								this.ActiveItem.Settings.Style == ItemStyle.StateButton )
							{
								this.ActiveItem.Checked = true;
							}
									
							// The button style is supposed to be full sized since it doesn't have
							// any selection indication. So copy over the fullsizeditem code.
							// 
							if ( this.ActiveItem.Settings.Style == ItemStyle.Button )
								this.VisibleGroupsManager.VisibleGroupsDirty = true;

							// Make the item visible...
							//
							this.ActiveItem.EnsureItemInView( false );
						}
					}
				}
				break;

				// Active Group First Item
				case UltraExplorerBarAction.StateButtonActivateActiveGroupFirstItem:
				{
					this.ExitEditMode();

					// The target group is chosen in one of two ways. It is the active group if any
					// of its items is enabled. Only when no group is active, it is the active
					// item's group, provided that group has activateable items.
					UltraExplorerBarGroup g = null;

					// If there is an active group, use it...
					//
					if ( this.ActiveGroup != null )
					{
						// Enabled is read from SettingsResolved for every item in Items, not only
						// for activateable ones.
						UltraExplorerBarItemsCollection items = this.ActiveGroup.Items;
						
						if ( items != null && items.Count > 0 )
						{
							// If all the items are disabled, don't allow to check any item.
							// 
							bool foundEnabledItem = false;

							foreach ( UltraExplorerBarItem item in items )
							{
								if ( item.SettingsResolved.Enabled )
								{
									foundEnabledItem = true;
									break;
								}
							}

							// When all items of the active group are disabled, g stays null, and
							// the else branch is not tried because ActiveGroup was non-null.
							if ( foundEnabledItem )
								g = this.ActiveGroup;
						}
					}
					else if ( this.ActiveItem != null && 
						this.ActiveItem.Group != null &&
						this.ActiveItem.Group.ActivateableItems.Count > 0 )
					{
						g = ActiveItem.Group;
					}

					if ( g != null )
					{
						// The first activateable item of g becomes active.
						this.ActiveItem = g.ActivateableItems[ 0 ];

						if ( this.ActiveItem != null )
						{
							// If the style is the default or a state button, then check the 
							// active item...
							//
							if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
								this.ActiveItem.Settings.Style == ItemStyle.StateButton )
							{
								this.ActiveItem.Checked = true;
							}

							// Marks the visible groups dirty for every style here, not only for
							// Button as in the visible-group cases.
							this.VisibleGroupsManager.VisibleGroupsDirty = true;

							// Make the item visible...
							//
							this.ActiveItem.EnsureItemInView( true );
						}
					}
				}
				break;

				// Active Item's Group Last Item
				case UltraExplorerBarAction.StateButtonActivateActiveItemGroupLastItem:
				{
					this.ExitEditMode();

					// Same target rules as the first-item case, with the enabled test folded into
					// the loop.
					UltraExplorerBarGroup g = null;

					// If there is an active group, use it...
					//
					if ( this.ActiveGroup != null )
					{
						UltraExplorerBarItemsCollection items = this.ActiveGroup.Items;
						
						if ( items != null && items.Count > 0 )
						{		
							// If all the items are disabled, don't allow to check any item.
							// 
							foreach ( UltraExplorerBarItem item in items )
							{
								if ( item.SettingsResolved.Enabled )
								{
									g = this.ActiveGroup;
									break;
								}
							}
						}
					}
					else if ( this.ActiveItem != null && 
						this.ActiveItem.Group != null &&
						this.ActiveItem.Group.ActivateableItems.Count > 0 )
					{
						g = this.ActiveItem.Group;
					}

					if ( g != null )
					{
						// Expands the group before its last activateable item is chosen.
						if ( !g.Expanded )
							g.Expanded = true;

						this.ActiveItem = g.ActivateableItems[ g.ActivateableItems.Count - 1 ];

						if ( this.ActiveItem != null )
						{					
							// If the style is the default or a state button, then check the 
							// active item...
							//
							if ( this.ActiveItem.Settings.Style == ItemStyle.Default ||
								this.ActiveItem.Settings.Style == ItemStyle.StateButton )
							{
								this.ActiveItem.Checked = true;
							}

							// Visible groups are marked dirty whatever the style, and the item
							// scrolls into view with false.
							this.VisibleGroupsManager.VisibleGroupsDirty = true;

							// Make the item visible...
							//
							this.ActiveItem.EnsureItemInView( false );
						}
					}
				}
				break;

				// Previous Group
				case UltraExplorerBarAction.StateButtonActivatePreviousGroup:
				{
					this.ExitEditMode();

					// Activates the last activateable group rather than a neighbour of the current
					// one. The checked item is cleared under the usual ExclusiveWithinGroup rule.
					if ( this.ActivateableGroups.Count > 0 )
					{
						if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
							this.CheckedItem != null  )
						{					
							this.CheckedItem.Checked = false;
						}

						this.ActiveGroup = this.LastActivateableGroup;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;
				
				// Next Group
				case UltraExplorerBarAction.StateButtonActivateNextGroup:
				{
					this.ExitEditMode();

					if ( this.ActivateableGroups.Count > 0 )
					{
						if ( this.StateButtonCheckStyleResolved != StateButtonCheckStyle.ExclusiveWithinGroup &&
							this.CheckedItem != null  )
						{					
							this.CheckedItem.Checked = false;
						}

						// Activates the first activateable group, after the same check-clearing
						// rule.
						this.ActiveGroup = this.FirstActivateableGroup;
						
						if ( this.ActiveGroup != null )
							this.ActiveGroup.InternalEnsureGroupHeaderInView( true );
					}
				}
				break;

				#endregion StateButton Actions

				#region NavigationPaneStyle Actions

				// Scroll down groups 
				case UltraExplorerBarAction.NavigationPaneScrollDown:
				{
					this.ExitEditMode();

					// Navigation pane paging scrolls the group area by one viewport, then
					// activates and checks whatever became first or last visible. Styles without
					// scrollable groups page the active group's list instead.
					if ( this.CurrentStyleSupportsScrollableGroups )
					{
						#region NavigationPane

						// Needs a laid-out root element and group scrolling to be required;
						// otherwise nothing happens.
						if ( this.IsGroupScrollingRequired && this.UIElement != null )
						{
							GroupAreaUIElement containerUIElement = this.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;

							if ( containerUIElement != null )
							{								
								// The count test guards the read of VisibleGroups[0].
								if ( 0 < this.VisibleGroups.Count )
								{
									// This variable holds VisibleGroups[0] whatever its name says.
									// If that group's inner top is already at or below the area's
									// inner top, the case ends without scrolling.
									UltraExplorerBarGroup lastGroupThatIsCompletelyVisible = this.VisibleGroups[ 0 ];	
						
									// Don't scroll at all if the first visible group is already fully
									// scrolled.
									// 
									if ( null != lastGroupThatIsCompletelyVisible 
										&& null != lastGroupThatIsCompletelyVisible.UIElement 
										&& lastGroupThatIsCompletelyVisible.UIElement.RectInsideBorders.Top >= containerUIElement.RectInsideBorders.Top )
										break;											
								}

								// Update the scroll related metrics for the update below to work.
								this.ResetScrollbarMetrics();

								// In Outlook 2003 style, we want to always just scroll up (actually
								// scroll the scroll position down meaning the scrollbar goes up) by
								// the height of the container.
								// 
								
								this.ScrollPosition -= containerUIElement.RectInsideBorders.Height;
								// Example: ScrollPosition 500 with an inner height of 200 becomes
								// 300. Update precedes the activation, so the activation works
								// from the scrolled layout.
								this.Update();

								// Activates and checks the first group or item now visible.
								this.ActivateAndCheckFirstCurrentlyVisibleGroupOrItem();
							}
						}

						#endregion NavigationPane
					}
					else
					{
						// Fallback scrolls the active group's list with LargeIncrement.
						UltraExplorerBarGroup activeGroup = this.ActiveGroup;

						if ( activeGroup == null && this.ActiveItem != null )
							activeGroup = this.ActiveItem.Group;

						if ( activeGroup != null )
							activeGroup.DoVerticalScroll_Listbar(ScrollEventType.LargeIncrement);
					}
				}
				break;

				// Scroll up groups
				case UltraExplorerBarAction.NavigationPaneScrollUp:
				{
					this.ExitEditMode();

					if ( this.CurrentStyleSupportsScrollableGroups )
					{
						#region NavigationPane
						
						if ( this.IsGroupScrollingRequired && this.UIElement != null )
						{
							GroupAreaUIElement containerUIElement = this.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;

							if ( containerUIElement != null )
							{								
								if ( 0 < this.VisibleGroups.Count )
								{
									// Holds the last visible group. If its inner bottom is already
									// at or above the area's inner bottom, the case ends without
									// scrolling.
									UltraExplorerBarGroup lastGroupThatIsCompletelyVisible = this.VisibleGroups[ this.VisibleGroups.Count - 1 ];	
						
									// Don't scroll at all if the last visible group is already fully
									// scrolled.
									// 
									if ( null != lastGroupThatIsCompletelyVisible 
										&& null != lastGroupThatIsCompletelyVisible.UIElement 
										&& lastGroupThatIsCompletelyVisible.UIElement.RectInsideBorders.Bottom <= containerUIElement.RectInsideBorders.Bottom )
										break;											
								}

								// Update the scroll related metrics for the update below to work.
								this.ResetScrollbarMetrics();

								// In Outlook 2003 style, we want to always just scroll down (actually
								// scroll the scroll position up meaning the scrollbar goes down) by
								// the height of the container.
								// 
								this.ScrollPosition += containerUIElement.RectInsideBorders.Height;
								// Example: ScrollPosition 300 with an inner height of 200 becomes
								// 500 before the last visible group or item is activated and
								// checked.
								this.Update();

								this.ActivateAndCheckLastCurrentlyVisibleGroupOrItem();
							}
						}

						#endregion NavigationPane
					}
					else
					{
					    // This fallback also uses LargeIncrement, the same value as the
					    // scroll-down fallback.
					    UltraExplorerBarGroup activeGroup = this.ActiveGroup;
					    
                        if ( activeGroup == null && this.ActiveItem != null )
						    activeGroup = this.ActiveItem.Group;

                        if ( activeGroup != null )
						    activeGroup.DoVerticalScroll_Listbar(ScrollEventType.LargeIncrement);
					}
				}
				break;

				// Scroll one group up
				case UltraExplorerBarAction.NavigationPaneScrollLineUp:
				{
					this.ExitEditMode();

					// Does not scroll; it only activates and checks the first currently visible
					// group or item.
					this.ActivateAndCheckFirstCurrentlyVisibleGroupOrItem();
				}
				break;

				// Scroll one group down
				case UltraExplorerBarAction.NavigationPaneScrollLineDown:
				{
					this.ExitEditMode();

					// Activates and checks the last currently visible group or item without
					// scrolling.
					this.ActivateAndCheckLastCurrentlyVisibleGroupOrItem();
				}
				break;

				// Close the navigation pane flyout
				case UltraExplorerBarAction.CloseNavigationPaneFlyoutCommit:
				case UltraExplorerBarAction.CloseNavigationPaneFlyoutRollback:
				{
					// Bit test on the state flags. A CurrentState holding
					// NavigationPaneFlyoutVisible together with other flags still yields true,
					// since only that bit is compared.
					bool isNavigationPaneFlyoutVisible = 
						( ( this.CurrentState & UltraExplorerBarStates.NavigationPaneFlyoutVisible ) == UltraExplorerBarStates.NavigationPaneFlyoutVisible );
				
					if ( isNavigationPaneFlyoutVisible )
					{
						// Shut the flyout...
						//
						bool commit = ( actionCode == UltraExplorerBarAction.CloseNavigationPaneFlyoutCommit );
						// Commit or rollback depends on which of the two actions arrived; the
						// expansion manager does the closing.
						this.NavigationPaneExpansionManager.CloseNavigationPaneFlyout( commit );
					}
				
					// The only return that can yield true. It reports whether there was an open
					// flyout to close, and it bypasses the final return.
					return isNavigationPaneFlyoutVisible;
				}

				#endregion NavigationPaneStyle Actions			

				#region Default StateButton Key Action

				// Check the item
				case UltraExplorerBarAction.ToggleCheckStateButton:
				{
					// Only ever sets the check: an unchecked StateButton-style item becomes
					// checked, and an already checked one stays checked. It tests the item
					// captured before the switch.
					this.ExitEditMode();

					// Make sure the style is a state button...
					//
					if ( activeItem != null && 
						activeItem.SettingsResolved.Style == ItemStyle.StateButton && 
						activeItem.Checked == false  )
						activeItem.Checked = true;
				}
				break;
				
					#endregion Default StateButton Key Action
			}

			// Every case that breaks ends here, so all actions other than the flyout closes report
			// false even when they changed activation, scrolling or check state.
			return false;
		}

		#endregion PerformKeyAction

	}
	#endregion UltraExplorerBar
}
