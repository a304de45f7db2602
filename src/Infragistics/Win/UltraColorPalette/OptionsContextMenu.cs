/*
 * Provides the palette's options menu for choosing which color components, RGB, HSL or CMYK, the
 * palette shows. Each item stores its ColorComponents value in Tag; a click writes that value to
 * the palette's PaletteInfo.ColorComponents and moves the check mark to the clicked item. Before
 * the menu opens, the item matching the palette's resolved components is checked, so the mark
 * follows changes made elsewhere. The checked item is tracked in one field so that at most one
 * item is checked at a time.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraColorPalette
{
	internal class OptionsContextMenu : IGContextMenu
	{
        #region Members

        /// <summary>
        /// Separator items are recognized by this text, and it is also stored in their Tag.
        /// </summary>
        private const string SEPARATOR = "-";

        EventHandler contextMenuItemClickHandler;
        UltraColorPalette colorPalette;

        /// <summary>
        /// The item now showing the check mark, or null before the first check.
        /// </summary>
        MenuItem checkedItem;

        #endregion

        #region Constructors

        internal OptionsContextMenu(UltraColorPalette colorPalette)
        {
            // The palette is rejected when null because popup and click handling both read from
            // it.
            if (colorPalette == null)
                throw new ArgumentNullException();

            this.colorPalette = colorPalette;

            this.CreateMenuItems();
        }

        #endregion

        #region Methods

        #region Non-Public

        void CheckItem(MenuItem menuItem)
        {
            // Checking the item that is already checked returns early and changes nothing.
            if (menuItem == this.checkedItem)
                return;

            // The previous item is unchecked first so that only one item stays checked.
            if (this.checkedItem != null)
                this.checkedItem.Checked = false;

            menuItem.Checked = true;

            this.checkedItem = menuItem;
        }

        static IGMenuItem CreateSeparatorMenuItem()
        {
			IGMenuItem iGMenuItem = new IGMenuItem(SEPARATOR);
            iGMenuItem.Tag = OptionsContextMenu.SEPARATOR;
            return iGMenuItem;
        }

        #endregion // Non-Public

        #endregion // Methods

        #region Properties

        #region Non-Public

        EventHandler ContextMenuItemClickHandler
        {
            get
            {
                // Created on first read and reused afterwards, so every read returns the same
                // delegate instance.
                if (this.contextMenuItemClickHandler == null)
                    this.contextMenuItemClickHandler = new EventHandler(this.OnContextMenuItemClicked);

                return this.contextMenuItemClickHandler;
            }
        }

        #endregion // Non-Public

        #endregion // Properties

        #region Event Handlers

        #region Non-Public


        private void CreateMenuItems()
        {
            // Clearing first means a repeat call rebuilds the three items instead of adding
            // duplicates.
            this.MenuItems.Clear();

			IGMenuItem iGMenuItem;

            // RGB
            iGMenuItem = new IGMenuItem("RGB");
            iGMenuItem.Tag = ColorComponents.RGB;
            iGMenuItem.Click += new System.EventHandler(this.OnContextMenuItemClicked);
            this.MenuItems.Add(iGMenuItem);
            // HSL
            iGMenuItem = new IGMenuItem("HSL");
            iGMenuItem.Tag = ColorComponents.HSL;
            iGMenuItem.Click += new System.EventHandler(this.OnContextMenuItemClicked);
            this.MenuItems.Add(iGMenuItem);
            // CMYK
            iGMenuItem = new IGMenuItem("CMYK");
            iGMenuItem.Tag = ColorComponents.CMYK;
            iGMenuItem.Click += new System.EventHandler(this.OnContextMenuItemClicked);
            this.MenuItems.Add(iGMenuItem);
        }

        private void OnContextMenuItemClicked(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;

            // Separators are filtered here, before the helper casts Tag to ColorComponents.
            if (OptionsContextMenu.IsSeparator(menuItem))
                return;


            this.ProcessMenuItemClickHelper(menuItem);
        }

        #endregion // Non-Public

        #endregion // Event Handlers
        #region Base Class Overrides

        /// <summary>
        /// Called before the context menu is displayed.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected override void OnPopup(EventArgs e)
        {
            // The loop stops at the first item whose Tag matches; if none matches, the earlier
            // check mark is left in place.
            ColorComponents colorComponents = colorPalette.ColorComponentsResolved;
            foreach (MenuItem menuItem in this.MenuItems)
            {
                ColorComponents menuItemColorComponents = (ColorComponents)menuItem.Tag;
                if (menuItemColorComponents == colorComponents)
                {
                    this.CheckItem(menuItem);
                    break;
                }
            }

            base.OnPopup(e);
        }

        #endregion // Base Class (Overrides)

        #region Miscellaneous

        static bool IsSeparator(MenuItem menuItem)
        {
            return SEPARATOR == menuItem.Text;
        }

        #region Internal

        internal void ProcessMenuItemClickHelper(MenuItem menuItem)
        {
            // For example, clicking the HSL item sets ColorComponents.HSL on PaletteInfo, then
            // unchecks RGB if it held the mark and checks HSL.
            ColorComponents colorComponent = (ColorComponents)menuItem.Tag;
            colorPalette.PaletteInfo.ColorComponents = colorComponent;

            this.CheckItem(menuItem);
        }

        #endregion // Internal

        #endregion // Miscellaneous
    }
}
