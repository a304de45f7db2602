/*
 * Extends the WinForms context menu so that, for most values of Style, it draws its own popup
 * windows. When the menu pops up with at least one visible top-level item, OnPopup installs a hook
 * on the current thread's window procedure calls unless Style is Standard or System, and then sets
 * OwnerDraw on every nested IGMenuItem. While the hook is installed, each newly created window of
 * the popup-menu class is handed to ContextMenuPopupManager, which records it by handle until it
 * is destroyed. The hook removes itself on the second WM_ENTERMENULOOP after installation, on
 * WM_EXITMENULOOP, on thread exit or on Dispose. Painting helpers pick borders and colours from
 * the style, and the OwnerStyled style gets its appearance from two events. Arrow images and the
 * check glyph are loaded from embedded resources on first use and released in Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win.Touch;







namespace Infragistics.Win.IGControls
{
    /// <summary>
    /// Menu whose popups are drawn by this library for most values of Style. The native hook, the
    /// lazily loaded images and the owner-styled events all hang off an instance of this class.
    /// </summary>
    [ToolboxItem(false)]

    public class IGContextMenu : ContextMenu
    {
        /// <summary>
        /// Initial value of showShortcuts; it matches the DefaultValue(false) attribute on
        /// ShowShortcuts.
        /// </summary>
        private const bool ShowShortcutsDefault = false;
        /// <summary>
        /// A 16 by 16 size. ShouldSerializeImageSize compares against it and ResetImageSize
        /// restores it.
        /// </summary>
        internal static readonly Size ImageSizeDefault = new Size(16, 16);

        /// <summary>
        /// Starts as OfficeXP, so a new menu installs the hook on popup unless Style is changed to
        /// Standard or System.
        /// </summary>
        private MenuStyle menuStyle = MenuStyle.OfficeXP;

        private Size imageSize = IGContextMenu.ImageSizeDefault;
        private bool showShortcuts = ShowShortcutsDefault;
        /// <summary>
        /// The raw setting. HighlightDisableItemsResolved turns a Default value into a concrete one
        /// based on Style.
        /// </summary>
        private DefaultableBoolean highlightDisableItems;
        private ImageList imageList = null;

        /// <summary>
        /// Non-zero only while the hook is installed. StyleResolved reads it to fall back to
        /// Standard when no hook is present.
        /// </summary>
        private IntPtr hookHandle = IntPtr.Zero;
        /// <summary>
        /// Kept in a field so the delegate handed to SetWindowsHookEx stays reachable for as long
        /// as native code may call it. It is created once and reused by later installs.
        /// </summary>
        private NativeWindowMethods.HookProc hookCallBack = null;
        /// <summary>
        /// Set by InstallHook so that the first WM_ENTERMENULOOP after installation is consumed.
        /// Any later one removes the hook.
        /// </summary>
        private bool pendingMenuLoopInit = false;

        /// <summary>
        /// Created on first use by Office2007CheckGlyph and disposed in Dispose.
        /// </summary>
        private System.Drawing.Bitmap office2007CheckGlyph = null;

        /// <summary>
        /// The resource streams are kept open alongside their images because Image.FromStream needs
        /// the stream for the life of the image. Dispose closes them.
        /// </summary>
        private System.IO.Stream scrollArrowUpStream = null;
        private System.IO.Stream scrollArrowDownStream = null;
        private System.Drawing.Image scrollArrowUpImage = null;
        private System.Drawing.Image scrollArrowDownImage = null;

        /// <summary>
        /// Only stored here. The AdjustForTouchMode overloads pass it on to TouchUtilities.
        /// </summary>
        private bool touchMetricsEnabled;

        /// <summary>
        /// Backing delegates for the two custom events. The event accessors combine and remove
        /// handlers on them.
        /// </summary>
        private EventHandler<IGMenuResolveAppearanceEventArgs> resolveOwnerStyledMenuAppearance;
        private EventHandler<IGMenuItemResolveAppearanceEventArgs> resolveOwnerStyledMenuItemAppearance;

        /// <summary>
        /// Creates an empty menu; items can be added later through MenuItems.
        /// </summary>
        public IGContextMenu()
        {
            
        }

        
        /// <summary>
        /// Hands the items straight to the base ContextMenu.
        /// </summary>
        public IGContextMenu(MenuItem[] menuItems)
            : base(menuItems)
        { 
            
        }

        /// <summary>
        /// The requested style. OnPopup uses it to decide whether to hook, and MSColors,
        /// NonClientPaint, HighlightDisableItemsResolved and InitializeOwnerDrawState also read it.
        /// GetBorderWidth uses StyleResolved instead.
        /// </summary>
        public MenuStyle Style
        {
            get
            {
                return this.menuStyle;
            }
            set
            {
                this.menuStyle = value;
            }
        }

        /// <summary>
        /// The style actually in effect. For example, with Style set to Office2003 this returns
        /// Office2003 while the hook is installed, but Standard before popup, after the hook is
        /// removed, or if installing it failed.
        /// </summary>
        public MenuStyle StyleResolved
        {
            get
            {
                if (this.hookHandle == IntPtr.Zero)
                    return MenuStyle.Standard;
                else
                    return this.Style;
            }
        }

        /// <summary>
        /// Explicit True or False overrides the style-based default computed by
        /// HighlightDisableItemsResolved.
        /// </summary>
        [DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean HighlightDisableItems
        {
            get
            {
                return this.highlightDisableItems;
            }
            set               
            {               
                this.highlightDisableItems = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DefaultableBoolean HighlightDisableItemsResolved
        {
            // An explicit setting is returned as is. Otherwise it depends on Style, not
            // StyleResolved. For example, Default with Office2007 gives False, while Default with
            // Office2003, Standard, System or OwnerStyled gives True.
            get
            {
                if (this.highlightDisableItems != DefaultableBoolean.Default)
                    return this.highlightDisableItems;

                switch (this.Style)
                {
                    case MenuStyle.Office2000:
                    case MenuStyle.OfficeXP:
                    case MenuStyle.Office2007:
                    case MenuStyle.ScenicRibbon:
                    case MenuStyle.Office2010:
                    case MenuStyle.Office2013:
                        return DefaultableBoolean.False;
                }

                return DefaultableBoolean.True;
            }
        }

        [DefaultValue(false)]
        public bool ShowShortcuts
        {
            // The setter only stores the value; nothing in this class reads it.
            get
            {
                return this.showShortcuts;
            }
            set
            {
                if (this.showShortcuts == value)
                    return;

                this.showShortcuts = value;
            }
        }

        /// <summary>
        /// Gets/sets the size of the images.
        /// </summary>
        public Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
            set
            {
                // An equal value returns before validation, so setting the current size again is a
                // no-op.
                if (value == this.imageSize)
                {
                    return;
                }

                // The incoming value is checked, so a negative width or height is rejected
                // before it is stored.
                if (value.Width < 0 ||
                    value.Height < 0)
                {
                    // For example, Size(-1, 16) throws here, while Size(0, 0) is accepted.
                    throw new ArgumentOutOfRangeException("Width and Height must be at least 0.");
                }

                this.imageSize = value;
            }
        }

        #region ShouldSerializeImageSize

        /// <summary>
        /// Returns true if the image size is not equal to the default size.
        /// </summary>
        /// <returns>True if the image size is not equal to the default size.</returns>
        protected bool ShouldSerializeImageSize()
        {
            // Called through the designer's ShouldSerialize naming convention. The size is written
            // out only when it differs from 16 by 16.
            return this.imageSize != ImageSizeDefault;
        }

        #endregion // ShouldSerializeImageSize

        #region ResetImageSize

        /// <summary>
        /// Resets the image size to the default size.
        /// </summary>
        public void ResetImageSize()
        {
            // Goes through the ImageSize setter, so the equality check applies.
            this.ImageSize = ImageSizeDefault;
        }

        #endregion // ResetImageSize

        /// <summary>
        /// Only stored here for use by the menu items and drawing code.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                return this.imageList;
            }
            set
            {
                this.imageList = value;               
            }
        }

        #region Office2007CheckGlyph

        /// <summary>
        /// The bitmap is loaded once from an embedded resource. The resource name is resolved
        /// relative to the namespace of UltraControlBase in that type's assembly.
        /// </summary>
        internal Bitmap Office2007CheckGlyph
        {
            get
            {
                if (this.office2007CheckGlyph == null)
                {
                    Type t = typeof(UltraControlBase);
                    Stream stream = t.Module.Assembly.GetManifestResourceStream(t, "Graphics.Glyphs.ContextMenu.Office2007ContextMenuCheckGlyph.bmp");
                    this.office2007CheckGlyph = new Bitmap(stream);

                    // The bmp has a magenta background that is not transparent,
                    // so make it so.
                    //
                    this.office2007CheckGlyph.MakeTransparent(Color.Magenta);
                }

                return this.office2007CheckGlyph;
            }
        }

        #endregion //Office2007CheckGlyph
        
        /// <summary>
        /// Picks the colour table for Style. OwnerStyled shares the Office2013 table as its base
        /// colours. Standard, System, Office2000, OfficeXP and any other style get null, and
        /// NonClientPaint reads this only for styles that have a table.
        /// </summary>
        internal MicrosoftColorTable MSColors
        {
            get
            {
                switch (this.Style)
                {
                    case MenuStyle.Office2003:
                        return Office2003ColorTable.Colors;
                    case MenuStyle.VisualStudio2005:
                        return VisualStudio2005ColorTable.Colors;
                    case MenuStyle.Office2007:
                        return Office2007ColorTable.Colors;
                    case MenuStyle.VisualStudio2008:
                        return VisualStudio2008ColorTable.Colors;
                    case MenuStyle.ScenicRibbon:
                        return ScenicRibbonColorTable.Colors;
                    case MenuStyle.Office2010:
                        return Office2010ColorTable.Colors;
                    case MenuStyle.Office2013:
                        return Office2013ColorTable.Colors;
                    case MenuStyle.OwnerStyled:
                        return Office2013ColorTable.Colors;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Counts only the direct children of this menu.
        /// </summary>
        private bool HasMenuItems
        {
            get
            {
                return this.MenuItems.Count > 0;
            }
        }

        /// <summary>
        /// Only top-level items are checked. A menu whose only visible items are nested under
        /// hidden parents counts as having none.
        /// </summary>
        private bool HasVisibleMenuItems
        {
            get
            {
                if (!this.HasMenuItems)
                    return false;

                foreach(MenuItem item in this.MenuItems)
                {
                    if (item.Visible)
                        return true;
                }

                return false;
            }
        }

        #region ScrollArrowImages
        /// <summary>
        /// Loaded on first access. If the resource is missing, the field stays null and the load is
        /// tried again on the next access.
        /// </summary>
        internal Image ScrollArrowUpImage
        {
            get
            {
                if (null == this.scrollArrowUpImage)
                {
                    String file = "Graphics.ContextMenuScrollArrow.ico";
                    Type t = typeof(UltraControlBase);

                    this.scrollArrowUpStream = t.Module.Assembly.GetManifestResourceStream(t, file);
                    
                    if ( null != this.scrollArrowUpStream )
                    {
                        this.scrollArrowUpImage = System.Drawing.Image.FromStream(this.scrollArrowUpStream);
                    }
                }

                return this.scrollArrowUpImage;
            }
        }

        /// <summary>
        /// Loads its own copy of the same icon, which is rotated 180 degrees, so the up image is
        /// left unchanged. The rotation happens only when the loaded image is a Bitmap.
        /// </summary>
        internal Image ScrollArrowDownImage
        {
            get
            {
                if (null == this.scrollArrowDownImage)
                {
                    String file = "Graphics.ContextMenuScrollArrow.ico";
                    Type t = typeof(UltraControlBase);

                    this.scrollArrowDownStream = t.Module.Assembly.GetManifestResourceStream(t, file);
                    
                    if ( null != this.scrollArrowDownStream )
                    {
                        this.scrollArrowDownImage = System.Drawing.Image.FromStream(this.scrollArrowDownStream);
                    }

                    if ( this.scrollArrowDownImage is Bitmap )
                        ((Bitmap)this.scrollArrowDownImage).RotateFlip(RotateFlipType.Rotate180FlipNone);
                }

                return this.scrollArrowDownImage;
            }
        }
        #endregion //ScrollArrowImages


        /// <summary>
        /// The base call comes first so Popup handlers run before the visibility check. With no
        /// visible item, no hook is installed and owner-draw flags are left alone. Owner-draw flags
        /// are set even for Standard, which does not hook.
        /// </summary>
        protected override void OnPopup(EventArgs e)
        {
            base.OnPopup(e);

            if ( false == this.HasVisibleMenuItems )
                return;

            if ( this.Style != MenuStyle.Standard && this.Style != MenuStyle.System )
                this.InstallHook();

            this.InitializeOwnerDrawState();
        }


        /// <summary>
        /// The hook is removed before the images are released so the native callback is not left
        /// pointing at a disposed menu. This cleanup runs whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.RemoveHook();

            if (this.scrollArrowUpStream != null)
            {
                this.scrollArrowUpStream.Close();
            }

            if (this.scrollArrowUpImage != null)
            {
                this.scrollArrowUpImage.Dispose();
            }

            if (this.scrollArrowDownStream != null)
            {
                this.scrollArrowDownStream.Close();
            }

            if (this.scrollArrowDownImage != null)
            {
                this.scrollArrowDownImage.Dispose();
            }

            if (this.office2007CheckGlyph != null)
            {
                this.office2007CheckGlyph.Dispose();
            }

            // call the base class
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the border widths of the menu.
        /// </summary>
        /// <returns>ui element border widths for the style of menu.</returns>
        protected internal virtual UIElementBorderWidths GetBorderWidth()
        {
            // Widths follow StyleResolved. For example, Style OfficeXP with the hook installed
            // falls to the default branch: 1 left and right, 3 top and bottom. The same menu
            // without the hook resolves to Standard and gets 3 on every side.
            UIElementBorderWidths borderWidths = new UIElementBorderWidths();

            switch (this.StyleResolved)
            {
                case MenuStyle.Standard:
                case MenuStyle.Office2000:
                    borderWidths.Left   = 3;
                    borderWidths.Right  = 3;
                    borderWidths.Top    = 3;
                    borderWidths.Bottom = 3;
                    break;
                case MenuStyle.Office2007:
                case MenuStyle.ScenicRibbon:
                case MenuStyle.Office2010:
                case MenuStyle.Office2013:
                    borderWidths.Left   = 2;
                    borderWidths.Right  = 2;
                    borderWidths.Top    = 2;
                    borderWidths.Bottom = 2;
                    break;
                default:
                    borderWidths.Left = 1;
                    borderWidths.Right = 1;
                    borderWidths.Top = 3;
                    borderWidths.Bottom = 3;
                    break;
            }

            return borderWidths;
        }

        /// <summary>
        /// Erases the menu background.
        /// </summary>
        /// <param name="e">The paint event information.</param>        
        /// <returns>True if the back ground should be painted by the menu infra. This could be used by scrollable menu to draw the back ground before the scroll buttons.</returns>
        protected internal virtual bool EraseBackground(PaintEventArgs e)
        {
            // Always true here, so the menu infrastructure paints the background. Derived menus
            // can override this.
            return true;
        }

        /// <summary>
        /// Paints the border of the menu.
        /// </summary>
        /// <param name="e">The paint event information.</param>
        /// <param name="displayRect">The rectangle comprising of.</param>
        /// <returns>Returns true if menu painting done by derived classes else base drawing will be done</returns>
        protected internal virtual bool NonClientPaint(PaintEventArgs e, Rectangle displayRect)
        {
            // Switches on Style, not StyleResolved. Each branch clears the whole surface and then
            // draws a one-colour or 3D border. System and unlisted styles such as
            // WindowsVistaToolbar paint nothing but still return true.
            switch (Style)
            {
                case MenuStyle.Standard:
                case MenuStyle.Office2000:
                    e.Graphics.Clear(SystemColors.Control);
                    ControlPaint.DrawBorder3D(e.Graphics, displayRect, Border3DStyle.Raised, Border3DSide.All);
                    break;

                case MenuStyle.OfficeXP:
                    e.Graphics.Clear(XPItemColor.MenuDroppedBackColor);
                    Color borderColorXP = XPItemColor.MenuDroppedBorder;
                    ControlPaint.DrawBorder(e.Graphics, displayRect, borderColorXP, ButtonBorderStyle.Solid);
                    break;

                case MenuStyle.Office2003:
                case MenuStyle.Office2007:
                case MenuStyle.VisualStudio2005:
                case MenuStyle.VisualStudio2008:
                case MenuStyle.ScenicRibbon:
                case MenuStyle.Office2010:
                case MenuStyle.Office2013:
                    e.Graphics.Clear(this.MSColors.MenuDroppedBackColor);
                    Color borderColorML = this.MSColors.PopupMenuBorder;
                    ControlPaint.DrawBorder(e.Graphics, displayRect, borderColorML, ButtonBorderStyle.Solid);
                    break;

                case MenuStyle.OwnerStyled:
                    {
                        // The Office2013 back colour is painted first so the surface keeps that
                        // base colour when handlers set no back colour.
                        e.Graphics.Clear(this.MSColors.MenuDroppedBackColor);

                        // With no handler attached, this is a fresh AppearanceData with nothing
                        // set, so both the gradient and the border colour fall back to the colour
                        // table.
                        AppearanceData appearance = this.FireResolveOwnerStyledMenuAppearanceEvent();
                        if (appearance.HavePropertiesBeenSet(AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2))
                            DrawUtility.DrawBackColor(null, e.Graphics, ref appearance, displayRect, displayRect, true);
                        // A border colour set by a handler wins; otherwise the table's popup
                        // border colour is used.
                        Color borderColor = appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) ? appearance.BorderColor : this.MSColors.PopupMenuBorder;
                        ControlPaint.DrawBorder(e.Graphics, displayRect, borderColor, ButtonBorderStyle.Solid);
                    }
                    break;
                default:
                    break;
            }

            // we are not calling base class's paint function here
            return true;
        }

        /// <summary>
        /// Reset owner draw state of child menu items
        /// </summary>
        /// <param name="value">True if applying owner draw </param>
        /// <param name="items">Menu items</param>
        private void ResetOwnerDrawState(bool value, Menu.MenuItemCollection items)
        {
            // Walks the item tree depth first. Items that are not IGMenuItem keep their OwnerDraw
            // value, but their children are still visited.
            foreach(MenuItem item in items)
            {
                if (item is IGMenuItem)
                {
                    // Standard menu style does not support custom drawing (owner drawn) for separator.
                    if (this.StyleResolved == MenuStyle.Standard && item.Text == "-")
                        item.OwnerDraw = false;
                    else
                        item.OwnerDraw = value;
                }

                this.ResetOwnerDrawState(value, item.MenuItems);
            }
        }

        /// <summary>
        /// Reset owner draw state of all child menu items in context menu.
        /// </summary>
        private void InitializeOwnerDrawState()
        {
            // OnPopup calls this after InstallHook, so StyleResolved already reflects whether the
            // hook took. If it did not, IGMenuItem separators at any depth are left
            // non-owner-drawn. The first pass clears every IGMenuItem; the second sets OwnerDraw
            // to true on all of them unless Style is System.
            this.ResetOwnerDrawState(false, this.MenuItems);
            this.ResetOwnerDrawState(!(this.Style == MenuStyle.System), this.MenuItems);
        }

        /// <summary>
        /// Hook windows shell to temporarily get notification of the menu creation
        /// </summary>
        private bool InstallHook()
        {
            // The flag is set before the attempt, so the next WM_ENTERMENULOOP is ignored. Any
            // exception yields false, and OnPopup ignores the result.
            this.pendingMenuLoopInit = true;
            
            try
            {
                //	Request assertion for unmanaged code.
                SecurityPermission securityPermission = new SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                // The unmanaged-code permission is asserted only when Utilities.CanAssert allows
                // it; otherwise the call proceeds without the assertion.
                if (Utilities.CanAssert)
                    securityPermission.Assert();
                
                this.InstallHookUnsafe();

                return true;
            }
            catch
            {
                return false;
            }        
        }

        /// <summary>
        /// Remove the hook
        /// </summary>
        private void RemoveHook()
        {
            // All exceptions are swallowed, because this runs from Dispose, from the hook callback
            // and from the thread-exit handler.
            try
            {
                //	Request assertion for unmanaged code.
                SecurityPermission securityPermission = new SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                if (Utilities.CanAssert)
                    securityPermission.Assert();

                this.RemoveHookUnsafe();
            }
            catch { }
        }

        private void InstallHookUnsafe()
        {
            // Any earlier hook is removed first so this menu holds at most one.
            if (this.hookHandle != IntPtr.Zero)
                this.RemoveHookUnsafe();

            if (this.hookCallBack == null)
                this.hookCallBack = new NativeWindowMethods.HookProc(this.HookProc);

            // The subscription is paired with the unsubscription in RemoveHookUnsafe, so a thread
            // that ends while the hook is set still unhooks.
            Application.ThreadExit += new EventHandler(this.OnApplicationThreadExit);

            // The hook is limited to the calling thread: the module handle is zero and the thread
            // id is the current one.
            this.hookHandle = NativeWindowMethods.SetWindowsHookEx((int)NativeWindowMethods.WindowsHooks.WH_CALLWNDPROC,
                            this.hookCallBack, IntPtr.Zero, NativeWindowMethods.GetCurrentThreadIdApi());
        }

        private void RemoveHookUnsafe()
        {
            // A no-op when nothing is installed, which makes repeated RemoveHook calls harmless.
            if (this.hookHandle == IntPtr.Zero)
            {
                return;
            }

            Application.ThreadExit -= new EventHandler(this.OnApplicationThreadExit);

            NativeWindowMethods.UnhookWindowsHookEx(this.hookHandle);

            // Resetting to zero makes StyleResolved fall back to Standard.
            this.hookHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Windows hook method to listen to shell messages. If menu related messages are found it
        /// is subclassed to handle the drawing.
        /// </summary>
        /// <param name="ncode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr HookProc(int ncode, IntPtr wParam, IntPtr lParam)
        {
            // For WH_CALLWNDPROC hooks, lParam points to a CWPSTRUCT describing the message about
            // to be delivered.
            NativeWindowMethods.CWPSTRUCT cwp = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.CWPSTRUCT));

            switch(cwp.message)
            {
                // A popup menu window has the class name "#32768".
                case (int)NativeWindowMethods.Message.WM_NCCREATE:
                {
                    // The class name is read into a 40-character buffer and compared after
                    // trimming.
                    StringBuilder builder = new StringBuilder(40);
                    NativeWindowMethods.GetClassName(cwp.hwnd, builder, builder.Capacity);

                    if (builder.ToString().Trim() == "#32768")
                    {
                        // Any popup-menu-class window created on this thread while the hook is set
                        // is registered with this menu.
                        ContextMenuPopupManager.Subclass(this, cwp.hwnd);
                    }

                    break;
                }

                case (int)NativeWindowMethods.Message.WM_ENTERMENULOOP:
                    // The first entry into a menu loop after installation only clears the flag; a
                    // later entry means a new loop has begun and the hook is taken down.
                    if (this.pendingMenuLoopInit)
                        this.pendingMenuLoopInit = false;
                    else
                        this.RemoveHook();
                    break;

                case (int)NativeWindowMethods.Message.WM_EXITMENULOOP:
                    // Leaving the menu loop ends the need for the hook.
                    this.RemoveHook();
                    break;
            }
            // Every message is passed on, so other hooks in the chain still see it.
            return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);            
        }

        private void OnApplicationThreadExit(object sender, EventArgs e)
        {
            // Keeps the hook from outliving the thread it was installed on.
            this.RemoveHook();
        }

        /// <summary>
        /// Default and any unlisted display style map to System, and WindowsVista maps to
        /// WindowsVistaToolbar. Every other listed value maps to the menu style of the same name.
        /// </summary>
        internal static MenuStyle DisplayStyleToMenuStyle(EmbeddableElementDisplayStyle displayStyle)
        {
            switch (displayStyle)
            {
                case EmbeddableElementDisplayStyle.Default:
                    return MenuStyle.System;
                case EmbeddableElementDisplayStyle.Office2000:
                    return MenuStyle.Office2000;
                case EmbeddableElementDisplayStyle.OfficeXP:
                    return MenuStyle.OfficeXP;
                case EmbeddableElementDisplayStyle.Office2003:
                    return MenuStyle.Office2003;
                case EmbeddableElementDisplayStyle.VisualStudio2005:
                    return MenuStyle.VisualStudio2005;
                case EmbeddableElementDisplayStyle.Standard:
                    return MenuStyle.Standard;
                case EmbeddableElementDisplayStyle.Office2007:
                    return MenuStyle.Office2007;
                case EmbeddableElementDisplayStyle.WindowsVista:
                    return MenuStyle.WindowsVistaToolbar;
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                    return MenuStyle.ScenicRibbon;
                case EmbeddableElementDisplayStyle.Office2010:
                    return MenuStyle.Office2010;
                case EmbeddableElementDisplayStyle.Office2013:
                    return MenuStyle.Office2013;
                default:
                    return MenuStyle.System;
            }
        }

        internal void DrawScrollButton(PaintEventArgs pe, Rectangle rect, bool up, UIElementButtonState state)
        {
            // Throws if the chosen arrow image could not be loaded, because img.Size is read
            // without a null check.
            Image img = up ? this.ScrollArrowUpImage : this.ScrollArrowDownImage;

            // Disabled whenever the Inactive bit is set, whatever other state bits accompany it.
            bool disabled = UIElementButtonState.Inactive == (state & UIElementButtonState.Inactive);

            Rectangle srcRect = new Rectangle(new Point(0,0), img.Size);

            Rectangle dstRect;
            // The up arrow is placed 17 pixels from the left and 5 below the top. The down arrow
            // is placed 4 pixels above the bottom at the same horizontal offset.
            if (up)
                dstRect = new Rectangle(rect.Left + 17, rect.Top + 5, img.Width, img.Height);
            else
                dstRect = new Rectangle(rect.Left + 17, rect.Bottom - 4, img.Width, img.Height);

            ImageAttributes att = new ImageAttributes();

            ColorMap[] map = new ColorMap[1] { new ColorMap() };
            // When disabled, a copy with black remapped to white is drawn first, and the gray copy
            // below is drawn over it at the same place.
            if (disabled)
            {
                rect.Offset(1, 1);
                map[0].OldColor = Color.Black;
                map[0].NewColor = Color.White;
                att.SetRemapTable(map);
                pe.Graphics.DrawImage(img, dstRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, att);
                rect.Offset(-1, -1);
            }
            // This final draw always happens: black stays black when enabled and becomes gray when
            // disabled.
            map[0].OldColor = Color.Black;
            map[0].NewColor = disabled ? Color.Gray : Color.Black;
            att.SetRemapTable(map);
            pe.Graphics.DrawImage(img, dstRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, att);
        }

        #region IGContextMenu Touch Metrics
        /// <summary>
        /// Changing this value only affects later calls to the AdjustForTouchMode overloads.
        /// </summary>
        public bool TouchMetricsEnabled
        {
            get
            {
                return this.touchMetricsEnabled;
            }
            set
            {
                if (this.touchMetricsEnabled == value)
                    return;

                this.touchMetricsEnabled = value;
            }
        }
        #endregion // IGContextMenu Touch Metrics

        #region AdjustForTouchMode
        /// <summary>
        /// Calls the padding overload with a padding of 0.
        /// </summary>
        internal int AdjustForTouchMode(Control control, int extent)
        {
            return this.AdjustForTouchMode(control, extent, 0);
        }

        /// <summary>
        /// Fixes adjustByWidth to true and forwards to the general overload.
        /// </summary>
        internal int AdjustForTouchMode(Control control, int extent, int padding)
        {
            return this.AdjustForTouchMode(control, extent, true, padding);
        }

        /// <summary>
        /// The overloads end up here, where TouchUtilities applies this menu's TouchMetricsEnabled
        /// flag to the extent.
        /// </summary>
        internal int AdjustForTouchMode(Control control, int extent, bool adjustByWidth = true, int padding = 0)
        {
            return TouchUtilities.AdjustForTouchMode(control, this.TouchMetricsEnabled, extent, adjustByWidth, padding);
        }

        internal Size AdjustForTouchMode(Control control, Size size)
        {
            // Size version of the adjustment, using the same TouchMetricsEnabled flag.
            return TouchUtilities.AdjustForTouchMode(control, this.TouchMetricsEnabled, size);
        }
        #endregion // AdjustForTouchMode


        #region Owner Styled Menus
        #region Events

        /// <summary>
        /// Allows owner drawn menus (Style property is set to OwnerStyled) to customize the 
        /// Appearance settings on the menu and menu items. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ResolveOwnerStyledMenuAppearance event is fired for the menu before drawing 
        /// the menu surface and for menu items after the ResolveOwnerStyledMenuItemAppearance event.
        /// </para>
        /// </remarks>
        public event EventHandler<IGMenuResolveAppearanceEventArgs> ResolveOwnerStyledMenuAppearance
        {
            add
            {
                // The first handler is stored directly, and later ones are combined into a
                // multicast delegate.
                if (this.resolveOwnerStyledMenuAppearance == null)
                    this.resolveOwnerStyledMenuAppearance = value;
                else
                    this.resolveOwnerStyledMenuAppearance = (EventHandler<IGMenuResolveAppearanceEventArgs>)System.Delegate.Combine(this.resolveOwnerStyledMenuAppearance, value);
            }
            remove
            {
                // Removal is skipped when no handler is attached.
                if (this.resolveOwnerStyledMenuAppearance != null)
                    this.resolveOwnerStyledMenuAppearance = (EventHandler<IGMenuResolveAppearanceEventArgs>)System.Delegate.Remove(this.resolveOwnerStyledMenuAppearance, value);
            }
        }

        /// <summary>
        /// Allows owner drawn menus (Style property is set to OwnerStyled) to customize the 
        /// Appearance settings on the menu items. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The ResolveOwnerStyledMenuItemAppearance event is fired before the 
        /// ResolveOwnerStyledMenuAppearance event for the same menu item.
        /// </para>
        /// </remarks>
        public event EventHandler<IGMenuItemResolveAppearanceEventArgs> ResolveOwnerStyledMenuItemAppearance
        {
            add
            {
                // Same combining scheme as the menu-level event, on the item-level delegate.
                if (this.resolveOwnerStyledMenuItemAppearance == null)
                    this.resolveOwnerStyledMenuItemAppearance = value;
                else
                    this.resolveOwnerStyledMenuItemAppearance = (EventHandler<IGMenuItemResolveAppearanceEventArgs>)System.Delegate.Combine(this.resolveOwnerStyledMenuItemAppearance, value);
            }
            remove
            {
                // Removal is skipped when no handler is attached.
                if (this.resolveOwnerStyledMenuItemAppearance != null)
                    this.resolveOwnerStyledMenuItemAppearance = (EventHandler<IGMenuItemResolveAppearanceEventArgs>)System.Delegate.Remove(this.resolveOwnerStyledMenuItemAppearance, value);
            }
        }
        #endregion //Events

        #region Methods

        #region OnResolveOwnerStyleMenuAppearance

        /// <summary>
        /// Raises the <see cref="ResolveOwnerStyledMenuAppearance"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnResolveOwnerStyledMenuAppearance(IGMenuResolveAppearanceEventArgs e)
        {
            // Fire the ResolveOwnerStyledMenuAppearance event
            if (this.resolveOwnerStyledMenuAppearance != null)
                this.resolveOwnerStyledMenuAppearance(this, e);
        }
        #endregion // OnResolveOwnerStyleMenuAppearance

        #region OnResolveOwnerStyleMenuItemAppearance

        /// <summary>
        /// Raises the <see cref="ResolveOwnerStyledMenuItemAppearance"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnResolveOwnerStyledMenuItemAppearance(IGMenuItemResolveAppearanceEventArgs e)
        {
            // Fire the ResolveOwnerStyledMenuItemAppearance event
            if (this.resolveOwnerStyledMenuItemAppearance != null)
                this.resolveOwnerStyledMenuItemAppearance(this, e);
        }
        #endregion // OnResolveOwnerStyleMenuItemAppearance

        #region FireResolveOwnerStyledMenuAppearanceEvent

        /// <summary>
        /// Handlers edit args.Appearance in place. The same object is returned even when no handler
        /// is attached, in which case nothing in it is set.
        /// </summary>
        internal AppearanceData FireResolveOwnerStyledMenuAppearanceEvent()
        {
            IGMenuResolveAppearanceEventArgs args = new IGMenuResolveAppearanceEventArgs();
            this.OnResolveOwnerStyledMenuAppearance(args);

            return args.Appearance;
        }
        #endregion // FireResolveOwnerStyledMenuAppearanceEvent

        #region FireResolveOwnerStyledMenuItemAppearanceEvent

        internal AppearanceData FireResolveOwnerStyledMenuItemAppearanceEvent(DrawItemEventArgs args, IGMenuItem item, ref UIElementBorderStyle borderStyle)
        {
            // One args object serves both events because the item args derive from the menu args.
            // A menu-level handler therefore sees, and can overwrite, what the item-level handler
            // set.
            IGMenuItemResolveAppearanceEventArgs itemArgs = new IGMenuItemResolveAppearanceEventArgs(args, item);
            this.OnResolveOwnerStyledMenuItemAppearance(itemArgs);
            this.OnResolveOwnerStyledMenuAppearance(itemArgs);
            // The border style chosen by the handlers is written back to the caller through the
            // ref parameter.
            borderStyle = itemArgs.BorderStyle;
            return itemArgs.Appearance;
        }
        #endregion // FireResolveOwnerStyledMenuItemAppearanceEvent
        #endregion // Methods

        #region Properties

        #region ZoomFactor
        /// <summary>
        /// Gets or sets the percentage value of the context menu to zoom in or out from the base context menu.
        /// </summary>
        public float? ZoomFactor { get; set; }
        #endregion // ZoomFactor

        #endregion // Properties
        #endregion // Owner Styled Menus
    }

    /// <summary>
    /// Carries the appearance that handlers fill in. It starts empty, and RequestedProps starts as
    /// AllRender.
    /// </summary>
    public class IGMenuResolveAppearanceEventArgs : EventArgs
    {
        public IGMenuResolveAppearanceEventArgs()
        {
            this.Appearance = new AppearanceData();
            this.RequestedProps = AppearancePropFlags.AllRender;
        }

        public AppearanceData Appearance { get; set; }

        public AppearancePropFlags RequestedProps { get; set; }
    }

    /// <summary>
    /// Wraps the DrawItemEventArgs of the item being drawn. Bounds, Index and State read through to
    /// it, and Item exposes the IGMenuItem.
    /// </summary>
    public class IGMenuItemResolveAppearanceEventArgs : IGMenuResolveAppearanceEventArgs
    {
        private DrawItemEventArgs principal;
        private IGMenuItem item;

        public IGMenuItemResolveAppearanceEventArgs(DrawItemEventArgs drawItemArgs, IGMenuItem item)
        {
            this.principal = drawItemArgs;
            this.item = item;
        }

        /// <summary>
        /// Not set by the constructor; handlers set it and
        /// FireResolveOwnerStyledMenuItemAppearanceEvent copies it back.
        /// </summary>
        public UIElementBorderStyle BorderStyle { get; set; }

        public Rectangle Bounds
        {
            get
            {
                return this.principal.Bounds;
            }
        }

        public int Index
        {
            get
            {
                return this.principal.Index;
            }
        }

        public MenuItem Item
        {
            get
            {
                return this.item;
            }
        }

        public DrawItemState State
        {
            get
            {
                return this.principal.State;
            }
        }
    }

    ///<summary>
    ///Keeps track of the native popup windows of context menus.
    ///</summary>


    internal class ContextMenuPopupManager
    {
        /// <summary>
        /// Private, so the only instance is the one made by GetManager.
        /// </summary>
        private ContextMenuPopupManager()
        { 
        
        }

        /// <summary>
        /// Created once, so the same delegate instance is attached to every tracked window's
        /// DestroyWindow event.
        /// </summary>
        private EventHandler DestroyWindowHandler
        {
            get
            {
                if (this.destroyWindowHandler == null)
                    this.destroyWindowHandler = new EventHandler(this.OnDestroyWindow);
                return this.destroyWindowHandler;
            }
        }

        private void OnDestroyWindow(object sender, EventArgs e)
        {
            // Takes the same type lock as Subclass, so removal cannot interleave with an add.
            lock(typeof(ContextMenuPopupManager))
            {
                NativeContextMenu item = sender as NativeContextMenu;
                if (item != null)
                    this.Menus.Remove(item.Handle);
            }
        }

        /// <summary>
        /// Maps a window handle to its NativeContextMenu and is created on first use.
        /// </summary>
        private Hashtable Menus
        {
            get
            {
                if (this.menus == null)
                    this.menus = new Hashtable(5);
                return menus;
            }
        }

        private void AddItem(IGContextMenu contextMenu, IntPtr hwnd)
        {
            // Handles that no longer name a window are ignored.
            if (!NativeWindowMethods.IsWindow(hwnd)) 
                return;

            // An already-tracked handle returns early, which keeps Hashtable.Add from throwing on
            // a duplicate key.
            NativeContextMenu item = manager.FindItem(hwnd);

            if (item != null) 
                return; 

            item = new NativeContextMenu(contextMenu, hwnd);

            this.Menus.Add(hwnd, item);

            // The handler drops the entry when the window is destroyed.
            item.DestroyWindow += this.DestroyWindowHandler;
        }

        private NativeContextMenu FindItem(IntPtr hwnd)
        {
            // Returns null for untracked handles instead of letting the indexer return null
            // unchecked.
            if (!this.Menus.ContainsKey(hwnd))
                return null;

			// cast with 'as' to prevent an InvalidCastException when
			// Menus hashtable is not of the expected type(s)
            return this.Menus[hwnd] as NativeContextMenu;
        }
    
        private static ContextMenuPopupManager GetManager()
        {
            // Lazy creation is not locked here; Subclass calls this inside its lock.
            if (manager == null)
                manager = new ContextMenuPopupManager();
            return manager;
        }

        internal static void Subclass(IGContextMenu contextMenu, IntPtr hwnd)
        {
            // Lookup and insertion happen under one type-wide lock so two registrations of the
            // same handle cannot both pass the duplicate check.
            lock(typeof(ContextMenuPopupManager))
            {
                ContextMenuPopupManager manager = GetManager();

                manager.AddItem(contextMenu, hwnd);
            }
        }
    
    
        /// <summary>
        /// The single shared instance, created by GetManager.
        /// </summary>
        private static ContextMenuPopupManager manager;
        private Hashtable menus;
        private EventHandler destroyWindowHandler;
    }
        
}
