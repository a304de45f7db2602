using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinTabs
{
	public partial class TabManager : Infragistics.Shared.SubObjectBase, IToolTipItem
	{
		#region SelectedTabItemChangedEventArgs

		/// <summary>
		/// Arguments for SelectedTabItemChanged notification.
		/// </summary>
		public partial class SelectedTabItemChangedEventArgs : TabItemEventArgs
		{
			/// <summary>
			/// Returns the Previously selected Tab Item.
			/// </summary>
			/// <value>
			/// The <see cref="ITabItem"/> that was previously selected.
			/// </value>
			public ITabItem PreviousSelectedTabItem
			{
				// Set by code outside this partial; the args only expose it.
				get { return this.previousSelectedTabItem; }
			}
		}

		#endregion SelectedTabItemChangedEventArgs

		#region SelectedTabItemChangingEventArgs

		/// <summary>
		/// Parameters for the SelectedTabItemChanging event.
		/// </summary>
		public class SelectedTabItemChangingEventArgs : CancelableTabItemEventArgs
		{
			/// <summary>
			/// Creates a new instance of <see cref="SelectedTabItemChangingEventArgs"/>
			/// </summary>
			/// <param name="tab">The <see cref="ITabItem"/> being selected.</param>
			public SelectedTabItemChangingEventArgs( ITabItem tab )
				: base( tab )
			{
			}
		}

		#endregion SelectedTabItemChangingEventArgs

		#region TabItemMovedEventArgs

		/// <summary>
		/// Arguments for the TabItemMoved event.
		/// </summary>
		public class TabItemMovedEventArgs : TabItemEventArgs
		{
			/// <summary>
			/// Immutable once constructed; the event reports where the tab ended up.
			/// </summary>
			private ITabItem relativeTab;
			private RelativePosition relativePosition;

			/// <summary>
			/// Creates a new instance of the TabItemMovedEventArgs.
			/// </summary>
			/// <param name="tab">The tab being moved</param>
			/// <param name="relativeTab">The tab being moved relative to</param>
			/// <param name="relativePosition">The relative position of the two tabs after the move</param>
			public TabItemMovedEventArgs( ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition )
				: base( tab )
			{
				this.relativeTab = relativeTab;
				this.relativePosition = relativePosition;
			}

			/// <summary>
			/// Returns the tab that was being moved to.
			/// </summary>
			/// <value>
			/// The <see cref="ITabItem"/> the tab was moved relative to.
			/// </value>
			public ITabItem RelativeTab
			{
				get { return this.relativeTab; }
			}

			/// <summary>
			/// Returns the relative position that the tab was moved to.
			/// </summary>
			/// <value>
			/// The <see cref="RelativePosition"/>.
			/// </value>
			public RelativePosition RelativePosition
			{
				get { return this.relativePosition; }
			}
		}

		#endregion TabItemMovedEventArgs

		#region TabItemMovingEventArgs

		/// <summary>
		/// Arguments for the TabItemMoving event.
		/// </summary>
		public class TabItemMovingEventArgs : CancelableTabItemEventArgs
		{
			/// <summary>
			/// Carries the proposed target; a handler may cancel before the move happens.
			/// </summary>
			private ITabItem relativeTab;
			private RelativePosition relativePosition;

			/// <summary>
			/// Creates a new instance of the TabItemMovingEventArgs.
			/// </summary>
			/// <param name="tab">The tab being moved.</param>
			/// <param name="relativeTab">The tab being moved relative to.</param>
			/// <param name="relativePosition">The new relative position of the two tabs.</param>
			public TabItemMovingEventArgs( ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition )
				: base( tab )
			{
				this.relativeTab = relativeTab;
				this.relativePosition = relativePosition;
			}

			/// <summary>
			/// Returns the tab that is being moved relative to.
			/// </summary>
			/// <value>
			/// The <see cref="ITabItem"/> the tab is moved relative to.
			/// </value>
			public ITabItem RelativeTab
			{
				get { return this.relativeTab; }
			}

			/// <summary>
			/// Returns the relative position that the tab is moved to.
			/// </summary>
			/// <value>
			/// The <see cref="RelativePosition"/>.
			/// </value>
			public RelativePosition RelativePosition
			{
				get { return this.relativePosition; }
			}
		}

		#endregion TabItemMovingEventArgs

		#region TabItemAccessibleObject

		/// <summary>
		/// This class wraps the AccessibleObject for a ITabItem and makes it exposed to Accessibility functionality.
		/// </summary>
		public class TabItemAccessibleObject : AccessibleObjectWrapper
		{
			private ITabItem tabItem;
			private TabManager tabManager;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="tabItem">The <see cref="ITabItem"/> of our <see cref="TabManager"/>.</param>
			/// <param name="tabManager">The <see cref="TabManager"/> that owns us.</param>
			public TabItemAccessibleObject( ITabItem tabItem, TabManager tabManager )
			{
				// Only the tab item is checked; every member later dereferences the manager too,
				// so a null manager fails on first use rather than here.
				if ( null == tabItem )
					throw new ArgumentNullException( "tabItem" );

				this.tabItem = tabItem;
				this.tabManager = tabManager;
			}

			/// <summary>
			/// The Location and size of this accessible object.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					// A tab that is scrolled out or not yet positioned has no element, which makes
					// the bounds empty and the State getter add Offscreen.
					UIElement tabElement = this.tabManager.GetUIElement( this.tabItem );

					if ( null == tabElement )
						return Rectangle.Empty;

					System.Windows.Forms.Control control = tabElement.Control;

					if ( null == control )
						return Rectangle.Empty;

					// ClipRect is used rather than Rect so a partly hidden or overlapped tab
					// reports only its visible part in screen coordinates.
					return control.RectangleToScreen( tabElement.ClipRect );
				}
			}

			/// <summary>
			/// Describes what will happen when this item is activated.
			/// </summary>
			public override string DefaultAction
			{
				get { return Shared.SR.GetString( "DefaultAction_Switch" ); }
			}

			/// <summary>
			/// Performs activation
			/// </summary>
			public override void DoDefaultAction()
			{
				this.tabManager.SelectedTabItem = this.tabItem;
			}

			/// <summary>
			/// Returns specified child object.
			/// </summary>
			/// <param name="index">The index of the child.</param>
			/// <returns>Returns specified child object.</returns>
			public override AccessibleObject GetChild( int index )
			{
				// The child list holds at most the close button, so any index outside 0..count-1
				// returns null.
				if ( index < 0 || index >= this.GetChildCount() )
					return null;

				bool showClose = this.tabManager.ShowCloseButton( this.tabItem );

				if ( showClose )
				{
					if ( 0 == index )
					{
						UIElement element = this.tabManager.GetUIElement( this.tabItem );

						if ( null == element )
							return null;

						TabCloseButtonUIElement closeButton = (TabCloseButtonUIElement)element.GetDescendant( typeof( TabCloseButtonUIElement ) );

						if ( null == closeButton )
							return null;

						return closeButton.AccessibilityInstance;
					}

					// Shifts past the close button slot; no further children are produced, so
					// every remaining index falls through to null.
					index = index - 1;
				}

				return null;
			}

			/// <summary>
			/// Returns the count of all children.
			/// </summary>
			/// <returns>The count of child objects.</returns>
			public override int GetChildCount()
			{
				// Must agree with GetChild: 1 when a close button is shown for this tab, otherwise
				// 0.
				int count = 0;

				bool showClose = this.tabManager.ShowCloseButton( this.tabItem );

				if ( showClose )
					count = count + 1;

				return count;
			}

			/// <summary>
			/// If this object supports keyboard focus,
			/// this method returns the child AccessibleObject that currently has focus within this AccessibleObject. 
			/// If this object supports keyboard focus and this AccessibleObject or one of its child AccessibleObjects currently has the keyboard focus,
			/// returns either a AccessibleObject that represents the object itself or a AccessibleObject that represents the child object with the focus.
			/// </summary>
			/// <returns>
			/// An AccessibleObject that represents the child AccessibleObject with the keyboard focus, the AccessibleObjecte itself, or null if neither this AccessibleObject or any of its children has focus.
			/// </returns>
			public override AccessibleObject GetFocused()
			{
				// Focus is only ever reported on the tab itself, never on the close button child.
				if ( 0 == ( this.State & AccessibleStates.Focused ) )
					return null;

				return this.AccessibleObject;
			}

			/// <summary>
			/// Returns the control used for marshalling.
			/// </summary>
			protected override Control GetMarshallingControl()
			{
				return this.TabManager.TabProvider.GetMarshallingControl();
			}

			/// <summary>
			/// Returns the child AccessibleObject that is currently selected, if the AccessibleObject itself is selected.
			/// </summary>
			/// <returns>An AccessibleObject that represents the selected child AccessibleObject.</returns>
			public override AccessibleObject GetSelected()
			{
				if ( 0 == ( this.State & AccessibleStates.Selected ) )
					return null;

				return this.AccessibleObject;
			}

			/// <summary>
			/// Describes this item.
			/// </summary>
			public override string Help
			{
				get
				{
					return null;
				}
			}

			/// <summary>
			/// Returns the child AccessibleObject at the screen coordinates that are given. 
			/// </summary>
			/// <param name="x">The horizontal screen coordinate</param>
			/// <param name="y">The vertical screen coordinate</param>
			/// <returns>An AccessibleObject at the specified point.</returns>
			public override AccessibleObject HitTest( int x, int y )
			{
				return base.HitTest( x, y );
			}

			/// <summary>
			/// Gets or sets the name of the tab.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if ( null != name && name.Length > 0 )
						return name;

					return this.tabItem.Text;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to another object.
			/// </summary>
			/// <param name="navdir">The direction to navigate.</param>
			/// <returns>Returns the navigated child element.</returns>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				ITabItem navigatedTab = null;

				switch ( navdir )
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						// Directional moves depend on the row layout, so they go through the
						// manager rather than through list order.
						navigatedTab = this.TabManager.GetRelativeTab( this.tabItem, navdir );
						break;

					case AccessibleNavigation.Next:
						// Next and Previous follow visible tab order; false is passed as the
						// second argument in both.
						navigatedTab = this.TabManager.GetNextVisibleTabItem( this.TabItem, false );
						break;

					case AccessibleNavigation.Previous:
						navigatedTab = this.TabManager.GetPreviousVisibleTabItem( this.TabItem, false );
						break;

					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						// Tabs expose no navigable children here, even when a close button child
						// exists.
						navigatedTab = null;
						break;
				}

				return navigatedTab != null ? navigatedTab.AccessibilityObject : null;
			}

			/// <summary>
			/// Gets the parent owning Tab Control.
			/// </summary>
			public override AccessibleObject Parent
			{
				get { return this.tabManager.TabProvider.GetTabParentAccessibleObject(); }
			}

			/// <summary>
			/// Returns the role of this item.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.PageTab; }
			}

			/// <summary>
			/// Provides a way to set focus and selection on a control.
			/// </summary>
			/// <param name="flags">AccessibleSelection flags indicating the action to be taken.</param>
			public override void Select( AccessibleSelection flags )
			{
				if ( !this.tabItem.Enabled )
					return;

				// Each flag is tested by masking, so combined flags such as
				// TakeFocus|TakeSelection both count; either one selects the tab.
				bool takeFocus = ( (int)AccessibleSelection.TakeFocus == ( (int)AccessibleSelection.TakeFocus & (int)flags ) );
				bool takeSelection = ( (int)AccessibleSelection.TakeSelection == ( (int)AccessibleSelection.TakeSelection & (int)flags ) );

				if ( takeFocus || takeSelection )
					this.TabManager.SelectedTabItem = this.tabItem;
			}

			/// <summary>
			/// Gets the state of this item.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;

					// Disabled wins over visibility: a disabled tab is reported only as
					// Unavailable, never Selectable or Invisible.
					if ( !this.tabItem.Enabled )
					{
						states = states | AccessibleStates.Unavailable;
					}
					else if ( this.tabItem.Visible )
					{
						states = states | AccessibleStates.Selectable;
						states = states | AccessibleStates.Focusable;

						TabState itemState = this.tabManager.GetTabItemState( this.tabItem );

						if ( 0 != ( itemState & TabState.Selected ) )
						{
							states = states | AccessibleStates.Selected;

							// Focused is only reported for the selected tab, so a focused but
							// unselected state is never exposed.
							if ( 0 != ( itemState & TabState.Focused ) )
								states = states | AccessibleStates.Focused;
						}

						if ( 0 != ( itemState & TabState.Hot ) )
							states = states | AccessibleStates.HotTracked;
					}
					else
					{
						states = states | AccessibleStates.Invisible;
					}

					// Offscreen is added independently of the branches above, for example for a
					// visible tab that has been scrolled out of view.
					Rectangle bounds = this.Bounds;

					if ( bounds.IsEmpty )
						states = states | AccessibleStates.Offscreen;

					return states;
				}
			}

			/// <summary>
			/// Sets the value invoking accessible.
			/// </summary>
			public override string Value
			{
				get
				{
					return null;
				}
				set
				{
				}
			}

			/// <summary>
			/// Returns the owned <see cref="ITabItem"/>.
			/// </summary>
			public ITabItem TabItem
			{
				get { return this.tabItem; }
			}

			/// <summary>
			/// Returns the owning <see cref="TabManager"/>
			/// </summary>
			public TabManager TabManager
			{
				get { return this.tabManager; }
			}
		}

		#endregion TabItemAccessibleObject

		#region TabManagerScrollProvider

		/// <summary>
		/// Adapts the manager's horizontal scroll bar to the UI Automation scroll pattern; the same
		/// ScrollBarInfo is passed for both axes.
		/// </summary>
		public class TabManagerScrollProvider : ScrollBarInfo.ScrollPatternProviderBase
		{
			private TabManager tabManager;

			public TabManagerScrollProvider( TabManager tabManager )
				: base( tabManager.ScrollBarInfo, tabManager.ScrollBarInfo )
			{
				this.tabManager = tabManager;
			}

			/// <summary>
			/// Null in gives null out, which Scroll treats as no scrolling requested.
			/// </summary>
			private static System.Nullable<ScrollType> GetTabScrollType( System.Nullable<ScrollBarAction> scrollBarAction )
			{
				if ( null == scrollBarAction )
					return null;

				ScrollBarAction ssa = scrollBarAction.Value;

				switch ( ssa )
				{
					case ScrollBarAction.First:
						return ScrollType.First;

					case ScrollBarAction.Last:
						return ScrollType.Last;

					case ScrollBarAction.SmallIncrement:
						return ScrollType.Next;

					case ScrollBarAction.SmallDecrement:
						return ScrollType.Previous;

					case ScrollBarAction.LargeIncrement:
						return ScrollType.NextPage;

					case ScrollBarAction.LargeDecrement:
						return ScrollType.PreviousPage;
					default:
						// Unmapped actions assert in debug builds and fall back to Other in
						// release builds.
						Debug.Fail( "Unknown action for scroller - " + ssa.ToString() );
						return ScrollType.Other;
				}
			}

			protected override double GetVisibleRangeVertical()
			{
				// The vertical range is counted in rows, while the horizontal one is counted in
				// the extent units of GetRequiredExtent.
				return this.tabManager.VisibleTabRowCount;
			}

			protected override double GetVisibleRangeHorizontal()
			{
				return this.tabManager.GetRequiredExtent();
			}

			protected override void Scroll( System.Nullable<ScrollBarAction> horizontalScrollBarAction,
				System.Nullable<ScrollBarAction> verticalScrollBarAction )
			{
				// Only the horizontal action is used; the vertical action is ignored.
				System.Nullable<ScrollType> scrollType = GetTabScrollType( horizontalScrollBarAction );

				if ( null != scrollType )
					this.tabManager.ScrollTabs( scrollType.Value, 1 );
			}

			protected override void SetScrollValue( int newHorizontalPosition, int newVerticalPosition )
			{
				// Only the horizontal position is applied; the vertical position is discarded.
				this.tabManager.ScrollBarInfo.Value = newHorizontalPosition;
			}
		}

		#endregion TabManagerScrollProvider

		#region TabButtonImage

		/// <summary>
		/// Button Image Enum
		/// </summary>
		private enum TabButtonImage
		{
			/// <summary>
			/// The Xp members follow the plain scroll members in the same order, each three higher.
			/// </summary>
			ScrollItem = 0,
			ScrollPage = 1,
			ScrollMax = 2,
			ScrollItemXp = 3,
			ScrollPageXp = 4,
			ScrollMaxXp = 5,
			DropDown = 6,
			Close = 7,
			DropDownVS2005 = 8,
			DropDownNoBarVS2005 = 9,
			NewTab = 10
		}

		#endregion TabButtonImage

		#region TabRole

		/// <summary>
		/// These numeric values are fixed explicitly, so code that stores or compares them as
		/// integers depends on them staying the same.
		/// </summary>
		internal protected enum TabRole : int
		{
			/// <summary>
			/// ClientArea
			/// </summary>
			ClientArea = 0,

			/// <summary>
			/// ItemArea
			/// </summary>
			ItemArea = 1,

			/// <summary>
			/// CloseButton
			/// </summary>
			CloseButton = 2,

			/// <summary>
			/// TabListButton
			/// </summary>
			TabListButton = 3,

			/// <summary>
			/// SelectedTabItemCloseButton
			/// </summary>
			SelectedTabItemCloseButton = 4,

			/// <summary>
			/// NewTabButton
			/// </summary>
			NewTabButton = 5
		}

		#endregion TabRole
	}
}
