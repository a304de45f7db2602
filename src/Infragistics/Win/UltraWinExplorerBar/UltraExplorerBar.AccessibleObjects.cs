/*
 * Provides accessibility for the UltraExplorerBar control through two models: a UI Automation
 * provider stub and Windows Forms accessible objects. The UI Automation stub sets a fixed sibling
 * order for the Outlook navigation pane parts, and its first-child, last-child and sibling methods
 * must agree on that order. The accessible object for the control flattens groups, items, base
 * children and style-specific scroll parts into one indexed child list, and GetChildCount sets the
 * range that GetChild accepts. Smaller accessible objects cover the navigation splitter bar and
 * the quick customize button, and a settings class persists the control's binary or XML data per
 * user. The control part adds shared constants, event key objects, wrappers that raise UI
 * Automation events and a lookup for the last group shown in the navigation overflow area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Touch;
using System.Drawing.Drawing2D;
using Infragistics.Win.Notifications;
using System.Runtime.Hosting;


namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBar

	/// <summary>
	///	Windows Forms control which is similar to the ExplorerBar and TaskPane controls found in the Shell32 and Comctl32 DLLs.
	/// </summary>
	public partial class  UltraExplorerBar : UltraControlBase, IUltraLicensedComponent, IImageListProvider, ISupportInitialize, ICodeDomSerializableEX, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Private classes

		#region UltraExplorerBarUIAProviderStub

		/// <summary>
		/// Accessible Object class for UltraExplorerBar.
		/// </summary>
		protected internal partial class UltraExplorerBarUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub
		{
			#region Member Variables

			private UltraExplorerBar.NavigationSplitterBarUiaProviderStub navigationSplitterBarUiaProviderStub;
			private UltraExplorerBar.NavigationOverflowButtonAreaUiaProviderStub navigationOverflowButtonAreaUiaProviderStub;
			private UltraExplorerBar.ConfigureButtonsUiaProviderStub configureButtonsUiaProviderStub;
			private UltraExplorerBar.NavigationPaneExpansionButtonUiaProviderStub navigationPaneExpansionButtonUiaProviderStub;
			private UltraExplorerBar.NavigationPaneCollapsedGroupAreaUiaProviderStub navigationPaneCollapsedGroupAreaUiaProviderStub;
			#endregion // Member Variables

			#region Constructors

			#region UltraExplorerBarUIAProviderStub (UltraExplorerBar)

			/// <summary>
			/// Initializes a new instance of the <see cref="UltraExplorerBarUIAProviderStub"/> class.
			/// </summary>
			/// <param name="ultraExplorerBar">The explorer bar.</param>
			public UltraExplorerBarUIAProviderStub(UltraExplorerBar ultraExplorerBar)
				: base(ultraExplorerBar)
			{
			}
			#endregion //UltraExplorerBarUIAProviderStub

			#region UltraExplorerBarUIAProviderStub (UltraExplorerBar, IUltraControlElement)

			/// <summary>
			/// Initializes a new instance of the <see cref="UltraExplorerBarUIAProviderStub"/> class.
			/// </summary>
			/// <param name="ultraExplorerBar">The ultra explorer bar.</param>
			/// <param name="controlElement">The control element.</param>
			public UltraExplorerBarUIAProviderStub(UltraExplorerBar ultraExplorerBar, IUltraControlElement controlElement)
				: base(ultraExplorerBar, controlElement)
			{
			}

			#endregion //UltraExplorerBarUIAProviderStub (UltraExplorerBar, IUltraControlElement)
			#endregion //Constructors

			#region Methods

			#region ElementProviderFromPoint

			/// <summary>
			/// Gets the accessibility instance to be used for the specified screen coordinates.
			/// </summary>
			/// <param name="clientPoint">A location relative to the client area of the control ( (0,0) represents the upper-left hand corner of
			/// the client area of the control)</param>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
			{
				// The base class resolves which provider lies under the client point, and the
				// result is passed back unchanged; a null result stays null.
				System.Windows.Automation.Provider.IRawElementProviderFragment result = base.ElementProviderFromPoint(clientPoint);

				if (result == null)
					return null;

				return result;
			}
			#endregion // ElementProviderFromPoint

			#region GetControlType

			/// <summary>
			/// Returns the <see cref="System.Windows.Automation.ControlType"/> for the element.
			/// </summary>
			/// <returns>Returns the <see cref="System.Windows.Automation.ControlType"/> for the element.</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				// The control reports the generic Custom type, so its structure is conveyed by the
				// child providers returned from GetFirstChild, GetLastChild and NavigateChildren.
				return System.Windows.Automation.ControlType.Custom;
			}

			#endregion // GetControlType 

			#region GetFirstChild
			/// <summary>
			/// Returns the first child in the collection of child elements.
			/// </summary>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
			{
				// In Outlook navigation pane style the children run in this order: expansion
				// button (only when visible), collapsed group area, selected group header,
				// splitter bar, groups collection, overflow button area (only when visible). The
				// first child is therefore the expansion button when it shows, otherwise the
				// collapsed group area. In every other style the groups collection is both the
				// first and the last child.
				if (this.ExplorerBar.IsOutlookNavigationPaneStyle)
				{
					if (this.ExplorerBar.NavigationPaneExpansionButtonVisibleResolved)
						return this.GetNavigationPaneExpansionButtonProviderStub().Provider;

					return this.GetNavigationPaneCollapsedGroupAreaUiaProviderStub().Provider;
				}

				return this.GetGroupsCollectionProvider();
			}
			#endregion //GetFirstChild

			#region GetLastChild
			/// <summary>
			/// Returns the last child in the collection of child elements.
			/// </summary>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
			{
				// Walks the pane order from its end: the overflow area when visible, else the
				// groups collection when at least one group exists, else the splitter bar. This
				// matches the backward step from the overflow area in NavigateChildren.
				if (this.ExplorerBar.IsOutlookNavigationPaneStyle)
				{
					if (this.ExplorerBar.NavigationOverflowButtonAreaVisible)
						return this.GetNavigationOverflowButtonAreaUiaProviderStub().Provider;

					if (this.ExplorerBar.Groups.Count > 0)
						return this.GetGroupsCollectionProvider();

					return this.GetNavigationSplitterBarProviderStub().Provider;
				}

				return this.GetGroupsCollectionProvider();
			}
			#endregion //GetLastChild

			#region GetIsKeyboardFocusable
			/// <summary>
			/// Gets the <see cref="System.Windows.Automation.AutomationElement.IsKeyboardFocusableProperty"/> setting.
			/// </summary>
			protected override bool GetIsKeyboardFocusable()
			{
				// Reported as focusable unconditionally, unlike the accessible object's State,
				// which checks AcceptsFocusResolved.
				return true;
			}
			#endregion //GetIsKeyboardFocusable

			#region NavigateChildren
			/// <summary>
			/// Returns the sibling of the specified child element in the given direction.
			/// </summary>
			/// <param name="childStub">The child element to navigate from.</param>
			/// <param name="forward">True to navigate to the next sibling; false for the previous one.</param>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				// Each branch identifies the child by testing its stub type in turn, then returns
				// the neighbour in the pane order listed in GetFirstChild. Returning null marks
				// the end of the chain in that direction. A stub that matches none of the tested
				// types falls through to the base navigation at the end.
				if (this.ExplorerBar.IsOutlookNavigationPaneStyle)
				{
					// Navigation Pane Expansion Button
					var navigationPaneExpansionButtonUiaProviderStub = childStub as UltraExplorerBar.NavigationPaneExpansionButtonUiaProviderStub;

					// The expansion button is always first when present, so there is nothing
					// before it.
					if (navigationPaneExpansionButtonUiaProviderStub != null)
					{
						if (forward)
							return this.GetNavigationPaneCollapsedGroupAreaUiaProviderStub().Provider;

						return null;
					}

					var navigationPaneCollapsedGroupAreaUiaProviderStub = childStub as UltraExplorerBar.NavigationPaneCollapsedGroupAreaUiaProviderStub;

					if (navigationPaneCollapsedGroupAreaUiaProviderStub != null)
					{
						if (forward)
						{
							// The selected group header takes part in the chain only when groups
							// exist and one is selected. Otherwise the step goes straight from the
							// collapsed area to the splitter bar.
							if (this.ExplorerBar.Groups.Count > 0 && this.ExplorerBar.SelectedGroup != null)
								return this.ExplorerBar.SelectedGroup.GetSelectedGroupHeaderUiaProviderStub().Provider;

							return this.GetNavigationSplitterBarProviderStub().Provider;
						}

						// Stepping back goes to the expansion button only while it is shown.
						// Otherwise the collapsed area is the first child and null ends the walk.
						if (this.ExplorerBar.NavigationPaneExpansionButtonVisibleResolved)
							return this.GetNavigationPaneExpansionButtonProviderStub().Provider;

						return null;
					}

					// The header sits between the collapsed group area and the splitter bar.
					var groupHeaderUiaProviderStub = childStub as UltraExplorerBarGroup.SelectedGroupHeaderUiaProviderStub;
					if (groupHeaderUiaProviderStub != null)
					{
						if (forward)
							return this.GetNavigationSplitterBarProviderStub().Provider;

						return this.GetNavigationPaneCollapsedGroupAreaUiaProviderStub().Provider;
					}

					var splitterBarUiaProvider = childStub as UltraExplorerBar.NavigationSplitterBarUiaProviderStub;

					if (splitterBarUiaProvider != null)
					{
						// Forward from the splitter always lands on the groups collection, even
						// when Groups is empty.
						if (forward)
							return this.GetGroupsCollectionProvider();

						// Backward from the splitter prefers the selected group header and falls
						// back to the expansion button when no header is shown. When neither is
						// shown it returns null.
						if (this.ExplorerBar.Groups.Count > 0 && this.ExplorerBar.SelectedGroup != null)
							return this.ExplorerBar.SelectedGroup.GetSelectedGroupHeaderUiaProviderStub().Provider;

						if (this.ExplorerBar.NavigationPaneExpansionButtonVisibleResolved)
							return this.GetNavigationPaneExpansionButtonProviderStub().Provider;

						return null;
					}

					var groupsCollectionUiaProviderStub = childStub as UltraExplorerBarGroupsCollection.GroupsCollectionUiaProviderStub;

					if (groupsCollectionUiaProviderStub != null)
					{
						if (forward)
						{
							// The groups collection is followed only by the overflow button area,
							// and only while that area is visible.
							if (this.ExplorerBar.NavigationOverflowButtonAreaVisible)
								return this.GetNavigationOverflowButtonAreaUiaProviderStub().Provider;

							return null;
						}

						return this.GetNavigationSplitterBarProviderStub().Provider;
					}

					// navigation button area or configure buttons
					var otherNavigationUiaProviderStub = childStub as UltraExplorerBar.NavigationOverflowButtonAreaUiaProviderStub;

					// The overflow area is always last in the pane order. Stepping back skips the
					// groups collection when there are no groups, the same choice GetLastChild
					// makes.
					if (otherNavigationUiaProviderStub != null)
					{
						if (forward)
						{
							return null;
						}
						else
						{
							if (this.ExplorerBar.Groups.Count > 0)
								return this.GetGroupsCollectionProvider();

							return this.GetNavigationSplitterBarProviderStub().Provider;
						}
					}
				}
				else
				{
					// Non-pane styles use the base sibling logic, since these stubs exist only in
					// the navigation pane layout.
					return base.NavigateChildren(childStub, forward);
				}

				return base.NavigateChildren(childStub, forward);
			}
			#endregion //NavigateChildren

			#endregion //Methods

			#region Properties

			/// <summary>
			/// Returns the owning explorer bar.
			/// </summary>
			public UltraExplorerBar ExplorerBar
			{
				// The owning control is read from the base Context with an "as" cast. Every method
				// above dereferences it, so the context is expected to be an UltraExplorerBar.
				get { return this.Context as UltraExplorerBar; }
			}

			#endregion // Properties

			#region Private methods

			#region GetGroupsCollectionProvider
			/// <summary>
			/// Returns the UiaProviderStub for the GroupsCollection object.
			/// </summary>
			private System.Windows.Automation.Provider.IRawElementProviderFragment GetGroupsCollectionProvider()
			{
				// Reads the control's groups field directly and returns the provider of the
				// collection's own stub. Both GetFirstChild and GetLastChild use it.
				return this.ExplorerBar.groups.GetUiaProviderStub().Provider;
			}
			#endregion //GetGroupsCollectionProvider

			#region GetNavigationSplitterBarProviderStub
			/// <summary>
			/// Convenience overload that always passes true to the overload taking a flag. Every
			/// splitter lookup in NavigateChildren, GetFirstChild and GetLastChild goes through it.
			/// </summary>
			internal UltraExplorerBar.NavigationSplitterBarUiaProviderStub GetNavigationSplitterBarProviderStub()
			{
				return this.GetNavigationSplitterBarProviderStub(true);
			}
			#endregion //GetNavigationSplitterBarProviderStub

			#endregion //Private methods

		}
		#endregion // UltraExplorerBarUIAProviderStub

		#region ExplorerBarAccessibleObject

		/// <summary>
		/// Accessible Object class for UltraExplorerBar.
		/// </summary>
		protected class ExplorerBarAccessibleObject : UltraControlAccessibleObject
		{
			#region Member Variables
			
			/// <summary>
			/// Kept alongside the base class's copy so the overrides below can read control state
			/// such as Style, Enabled and Focused without casting.
			/// </summary>
			private UltraExplorerBar explorerBar;

			#endregion // Member Variables

			#region Constructors
			
			/// <summary>
			/// Public constructor.
			/// </summary>
			/// <param name="explorerBar">An UltraExplorerBar instance.</param>
			public ExplorerBarAccessibleObject(UltraExplorerBar explorerBar) : base (explorerBar)
			{
				this.explorerBar = explorerBar;
			}
			#endregion // Constructors

			#region Properties (Public)
			
			#region Bounds

			/// <summary>
			/// Gets an Rectangle structure that represents the location and size of the control associated with the current AccessibleObject.
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					return base.Bounds;
				}
			}
			#endregion // Bounds

			#region ExplorerBar

			/// <summary>
			/// Returns the associated explorer bar instance.
			/// </summary>
			public UltraExplorerBar ExplorerBar
			{
				get 
				{ 
					return this.explorerBar; 
				}
			}
			#endregion // ExplorerBar

			#region Role

			/// <summary>
			/// Gets a AccessibleRole object that indicates the role of this object.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				// A role assigned by the user through the control's AccessibleRole wins. Without
				// one the control reports Outline, presenting groups and items as a tree.
				get
				{
					// if control has been assigned a rle then return it anyway. thsi is the default behavior of other objects.
					if (this.explorerBar.AccessibleRole != System.Windows.Forms.AccessibleRole.Default)
						return base.Role;

					return AccessibleRole.Outline;
				}
			}
			#endregion // Role

			#region State
			/// <summary>
			/// Gets an AccessibleState object that indicates the current state of the tree.
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State
			{
				get
				{
					// The flags are built up from None. Enabled is checked first, so a disabled
					// control reports Unavailable without Invisible, whether or not it is visible.
					AccessibleStates result = AccessibleStates.None;

					if(!this.explorerBar.Enabled)
					{
						result |= AccessibleStates.Unavailable;
					}
					else if(this.explorerBar.Visible)
					{
						// Focusable and Focused are reported only for an enabled, visible control.
						if(this.explorerBar.AcceptsFocusResolved)
						{
							result |= AccessibleStates.Focusable;
						}
						if(this.explorerBar.Focused)
						{
							result |= AccessibleStates.Focused;
						}
					}
					else
					{
						result |= AccessibleStates.Invisible;
					}

					// Offscreen is added on its own, after the other checks. For example, a
					// disabled control with zero size reports Unavailable | Offscreen.
					Rectangle bounds = this.Bounds;

					if (bounds.IsEmpty)
						result |= AccessibleStates.Offscreen;

					return result;
				}
			}
			#endregion // State

			#endregion // Properties (Public)

			#region Methods (Protected)

			#region GetChild

			/// <summary>
			/// Retrieves the specified child object of the category.
			/// </summary>
			/// <param name="index">The index of the child to be retrieved.</param>
			public override AccessibleObject GetChild(int index)
			{
				// Any index outside 0 to GetChildCount()-1 returns null. Valid indices are then
				// consumed segment by segment: each segment either answers or subtracts its size
				// and passes the rest on.
				if(index < 0 || index >= this.GetChildCount())
					return null;

				// Pane order: slot 0 is the selected group's header, then that group's visible
				// items, then the splitter bar, then one slot per visible group, then the quick
				// customize button, then the base children. Example with a selected group of 3
				// visible items, 4 visible groups and the last group with a header at visible
				// index 1: index 0 is the header, 1 to 3 are the items, 4 is the splitter, 5 and 6
				// are the headers of groups 0 and 1, 7 and 8 are the overflow buttons of groups 2
				// and 3, and 9 is the configure button.
				if (this.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
				{
					//Navigation Pane Expansion Button
					if (index == 0)
					{
						// With no selected group the header slot has no object and yields null.
						if (this.ExplorerBar.SelectedGroup == null)
							return null;

						// The property name is used as it stands; it returns the header object of
						// the selected group.
						return this.ExplorerBar.SelectedGroup.NavigationPaneHeaderAccesibleObject;
					}

					// Each fixed single slot is followed by a decrement, which rebases the index
					// so the next segment starts at 0.
					index--;

					// Side Bar Buttons
					int visibleItemsCount = this.ExplorerBar.SelectedGroup != null ? this.ExplorerBar.SelectedGroup.VisibleItems.Count : 0;

					if (index < visibleItemsCount)
						return this.ExplorerBar.SelectedGroup.VisibleItems[index].AccessibilityObject;

					index -= visibleItemsCount;

					// Splitter Bar
					if (index == 0)
						return this.ExplorerBar.SplitterBarAccessibleObject;

					index--;

					// Navigation Pane Buttons (that can be in the Overflow Area)
					if (index < this.ExplorerBar.VisibleGroups.Count)
					{
						// Groups up to the last one that still shows a header in the pane are
						// exposed through their own accessibility object. Later groups are exposed
						// through their overflow button. When no group has a header the index is
						// -1, so every group maps to its overflow button.
						var groupWithHeader = this.ExplorerBar.GetLastNavigationGroupWithHeader();
						int visibleIndexOfGroupWithHeader = (groupWithHeader != null ? groupWithHeader.VisibleIndex : -1);

						if (index <= visibleIndexOfGroupWithHeader)
							return this.ExplorerBar.VisibleGroups[index].AccessibilityObject;
						else
							return this.ExplorerBar.VisibleGroups[index].OverflowButtonAccesibleObject;
					}

					index -= this.ExplorerBar.VisibleGroups.Count;

					// Configure Buttons
					if (index == 0)
						return this.ExplorerBar.QuickCustomizeButtonAccessibleObject;

					// After the configure button slot, the index falls through to the base
					// children below.
					index--;
				}
				else
				{
					// In the other styles, groups are listed with the visible items of each
					// expanded group placed right after it. Example: group A expanded with 2 items
					// and group B collapsed gives 0 = A, 1 and 2 = A's items, 3 = B.
					UltraExplorerBarGroup visibleGroup = null;

					if (index < this.GetVisibleGroupAndItemCount())
					{
						for (int i = 0; i < this.ExplorerBar.VisibleGroups.Count; i++)
						{
							visibleGroup = this.ExplorerBar.VisibleGroups[i];

							if (index == 0)
								return visibleGroup.AccessibilityObject;

							index--;

							// The items of a collapsed group take no slots, so the next group
							// follows directly.
							if (visibleGroup.ExpandedResolved)
							{
								if (index < visibleGroup.VisibleItems.Count)
									return visibleGroup.VisibleItems[index].AccessibilityObject;

								index -= visibleGroup.VisibleItems.Count;
							}
						}
					}
					else
						index -= this.GetVisibleGroupAndItemCount();
				}

				// Children the base accessible object reports come next, before the scroll parts.
				if (index < base.GetChildCount())
					return base.GetChild(index);

				index -= base.GetChildCount();

				// The last segment depends on Style. Its size must match what GetChildCount added
				// for the same style, or the trailing indices will not line up.
				int listBarStyleScrollButtonCount = 0;
				switch (this.ExplorerBar.Style)
				{
					case UltraExplorerBarStyle.ExplorerBar:
						// ExplorerBar style has a single scroll bar slot, present only while a
						// ScrollBarUIElement exists in the element tree.
						if (this.ExplorerBar.UIElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)) != null)
						{
							if (index == 0)
								return this.ExplorerBar.ScrollBarAccessibleObject;

							index--;
						}
						break;

					case UltraExplorerBarStyle.Listbar:
						// Listbar style exposes the scroll buttons found inside the selected
						// group's inner item area. Their number comes from
						// GetListBarStyleScrollButtonCount.
						listBarStyleScrollButtonCount = this.GetListBarStyleScrollButtonCount();

						if (index < listBarStyleScrollButtonCount)
						{
							// This point is reached only when the count is above zero, which
							// requires the selected group's element and its inner area to exist.
							ItemAreaInnerUIElement groupInnerArea = (ItemAreaInnerUIElement)this.ExplorerBar.SelectedGroup.UIElement.GetDescendant(typeof(ItemAreaInnerUIElement));
							ListbarScrollButtonUIElement scrollButton = null;

							switch (index)
							{
								case 0:
									// With a single button, slot 0 is whichever button exists.
									// With two buttons, slot 0 is the Up button. The break leaves
									// the foreach at the first Up match; if none matches, the last
									// scroll button seen stays assigned.
									if (listBarStyleScrollButtonCount == 1)
										scrollButton = (ListbarScrollButtonUIElement)groupInnerArea.GetDescendant(typeof(ListbarScrollButtonUIElement));
									else
									{
										foreach (UIElement element in groupInnerArea.ChildElements)
										{
											if (element is ListbarScrollButtonUIElement)
											{
												scrollButton = element as ListbarScrollButtonUIElement;

												if (scrollButton.ScrollButtonType == ScrollButton.Up)
													break;
											}
										}
									}
									break;

								case 1:
									// Slot 1 searches the same children for the Down button in the
									// same way.
									foreach (UIElement element in groupInnerArea.ChildElements)
									{
										if (element is ListbarScrollButtonUIElement)
										{
											scrollButton = element as ListbarScrollButtonUIElement;

											if (scrollButton.ScrollButtonType == ScrollButton.Down)
												break;
										}
									}
									break;
							}

							if (scrollButton != null)
								return scrollButton.AccessibilityInstance;

							return null;
						}

						index -= listBarStyleScrollButtonCount;
						break;

					case UltraExplorerBarStyle.Toolbox:
						// Toolbox style has two button slots whenever groups exist.
						if (this.ExplorerBar.Groups.Count > 0)
							listBarStyleScrollButtonCount = 2;

						if (index < listBarStyleScrollButtonCount)
						{
							ListbarScrollButtonUIElement scrollButton = null;

							switch (index)
							{
								case 0:
									// Slot 0 is the scroll button inside the selected group's
									// element.
									if (this.ExplorerBar.SelectedGroup.UIElement != null)
										scrollButton = (ListbarScrollButtonUIElement)this.ExplorerBar.SelectedGroup.UIElement.GetDescendant(typeof(ListbarScrollButtonUIElement));
									break;

								case 1:
									// Slot 1 is the scroll button of the next visible group
									// (selected VisibleIndex + 1). When the selected group is the
									// last visible one, the button is looked up among the
									// control's direct child elements instead.
									if (!this.ExplorerBar.IsLastVisibleGroup(this.ExplorerBar.SelectedGroup))
									{
										UltraExplorerBarGroup nextVisibleGroup = this.ExplorerBar.VisibleGroups[this.ExplorerBar.SelectedGroup.VisibleIndex + 1];
										scrollButton = (ListbarScrollButtonUIElement)nextVisibleGroup.UIElement.GetDescendant(typeof(ListbarScrollButtonUIElement));
									}
									else
									{
										// No break here, so the last matching child element wins.
										foreach (UIElement element in this.ExplorerBar.UIElement.ChildElements)
										{
											if (element is ListbarScrollButtonUIElement)
												scrollButton = element as ListbarScrollButtonUIElement;
										}
									}
									break;
							}


							if (scrollButton != null)
								return scrollButton.AccessibilityInstance;

							return null;
						}

						index -= listBarStyleScrollButtonCount;
						break;
				}

				// An index left over after every segment yields null.
				return null;
			}
			#endregion // GetChild

			#region GetChildCount

			/// <summary>
			/// Retrieves the number of children belonging to an accessible object.
			/// </summary>
			public override int GetChildCount()
			{
				// The count is the sum of four parts. The Outline pane style adds 3 fixed slots
				// (header, splitter and configure button); visible groups plus the items of
				// expanded groups are added next, then base children, then the style's scroll
				// parts. Example: ExplorerBar style with 2 visible groups, one expanded with 3
				// items, no base children and a visible scroll bar gives 0 + 5 + 0 + 1 = 6.
				int navigationPaneChildCount = 0;

				if (this.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
					navigationPaneChildCount = 3;

				int listBarStyleScrollButtonCount = 0;
				switch (this.ExplorerBar.Style)
				{
					case UltraExplorerBarStyle.ExplorerBar:
						if (this.ExplorerBar.UIElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)) != null)
							listBarStyleScrollButtonCount = 1;
						break;

					case UltraExplorerBarStyle.Listbar:
						listBarStyleScrollButtonCount = this.GetListBarStyleScrollButtonCount();
						break;

					case UltraExplorerBarStyle.Toolbox:
						// Toolbox always counts two scroll button slots here.
						listBarStyleScrollButtonCount = 2;
						break;
				}

				int childCount =
					navigationPaneChildCount +
					this.GetVisibleGroupAndItemCount() +
					base.GetChildCount() +
					listBarStyleScrollButtonCount;

				return childCount;
			}
			#endregion // GetChildCount

			#region GetFocused

			/// <summary>
			/// Retrieves the child object that has the focus.
			/// </summary>
			public override AccessibleObject GetFocused()
			{
				// While the control has focus, the active item takes precedence, then the active
				// group, and each is asked for its own focused object. The quick customize button
				// comes next, then the control itself.
				if(this.explorerBar.Focused)
				{
					if(this.explorerBar.ActiveItem != null)
						return this.explorerBar.ActiveItem.AccessibilityObject.GetFocused();
					else if(this.explorerBar.ActiveGroup != null)
						return this.explorerBar.ActiveGroup.AccessibilityObject.GetFocused();

					if (explorerBar.IsQuickCustomizeButtonActive)
						return explorerBar.QuickCustomizeButtonAccessibleObject;

					return this;
				}
				
				// When the control itself is not focused, the base lookup for a focused child
				// control decides.
				return this.GetFocusedChildControl();
			}
			#endregion // GetFocused

			#region GetSelected
			/// <summary>
			/// No child is reported as selected.
			/// </summary>
			public override AccessibleObject GetSelected()
			{
				return null;
			}
			#endregion // GetSelected

			#region HitTest
			public override System.Windows.Forms.AccessibleObject HitTest(int x, int y)
			{
				// The x and y values are screen coordinates, converted to client coordinates for
				// the element lookup.
				UIElement element = this.ExplorerBar.UIElement.ElementFromPoint(ExplorerBar.PointToClient(new Point(x, y)), false);
				ListbarScrollButtonUIElement buttonUIElement = null;

				if (element != null)
				{
					// A hit on a scroll button, or on any element nested inside one, returns that
					// button's accessibility instance before any other test runs.
					if (element is ListbarScrollButtonUIElement)
						buttonUIElement = element as ListbarScrollButtonUIElement;
					else
						buttonUIElement = (ListbarScrollButtonUIElement)element.GetAncestor(typeof(ListbarScrollButtonUIElement));

					if (buttonUIElement != null)
						return buttonUIElement.AccessibilityInstance;
				}

				// The base result is used when it names a child other than this object.
				AccessibleObject result = base.HitTest(x, y);
				if (result != this)
					return result;

				// Otherwise the control's UIElement tree is asked. Without a UIElement, null is
				// returned.
				UIElement uiElement = explorerBar.UIElement;

				if (uiElement == null)
					return null;
				
				return uiElement.HitTest(x, y);
			}
			#endregion // HitTest

			#region Navigate
			public override System.Windows.Forms.AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				return base.Navigate(navdir);
			}
			#endregion // Navigate
			#endregion // Methods (Protected)

			#region Methods (Private)

			#region GetVisibleGroupAndItemCount
			/// <summary>
			/// Counts one slot per visible group, plus that group's visible items when the group is
			/// expanded and its resolved style is not ControlContainer. Example: 3 visible groups,
			/// where the first is expanded with 4 items and the second is an expanded
			/// ControlContainer, gives 3 + 4 = 7.
			/// </summary>
			private int GetVisibleGroupAndItemCount()
			{
				int visibleCount = 0;
				UltraExplorerBarGroup visibleGroup = null;

				for (int i = 0; i < this.ExplorerBar.VisibleGroups.Count; i++)
				{
					visibleGroup = this.ExplorerBar.VisibleGroups[i];
					visibleCount++;

					if (visibleGroup.ExpandedResolved && visibleGroup.SettingsResolved.Style != GroupStyle.ControlContainer)
						visibleCount += visibleGroup.VisibleItems.Count;
				}

				return visibleCount;
			}
			#endregion //GetVisibleGroupAndItemCount

			#region GetListBarStyleScrollButtonCount

			/// <summary>
			/// Gives 0 for every style other than Listbar. For Listbar it reads SelectedGroup
			/// without a null check, so a group must be selected.
			/// </summary>
			private int GetListBarStyleScrollButtonCount()
			{
				if (this.ExplorerBar.Style != UltraExplorerBarStyle.Listbar)
					return 0;

				int scrollButtonCount = 0;

				// A missing group element or inner item area leaves the count at 0, so GetChild
				// then has no scroll button slots to resolve.
				GroupUIElement groupUIElement = this.ExplorerBar.SelectedGroup.UIElement;

				if (groupUIElement != null)
				{
					ItemAreaInnerUIElement groupInnerArea = groupUIElement.GetDescendant(typeof(ItemAreaInnerUIElement)) as ItemAreaInnerUIElement;

					if (groupInnerArea != null)
					{
						// Only direct children of the inner area are counted.
						foreach (UIElement element in groupInnerArea.ChildElements)
						{
							if (element is ListbarScrollButtonUIElement)
								scrollButtonCount++;
						}
					}
				}

				return scrollButtonCount;
			}
			#endregion //GetListBarStyleScrollButtonCount

			#endregion // Methods (Private)
		}
		#endregion // ExplorerBarAccessibleObject

		#region NavigationSplitterBarAccessibleObject
		/// <summary>
		/// Accessible Object class for UltraExplorerBarGroup's splitter bar.
		/// </summary>
		protected class NavigationSplitterBarAccessibleObject : UIElementAccessibleObject
		{
			#region Member Variables

			/// <summary>
			/// Navigate uses this element to reach the owning control.
			/// </summary>
			private UIElement element;

			#endregion // Member Variables

			#region Constructors

			/// <summary>   
			/// Public constructor.
			/// </summary>
			/// <param name="element">The underlying UIElement instance.</param>
			public NavigationSplitterBarAccessibleObject(UIElement element)
				: base(element, AccessibleRole.PushButton, "Splitter Bar")
			{
				this.element = element;
			}
			#endregion // Constructors

			#region Properties (Public)

			#region DefaultAction

			/// <summary>
			/// Gets a string that describes the default action of the object. Not all objects have a default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					// The splitter advertises no default action.
					return null;
				}
			}
			#endregion // DefaultAction

			#endregion // Properties (Public)

			#region Methods (Protected)
			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
			/// <returns>The accessibility object in the specified direction or null.</returns>
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				AccessibleObject returnValue = null;

				// The element is expected to belong to an UltraExplorerBar; the direct cast throws
				// otherwise.
				UltraExplorerBar explorerBar = (UltraExplorerBar)this.element.Control;

				switch (navdir)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
						// Moving up or back lands on the last visible item of the selected group.
						// With no selected group or no visible items the result is null.
						if (explorerBar.SelectedGroup != null && explorerBar.SelectedGroup.VisibleItems.Count > 0)
							returnValue = explorerBar.SelectedGroup.VisibleItems[explorerBar.SelectedGroup.VisibleItems.Count - 1].AccessibilityObject;
						break;

					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						if (explorerBar.VisibleGroups.Count > 0)
						{
							// Moving down or forward lands on the first visible group. That is its
							// header when the pane shows at least one group header; otherwise it
							// is that group's overflow button.
							if (explorerBar.Metrics.NavigationPane.NavigationGroupHeaderCount > 0)
								returnValue = explorerBar.VisibleGroups[0].AccessibilityObject;
							else
								returnValue = explorerBar.VisibleGroups[0].OverflowButtonAccesibleObject;
						}
						break;

					default:
						// Other directions, such as Left, Right, FirstChild and LastChild, use the
						// base navigation.
						returnValue = base.Navigate(navdir);
						break;
				}

				return returnValue;
			}
			#endregion //Navigate

			#endregion // Properties (Protected)
		}
		#endregion // NavigationSplitterBarAccessibleObject

		#region NavigationQuickCustomizeButtonAccessibleObject
		/// <summary>
		/// Accessible Object class for UltraExplorerBarGroup's quick customize button.
		/// </summary>
		protected class NavigationQuickCustomizeButtonAccessibleObject : UIElementAccessibleObject
		{
			#region Member Variables

			/// <summary>
			/// DoDefaultAction, Navigate and State use this element to reach the owning control.
			/// </summary>
			private UIElement element;

			#endregion // Member Variables

			#region Constructors

			/// <summary>   
			/// Public constructor.
			/// </summary>
			/// <param name="element">The underlying UIElement instance.</param>
			public NavigationQuickCustomizeButtonAccessibleObject(UIElement element)
				: base(element, AccessibleRole.PushButton, "Configure Buttons")
			{
				this.element = element;
			}
			#endregion // Constructors

			#region Properties (Public)

			#region DefaultAction

			/// <summary>
			/// Gets a string that describes the default action of the object. Not all objects have a default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					// A localized press string is read from the shared resources by its key.
					return SR.GetString("DefaultAction_Press");
				}
			}
			#endregion // DefaultAction

			#endregion // Properties (Public)

			#region Methods (Protected)

			#region DoDefaultAction
			/// <summary>
			/// Performs the default action corresponding to the object.
			/// </summary>
			public override void DoDefaultAction()
			{
				((UltraExplorerBar)element.Control).ShowNavigationOverflowButtonAreaQuickCustomizeMenu();
			}
			#endregion // DoDefaultAction

			#region Navigate

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
			/// <returns>The accessibility object in the specified direction or null.</returns>
			public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				AccessibleObject returnValue = null;

				switch (navdir)
				{
					case AccessibleNavigation.Up:
						// Up leaves the overflow row for whatever object the control reports above
						// the overflow area.
						returnValue = ((UltraExplorerBar)element.Control).GetAccessibleObjectAboveOverflowArea();
						break;

					case AccessibleNavigation.Previous:
						// Previous first tries the neighbour to the left within the row. Only when
						// there is none (null) does it fall back to the object above the overflow
						// area.
						returnValue = base.Navigate(AccessibleNavigation.Left) ?? ((UltraExplorerBar)element.Control).GetAccessibleObjectAboveOverflowArea();
						break;

					default:
						returnValue = base.Navigate(navdir);
						break;
				}

				return returnValue;
			}
			#endregion // Navigate

			#endregion // Methods (Protected)

			#region Properties (Protected)

			#region State

			/// <summary>
			/// Gets an AccessibleState object that indicates the current state of the object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates result = AccessibleStates.None;

					// The state is None when the element's control is not an UltraExplorerBar.
					UltraExplorerBar explorerBar = element.Control as UltraExplorerBar;
					if (explorerBar == null)
						return result;

					if (explorerBar.AcceptsFocusResolved)
						result |= AccessibleStates.Focusable;

					// The element is cast to the quick customize button element, so this object
					// must wrap that element type.
					if (((NavigationOverflowQuickCustomizeButtonUIElement)element).IsMouseOver)
						result |= AccessibleStates.HotTracked;

					// Focused requires both control focus and the button being active, the same
					// condition GetFocused uses to return this button.
					if (explorerBar.Focused && explorerBar.IsQuickCustomizeButtonActive)
						result |= AccessibleStates.Focused;

					// As with the control, an empty bounds rectangle marks the object Offscreen.
					Rectangle bounds = this.Bounds;

					if (bounds.IsEmpty)
						result |= AccessibleStates.Offscreen;

					return result;
				}
			}

			#endregion // State

			#endregion // Properties (Protected)
		}
		#endregion // NavigationQuickCustomizeButtonAccessibleObject

		#region UltraExplorerBarApplicationSettings
		/// <summary>
		/// Base class for application settings that are persisted with an application data store.
		/// </summary>
		[SettingsGroupName("Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar")]
		public class UltraExplorerBarApplicationSettings : UltraApplicationSettingsBase
		{
		
			#region Constructor
			/// <summary>
			/// Initializes a new instance of the <see cref="UltraExplorerBarApplicationSettings">UltraExplorerBarApplicationSettings</see> class.
			/// </summary>
			/// <param name="owner">The explorer bar associated with the settings.</param>
			/// <param name="settingsKey">The string key that specifies the instance of the settings to be used by the explorer bar.</param>
			public UltraExplorerBarApplicationSettings(IComponent owner, string settingsKey) : base(owner, settingsKey) 
			{
			}
			#endregion //Constructor

			#region Properties (Public)

			#region BinaryData

			/// <summary>
			/// Returns or sets the explorer bar's binary data.
			/// </summary>
			[UserScopedSetting()]
			public byte[] BinaryData
			{
				get
				{
					// The value is read through the settings base indexer, using the property's
					// own name as the key. The UserScopedSetting attribute stores it per user.
					return (byte[])this["BinaryData"];
				}
				set
				{
					this["BinaryData"] = value;
				}
			}
			#endregion // BinaryData

			#region XmlData

			/// <summary>
			/// Returns or sets the explorer bar's xml data.
			/// </summary>
			[UserScopedSetting()]
			public string XmlData
			{
				get
				{
					// Same pattern as BinaryData, holding the XML form of the control's data under
					// the key "XmlData".
					return (string)this["XmlData"];
				}
				set
				{
					this["XmlData"] = value;
				}
			}
			#endregion // XmlData

			#endregion // Properties (Public)

		}
		#endregion // UltraExplorerBarApplicationSettings

		#endregion // Private classes

		#region Member Variables

		/// <summary>
		/// Evaluated once per process: true only when the running CLR reports major version 1.
		/// </summary>
		private static readonly bool IsClr1 = System.Environment.Version.Major == 1;

		private static readonly int DRAG_HOVER_TIMER_INTERVAL = 1000;
		private static readonly int DRAG_SCROLL_TIMER_INTERVAL = 150;
		internal static readonly int SCROLLBAR_SMALL_CHANGE = 16;
		internal static readonly int DEFAULT_NAVIGATION_CURRENT_GROUP_AREA_MIN_HEIGHT = 100;
		internal static readonly NavigationPaneExpansionMode defaultNavigationPaneExpansionMode = NavigationPaneExpansionMode.None;
		internal static readonly NavigationPaneExpandedState defaultNavigationPaneExpandedState = NavigationPaneExpandedState.Expanded;
		internal static readonly int defaultNavigationPaneExpansionThreshold = 0;
		internal static readonly string REG_KEY = @"Software\Infragistics\UltraWinExplorerBar";

		internal static readonly int MENUITEM_ID_BASE = 999900;
		internal static readonly int GROUP_MENUITEM_ID_BASE = 999000;
		internal static readonly int BUMPED_GROUP_MENUITEM_ID_BASE = 998000;
		internal static readonly int DRAG_SCROLL_AREA_HEIGHT = 16;

		#region Event Objects

		/// <summary>
		/// Each key is a distinct object instance, so keys are told apart by reference identity
		/// rather than by value.
		/// </summary>
		private static readonly object EVENT_ACTIVEGROUPCHANGING									= new object( );
		private static readonly object EVENT_ACTIVEGROUPCHANGED										= new object( );
		private static readonly object EVENT_ACTIVEITEMCHANGING										= new object( );
		private static readonly object EVENT_ACTIVEITEMCHANGED										= new object( );
		private static readonly object EVENT_CONTEXTMENUINITIALIZING								= new object( );
		private static readonly object EVENT_GROUPADDING											= new object( );
		private static readonly object EVENT_GROUPADDED												= new object( );
		private static readonly object EVENT_GROUPCLICK												= new object( );
		private static readonly object EVENT_GROUPCOLLAPSING										= new object( );
		private static readonly object EVENT_GROUPCOLLAPSED											= new object( );
		private static readonly object EVENT_GROUPDRAGGING											= new object( );
		private static readonly object EVENT_GROUPDRAGOVER											= new object( );
		private static readonly object EVENT_GROUPDROPPED											= new object( );
		private static readonly object EVENT_GROUPENTERINGEDITMODE									= new object( );
		private static readonly object EVENT_GROUPENTEREDEDITMODE									= new object( );
		private static readonly object EVENT_GROUPEXITINGEDITMODE									= new object( );
		private static readonly object EVENT_GROUPEXITEDEDITMODE									= new object( );
		private static readonly object EVENT_GROUPEXPANDING											= new object( );
		private static readonly object EVENT_GROUPEXPANDED											= new object( );
		private static readonly object EVENT_GROUPREMOVING											= new object( );
		private static readonly object EVENT_GROUPREMOVED											= new object( );
		private static readonly object EVENT_ITEMADDING												= new object( );
		private static readonly object EVENT_ITEMADDED												= new object( );
		private static readonly object EVENT_ITEMCHECKSTATECHANGING									= new object( );
		private static readonly object EVENT_ITEMCHECKSTATECHANGED									= new object( );
		private static readonly object EVENT_ITEMCLICK												= new object( );
		private static readonly object EVENT_ITEMDOUBLECLICK										= new object( );
		private static readonly object EVENT_ITEMDRAGGING											= new object( );
		private static readonly object EVENT_ITEMDRAGOVER											= new object( );
		private static readonly object EVENT_ITEMDROPPED											= new object( );
		private static readonly object EVENT_ITEMENTERINGEDITMODE									= new object( );
		private static readonly object EVENT_ITEMENTEREDEDITMODE									= new object( );
		private static readonly object EVENT_ITEMEXITINGEDITMODE									= new object( );
		private static readonly object EVENT_ITEMEXITEDEDITMODE										= new object( );
		private static readonly object EVENT_ITEMREMOVING											= new object( );
		private static readonly object EVENT_ITEMREMOVED											= new object( );
		private static readonly object EVENT_SELECTEDGROUPCHANGING									= new object( );
		private static readonly object EVENT_SELECTEDGROUPCHANGED									= new object( );
		private static readonly object EDITOR_EVENT_KEYDOWN											= new object( );
		private static readonly object EDITOR_EVENT_KEYPRESS										= new object( );
		private static readonly object EDITOR_EVENT_KEYUP											= new object( );

		private static readonly object EVENT_NAVIGATIONCONTEXTMENUINITIALIZING						= new object( );
		private static readonly object EVENT_NAVIGATIONOPTIONSDIALOGDISPLAYING						= new object( );
		private static readonly object EVENT_OPENINNEWWINDOW										= new object( );
		private static readonly object EVENT_NAVIGATIONPANECOLLAPSED								= new object( );
		private static readonly object EVENT_NAVIGATIONPANECOLLAPSING								= new object( );
		private static readonly object EVENT_NAVIGATIONPANEEXPANDED									= new object( );
		private static readonly object EVENT_NAVIGATIONPANEEXPANDING								= new object( );
		private static readonly object EVENT_NAVIGATIONPANEFLYOUTCLOSED								= new object( );
		private static readonly object EVENT_NAVIGATIONPANEFLYOUTDISPLAYING							= new object( );
		private static readonly object EVENT_NAVIGATIONPANEFLYOUTDISPLAYED							= new object( );
		private static readonly object EVENT_NAVIGATIONPANEFLYOUTRESIZING							= new object( );
		private static readonly object EVENT_NAVIGATIONPANEFLYOUTRESIZED							= new object( );

		#endregion Event Objects

		#endregion Member Variables

		#region Private/Internal Methods

		#region RaiseUIAutomation (Events)

		/// <summary>
		/// Forwards to RaiseUIAutomationEvent so the nested provider types and other internal code
		/// can raise events. The provider defaults to null and is passed on as given.
		/// </summary>
		internal void RaiseUIAutomationEventInternal(AutomationEventIds automationEventId, IRawElementProviderFragment provider = null)
		{
			this.RaiseUIAutomationEvent(automationEventId, provider);
		}

		/// <summary>
		/// Same forwarding for property change events; old and new values are passed through
		/// unchanged.
		/// </summary>
		internal void RaiseUIAutomationPropertyChangedEventInternal(AutomationPropertyIds propertyId, object oldValue, object newValue, IRawElementProviderFragment provider = null)
		{
			this.RaiseUIAutomationPropertyChangedEvent(propertyId, oldValue, newValue, provider);
		}

		#endregion // RaiseUIAutomation (Events)

		#region GetLastOverflowGroup
		internal UltraExplorerBarGroup GetLastOverflowGroup()
		{
			// Only the Outline navigation pane style with at least one visible group can have
			// overflow groups; every other case returns null.
			int visibleGroupsCount = this.VisibleGroups.Count;

			if (this.Style != UltraExplorerBarStyle.OutlookNavigationPane ||
				visibleGroupsCount == 0)
			{
				return null;
			}

			UltraExplorerBarGroup visibleGroup = null;

			UltraExplorerBarGroup navigationGroupHeader = this.GetLastNavigationGroupWithHeader();

			// With no group showing a header, every visible group is in the overflow area, so the
			// last visible group is returned.
			if (navigationGroupHeader == null)
			{
				visibleGroup = this.VisibleGroups[visibleGroupsCount - 1];
			}
			else if (navigationGroupHeader.VisibleIndex != visibleGroupsCount - 1)
			{
				visibleGroup = this.VisibleGroups[visibleGroupsCount - 1];
			}
			return visibleGroup;
		}
		#endregion //GetLastOverflowGroup
		#endregion // Private/Internal Methods
	}

	#endregion UltraExplorerBar
}
