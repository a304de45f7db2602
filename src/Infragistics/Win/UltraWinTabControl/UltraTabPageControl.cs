/*
 * Hosts the content of one tab inside a tab control, with a subclass used as the page for shared
 * controls. A page is bound to its owner through InitializeTab or InitializeTabControl, and from
 * then on most painting and layout defer to that control. Backgrounds are drawn from the control's
 * resolved client-area appearance in the control's own coordinates, and in design mode the page's
 * location and size are snapped back to the control's page rectangle. A private control collection
 * routes every child added or removed, and UI Automation is served by a lazily created stub that
 * reports a pane.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    [ToolboxItem(false)]
    [Designer("Infragistics.Win.UltraWinTabControl.Design.UltraTabPageControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    public class UltraTabPageControl : IGPanel, Infragistics.Win.UltraWinDock.IDockableControl, IEmbeddedControl, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        /// <summary>
        /// Owning tab control. It stays null until InitializeTab or InitializeTabControl runs,
        /// which is why most members test it before use.
        /// </summary>
        private UltraTabControlBase tabControl;
        private UltraTab tab;
        private bool hasReparentedSharedControls;
        /// <summary>
        /// DisplayRectangle at the last background paint, recorded only when CanSubclass is false.
        /// It is empty until the first such paint.
        /// </summary>
        private Rectangle lastDisplayRectPainted;
        /// <summary>
        /// Set only while the BackColor getter writes the resolved color into base.BackColor.
        /// </summary>
        private bool preventBackColorRecursion;
        /// <summary>
        /// Keeps the subclassing native window referenced for the page's lifetime. It stays null if
        /// creating it raised a SecurityException.
        /// </summary>
        private object nativeWindow;
        private UltraTabPageControlUIAutomationStub uiAutomationStub;

        public UltraTabPageControl()
        {
            // With these styles all painting runs through OnPaintBackground and OnPaint in
            // WM_PAINT, double buffered, and the whole page repaints on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// This and the similar overrides below only hide the base property from the property grid
        /// and from code serialization, and they pass values straight through.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // For the selected tab's page, the getter returns the control's resolved client-area
            // back color, not the stored one, and copies it into base.BackColor when the two
            // differ. The recursion flag makes any read that happens during that write return the
            // base value without resolving again.
            get
            {
                Color color = base.BackColor;
                if (preventBackColorRecursion)
                    return color;

                Color previous = color;
                if (tabControl != null && tabControl.SelectedTab == Tab)
                {
                    AppearanceData appearance = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.BackColor;
                    tabControl.ResolveClientAreaAppearance(ref appearance, ref flags);
                    color = appearance.BackColor;

                    if (color != previous)
                    {
                        preventBackColorRecursion = true;
                        base.BackColor = color;
                        preventBackColorRecursion = false;
                    }
                }
                return color;
            }
            set
            {
                // Also pushes the color into the owning tab's Appearance, so the next resolution
                // of the client-area appearance returns it instead of overriding it.
                base.BackColor = value;
                UltraTab ownerTab = Tab;
                if (ownerTab != null)
                    ownerTab.Appearance.BackColor = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Replacing the collection makes every Add and Remove on Controls pass through the checks
        /// in UltraTabPageControlCollection.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new UltraTabPageControlCollection(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set { base.Dock = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Before the control is initialized, the change stays on the page and is not forwarded
            // to the tab.
            if (tabControl != null && tab != null && tabControl.Initialized)
                tab.InternalSetEnabled(Enabled);

            base.OnEnabledChanged(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Snapping happens only in the designer, once the handle exists.
            if (!IsHandleCreated || !IsInDesignerLayout())
                return;

            // The shared controls page is snapped when its control is an UltraTabStripControl or
            // when no tab is selected. A regular page is snapped only while it is the selected
            // tab's page and its own tab is the selected one.
            if (this is UltraTabSharedControlsPage)
            {
                if (!(tabControl is UltraTabStripControl) && tabControl.SelectedTab != null)
                    return;
            }
            else if (tabControl.SelectedTab == null
                || !tabControl.SelectedTab.HasTabPage
                || tabControl.SelectedTab.TabPage != this
                || TabControl.SelectedTab != tab)
            {
                return;
            }

            // Moves the page back to the control's page rectangle if it was dragged or set
            // elsewhere. The equality check avoids a needless move that would raise
            // LocationChanged again.
            Point pageLocation = tabControl.TabPageRect.Location;
            if (Location != pageLocation)
                Location = pageLocation;
        }

        /// <summary>
        /// True only for a non-empty page whose control is initialized, in design mode, has a
        /// handle and is not converting an inbox tab.
        /// </summary>
        private bool IsInDesignerLayout()
        {
            return !Size.IsEmpty
                && tabControl != null
                && tabControl.Initialized
                && tabControl.IsDesignMode
                && tabControl.IsHandleCreated
                && !tabControl.ConvertingInboxTab;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With no owner, or while the owner is updating, the standard Windows Forms background
            // is drawn instead.
            if (tabControl == null || tabControl.IsUpdating)
            {
                base.OnPaintBackground(e);
                return;
            }

            PaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        private void PaintBackground(PaintEventArgs e)
        {
            if (!CanSubclass)
            {
                // When subclassing is unavailable and the display rectangle has moved since the
                // last paint, for example after a scroll offset change, the whole page is
                // invalidated (children excluded) so areas painted at the old offset are redrawn.
                if (!lastDisplayRectPainted.IsEmpty
                    && lastDisplayRectPainted != DisplayRectangle
                    && ClientRectangle != DisplayRectangle)
                {
                    Invalidate(false);
                }
                lastDisplayRectPainted = DisplayRectangle;
            }

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.AllRender;
            // Resolves every render property, so the back color, image background and fore color
            // used below all come from one resolution.
            TabControl.ResolveClientAreaAppearance(ref appearance, ref flags);

            bool drawThemed = tabControl.DrawTabThemed;

            // Verifying the child elements first means the page-area element found next reflects
            // the current layout.
            TabControl.UIElement.VerifyChildElements(true);
            TabPageAreaUIElement pageArea = TabControl.UIElement.GetDescendant(typeof(TabPageAreaUIElement)) as TabPageAreaUIElement;
            bool rightToLeft = pageArea != null && pageArea.RightToLeftResolved;

            // Themed drawing and a back color with alpha below 255 are painted through the
            // transparent-background path, not by the fill below.
            if (drawThemed || BackColor.A < 255)
            {
                PaintTransparentBackground(e.Graphics, e.ClipRectangle);
            }
            else
            {
                // The back rectangle is in tab control coordinates and is mirrored across the
                // control's client area for right-to-left layout.
                Rectangle backRect;
                if (pageArea != null)
                {
                    backRect = pageArea.Rect;
                    if (rightToLeft)
                        UIElementDrawParams.MirrorRect(TabControl.ClientRectangle, ref backRect, false);
                }
                else
                {
                    backRect = TabControl.ClientRectangle;
                }

                Point oldOrigin = e.Graphics.RenderingOrigin;
                // Translating by the page's offset lets the fill use control coordinates, so
                // gradients and images line up with the rest of the control. For example, a page
                // at (4, 24) with clip (0, 0, 10, 10) draws into control clip (4, 24, 10, 10).
                e.Graphics.TranslateTransform(-Left, -Top);
                e.Graphics.RenderingOrigin = new Point(-Left, -Top);

                Rectangle clipRect = e.ClipRectangle;
                clipRect.Offset(Left, Top);

                bool enabled = tabControl.Enabled && Enabled;
                DrawUtility.DrawBackColor(tabControl, e.Graphics, ref appearance, backRect, clipRect, enabled, TabControl.AlphaBlendMode, rightToLeft);

                if (appearance.ImageBackground != null)
                {
                    Rectangle imageRect;
                    if (pageArea != null)
                    {
                        imageRect = pageArea.RectInsideBorders;
                        // Registers the page area for background animation; without a page area
                        // the image falls back to the control's client rectangle.
                        AnimatedImageManager.AnimateImageBackground(appearance.GetImageBackground(Enabled), pageArea);
                    }
                    else
                    {
                        imageRect = TabControl.ClientRectangle;
                    }

                    DrawUtility.DrawImageBackground(e.Graphics, ref appearance, tabControl.AlphaBlendMode, clipRect, tabControl, imageRect, null, Enabled);
                }

                // Restores the origin and undoes the translation so later painting on the same
                // Graphics is in page coordinates again.
                e.Graphics.RenderingOrigin = oldOrigin;
                e.Graphics.TranslateTransform(Left, Top);
            }

            // The design-time caption is drawn only on the shared controls page in design mode,
            // and only when the localized string is non-empty.
            if (tabControl == null || !tabControl.IsDesignMode || !(this is UltraTabSharedControlsPage))
                return;

            string literal = Infragistics.Shared.SR.GetString("SharedControlsPageDesignTimeLiteral");
            if (string.IsNullOrEmpty(literal))
                return;

            SolidBrush brush = Utilities.CreateSolidBrush(appearance.GetForeColor(false));
            Rectangle client = ClientRectangle;
            Size textSize = Size.Ceiling(DrawUtility.MeasureString(e.Graphics, literal, tabControl.DesignTimeLiteralFont, DrawUtility.GetGdiDrawStringFlags(tabControl)));
            Rectangle textRect = new Rectangle(Point.Empty, textSize);

            // The text is centered on each axis where it fits and left at 0 where it does not,
            // then shifted 2 pixels right. For example, 80-pixel text on a 200-pixel page gets X =
            // 60, then 62.
            if (textRect.Width < client.Width)
                textRect.X = (client.Width - textRect.Width) / 2;
            if (textRect.Height < client.Height)
                textRect.Y = (client.Height - textRect.Height) / 2;
            textRect.X += 2;

            DrawUtility.DrawString(e.Graphics, literal, tabControl.DesignTimeLiteralFont, brush, textRect, DrawUtility.GetGdiDrawStringFlags(tabControl));
            brush.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Same designer-only conditions as OnLocationChanged.
            if (!IsHandleCreated || !IsInDesignerLayout())
                return;

            Size pageSize = tabControl.TabPageSize;
            // The resize is posted with BeginInvoke, so the size is corrected after the current
            // resize finishes and not from inside it.
            if (!pageSize.IsEmpty && Size != pageSize)
                BeginInvoke(new MethodInvoker(SynchronizeSize));
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                // Hiding a visible, enabled page after delayed initialization is done while
                // Enabled is false; the finally block restores Enabled even if hiding throws. The
                // setter reads TabControl, so the page must be bound before Visible is set.
                bool reenable = false;
                try
                {
                    if (TabControl.DelayedInitializePerformed && Enabled && Visible && !value)
                    {
                        Enabled = false;
                        reenable = true;
                    }
                    base.Visible = value;
                }
                finally
                {
                    if (reenable)
                        Enabled = true;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override AutoSizeMode AutoSizeMode
        {
            // Always reports GrowOnly; assignments are ignored.
            get { return AutoSizeMode.GrowOnly; }
            set { }
        }

        [Browsable(false)]
        [DefaultValue(typeof(Size), "0, 0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { base.MaximumSize = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTabPageControl_P_Tab")]
        [Infragistics.Shared.LocalizedCategory("LC_Misc")]
        public UltraTab Tab
        {
            get { return tab; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraTabControlBase TabControl
        {
            get { return tabControl; }
        }

        internal bool HasReparentedSharedControls
        {
            get { return hasReparentedSharedControls; }
            set { hasReparentedSharedControls = value; }
        }

        internal void InitializeTab(UltraTab tab)
        {
            // Takes the owning control from the tab, so both references stay consistent.
            this.tab = tab;
            tabControl = tab.TabControl;
        }

        internal void InitializeTabControl(UltraTabControlBase tabControl)
        {
            // Binds only the control and leaves the tab reference as it was.
            this.tabControl = tabControl;
        }

        internal void OnPropertiesChanged()
        {
            // Outside design mode this does nothing. In the designer it raises changing then
            // changed with no member, so the designer treats the whole page as modified.
            if (!DesignMode)
                return;

            try
            {
                IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (changeService != null)
                {
                    changeService.OnComponentChanging(this, null);
                    changeService.OnComponentChanged(this, null, null, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Assigns Region; a SecurityException is swallowed and the region stays unchanged.
        /// </summary>
        internal void SetRegion(Region region)
        {
            try
            {
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                Region = region;
            }
            catch (SecurityException)
            {
            }
        }

        /// <summary>
        /// Runs later through BeginInvoke, so it checks the control's page size again. AutoSize is
        /// turned off first so the assigned size is kept.
        /// </summary>
        private void SynchronizeSize()
        {
            Size pageSize = tabControl.TabPageSize;
            if (!pageSize.IsEmpty && Size != pageSize)
            {
                AutoSize = false;
                Size = pageSize;
            }
        }

        bool Infragistics.Win.UltraWinDock.IDockableControl.AllowDocking
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the control's page-area element, or null when the control is missing, disposed
        /// or disposing.
        /// </summary>
        UIElement IEmbeddedControl.OwningElement
        {
            get
            {
                UIElement owningElement = null;
                if (TabControl != null && !TabControl.IsDisposed && !TabControl.Disposing && TabControl.UIElement != null)
                {
                    TabControl.UIElement.VerifyChildElements(true);
                    owningElement = TabControl.UIElement.GetDescendant(typeof(TabPageAreaUIElement)) as TabPageAreaUIElement;
                }
                return owningElement;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // A subclasser is attached only on first creation, not when the handle is recreated,
            // so each page gets at most one.
            if (!RecreatingHandle)
                CreateSubclasser();

            base.OnHandleCreated(e);
        }

        private void CreateSubclasser()
        {
            // Asserts unmanaged-code permission where Utilities.CanAssert allows it. A
            // SecurityException leaves the page without a subclasser.
            try
            {
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                if (Utilities.CanAssert)
                    permission.Assert();

                CreateSubclasserUnsafe();
            }
            catch (SecurityException)
            {
            }
        }

        private void CreateSubclasserUnsafe()
        {
            nativeWindow = new Infragistics.Win.UIAutomation.UiaProviderControlNativeWindow(this);
        }

        public IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // Created on first request and reused afterwards, so every caller gets the same
                // provider.
                if (uiAutomationStub == null)
                    uiAutomationStub = new UltraTabPageControlUIAutomationStub(this);

                return uiAutomationStub.Provider;
            }
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        private class UltraTabPageControlCollection : Control.ControlCollection
        {
            private UltraTabPageControl owner;

            internal UltraTabPageControlCollection(UltraTabPageControl owner)
                : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                // Tab pages cannot be nested: a TabPage or an UltraTabPageControl added here
                // raises an ArgumentException with a localized message.
                if (value is System.Windows.Forms.TabPage || value is UltraTabPageControl)
                    throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_13"));

                base.Add(value);

                if (owner.TabControl != null)
                {
                    if (owner.tabControl.IsDesignMode)
                        DoTextBoxReparentWorkaround(value);

                    // A control added to the shared controls page is also registered in the owning
                    // control's SharedControls.
                    if (owner.TabControl.SharedControlsPage == owner)
                        owner.TabControl.SharedControls.Add(value);
                }
            }

            public override void Remove(Control value)
            {
                // Removal only runs the designer text box workaround; nothing is removed from
                // SharedControls here.
                base.Remove(value);

                if (owner.TabControl != null && owner.tabControl.IsDesignMode)
                    DoTextBoxReparentWorkaround(value);
            }

            /// <summary>
            /// Switches ScrollBars to a different value and back, leaving the setting unchanged. In
            /// Windows Forms, changing ScrollBars recreates the text box handle, so the handle is
            /// rebuilt under its new parent. Any other control is ignored.
            /// </summary>
            private void DoTextBoxReparentWorkaround(Control control)
            {
                System.Windows.Forms.TextBox textBox = control as System.Windows.Forms.TextBox;
                if (textBox == null)
                    return;

                ScrollBars scrollBars = textBox.ScrollBars;
                textBox.ScrollBars = scrollBars == ScrollBars.None ? ScrollBars.Both : ScrollBars.None;
                textBox.ScrollBars = scrollBars;
            }
        }

        /// <summary>
        /// Presents the page as a Pane that is its own fragment root with no parent, always
        /// keyboard focusable and never hit-tested to a child.
        /// </summary>
        public class UltraTabPageControlUIAutomationStub : Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub
        {
            public UltraTabPageControlUIAutomationStub(UltraTabPageControl ultraTabPageControl)
                : base(ultraTabPageControl)
            {
            }

            public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
            {
                return null;
            }

            public override ControlType GetControlType()
            {
                return ControlType.Pane;
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                return Provider as IRawElementProviderFragmentRoot;
            }

            protected override bool GetIsEnabled()
            {
                // Follows the page's Enabled value at each query.
                return TabPageControl.Enabled;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }

            protected override Control GetMarshallingControl()
            {
                return TabPageControl;
            }

            public override IRawElementProviderFragment GetParent()
            {
                return null;
            }

            /// <summary>
            /// Null when the stub's context is not a page.
            /// </summary>
            private UltraTabPageControl TabPageControl
            {
                get { return Context as UltraTabPageControl; }
            }
        }
    }

    /// <summary>
    /// Page that holds controls shown under every tab. OnLocationChanged and PaintBackground
    /// recognize it by type, and its collection copies each added control into the control's
    /// SharedControls.
    /// </summary>
    [ToolboxItem(false)]
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
        /// <summary>
        /// Hidden from the property grid and from code serialization, but still passes the value to
        /// base.Enabled.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public UltraTabSharedControlsPage()
        {
        }
    }
}
