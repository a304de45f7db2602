/*
 * Surrounds a top-level form with four thin borderless edge windows, one per side, that draw a
 * fading glow and can act as resize handles. The manager subscribes to the shadowed form's move,
 * size, visibility, activation and disposal events. Each event leads into PositionShadowWindows,
 * which lays the edges around the form's bounds and shows them without activating them, or into
 * RedrawGlow, which re-renders the layered edges. With unmanaged-code permission the edges are
 * GlowEdgeEx layered windows, painted per pixel and forwarding resize clicks to the form;
 * otherwise they are plain GlowEdge forms filled with a flat system colour. For a modal form, a
 * thread hook also watches for HTERROR clicks and flashes and reactivates the dialog.
 */
namespace Infragistics.Win
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;

    /// <summary>
    /// This class will cause a floating form to cast a shadow behind it.
    /// </summary>
    /// <remarks>
    /// When a new FormGlowManager is created for a form, create a new FormGlowManager that implements the IDisposable
    /// interface, and include a reference to that object as a property of the form. This will allow you to dispose
    /// the object easily without worrying about any memory leaks from GC problems with static hashtables.
    /// </remarks>
    public class FormGlowManager : Infragistics.Shared.SubObjectBase
    {
        #region Member Variables

        /// <summary>
        /// When true, the edges paint the glow only while the shadowed form is active;
        /// ShouldRenderGlow reads it on every paint.
        /// </summary>
        private bool hideOnNonActiveForm;
        /// <summary>
        /// The four edge windows. Any of them can be null if the constructor's creation step
        /// failed, or after disposal, so every use checks for null first.
        /// </summary>
        private GlowEdge rightShadow;
        private GlowEdge leftShadow;
        private GlowEdge bottomShadow;
        private GlowEdge topShadow;
        /// <summary>
        /// Set by the constructor and cleared during disposal; while it is null,
        /// PositionShadowWindows takes its owningForm branch instead of reading form bounds.
        /// </summary>
        private Form formToShadow;
        /// <summary>
        /// Read only in PositionShadowWindows, where a null value makes it return without laying
        /// out the edges.
        /// </summary>
        private Form owningForm;
        /// <summary>
        /// True while the edges should be visible. PositionShadowWindows calls ShowNoActivate on an
        /// edge only when this is set; Hide clears it.
        /// </summary>
        private bool show;
        /// <summary>
        /// Default leaves the decision to the form's border style; see IsFormSizableResolved.
        /// </summary>
        private DefaultableBoolean isFormSizable;

        /// <summary>
        /// Holds the delegate passed to SetWindowsHookEx, so the garbage collector cannot reclaim
        /// it while the native hook may still call it.
        /// </summary>
        private NativeWindowMethods.HookProc hookProc;

        // Initialize static variable below

        private static bool? useLayeredWindows = false;

        #endregion // Member Variables

        #region Class Members

        /// <summary>
        /// Edge thickness in pixels before ShadowDepthResolved adjusts it; the setter ignores
        /// negative values.
        /// </summary>
        private int shadowDepth = DEFAULT_NONLAYERED_SHADOW_DEPTH;
        /// <summary>
        /// Screen rectangle used for layout only when formToShadow is null; otherwise the form's
        /// own Bounds are used.
        /// </summary>
        private Rectangle shadowRect = Rectangle.Empty;
        private Color glowColor = Color.DimGray;
        private const int DEFAULT_NONLAYERED_SHADOW_DEPTH = 5;
        /// <summary>
        /// Kept within 0 to 1 by the setter and converted to an alpha of 0 to 255 by
        /// GlowEdge.DarkAlpha.
        /// </summary>
        private double opacity = 0.5;
        /// <summary>
        /// Zero means no hook is installed; HookEvents checks it to avoid installing a second hook,
        /// and UnhookEvents checks it before unhooking.
        /// </summary>
        private IntPtr hookHandle = IntPtr.Zero;

        #endregion // Class Members

        #region Construction

        /// <summary>
        /// Validates the form, subscribes to its events, picks the edge window type from the
        /// available permission, and lays the edges out right away. A null or already disposed form
        /// throws.
        /// </summary>
        public FormGlowManager(Form formToShadow)
        {
            if (formToShadow == null)
            {
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_148"));
            }

            if (formToShadow.IsDisposed)
            {
                throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_149"));
            }

            this.formToShadow = formToShadow;

            // Events are hooked before the edges exist; the handlers tolerate null edges, so an
            // early event does no harm.
            this.HookEvents();

            bool full = false;
            SecurityPermission sec = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

            try
            {
                // Any exception from the permission check leaves full false, which selects the
                // plain GlowEdge windows below.
                Utilities.VerifyPermission(sec);
                full = true;
            }
            catch { }

            try
            {
                if (full)
                {
                    // With unmanaged-code permission, GlowEdgeEx windows are created; they use
                    // layered-window painting and forward resize hit tests.
                    this.rightShadow = this.CreateUnmanagedShadowForm(GlowEdge.GlowSide.Right);
                    this.leftShadow = this.CreateUnmanagedShadowForm(GlowEdge.GlowSide.Left);
                    this.bottomShadow = this.CreateUnmanagedShadowForm(GlowEdge.GlowSide.Bottom);
                    this.topShadow = this.CreateUnmanagedShadowForm(GlowEdge.GlowSide.Top);
                }
                else
                {
                    this.rightShadow = new GlowEdge(this, GlowEdge.GlowSide.Right);
                    this.leftShadow = new GlowEdge(this, GlowEdge.GlowSide.Left);
                    this.bottomShadow = new GlowEdge(this, GlowEdge.GlowSide.Bottom);
                    this.topShadow = new GlowEdge(this, GlowEdge.GlowSide.Top);
                }

                // Shows the edges at once if the form is already visible, not an MDI child, and in
                // the normal window state; otherwise this just hides them.
                this.PositionShadowWindows();
            }
            catch { }
        }

        #endregion Construction

        #region Protected Properties

        /// <summary>
        /// The form that this object generates a shadow for.
        /// </summary>
        public Form FormToShadow
        {
            get
            {
                return this.formToShadow;
            }
        }

        /// <summary>
        /// Hides and disposes each edge, drops it, then detaches from the form's events and the
        /// thread hook. Hiding comes before Dispose so the edge leaves the screen first.
        /// </summary>
        protected override void OnDispose()
        {
            // Hide the shadow.
            if (this.rightShadow != null)
            {
                this.rightShadow.Hide();
                this.rightShadow.Dispose();
                this.rightShadow = null;
            }

            // Hide the shadow.
            if (this.leftShadow != null)
            {
                this.leftShadow.Hide();
                this.leftShadow.Dispose();
                this.leftShadow = null;
            }

            // Hide the shadow.
            if (this.bottomShadow != null)
            {
                this.bottomShadow.Hide();
                this.bottomShadow.Dispose();
                this.bottomShadow = null;
            }

            // Hide the shadow.
            if (this.topShadow != null)
            {
                this.topShadow.Hide();
                this.topShadow.Dispose();
                this.topShadow = null;
            }

            // UnhookEvents needs formToShadow, so it must run before the field is cleared on the
            // following line.
            this.UnhookEvents();

            // Null out the formToShadow.
            this.formToShadow = null;
        }

        #endregion // Protected Properties

        #region Public Properties

        public Color GlowColor
        {
            get
            {
                return this.glowColor;
            }
            set
            {
                // Redraws only on a real change. Only layered GlowEdgeEx edges pick up the new
                // colour here, because RedrawGlow ignores plain edges.
                if (this.glowColor != value)
                {
                    this.glowColor = value;
                    this.RedrawGlow();
                }
            }
        }

        public bool HideOnNonActiveForm
        {
            get
            {
                return this.hideOnNonActiveForm;
            }
            set
            {
                if (this.hideOnNonActiveForm != value)
                {
                    // Re-running the layout applies the new setting: the edges are re-shown and
                    // refreshed, and ShouldRenderGlow decides during painting whether they show
                    // the glow.
                    this.hideOnNonActiveForm = value;

                    // show or hide the glow window
                    this.PositionShadowWindows();
                }
            }
        }

        public DefaultableBoolean IsFormSizable
        {
            get
            {
                return this.isFormSizable;
            }
            set
            {
                // Triggers no redraw; the value is read at hit-test time by GetHitTest and the
                // WM_NCLBUTTONDOWN handling.
                this.isFormSizable = value;
            }
        }
        /// <summary>
        /// Fixed border styles always resolve to false. Sizable styles and None fall through, where
        /// an explicit True or False wins and Default gives true. For example, FormBorderStyle.None
        /// with IsFormSizable at Default resolves to true.
        /// </summary>
        internal bool IsFormSizableResolved
        {
            get
            {
                switch (this.formToShadow.FormBorderStyle)
                {
                    case FormBorderStyle.FixedSingle:
                    case FormBorderStyle.Fixed3D:
                    case FormBorderStyle.FixedDialog:
                    case FormBorderStyle.FixedToolWindow:
                        return false;
                    case FormBorderStyle.Sizable:
                    case FormBorderStyle.SizableToolWindow:
                        break;
                }

                if (this.isFormSizable != DefaultableBoolean.Default)
                {
                    return this.isFormSizable == DefaultableBoolean.True;
                }
                return true;
            }
        }

        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                // The comparison happens before clamping. Setting 1.7 while opacity is 0.5 stores
                // 1, and -3 stores 0; each of these triggers a redraw.
                if (this.opacity != value)
                {
                    value = Math.Max(value, 0);
                    value = Math.Min(value, 1);

                    this.opacity = value;

                    this.RedrawGlow();
                }
            }
        }

        public int ShadowDepth
        {
            get
            {
                return this.shadowDepth;
            }
            set
            {
                // Negative depths are dropped silently and leave the current depth unchanged.
                if (value < 0)
                {
                    return;
                }
                if (this.shadowDepth != value)
                {
                    this.shadowDepth = value;
                    // A changed depth moves and redraws the edges only while they are shown;
                    // hidden edges take the new depth the next time they are positioned.
                    if (this.show)
                    {
                        this.PositionShadowWindows();
                        this.RedrawGlow();
                    }
                }
            }
        }
        /// <summary>
        /// Depth actually used for layout, painting and hit testing. For example, a ShadowDepth of
        /// 5 gives 5 when UseLayeredWindows is false and 10 when it is true.
        /// </summary>
        internal int ShadowDepthResolved
        {
            get
            {
                if (!UseLayeredWindows)
                {
                    return this.shadowDepth;
                }
                return this.shadowDepth * 2;
            }
        }

        /// <summary>
        /// The region that the shadow will be cast on. This is in the screen coordinates of the
        /// formToShadow that it will be cast against.
        /// </summary>
        public Rectangle ShadowRect
        {
            get
            {
                return this.shadowRect;
            }
            set
            {
                if (value != this.shadowRect)
                {
                    this.shadowRect = value;

                    this.PositionShadowWindows();
                }
            }
        }

        // It is not safe to use g.CopyFromScreen since the form or control being shadowed may not always
        // be visible. They potentially can be off screen or obscured by a modal dialog.
        // Instead, for VS 2005 or greater or with the desktop composition mode on,
        // we can use layered windows which are safe for any windowing situation.
        // In VS2003 only and with the desktop composition mode off, we will simply shade the glow window with the darkest shadow color
        
        private static bool UseLayeredWindows
        {
            // When the cache has no value, it becomes true only if the OS reports layered-window
            // support and the unmanaged-code permission check passes. The result is kept for the
            // rest of the process.
            get
            {
                // Initialize static variable useLayeredWindows

                if (!useLayeredWindows.HasValue)
                {
                    // Storing false before the checks means a failed check leaves the cache
                    // resolved, so the check is not retried on later reads.
                    useLayeredWindows = false;

                    // check OS first to avoid having to perform security check with old OS's

                    if (OSFeature.Feature.IsPresent(OSFeature.LayeredWindows))
                    {
                        try
                        {
                            // not sure why the LayeredWindows security accessor isn't protected,
                            // but we will do it 'manually' in a try block instead
                            SecurityPermission sec = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                            Utilities.VerifyPermission(sec);
                            useLayeredWindows = true;
                        }
                        catch { }
                    }
                }

                return useLayeredWindows.Value;
            }
        }

        #endregion Public Properties

        #region Internal Properties

        /// <summary>
        /// A form that is not top-level never gets a glow. Otherwise the glow always renders,
        /// unless HideOnNonActiveForm limits it to the form being active.
        /// </summary>
        internal bool ShouldRenderGlow
        {
            get
            {
                if (!this.formToShadow.TopLevel)
                {
                    return false;
                }

                if (this.HideOnNonActiveForm)
                {
                    return Utilities.IsFormActive(this.formToShadow);
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion // Internal Properties

        #region Public Methods

        /// <summary>
        /// Hides the shadow.
        /// </summary>
        /// In multi screen environments, for some reason the Hide method when calle on the form that is currently shadowing must be
        /// called after the owning form has been hidden. Otherwise the form stays on screen.
        public void Hide()
        {
            // Clearing show stops this layout pass from showing the edges; the next
            // PositionShadowWindows call on a visible, normal form sets it again.
            this.show = false;

            if (this.rightShadow != null)
            {
                // Ownership is removed before hiding, which detaches the edge from the shadowed
                // form while it is hidden; ShowNoActivate sets the owner again.
                Utilities.SetOwner(this.rightShadow, null);
                this.rightShadow.Hide();
            }
            if (this.leftShadow != null)
            {
                Utilities.SetOwner(this.leftShadow, null);
                this.leftShadow.Hide();
            }
            if (this.bottomShadow != null)
            {
                Utilities.SetOwner(this.bottomShadow, null);
                this.bottomShadow.Hide();
            }
            if (this.topShadow != null)
            {
                Utilities.SetOwner(this.topShadow, null);
                this.topShadow.Hide();
            }
        }

        /// <summary>
        /// Repaints each existing edge window without moving it or re-rendering layered content.
        /// </summary>
        public void Refresh()
        {
            if (this.rightShadow != null)
            {
                this.rightShadow.Refresh();
            }
            if (this.leftShadow != null)
            {
                this.leftShadow.Refresh();
            }
            if (this.bottomShadow != null)
            {
                this.bottomShadow.Refresh();
            }
            if (this.topShadow != null)
            {
                this.topShadow.Refresh();
            }
        }

        /// <summary>
        /// Shows the shadow after it's been dismissed with the Hide method, given the formToShadow's set ShadowRect.
        /// </summary>
        public void Show()
        {
            // Reuses the stored rectangle, so the call only has an effect when the shadow is
            // currently hidden.
            this.Show(this.shadowRect);
        }

        /// <summary>
        /// Shows the shadow after it's been dismissed with the Hide method.
        /// </summary>
        /// <param name="shadowRect">The rectangle in which the shadow will be cast. The rectangle,
        /// in screen coordinates, around the formToShadow will be shaded, except the area of the formToShadow 
        /// itself, and any child control areas.</param>
        public void Show(Rectangle shadowRect)
        {
            // wait until either position or visibility has changed before calling PositionShadowWindows
            if (shadowRect != this.shadowRect || show == false)
            {
                // The rectangle is stored before layout. Because formToShadow is set,
                // PositionShadowWindows still places the edges around the form's Bounds.
                this.shadowRect = shadowRect;
                this.show = true;
                this.PositionShadowWindows();
            }
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Creates the layered, hit-testing variant of an edge; the constructor uses it only after
        /// the unmanaged-code permission check succeeds.
        /// </summary>
        private GlowEdge CreateUnmanagedShadowForm(GlowEdge.GlowSide side)
        {
            return new GlowEdgeEx(this, side);
        }

        #region OnFormXXX methods
        //
        // These methods are all the callbacks for the events of the form to
        // shadow. They are the form events we rely on for the correct positioning
        // and glow rendering

        private void OnFormActivated(object sender, EventArgs e)
        {
            // Activation changes matter because ShouldRenderGlow depends on the active state when
            // HideOnNonActiveForm is set.
            this.RedrawGlow();
        }

        private void OnFormDeactivate(object sender, EventArgs e)
        {
            this.RedrawGlow();
        }

        private void OnFormDisposed(object sender, EventArgs e)
        {
            // Disposes this manager when the shadowed form goes away, so the edges and hooks do
            // not outlive it.
            this.Dispose();
        }

        private void OnFormLocationChanged(object sender, System.EventArgs e)
        {
            // Moving, resizing and showing or hiding the form all lead to the same full re-layout.
            this.PositionShadowWindows();
        }

        private void OnFormSizeChanged(object sender, System.EventArgs e)
        {
            this.PositionShadowWindows();
        }

        private void OnFormVisibleChanged(object sender, EventArgs e)
        {
            this.PositionShadowWindows();
        }

        #endregion //OnFormXXX methods

        /// <summary>
        /// Update window position and visibility
        /// </summary>
        private void PositionShadowWindows()
        {
            // Lays the edges out around the target rectangle. Minimized, maximized, MDI-child or
            // invisible forms get their edges hidden instead. Each edge is shown without
            // activation and refreshed only while show is true.
            Rectangle rect;

            if (this.formToShadow != null)
            {
                // if the control to shadow is either not visible, an mdi child or not in the normal state
                if (!this.formToShadow.Visible ||
                    this.formToShadow.IsMdiChild ||
                    NativeWindowMethods.GetWindowState(this.formToShadow) != FormWindowState.Normal)
                {    
                    // hide the glow
                    this.Hide();
                    return;
                }

                // Setting show here means an earlier Hide is undone once the form is back in a
                // visible, normal state.
                this.show = true;

                // calculate the shadow rect from the control to shadow since the shadowRect is set to
                // Empty in this mode.
                rect = this.formToShadow.Bounds;
            }
            else
            {
                // in owningForm mode, we're already in screen rect.
                if (this.owningForm == null)
                {
                    return;
                }
                // In this branch the shadow rectangle is taken as already being in screen
                // coordinates.
                rect = this.shadowRect;
            }

            // Modified to  use ShadowDepthResolved instead of ShadowDepth
            int shadowDepth = this.ShadowDepthResolved;

            // Right Shadow
            Rectangle itemSize = new Rectangle();
            // Worked example with form bounds (100, 50, 400, 300) and depth 5: the right edge is
            // (500, 50, 5, 300) and the left edge is (95, 50, 5, 300). The bottom edge is (95,
            // 350, 410, 5) and the top edge is (95, 45, 410, 5), so the top and bottom strips also
            // cover the four corners.
            if (this.rightShadow != null)
            {
                itemSize.X = rect.Right;
                itemSize.Y = rect.Top;
                itemSize.Width = shadowDepth;
                // Math.Max keeps the height from going negative if the rectangle has a negative
                // height.
                itemSize.Height = Math.Max(0, rect.Height);
                this.rightShadow.Bounds = itemSize;
                if (this.show)
                {
                    this.rightShadow.ShowNoActivate();
                    this.rightShadow.Refresh();
                }
            }

            // Left Shadow
            if (this.leftShadow != null)
            {
                itemSize.X = rect.Left - shadowDepth;
                itemSize.Y = rect.Top;
                itemSize.Width = shadowDepth;
                itemSize.Height = Math.Max(0, rect.Height);
                this.leftShadow.Bounds = itemSize;
                if (this.show)
                {
                    this.leftShadow.ShowNoActivate();
                    this.leftShadow.Refresh();
                }
            }

            // Bottom Shadow
            if (this.bottomShadow != null)
            {
                itemSize.X = rect.Left - shadowDepth;
                itemSize.Y = rect.Bottom;
                // The width is the form width plus one depth on each side, so this strip reaches
                // under both side edges.
                itemSize.Width = Math.Max(0, rect.Width + (shadowDepth * 2));
                itemSize.Height = shadowDepth;
                this.bottomShadow.Bounds = itemSize;
                if (this.show)
                {
                    this.bottomShadow.ShowNoActivate();
                    this.bottomShadow.Refresh();
                }
            }

            // Top Shadow
            if (this.topShadow != null)
            {
                itemSize.X = rect.Left - shadowDepth;
                itemSize.Y = rect.Top - shadowDepth;
                itemSize.Width = Math.Max(0, rect.Width + (shadowDepth * 2));
                itemSize.Height = shadowDepth;
                this.topShadow.Bounds = itemSize;
                if (this.show)
                {
                    this.topShadow.ShowNoActivate();
                    this.topShadow.Refresh();
                }
            }
        }

        /// <summary>
        /// Force redraw of the entire glow
        /// </summary>
        private void RedrawGlow()
        {
            // Since the GlowEdge objecst are no2 FormGlowManager.GlowEdgeEx objects,
            // we need to initialize their layered windows in order for us to 
            // get their transparency from the form we are currently shadowing

            GlowEdgeEx glowEdgeEx = this.rightShadow as GlowEdgeEx;

            // Re-renders each layered GlowEdgeEx edge from the current colour, opacity, depth and
            // activation state. Plain GlowEdge edges fail the cast and are skipped, since they
            // only paint a flat colour in OnPaint.
            if (glowEdgeEx != null)
                glowEdgeEx.InitializeLayeredWindowSafe();

            glowEdgeEx = this.leftShadow as GlowEdgeEx;

            if (glowEdgeEx != null)
                glowEdgeEx.InitializeLayeredWindowSafe();

            glowEdgeEx = this.bottomShadow as GlowEdgeEx;

            if (glowEdgeEx != null)
                glowEdgeEx.InitializeLayeredWindowSafe();

            glowEdgeEx = this.topShadow as GlowEdgeEx;

            if (glowEdgeEx != null)
                glowEdgeEx.InitializeLayeredWindowSafe();
        }

        /// <summary>
        /// Hooks up the form's events to the respective event handlers.
        /// </summary>
        private void HookEvents()
        {
            // Subscribes each handler exactly once; UnhookEvents removes the same six.
            if (this.formToShadow != null)
            {
                this.formToShadow.Disposed += new EventHandler(this.OnFormDisposed);
                this.formToShadow.LocationChanged += new EventHandler(this.OnFormLocationChanged);
                this.formToShadow.SizeChanged += new EventHandler(this.OnFormSizeChanged);
                this.formToShadow.VisibleChanged += new EventHandler(this.OnFormVisibleChanged);
                this.formToShadow.Deactivate += new EventHandler(this.OnFormDeactivate);
                this.formToShadow.Activated += new EventHandler(this.OnFormActivated);

                // Hook the WH_CALLWNDPROC to know when toback is being called for the owner of the glow form.
                // needed to preserve glow between dialog and owner
                if (this.formToShadow.Modal && this.hookHandle == IntPtr.Zero)
                {
                    // The thread hook is installed only if the form is already modal when the
                    // manager is created, and only once, as guarded by hookHandle.
                    this.hookProc = new NativeWindowMethods.HookProc(this.HookProcImp);
                    try
                    {
                        // A thread-local WH_CALLWNDPROC hook with no module handle, so it sees
                        // only messages sent to windows on the UI thread. Failures are swallowed
                        // and leave hookHandle at zero.
                        this.hookHandle = NativeWindowMethods.SetWindowsHookEx(
                            NativeWindowMethods.WH_CALLWNDPROC,
                            this.hookProc,
                            IntPtr.Zero,
                            NativeWindowMethods.GetCurrentThreadIdApi());
                    }
                    catch { }

                }
            }
        }

        /// <summary>
        /// Unhooks the event handlers from the form events.
        /// </summary>
        private void UnhookEvents()
        {
            if (this.formToShadow != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                this.formToShadow.Disposed -= new EventHandler(this.OnFormDisposed);
                this.formToShadow.LocationChanged -= new EventHandler(this.OnFormLocationChanged);
                this.formToShadow.SizeChanged -= new EventHandler(this.OnFormSizeChanged);
                this.formToShadow.VisibleChanged -= new EventHandler(this.OnFormVisibleChanged);
                this.formToShadow.Deactivate -= new EventHandler(this.OnFormDeactivate);
                this.formToShadow.Activated -= new EventHandler(this.OnFormActivated);

                
                if (this.hookHandle != IntPtr.Zero)
                {                    
                    try
                    {
                        // hookHandle is cleared only after a successful unhook, so a failed unhook
                        // leaves it nonzero.
                        NativeWindowMethods.UnhookWindowsHookEx(this.hookHandle);
                        this.hookHandle = IntPtr.Zero;
                    }
                    catch { }
                }
                this.formToShadow = null;
            }
        }

        /// <summary>
        /// Watches WM_SETCURSOR messages whose hit-test low word is HTERROR and whose high word is
        /// a left, right or middle button-down. For such a click it flashes and activates the
        /// dialog, or a focusable owned form, and returns without calling the next hook. All other
        /// messages go straight down the hook chain.
        /// </summary>
        private IntPtr HookProcImp(int ncode, IntPtr wParam, IntPtr lParam)
        {
            if (this.formToShadow != null &&
                this.formToShadow.CanFocus)
            {             
                // For WH_CALLWNDPROC, lParam points to a CWPSTRUCT describing the message being
                // sent, which is copied out here.
                NativeWindowMethods.CWPSTRUCT cwpStruct = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.CWPSTRUCT));
                // 0xFFFE is the low word of HTERROR
                if (cwpStruct.message == NativeWindowMethods.WM_SETCURSOR &&
                    (cwpStruct.lParam.ToInt64() & 0xffff) == 0xFFFE)
                {
                    // The high word of the WM_SETCURSOR lParam holds the mouse message that caused
                    // it, so it is compared with the button-down message constants.
                    int lowOrderPtr = (short)((cwpStruct.lParam.ToInt64() >> 0x10) & 0xffff);
                    switch (lowOrderPtr)
                    {
                        // left mouse
                        case NativeWindowMethods.WM_LBUTTONDOWN:
                        // right mouse
                        case NativeWindowMethods.WM_RBUTTONDOWN:
                        // middle mouse
                        case NativeWindowMethods.WM_MBUTTONDOWN:

                            Control c = null;
                            try
                            {
                                // A window that is not a control in this process makes FromHandle
                                // return null or throw; either way, the message is passed on
                                // unchanged.
                                c = Control.FromHandle(cwpStruct.hwnd);
                            }
                            catch { }

                            if (c == null)
                            {
                                return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
                            }

                            Form activeForm = Form.ActiveForm;

                            Form formToFlash;
                            formToFlash = this.formToShadow;
                            // ShowNoActivate passes this form to SetOwner for each of the four
                            // edges. A count above four therefore means at least one other owned
                            // form exists besides the edges.
                            int numOwnedForms = this.formToShadow.OwnedForms.Length;
                            if (numOwnedForms > 4)
                            {
                                // Added a check to only call NativeWindowMethods.CallNextHookEx when we actually
                                // don't have the glow edge as the active form. If it is the active form then we need
                                // to dot he checking.
                                //
                                if (activeForm is GlowEdge)
                                {
                                    // Searches the owned forms from the last one back and picks
                                    // the first one that is not an edge and can take focus. If
                                    // none qualifies, the dialog itself is flashed.
                                    for (int i = numOwnedForms - 1; i >= 0; i--)
                                    {
                                        Form ownedForm = this.formToShadow.OwnedForms[i];
                                        if (!(ownedForm is GlowEdge) && ownedForm.CanFocus)
                                        {
                                            formToFlash = ownedForm;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With other owned forms present and no edge active, the click
                                    // is left to the rest of the hook chain.
                                    return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
                                }
                            }

                            NativeWindowMethods.FlashWindow(formToFlash, true, 6, 75);
                            // Activation is deferred through BeginInvoke, so it runs on the UI
                            // thread after the hook callback has returned.
                            this.formToShadow.BeginInvoke(new Action(() => Utilities.ActivateForm(formToFlash)));
                            return IntPtr.Zero;
                    }
                }
            }
            return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
        }

        #endregion // Private Methods

        #region GlowEdge Class

        /// <summary>
        /// One borderless, non-selectable, taskbar-less edge window. Its base form paints only a
        /// flat ControlDark fill, and its protected helpers render the gradient, answer hit tests,
        /// and show it without activation.
        /// </summary>
        class GlowEdge : Form
        {
            #region Member Variables

            private GlowSide side;
            private FormGlowManager manager;

            #region SYSTEM3D

            /// <summary>
            /// Per-process cache of the OS layered-window check, separate from the manager's
            /// UseLayeredWindows cache.
            /// </summary>
            private static bool? cachedIsLayeredWindowSupported;

            #endregion // SYSTEM3D

            #endregion // Member Variables

            #region Construction

            /// <summary>
            /// Configures the window so it has no caption, border, control box or automatic
            /// scaling, and so that StartPosition does not override the bounds the manager assigns.
            /// </summary>
            internal GlowEdge(FormGlowManager manager, GlowSide side)
            {
                this.manager = manager;
                this.side = side;

                // set styles
                // NOTE: This does not enable WS_EX_LAYERED window style (see CreateParams).
                this.SetStyle(ControlStyles.Selectable, false);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);

                // configure form
                this.AutoScaleMode = AutoScaleMode.None;
                this.Visible = false;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.ControlBox = false;
                this.Text = null;
                this.FormBorderStyle = FormBorderStyle.None;
                this.StartPosition = FormStartPosition.Manual;
                this.ShowInTaskbar = false;

                // IsFullTrust is virtual and GlowEdgeEx overrides it to return true, so only plain
                // edges get the minimum size here; GlowEdgeEx enforces its minimum in
                // WM_GETMINMAXINFO instead.
                if (!IsFullTrust)
                {
                    // 1x1 is the minimum size we can set if the form is not sitting
                    // on top of an owner. This is a restriction imposed by Windows.
                    this.MinimumSize = new Size(1, 1);
                }
            }

            #endregion Construction

            #region Base Overrides

            /// <summary>
            /// When the window first loads, its thickness is forced to the resolved depth: height
            /// for the top and bottom edges, width for the left and right ones. The other dimension
            /// keeps what the manager assigned.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                Size size = this.Size;
                if (this.side == GlowSide.Bottom || this.side == GlowSide.Top)
                {
                    // Modified to use ShadowDepthResolved instead of ShadowDepth

                    size.Height = this.manager.ShadowDepthResolved;
                }
                else
                {
                    // Modified to use ShadowDepthResolved instead of ShadowDepth

                    size.Width = this.manager.ShadowDepthResolved;
                }
                this.Size = size;
            }

            /// <summary>
            /// Plain edges, and layered ones on an OS without layered windows, fall back to a solid
            /// ControlDark fill. Layered edges draw through UpdateLayeredWindow instead.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                if (!IsFullTrust || !IsLayeredWindowSupported)
                    e.Graphics.Clear(SystemColors.ControlDark);
            }

            /// <summary>
            /// Leaving this empty skips the default background erase.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                // look at OnPaint to see why this is not needed for the main glow window.
            }

            #endregion Base Overrides

            #region Private/Internal Properties

            /// <summary>
            /// Opacity scaled to a byte alpha and truncated: 0.5 gives (int)127.5, which is 127.
            /// </summary>
            private int DarkAlpha
            {
                get
                {
                    return (int)(255 * this.manager.Opacity);
                }
            }

            /// <summary>
            /// Specifies whether this wnd has full trust permissions.
            /// </summary>
            protected virtual bool IsFullTrust
            {
                // Plain edges report false here; this switches on the minimum-size setting in the
                // constructor and the flat fill in OnPaint.
                get
                {
                    return false;
                }
            }

            protected FormGlowManager Manager
            {
                get
                {
                    return this.manager;
                }
            }

            protected GlowSide Side
            {
                get
                {
                    return this.side;
                }
            }

            #endregion // Private/Internal Properties

            #region NonPublic Methods

            /// <summary>
            /// Makes the shadowed form the owner, then shows the edge at its current position
            /// without activating it. It matches that form's topmost state, and any exception from
            /// the native calls is swallowed.
            /// </summary>
            internal void ShowNoActivate()
            {
                Utilities.SetOwner(this, this.manager.formToShadow);

                bool topmost = DropDownManager.IsTopMost(this.manager.formToShadow);

                try
                {
                    this.ShowNoActivateHelper(topmost);
                }
                catch (Exception)
                {
                    // Added try/catch block around call that can throw an exception.
                }
            }
            private void ShowNoActivateHelper(bool topmost)
            {
                // The insert-after handle is HWND_TOPMOST for a topmost form and zero otherwise,
                // which places the edge at the top of the non-topmost order.
                IntPtr hWndInsertAfter = topmost ? NativeWindowMethods.HWND_TOPMOST : IntPtr.Zero;

                // SWP_NOSIZE makes the zero width and height be ignored, so only the position and
                // z-order are applied.
                NativeWindowMethods.SetWindowPos(this.Handle, hWndInsertAfter, this.Location.X, this.Location.Y, 0, 0,
                    NativeWindowMethods.SWP_NOACTIVATE | NativeWindowMethods.SWP_NOSIZE);

                // SW_SHOWNA shows the window in its current state without activating it, so focus
                // stays on the shadowed form.
                NativeWindowMethods.ShowWindow(this.Handle, NativeWindowMethods.SW_SHOWNA);
            }

            /// <summary>
            /// Renders this edge's side into the graphics, using only the width and height of
            /// screenRect. When no glow should show, the surface is cleared to white at alpha 1,
            /// which is nearly invisible but not fully transparent.
            /// </summary>
            protected void DrawShadows(Graphics g, Rectangle screenRect)
            {
                if (!this.Manager.ShouldRenderGlow)
                {
                    g.Clear(Color.FromArgb(1, Color.White));
                    return;
                }

                // Each side has its own painter because the gradient direction and the corner
                // handling differ per side.
                switch (this.side)
                {
                    case GlowSide.Top:
                        this.PaintTopShadow(g, screenRect);
                        break;
                    case GlowSide.Bottom:
                        this.PaintBottomShadow(g, screenRect);
                        break;
                    case GlowSide.Left:
                        this.PaintLeftShadow(g, screenRect);
                        break;
                    case GlowSide.Right:
                        this.PaintRightShadow(g, screenRect);
                        break;
                }
            }

            /// <summary>
            /// Draws the bottom strip in three parts: a quarter-ellipse corner on the left, a
            /// vertical gradient across the middle, and a quarter-ellipse corner on the right. All
            /// parts are darkest along the top edge, next to the form, and fade to transparent
            /// downward.
            /// </summary>
            private void PaintBottomShadow(Graphics g, Rectangle screenRect)
            {
                // Painting uses window-local coordinates starting at 0,0; only the size of the
                // passed screen rectangle is used.
                Rectangle rect = new Rectangle(0, 0, screenRect.Width, screenRect.Height);
                Color dark = Color.FromArgb(this.DarkAlpha, this.manager.glowColor);
                Color clear = Color.Transparent;

                // Modified to use ShadowDepthResolved instead of ShadowDepth

                int depth = this.manager.ShadowDepthResolved;
                // A zero depth leaves the bitmap untouched.
                if (depth <= 0)
                {
                    return;
                }

                // paint the lower left corner
                Rectangle gradRect = rect;
                gradRect.Width = depth;
                gradRect.Height = depth;
                using (GraphicsPath gp = new GraphicsPath())
                {
                    // With depth 5, gradRect is (0, 0, 5, 5) and the ellipse is (0, -6, 11, 11).
                    // The brush centre is placed at (6, -1), just beyond the corner cell's
                    // top-right, so the filled cell shows one quadrant of the radial fade.
                    Rectangle ellipseRect = gradRect;
                    ellipseRect.Y = ellipseRect.Y - (depth + 1);
                    ellipseRect.Width = (2 * depth) + 1;
                    ellipseRect.Height = (2 * depth) + 1;

                    gp.AddEllipse(ellipseRect);
                    using (PathGradientBrush pgb = new PathGradientBrush(gp))
                    {
                        pgb.CenterColor = dark;
                        pgb.SurroundColors = new Color[] { clear };
                        pgb.CenterPoint = new Point(gradRect.Right + 1, gradRect.Top - 1);
                        g.FillRectangle(pgb, gradRect);
                    }
                }

                // paint the bottom shadow region
                gradRect = rect;
                gradRect.Height = depth;
                gradRect.X += depth;
                // The middle part excludes one depth at each end. For the 410-pixel-wide bottom
                // edge in the layout example, this gives (5, 0, 400, 5), matching the form's
                // width.
                gradRect.Width -= depth * 2;
                // Very narrow windows skip the middle part rather than build a gradient brush on
                // an empty rectangle.
                if (gradRect.Width > 0)
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(gradRect, dark, clear, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(lgb, gradRect);
                    }
                }

                // paint the lower right corner
                gradRect.X = rect.Right - depth;
                gradRect.Y = 0;
                gradRect.Width = depth;
                gradRect.Height = depth;
                using (GraphicsPath gp = new GraphicsPath())
                {
                    Rectangle ellipseRect = gradRect;
                    // Mirrors the left corner: the ellipse is moved left and up by depth + 1, and
                    // the centre sits just beyond the top-left of the corner cell.
                    ellipseRect.X = ellipseRect.X - (depth + 1);
                    ellipseRect.Y = ellipseRect.Y - (depth + 1);
                    ellipseRect.Width = (2 * depth) + 1;
                    ellipseRect.Height = (2 * depth) + 1;

                    gp.AddEllipse(ellipseRect);
                    using (PathGradientBrush pgb = new PathGradientBrush(gp))
                    {
                        pgb.CenterColor = dark;
                        pgb.SurroundColors = new Color[] { clear };
                        pgb.CenterPoint = new Point(gradRect.Left - 1, gradRect.Top - 1);
                        g.FillRectangle(pgb, gradRect);
                    }
                }
            }

            /// <summary>
            /// A single horizontal gradient running from transparent on the far left to dark at the
            /// right, next to the form. The left strip has no corner pieces because the top and
            /// bottom strips already cover the corners.
            /// </summary>
            private void PaintLeftShadow(Graphics g, Rectangle screenRect)
            {
                Rectangle rect = new Rectangle(0, 0, screenRect.Width, screenRect.Height);
                Rectangle gradRect = rect;
                Color clear = Color.Transparent;
                Color dark = Color.FromArgb(this.DarkAlpha, this.manager.glowColor);

                // Modified to use ShadowDepthResolved instead of ShadowDepth

                int shadowDepth = this.manager.ShadowDepthResolved;
                if (shadowDepth <= 0)
                {
                    return;
                }

                gradRect.Width = shadowDepth;

                // Zero-height windows are skipped, so no gradient brush is built on an empty
                // rectangle.
                if (gradRect.Height > 0)
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(gradRect, clear, dark, LinearGradientMode.Horizontal))
                    {
                        g.FillRectangle(lgb, gradRect);
                    }
                }
            }

            /// <summary>
            /// The mirror of the left strip: dark at the left, next to the form, fading to
            /// transparent on the right.
            /// </summary>
            private void PaintRightShadow(Graphics g, Rectangle screenRect)
            {
                Rectangle rect = new Rectangle(0, 0, screenRect.Width, screenRect.Height);
                Rectangle gradRect = rect;
                Color dark = Color.FromArgb(this.DarkAlpha, this.manager.glowColor);
                Color clear = Color.Transparent;

                // Modified to use ShadowDepthResolved instead of ShadowDepth

                int shadowDepth = this.manager.ShadowDepthResolved;
                if (shadowDepth <= 0)
                {
                    return;
                }

                gradRect.Width = shadowDepth;
                if (gradRect.Height > 0)
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(gradRect, dark, clear, LinearGradientMode.Horizontal))
                    {
                        g.FillRectangle(lgb, gradRect);
                    }
                }
            }

            /// <summary>
            /// Like the bottom strip but flipped vertically: the corners and middle are darkest
            /// along the bottom edge, next to the form, and fade upward.
            /// </summary>
            private void PaintTopShadow(Graphics g, Rectangle screenRect)
            {
                Rectangle rect = new Rectangle(0, 0, screenRect.Width, screenRect.Height);
                Rectangle gradRect = rect;
                Color clear = Color.Transparent;
                Color dark = Color.FromArgb(this.DarkAlpha, this.manager.glowColor);

                // Modified to use ShadowDepthResolved instead of ShadowDepth

                int shadowDepth = this.manager.ShadowDepthResolved;
                if (shadowDepth <= 0)
                {
                    return;
                }

                // paint the upper left corner
                gradRect.Width = shadowDepth;
                gradRect.Height = shadowDepth;
                using (GraphicsPath gp = new GraphicsPath())
                {
                    // With depth 5, the ellipse is (0, 0, 11, 11) and the centre is (6, 6), just
                    // past the bottom-right of the 5×5 corner cell.
                    Rectangle ellipseRect = gradRect;
                    ellipseRect.Width = (2 * shadowDepth) + 1;
                    ellipseRect.Height = (2 * shadowDepth) + 1;
                    gp.AddEllipse(ellipseRect);
                    using (PathGradientBrush pgb = new PathGradientBrush(gp))
                    {
                        pgb.CenterColor = dark;
                        pgb.SurroundColors = new Color[] { clear };
                        pgb.CenterPoint = new Point(gradRect.Right + 1, gradRect.Bottom + 1);
                        g.FillRectangle(pgb, gradRect);
                    }
                }

                // paint the top shadow region
                gradRect = rect;
                gradRect.Height = shadowDepth;
                gradRect.X += shadowDepth;
                // The middle gradient covers only the width between the two corner cells.
                gradRect.Width -= shadowDepth * 2;
                if (gradRect.Width > 0)
                {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(gradRect, clear, dark, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(lgb, gradRect);
                    }
                }

                // paint the upper right corner
                gradRect.X = rect.Right - shadowDepth;
                gradRect.Y = 0;
                gradRect.Width = shadowDepth;
                gradRect.Height = shadowDepth;
                using (GraphicsPath gp = new GraphicsPath())
                {
                    Rectangle ellipseRect = gradRect;
                    // Only X is shifted, left by depth + 1, so the ellipse's centre lands just
                    // past the corner cell's bottom-left.
                    ellipseRect.X = ellipseRect.X - (shadowDepth + 1);
                    ellipseRect.Width = (2 * shadowDepth) + 1;
                    ellipseRect.Height = (2 * shadowDepth) + 1;

                    gp.AddEllipse(ellipseRect);
                    using (PathGradientBrush pgb = new PathGradientBrush(gp))
                    {
                        pgb.CenterColor = dark;
                        pgb.SurroundColors = new Color[] { clear };
                        pgb.CenterPoint = new Point(gradRect.Left - 1, gradRect.Bottom + 1);
                        g.FillRectangle(pgb, gradRect);
                    }
                }
            }

            /// <summary>
            /// Converts a client point on this edge into a sizing hit-test code for the shadowed
            /// form. The ends of the top and bottom strips, each one depth wide, map to the
            /// diagonal corners. Non-sizable forms get HTTRANSPARENT everywhere, so mouse input
            /// passes through the edge.
            /// </summary>
            protected int GetHitTest(Point point)
            {
                if (this.manager.IsFormSizableResolved)
                {
                    switch (this.side)
                    {
                        case GlowSide.Top:
                            int cornerSize = this.Manager.ShadowDepthResolved;
                            // With depth 5 on a 410-pixel-wide top edge: X 0 to 4 gives HTTOPLEFT,
                            // X 406 to 409 gives HTTOPRIGHT, and X 5 to 405 gives HTTOP, because
                            // the test is strictly greater than Width - depth.
                            if (point.X < cornerSize)
                            {
                                return NativeWindowMethods.HTTOPLEFT;
                            }
                            else if (point.X > this.Width - cornerSize)
                            {
                                return NativeWindowMethods.HTTOPRIGHT;
                            }
                            return NativeWindowMethods.HTTOP;

                        case GlowSide.Bottom:
                            int size = this.Manager.ShadowDepthResolved;
                            if (point.X < size)
                            {
                                return NativeWindowMethods.HTBOTTOMLEFT;
                            }
                            else if (point.X > this.Width - size)
                            {
                                return NativeWindowMethods.HTBOTTOMRIGHT;
                            }
                            return NativeWindowMethods.HTBOTTOM;

                        case GlowSide.Left:
                            return NativeWindowMethods.HTLEFT;

                        case GlowSide.Right:
                            return NativeWindowMethods.HTRIGHT;
                    }
                }
                return NativeWindowMethods.HTTRANSPARENT;
            }

            /// <summary>
            /// Reports only OS support; the permission side is handled separately by the GlowEdgeEx
            /// choice and by InitializeLayeredWindowSafe.
            /// </summary>
            protected static bool IsLayeredWindowSupported
            {
                get
                {
                    if (cachedIsLayeredWindowSupported == null)
                    {
                        cachedIsLayeredWindowSupported = OSFeature.Feature.IsPresent(OSFeature.LayeredWindows);
                    }
                    return cachedIsLayeredWindowSupported == true;
                }
            }

            #endregion // NonPublic Methods

            /// <summary>
            /// Which side of the shadowed form an edge covers; it drives layout, painting and hit
            /// testing.
            /// </summary>
            internal enum GlowSide
            {
                Top,
                Bottom,
                Left,
                Right,
            }
        }
        #endregion // GlowEdge Class

        #region GlowEdgeEx Class

        /// <summary>
        /// Edge variant used when unmanaged code is permitted. It creates the window with the
        /// layered extended style, draws the gradient into a bitmap pushed with
        /// UpdateLayeredWindow, and relays resize clicks to the shadowed form.
        /// </summary>
        class GlowEdgeEx : GlowEdge
        {
            #region Construction

            internal GlowEdgeEx(FormGlowManager manager, GlowSide side)
                : base(manager, side)
            {
            }

            #endregion Construction

            #region Base Overrides

            protected override void WndProc(ref Message message)
            {
                switch (message.Msg)
                {
                    // Default processing runs first; the minimum tracking size is then lowered to
                    // 1×1, so a window a few pixels thick is not enlarged to the system minimum.
                    case NativeWindowMethods.WM_GETMINMAXINFO:
                        base.WndProc(ref message);
                        NativeWindowMethods.MINMAXINFO minMaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(
                            message.LParam, typeof(NativeWindowMethods.MINMAXINFO));
                        minMaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT(1, 1);
                        // Writes the change back into the structure the system passed, replacing
                        // the old contents in place.
                        Marshal.StructureToPtr(minMaxInfo, message.LParam, true);
                        message.Result = IntPtr.Zero;
                        break;

                    // The top and bottom edges need the real cursor position to tell corners from
                    // the middle. The left and right edges return the same code anywhere, so
                    // Point.Empty is enough.
                    case NativeWindowMethods.WM_NCHITTEST:
                        switch (this.Side)
                        {
                            case GlowSide.Top:
                            case GlowSide.Bottom:
                                int depth = this.Manager.ShadowDepthResolved;
                                Point point = this.PointFromLParam(message.LParam);
                                message.Result = (IntPtr)(this.GetHitTest(point));
                                break;

                            case GlowSide.Left:
                            case GlowSide.Right:
                                message.Result = (IntPtr)(this.GetHitTest(Point.Empty));
                                break;
                        }
                        break;

                    // A press on a sizable form's edge is resent to the shadowed form as a
                    // non-client button-down with this edge's hit-test code. The form then runs
                    // its own resize for that side or corner, and the message is not passed to
                    // base processing.
                    case NativeWindowMethods.WM_NCLBUTTONDOWN:
                        if (this.Manager.IsFormSizableResolved)
                        {
                            Point pt = Point.Empty;
                            if (this.Side == GlowSide.Bottom || this.Side == GlowSide.Top)
                            {
                                pt = this.PointFromLParam(message.LParam);
                            }
                            NativeWindowMethods.SendMessage(this.Manager.FormToShadow.Handle, NativeWindowMethods.WM_NCLBUTTONDOWN, (IntPtr)this.GetHitTest(pt), IntPtr.Zero);
                        }
                        break;

                    default:
                        base.WndProc(ref message);
                        break;
                }
            }

            /// <summary>
            /// Specifies whether this wnd has full trust permissions.
            /// </summary>
            protected override bool IsFullTrust
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// The layered extended style is added whenever the OS supports layered windows; no
            /// layered content appears until InitializeLayeredWindow runs.
            /// </summary>
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;

                    // SYSTEM3D
                    // Use UnsafeIsLayeredWindowSupported here because we need to enable full
                    // trust windows to get the WS_EX_LAYERED window style.
                    if (IsLayeredWindowSupported)
                        cp.ExStyle |= NativeWindowMethods.WS_EX_UNMANAGED_LAYERED;

                    return cp;
                }
            }

            /// <summary>
            /// The size is saved before the handle is created and restored afterward, then the
            /// layered bitmap is drawn so the new handle has content at once.
            /// </summary>
            protected override void CreateHandle()
            {
                Size size = this.Size;
                base.CreateHandle();

                // we need to reset the size here because depending on the bounds
                // it may have been mirrored
                this.Size = size;
                this.InitializeLayeredWindowSafe();
            }
            #endregion Base Overrides

            #region NonPublic Methods

            /// <summary>
            /// Does nothing until the handle exists, or when the OS lacks layered windows. The
            /// unmanaged-code assertion is made only when Utilities.CanAssert allows it. Only
            /// SecurityException is swallowed; other failures propagate.
            /// </summary>
            internal void InitializeLayeredWindowSafe()
            {
                if (!this.IsHandleCreated)
                {
                    return;
                }

                if (IsLayeredWindowSupported)
                {
                    SecurityPermission sec = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    try
                    {
                        if (Utilities.CanAssert)
                        {
                            sec.Assert();
                        }

                        this.InitializeLayeredWindow();
                    }
                    catch (SecurityException) { }
                }
            }

            /// <summary>
            /// Renders this edge into an ARGB bitmap at the window's current size, then hands it to
            /// UpdateLayeredWindow with per-pixel alpha, together with the window's current
            /// location and size. Every GDI object obtained along the way is released in the
            /// finally block.
            /// </summary>
            private void InitializeLayeredWindow()
            {
                Bitmap bitmap = null;
                IntPtr screenDC = IntPtr.Zero;
                IntPtr memDC = IntPtr.Zero;
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                Point location = this.Location;
                Size size = this.Size;
                try
                {
                    bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);

                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        // Only the size of Bounds affects drawing; DrawShadows paints in local
                        // coordinates from 0,0.
                        this.DrawShadows(graphics, this.Bounds);
                    }

                    NativeWindowMethods.SIZE szWnd = NativeWindowMethods.SIZE.FromSize(size);
                    NativeWindowMethods.POINT ptSrc = NativeWindowMethods.POINT.FromPoint(location);
                    NativeWindowMethods.POINT ptZero = new NativeWindowMethods.POINT(0, 0);
                    IntPtr hWnd = this.Handle;

                    NativeWindowMethods.BLENDFUNCTION blend;
                    blend.BlendOp = NativeWindowMethods.AC_SRC_OVER;
                    blend.BlendFlags = 0;
                    // A constant alpha of 255 leaves each pixel's own alpha unscaled; the Opacity
                    // setting is already built into the pixel colours through DarkAlpha.
                    blend.SourceConstantAlpha = 255;
                    blend.AlphaFormat = NativeWindowMethods.AC_SRC_ALPHA;

                    // A screen DC, obtained with a zero window handle, serves as the destination
                    // and as the template for the compatible memory DC.
                    screenDC = NativeWindowMethods.GetDC(IntPtr.Zero);
                    // Passing a fully transparent background keeps the alpha channel. UpdateLayeredWindow
                    // with ULW_ALPHA expects premultiplied colour, and the bitmap is drawn
                    // straight.
                    hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                    memDC = NativeWindowMethods.CreateCompatibleDC(screenDC);
                    hOldBitmap = NativeWindowMethods.SelectObject(memDC, hBitmap);

                    // The source origin is 0,0 in the memory DC, and ULW_ALPHA selects per-pixel
                    // blending using the blend function above.
                    NativeWindowMethods.UpdateLayeredWindow(hWnd, screenDC, ref ptSrc, ref szWnd, memDC, ref ptZero, 0, ref blend, NativeWindowMethods.ULW_ALPHA);
                }
                finally
                {
                    // The old bitmap is selected back into the memory DC before the DC is deleted,
                    // so hBitmap is no longer selected when it is deleted below.
                    if (memDC != IntPtr.Zero)
                    {
                        // restore original Bitmap
                        NativeWindowMethods.SelectObject(memDC, hOldBitmap);

                        // remove our Bitmap from memory
                        NativeWindowMethods.DeleteDC(memDC);
                    }

                    // remove our Bitmap from memory
                    if (hBitmap != IntPtr.Zero)
                    {
                        NativeWindowMethods.DeleteObject(hBitmap);
                    }

                    if (screenDC != IntPtr.Zero)
                    {
                        NativeWindowMethods.ReleaseDC(IntPtr.Zero, screenDC);
                    }

                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
            }

            /// <summary>
            /// A size change re-renders all four edges through the manager, not only this one. It
            /// is skipped while the handle is being recreated, because CreateHandle draws once it
            /// finishes.
            /// </summary>
            protected override void OnSizeChanged(EventArgs e)
            {
                if (!this.RecreatingHandle)
                {
                    this.Manager.RedrawGlow();
                }

                base.OnSizeChanged(e);
            }
            #endregion // NonPublic Methods

            #region Private Methods

            /// <summary>
            /// Unpacks the screen coordinates packed into a mouse message's lParam and converts
            /// them to client coordinates.
            /// </summary>
            private Point PointFromLParam(IntPtr lParam)
            {
                // The unchecked cast keeps the low 32 bits of a 64-bit pointer value without an
                // overflow exception.
                int coor = unchecked((int)lParam.ToInt64());
                // Each half is cast to short so negative coordinates survive. For example,
                // 0x0032FFF6 unpacks to x = -10 and y = 50 on a monitor left of the primary one.
                Point pt = new Point((short)(coor & 0xFFFF), ((short)((coor >> 0x10) & 0xFFFF)));
                return this.PointToClient(pt);
            }

            #endregion // Private Methods
        }
        #endregion // GlowEdgeEx Class
    }
}
