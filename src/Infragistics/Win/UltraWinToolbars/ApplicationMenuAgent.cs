/*
 * Runs the two-column application menu drop-down, which holds a left list of menu items, a right
 * list and a footer toolbar under both. Left-side state (items, first visible index, scroll
 * direction, scroll timer) stays in the base agent, while this class keeps a parallel set of
 * right-side fields. Each override that takes a context calls IsOnLeftSide to pick the side it
 * works on. CalculateRequiredDropDownSize and OnPopupWidthChanged turn the two areas into a popup
 * size and per-side width limits. ProcessNavigationKey dispatches keys to footer, left or right
 * handlers, which pass focus between areas when one runs out of items. The right-side collection
 * and timer are created on first use and released in OnDispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Control agent for managing application menus within the <see cref="ApplicationMenu"/>
	/// </summary>
	internal class ApplicationMenuAgent : ApplicationMenuAgentBase
	{
		#region Member Variables

		/// <summary>
		/// Cached cast of FileMenu, filled lazily by the ApplicationMenu property and cleared in
		/// OnDispose.
		/// </summary>
		private ApplicationMenu applicationMenu;
		/// <summary>
		/// Index of the first visible right-side item while scrolled. It is reset to 0 by
		/// BeforeDropDown and ReInitialize; the left-side index is kept by the base agent.
		/// </summary>
		private int firstItemIndexRight;
		/// <summary>
		/// Right-side items, created on first access through MenuItemsRight and disposed in
		/// OnDispose.
		/// </summary>
		private MenuItemsCollection menuItemsRight;
		/// <summary>
		/// Right-side scroll direction, written by StartScrollHelper through a ref argument and
		/// reset to ScrollNone by StopScroll.
		/// </summary>
		private ScrollDirection scrollDirectionRight;
		/// <summary>
		/// Drives right-side auto-scroll. IsOnLeftSide compares a timer context against this field,
		/// so any other timer counts as the left side.
		/// </summary>
		private System.Windows.Forms.Timer scrollTimerRight;
		/// <summary>
		/// Per-side widths computed by OnPopupWidthChanged and returned by GetWidthConstraint; both
		/// stay 0 until that method runs.
		/// </summary>
		private int widthConstraintLeft;
		private int widthConstraintRight;

		/// <summary>
		/// Automation stubs for the two areas, created on first read of LeftUIAutomationProvider
		/// and RightUIAutomationProvider.
		/// </summary>
		private FragmentUIAProviderStub leftUiaProviderStub;
		private FragmentUIAProviderStub rightUiaProviderStub; 
		
		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Only hands the menu to the base; every right-side member is created lazily later.
		/// </summary>
		internal ApplicationMenuAgent(ApplicationMenu fileMenu)
			: base(fileMenu) { }

		#endregion //Constructor

		#region Base Class Overrides

		#region BeforeDropDown

		/// <summary>
		/// Resets the right-side scroll offset so each opening shows the right list from its first
		/// item; the cancel flag is then left to the base.
		/// </summary>
		protected internal override void BeforeDropDown(ref bool cancel)
		{
			// Reset first item index (since we keep track internally at the agent level)
			this.firstItemIndexRight = 0;
			base.BeforeDropDown(ref cancel);
		}

		#endregion //BeforeDropDown

		#region CalculateRequiredDropDownSize

		/// <summary>
		/// Places the two areas side by side: widths add, and height is the taller of the two. Then
		/// 4 px padding each way, both sidebars, the header, the borders and the footer height are
		/// added. Example: left 200x300, right 150x250, no sidebars, header 20, 1 px borders: width
		/// 200+150+4+2=356, height 300+4+20+2=326 plus the footer.
		/// </summary>
		internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
		{
			Size leftAreaResult = this.ApplicationMenu.ToolAreaLeft.CalculateRequiredSize();
			Size rightAreaResult = this.ApplicationMenu.ToolAreaRight.CalculateRequiredSize();

			// Add the two results together
			preferredSize = new Size(leftAreaResult.Width + rightAreaResult.Width,
				Math.Max(leftAreaResult.Height, rightAreaResult.Height));

			// Add padding and side areas
			preferredSize.Width += 4;
			preferredSize.Height += 4;
			preferredSize.Width += (this.ApplicationMenu.SidebarWidthLeft + this.ApplicationMenu.SidebarWidthRight);
			preferredSize.Height += this.ApplicationMenu.HeaderHeight;

			// Add borders
			UIElementBorderWidths borderWidths = ToolbarsManager.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides);
			preferredSize.Width += (borderWidths.Left + borderWidths.Right);
			preferredSize.Height += (borderWidths.Top + borderWidths.Bottom);
		
			// Force layout to ensure the footer dock area is measured and sized properly
			UltraToolbarsDockArea footer = this.ApplicationMenu.FooterDockArea;

			// Only the width of these bounds is used here, which is the size so far minus 4; the
			// footer must be sized at that width before its toolbar height is read below.
			Rectangle bounds = this.GetFooterDockAreaBounds(preferredSize);
			footer.Width = bounds.Width;

			// Footer height is added last, after the footer width has been set.
			preferredSize.Height += this.ApplicationMenu.FooterToolbar.Height;
		
			// Currently our size constraints aren't useful.
			minSize = maxSize = preferredMinSize = preferredSize;
		}

		#endregion //CalculateRequiredDropDownSize

		#region CancelPendingSubmenuDropDowns

		/// <summary>
		/// Pending submenu drop-downs are cancelled in both lists, because either side can have one
		/// queued.
		/// </summary>
		internal override void CancelPendingSubmenuDropDowns()
		{
			MenuAgentBase.CancelPendingDropDowns(this.MenuItemsLeft);
			MenuAgentBase.CancelPendingDropDowns(this.MenuItemsRight);
		}

		#endregion //CancelPendingSubmenuDropDowns

		#region CloseOpenSubmenuTools

		/// <summary>
		/// Closes submenus in the right list, skipping the excluded item, then leaves the rest to
		/// the base. A null excludeMenuItem closes every right-side item.
		/// </summary>
		internal override void CloseOpenSubmenuTools(MenuItemBase excludeMenuItem, bool delay)
		{
			foreach (MenuItemBase menuItem in this.MenuItemsRight)
			{
				if (excludeMenuItem == null || !menuItem.Equals(excludeMenuItem))
					menuItem.CloseDropDown(delay);
			}

			base.CloseOpenSubmenuTools(excludeMenuItem, delay);
		}

		#endregion //CloseOpenSubmenuTools

        #region ContainsTool

        /// <summary>
        /// Matches by owner type only: a tool owned by either menu area or by the footer toolbar
        /// counts as contained, and null never does.
        /// </summary>
        internal override bool ContainsTool(ToolBase tool)
        {
            if (tool == null)
                return false;

            object owner = tool.Owner;
            return owner is ApplicationMenuArea || owner is ApplicationMenuFooterToolbar;
        }

        #endregion ContainsTool

		#region DoScroll

		/// <summary>
		/// A right-side context goes to the shared helper with the right list, the right timer and
		/// a ref to the right index, so the helper moves that index itself.
		/// </summary>
		internal override void DoScroll(bool scrollDown, bool selectableItemsOnly, object context)
		{
			if (this.IsOnLeftSide(context))
			{
				base.DoScroll(scrollDown, selectableItemsOnly, context);
				return;
			}

			MenuAgentBase.DoScrollHelper(scrollDown, selectableItemsOnly, this.MenuItemsRight, this.ScrollTimerRight, this.HideNonRecentlyUsedItems, ref this.firstItemIndexRight);
		}

		#endregion //DoScroll

		#region DropDownBorderStyle

		/// <summary>
		/// The three Office 2007 to 2013 styles always get a solid drop-down border; every other
		/// style uses the base border.
		/// </summary>
		internal override UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				ToolbarStyle toolbarStyleResolved = this.ToolbarsManager.StyleResolved;

				switch (toolbarStyleResolved)
				{
					case ToolbarStyle.Office2007:
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:					
						return UIElementBorderStyle.Solid;
				}

				return base.DropDownBorderStyle;
			}
		}

		#endregion //DropDownBorderStyle

		#region ExclusionRect

		/// <summary>
		/// The getter moves the top down 4 px and shrinks the height by 4, and the setter does the
		/// reverse, so a value set and then read back comes out unchanged. Example: set
		/// (0,10,w,30), stored (0,6,w,34), read (0,10,w,30).
		/// </summary>
		protected internal override Rectangle ExclusionRect
		{
			get
			{
				Rectangle rect = base.ExclusionRect;
				rect.Y += 4;
				rect.Height -= 4;
				return rect;
			}
			set
			{
				value.Y -= 4;
				value.Height += 4;
				base.ExclusionRect = value;
			}
		}

		#endregion //ExclusionRect

		#region GetFirstItemIndex

		/// <summary>
		/// Left-side offset comes from the base; the right-side offset is the field kept here.
		/// </summary>
		protected internal override int GetFirstItemIndex(object context)
		{
			if (this.IsOnLeftSide(context))
				return base.GetFirstItemIndex(context);
			else
				return this.firstItemIndexRight;
		}

		#endregion //GetFirstItemIndex

		#region GetImageBaseSize

		/// <summary>
		/// Each area has its own large-image setting, which chooses between the ribbon manager's
		/// large and small resolved image sizes.
		/// </summary>
		protected internal override Size GetImageBaseSize(object context)
		{
			bool useLargeimages;
			if (this.IsOnLeftSide(context))
				useLargeimages = this.ApplicationMenu.ToolAreaLeft.SettingsResolved.UseLargeImagesResolved;
			else
				useLargeimages = this.ApplicationMenu.ToolAreaRight.SettingsResolved.UseLargeImagesResolved;

			if (!useLargeimages)
				return this.ApplicationMenu.Ribbon.ToolbarsManager.ImageSizeSmallResolved;
			else
				return this.ApplicationMenu.Ribbon.ToolbarsManager.ImageSizeLargeResolved;
		}

		#endregion //GetImageBaseSize

		#region GetMenuItems

		/// <summary>
		/// Any context that IsOnLeftSide does not place on the left, including footer tools, gets
		/// the right list.
		/// </summary>
		internal override MenuItemsCollection GetMenuItems(object context)
		{
			if (this.IsOnLeftSide(context))
                return this.MenuItemsLeft;

            return this.MenuItemsRight;
		}

		#endregion //GetMenuItems

		#region GetPopupControl

		/// <summary>
		/// The drop-down is sized before the footer dock area is added to it. The footer tools are
		/// then fitted to the footer width, which the sizing pass has just set.
		/// </summary>
		protected internal override PopupControlBase GetPopupControl()
		{
			ApplicationMenuControl popupControl = ApplicationMenuControl.Create(this);

			// Things go bad if the footer dock area gets added before the popup control is
			// added to the new window. Instead of new'ing the control, call our Create method
			// which new's the control the first time, but just returns the cached instance after.
			//
			popupControl.Size = this.CalculateRequiredDropDownSize();
			popupControl.Controls.Add(this.ApplicationMenu.FooterDockArea);
			this.ApplicationMenu.FooterToolbar.AdjustToolWidths(this.ApplicationMenu.FooterDockArea.Width);
			return popupControl;
		}

		#endregion //GetPopupControl

		#region GetScrollDirection

		/// <summary>
		/// Left reads the base direction; right reads scrollDirectionRight.
		/// </summary>
		internal override ScrollDirection GetScrollDirection(object context)
		{
			if (this.IsOnLeftSide(context))
				return base.GetScrollDirection(context);
			
			return this.scrollDirectionRight;
		}

		#endregion //GetScrollDirection		

		#region GetUIRole

		/// <summary>
		/// Each area has its own UIRole, which is also what ResolveMenuAppearance uses for style
		/// lookups.
		/// </summary>
		internal override UIRole GetUIRole(object context)
		{
			if (this.IsOnLeftSide(context))
				return this.ApplicationMenu.ToolAreaLeft.UIRole;
			else
				return this.ApplicationMenu.ToolAreaRight.UIRole;
		}
		#endregion //GetUIRole

		#region GetVisibleMenuItemCount

		/// <summary>
		/// Right side: when HideNonRecentlyUsedItems is on, only recently used items count;
		/// otherwise all do. Example: 5 items, 2 recently used, hiding on, result 2.
		/// </summary>
		internal override int GetVisibleMenuItemCount(object context)
		{
			if (this.IsOnLeftSide(context))
				return base.GetVisibleMenuItemCount(context);

			int count = 0;

			foreach (MenuItemBase menuItem in this.MenuItemsRight)
				if (!this.HideNonRecentlyUsedItems || menuItem.RecentlyUsed)
					count++;

			return count;
		}

		#endregion //GetVisibleMenuItemCount

		#region GetWidthConstraint

		/// <summary>
		/// Returns the limits from the last OnPopupWidthChanged, or 0 before the first call.
		/// </summary>
		internal override int GetWidthConstraint(object context)
		{
			if (this.IsOnLeftSide(context))
				return this.widthConstraintLeft;
			else
				return this.widthConstraintRight;
		}

		#endregion //GetWidthConstraint

		#region HasMenuItems

		/// <summary>
		/// Delegates to the side-specific properties; HasMenuItemsLeft calls the base directly, so
		/// this does not recurse.
		/// </summary>
		internal override bool HasMenuItems(object context)
		{
			if (this.IsOnLeftSide(context))
				return this.HasMenuItemsLeft;
			else
				return this.HasMenuItemsRight;
		}

		#endregion //HasMenuItems

		#region OkToDropDown

		/// <summary>
		/// Drops down if either list has items. With both lists empty it drops down only when the
		/// footer toolbar has tools. Reading MenuItemsRight here creates the right collection if it
		/// is missing.
		/// </summary>
		protected internal override bool OkToDropDown
		{
			get
			{
				if (this.MenuItemsLeft.Count <= 0 && this.MenuItemsRight.Count <= 0)
					return this.ApplicationMenu.FooterToolbar.Tools.Count > 0;
				return true;
			}
		}

		#endregion //OkToDropDown

		#region OnDispose

		/// <summary>
		/// Base cleanup runs first. The timer is stopped and its Tick handler removed before
		/// disposal, so no late tick reaches ScrollTimerRightExpired. The collection's
		/// property-change handler is removed before that collection is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			if (this.scrollTimerRight != null)
			{
				this.scrollTimerRight.Enabled = false;
				this.scrollTimerRight.Tick -= this.ScrollTimerRightExpired;
				this.scrollTimerRight.Dispose();
				this.scrollTimerRight = null;
			}

			if (this.menuItemsRight != null)
			{
				this.menuItemsRight.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.menuItemsRight.Dispose();
				this.menuItemsRight = null;
			}

			this.applicationMenu = null;
		}

		#endregion //OnDispose

		#region OnPopupClosed

		/// <summary>
		/// Repaints the menu button, then forces the docking container to update at once. It fires
		/// AfterApplicationMenuCloseUp only while a manager is attached, and then lets the base
		/// finish the close.
		/// </summary>
		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			this.InvalidateApplicationMenuButton();

			if (this.ToolbarsManager != null && this.ToolbarsManager.DockWithinContainer != null)
				this.ToolbarsManager.DockWithinContainer.Update();

			if (this.ToolbarsManager != null)
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenuCloseUp, EventArgs.Empty);

			base.OnPopupClosed(sender, e);
		}

		#endregion //OnPopupClosed

		#region OnPopupWidthChanged

		/// <summary>
		/// Content width is the new width minus 4 px padding, both sidebars and the left and right
		/// borders. That width is split between the areas by their resolved min and max widths.
		/// </summary>
		internal override void OnPopupWidthChanged(int newWidth)
		{
			int sidebarPadding = 0;

			sidebarPadding += 4;

			sidebarPadding += (this.ApplicationMenu.SidebarWidthLeft + this.ApplicationMenu.SidebarWidthRight);

			// Take borders into account (we just resized the right side)
			UIElementBorderWidths borderWidths = ToolbarsManager.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides);
			sidebarPadding += (borderWidths.Left + borderWidths.Right);

			int conentAreaWidth = newWidth - sidebarPadding;
			int minLeftWidth = this.ApplicationMenu.ToolAreaLeft.MinWidthResolved;
			int maxLeftWidth = this.ApplicationMenu.ToolAreaLeft.MaxWidthResolved;
			int minRightWidth = this.ApplicationMenu.ToolAreaRight.MinWidthResolved;
			int maxRightWidth = this.ApplicationMenu.ToolAreaRight.MaxWidthResolved;

			// Pre-calculate bounds for left and right areas
			int newLeftAreaWidthConstraint, newRightAreaWidthConstraint;
			// Example with content width 500, left min 100 and max 300, right min 150 and max 400:
			// since 250 < 500, left = min(300, 350) = 300 and right = min(400, 200) = 200. With
			// content width 200 the mins do not fit, so left = 100 and right = min(400, 100) =
			// 100, below the right-side minimum.
			if (minLeftWidth + minRightWidth >= conentAreaWidth)
			{
				// Use min constraints for left area
				newLeftAreaWidthConstraint = Math.Min(minLeftWidth, conentAreaWidth);
			}
			else
			{
				// Max out the left side first, then use the rest for the right side
				newLeftAreaWidthConstraint = Math.Min(maxLeftWidth, conentAreaWidth - minRightWidth);
			}

			// Give the right side what is left, up to its maximum
			newRightAreaWidthConstraint = Math.Min(maxRightWidth, conentAreaWidth - newLeftAreaWidthConstraint);

			this.widthConstraintLeft = newLeftAreaWidthConstraint;
			this.widthConstraintRight = newRightAreaWidthConstraint;
		}

		#endregion //OnPopupWidthChanged

		#region OnMenuItemActivated

		/// <summary>
		/// After the base activates the item, mouse capture moves to the area holding it. Capture
		/// is assigned only when it changes.
		/// </summary>
		protected internal override void OnMenuItemActivated(MenuItemBase item)
		{
			base.OnMenuItemActivated(item);

			ApplicationMenuArea menuArea = this.IsOnLeftSide(item) ? this.ApplicationMenu.ToolAreaLeft : this.ApplicationMenu.ToolAreaRight;
			if (this.ToolbarsManager.ToolOwnerWithCapture != menuArea)
				this.ToolbarsManager.ToolOwnerWithCapture = menuArea;
		}

		#endregion //OnMenuItemActivated

		#region ProcessMnemonic

		/// <summary>
		/// Matching tools from the left area, the right area and the footer are pooled, so one
		/// mnemonic is resolved across the whole menu instead of per area.
		/// </summary>
		protected internal override bool ProcessMnemonic(char charCode)
		{
			List<IProcessMnemonic> mnemonicCandidates = new List<IProcessMnemonic>();

			// First, gather up the ApplicationMenu tools;
			// any that have mnemonics matching charCode should be added to the buttonCandidates list
			this.ApplicationMenu.ToolAreaLeft.GetToolsThatMatchMnemonic(charCode, mnemonicCandidates);
			this.ApplicationMenu.ToolAreaRight.GetToolsThatMatchMnemonic(charCode, mnemonicCandidates);
			this.ApplicationMenu.FooterToolbar.GetToolsThatMatchMnemonic(charCode, mnemonicCandidates);

			return this.ToolbarsManager.ProcessMnemonicForTools(mnemonicCandidates, mnemonicCandidates.Count);
		}

		#endregion //ProcessMnemonic

		#region ProcessNavigationKey

		/// <summary>
		/// With no active menu item, navigation starts from DefaultContext, which IsOnLeftSide
		/// treats as the left side.
		/// </summary>
		protected internal override bool ProcessNavigationKey(Keys keyCode)
		{
			object context;

			// Determine the context to use for navigation in case there is no active menuitems, we need to go from the active tool
			if (this.ActiveMenuItem == null)
				context = this.DefaultContext;
			else
				context = this.ActiveMenuItem;

			// A focused footer tool overrides the side test, so footer navigation never reaches
			// the left or right handlers.
			bool activeToolIsFooterTool =
				this.ToolbarsManager.ActiveTool != null &&
				this.ToolbarsManager.ActiveTool.OwningToolbarInternal == this.ApplicationMenu.FooterToolbar;

			bool isOnLeftSide =
				!activeToolIsFooterTool &&
				this.IsOnLeftSide(context);
			
			// PageUp and PageDown are swallowed. Home and End reach the base only on the left and
			// are swallowed elsewhere. Ctrl+Tab is left unhandled. Tab becomes Down and Shift+Tab
			// becomes Up, then falls through to the area handlers below.
			switch(keyCode)
			{
				case Keys.PageUp:
				case Keys.PageDown:
					return true;

				case Keys.End:
				case Keys.Home:
					if (isOnLeftSide)
						return base.ProcessNavigationKey(keyCode);

					return true;

				case Keys.Tab:
					Keys modifierKeys = Control.ModifierKeys;

					if ((modifierKeys & Keys.Control) != 0)
						return false;

					if ((modifierKeys & Keys.Shift) != 0)
						keyCode = Keys.Up;
					else
						keyCode = Keys.Down;

					break;
			}

			// The footer is checked first because a footer tool can be active while a menu item on
			// either side is still the ActiveMenuItem.
			if (activeToolIsFooterTool)
				return this.ProcessNavigationKeyOnFooterToolbar(keyCode);

			if (isOnLeftSide)
				return this.ProcessNavigationOnLeftArea(keyCode);

			return this.ProcessNavigationOnRightArea(keyCode);
		}

		#endregion //ProcessNavigationKey

		#region ReInitialize

		/// <summary>
		/// Right-side state is cleared here (items removed, timer stopped, offset zeroed) before
		/// the base resets its own.
		/// </summary>
		protected internal override void ReInitialize()
		{
			if (this.menuItemsRight != null)
					this.menuItemsRight.Clear();

			if (this.scrollTimerRight != null)
				this.scrollTimerRight.Enabled = false;

			this.firstItemIndexRight = 0;

			base.ReInitialize();
		}

		#endregion //ReInitialize

		#region ResolveIconAreaAppearance

		/// <summary>
		/// The base is not called: when back color is requested, it is forced to transparent and
		/// the flag is cleared, so nothing later can change it.
		/// </summary>
		protected internal override void ResolveIconAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded)
		{
			// For some reason, If you set the background color of the Icon Area, things don't look right in Office2007 theme
			// So we force it to transparent for this one case
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		#endregion //ResolveIconAreaAppearance

		#region ResolveMenuAppearance

		/// <summary>
		/// Works on the area that holds the context and uses that area's role. Style resolution
		/// runs before or after control-level data, as the resolution order says. Control-level
		/// data merges area settings, then menu settings, then the manager appearance.
		/// </summary>
		protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps, object context)
		{
			ApplicationMenuArea toolArea = this.IsOnLeftSide(context) ? this.ApplicationMenu.ToolAreaLeft : this.ApplicationMenu.ToolAreaRight;
			
			ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			UIRole uiRole = toolArea.UIRole;

			// Resolve the appearance at the style control level. Control level style resolution is
			// at the lower priority than the tool level appearance properties.
			// 
			if ( resolutionOrder.UseStyleBefore && null != uiRole )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if ( resolutionOrder.UseControlInfo )
			{
				if (toolArea.Settings.HasAppearance)
					toolArea.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

				if (this.ToolbarsManager.MenuSettings.HasAppearance)
					this.ToolbarsManager.MenuSettings.Appearance.MergeData(ref appearance, ref requestedProps);

				if (this.ToolbarsManager.HasAppearance)
					this.ToolbarsManager.Appearance.MergeData(ref appearance, ref requestedProps);
			}

			if ( resolutionOrder.UseStyleAfter && null != uiRole )
				uiRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Now, resolve the only the properties that are set by the control
			// and its ancestors.
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = SystemColors.MenuText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				// Border default: OfficeXP uses the XP dropped-menu border color, other styles use
				// the MS color table when one exists, and otherwise the manager's default fore
				// color.
				if (this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
					appearance.BorderColor = XPItemColor.MenuDroppedBorder;
				else if (this.ToolbarsManager.MSColors != null)
					appearance.BorderColor = this.ToolbarsManager.MSColors.PopupMenuBorder;
				else
					appearance.BorderColor = this.ToolbarsManager.DefaultForeColor;

				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}

		#endregion //ResolveMenuAppearance

		#region SetFirstItemIndex

		/// <summary>
		/// Left writes go to the base; right writes update firstItemIndexRight.
		/// </summary>
		protected internal override void SetFirstItemIndex(object context, int value)
		{
			if (this.IsOnLeftSide(context))
				base.SetFirstItemIndex(context, value);
			else
				this.firstItemIndexRight = value;
		}

		#endregion //SetFirstItemIndex

		#region SetScrollDirection

		/// <summary>
		/// A left context reaches the base, and the right-side field is assigned for every context.
		/// </summary>
		internal override void SetScrollDirection(ScrollDirection value, object context)
		{
			if (this.IsOnLeftSide(context))
				base.SetScrollDirection(value, context);

			this.scrollDirectionRight = value;
		}

		#endregion //SetScrollDirection

		#region ShouldShowAddRemoveCheckColumn

		/// <summary>
		/// No check column is shown when the area shows an icon area. Otherwise one appears if any
		/// tool in the area is a state button, a list tool with checkmarks, or a popup with a
		/// segmented state-button arrow.
		/// </summary>
		protected internal override bool ShouldShowAddRemoveCheckColumn(object context)
		{
			bool isOnLeftSide = this.IsOnLeftSide(context);

			ApplicationMenuArea toolArea = isOnLeftSide ? this.ApplicationMenu.ToolAreaLeft : this.ApplicationMenu.ToolAreaRight;

			if ( toolArea.SettingsResolved.ShowIconAreaResolved )
				return false;

			foreach( ToolBase tool in toolArea.Tools)
			{
				if ( tool is StateButtonTool || 
					( tool is ListTool && ((ListTool)tool) .DisplayCheckmark) ||
					((tool is PopupToolBase) && ((PopupToolBase)tool).DropDownArrowStyleResolved == DropDownArrowStyle.SegmentedStateButton))
					return true;
			}
				

			return false;
		}

		#endregion //ShouldShowAddRemoveCheckColumn

		#region ShouldShowImages

		/// <summary>
		/// Images are shown exactly when that side's icon area is shown.
		/// </summary>
		protected internal override bool ShouldShowImages(object context)
		{
			if (this.IsOnLeftSide(context))
				return this.ApplicationMenu.ToolAreaLeft.SettingsResolved.ShowIconAreaResolved;
			else
				return this.ApplicationMenu.ToolAreaRight.SettingsResolved.ShowIconAreaResolved;
		}		

		#endregion //ShouldShowImages

		#region ShowToolbarList

		/// <summary>
		/// With a tool, the manager shows its toolbar list popup over this drop-down and the call
		/// reports handled. A null tool falls back to the base.
		/// </summary>
		internal override bool ShowToolbarList(Point screenPt, ToolBase tool)
		{
			if ( null != tool )
			{
				this.ToolbarsManager.ShowToolbarListPopup( screenPt, tool, this.PopupControl );
				return true;			
			}
			
			return base.ShowToolbarList( screenPt, tool );
		}

		#endregion //ShowToolbarList

		#region StartScroll

		/// <summary>
		/// Right side uses the shared helper with the right timer and a ref to
		/// scrollDirectionRight.
		/// </summary>
		internal override void StartScroll(ScrollDirection scrollDirection, object context)
		{
			if (this.IsOnLeftSide(context))
				base.StartScroll(scrollDirection, context);
			else
				MenuAgentBase.StartScrollHelper(scrollDirection, this.ToolbarsManager, this.ScrollTimerRight, ref this.scrollDirectionRight);
		}

		#endregion //StartScroll

		#region StopScroll

		/// <summary>
		/// Reading ScrollTimerRight creates the timer if needed before disabling it.
		/// </summary>
		internal override void StopScroll(object context)
		{
			if (this.IsOnLeftSide(context))
				base.StopScroll(context);
			else
			{
				this.ScrollTimerRight.Enabled = false;
				this.scrollDirectionRight = ScrollDirection.ScrollNone;
			}
		}

		#endregion //StopScroll

		#endregion //Base Class Overrides

		#region Methods

		#region Internal

		#region DropDown

		/// <summary>
		/// Acts as a toggle: when already open or opening, the call closes the menu instead.
		/// Without a ribbon container nothing opens.
		/// </summary>
		internal override void DropDown(Rectangle fileMenuButtonRect)
		{
			// The drop down is already open, close it and return
			//
			if (this.IsOpen || this.IsOpening)
			{
				this.CloseDropDown(false);
				return;
			}

			this.ApplicationMenu.RefreshDropDownContents();
			
			Control ribbonContainer = this.FileMenu.Ribbon.RibbonContainer;
			if ( null == ribbonContainer )
				return;

			// The drop point is the button's screen bottom-left plus OffsetFromButton. The
			// exclusion height grows by the Y offset, not below 0. Example: button (100,50,40,30),
			// offset (0,-3): point (100,77), height 27.
			Rectangle screenRect = ribbonContainer.RectangleToScreen(fileMenuButtonRect);

			Point dropDownPt = new Point(screenRect.Left, screenRect.Bottom);

			Point offSetFromButton = this.ApplicationMenu.OffsetFromButton;
			dropDownPt.Offset(offSetFromButton.X, offSetFromButton.Y);
			
			screenRect.Size = new Size(screenRect.Width, Math.Max(0, screenRect.Height + offSetFromButton.Y));

			CancelEventArgs cancelArgs = new CancelEventArgs();

			// With no manager the event is not raised, and Cancel stays false, so the cancel test
			// below never reaches the null manager.
			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeApplicationMenuDropDown, cancelArgs );

			// If the args are cancelled don't display the application menu dropdown
			//
			if (cancelArgs.Cancel && !this.ToolbarsManager.EnforceOffice2007Resolution)
				return;

			// The ribbon container doubles as the docking container for the drop-down.
			Control dockWithinContainer = ribbonContainer;

			this.DropDown(
				dockWithinContainer, dropDownPt, screenRect, DropDownPosition.BelowExclusionRect, false, true, false,
				// We should highlight the item at the screen location during drop down when not customizing
				!this.ToolbarsManager.Customizing
			);

			// Fired after the DropDown call returns, only while a manager is attached.
			if (this.ToolbarsManager != null)
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenuDropDown, EventArgs.Empty);
		}

		#endregion //DropDown

		#region PositionChildrenInControl

		/// <summary>
		/// Returns early without a footer dock area; otherwise the footer is placed with the 2 px
		/// insets from GetFooterDockAreaBounds.
		/// </summary>
		internal void PositionChildrenInControl(Size size)
		{
			if (this.ApplicationMenu.FooterDockArea == null)
				return;

			// Update the dock area bounds and tell it to dirty it's children.
			// The VerifyChildElements() will be called via the DirtyChildElements() call. 
			// In response, it will handle resizing the tools based on the element width.
			this.ApplicationMenu.FooterDockArea.Bounds = this.GetFooterDockAreaBounds(size);
			this.ApplicationMenu.FooterDockArea.DirtyChildElements();
		}

		#endregion //PositionChildrenInControl

		#endregion //Internal

		#region Private

		#region ForwardNavigationToFooterToolbar

		/// <summary>
		/// Works only when the footer has tools. Up moves into the footer when there is no active
		/// item or the source list yields no previous item. Down moves there when the source list
		/// yields no next item. The footer tool is looked up from a null start, and true is
		/// returned only when a footer tool gets activated.
		/// </summary>
		private bool ForwardNavigationToFooterToolbar(Keys keyCode, MenuItemsCollection sourceAreaMenuItems)
		{
			if (this.ApplicationMenu.FooterToolbar.Tools.Count > 0)
			{
				// Editor's Note: For the following logic to work, and to make sense, we need to know a 
				// little bit about the relationship between the ApplicationMenuArea and the footer area.
				//
				// * In this scenario we are assuming we are in a menu item area. Moving the cursor in a 
				//   given direction puts us in either the leftItems or rightItems area.
				// * The footer area is attached to the bottom of both areas, with no space in between.
				ToolBase newActiveTool = null;

				if (keyCode == Keys.Up)
				{
					if (this.ActiveMenuItem == null ||
						sourceAreaMenuItems.GetPreviousMenuItem(
						this.ActiveMenuItem, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false) == null)
					{
						newActiveTool = this.ApplicationMenu.FooterToolbar.Tools.GetPreviousTool(null, true, true, false, false);
					}
				}
				else if (keyCode == Keys.Down)
				{
					if (sourceAreaMenuItems.GetNextMenuItem(
						this.ActiveMenuItem, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false) == null)
					{
						newActiveTool = this.ApplicationMenu.FooterToolbar.Tools.GetNextTool(null, true, true, false, false);
					}
				}

				// Caller expects a call to ActivateToolViaKey() under certain situations. 
				// Note that newActiveTool is set to null above if 
				// the conditions of the comparison are not met.
				if (newActiveTool != null)
				{
					// We need to release the capture (set by tool areas when they are interacted
					// with); otherwise ActivateToolViaKey() will call OnMouseLeaveElement() due
					// to the code: ActiveTool = (pt.IsEmpty || tool != null && tool == CaptureTool) ? null : tool;
					// which wipes out the ActiveTool (i.e. nothing is highlighted in footer area).
					//
					this.ToolbarsManager.ToolOwnerWithCapture = null;

					this.ApplicationMenu.FooterToolbar.ActivateToolViaKey(null, newActiveTool);
					return true;
				}
			}

			return false;
		}
		#endregion //ForwardNavigationToFooterToolbar

		#region ForwardNavigationToMenuItemArea
		/// <summary>
		/// Passes focus to the other list when the source list yields no previous (Up) or next
		/// (Down) item after the active one. The target item is looked up from a null start, and an
		/// empty destination list means false.
		/// </summary>
		private bool ForwardNavigationToMenuItemArea(Keys keyCode, MenuItemsCollection sourceAreaMenuItems, MenuItemsCollection destinationAreaMenuItems)
		{
			if (destinationAreaMenuItems.Count > 0)
			{
				MenuItemBase newActiveMenuItem = null;

				if (keyCode == Keys.Up && 
					sourceAreaMenuItems.GetPreviousMenuItem(
					this.ActiveMenuItem, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false) == null)
				{
					newActiveMenuItem = destinationAreaMenuItems.GetPreviousMenuItem(
						null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);
				}
				else if (keyCode == Keys.Down && 
					sourceAreaMenuItems.GetNextMenuItem(
					this.ActiveMenuItem, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false) == null)
				{
					newActiveMenuItem = destinationAreaMenuItems.GetNextMenuItem(
						null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);
				}

				// Caller expects a call to ActivateMenuItem() under certain situations. 
				// Note that newActiveMenuItem is set to null above if 
				// the conditions of the comparison are not met.
				if (newActiveMenuItem != null)
				{
					// We need to release the capture (set by tool areas when they are interacted
					// with); otherwise ActivateToolViaKey() will call OnMouseLeaveElement() due
					// to the code: ActiveTool = (pt.IsEmpty || tool != null && tool == CaptureTool) ? null : tool;
					// which wipes out the ActiveTool (i.e. nothing is highlighted in footer area).
					//
					this.ToolbarsManager.ToolOwnerWithCapture = null;

					this.ActivateMenuItem(newActiveMenuItem);
					return true;
				}
			}

			return false;
		}
		#endregion //ForwardNavigationToMenuItemArea

		#region GetFooterDockAreaBounds

		/// <summary>
		/// The footer sits 2 px in from the left, right and bottom edges at the toolbar's height.
		/// Example: size 400x300, footer 30: bounds (2, 268, 396, 30).
		/// </summary>
		private Rectangle GetFooterDockAreaBounds(Size owningControlSize)
		{
			int height = this.ApplicationMenu.FooterToolbar.Height;

			int width = owningControlSize.Width - 4;

			int y = owningControlSize.Height - height - 2;

			return new Rectangle(2, y, width, height);
		}
		#endregion //GetFooterDockAreaBounds

		#region IsOnLeftSide

		/// <summary>
		/// Only recognized left-side contexts count as left: DefaultContext, items in the left
		/// list, tools of the left area, timers other than the right timer, and elements inside the
		/// left area. Everything else, including footer items and non-UIElement objects, counts as
		/// the right side.
		/// </summary>
		private bool IsOnLeftSide(object context)
		{
			// The context can generally be a MenuItemBase or a ToolBase
			if (context == this.DefaultContext)
				return true;

			MenuItemBase menuItem = context as MenuItemBase;
			if (menuItem != null)
			{
				// Check the collection
				if (this.HasMenuItemsLeft)
					return this.MenuItemsLeft.Contains(menuItem);
				else
					return false;
			}

			ToolBase tool = context as ToolBase;
			if (tool != null)
				return this.ApplicationMenu.ToolAreaLeft.Tools.Contains(tool);

			Timer timer = context as Timer;

			if (timer != null)
				return timer != this.scrollTimerRight;

			return this.ApplicationMenu.ToolAreaLeft.ContainsElement(context as UIElement);
		}

		#endregion //IsOnLeftSide

		#region NavigateToMenuItemInDirection
		/// <summary>
		/// Needs an active item. Searches spatially from that item's element in the given
		/// direction, accepting only activatable menu item elements and wrapping at the edges; the
		/// cast relies on the evaluator accepting nothing else.
		/// </summary>
		private bool NavigateToMenuItemInDirection(FindDirection direction)
		{
			if (null == this.ActiveMenuItem)
				return false;

			PopupMenuItemUIElement uiElement = (PopupMenuItemUIElement)UIElement.FindElementInDirection(
				direction, new FindPopupMenuItemElementEvaluator(this.ActiveMenuItem.UIElement));

			if (uiElement != null)
			{
				// We need to release the capture (set by tool areas when they are interacted
				// with); otherwise ActivateToolViaKey() will call OnMouseLeaveElement() due
				// to the code: ActiveTool = (pt.IsEmpty || tool != null && tool == CaptureTool) ? null : tool;
				// which wipes out the ActiveTool (i.e. nothing is highlighted in footer area).
				//
				this.ToolbarsManager.ToolOwnerWithCapture = null;

				this.ActivateMenuItem(uiElement.MenuItem);
				return true;
			}

			return false;
		}
		#endregion //NavigateToMenuItemInDirection	

		#region ProcessNavigationKeyOnFooterToolbar

		/// <summary>
		/// Up and Down first move within the footer as Left and Right. When the footer cannot move
		/// further, Up goes to the right list and then the left, and Down goes to the left list and
		/// then the right. Anything still unhandled goes to the footer with the original key.
		/// </summary>
		private bool ProcessNavigationKeyOnFooterToolbar(Keys keyCode)
		{
			ToolBase activeTool = this.ToolbarsManager.ActiveTool;

			if (keyCode == Keys.Up || keyCode == Keys.Down)
			{
				if (this.ApplicationMenu.FooterToolbar.ProcessNavigationKey(
					activeTool, keyCode == Keys.Up ? Keys.Left : Keys.Right, false /*skipHiddenTools*/))
				{
					return true;
				}

				MenuItemBase newActiveMenuItem = null;

				if (keyCode == Keys.Up)
				{
					newActiveMenuItem = this.MenuItemsRight.GetPreviousMenuItem(
						null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);

					if (newActiveMenuItem == null)
						newActiveMenuItem = this.MenuItemsLeft.GetPreviousMenuItem(
							null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);
				}
				else
				{
					newActiveMenuItem = this.MenuItemsLeft.GetNextMenuItem(
						null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);

					if (newActiveMenuItem == null)
						newActiveMenuItem = this.MenuItemsRight.GetNextMenuItem(
							null, true/*wrapAround*/, this.HideNonRecentlyUsedItems, false);
				}

				if (newActiveMenuItem != null)
				{
					// We need to release the capture (set by tool areas when they are interacted
					// with); otherwise ActivateToolViaKey() will call OnMouseLeaveElement() due
					// to the code: ActiveTool = (pt.IsEmpty || tool != null && tool == CaptureTool) ? null : tool;
					// which wipes out the ActiveTool (i.e. nothing is highlighted in footer area).
					//
					this.ToolbarsManager.ToolOwnerWithCapture = null;

					this.ActivateMenuItem(newActiveMenuItem);
					return true;
				}
			}

			return this.ApplicationMenu.FooterToolbar.ProcessNavigationKey(
				activeTool, keyCode);
		}

		#endregion //ProcessNavigationKeyOnFooterToolbar

		#region ProcessNavigationOnLeftArea

		/// <summary>
		/// Up tries the footer before the right list, and Down tries the right list before the
		/// footer. This keeps the focus cycle left, right, footer. Unhandled keys fall back to the
		/// base.
		/// </summary>
		private bool ProcessNavigationOnLeftArea(Keys keyCode)
		{
			switch (keyCode)
			{
				case Keys.Left:
					if (this.NavigateToMenuItemInDirection(FindDirection.Left))
						return true;
					break;

				case Keys.Up:
					{
						if (this.ForwardNavigationToFooterToolbar(keyCode, this.MenuItemsLeft))
							return true;

						if (this.ForwardNavigationToMenuItemArea(keyCode, this.MenuItemsLeft, this.MenuItemsRight))
							return true;

						break;
					}

				case Keys.Right:
					return this.ProcessRightNavigationKeyOnLeftArea(keyCode);

				case Keys.Down:
					{
						if (this.ForwardNavigationToMenuItemArea(keyCode, this.MenuItemsLeft, this.MenuItemsRight))
							return true;

						if (this.ForwardNavigationToFooterToolbar(keyCode, this.MenuItemsLeft))
							return true;

						break;
					}
			}

			return base.ProcessNavigationKey(keyCode);
		}

		#endregion //ProcessNavigationOnLeftArea

		#region ProcessNavigationOnRightArea

		/// <summary>
		/// Mirrors the left handler in the same cycle: Up tries the left list before the footer,
		/// and Down tries the footer before the left list.
		/// </summary>
		private bool ProcessNavigationOnRightArea(Keys keyCode)
		{
			switch (keyCode)
			{
				case Keys.Left:
					if (this.NavigateToMenuItemInDirection(FindDirection.Left))
						return true;
					break;

				case Keys.Up:
					{
						if (this.ForwardNavigationToMenuItemArea(keyCode, this.MenuItemsRight, this.MenuItemsLeft))
							return true;

						if (this.ForwardNavigationToFooterToolbar(keyCode, this.MenuItemsRight))
							return true;

						break;
					}
				case Keys.Right:
					break; // do nothing here

				case Keys.Down:
					{
						if (this.ForwardNavigationToFooterToolbar(keyCode, this.MenuItemsRight))
							return true;

						if (this.ForwardNavigationToMenuItemArea(keyCode, this.MenuItemsRight, this.MenuItemsLeft))
							return true;

						break;
					}
			}


			// Right is checked only after the base declines it, and then by a spatial search to
			// the right, which wraps.
			if (base.ProcessNavigationKey(keyCode))
				return true;
			

			if (keyCode == Keys.Right)
			{
				if (this.NavigateToMenuItemInDirection(FindDirection.Right))
					return true;
			}

			return false;
		}
		#endregion //ProcessNavigationOnRightArea

		#region ProcessRightNavigationKeyOnLeftArea

		/// <summary>
		/// Tries the base first, then a spatial search to the right. If both fail, it activates the
		/// right list's item found from a null start.
		/// </summary>
		private bool ProcessRightNavigationKeyOnLeftArea(Keys keyCode)
		{
			// Process navigation within the left area
			if (base.ProcessNavigationKey(keyCode))
				return true;

			// Process navigation to the right area
			if (this.NavigateToMenuItemInDirection(FindDirection.Right))
				return true;

			// We might be sitting on the right side of a separator, we swap sides here
			MenuItemBase rightItemToActivate = this.MenuItemsRight.GetPreviousMenuItem(null, true, this.HideNonRecentlyUsedItems, false);
			if (rightItemToActivate != null)
			{
				this.ActivateMenuItem(rightItemToActivate);
				return true;
			}

			return false;
		}

		#endregion //ProcessRightNavigationKeyOnLeftArea

		#region ScrollTimerRightExpired

		/// <summary>
		/// Ticks after the timer is disabled are ignored, and the timer stops itself once the
		/// direction is ScrollNone.
		/// </summary>
		private void ScrollTimerRightExpired(object source, EventArgs e)
		{
			if (!this.scrollTimerRight.Enabled)
				return;

            if (ScrollDirection.ScrollNone ==this.scrollDirectionRight)
            {
                this.ScrollTimerRight.Enabled = false;
                return;
            }

            // make sure we are above the min interval
            this.ScrollTimerRight.Interval = 50;

            // The timer itself is the context, so IsOnLeftSide resolves to the right side and
            // DoScroll takes the right-side helper path.
            this.DoScroll(this.scrollDirectionRight == ScrollDirection.ScrollDown, false, this.ScrollTimerRight);
            
            this.PopupControl.ControlElement.DirtyChildElements( true );			

			// While key tips are shown, child elements are verified first, so key tips are placed
			// against the scrolled layout.
			if ( null != this.ToolbarsManager 
                && this.ToolbarsManager.AreKeyTipsShown )
			{
				this.PopupControl.ControlElement.VerifyChildElements(  );
				this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips();
			}
		}

		#endregion //ScrollTimerRightExpired

		#endregion //Private

		#endregion //Methods

		#region Properties

		#region ApplicationMenu

		/// <summary>
		/// Caches the cast only when it succeeds; if FileMenu is not an ApplicationMenu, this
		/// returns null and retries on every read.
		/// </summary>
		internal ApplicationMenu ApplicationMenu
		{
			get
			{
				if (this.applicationMenu == null)
					this.applicationMenu = this.FileMenu as ApplicationMenu;

				return this.applicationMenu;
			}
		}
		#endregion //ApplicationMenu

		#region FirstItemIndexLeft

		/// <summary>
		/// Reads the base offset by passing DefaultContext, which IsOnLeftSide always treats as
		/// left.
		/// </summary>
		internal int FirstItemIndexLeft
		{
			get { return this.GetFirstItemIndex(this.DefaultContext); }
		}
		#endregion //FirstItemIndexLeft

		#region FirstItemIndexRight

		internal int FirstItemIndexRight
		{
			get { return this.firstItemIndexRight; }
		}
		#endregion //FirstItemIndexRight

		#region HasMenuItemsLeft

		/// <summary>
		/// Calls the base HasMenuItems directly; calling the override here would recurse, since it
		/// reads this property for left contexts.
		/// </summary>
		internal bool HasMenuItemsLeft
		{
			get { return base.HasMenuItems(this.DefaultContext); }
		}
		#endregion //HasMenuItemsLeft

		#region HasMenuItemsRight

		/// <summary>
		/// Checks the field rather than MenuItemsRight, so this test never creates the collection.
		/// </summary>
		internal bool HasMenuItemsRight
		{
			get
			{ 
				if (this.menuItemsRight != null)
					return this.menuItemsRight.Count > 0;

				return false;
			}
		}
		#endregion //HasMenuItemsRight

		#region MenuItemsLeft

		/// <summary>
		/// The left list is the base agent's MenuItems collection.
		/// </summary>
		internal MenuItemsCollection MenuItemsLeft
		{
			get { return this.MenuItems; }
		}
		#endregion //MenuItemsLeft

		#region MenuItemsRight

		/// <summary>
		/// Property-change events from the right items go to the shared handler; OnDispose removes
		/// that subscription.
		/// </summary>
		internal MenuItemsCollection MenuItemsRight
		{
			get
			{
				if (this.menuItemsRight == null)
				{
					this.menuItemsRight = new MenuItemsCollection(this);
					this.menuItemsRight.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.menuItemsRight;
			}
		}
		#endregion //MenuItemsRight

		#region ScrollTimerRight

		/// <summary>
		/// Created disabled, with the Tick handler already attached, so StartScrollHelper only has
		/// to enable it.
		/// </summary>
		private System.Windows.Forms.Timer ScrollTimerRight
		{
			get
			{
				if (this.scrollTimerRight == null)
				{
					// initialize the millisecond timer and attach to the event handler
					this.scrollTimerRight = Utilities.CreateTimer();
					this.scrollTimerRight.Enabled = false;
					this.scrollTimerRight.Tick += this.ScrollTimerRightExpired;
				}

				return this.scrollTimerRight;
			}
		}

		#endregion //ScrollTimerRight

		#endregion // Properties

		#region UI Automation

		/// <summary>
		/// No combined stub is created here; the two properties below each provide one for a single
		/// area.
		/// </summary>
		protected override MenuAgentBase.MenuAgentBaseUiaProviderStub CreateUIAutomationStub()
		{
			return null;
		}

		/// <summary>
		/// Created on first read with the left-side flag set.
		/// </summary>
		internal IRawElementProviderFragment LeftUIAutomationProvider
		{
			get
			{
				if (this.leftUiaProviderStub == null)
					this.leftUiaProviderStub = new ApplicationMenuAgentUiaProviderStub(this, true);

				return this.leftUiaProviderStub == null
					? null
					: this.leftUiaProviderStub.Provider;
			}
		}

		/// <summary>
		/// Created on first read with the left-side flag cleared.
		/// </summary>
		internal IRawElementProviderFragment RightUIAutomationProvider
		{
			get
			{
				if (this.rightUiaProviderStub == null)
					this.rightUiaProviderStub = new ApplicationMenuAgentUiaProviderStub(this, false);

				return this.rightUiaProviderStub == null
					? null
					: this.rightUiaProviderStub.Provider;
			}
		}

		/// <summary>
		/// Class to supply automation peers for this object
		/// </summary>
		internal class ApplicationMenuAgentUiaProviderStub : MenuAgentBase.MenuAgentBaseUiaProviderStub, IAutomationProviderFromPoint
		{
			/// <summary>
			/// Chooses the item list, automation id and UI element that this stub reports.
			/// </summary>
			bool isLeftSide;

			internal ApplicationMenuAgentUiaProviderStub(MenuAgentBase menuAgent, bool isLeftSide)
				: base(menuAgent)
			{
				this.isLeftSide = isLeftSide;
			}
	  
			/// <summary>
			/// Gives "Application Menu Left Area" or "Application Menu Right Area", so the two
			/// stubs get distinct ids.
			/// </summary>
			protected override string CreateAutomationId()
			{
				return string.Format("Application Menu {0} Area", this.isLeftSide ? "Left" : "Right");
			}

			protected override MenuItemsCollection GetMenuItems()
			{
				if (this.isLeftSide)
					return this.ApplicationMenuAgent.MenuItemsLeft;

				return this.ApplicationMenuAgent.MenuItemsRight;
			}

			/// <summary>
			/// Looks up the matching area element under the popup control's main element, so the
			/// popup control must exist.
			/// </summary>
			internal override UIElement UIElement
			{
				get
				{
					ControlUIElementBase mainElement = this.MenuAgent.PopupControl.ControlElement;
					if (this.isLeftSide)
						return mainElement.GetDescendant(typeof(ApplicationMenuLeftAreaUIElement));
					else
						return mainElement.GetDescendant(typeof(ApplicationMenuRightAreaUIElement));

				}
			}

			/// <summary>
			/// Null if the stub's context is not an ApplicationMenuAgent.
			/// </summary>
			internal ApplicationMenuAgent ApplicationMenuAgent
			{
				get { return this.Context as ApplicationMenuAgent; }
			}

			#region IAutomationProviderFromPoint Members

			/// <summary>
			/// Hit testing is delegated to the base stub's point lookup.
			/// </summary>
			IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
			{
				return this.GetProviderFromPoint(clientPoint);
			}

			#endregion
		}

		#endregion UI Automation

		#region FindPopupMenuItemElementEvaluator

		/// <summary>
		/// Lets FindElementInDirection stop only on popup menu item elements whose items can
		/// activate.
		/// </summary>
		private class FindPopupMenuItemElementEvaluator : FindElementEvaluator
		{
			public FindPopupMenuItemElementEvaluator(UIElement startingElement)
				: base(startingElement)
			{
			}

			public override bool IsFindCandidate(UIElement element)
			{
				PopupMenuItemUIElement menuItemElement = element as PopupMenuItemUIElement;

				if (menuItemElement == null)
					return false;

				return menuItemElement.MenuItem.CanActivate;
			}

			/// <summary>
			/// Wrapping lets a search at the edge continue from the opposite side.
			/// </summary>
			public override bool WrapAround
			{
				get { return true; }
			}
		}

		#endregion // FindPopupMenuItemElementEvaluator
	}
}
