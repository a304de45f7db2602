#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;


#endregion // Using directives


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement that contains the menu items.
	/// </summary>
	public abstract class MenuItemAreaUIElement : UIElement
	{
		#region Private Members

		private MenuAgentBase	menuAgent;

		#endregion // Private Members

		#region Base Overrides

		#region IsUiaElement

		/// <summary>
		/// Gets a value indicating whether the element supports UI Automation.
		/// </summary>
		public override bool IsUiaElement { get { return true; } }

		#endregion // IsUiaElement

		#region UIAutomationProvider

		/// <summary>
		/// Gets the UIAutomation element or null if not supported
		/// </summary>
		public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
		{
			get 
			{
				IProvideUIAutomation agent = this.MenuAgent;
				return null != agent
					? agent.UIAutomationProvider
					: null;
			}
		}
		#endregion //UIAutomationProvider

		#endregion // Base Overrides

		#region Constructor

		internal MenuItemAreaUIElement(UIElement parent, MenuAgentBase menuAgent)
			: base(parent)
		{
			this.menuAgent = menuAgent;
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region ClipChildren

		/// <summary>
		/// Returns true if the children of this element should be clipped to element's rectangle.
		/// </summary>
		protected override bool ClipChildren
		{
			get 	
			{
				return true; 
			}
		}

		#endregion // ClipChildren

		#region IsUiaDelegatingElement

		/// <summary>
		/// Gets a value indicating whether the element delegates its UIA logic to the delegated element.
		/// </summary>
		public override bool IsUiaDelegatingElement { get { return true; } }

		#endregion // IsUiaDelegatingElement

		#endregion // Base Overrides

		#region Methods

		#region InitAppearanceInternal

		internal void InitAppearanceInternal( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearanceInternal

		#region PositionMenuItems

		internal void PositionMenuItems(MenuItemsCollection menuItems, int firstItemIndex)
		{
			Rectangle itemAreaRect = this.RectInsideBorders;
			int itemPadding = this.MenuAgent.Metrics.PaddingBetweenMenuItems;
			UIElementsCollection previousChildren = this.ChildElements;

			// We always must create a new collection
			this.childElementsCollection = null;

			int y = itemAreaRect.Top;

			if (this.MenuAgent.IncludePaddingAroundMenuItems)
				y += this.MenuAgent.Metrics.PaddingAroundMenuitem;

			#region PopupMenuScrollItemUIElement Up

			PopupMenuScrollItemUIElement scrollUp = null;
			if (firstItemIndex != 0)
			{
				// Search through existing elements and try to find a PopupMenuScrollItemUIElement again,
				// so we don't need to keep track of it from the previous time.
				scrollUp = (PopupMenuScrollItemUIElement)ExtractExistingElement(previousChildren, typeof(PopupMenuScrollItemUIElement), true);

				if (scrollUp == null)
				{
					scrollUp = new PopupMenuScrollItemUIElement(this, ScrollDirection.ScrollUp);
				}
				else
				{
					// Otherwise, simply reinitialize it.
					scrollUp.InitializeElement(ScrollDirection.ScrollUp);
				}

				// Position the element
				Rectangle rect = itemAreaRect;

				if (this.MenuAgent.IncludePaddingAroundMenuItems)
				{
					rect.X += this.MenuAgent.Metrics.PaddingAroundMenuitem;
					rect.Width -= 2 * this.MenuAgent.Metrics.PaddingAroundMenuitem;
				}

				rect.Y = y;
				// The scroll-up arrow has a fixed height of 12 pixels, and the items start below
				// it.
				rect.Height = 12;
				scrollUp.Rect = rect;
				this.ChildElements.Add(scrollUp);
				y += rect.Height;
			}

			#endregion PopupMenuScrollItemUIElement Up

			int menuItemsCount = 0;
			int lastItemIndex = y;

			bool hasRecentlyUsedItemsOnly = false;

			if (this.MenuAgent.HideNonRecentlyUsedItems)
			{
				// Every time we load a popup menu with recently used items, 
				// we check if there are any items at all that are not recently used and
				// we want to show the arrow in that case to indicate the fact that those
				// items are there. Otherwise, if all items are recently used, we don't want
				// to show the anchor arrow.
				//
				for (int i = 0; i < menuItems.Count; i++)
				{
					MenuItemBase item = menuItems[i];
					if (false == item.RecentlyUsed)
					{
						// The flag is set when a non-recently-used item exists, so the name means
						// the menu shows recently used items only. It turns on the chevron and
						// reserves room for it during layout.
						hasRecentlyUsedItemsOnly = true;
						break;
					}
				}
			}

			bool spaceExhausted = false;

			List<MenuItemBase> resizableMenuItems = new List<MenuItemBase>();
			UIElement resizableUIElement = null;
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			List<UIElement> elementsAddedInLoop = new List<UIElement>(menuItems.Count);
			for (int i = firstItemIndex; i < menuItems.Count; i++)
			{
				MenuItemBase item = menuItems[i];

				// Hide the non-recently used items only on the master menu.
				//
				if (this.MenuAgent.HideNonRecentlyUsedItems && !item.RecentlyUsed)
					continue;

				if (item.AllowResize)
					resizableMenuItems.Add(item);

				PopupMenuSeparatorItemUIElement separator = null;

				// A separator goes only before a group-leading item that is not the first one
				// placed, so the menu never starts with a separator.
				if (item.IsFirstInGroupResolved && menuItemsCount > 0)
				{
					separator = (PopupMenuSeparatorItemUIElement)ExtractExistingElement(previousChildren, typeof(PopupMenuSeparatorItemUIElement), true);
					if (separator == null)
					{
						separator = new PopupMenuSeparatorItemUIElement(this, item);
					}
					else
					{
						separator.Initialize(item);
					}

					Rectangle sRect = itemAreaRect;
					sRect.Y = y;
					sRect.Height = this.MenuAgent.Metrics.MenuitemSeparatorHeight;
					this.MenuAgent.Metrics.AdjustSeparatorRect(ref sRect);
					y += sRect.Height;

					separator.Rect = sRect;
				}

				appData = new AppearanceData();
				flags = AppearancePropFlags.FontData;
				item.ResolveAppearance(ref appData, ref flags, item.DrawAsActive);

				// Any earlier element for this item is handed to it for reuse. The item decides
				// whether to build a new element.
				UIElement previousElement = (UIElement)ExtractExistingElement(previousChildren, item.GetMenuUIElementType(), true, item);

				UIElement uiElement = item.GetMenuItemUIElement(this, previousElement);

				if (null != uiElement)
				{
					uiElement.Enabled = item.Enabled;

					// Position the element
					Rectangle rect = itemAreaRect;

					if (this.MenuAgent.IncludePaddingAroundMenuItems)
					{
						rect.X += this.MenuAgent.Metrics.PaddingAroundMenuitem;
						rect.Width -= 2 * this.MenuAgent.Metrics.PaddingAroundMenuitem;
					}

					// For the resizable menu item, its calculated width may not fit into the remaining space in the popup.
					//
					if (resizableMenuItems.Contains(item))
					{
						// A resizable item is first measured at its minimum height, then grown to
						// fill the leftover space once the whole layout is known.
						item.CalculateMinimumMenuItemRect(ref rect, y, ref appData);

						// Only the first resizable element is stretched, and its position in
						// elementsAddedInLoop decides which elements move down.
						if (resizableUIElement == null)
							resizableUIElement = uiElement;
					}
					else
					{
						item.CalculateMenuItemRect(ref rect, y, ref appData);
					}

					// While fitting items, only the chevron height is reserved. The resize step
					// and the chevron rect also add the border thickness twice.
					int reservedForChevron = hasRecentlyUsedItemsOnly ? this.MenuAgent.Metrics.MoreItemsChevronHeight : 0;

					// If the popup has enough space for the calculated item rect, or
					// the item can show itself partially, add it to the list of the children.
					//
					if (rect.Bottom + reservedForChevron <= itemAreaRect.Bottom ||
						(item.ShowPartially && y + reservedForChevron < itemAreaRect.Bottom))
					{
						uiElement.Rect = rect;

						if (separator != null)
							elementsAddedInLoop.Add(separator);

						elementsAddedInLoop.Add(uiElement);

						menuItemsCount++;
						y += rect.Height;
					}

					// Once an item's full rect overflows, the loop stops even if a partial item
					// was added above. That item is the last one laid out, and the scrolling path
					// that follows lays the list out again.
					if (rect.Bottom + reservedForChevron > itemAreaRect.Bottom)
					{
						spaceExhausted = true;
						break;
					}

					// Append menu item padding between them.
					//
					if (i + 1 < menuItems.Count)
						y += itemPadding;
				}
			}

			// We need to have at least one popup item on the menu, be it partial or resizable.
			// Otherwise, we start scrolling. Do not add the scrolling arrows to backstage menus - we don't care about the space
			bool isBackstageMenu = false;
			if (spaceExhausted)
			{
				// Backstage menus never scroll. When they overflow, they keep every item laid out
				// in the first pass.
				if (this.MenuAgent is BackStageMenuAgent ||
					(this.menuAgent.PopupTool != null && this.menuAgent.PopupTool.IsOnBackStage))
					isBackstageMenu = true;
			}

			if (spaceExhausted == false || isBackstageMenu) 
			{
				// If the space is available AND
				// there are resizable menu items, try to resize the resizable 
				// menu item as much as possible.
				//
				if (resizableMenuItems.Count > 0)
				{
					int reservedForChevron = hasRecentlyUsedItemsOnly ? this.MenuAgent.Metrics.MoreItemsChevronHeight + 2 * this.MenuAgent.Metrics.MenuItemBorderThickness : 0;
					int spaceLeft = itemAreaRect.Bottom - y - reservedForChevron;

					if (this.MenuAgent.IncludePaddingAroundMenuItems)
						spaceLeft -= this.MenuAgent.Metrics.PaddingAroundMenuitem;

					Rectangle resizableRect = resizableUIElement.Rect;
					// The resizable element takes all the leftover height. spaceLeft can be
					// negative here on a backstage menu whose space ran out, which shrinks the
					// element.
					resizableRect.Height += spaceLeft;

					resizableUIElement.Rect = resizableRect;

					// Since the item fits into the popup and can calculate its rect, we can sync up
					// the size of the item and the size of the element.
					//
					if (false == this.MenuAgent.ToolbarsManager.Customizing)
					{
						// Only the first resizable item gets the stretched size. The others keep
						// the size of their own current UIElement.
						resizableMenuItems[0].SetSizeInternal(resizableRect.Size);
						for (int i = 1; i < resizableMenuItems.Count; i++)
							resizableMenuItems[i].SetSizeInternal(resizableMenuItems[i].UIElement.Rect.Size);
					}

					// Shift the elements below the resizable element by the space it took.
					bool resizableFound = false;
					foreach (UIElement element in elementsAddedInLoop)
					{
						if (!resizableFound)
						{
							if (element == resizableUIElement)
								resizableFound = true;
						}
						else
						{
							Rectangle rect = element.Rect;
							// Every element after the resizable one moves down by the same
							// spaceLeft, so the gaps between items stay as they were before the
							// resize.
							rect.Offset(0, spaceLeft);
							element.Rect = rect;
						}
					}
				}

				foreach (UIElement element in elementsAddedInLoop)
				{
					this.ChildElements.Add(element);
				}
			}
			else
			{
				// If the popup has no space for at least one resizable menu item.
				// We need to remove the extra separator element added above.
				y = lastItemIndex;

				for (int i = 0; i < elementsAddedInLoop.Count; i++)
				{
					UIElement element = elementsAddedInLoop[i];

					int spaceNeeded = 0;
					UIElement separatorIfNeeded = null;

					if (element is PopupMenuSeparatorItemUIElement)
					{
						spaceNeeded = element.Rect.Height;
						separatorIfNeeded = element;

						// A separator is always paired with the item after it, so the loop skips
						// ahead and tests both as one unit. A separator that fits is never shown
						// without its item.
						i++;
						element = elementsAddedInLoop[i];
					}

					int chevronSpace = hasRecentlyUsedItemsOnly ? this.MenuAgent.Metrics.MoreItemsChevronHeight : 0;
					chevronSpace += 12; // additional padding

					PopupMenuItemUIElement menuItemElement = element as PopupMenuItemUIElement;

					// Make the calculations only for the items that won't fit into the popup.
					//
					bool allowPartial = menuItemElement != null && menuItemElement.MenuItem.ShowPartially;
					// An element is dropped only when its full height plus the reserved space
					// overflows and it either cannot show partially or not even its top fits. For
					// example, with y = 100, chevronSpace = 12 and a bottom of 120, a
					// ShowPartially item of height 30 is still added, because 100 + 12 < 120.
					if (y + element.Rect.Height + chevronSpace + spaceNeeded > itemAreaRect.Bottom &&
						(!allowPartial || y + chevronSpace + spaceNeeded >= itemAreaRect.Bottom))
					{
						break;
					}

					if (separatorIfNeeded != null)
						this.ChildElements.Add(separatorIfNeeded);

					// If the item can show itself partially, resize it to allow
					// the partial display.
					//
					if (menuItemElement != null && menuItemElement.MenuItem.ResizeWhenPartial)
					{
						Rectangle itemRect = element.Rect;
						if (itemRect.Bottom + chevronSpace > itemAreaRect.Bottom)
						{
							// Shrinks the item so its bottom lands on itemAreaRect.Bottom -
							// chevronSpace. For example, a bottom of 130 with a limit of 108 takes
							// 22 off the height.
							itemRect.Height -= (itemRect.Bottom - (itemAreaRect.Bottom - chevronSpace));
							element.Rect = itemRect;
						}
					}

					this.ChildElements.Add(element);

					y += element.Rect.Height + spaceNeeded;
				}
			}

			#region PopupMenuScrollItemUIElement Down

			if (spaceExhausted && false == isBackstageMenu)
			{
				PopupMenuScrollItemUIElement scrollDown =
					(PopupMenuScrollItemUIElement)ExtractExistingElement(previousChildren, typeof(PopupMenuScrollItemUIElement), true);
				if (null == scrollDown)
				{
					scrollDown = new PopupMenuScrollItemUIElement(this, ScrollDirection.ScrollDown);
				}
				else
				{
					// Otherwise, simply reinitialize it.
					scrollDown.InitializeElement(ScrollDirection.ScrollDown);
				}

				// Position the element
				Rectangle rect = itemAreaRect;

				if (this.MenuAgent.IncludePaddingAroundMenuItems)
				{
					rect.X += this.MenuAgent.Metrics.PaddingAroundMenuitem;
					rect.Width -= 2 * this.MenuAgent.Metrics.PaddingAroundMenuitem;
				}

				int scrollDownTop = itemAreaRect.Bottom;

				if (hasRecentlyUsedItemsOnly)
					scrollDownTop -= this.MenuAgent.Metrics.MoreItemsChevronHeight + 2 * this.MenuAgent.Metrics.MenuItemBorderThickness;

				// The scroll-down arrow is at least 12 pixels tall. It starts at y if the items
				// end higher than that, so it also fills any gap down to the chevron area.
				rect.Y = Math.Min(y, scrollDownTop - 12);
				rect.Height = scrollDownTop - rect.Y;
				scrollDown.Rect = rect;
				this.ChildElements.Add(scrollDown);

				y += rect.Height;
			}
			else
			{
				// When no scroll-down arrow is shown, any scroll already running downward is
				// stopped, so it cannot go on past the end of the list.
				if (this.MenuAgent.GetScrollDirection(this) == ScrollDirection.ScrollDown)
					this.MenuAgent.StopScroll(this);
			}

			#endregion PopupMenuScrollItemUIElement Down

			#region PopupMenuChevronItemUIElement 

			if (hasRecentlyUsedItemsOnly)
			{
				PopupMenuChevronItemUIElement chevron = (PopupMenuChevronItemUIElement)
					ExtractExistingElement(previousChildren, typeof(PopupMenuChevronItemUIElement), true);

				if (null == chevron)
				{
					chevron = new PopupMenuChevronItemUIElement(this);
				}

				// Position the element
				Rectangle rect = itemAreaRect;

				if (this.MenuAgent.IncludePaddingAroundMenuItems)
				{
					rect.X += this.MenuAgent.Metrics.PaddingAroundMenuitem;
					rect.Width -= 2 * this.MenuAgent.Metrics.PaddingAroundMenuitem;
				}

				// The chevron is pinned to the bottom of the area, in the space the layout
				// reserved for it.
				rect.Y = itemAreaRect.Bottom - this.MenuAgent.Metrics.MoreItemsChevronHeight - 2 * this.MenuAgent.Metrics.MenuItemBorderThickness;
				rect.Height = this.MenuAgent.Metrics.MoreItemsChevronHeight + 2 * this.MenuAgent.Metrics.MenuItemBorderThickness;
				chevron.Rect = rect;
				this.ChildElements.Add(chevron);
			}

			#endregion PopupMenuChevronItemUIElement 
		}

		#endregion // PositionMenuItems

		#endregion // Methods

		#region Properties

		internal MenuAgentBase MenuAgent { get { return this.menuAgent; } }

		#endregion // Properties
	}
}
