using System;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinToolbars
{
    #region KeyTipForm Class

    internal class KeyTipForm : Form, IUltraControlElement, IUltraControl
    {
        #region Constants

        private const int WM_ACTIVATEAPP = 0x001C;
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int WM_NCMBUTTONDOWN = 0x00A7;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;

        private const int HTTRANSPARENT = -1;

        private const int SWP_SHOWWINDOW = 0x0040;
        private const int SWP_NOOWNERZORDER = 0x0200;

        #endregion // Constants

        #region Member Variables

        private KeyTipFormUIElement controlUIElement;
        private KeyTipManager keyTipManager;

        #endregion // Member Variables

        #region Constructors

        public KeyTipForm(KeyTipManager manager)
        {
            this.keyTipManager = manager;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The Selectable style is equally important to events such as FormClosed
            // not being raised if OnClosing is overridden
            this.SetStyle(ControlStyles.Selectable, false);

            // Required in .NET 4.0 to ensure the OverlayKeyTipsWindow.MainUIElement does not draw a background.
            //
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        #endregion Constructors

        #region Methods

        #region Public/Internal

        public void RefreshVisibleKeyTips()
        {
            Region clipRegion = null;
            Rectangle bounds = Rectangle.Empty;

            // Calculate the clip region and bounds of the overlayr window
            foreach (KeyTip keyTip in this.keyTipManager.CurrentKeyTips)
            {
                // Recalculate the key tip's rect, just to make sure it is not wrong.
                keyTip.ResetCachedRect();

                if (keyTip.IsVisible)
                {
                    // The first visible tip seeds both bounds and region. The region is cloned so
                    // later Union calls never change the tip's own Region.
                    if (bounds.IsEmpty)
                    {
                        bounds = keyTip.Rect;
                        // Cloning also means the form owns the region it is given below.
                        clipRegion = keyTip.Region.Clone();
                    }
                    else
                    {
                        bounds = Rectangle.Union(bounds, keyTip.Rect);
                        clipRegion.Union(keyTip.Region);
                    }
                }
            }

            if (clipRegion == null)
            {
                // With no visible tip the form gets an empty region and empty bounds.
                // InitializeLayeredWindow then sees the zero size and hides the form.
                clipRegion = new Region(Rectangle.Empty);
            }
            else
            {
                // Key tip rects are in screen coordinates, but a window region is relative to the
                // window, so the union is shifted to the form's origin. A tip at (300,40) in
                // bounds starting at (280,40) ends up at (20,0).
                clipRegion.Translate(-bounds.X, -bounds.Y);
            }

            // Set the clip region and bounds
            this.Region = clipRegion;
            this.Bounds = bounds;

            // Force the OverlayKeyTipsWindow.MainUIElement to call its PositionChildElements method.
            this.MainUIElement.DirtyChildElements();

            // Update the layered window.
            this.InitializeLayeredWindow();
        }

        /// <summary>
        /// This hides Form.Show so the window is shown without being activated. A SecurityException
        /// from the native call is swallowed and the tips stay hidden.
        /// </summary>
        public new void Show()
        {
            try
            {
                NativeShowWindow();
            }
            catch (System.Security.SecurityException)
            {
                // Without the needed permission the key tips are simply not shown.
            }
        }

        #endregion  // Public/Internal

        #region Private

        #region DrawTransparencyMask

        private void DrawTransparencyMask(Graphics grfx)
        {
            // Paint the key tips.
            this.MainUIElement.Draw(grfx, new Rectangle(Point.Empty, this.Size), true, AlphaBlendMode.Optimized);
        }

        #endregion DrawTransparencyMask

        #region InitializeLayeredWindow

        // This draws the key tips on a 32-bit bitmap and
        // ties it to the layered window which makes it 
        // viewable to the user while maintaining
        // the visual aesthetics.
        //
        private void InitializeLayeredWindow()
        {
            Size size = this.Size;

            // Zero width or height also guards the Bitmap constructor below, which throws for zero
            // sizes.
            if (size.Width == 0 || size.Height == 0)
            {
                // When the window has no visible area, Windows gets confused 
                // the next time you show it. The window will show, but nothing will 
                // be drawn until you switch away from the app and come back. 
                // This prevents that.
                this.Visible = false;
                return;
            }

            // Without WS_EX_LAYERED, set in CreateParams, UpdateLayeredWindow has nothing to
            // update. The form then relies on ordinary WM_PAINT through OnPaint.
            if (!KeyTipForm.LayeredWindowsSupported)
                return;

            Bitmap bmp = null;
            IntPtr pii = IntPtr.Zero;
            IntPtr memDc = IntPtr.Zero;
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr oldBitmap = IntPtr.Zero;
            Point ptDst = this.Location;

            try
            {
                // A 32bpp ARGB bitmap keeps per-pixel alpha, which the ULW_ALPHA update needs for
                // the transparent areas around the tips.
                bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                Graphics gfxTrans = Graphics.FromImage(bmp);
                DrawTransparencyMask(gfxTrans);
                gfxTrans.Dispose();

                NativeWindowMethods.SIZE sizeWindow = NativeWindowMethods.SIZE.FromSize(size);
                NativeWindowMethods.POINT ptWindow = NativeWindowMethods.POINT.FromPoint(ptDst);
                NativeWindowMethods.POINT ptSrc = new NativeWindowMethods.POINT(0, 0);
                IntPtr handle = this.Handle;
                NativeWindowMethods.BLENDFUNCTION blendFunc = new NativeWindowMethods.BLENDFUNCTION();

                blendFunc.BlendOp = NativeWindowMethods.AC_SRC_OVER;
                blendFunc.BlendFlags = 0;
                // 255 applies no extra constant fade. Opacity comes only from the bitmap's alpha
                // channel, including the half-opacity disabled tips.
                blendFunc.SourceConstantAlpha = 255;
                blendFunc.AlphaFormat = NativeWindowMethods.AC_SRC_ALPHA;

                // The screen DC is used as the reference DC for the memory DC and as the
                // destination DC for UpdateLayeredWindow.
                pii = NativeWindowMethods.GetDC(IntPtr.Zero); // Get a DC handle for win desktop

                // Each GDI handle obtained here is released in finally. The order is to reselect
                // the old bitmap, then delete the memory DC and HBITMAP, then release the screen
                // DC.
                hBitmap = bmp.GetHbitmap(Color.FromArgb(0));
                memDc = NativeWindowMethods.CreateCompatibleDC(pii);
                oldBitmap = NativeWindowMethods.SelectObject(memDc, hBitmap);

                NativeWindowMethods.UpdateLayeredWindow(handle, pii, ref ptWindow, ref sizeWindow, memDc, ref ptSrc, 0, ref blendFunc, NativeWindowMethods.ULW_ALPHA);
            }
            catch (Exception)
            {
                // do nothing.
            }
            finally
            {
                if (memDc != IntPtr.Zero)
                {
                    // The original bitmap has to be back in the DC before the DC and hBitmap are
                    // deleted, or hBitmap would still be selected when deleted.
                    NativeWindowMethods.SelectObject(memDc, oldBitmap);
                    NativeWindowMethods.DeleteDC(memDc);
                }
                if (hBitmap != IntPtr.Zero)
                {
                    NativeWindowMethods.DeleteObject(hBitmap);
                }
                if (pii != IntPtr.Zero)
                {
                    NativeWindowMethods.ReleaseDCApi(IntPtr.Zero, pii);
                }

                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }
        }

        #endregion InitializeLayeredWindow

        #region NativeShowWindow

        // This is a native method of showing the window without activating (which messes up the 
        // focus) and ensures it stays topmost.
        //
        private void NativeShowWindow()
        {
            // HWND_TOPMOST together with SWP_NOACTIVATE puts the form above other windows without
            // taking focus from the toolbar's host. NOMOVE and NOSIZE keep the bounds set by
            // RefreshVisibleKeyTips.
            NativeWindowMethods.SetWindowPosApi(this.Handle, NativeWindowMethods.HWND_TOPMOST, 0, 0, 0, 0,
                NativeWindowMethods.SWP_NOSENDCHANGING |
                NativeWindowMethods.SWP_NOSIZE |
                NativeWindowMethods.SWP_NOMOVE |
                NativeWindowMethods.SWP_NOACTIVATE |
                SWP_NOOWNERZORDER |
                SWP_SHOWWINDOW);

            // This keeps the WinForms Visible state in step with the window the native call has
            // just shown.
            this.Visible = true;
        }

        #endregion NativeShowWindow

        #endregion Private

        #endregion Methods

        #region Properties

        #region Internal

        internal static bool LayeredWindowsSupported
        {
            get
            {
                return ToolbarsManagerUtilities.AreLayeredWindowsSupported;
            }
        }

        #endregion // Internal

        #region Protected

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;

                if (KeyTipForm.LayeredWindowsSupported)
                {
                    // WS_EX_LAYERED is needed so UpdateLayeredWindow can supply the window's
                    // pixels and per-pixel alpha.
                    p.ExStyle |= NativeWindowMethods.WS_EX_LAYERED;
                }

                // WS_DISABLED keeps the window from taking keyboard or mouse input itself.
                p.Style |= NativeWindowMethods.WS_DISABLED;

                return p;
            }
        }

        #endregion // Protected

        #region Public

        public ControlUIElementBase MainUIElement
        {
            get
            {
                if (null == this.controlUIElement)
                {
                    // Passing the keyTipManager as an argument instead of manager 
                    // reference so GC isn't prevented from freeing things up because
                    // of the reference.
                    //
                    this.controlUIElement = new KeyTipFormUIElement(this, this.keyTipManager);
                }

                return this.controlUIElement;
            }
        }

		#region Infrastructure

		/// <summary>
		/// Returns the component role. May return null if knowing the component type is not needed.
		/// </summary>
		public ComponentRole ComponentRole
		{
			get { return null; }
		}

		public IUIElementCreationFilter CreationFilter
		{
			get { return null; }
		}

		public IUIElementCursorFilter CursorFilter
		{
			get { return null; }
		}

		public new Cursor DefaultCursor
		{
			get { return null; }
		}

		public IUIElementDrawFilter DrawFilter
		{
			get { return null; }
		}

		public void FireMouseEnterElement(UIElementEventArgs e)
		{
		}

		public void FireMouseLeaveElement(UIElementEventArgs e)
		{
		}

		/// <summary>
		/// Indicates whether the control is flat. Returns false.
		/// </summary>
		public bool IsFlatMode
		{
			get { return false; }
		}

		public ISelectionManager SelectionManager
		{
			get { return null; }
		}

		/// <summary>
		/// Indicates whether the control supports themes. Returns false.
		/// </summary>
		public bool SupportThemes
		{
			get { return false; }
		}

		#endregion // Infrastructure

        #endregion Public

        #endregion Properties

        #region Base Class Overrides

        protected override void OnLoad(EventArgs e)
        {
            // The form needs its bounds before the actual form window is placed.
            //
            this.RefreshVisibleKeyTips();
            //
            base.OnLoad(e); 
        }

        #region OnPaint

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.MainUIElement.Draw(e.Graphics, e.ClipRectangle, true, AlphaBlendMode.Optimized);
        }

        #endregion OnPaint

        #region WndProc

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // When the application is activated or deactivated, the tips are hidden. The
                // message still goes to the base so normal activation handling runs.
                case WM_ACTIVATEAPP: // App has recevied or lost focus.
                    {
                        this.keyTipManager.HideKeyTips();
                        base.WndProc(ref m);
                        break;
                    }

                case WM_NCHITTEST:
                {
                    // Let the mouse pass through the key tips.
                    //
                    m.Result = (IntPtr)HTTRANSPARENT;
                    break;
                }

                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                case WM_NCMBUTTONDOWN:
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                {
                    // Any mouse button press that reaches the form hides the tips. These messages
                    // are not passed to the base.
                    this.keyTipManager.HideKeyTips();
                    break;
                }

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        #endregion // WndProc

        #endregion Base Class Overrides
    }

    #endregion KeyTipForm Class
}
