/*
 * Supplies accessibility and UI Automation objects for an explorer bar group and for the pieces
 * drawn for it: the header state, the navigation overflow button, the expansion button or
 * indicator, the selected-group header and the flyout pane. Two classes serve the older
 * accessibility API, computing state flags, screen bounds and arrow-key navigation from the
 * group's UI elements. The rest are provider stubs, and each one resolves a UI element, maps its
 * client rectangle to screen coordinates and reports a control type, name, automation id, parent
 * and children. The group stub is the hub: its children are the style-specific expansion stub
 * followed by the items collection stub, and those child stubs name the group stub as their
 * parent, so the first-child, last-child and sibling methods must agree on that order. Every stub
 * reads its group from the context passed to its base constructor and uses the explorer bar as its
 * marshalling control and as the source of its fragment root.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Notifications;
namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Represents a single <see cref="UltraExplorerBarGroup"/>.
	/// </summary>
	public partial class UltraExplorerBarGroup : KeyedSubObjectBase, ISerializable, ISelectableItem, INotificationBadgeProvider
	{
		#region NavigationPaneHeaderAccessibleObject
		
		
		/// <summary>
		/// Presents the accessibility information for the collapse navigation pane button
		/// of an <see cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup"/>. 
		///  </summary>
		public partial class NavigationPaneHeaderAccessibleObject : UltraExplorerBarGroup.ExplorerBarGroupAccessibleObject
		{
			/// <summary>
			/// Returns the state of an object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					// ReadOnly is always set, and the other flags are added on top of it. Because
					// of the else-if, a disabled group gets Unavailable but never Invisible, even
					// when it is also hidden. Offscreen is added independently, so a disabled
					// group with empty bounds reports ReadOnly, Unavailable and Offscreen
					// together.
					AccessibleStates accessibleStates = AccessibleStates.ReadOnly;

					// check to see if the ultraexplorerbar or the control is enabled
					bool enabled = this.Group.EnabledResolved;

					if (!enabled)
						accessibleStates |= AccessibleStates.Unavailable;
					else if (!this.Group.VisibleResolved)
						accessibleStates |= AccessibleStates.Invisible;

					// check if the element is in the client area
					//
					Rectangle bounds = this.Bounds;

					// An empty rectangle is treated as not laid out on screen, so Offscreen is
					// added.
					if (bounds.IsEmpty)
						accessibleStates |= AccessibleStates.Offscreen;

					return accessibleStates;
				}
			}
		}

		#endregion NavigationPaneHeaderAccessibleObject

		#region NavigationOverFlowButtonAccessibleObject
		/// <summary>
		/// Provides information for Microsoft Active Accessibility to use for the accessibility of a <see cref="UltraExplorerBarGroup"/>
		/// at the top of the navigation pane.
		/// </summary>
		public class NavigationOverFlowButtonAccessibleObject : UltraExplorerBarGroup.ExplorerBarGroupAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="NavigationOverFlowButtonAccessibleObject"/> class.
			/// </summary>
			/// <param name="group">The <see cref="UltraExplorerBarGroup"/> being represented.</param>
			public NavigationOverFlowButtonAccessibleObject(UltraExplorerBarGroup group)
				: base(group)
			{
			}

			#endregion Constructor

			#region Base Class Overrides

			#region Bounds

			/// <summary>
			/// Gets the location and size of the accessible object.
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				// Returns Rectangle.Empty until the bar exists, has a window handle and has built
				// the overflow button element, because there is no screen position to report
				// before then.
				get
				{
					//	Make sure that things are correctly initialized
					//
					if (this.Group.ExplorerBar == null || !this.Group.ExplorerBar.IsHandleCreated)
						return Rectangle.Empty;

					// The clip rectangle is the visible part of the button in the bar's client
					// coordinates, and RectangleToScreen converts it to the screen coordinates
					// that accessibility clients expect.
					if (this.Group.NavigationOverflowButtonUIElement == null)
						return Rectangle.Empty;

					//	Determine the bounds relative to the client area (we're in the same control)
					//
					Rectangle boundsInClientCoords = this.Group.NavigationOverflowButtonUIElement.ClipRect;

					//	Convert to screen coords
					//
					return this.Group.ExplorerBar.RectangleToScreen(boundsInClientCoords);
				}
			}

			#endregion Bounds

			#region GetChild

			/// <summary>
			/// Gets a child object.
			/// </summary>
			/// <param name="index">The index.</param>
			public override AccessibleObject GetChild(int index)
			{
				// The overflow button is a leaf, so there is never a child object to return.
				return null;
			}

			#region GetChildCount

			/// <summary>Returns the number of children belonging to an accessible object.</summary>
			/// <returns>The number of children belonging to an accessible object.</returns>
			public override int GetChildCount()
			{
				// Kept consistent with GetChild, which always returns null.
				return 0;
			}

			#endregion

			#endregion GetChild

	
			#region Navigate
		
			/// <summary>
			/// Navigates to the specified accessible object.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>
			/// An <see cref="AccessibleObject"/> at the designated place; otherwise, a null reference (Nothing in Visual Basic) if no object exists in that direction.
			/// </returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Without an overflow button element there is nothing to navigate from, so every
				// direction yields null.
				if (this.Group.NavigationOverflowButtonUIElement == null)
					return null;

				// Stays null when the chosen branch finds no target, so a null result means that
				// nothing lies in that direction.
				AccessibleObject accObj = null;

				switch(navdir) 
				{  
					// Up always leaves the overflow row and moves to whatever the bar reports as
					// sitting above the overflow area.
					case AccessibleNavigation.Up:

						AccessibleObject obj = this.Group.ExplorerBar.GetAccessibleObjectAboveOverflowArea();
						
						if (obj != null)
							accObj = obj;

						break; 

					// The overflow buttons are navigated spatially, so logical Next is translated
					// into a Right move on the button's UI element.
					case AccessibleNavigation.Next:
			
						accObj = this.Group.NavigationOverflowButtonUIElement.Navigate(AccessibleNavigation.Right);
						break;

					case AccessibleNavigation.Previous:

						// For any overflow button except the first, Previous is a Left move. The
						// first button has nothing to its left in the row, so it goes to the
						// object above the overflow area, the same target that Up uses.
						if (!this.IsFirstOverflowGroup())
							accObj = this.Group.NavigationOverflowButtonUIElement.Navigate(AccessibleNavigation.Left);
						else
						{
							AccessibleObject obj2 = this.Group.ExplorerBar.GetAccessibleObjectAboveOverflowArea();

							if (obj2 != null)
								accObj = obj2;
						}

						break;

					// Any other direction, including Down, Left and Right, is passed unchanged to
					// the UI element's own navigation.
					default:
						accObj = this.Group.NavigationOverflowButtonUIElement.Navigate(navdir);
						break;
				}   

				return accObj;
			}

			#region IsFirstOverflowGroup
			/// <summary>
			/// When no overflow buttons are shown, no group can be the first one, so the method
			/// returns false.
			/// </summary>
			private bool IsFirstOverflowGroup()
			{
				if (0 == this.Group.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonCount)
					return false;

                // Visible indexes 0 through count minus 1 are treated as header rows. For example,
                // with 3 headers the group at VisibleIndex 3 is reported as the first overflow
                // button.
                int groupHeaderCount = this.Group.ExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderCount;

                if (this.Group.VisibleIndex == groupHeaderCount)
                    return true;

                return false;
            }

			#endregion IsFirstOverflowGroup

        	#endregion Navigate

			#endregion Base Class Overrides
		}
		#endregion NavigationOverFlowButtonAccessibleObject


		#region GroupUiaProviderStub

		/// <summary>
		/// UIA provider for the group itself, reported as a Group control. It offers
		/// expand/collapse and scroll-item patterns, and it orders its children as the expansion
		/// element followed by the items collection.
		/// </summary>
		internal class GroupUiaProviderStub : FragmentUIAProviderStub, IScrollItemProvider, IExpandCollapseProvider
		{
			internal GroupUiaProviderStub( UltraExplorerBarGroup group ) : base( group )
			{
			}

			/// <summary>
			/// May be null when the group has no UI element, and GetBoundingRectangle checks for
			/// that.
			/// </summary>
			private GroupUIElement GroupUIElement
			{
				get
				{
					return this.Group.UIElement;
				}
			}

			public UltraExplorerBarGroup Group
			{
				get
				{
					// The context is the group that was given to the constructor. The as cast
					// yields null if the context is some other object.
					return this.Context as UltraExplorerBarGroup;
				}
			}

			private UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub GetItemsCollectionUiaProviderStub()
			{
                return this.Group.Items.GetUiaProviderStub();
			}

			/// <summary>
			/// Both Expand and Collapse go through this method, so each UIA request simply sets the
			/// group's Expanded property.
			/// </summary>
			private void SetGroupExpanded( bool expanded )
			{
                UltraExplorerBarGroup group=Group;group.Expanded=expanded;
			}

			#region All overrides

			internal string GetAutomationIDInternal()
			{
				return this.GetAutomationId();
			}

			protected override string CreateAutomationId()
			{
				// The id is built from the group's Index, appended to the GROUP_PREFIX constant.
				return GROUP_PREFIX + this.Group.Index;
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement groupUIElement = this.GroupUIElement;

				if ( groupUIElement != null )
				{
					// A missing, disposing or disposed control gives Rectangle.Empty, so screen
					// mapping is never attempted on a control that is being torn down.
					Control control = groupUIElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						Rectangle boundingRect = groupUIElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.Group;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.Group );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup group )
			{
				return group.Text;
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				// The first child depends on the bar's style. In the explorer bar style it is the
				// expansion button, and in the Visual Studio 2005 toolbox style it is the
				// expansion indicator. If that stub is null, the method returns null and does not
				// fall back to the items collection.
				if ( expBar.IsExplorerBarStyle )
				{
					GroupExpansionButtonUiaProviderStub stub = this.Group.GetGroupExpansionButtonUiaProviderStub();

					if ( stub != null )
						return stub.Provider;

					return null;
				}
				else if ( expBar.IsVisualStudio2005ToolboxStyle )
				{
					GroupExpansionIndicatorUiaProviderStub stub = this.Group.GetGroupExpansionIndicatorUiaProviderStub();

					if ( stub != null )
						return stub.Provider;

					return null;
				}

				// In any other style there is no expansion element, so the items collection
				// becomes the first child.
				UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub itemsCollectionStub = this.GetItemsCollectionUiaProviderStub();

				if ( itemsCollectionStub != null )
					return itemsCollectionStub.Provider;

				return null;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				// The items collection is always preferred as the last child. The style-specific
				// expansion element is returned only when there is no items stub, and in that case
				// the first child and the last child are the same element.
				UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub itemsCollectionStub = this.GetItemsCollectionUiaProviderStub();

				if ( itemsCollectionStub != null )
					return itemsCollectionStub.Provider;

				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if ( expBar.IsExplorerBarStyle )
				{
					GroupExpansionButtonUiaProviderStub stub = this.Group.GetGroupExpansionButtonUiaProviderStub();

					if ( stub != null )
						return stub.Provider;
				}
				else if ( expBar.IsVisualStudio2005ToolboxStyle )
				{
					GroupExpansionIndicatorUiaProviderStub stub = this.Group.GetGroupExpansionIndicatorUiaProviderStub();

					if ( stub != null )
						return stub.Provider;
				}

				return null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				// A group that is not attached to a bar has no fragment root.
				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.Group.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Group.ExplorerBar;
			}

			public override IRawElementProviderFragment GetParent()
			{
				// The parent is the stub of the collection that holds the group, which places
				// groups under their collection in the automation tree.
				return this.Group.ParentCollection.GetUiaProviderStub().Provider;
			}

			/// <summary>
			/// The toggle pattern is not offered by this provider; all other patterns,
			/// including expand/collapse and scroll item, go through the base lookup.
			/// </summary>
			public override object GetPatternProvider( AutomationPatternIds patternId )
			{
				if ( patternId == AutomationPatternIds.TogglePatternId )
					return null;

				return base.GetPatternProvider( patternId );
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				// Sibling navigation here must mirror GetFirstChild and GetLastChild. The items
				// collection is last, so moving forward from it gives null, and moving back from
				// it reaches the style's expansion element.
				UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub itemsCollectionStub = childStub as UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub;

				if ( itemsCollectionStub != null )
				{
					if ( forward )
						return null;

					// Previous here returns whatever the first child is for this element (Expanded Group only)
					//
					UltraExplorerBar expBar = this.Group.ExplorerBar;

					if ( expBar.IsExplorerBarStyle )
					{
						GroupExpansionButtonUiaProviderStub stub = this.Group.GetGroupExpansionButtonUiaProviderStub();

						if ( stub != null )
							return stub.Provider;
					}
					else if ( expBar.IsVisualStudio2005ToolboxStyle )
					{
						GroupExpansionIndicatorUiaProviderStub stub = this.Group.GetGroupExpansionIndicatorUiaProviderStub();

						if ( stub != null )
							return stub.Provider;
					}

					// In styles without an expansion element the items collection is the only
					// child, so moving back from it also gives null.
					return null;
				}

				// The expansion button comes before the items collection, so forward navigation
				// reaches the items stub and backward navigation gives null.
				if ( childStub is UltraExplorerBarGroup.GroupExpansionButtonUiaProviderStub )
				{
					// Next here returns whatever the last child is for this element (Expanded Group only)
					//
					if ( forward )
					{
						UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub stub = this.GetItemsCollectionUiaProviderStub();

						if ( stub != null )
							return stub.Provider;
					}

					return null;
				}

				// The same rule applies to the toolbox-style expansion indicator.
				if ( childStub is UltraExplorerBarGroup.GroupExpansionIndicatorUiaProviderStub )
				{
					// Next here returns whatever the last child is for this element (Expanded Group only)
					//
					if ( forward )
					{
						UltraExplorerBarItemsCollection.ItemsCollectionUiaProviderStub stub = this.GetItemsCollectionUiaProviderStub();

						if ( stub != null )
							return stub.Provider;
					}

					return null;
				}

				// A child of any other stub type has no siblings known to this group.
				return null;
			}

			#endregion // All overrides

			#region IScrollItemProvider Members

			void IScrollItemProvider.ScrollIntoView()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				// Scrolling is handed to the bar, which is asked to verify its scroll position for
				// this group's ItemScrollPosition.
				expBar.VerifyScrollPosition( this.Group.ItemScrollPosition );
			}

			#endregion // IScrollItemProvider Members

			#region IExpandCollapseProvider Members

			void IExpandCollapseProvider.Collapse()
			{
				this.SetGroupExpanded( false );
			}

			void IExpandCollapseProvider.Expand()
			{
				this.SetGroupExpanded( true );
			}

			ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
			{
				get
				{
					// Only Expanded and Collapsed are reported. LeafNode and PartiallyExpanded are
					// never returned, even for a group with no items.
					return this.Group.Expanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
				}
			}

			#endregion // IExpandCollapseProvider Members
		}

		#endregion // GroupUiaProviderStub

		#region GroupExpansionIndicatorUiaProviderStub

		/// <summary>
		/// Button provider for the group's expansion indicator, which the group stub exposes in the
		/// Visual Studio 2005 toolbox style. It is a leaf whose parent is the group stub.
		/// </summary>
		internal class GroupExpansionIndicatorUiaProviderStub : FragmentUIAProviderStub
		{
			internal GroupExpansionIndicatorUiaProviderStub( UltraExplorerBarGroup group )
				: base( group )
			{
			}

			private UltraExplorerBarGroupHeaderUIElement GroupHeaderUIElement
			{
				get
				{
					return this.Group.UltraExplorerBarGroupHeaderUIElement;
				}
			}

			private ExpansionIndicatorUIElement ExpansionIndicatorUIElement
			{
				get
				{
					UltraExplorerBarGroupHeaderUIElement groupHeaderUIElement = this.GroupHeaderUIElement;

					if ( groupHeaderUIElement == null )
						return null;

					// The search is scoped to this group's header and uses the group as context.
					// The result is null when the header has no indicator element of that type.
					return groupHeaderUIElement.GetDescendant( typeof( ExpansionIndicatorUIElement ), this.Group ) as ExpansionIndicatorUIElement;
				}
			}

			public UltraExplorerBarGroup Group
			{
				get
				{
					return this.Context as UltraExplorerBarGroup;
				}
			}

			#region All overrides

			internal string GetAutomationIDInternal()
			{
				return this.GetAutomationId();
			}

			protected override string CreateAutomationId()
			{
				// The id is the bare Index text. For example, Index 2 gives "2", with no prefix.
				return this.Group.Index.ToString();
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement uiElement = this.ExpansionIndicatorUIElement;

				if ( uiElement != null )
				{
					Control control = uiElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						Rectangle boundingRect = uiElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.Button;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.Group );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup group )
			{
				// For a group whose text is "Mail", the name is "Mail ExpansionIndicator".
				return group.Text + " ExpansionIndicator";
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				return null;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.Group.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Group.ExplorerBar;
			}

			public override IRawElementProviderFragment GetParent()
			{
				// The parent is the group's own stub, which matches GroupUiaProviderStub returning
				// this stub as one of its children.
				return this.Group.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return null;
			}

			#endregion // All overrides
		}

		#endregion // GroupExpansionIndicatorUiaProviderStub

		#region GroupExpansionButtonUiaProviderStub

		/// <summary>
		/// Button provider for the group's expansion button, which the group stub exposes in the
		/// explorer bar style. It is a leaf whose parent is the group stub.
		/// </summary>
		internal class GroupExpansionButtonUiaProviderStub : FragmentUIAProviderStub
		{
			internal GroupExpansionButtonUiaProviderStub( UltraExplorerBarGroup group )
				: base( group )
			{
			}

			private UltraExplorerBarGroupHeaderUIElement GroupHeaderUIElement
			{
				get
				{
					return this.Group.UltraExplorerBarGroupHeaderUIElement;
				}
			}

			private ExpansionButtonUIElement ExpansionButtonUIElement
			{
				get
				{
					UltraExplorerBarGroupHeaderUIElement groupHeaderUIElement = this.GroupHeaderUIElement;

					if ( groupHeaderUIElement == null )
						return null;

					// The element is found inside this group's header by type, with the group as
					// context. It is null when the header is missing or has no such button.
					return groupHeaderUIElement.GetDescendant( typeof( ExpansionButtonUIElement ), this.Group ) as ExpansionButtonUIElement;
				}
			}

			public UltraExplorerBarGroup Group
			{
				get
				{
					return this.Context as UltraExplorerBarGroup;
				}
			}

			#region All overrides

			internal string GetAutomationIDInternal()
			{
				return this.GetAutomationId();
			}

			protected override string CreateAutomationId()
			{
				// Like the indicator stub, this uses the bare Index text as the id.
				return this.Group.Index.ToString();
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement uiElement = this.ExpansionButtonUIElement;

				if ( uiElement != null )
				{
					Control control = uiElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						Rectangle boundingRect = uiElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.Button;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.Group );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup group )
			{
				// For a group whose text is "Mail", the name is "Mail ExpansionButton".
				return group.Text + " ExpansionButton";
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				return null;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.Group.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Group.ExplorerBar;
			}

			public override IRawElementProviderFragment GetParent()
			{
				return this.Group.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return null;
			}

			#endregion // All overrides
		}

		#endregion // GroupExpansionButtonUiaProviderStub

		#region GroupNavigationOverflowButtonUiaProviderStub

		/// <summary>
		/// Button provider for the group's navigation overflow button. It does not override
		/// GetParent, and its parent stub is handed to the base constructor.
		/// </summary>
		internal class GroupNavigationOverflowButtonUiaProviderStub : FragmentUIAProviderStubWithParent
		{
			internal GroupNavigationOverflowButtonUiaProviderStub( UltraExplorerBarGroup group, FragmentUIAProviderStub parentStub ) : base( group, parentStub )
			{
			}

			private NavigationOverflowButtonUIElement NavigationOverflowButtonUIElement
			{
				get
				{
                    // This reads the same overflow button element that
                    // NavigationOverFlowButtonAccessibleObject uses for its bounds and navigation.
                    return this.Group.NavigationOverflowButtonUIElement;                   
				}
			}

			public UltraExplorerBarGroup Group
			{
				get
				{
					return this.Context as UltraExplorerBarGroup;
				}
			}

			#region All overrides

			internal string GetAutomationIDInternal()
			{
				return this.GetAutomationId();
			}

			protected override string CreateAutomationId()
			{
				// For example, a group with Index 4 gets the id "NavigationOverflowButton4".
				return "NavigationOverflowButton" + this.Group.Index;
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement navButtonUIElement = this.NavigationOverflowButtonUIElement;

				if ( navButtonUIElement != null )
				{
					Control control = navButtonUIElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						// DrawingRect is used here, while the accessible object above reports
						// ClipRect for the same element.
						Rectangle boundingRect = navButtonUIElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.Button;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.Group );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup group )
			{
				return group.Text + " NavigationOverflowButton";
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				return null;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.Group.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Group.ExplorerBar;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return null;
			}

			#endregion // All overrides
		}

		#endregion // GroupNavigationOverflowButtonUiaProviderStub

		#region SelectedGroupHeaderUiaProviderStub

		/// <summary>
		/// DataItem provider for the selected-group header in the bar. Its parent is the bar's own
		/// provider rather than a group or a collection stub.
		/// </summary>
		internal class SelectedGroupHeaderUiaProviderStub : FragmentUIAProviderStub
		{
			internal SelectedGroupHeaderUiaProviderStub( UltraExplorerBarGroup group ) : base( group )
			{
			}

			private UltraExplorerBarGroupHeaderUIElement GroupHeaderUIElement
			{
				get
				{
					UltraExplorerBar expBar = this.Group.ExplorerBar;

					// There is no header to find before the bar and its root element exist.
					if ( expBar == null || expBar.UIElement == null )
						return null;

					// The header is searched by type only, across the bar's whole element tree,
					// and no group is passed as context, unlike the expansion stubs.
					UltraExplorerBarGroupHeaderUIElement headerUIElement = expBar.UIElement.GetDescendant( typeof( UltraExplorerBarGroupHeaderUIElement ) ) as UltraExplorerBarGroupHeaderUIElement;
					return headerUIElement;
				}
			}

			public UltraExplorerBarGroup Group
			{
				get
				{
					return this.Context as UltraExplorerBarGroup;
				}
			}

			#region All overrides

			internal string GetAutomationIDInternal()
			{
				return this.GetAutomationId();
			}

			protected override string CreateAutomationId()
			{
				// For example, a group with Index 1 gets the id "SelectedGroup1".
				return "SelectedGroup" + this.Group.Index;
			}

			public override Rectangle GetBoundingRectangle()
			{
				UltraExplorerBarGroupHeaderUIElement groupHeaderUIElement = this.GroupHeaderUIElement;

				if ( groupHeaderUIElement != null )
				{
					Control control = groupHeaderUIElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						Rectangle boundingRect = groupHeaderUIElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.DataItem;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.Group );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup group )
			{
				return group.Text;
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				return null;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.Group.ExplorerBar;

				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.Group.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.Group.ExplorerBar;
			}

			public override IRawElementProviderFragment GetParent()
			{
				// The parent is the bar's own provider, so this header sits directly under the bar
				// in the automation tree.
				return this.Group.ExplorerBar.UIAutomationProvider;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return null;
			}

			#endregion // All overrides
		}

		#endregion // SelectedGroupHeaderUiaProviderStub

		#region GroupFlyoutUiaProviderStub

		/// <summary>
		/// Pane provider for the flyout that shows the selected group's items. Its bounds and
		/// parent come from the bar's navigation pane expansion manager rather than from the
		/// group's own elements.
		/// </summary>
		internal class GroupFlyoutUiaProviderStub : FragmentUIAProviderStub
		{
			internal GroupFlyoutUiaProviderStub( UltraExplorerBarGroup selectedGroup ) : base( selectedGroup )
			{
			}

			public UltraExplorerBarGroup SelectedGroup
			{
				get
				{
					return this.Context as UltraExplorerBarGroup;
				}
			}

			#region All overrides

			protected override string CreateAutomationId()
			{
				// For example, a group with Index 0 gets the id "FlyoutSelectedGroup0".
				return "FlyoutSelectedGroup" + this.SelectedGroup.Index;
			}

			public override Rectangle GetBoundingRectangle()
			{
				NavigationPaneExpansionManager expansionManager = this.SelectedGroup.ExplorerBar.NavigationPaneExpansionManager;
				// The bounds come from the flyout container's element, not from a group element.
				// When that element is null, the result is Rectangle.Empty.
				UIElement uiElement = expansionManager.FlyoutContainerControlElement;

				if ( uiElement != null )
				{
					Control control = uiElement.Control;

					if ( control != null && !control.Disposing && !control.IsDisposed )
					{
						Rectangle boundingRect = uiElement.DrawingRect;
						return control.RectangleToScreen( boundingRect );
					}
				}

				return Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.Pane;
			}

			protected internal override string GetDefaultName()
			{
				return GetDefaultName( this.SelectedGroup );
			}

			internal static string GetDefaultName( UltraExplorerBarGroup selectedGroup )
			{
				// The name carries the prefix "FlyoutSelectedGroup." followed by the text, for
				// example "FlyoutSelectedGroup.Mail".
				return "FlyoutSelectedGroup." + selectedGroup.Text;
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				// The selected group's items collection is the flyout's only child, so it is both
				// the first child and the last child.
				return this.SelectedGroup.Items.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				return this.SelectedGroup.Items.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar expBar = this.SelectedGroup.ExplorerBar;

				if ( expBar == null )
					return null;

				return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement( expBar.UIElement );
			}

			protected override bool GetIsEnabled()
			{
				return this.SelectedGroup.EnabledResolved;
			}

			// Group element should be focusable
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override Control GetMarshallingControl()
			{
				return this.SelectedGroup.ExplorerBar;
			}

			public override IRawElementProviderFragment GetParent()
			{
				NavigationPaneExpansionManager expansionManager = this.SelectedGroup.ExplorerBar.NavigationPaneExpansionManager;
				// The parent is the flyout container control's own provider, not the bar's
				// provider.
				return expansionManager.FlyoutContainerControl.UIAutomationProvider;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				// The flyout has a single child, so there are no siblings to move between.
				return null;
			}

			#endregion // All overrides
		}

		#endregion // GroupFlyoutUiaProviderStub
	}
}
