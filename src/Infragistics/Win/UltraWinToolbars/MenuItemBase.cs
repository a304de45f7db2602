/*
 * An abstract item on a popup menu whose virtual members mostly return plain defaults for
 * subclasses to override. The item reaches its menu agent and toolbars manager only through the
 * collection handed to InitializeParentCollection, so a detached item measures as empty and has no
 * agent. Size is computed from the agent's metrics and cached until ResetCachedSize, or until
 * SetSizeInternal is called with an empty size. Activate and Deactivate flip the active flag, tell
 * the agent and repaint. The element last produced by GetMenuItemUIElement is reused for drop-down
 * placement, MSAA bounds and the UI Automation provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item shown on a popup menu: a tool instance or one of the menu's special items. The item
	/// sizes itself, creates the element that displays it and takes part in the menu's keyboard
	/// and mouse navigation.
	/// </summary>
	internal abstract class MenuItemBase : SubObjectBase, IProcessMnemonic
	{
		#region Member Variables

		/// <summary>
		/// Set only through InitializeParentCollection; while it is null, Index is -1 and MenuAgent
		/// and ToolbarsManager are null.
		/// </summary>
		private MenuItemsCollection parentCollection;
		/// <summary>
		/// Valid only while isSizeCached is true; CachedSize fills it from Size on the first read
		/// after a reset.
		/// </summary>
		private Size cachedSize;
		private bool isSizeCached;
		/// <summary>
		/// The element from the latest GetMenuItemUIElement call; invalidation, drop-down placement
		/// and both accessibility objects read it.
		/// </summary>
		private UIElement uiElement;
		/// <summary>
		/// Changed only by Activate and Deactivate; it is read by DrawAsActive, AccessibleState and
		/// the mnemonic interface.
		/// </summary>
		private bool isActive;
		private bool isBeingCustomized;
		/// <summary>
		/// Only IncrementClickCount changes it, raising it by one on each call.
		/// </summary>
		private int clickCount;
		/// <summary>
		/// Both accessibility objects are created on first access and then kept for the item's
		/// life.
		/// </summary>
		private AccessibleObject accessibilityObject;
		private MenuItemBaseUiaProviderStub automationProviderStub;

		#endregion // Member Variables

		#region Constructor

		protected MenuItemBase()
		{
		}

		#endregion // Constructor

		#region Owner

		internal MenuItemsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal void InitializeParentCollection(MenuItemsCollection parentCollection)
		{
			this.parentCollection = parentCollection;
		}

		internal int Index
		{
			// -1 when the item is in no collection.
			get { return this.parentCollection != null ? this.parentCollection.IndexOf(this) : -1; }
		}

		internal MenuAgentBase MenuAgent
		{
			get { return this.parentCollection != null ? this.parentCollection.MenuAgent : null; }
		}

		internal virtual UltraToolbarsManager ToolbarsManager
		{
			get
			{
				MenuAgentBase menuAgent = this.MenuAgent;
				return menuAgent != null ? menuAgent.ToolbarsManager : null;
			}
		}

		protected internal virtual ToolBase Tool
		{
			get { return null; }
		}

		/// <summary>
		/// The notification badge settings of the item's tool, which the item's metrics take in; none without a tool.
		/// </summary>
		protected virtual Infragistics.Win.Notifications.NotificationBadgeSettingsResolved GetMenuItemNotificationBadgeSettingsResolved()
		{
			// A tool's badge settings are read through its notification badge provider interface;
			// an item without a tool has none.
			ToolBase tool = this.Tool;
			return tool != null ? ((Infragistics.Win.Notifications.INotificationBadgeProvider)tool).NotificationBadgeSettingsResolved : null;
		}

		public abstract UIRole UIRole { get; }

		#endregion // Owner

		#region State

		internal virtual bool IsActive
		{
			get { return this.isActive; }
		}

		protected internal virtual void Activate()
		{
			// The flag is set before the agent is told, so the agent's handler already reads
			// IsActive as true.
			this.isActive = true;

			MenuAgentBase menuAgent = this.MenuAgent;
			if (menuAgent != null)
				menuAgent.OnMenuItemActivated(this);

			// Repaints so that DrawAsActive, which reads the same flag, shows the new state.
			this.InvalidateElement();
		}

		protected internal virtual void Deactivate()
		{
			this.isActive = false;

			MenuAgentBase menuAgent = this.MenuAgent;
			if (menuAgent != null)
				menuAgent.OnMenuItemDeactivated(this);

			this.InvalidateElement();
		}

		private void InvalidateElement()
		{
			// Nothing is repainted before an element exists, or while the element has no parent.
			if (this.uiElement != null && this.uiElement.Parent != null)
				this.uiElement.Invalidate();
		}

		protected internal virtual bool CanActivate
		{
			get { return this.Enabled; }
		}

		protected internal virtual bool Enabled
		{
			get { return true; }
		}

		protected internal virtual bool RecentlyUsed
		{
			get { return true; }
		}

		protected internal virtual bool IsFirstInGroup
		{
			get { return false; }
		}

		internal bool IsFirstInGroupResolved
		{
			// The item at index 0 never starts a group, and neither does a detached item at -1.
			// For example, IsFirstInGroup true at index 3 gives true, but at index 0 gives false.
			get { return this.IsFirstInGroup && this.Index > 0; }
		}

		protected internal virtual bool IsOpen
		{
			get { return false; }
		}

		protected internal virtual bool IsPopup
		{
			get { return false; }
		}

		protected internal virtual bool IsBeingCustomized
		{
			get { return this.isBeingCustomized; }
			set { this.isBeingCustomized = value; }
		}

		protected internal virtual bool IsCheckedAsVisible
		{
			get { return false; }
		}

		internal virtual bool IsLabelHeader
		{
			get { return false; }
		}

		internal virtual bool SupportsTrailingSeparators
		{
			get { return false; }
		}

		internal virtual bool CloseAllMenusWhenClicked
		{
			get { return true; }
		}

		internal virtual bool CanSetToolWidth
		{
			get { return false; }
		}

		protected internal virtual EmbeddableEditorBase Editor
		{
			get { return null; }
		}

		internal bool IsInEditMode
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				return editor != null && editor.IsInEditMode;
			}
			set
			{
				// The item's editor tool enters or leaves edit mode.
				EditorToolBase tool = this.Tool as EditorToolBase;
				if (tool != null)
					tool.IsInEditMode = value;
			}
		}

		internal bool IsMnemonic(char charCode)
		{
			string text = this.Text;
			// False when the prefix is None or the text is empty. Otherwise Control.IsMnemonic
			// matches the character after the ampersand, so "&Open" with 'o' gives true.
			return this.HotkeyPrefix != HotkeyPrefix.None && !string.IsNullOrEmpty(text) && Control.IsMnemonic(charCode, text);
		}

		internal virtual bool IsSameMenuItem(MenuItemBase menuItem)
		{
			// Compares by reference in this class.
			return menuItem == this;
		}

		#endregion // State

		#region Display

		protected internal virtual string Text
		{
			get { return string.Empty; }
		}

		protected internal virtual string ShortcutText
		{
			get { return string.Empty; }
		}

		protected internal virtual HotkeyPrefix HotkeyPrefix
		{
			get { return HotkeyPrefix.Show; }
		}

		protected internal virtual bool DisplayImage
		{
			get { return true; }
		}

		protected internal virtual bool DisplayText
		{
			get { return true; }
		}

		protected internal virtual ImageList ImageList
		{
			get { return null; }
		}

		protected internal virtual bool DrawAsActive
		{
			get { return this.isActive; }
		}

		protected internal virtual bool DrawAsPressed
		{
			get { return false; }
		}

		protected internal virtual bool DrawStateUsingCheckmark
		{
			get { return false; }
		}

		protected internal virtual DropDownArrowStyle DropDownArrowStyle
		{
			get { return DropDownArrowStyle.Standard; }
		}

		protected internal virtual VAlign ImageVerticalAlignment
		{
			get { return VAlign.Middle; }
		}

		internal virtual Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenu
		{
			get { return null; }
		}

		protected internal virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			MenuAgentBase menuAgent = this.MenuAgent;

			// Without both a manager and an agent, the appearance is left as the caller passed it.
			if (toolbarsManager != null && menuAgent != null)
				toolbarsManager.ResolvePopupAppearance(menuAgent.PopupTool, this.UIRole, ref appearance, ref requestedProps);
		}

		internal Rectangle GetImageRect(UIElement element)
		{
			// The item must be in a collection with an agent; MenuAgent is dereferenced with no
			// null check.
			return this.MenuAgent.GetImageRect(element, this.DrawAsActive, this.ImageVerticalAlignment);
		}

		#endregion // Display

		#region Size

		protected internal virtual Size Padding
		{
			get { return Size.Empty; }
		}

		/// <summary>
		/// The size the item needs: its image column, text, shortcut and arrow area, with the
		/// menu's paddings and borders.
		/// </summary>
		protected internal virtual Size Size
		{
			get
			{
				MenuAgentBase menuAgent = this.MenuAgent;
				// A detached item needs no space.
				if (menuAgent == null)
					return Size.Empty;

				PopupMenuMetrics metrics = menuAgent.Metrics;
				Size imageSize = menuAgent.GetImageSize(this);
				// Hiding the text drops its width and height, but the image still sets the height.
				Size textSize = this.DisplayText ? this.GetTextSize() : Size.Empty;

				Size size = Size.Empty;
				// For example, a left text padding of 4, text width 50 and arrow area 20 give 74.
				// A 16-wide image with paddings of 2 and 2 adds 20, giving 94. A 30-wide shortcut
				// with a padding of 10 adds 40, giving 134.
				size.Width = metrics.MenuitemTextPaddingLeft + textSize.Width + metrics.MenuitemArrowAreaWidth;

				if (menuAgent.ShouldShowImages(this))
					size.Width += imageSize.Width + metrics.MenuitemImagePaddingLeft + metrics.MenuitemImagePaddingRight;

				int shortcutWidth = this.ShortcutTextWidth;
				if (shortcutWidth > 0)
					size.Width += metrics.MenuitemTextToShortcutPadding + shortcutWidth;

				// For example, image height 16, text height 13, top/bottom padding 2 and border 1
				// give 16 + 4 + 2 = 22.
				size.Height = Math.Max(imageSize.Height, textSize.Height)
					+ 2 * metrics.MenuitemPaddingTopBottom
					+ 2 * metrics.MenuItemBorderThickness;

				return size;
			}
		}

		internal Size CachedSize
		{
			get
			{
				// Measuring goes through the agent and the manager, so it is done once and reused
				// until the flag is cleared.
				if (!this.isSizeCached)
				{
					this.cachedSize = this.Size;
					this.isSizeCached = true;
				}

				return this.cachedSize;
			}
		}

		internal virtual void ResetCachedSize()
		{
			// Leaves the old value in place; clearing the flag is enough to make the next
			// CachedSize read measure again.
			this.isSizeCached = false;
		}

		internal virtual void SetSizeInternal(Size newSize)
		{
			// An empty size drops the cached size, so the next request measures the item again.
			this.cachedSize = newSize;
			// A non-empty size is served by CachedSize as it is, without measuring.
			this.isSizeCached = !newSize.IsEmpty;
		}

		protected internal virtual bool AllowResize
		{
			get { return false; }
		}

		protected internal virtual Size MinimumSize
		{
			// Minimum, preferred and maximum sizes all default to the cached size, which matches
			// AllowResize being false.
			get { return this.CachedSize; }
		}

		protected internal virtual Size PreferredMinimumSize
		{
			get { return this.MinimumSize; }
		}

		protected internal virtual Size PreferredSize
		{
			get { return this.CachedSize; }
		}

		protected internal virtual Size MaximumSize
		{
			get { return this.CachedSize; }
		}

		internal virtual bool ShowPartially
		{
			get { return false; }
		}

		internal virtual bool ResizeWhenPartial
		{
			get { return false; }
		}

		internal virtual int GetRequiredHeight(int itemWidth)
		{
			// In this class the height does not depend on the width it is given.
			return this.CachedSize.Height;
		}

		internal int ShortcutTextWidth
		{
			get
			{
				string shortcutText = this.ShortcutText;
				// Zero with no shortcut text, or with no manager to measure it.
				if (string.IsNullOrEmpty(shortcutText) || this.ToolbarsManager == null)
					return 0;

				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
				// Resolved as inactive, so the shortcut width is the same whether or not the item
				// is active.
				this.ResolveAppearance(ref appearance, ref requestedProps, false);

				return this.MeasureString(ref appearance, null, shortcutText).Width;
			}
		}

		protected internal virtual Size GetTextSize()
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			this.ResolveAppearance(ref appearance, ref requestedProps, this.DrawAsActive);

			// Unlike the shortcut, the text is measured with the font of the item's current active
			// state.
			return this.GetTextSize(ref appearance);
		}

		protected internal virtual Size GetTextSize(ref AppearanceData appearance)
		{
			return this.MeasureString(ref appearance, null, this.Text);
		}

		protected internal virtual Size GetTextAreaSize(int widthConstraint)
		{
			return this.GetTextSize();
		}

		protected Size MeasureString(ref AppearanceData appearance, Font font, string text)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			// An empty size when the text is empty or no manager can measure it.
			if (toolbarsManager == null || string.IsNullOrEmpty(text))
				return Size.Empty;

			return toolbarsManager.MeasureString(ref appearance, font, text);
		}

		/// <summary>
		/// The width of the item's image column and the padding before its text.
		/// </summary>
		internal Size GetNonTextAreaSize()
		{
			MenuAgentBase menuAgent = this.MenuAgent;
			if (menuAgent == null)
				return Size.Empty;

			PopupMenuMetrics metrics = menuAgent.Metrics;
			// Builds the same left part as Size: the text padding plus, when images show, the
			// image and its two paddings. The height is the image's, or zero without images.
			Size size = new Size(metrics.MenuitemTextPaddingLeft, 0);

			if (menuAgent.ShouldShowImages(this))
			{
				Size imageSize = menuAgent.GetImageSize(this);
				size.Width += imageSize.Width + metrics.MenuitemImagePaddingLeft + metrics.MenuitemImagePaddingRight;
				size.Height = imageSize.Height;
			}

			return size;
		}

		internal void CalculateMenuItemRect(ref Rectangle rect, int y, ref AppearanceData appData)
		{
			Size padding = this.Padding;

			rect.Y = y;
			// Sets only the top and the height; the caller keeps X and Width. For example, a
			// cached height of 22 and a padding height of 3 give 28.
			rect.Height = this.CachedSize.Height + 2 * padding.Height;
		}

		internal void CalculateMinimumMenuItemRect(ref Rectangle rect, int y, ref AppearanceData appData)
		{
			Size padding = this.Padding;

			rect.Y = y;
			// Like CalculateMenuItemRect, but with the minimum height in place of the cached one.
			rect.Height = this.MinimumSize.Height + 2 * padding.Height;
		}

		#endregion // Size

		#region Elements

		/// <summary>
		/// The element that last displayed the item.
		/// </summary>
		internal UIElement UIElement
		{
			get { return this.uiElement; }
		}

		internal UIElement GetMenuItemUIElement(UIElement parentElement, UIElement previousElement)
		{
			// The result is remembered, so later placement and accessibility queries use the
			// element just produced.
			this.uiElement = this.GetMenuUIElement(parentElement, previousElement);
			return this.uiElement;
		}

		protected virtual UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			PopupMenuItemUIElement element = previousElement as PopupMenuItemUIElement;

			// Only an element of exactly PopupMenuItemUIElement is reused and re-pointed at this
			// item. A subclass element, or none, leads to a new element.
			if (element == null || element.GetType() != typeof(PopupMenuItemUIElement))
				return new PopupMenuItemUIElement(parentElement, this);

			element.InitializeMenuItem(this);
			return element;
		}

		protected internal virtual Type GetMenuUIElementType()
		{
			return typeof(PopupMenuItemUIElement);
		}

		#endregion // Elements

		#region Actions

		protected internal virtual void OnClick()
		{
		}

		protected internal virtual bool ProcessEnterKey()
		{
			// A disabled item is not clicked and reports false.
			if (!this.Enabled)
				return false;

			this.OnClick();
			return true;
		}

		protected internal virtual int IncrementClickCount()
		{
			// Pre-increment, so the first call returns 1.
			return ++this.clickCount;
		}

		protected internal virtual void DropDown(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
		{
		}

		/// <summary>
		/// Drops the item's submenu down beside the element that shows the item, on its right (on
		/// its left in a right-to-left menu).
		/// </summary>
		internal void DropDown(bool delay, bool closeIfAlreadyOpen, bool autocloseDropdown)
		{
			UIElement element = this.uiElement;
			// Does nothing until the item has an element hosted in a control.
			if (element == null || element.Control == null)
				return;

			Control owningControl = element.Control;
			Rectangle exclusionRect = owningControl.RectangleToScreen(element.Rect);
			bool alignRight = owningControl.RightToLeft == RightToLeft.Yes;
			// For example, an element at screen (100, 50) that is 120 wide opens at (220, 50) left
			// to right, or at (100, 50) right to left. The whole element rectangle is the
			// exclusion area in both cases.
			Point point = alignRight ? new Point(exclusionRect.Left, exclusionRect.Top) : new Point(exclusionRect.Right, exclusionRect.Top);

			this.DropDown(owningControl, point, exclusionRect, alignRight ? DropDownPosition.ItemLeft : DropDownPosition.ItemRight,
				delay, closeIfAlreadyOpen, alignRight, autocloseDropdown);
		}

		protected internal virtual void CloseDropDown(bool delay)
		{
		}

		protected internal virtual void RepositionDropDown(Point newLocation, Rectangle newExclusionRect)
		{
		}

		protected internal virtual bool CanDisplayToolTip
		{
			get { return false; }
		}

		protected internal virtual void DisplayToolTip()
		{
		}

		protected internal virtual void HideToolTip()
		{
		}

		protected internal virtual void DisplayCustomizeContextMenu(Point location)
		{
		}

		#endregion // Actions

		#region IProcessMnemonic

		bool IProcessMnemonic.IsActive
		{
			get { return this.isActive; }
		}

		bool IProcessMnemonic.Activate()
		{
			MenuAgentBase menuAgent = this.MenuAgent;

			// The agent does the activating, so the result reports whether the item really became
			// active afterwards.
			if (menuAgent == null || !this.CanActivate)
				return false;

			menuAgent.ActivateMenuItem(this);
			return this.isActive;
		}

		/// <summary>
		/// The item's mnemonic was pressed: an item with a submenu opens it, another item is
		/// clicked.
		/// </summary>
		bool IProcessMnemonic.ProcessMnemonic()
		{
			if (!this.Enabled)
				return false;

			MenuAgentBase menuAgent = this.MenuAgent;

			if (this.IsPopup)
			{
				if (menuAgent != null && this.CanActivate)
					menuAgent.ActivateMenuItem(this);

				// Opens at once without delay, leaves a submenu that is already open in place, and
				// lets the drop-down close itself.
				this.DropDown(false, false, true);
				return true;
			}

			// A plain item is clicked directly, even when the agent is missing.
			this.OnClick();
			return true;
		}

		#endregion // IProcessMnemonic

		#region Key tips

		internal virtual IKeyTipProvider DropDownKeyTipProvider
		{
			get { return null; }
		}

		internal virtual IKeyTipProvider[] GetKeyTipProviders()
		{
			return new IKeyTipProvider[0];
		}

		#endregion // Key tips

		#region Accessibility

		internal virtual AccessibleRole AccessibleRole
		{
			get { return AccessibleRole.MenuItem; }
		}

		internal virtual AccessibleStates AccessibleState
		{
			get
			{
				// For example, an enabled, active, open popup item gives Focusable, Focused,
				// HotTracked, HasPopup and Expanded.
				AccessibleStates state = AccessibleStates.Focusable;

				if (!this.Enabled)
					state |= AccessibleStates.Unavailable;

				if (this.isActive)
					state |= AccessibleStates.Focused | AccessibleStates.HotTracked;

				if (this.IsPopup)
					state |= AccessibleStates.HasPopup;

				if (this.IsOpen)
					state |= AccessibleStates.Expanded;

				return state;
			}
		}

		protected virtual string AccessibleValue
		{
			get { return null; }
			set { }
		}

		internal virtual string DefaultAction
		{
			get { return null; }
		}

		internal virtual string KeyboardShortcut
		{
			get { return this.ShortcutText; }
		}

		internal virtual void DoDefaultAction()
		{
			// Shared by MSAA and the UI Automation Invoke, so a disabled item ignores both.
			if (this.Enabled)
				this.OnClick();
		}

		internal AccessibleObject AccessibilityObject
		{
			get
			{
				if (this.accessibilityObject == null)
					this.accessibilityObject = this.CreateAccessibilityInstance();

				return this.accessibilityObject;
			}
		}

		protected internal virtual AccessibleObject CreateAccessibilityInstance()
		{
			// The wrapper builds the real AccessibleObject; only that object is stored.
			return new MenuItemAccessibleObject(this).AccessibleObject;
		}

		internal MenuItemBaseUiaProviderStub AutomationProviderStub
		{
			get
			{
				if (this.automationProviderStub == null)
					this.automationProviderStub = this.CreateUIAutomationStub();

				return this.automationProviderStub;
			}
		}

		internal virtual MenuItemBaseUiaProviderStub CreateUIAutomationStub()
		{
			return new MenuItemBaseUiaProviderStub(this);
		}

		#endregion // Accessibility

		#region MenuItemAccessibleObject

		/// <summary>
		/// MSAA object for a menu item.
		/// </summary>
		internal class MenuItemAccessibleObject : AccessibleObjectWrapper
		{
			private MenuItemBase menuItem;

			public MenuItemAccessibleObject(MenuItemBase menuItem)
			{
				this.menuItem = menuItem;
			}

			public override Rectangle Bounds
			{
				get
				{
					// Screen coordinates of the displayed element, or an empty rectangle while the
					// item is not shown.
					UIElement element = this.menuItem.UIElement;

					if (element == null || element.Control == null)
						return Rectangle.Empty;

					return element.Control.RectangleToScreen(element.Rect);
				}
			}

			public override string DefaultAction
			{
				get { return this.menuItem.DefaultAction; }
			}

			public override void DoDefaultAction()
			{
				this.menuItem.DoDefaultAction();
			}

			public override string KeyboardShortcut
			{
				get { return this.menuItem.KeyboardShortcut; }
			}

			public override string Name
			{
				// Reports the text without its mnemonic ampersands; setting the name has no
				// effect.
				get { return Utilities.StripMnemonics(this.menuItem.Text); }
				set { }
			}

			public override AccessibleObject Parent
			{
				get
				{
					// The accessible object of the control hosting the element, or null when the
					// item is not displayed.
					UIElement element = this.menuItem.UIElement;

					if (element != null && element.Control != null)
						return element.Control.AccessibilityObject;

					return null;
				}
			}

			public override AccessibleRole Role
			{
				get { return this.menuItem.AccessibleRole; }
			}

			public override AccessibleStates State
			{
				get { return this.menuItem.AccessibleState; }
			}

			public override string Value
			{
				get { return this.menuItem.AccessibleValue; }
				// Forwarded to the item; the base item's setter ignores it.
				set { this.menuItem.AccessibleValue = value; }
			}
		}

		#endregion // MenuItemAccessibleObject

		#region MenuItemBaseUiaProviderStub

		/// <summary>
		/// UI Automation provider for a menu item; its parent is the stub of the item collection.
		/// </summary>
		internal class MenuItemBaseUiaProviderStub : FragmentUIAProviderStub, IInvokeProvider
		{
			internal MenuItemBaseUiaProviderStub(MenuItemBase menuItem)
				: base(menuItem)
			{
			}

			internal MenuItemBase MenuItem
			{
				get { return this.Context as MenuItemBase; }
			}

			public override ControlType GetControlType()
			{
				return ControlType.MenuItem;
			}

			protected internal override string GetDefaultName()
			{
				// Falls back to the base name when the text is empty once mnemonics are stripped.
				string name = Utilities.StripMnemonics(this.MenuItem.Text);

				if (!string.IsNullOrEmpty(name))
					return name;

				return base.GetDefaultName();
			}

			/// <summary>
			/// The element that shows the menu item, if it is shown.
			/// </summary>
			internal UIElement UIElement
			{
				get { return this.MenuItem.UIElement; }
			}

			public override Rectangle GetBoundingRectangle()
			{
				UIElement element = this.MenuItem.UIElement;

				if (element == null || element.Control == null)
					return Rectangle.Empty;

				return element.Control.RectangleToScreen(element.Rect);
			}

			public override IRawElementProviderFragment GetParent()
			{
				// The collection's provider is the parent. A detached item has no parent, and so
				// no fragment root either.
				MenuItemsCollection collection = this.MenuItem.ParentCollection;

				if (collection == null)
					return null;

				return collection.AutomationProviderStub.Provider;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				IRawElementProviderFragment parent = this.GetParent();

				return parent != null ? parent.FragmentRoot : null;
			}

			protected override bool GetIsEnabled()
			{
				return this.MenuItem.Enabled;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return this.MenuItem.CanActivate;
			}

			protected override Control GetMarshallingControl()
			{
				// Prefers the control showing the element, then the agent's popup control, and
				// otherwise null.
				UIElement element = this.MenuItem.UIElement;

				if (element != null)
					return element.Control;

				MenuAgentBase menuAgent = this.MenuItem.MenuAgent;
				return menuAgent != null ? menuAgent.PopupControl : null;
			}

			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				// A menu item exposes no child fragments.
				return new List<FragmentUIAProviderStub>();
			}

			void IInvokeProvider.Invoke()
			{
				// Runs the same path as the MSAA default action.
				this.MenuItem.DoDefaultAction();
			}
		}

		#endregion // MenuItemBaseUiaProviderStub
	}
}
