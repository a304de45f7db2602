/*
 * Models one entry of the toolbar list: each ToolbarListMenuItem is bound to a toolbar, shows its
 * text or key, and is checked while the toolbar is visible. Clicking toggles the toolbar's
 * visibility when hiding is allowed or the toolbar is hidden, then closes the menu.
 * ToolbarListMenuItemUIElement draws the entry, is reused across layouts, and answers context
 * requests for UltraToolbar with the item's toolbar.
 */
using System;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using System.Drawing;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class ToolbarListMenuItem : MenuItemBase
	{
        /// <summary>
        /// Set by Activate and cleared by Deactivate; DrawAsActive reads it for highlighting.
        /// </summary>
        private bool activated;
		/// <summary>
		/// The toolbar this entry controls; also the identity used by IsSameMenuItem.
		/// </summary>
		private UltraToolbar toolbar;

        #region Constructor
        internal ToolbarListMenuItem(UltraToolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        internal ToolbarListMenuItem(UltraToolbar toolbar, bool isFirstInGroup) : this(toolbar)
        {
            // Assigned after the chained constructor has stored the toolbar.
            this.isFirstInGroup = isFirstInGroup;
        }

		#endregion //Constructor
		#region Base class overrides

        #region Activate
        protected internal override void Activate()
        {
            // call base class first or property returns incorrect value
            //
            base.Activate();

            // CanActivate is always true, so activation depends only on Enabled, which follows the
            // toolbar's AllowHidingResolved.
            if (this.Enabled &&
                this.CanActivate)
            {
                this.activated = true;
            }
        }
        #endregion Activate

        #region CanActivate
        protected internal override bool CanActivate
        {
            get
            {
		        // Every entry can take the highlight; Enabled decides whether it actually becomes
		        // active.
		        return true;
            }
        }
        #endregion //CanActivate

        #region Deactivate
        protected internal override void Deactivate()
        {
            base.Deactivate();

            // Cleared after the base call so the next paint draws the entry as inactive.
            this.activated = false;
        }
        #endregion Deactivate

        #region DisplayImage
        protected internal override bool DisplayImage
        {
            get { return false; }
        }
        #endregion //DisplayImage

        #region DrawAsActive
        protected internal override bool DrawAsActive
        {
            get { return this.activated; }
        }
        #endregion //DrawAsActive

        #region DropDown
        protected internal override void DropDown(System.Windows.Forms.Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
        {
            // there is nothing to do
        }
        #endregion //DropDown

        #region Editor
        protected internal override EmbeddableEditorBase Editor
        {
            get
            {
                return null;
            }
        }
        #endregion //Editor

        #region Enabled
        protected internal override bool Enabled
        {
            get
            {
                // We must include AllowHidingResolved here in addition to the check
                // in OnClick, because when this property is false we don't want to
                // draw the disabled check (i.e, when client tries to hide a toolbar
                // that can't be hidden).
                //
                return this.Toolbar.SettingsResolved.AllowHidingResolved;
            }
        }
        #endregion //Enabled

        #region OnClick
        protected internal override void OnClick()
        {
            // Need to check toolbar.AllowHiding.
            //
            // Always check UnderlyingToolbar in case our toolbar is a merged ribbon toolbar.
            // Under this scenario, we must set the ultimate underlying toolbar's visibility.
            //
            if (!this.Toolbar.VisibleResolved || this.Toolbar.SettingsResolved.AllowHidingResolved)
            {
                // The toggle flips the current resolved visibility. For example, a visible toolbar
                // that allows hiding becomes hidden, and a hidden toolbar is shown even when
                // hiding isn't allowed.
                if (this.Toolbar.UnderlyingToolbar != null)
                    this.Toolbar.UnderlyingToolbar.InternalSetVisible(!this.Toolbar.VisibleResolved, false);
                else
                    this.Toolbar.InternalSetVisible(!this.Toolbar.VisibleResolved, false);
            }

            // The menu closes on every click, including one that changed nothing.
            this.MenuAgent.CloseDropDown(false);
        }
        #endregion //OnClick

        #region GetMenuUIElement
        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            // A new element is created only on the first layout; afterwards the previous element
            // is re-initialized with this item and parent and returned.
            if (previousElement == null)
                return new ToolbarListMenuItemUIElement(parentElement, this);

            ((ToolbarListMenuItemUIElement) previousElement).InitializeElement(this, parentElement);

            // return the same one
            return previousElement;
        }
        #endregion //GetMenuUIElement

        #region GetMenuUIElementType
        protected internal override Type GetMenuUIElementType()
        {
            return typeof( ToolbarListMenuItemUIElement );
        }
        #endregion //GetMenuUIElementType

        #region GetTextSize
        protected internal override Size GetTextSize()
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;

            // Only the font is requested, since that's all text measurement needs.
            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole, ref appearance, ref flags);

            return this.GetTextSize(ref appearance);
        }

        protected internal override Size GetTextSize(ref AppearanceData appearance)
        {
            string text = this.Text;

            return this.MeasureString(ref appearance, null, text);
        }
        #endregion //GetTextSize

        #region IncrementClickCount
        protected internal override int IncrementClickCount()
        {
            // Clicks are not counted for these entries; zero is always returned.
            return 0;
        }
        #endregion //IncrementClickCount

        #region IsCheckedAsVisible
        protected internal override bool IsCheckedAsVisible
        {
            // The check mark follows the toolbar's resolved visibility, so it updates whenever the
            // toolbar is shown or hidden elsewhere.
            get { return this.Toolbar.VisibleResolved; }
        }
        #endregion //IsCheckedAsVisible

        #region IsFirstInGroup
        private bool isFirstInGroup;
        protected internal override bool IsFirstInGroup
        {
            get { return this.isFirstInGroup; }
        }
        #endregion //IsFirstInGroup

        #region IsOpen
        protected internal override bool IsOpen
        {
            get { return false; }
        }
        #endregion //IsOpen

        #region IsPopup
        protected internal override bool IsPopup
        {
            get { return false; }
        }
        #endregion //IsPopup

        #region IsSameMenuItem
        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            ToolbarListMenuItem item = menuItem as ToolbarListMenuItem;

            // Two entries match when they refer to the same toolbar instance; any other kind of
            // menu item never matches.
            if (item != null)
                return item.toolbar == this.toolbar;

            return false;
        }
        #endregion //IsSameMenuItem

        #region RecentlyUsed
        protected internal override bool RecentlyUsed
        {
            get
            {
                // Reporting every entry as recently used keeps them all visible.
                return true;
            }
        }
        #endregion //RecentlyUsed

        #region ResolveAppearance
        protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            // Alignment is fixed to left and middle before the manager resolves the rest; clearing
            // the flags keeps the manager from overriding them.
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            this.ToolbarsManager.ResolvePopupItemAppearance(null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this);
        }
        #endregion //ResolveAppearance

        #region ShortcutText
        protected internal override string ShortcutText
        {
            get { return string.Empty; }
        }
        #endregion //ShortcutText

        #region Text
        protected internal override string Text
        {
			get
			{
				string toolbarText = this.Toolbar.Text;

				// Falls back to the toolbar's key when its text is null or empty, so an untitled
				// toolbar still shows a label.
				if ( toolbarText != null && toolbarText.Length > 0 )
					return toolbarText;

				return this.Toolbar.Key;
			}
        }
        #endregion //Text

        #region UIRole
        public override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbManager = this.ToolbarsManager;

                return tbManager != null
                    ? StyleUtils.GetRole(tbManager, StyleUtils.Role.MenuItemToolbarList)
                    : null;
            }
        } 
        #endregion //UIRole

        #endregion //Base class overrides


        #region Toolbar
        internal UltraToolbar Toolbar
        {
            get { return this.toolbar; }
        }
        #endregion //Toolbar
    }

    public class ToolbarListMenuItemUIElement : PopupMenuItemUIElement
    {
        internal ToolbarListMenuItemUIElement(UIElement parent, ToolbarListMenuItem menuItem)
            : base(parent, menuItem)
        {
            // Setting the item as primary context is what lets Toolbar and GetContext find it
            // later.
            this.PrimaryContext = menuItem;
        }

		#region Toolbar

		/// <summary>
		/// Returns the associated toolbar. Can be null.
		/// </summary>
		public UltraToolbar Toolbar
		{
			get 
			{ 
				// Null when the primary context isn't a ToolbarListMenuItem.
				ToolbarListMenuItem menuItem = this.PrimaryContext as ToolbarListMenuItem;

				if ( menuItem != null )
					return menuItem.Toolbar;

				return null;
			}
		}

		#endregion Toolbar

        public override object GetContext(System.Type type, bool checkParentElementContexts)
        {

            if (type != null)
            {
                // UltraToolbar and its subclasses are answered with this element's toolbar, which
                // may be null; all other types go to the base lookup.
                if (type == typeof(UltraToolbar) || type.IsSubclassOf(typeof(UltraToolbar)))
                    return this.Toolbar;
            }

            return base.GetContext(type, checkParentElementContexts);
        }
	}
}
