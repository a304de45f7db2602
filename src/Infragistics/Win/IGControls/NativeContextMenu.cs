/*
 * Attaches to a native context-menu window so that an IGContextMenu can draw the frame, the
 * background and the scroll buttons in place of the system's own drawing. The constructor changes
 * the window's styles, measures how much space the system frame adds, and only then subclasses the
 * handle. WndProc swaps that system frame size for the menu's border widths in the size messages,
 * and hands nonclient paint, erase and print to the menu. Selection and initialization messages
 * keep the scroll-button hot-track state current and set the menu background brush. Several
 * private flags guard against the re-entrant messages that SetWindowPos and base processing send
 * back into WndProc.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.IGControls
{
    /// <summary>
    /// Subclasses an existing window handle rather than creating one, so every message for the menu
    /// window passes through WndProc below.
    /// </summary>
    internal sealed class NativeContextMenu : System.Windows.Forms.NativeWindow
    {
        /// <summary>
        /// The menu argument supplies the border widths and the drawing; the hwnd argument is the
        /// popup window being subclassed.
        /// </summary>
        internal NativeContextMenu(IGContextMenu menu, IntPtr hwnd)
        {
            this.menu = menu;

            this.originalWindowStyle = NativeWindowMethods.UpdateWindowStyle(hwnd,
                                                       NativeWindowMethods.WindowStyle.WS_OVERLAPPED,
                                                       NativeWindowMethods.WindowStyle.WS_BORDER);

            this.originalWindowStyleEx = NativeWindowMethods.UpdateWindowStyleEx(hwnd,
                                                            NativeWindowMethods.WindowStyleEx.WS_EX_LEFT,
                                                            NativeWindowMethods.WindowStyleEx.WS_EX_DLGMODALFRAME |
                                                            NativeWindowMethods.WindowStyleEx.WS_EX_WINDOWEDGE);

            // Cache extra width and height used by windows for it's nonclient area.
            NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
            // AdjustWindowRectEx grows an empty rectangle by the frame the given styles produce;
            // for a 1-pixel border on each side the rect becomes {-1,-1,1,1}.
            NativeWindowMethods.AdjustWindowRectEx(ref rect,
                                    this.originalWindowStyle,
                                    false,
                                    this.originalWindowStyleEx);

            // With that example extraX and extraY are 2; WM_WINDOWPOSCHANGING later subtracts them
            // so the system frame is replaced by the menu's own border widths.
            this.extraX = rect.right - rect.left;
            this.extraY = rect.bottom - rect.top;

            // The handle is assigned last because messages start reaching WndProc from here on,
            // and that code needs menu, extraX and extraY already set.
            this.AssignHandle(hwnd);
        }

        /// <summary>
        /// Raised from WM_NCDESTROY, before the default processing of that message runs.
        /// </summary>
        internal event EventHandler DestroyWindow;

        /// <summary>
        /// Has no effect when nothing has subscribed to DestroyWindow.
        /// </summary>
        private void OnDestroyWindow(EventArgs e)
        {
            if (this.DestroyWindow == null)
                return;

            this.DestroyWindow(this, e);
        }

        /// <summary>
        /// Screen position of the window's top-left corner; WM_NCPAINT subtracts it to turn screen
        /// coordinates into window coordinates.
        /// </summary>
        private Point Location
        {
            get
            {
                NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
                NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

                return new Point(rect.left, rect.top);
            }
        }

        /// <summary>
        /// Size of the whole window, nonclient area included.
        /// </summary>
        private Size Size
        {
            get
            {
                NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
                NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

                return new Size(rect.right - rect.left, rect.bottom - rect.top);
            }
        }

        /// <summary>
        /// Window rectangle in screen coordinates; used to clip the nonclient update region.
        /// </summary>
        private Rectangle DesktopBounds
        {
            get
            {
                NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
                NativeWindowMethods.GetWindowRect(this.Handle, ref rect);

                return rect.Rect;
            }
        }

        /// <summary>
        /// The whole window placed at 0,0, which is the coordinate space all nonclient drawing
        /// uses.
        /// </summary>
        private Rectangle DisplayRectangle
        {
            get
            {
                return new Rectangle(Point.Empty, this.Size);
            }
        }

        /// <summary>
        /// Client area relative to the window's top-left corner; a window at (100,200) with its
        /// client area at (102,215) gives a rectangle starting at (2,15).
        /// </summary>
        private Rectangle ClientRect
        {
            get
            {
                NativeWindowMethods.WINDOWINFO windowinfo = new NativeWindowMethods.WINDOWINFO();
                // GetWindowInfo requires cbSize to be filled in before the call.
                windowinfo.cbSize = Marshal.SizeOf(windowinfo);

                NativeWindowMethods.GetWindowInfo(this.Handle, ref windowinfo);

                Rectangle r = windowinfo.rcClient.Rect;
                r.Offset(-windowinfo.rcWindow.left, -windowinfo.rcWindow.top);

                return r;
            }
        }

        /// <summary>
        /// Client area in screen coordinates, so it can be compared directly with GetMenuItemRect
        /// and MenuItemFromPoint, which both work in screen coordinates.
        /// </summary>
        private Rectangle ClientRectInScreen
        {
            get
            {
                NativeWindowMethods.WINDOWINFO windowinfo = new NativeWindowMethods.WINDOWINFO();
                windowinfo.cbSize = Marshal.SizeOf(windowinfo);

                NativeWindowMethods.GetWindowInfo(this.Handle, ref windowinfo);

                Rectangle r = windowinfo.rcClient.Rect;

                return r;
            }
        }

        // Gets the hmenu for the context menu
        private IntPtr HMenu
        {
            // Passes WM_GETHMENU to base.WndProc directly, so the request goes to the original
            // window procedure without re-entering this override; the result is the menu handle or
            // zero.
            get
            {
                Message m = Message.Create(this.Handle, WM_GETHMENU, IntPtr.Zero, IntPtr.Zero);
                base.WndProc(ref m);
                return m.Result;
            }
        }

        /// <summary>
        /// True when the last item's rectangle is not fully inside the client area.
        /// </summary>
        private bool HasScrollButtons
        {
            get
            {
                IntPtr hMenu = this.HMenu;

                bool result = false;

                if (hMenu != IntPtr.Zero)
                {
                    int count = NativeWindowMethods.GetMenuItemCount(hMenu);

                    // Gets the rect for the last item in the menu which is either the scroll down button or
                    // the last menu item if scroll down button is not visible
                    NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
                    NativeWindowMethods.GetMenuItemRect(this.Handle, hMenu, count - 1, ref rect);

                    // intersection of client area and menu item rect
                    Rectangle rectInternal = this.ClientRectInScreen;
                    // With the client bottom at 500 and the last item spanning 490 to 510, the
                    // intersection ends at 500 and differs from the item rect, so this is true.
                    result = (Rectangle.Intersect(rectInternal, rect.Rect)) != rect.Rect;
                }

                return result;
            }
        }

        /// <summary>
        /// Runs three switches in turn: the first tracks position-change state and may hand
        /// WM_NCPAINT straight to the default procedure, the second records WM_PRINT and logs, and
        /// the third does the actual handling. Any case that breaks reaches base.WndProc at the
        /// end.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            
            switch (m.Msg)
            {
                case WindowsMessages.WM_WINDOWPOSCHANGING:
                    inWindowPosChanging = true;
                    break;
                case WindowsMessages.WM_WINDOWPOSCHANGED:
                    inWindowPosChanging = false;
                    break;
                case WindowsMessages.WM_NCPAINT:		// 0x0085
                    // Unless a frame repaint has been forced, or while the menu is initializing, a
                    // nonclient paint that arrives during a position change after a WM_PRINT skips
                    // the menu's custom frame drawing.
                    if ( !this.forcePaintFrame || this.initializingMenu)
                    {
                        if (inWindowPosChanging && wasWmPrintCalled)
                        {
                            Log(MethodBase.GetCurrentMethod(), "Prevent drawing of Nonclient area");
                            base.WndProc(ref m);
                            return;
                        }
                    }
                    break;
                    
            }

            switch (m.Msg)
            {
                case WindowsMessages.WM_WINDOWPOSCHANGING:
                case WindowsMessages.WM_WINDOWPOSCHANGED:
                case WindowsMessages.WM_NCPAINT:		// 0x0085
                    break;
                case WindowsMessages.WM_PRINT:          // 791
                    wasWmPrintCalled = true;
                    break;
                // Log is Conditional("DEBUG"), so in other builds the call and its argument
                // evaluation, including GetCurrentMethod, are removed.
                default:
                    {
                        Log(MethodBase.GetCurrentMethod(), NativeWindowMethods.GetWindowMessageName(m.Msg));
                        break;
                    }
            }



            switch (m.Msg)
            {
                case WindowsMessages.WM_NCDESTROY:		// 0x0082
                    // Subscribers are notified first; the message still goes to base.WndProc
                    // afterwards through the break.
                    this.OnDestroyWindow(EventArgs.Empty);
                    break;
                case WindowsMessages.WM_NCPAINT:		// 0x0085
                    {
                        IntPtr pDC = IntPtr.Zero;
                        Graphics g = null;
                        IntPtr hWnd = m.HWnd;

                        try
                        {
                            // wParam carries the update region; if no DC comes back, a DC for the
                            // whole window is used instead.
                            pDC = NativeWindowMethods.GetDCEx(hWnd, m.WParam, 0x00000083);

                            if (pDC == IntPtr.Zero)
                                pDC = NativeWindowMethods.GetWindowDC(hWnd);

                            Rectangle display;
                            NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

                            // based on the type of nonclient paint calculate the display rectangle
                            // if the paint notification is a region, take max of the bounds of the region and displayrectangle
                            if (NativeWindowMethods.GetRgnBox(m.WParam, ref rect) == 0)		// NULLREGION
                                display = this.DisplayRectangle;
                            else
                            {
                                // Region bounds are in screen coordinates, so they are clipped to
                                // the window and shifted by its location; a region box
                                // (110,210)-(300,260) for a window at (100,200) becomes
                                // (10,10)-(200,60).
                                display = rect.Rect;
                                display.Intersect(this.DesktopBounds);

                                Point pt = this.Location;

                                display.Offset(-pt.X, -pt.Y);
                            }

                            if (pDC != IntPtr.Zero)
                            {
                                g = Utilities.GraphicsFromHdc(pDC);
                                PaintEventArgs pe = new PaintEventArgs(g, display);

                                // A true result means the menu drew the frame, so the scroll
                                // buttons are drawn over it and the default frame drawing is
                                // skipped; the finally block still releases the DC. A false result
                                // or an exception falls through to default processing.
                                if (this.menu.NonClientPaint(pe, this.DisplayRectangle))
                                {
                                    this.DrawScrollButtons(pe);
                                    m.Result = IntPtr.Zero;
                                    return;
                                }
                            }
                        }
                        catch { }
                        finally
                        {
                            if (g != null)
                                g.Dispose();

                            if (pDC != IntPtr.Zero)
                                NativeWindowMethods.ReleaseDC(hWnd, pDC);
                        }

                        break;
                    }
                    
                // wParam is the HDC to erase; both paths inside the try return, so default erasing
                // runs only if creating the graphics or erasing throws.
                case WindowsMessages.WM_ERASEBKGND:     // First message that's sent after WM_PRINT
                    {
                        Graphics graphics = null;

                        try
                        {
                            graphics = Utilities.GraphicsFromHdc(m.WParam);

                            Rectangle display = this.DisplayRectangle;
                            PaintEventArgs pe = new PaintEventArgs(graphics, display);

                            // prevent untrapped erases because there may be inconsistencies
                            if (this.menu.EraseBackground(pe))
                            {
                                m.Result = new IntPtr(0);   // The application should return a nonzero value if it erases the background.
                                return;
                            }

                            return;
                        }
                        catch { }
                        finally
                        {
                            if (graphics != null)
                                graphics.Dispose();
                        }

                        break;
                    }

                // Composes the whole window into one bitmap: background, frame and scroll buttons
                // first, then the client area through WM_PRINTCLIENT. The bitmap is then drawn
                // once onto the DC in wParam. On success default processing is skipped; after an
                // exception it runs.
                case WindowsMessages.WM_PRINT:          // 791
                    {
                        Rectangle display = this.DisplayRectangle;
                        Bitmap bitmap = null;
                        PaintEventArgs pe = null;
                        Graphics bitmapGraphics = null;
                        Graphics targetGraphics = null;
                        IntPtr hdc = IntPtr.Zero;

                        try
                        {
                            // render the nonclient area into an offscreen bitmap
                            bitmap = new Bitmap(display.Width, display.Height);
                            bitmapGraphics = Graphics.FromImage(bitmap);
                            pe = new PaintEventArgs(bitmapGraphics, display);

                            this.menu.EraseBackground(pe);
                            this.menu.NonClientPaint(pe, display);
                            this.DrawScrollButtons(pe);

                            // let the menu print its client area into the same bitmap
                            Rectangle clientRect = this.ClientRect;
                            // While GDI+ holds the HDC, this Graphics must not be drawn to. The
                            // HDC is released before targetGraphics draws, and hdc is set to zero
                            // so the finally block does not release it a second time.
                            hdc = bitmapGraphics.GetHdc();

                            NativeWindowMethods.POINT origin = new NativeWindowMethods.POINT();
                            origin.X = clientRect.Left;
                            origin.Y = clientRect.Top;

                            // Moves the viewport origin to the client area's offset so client
                            // painting at (0,0) lands inside the frame; the call writes the
                            // previous origin back into origin, which the second call uses to
                            // restore it.
                            NativeWindowMethods.SetViewportOrgEx(hdc, origin.X, origin.Y, ref origin);

                            int printClientMessage = 0x0318;    // WM_PRINTCLIENT
                            // Clips to the client size in the shifted coordinates, so client
                            // painting cannot overwrite the frame already drawn in the bitmap.
                            NativeWindowMethods.IntersectClipRect(hdc, 0, 0, clientRect.Width, clientRect.Height);
                            // Forwards the WM_PRINT lParam drawing flags unchanged to the
                            // client-area print.
                            NativeWindowMethods.SendMessage(m.HWnd, printClientMessage, hdc, m.LParam);

                            NativeWindowMethods.SetViewportOrgEx(hdc, origin.X, origin.Y, ref origin);

                            Utilities.ReleaseGraphicsHdc(bitmapGraphics, hdc);
                            hdc = IntPtr.Zero;

                            // copy the result to the target device context
                            targetGraphics = Utilities.GraphicsFromHdc(m.WParam);
                            targetGraphics.DrawImage(bitmap, display, 0, 0, display.Width, display.Height, GraphicsUnit.Pixel);
                            return;
                        }
                        catch { }
                        finally
                        {
                            if (hdc != IntPtr.Zero)
                                Utilities.ReleaseGraphicsHdc(bitmapGraphics, hdc);

                            if (pe != null)
                                pe.Dispose();

                            if (bitmapGraphics != null)
                                bitmapGraphics.Dispose();

                            if (targetGraphics != null)
                                targetGraphics.Dispose();

                            if (bitmap != null)
                                bitmap.Dispose();
                        }

                        break;
                    }

                // Rewrites the proposed size so the window holds the menu's border widths instead
                // of the system frame; with cx 200, extraX 2 and left and right borders of 3 each,
                // cx becomes 204.
                case WindowsMessages.WM_WINDOWPOSCHANGING:
                case WindowsMessages.WM_WINDOWPOSCHANGED:
                    {
                        // SetWindowPos allows to change the position and size of a child, pop-up, or top-level window. 
                        //These are multi-window positioning functions.
                        // ref: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/setwindowpos.asp
                        NativeWindowMethods.WINDOWPOS pos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));

                        // With SWP_NOSIZE the cx and cy fields are ignored, so the structure is
                        // left untouched.
                        if ((pos.flags & (uint)NativeWindowMethods.SetWindowPosEnum.SWP_NOSIZE) != 0)
                            break;

                        UIElementBorderWidths borderWidths = this.menu.GetBorderWidth();

                        pos.cx -= this.extraX;
                        pos.cy -= this.extraY;

                        pos.cx += (borderWidths.Left + borderWidths.Right);
                        pos.cy += (borderWidths.Top + borderWidths.Bottom);

                        // Pass the new window size to windows
                        Marshal.StructureToPtr(pos, m.LParam, false);
                        break;
                    }

                case WindowsMessages.WM_NCCALCSIZE:     // 0x0083 -- calculates the required size of the window rectangle, based on the desired size of the client rectangle
                    {
                        if (m.WParam.ToInt64() != 1)      // when wparam is 1 lParam points to NCCALCSIZE_PARAMS otherwise it points to RECT
                            break;

                        // When wParam is 1, the first rectangle is the proposed window rectangle,
                        // and after the call it becomes the client rectangle; shrinking it by the
                        // border widths turns a 0–200 window into a 3–197 client area for borders
                        // of 3. The edited structure is then passed to base.WndProc at the end.
                        NativeWindowMethods.NCCALCSIZE_PARAMS csize = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));
                        UIElementBorderWidths borderWidth = this.menu.GetBorderWidth();

                        csize.rectProposed.left += borderWidth.Left;
                        csize.rectProposed.right -= borderWidth.Right;
                        csize.rectProposed.top += borderWidth.Top;
                        csize.rectProposed.bottom -= borderWidth.Bottom;

                        // Pass the new window size to windows
                        Marshal.StructureToPtr(csize, m.LParam, false);
                        break;
                    }
                    
                case WindowsMessages.WM_PAINT:
                    {
                        // Acts only when scroll buttons are showing; invalidatingAll stops the
                        // nested WM_PAINT that SetWindowPos or base painting can send from
                        // repeating this.
                        if ( this.invalidatingAll == true || this.HasScrollButtons == false)
                            break;

                        this.invalidatingAll = true;

                        // To handle the context menu not having the border sometime
                        this.forcePaintFrame = true;

                        // Invalidates the whole client area without erasing it.
                        NativeWindowMethods.InvalidateRect(m.HWnd, IntPtr.Zero, false);

                        Log(MethodBase.GetCurrentMethod(), "Paint, forcing refresh of entire window");

                        NativeWindowMethods.SetWindowPosEnum flags = NativeWindowMethods.SetWindowPosEnum.SWP_NOSIZE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOMOVE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOZORDER |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOACTIVATE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_FRAMECHANGED |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOOWNERZORDER;

                        // SWP_FRAMECHANGED with no move, size, z-order or activation change makes
                        // the system recalculate and repaint the frame in place; forcePaintFrame
                        // keeps the first switch from skipping that nonclient paint.
                        NativeWindowMethods.SetWindowPos(m.HWnd, IntPtr.Zero, 0, 0, 0, 0, (int)flags);

                        // The paint is handled here and the flags are reset, so the method returns
                        // to avoid a second base.WndProc call.
                        base.WndProc(ref m);

                        this.forcePaintFrame = false;

                        this.invalidatingAll = false;
                        return;
                    }

                // wParam is the new hot item index; the scroll buttons are reported as the
                // negative indices IndexScrollButtonUp and IndexScrollButtonDown.
                case SelectMenuItem:     // You can send the MN_SELECTITEM message to select an item in a menu.
                    {
                        int oldHotTrackIndex = this.hotTrackIndex;
                        int newHotTrackIndex = (int)m.WParam.ToInt64();

                        if (newHotTrackIndex == oldHotTrackIndex)
                        {
                            break;  // Nothing to do.
                        }
                        
                        // Stored before default processing, so the forced nonclient paint below
                        // draws the scroll buttons with the new hot-track state.
                        this.hotTrackIndex = newHotTrackIndex;

                        // If we are going from nothing selected to a scroll button or vice versa, then we need to repaint
                        if ( ( newHotTrackIndex <= IndexScrollButtonUp || oldHotTrackIndex <= IndexScrollButtonUp ) == false )
                            break;


                        IntPtr style = NativeWindowMethods.GetWindowLong(m.HWnd, NativeWindowMethods.GWL_STYLE);

                        // Clear the visible bit while the default processing selects the item so that it doesn't paint,
                        // then restore it and force a nonclient paint below
                        NativeWindowMethods.SetWindowLong(m.HWnd, NativeWindowMethods.GWL_STYLE, NativeWindowMethods.RemoveBits(style, (int)NativeWindowMethods.WindowStyle.WS_VISIBLE));

                        base.WndProc(ref m);
                        
                        // Puts back the saved style, visible bit included.
                        NativeWindowMethods.SetWindowLong(m.HWnd, NativeWindowMethods.GWL_STYLE, style);
                        NativeWindowMethods.SetWindowPosEnum flags = NativeWindowMethods.SetWindowPosEnum.SWP_NOSIZE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOMOVE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOZORDER |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOACTIVATE |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_FRAMECHANGED |
                                                                        NativeWindowMethods.SetWindowPosEnum.SWP_NOOWNERZORDER;

                        // Set around SetWindowPos so the first switch does not skip the nonclient
                        // paint that this call triggers.
                        this.forcePaintFrame = true;
                        // This will trigger a non-client paint that will draw the scroll button state
                        NativeWindowMethods.SetWindowPos(m.HWnd, IntPtr.Zero, 0, 0, 0, 0, (int)flags);

                        this.forcePaintFrame = false;
                        return;
                    }
                    
                case InitializeMenu:
                    {
                        // Check to prevent recursion.
                        if (this.initializingMenu == false)
                        {
                            // Set before HMenu and base.WndProc run, because both can send
                            // messages back into WndProc; the WM_NCPAINT check in the first switch
                            // reads it too.
                            this.initializingMenu = true;

                            IntPtr hMenu = this.HMenu;

                            if (hMenu != IntPtr.Zero)
                            {
                                NativeWindowMethods.MENUINFO menuinfo = new NativeWindowMethods.MENUINFO();
                                menuinfo.cbSize = Marshal.SizeOf(menuinfo);
                                menuinfo.fMask = NativeWindowMethods.MIM_BACKGROUND;
                                // A hollow brush paints nothing, so the menu's own background fill
                                // does not cover what the custom erase draws.
                                menuinfo.hbrBack = NativeWindowMethods.GetStockObject(5);   // HOLLOW_BRUSH

                                NativeWindowMethods.SetMenuInfo(hMenu, ref menuinfo);

                            }

                            base.WndProc(ref m);

                            this.initializingMenu = false;
                            return;
                        }

                        break;
                    }
            }

            // Default processing for every message not already handled and returned from above.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Does nothing without scroll buttons; otherwise draws the up and down buttons in the
        /// bands around the client area, showing each as enabled or hot-tracked but never as
        /// pressed.
        /// </summary>
        private void DrawScrollButtons(PaintEventArgs pe)
        {
            if (!this.HasScrollButtons)
                return;

            bool se, sd;
            this.GetScrollButtonsEnabledState(out se, out sd);
            
            // Scroll up
            Rectangle rect = this.GetScrollButtonRect(true);
            UIElementButtonState state = GetButtonState(se, this.hotTrackIndex == IndexScrollButtonUp, false);

            this.menu.DrawScrollButton(pe, rect, true, state);
            
            // Scroll down
            state = GetButtonState(sd, this.hotTrackIndex == IndexScrollButtonDown, false);

            Rectangle r = this.GetScrollButtonRect(false);

            this.menu.DrawScrollButton(pe, r, false, state);
        }

        /// <summary>
        /// Combines flags; for example enabled=false and hottracked=true give Inactive | MouseOver,
        /// and isDown applies only when passed in.
        /// </summary>
        private static UIElementButtonState GetButtonState(bool enabled, bool hottracked, bool isDown)
        {
            UIElementButtonState result = 0;

            if (!enabled)
                result |= UIElementButtonState.Inactive;

            if (isDown && hottracked) result |=
                UIElementButtonState.MouseDownAndOver;
            else if (hottracked) result |=
                UIElementButtonState.MouseOver;
            else if (isDown) result |=
                UIElementButtonState.MouseDown;

            return result;
        }

        /// <summary>
        /// The up button fills the band from the top border to the client top, and the down button
        /// fills the band from the client bottom to the bottom border, each as wide as the client
        /// area. For a 300-pixel-high window with the client area from 20 to 280 and borders of 2,
        /// this gives up at y=2, height 18, and down at y=280, height 18. Returns Rectangle.Empty
        /// when there are no scroll buttons.
        /// </summary>
        private Rectangle GetScrollButtonRect(bool up)
        {
            Rectangle r = Rectangle.Empty;

            if (this.HasScrollButtons)
            {
                Rectangle displayRectangle = this.DisplayRectangle;
                Rectangle clientRect = this.ClientRect;

                UIElementBorderWidths bw = this.menu.GetBorderWidth();

                if (up)
                {
                    r = new Rectangle(
                        clientRect.Left,
                        displayRectangle.Top + bw.Top,
                        clientRect.Width,
                        clientRect.Top - bw.Top);
                }
                else
                {
                    r = new Rectangle(
                        clientRect.Left,
                        clientRect.Bottom,
                        clientRect.Width,
                        displayRectangle.Bottom - clientRect.Bottom - bw.Bottom);
                }
            }
            return r;
        }

        /// <summary>
        /// Tests two screen points, one at the top centre of the client area and one half an item
        /// height above its bottom, to see which items are showing there. Up is enabled unless item
        /// 0 is at the top, and down is enabled unless the last item is at the bottom.
        /// </summary>
        private void GetScrollButtonsEnabledState(out bool scrollUp, out bool scrollDown)
        {
            if (!this.HasScrollButtons)
            {
                scrollUp = scrollDown = false;
                return;
            }

            IntPtr hMenu = this.HMenu;

            Rectangle clientRect = this.ClientRectInScreen;

            Point scrollUpPoint = new Point(clientRect.X + clientRect.Width / 2, clientRect.Top);
            
            int count = NativeWindowMethods.GetMenuItemCount(hMenu);
            
            NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();

            // The last item's height sets how far above the client bottom the down probe point
            // sits.
            NativeWindowMethods.GetMenuItemRect(this.Handle, hMenu, count - 1, ref rect);

            Point scrollDownPoint = new Point(scrollUpPoint.X,
                                              clientRect.Bottom - rect.Rect.Height / 2);

            // hwnd is zero
            int scrollUpIndex = NativeWindowMethods.MenuItemFromPoint(IntPtr.Zero, hMenu, NativeWindowMethods.POINT.FromPoint(scrollUpPoint));
            int scrollDownIndex = NativeWindowMethods.MenuItemFromPoint(IntPtr.Zero, hMenu, NativeWindowMethods.POINT.FromPoint(scrollDownPoint));

            scrollUp = scrollUpIndex != 0;
            scrollDown = scrollDownIndex != count - 1;
        }

        /// <summary>
        /// Has an empty body and is compiled only in DEBUG builds, so logging never affects
        /// behaviour.
        /// </summary>
        [Conditional("DEBUG")]
        private static void Log(MethodBase callingMethod, string message)
        {
        }

        /// <summary>
        /// Supplies border widths, background erase, nonclient painting and scroll-button drawing
        /// for every handler above.
        /// </summary>
        private IGContextMenu menu;

        /// <summary>
        /// Style values captured in the constructor; used only to measure the system frame with
        /// AdjustWindowRectEx.
        /// </summary>
        private NativeWindowMethods.WindowStyle originalWindowStyle;

        private NativeWindowMethods.WindowStyleEx originalWindowStyleEx;

        /// <summary>
        /// Total horizontal and vertical frame thickness the system adds, subtracted from each
        /// proposed window size.
        /// </summary>
        private int extraX;
        private int extraY;

        // indicates whether the window pos cchanging msg has been
        // recieved
        private bool inWindowPosChanging;

        // indicates whether we did call wndproc on the real
        // wndproc for wm_print msg. This helps in figuring out
        // whether to trigger packing of nonclient area on 
        // wm_ncpaint or not
        private bool wasWmPrintCalled;

        /// <summary>
        /// Hot-track indices used for the scroll buttons; any index at or below IndexScrollButtonUp
        /// counts as a scroll button when deciding to repaint.
        /// </summary>
        private const int IndexScrollButtonUp = -3;
        private const int IndexScrollButtonDown = -4;
        private const int IndexNoWhere = -1;
        /// <summary>
        /// Read through base.WndProc in the HMenu property.
        /// </summary>
        private const int WM_GETHMENU = 0x1E1;

        /// <summary>
        /// Last index received from the selection message; DrawScrollButtons compares it with the
        /// scroll-button indices to choose the hot state.
        /// </summary>
        private int hotTrackIndex;

        // For whenever the flag (SWP_FRAMECHANGED) is set we need to handle the next "nonclient paint"
        private bool forcePaintFrame;

        private const int InitializeMenu = 482;
        private const int SelectMenuItem = 485;

        /// <summary>
        /// Guards the InitializeMenu handler against recursion and leaves WM_NCPAINT subject to the
        /// skip check while the menu initializes.
        /// </summary>
        private bool initializingMenu;

        /// <summary>
        /// Guards the WM_PAINT handler against re-entry while it forces a full refresh.
        /// </summary>
        private bool invalidatingAll;
    }
}
