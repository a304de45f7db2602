using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinForm
{
    public partial class UltraFormManager
    {
        private partial class FormSubClasser
        {
            /// <summary>
            /// Dispatches one message. Each case either finishes the message itself and returns, or
            /// falls out of the switch to the default processing at the end.
            /// </summary>
            private void WndProcImpl(ref Message m)
            {
                // Standard Win32 message identifiers handled by the switch below.
                const int WM_CREATE = 0x0001;
                const int WM_DESTROY = 0x0002;
                const int WM_SETTEXT = 0x000C;
                const int WM_PAINT = 0x000F;
                const int WM_ERASEBKGND = 0x0014;
                const int WM_SHOWWINDOW = 0x0018;
                const int WM_SETCURSOR = 0x0020;
                const int WM_GETMINMAXINFO = 0x0024;
                const int WM_WINDOWPOSCHANGING = 0x0046;
                const int WM_WINDOWPOSCHANGED = 0x0047;
                const int WM_STYLECHANGED = 0x007D;
                const int WM_SETICON = 0x0080;
                const int WM_NCCALCSIZE = 0x0083;
                const int WM_NCHITTEST = 0x0084;
                const int WM_NCPAINT = 0x0085;
                const int WM_NCACTIVATE = 0x0086;
                const int WM_NCUAHDRAWCAPTION = 0x00AE;
                const int WM_NCUAHDRAWFRAME = 0x00AF;
                const int WM_NCLBUTTONDOWN = 0x00A1;
                const int WM_NCRBUTTONUP = 0x00A5;
                const int WM_SYSCOMMAND = 0x0112;
                const int WM_INITMENUPOPUP = 0x0117;
                const int WM_UNINITMENUPOPUP = 0x0125;
                const int WM_QUERYUISTATE = 0x0129;
                const int WM_MDIACTIVATE = 0x0222;
                const int WM_ENTERSIZEMOVE = 0x0231;
                const int WM_EXITSIZEMOVE = 0x0232;
                const int WM_POPUPSYSTEMMENU = 0x0313;
                const int WM_PRINT = 0x0317;
                const int WM_DWMCOMPOSITIONCHANGED = 0x031E;

                // Standard Win32 hit-test codes, as returned from WM_NCHITTEST and passed in
                // WM_SETCURSOR and WM_NCRBUTTONUP.
                const int HTCLIENT = 1;
                const int HTCAPTION = 2;
                const int HTMINBUTTON = 8;
                const int HTMAXBUTTON = 9;
                const int HTLEFT = 10;
                const int HTRIGHT = 11;
                const int HTTOP = 12;
                const int HTTOPLEFT = 13;
                const int HTTOPRIGHT = 14;
                const int HTBOTTOM = 15;
                const int HTBOTTOMLEFT = 16;
                const int HTBOTTOMRIGHT = 17;
                const int HTBORDER = 18;
                const int HTCLOSE = 20;
                const int HTHELP = 21;

                // System command identifiers. They are compared only after the low four bits of
                // wParam are masked off, because Win32 uses those bits internally.
                const int SC_MOUSEMENU = 0xF090;
                const int SC_KEYMENU = 0xF100;
                const int SC_RESTORE = 0xF120;

                // WS_CAPTIONBUTTONS combines WS_SYSMENU with the minimize-box and maximize-box
                // bits. A change in any of them alters which caption buttons the form shows.
                const int GWL_STYLE = -16;
                const int WS_CAPTION = 0x00C00000;
                const int WS_SYSMENU = 0x00080000;
                const int WS_CAPTIONBUTTONS = 0x000B0000;
                const int PRF_NONCLIENT = 2;
                const uint SWP_NOSIZE = 1u;

                // While the subclasser is inactive, every message goes unchanged to the default
                // procedure.
                if (!active)
                {
                    base.WndProc(ref m);
                    return;
                }

                switch (m.Msg)
                {
                    case WM_NCPAINT:
                        // Tabbed MDI children, and rounded forms without a glass area, have their
                        // whole frame drawn by the manager. For these, the system's non-client
                        // paint is swallowed unless the window is minimized.
                        if ((formManager.IsTabbedMdiChild || (formManager.IsFormRounded && !formManager.FormStyleSettings.HasGlassArea))
                            && NativeWindowMethods.GetWindowState(form) != FormWindowState.Minimized)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;

                    case WM_MDIACTIVATE:
                        // When wParam equals this window's handle, the window is the one being
                        // deactivated. For tabbed MDI children this is processed with the caption
                        // bit removed.
                        if (formManager.IsTabbedMdiChild && m.WParam == m.HWnd)
                        {
                            CallWndProcBaseWithoutCaption(ref m);
                            return;
                        }
                        break;

                    case WM_NCACTIVATE:
                        // A non-zero wParam means the window is becoming active; the manager keeps
                        // that activation state. Without a glass area, lParam is set to -1 for
                        // non-minimized windows. Win32 documents that value as keeping the default
                        // procedure from repainting the non-client area.
                        formManager.IsApplicationActive = m.WParam != IntPtr.Zero;
                        if (form.WindowState != FormWindowState.Minimized && !formManager.FormStyleSettings.HasGlassArea)
                            m.LParam = new IntPtr(-1);
                        break;

                    case WM_PAINT:
                        // While the manager is blocking MDI parent paint processing, paint is
                        // swallowed. Background erase is swallowed as well, after the manager has
                        // recorded the erase request.
                        if (formManager.PreventMdiParentPaintProcessing)
                        {
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;

                    case WM_ERASEBKGND:
                        if (formManager.PreventMdiParentPaintProcessing)
                        {
                            formManager.UpdateMdiParentInvalidationFlags(WmPaintEvents.WM_ERASEBKGND);
                            m.Result = IntPtr.Zero;
                            return;
                        }
                        break;

                    case WM_NCHITTEST:
                        {
                            // The default hit test runs first, so m.Result always holds a system
                            // answer that the later steps can keep or replace.
                            base.WndProc(ref m);
                            Form hostForm = formManager.Form;

                            if (formManager.FormStyleSettings.HasGlassArea)
                            {
                                int dwmResult;
                                // With a glass area, DwmDefWindowProc is asked for the hit test.
                                // It answers for the caption buttons that the desktop window
                                // manager draws.
                                NativeWindowMethods.DwmDefWindowProc(base.Handle, (uint)m.Msg, m.WParam, m.LParam, out dwmResult);
                                int hitTest = dwmResult;

                                // When DWM returns 0, a resize-edge code from the default
                                // procedure (HTLEFT through HTBOTTOMRIGHT) is kept. This lets edge
                                // resizing go on working over glass.
                                if (hitTest == 0 && m.Result != IntPtr.Zero)
                                {
                                    int baseResult = m.Result.ToInt32();
                                    if (baseResult >= HTLEFT && baseResult <= HTBOTTOMRIGHT)
                                        hitTest = baseResult;
                                }

                                switch (hitTest)
                                {
                                    case HTMINBUTTON:
                                    case HTMAXBUTTON:
                                    case HTCLOSE:
                                    case HTHELP:
                                        // Caption button codes from DWM are returned directly, so
                                        // the system handles those buttons.
                                        m.Result = new IntPtr(hitTest);
                                        return;

                                    case HTLEFT:
                                    case HTRIGHT:
                                    case HTTOP:
                                    case HTTOPLEFT:
                                    case HTTOPRIGHT:
                                    case HTBOTTOM:
                                    case HTBOTTOMLEFT:
                                    case HTBOTTOMRIGHT:
                                        // For a ribbon-styled form with a fixed border style,
                                        // resize edges are reported as HTBORDER, so the user
                                        // cannot resize the form.
                                        if (formManager.currentFormDisplayStyle == FormDisplayStyle.StandardWithRibbon)
                                        {
                                            switch (hostForm.FormBorderStyle)
                                            {
                                                case FormBorderStyle.FixedSingle:
                                                case FormBorderStyle.Fixed3D:
                                                case FormBorderStyle.FixedDialog:
                                                case FormBorderStyle.FixedToolWindow:
                                                    m.Result = new IntPtr(HTBORDER);
                                                    return;
                                            }
                                        }
                                        break;
                                }
                            }

                            // LastNCHitTestCode is consumed here: it is read and reset to 0, so a
                            // given code answers at most one WM_NCHITTEST.
                            int lastHitTestCode = formManager.LastNCHitTestCode;
                            formManager.LastNCHitTestCode = 0;

                            // In any of these cases the default or DWM result already in m.Result
                            // stays as the answer.
                            if (formManager.currentFormDisplayStyle == FormDisplayStyle.Standard
                                || lastHitTestCode == 0
                                || formManager.IsTabbedMdiChild
                                || hostForm == null)
                                return;

                            m.Result = new IntPtr(lastHitTestCode);
                            return;
                        }

                    case WM_NCCALCSIZE:
                        {
                            // The size correction shrinks the outer size by the difference between
                            // the system's non-client size and the manager's own. It is armed by
                            // WM_CREATE and disarmed by WM_DESTROY.
                            if (correctFormSizeInNCCalcSize && formManager.FormStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.Standard)
                            {
                                // With a zero wParam, lParam points to a single RECT holding the
                                // proposed window rectangle. Its right and bottom edges are pulled
                                // in by the non-client size.
                                if (m.WParam == IntPtr.Zero)
                                {
                                    NativeWindowMethods.RECT rect = (NativeWindowMethods.RECT)m.GetLParam(typeof(NativeWindowMethods.RECT));
                                    Size nonClientSize = GetNonClientSize(rect.Rect.Size);
                                    rect.right -= nonClientSize.Width;
                                    rect.bottom -= nonClientSize.Height;
                                    Marshal.StructureToPtr(rect, m.LParam, false);

                                    // The size correction in WM_WINDOWPOSCHANGING is turned off
                                    // while form.Size is set, so the same size does not get
                                    // reduced a second time. The previous value is put back in
                                    // finally.
                                    bool wasCorrectingInWindowPosChanging = correctFormSizeInWindowPosChanging;
                                    try
                                    {
                                        correctFormSizeInWindowPosChanging = false;
                                        form.Size = rect.Rect.Size;

                                        // A form that will be centered and has not yet been
                                        // created is moved by half the amount removed, so it stays
                                        // centered. For example, removing 16x38 shifts it by (8,
                                        // 19).
                                        if (form.StartPosition == FormStartPosition.CenterScreen && !form.Created)
                                        {
                                            Point location = form.Location;
                                            location.X += nonClientSize.Width / 2;
                                            location.Y += nonClientSize.Height / 2;
                                            form.Location = location;
                                        }
                                    }
                                    finally
                                    {
                                        correctFormSizeInWindowPosChanging = wasCorrectingInWindowPosChanging;
                                    }
                                }
                                else if (!DesignMode)
                                {
                                    // With a non-zero wParam, the WINDOWPOS that NCCALCSIZE_PARAMS
                                    // points to is shrunk instead. Design mode skips this step.
                                    NativeWindowMethods.NCCALCSIZE_PARAMS calcParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));
                                    NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)Marshal.PtrToStructure(calcParams.lppos, typeof(NativeWindowMethods.WINDOWPOS));
                                    Size nonClientSize = GetNonClientSize(new Size(windowPos.cx, windowPos.cy));
                                    windowPos.cx -= nonClientSize.Width;
                                    windowPos.cy -= nonClientSize.Height;
                                    Marshal.StructureToPtr(windowPos, calcParams.lppos, false);
                                }
                            }

                            if (formManager.currentFormDisplayStyle == FormDisplayStyle.Standard)
                                return;

                            Form managedForm = formManager.Form;
                            FormWindowState windowState = NativeWindowMethods.GetWindowState(managedForm);

                            // The client-area rewrite below applies only when wParam is 1 (a full
                            // NCCALCSIZE_PARAMS), the form exists and the window is not minimized.
                            // Otherwise the message goes to default processing.
                            if (managedForm == null || m.WParam.ToInt64() != 1L || windowState == FormWindowState.Minimized)
                                break;

                            // This copy is taken before default processing. Its proposed rectangle
                            // is still the full window rectangle, which the branches below use to
                            // undo or limit the client area shrink that the default procedure
                            // applies.
                            NativeWindowMethods.NCCALCSIZE_PARAMS originalParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));

                            // Without glass and without an active visual-styles theme, the default
                            // calculation runs with the caption bit removed in two cases. The
                            // first is an MDI container that has children. The second is a normal,
                            // non-MDI-child window that is not being restored, when DWM
                            // composition is off and the app is unthemed.
                            if (!formManager.FormStyleSettings.HasGlassArea && (!XPThemes.IsAppThemed || !XPThemes.AppControlsThemeThemed))
                            {
                                if (managedForm.IsMdiContainer && managedForm.MdiChildren.Length != 0)
                                    CallWndProcBaseWithoutCaption(ref m);
                                else if (windowState == FormWindowState.Normal
                                    && !managedForm.IsMdiChild
                                    && !restoringFromMinimizedState
                                    && !NativeWindowMethods.IsDWMCompositionEnabled
                                    && !XPThemes.IsAppThemed)
                                    CallWndProcBaseWithoutCaption(ref m);
                                else
                                    base.WndProc(ref m);
                            }
                            else
                            {
                                base.WndProc(ref m);
                            }

                            // For a maximized MDI child the params are read again after default
                            // processing. If the caption was removed, the proposed rectangle
                            // becomes the client rectangle from before the move. Otherwise it is
                            // widened by the rounded border width on the left, right and bottom.
                            // The result is written back at the end of the case.
                            if (managedForm.IsMdiChild && windowState == FormWindowState.Maximized)
                            {
                                originalParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));

                                if (isCaptionBitStrippedFromStyle)
                                {
                                    originalParams.rectProposed = originalParams.rectClientBeforeMove;
                                }
                                else
                                {
                                    int borderWidth = formManager.RoundedFormBorderWidth;
                                    originalParams.rectProposed.left -= borderWidth;
                                    originalParams.rectProposed.right += borderWidth;
                                    originalParams.rectProposed.bottom += borderWidth;
                                }
                            }
                            else if (formManager.FormStyleSettings.HasGlassArea)
                            {
                                // With glass, the top of the default client rectangle is moved
                                // back up to the original window top, so the client area extends
                                // into the caption.
                                NativeWindowMethods.NCCALCSIZE_PARAMS glassParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));

                                if (windowState == FormWindowState.Normal)
                                    windowHeightCorrectionAfterRestore = glassParams.rectProposed.top - originalParams.rectProposed.top;

                                glassParams.rectProposed.top = originalParams.rectProposed.top;

                                // When the rectangle of a maximized window counts as full screen
                                // under IsFullScreen, its bottom is pulled in by one pixel.
                                if (windowState == FormWindowState.Maximized && UltraFormManager.IsFullScreen(glassParams.rectProposed.Rect))
                                    glassParams.rectProposed.bottom -= 1;

                                Marshal.StructureToPtr(glassParams, m.LParam, false);
                                return;
                            }

                            // For a maximized top-level window, the client rectangle is widened by
                            // half the non-client width on the left, right and bottom, and its top
                            // is reset to the window top. For example, a non-client width of 16
                            // adds 8 pixels on each of those three sides.
                            if (windowState == FormWindowState.Maximized && !managedForm.IsMdiChild)
                            {
                                NativeWindowMethods.NCCALCSIZE_PARAMS maximizedParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam(typeof(NativeWindowMethods.NCCALCSIZE_PARAMS));
                                Size nonClientSize = GetNonClientSize(maximizedParams.rectProposed.Rect.Size);
                                int halfWidth = nonClientSize.Width / 2;
                                maximizedParams.rectProposed.left -= halfWidth;
                                maximizedParams.rectProposed.right += halfWidth;
                                maximizedParams.rectProposed.bottom += halfWidth;
                                maximizedParams.rectProposed.top = originalParams.rectProposed.top;

                                if (UltraFormManager.IsFullScreen(maximizedParams.rectProposed.Rect))
                                {
                                    // If the result covers the full screen, the bottom is placed
                                    // one pixel above the bottom of the screen that contains the
                                    // rectangle.
                                    Screen screen = Utilities.ScreenFromRectangle(maximizedParams.rectProposed.Rect);
                                    maximizedParams.rectProposed.bottom = screen.Bounds.Bottom - 1;
                                }

                                Marshal.StructureToPtr(maximizedParams, m.LParam, false);
                                return;
                            }

                            // In all remaining cases the params captured before default processing
                            // are written back. This discards the default shrink, so the client
                            // area covers the whole window rectangle and the manager can draw its
                            // own frame.
                            Marshal.StructureToPtr(originalParams, m.LParam, false);
                            return;
                        }

                    case WM_GETMINMAXINFO:
                        {
                            // The default procedure fills MINMAXINFO first. The minimum tracking
                            // size is then only ever raised, never lowered.
                            base.WndProc(ref m);
                            Form managedForm = formManager.Form;

                            if (managedForm != null)
                            {
                                NativeWindowMethods.MINMAXINFO minMaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(NativeWindowMethods.MINMAXINFO));

                                // The docked-control minimum is enforced only in the normal state.
                                // Maximized and minimized sizes keep the system limits.
                                if (NativeWindowMethods.GetWindowState(managedForm) == FormWindowState.Normal)
                                {
                                    Size minSize = CalculateMinSize();
                                    minMaxInfo.ptMinTrackSize.X = Math.Max(minMaxInfo.ptMinTrackSize.X, minSize.Width);
                                    minMaxInfo.ptMinTrackSize.Y = Math.Max(minMaxInfo.ptMinTrackSize.Y, minSize.Height);
                                }

                                Marshal.StructureToPtr(minMaxInfo, m.LParam, false);
                            }
                            return;
                        }

                    case WM_NCUAHDRAWCAPTION:
                    case WM_NCUAHDRAWFRAME:
                        // These two non-client theme drawing messages are answered with 0 and
                        // never reach the default procedure, so the system does not draw its own
                        // caption or frame.
                        m.Result = IntPtr.Zero;
                        return;

                    case WM_SYSCOMMAND:
                        {
                            // A restore from the minimized state runs its default processing with
                            // restoringFromMinimizedState set. The nested WM_NCCALCSIZE and
                            // WM_WINDOWPOSCHANGING see this flag. Its previous value comes back in
                            // finally.
                            if (NativeWindowMethods.GetWindowState(form) == FormWindowState.Minimized && m.WParam.ToInt32() == SC_RESTORE)
                            {
                                bool wasRestoring = restoringFromMinimizedState;
                                try
                                {
                                    restoringFromMinimizedState = true;
                                    base.WndProc(ref m);
                                }
                                finally
                                {
                                    restoringFromMinimizedState = wasRestoring;
                                }
                                return;
                            }

                            int command = m.WParam.ToInt32() & 0xFFF0;
                            // A keyboard or mouse system-menu request on a minimized form opens
                            // the manager's system menu at the form's screen bounds instead of the
                            // system one.
                            if ((command == SC_KEYMENU || command == SC_MOUSEMENU)
                                && form != null
                                && form.WindowState == FormWindowState.Minimized)
                            {
                                Rectangle bounds = form.RectangleToScreen(new Rectangle(Point.Empty, form.Size));
                                formManager.ShowSystemMenu(bounds.Location, false, form, bounds, true);
                                m.Result = IntPtr.Zero;
                                return;
                            }
                            break;
                        }

                    case WM_STYLECHANGED:
                        {
                            // Style changes caused by CallWndProcBaseWithoutBits, which removes a
                            // bit and then adds it back, are ignored. Without this check, every
                            // caption removal would dirty the caption.
                            if (areStyleBitsBeingReAdded || areStyleBitsBeingRemoved)
                                break;

                            NativeWindowMethods.STYLESTRUCT styles = (NativeWindowMethods.STYLESTRUCT)m.GetLParam(typeof(NativeWindowMethods.STYLESTRUCT));

                            // Processing continues only when AreBitsPresent finds the GWL_STYLE
                            // bits in wParam and the caption-button bits differ between the old
                            // and new style.
                            if (!NativeWindowMethods.AreBitsPresent(m.WParam, GWL_STYLE)
                                || (styles.styleOld & WS_CAPTIONBUTTONS) == (styles.styleNew & WS_CAPTIONBUTTONS))
                                break;

                            formManager.FormStyleSettings.DirtyCaptionArea();
                            formManager.FormStyleSettings.DirtyUltraFormCaptionAreaElement();

                            // When both the old and the new style have caption buttons and a
                            // system menu, only the caption contents are marked dirty. The caption
                            // area height is recalculated only when the buttons or the system menu
                            // appear or disappear.
                            if ((styles.styleOld & WS_CAPTIONBUTTONS) != 0
                                && (styles.styleNew & WS_CAPTIONBUTTONS) != 0
                                && (styles.styleOld & WS_SYSMENU) != 0
                                && (styles.styleNew & WS_SYSMENU) != 0)
                                break;

                            formManager.FormStyleSettings.Metrics.Dirty(Infragistics.Win.UltraWinForm.FormStyleSettings.UltraFormMetricsFlags.CaptionAreaHeight);

                            UltraFormDockArea captionContainer = formManager.FormStyleSettings.CaptionContainer;
                            // The caption container's child elements are left alone while the
                            // manager is in an update.
                            if (captionContainer != null && !formManager.IsUpdating)
                                captionContainer.DirtyChildElements();
                            break;
                        }

                    case WM_SETICON:
                        // The icon is always set with the caption bit removed. For rounded forms
                        // the system menu and the caption area are also marked dirty, because they
                        // show the icon.
                        if (formManager.IsFormRounded)
                        {
                            CallWndProcBaseWithoutCaption(ref m);
                            formManager.isSystemMenuDirty = true;
                            formManager.FormStyleSettings.DirtyCaptionArea();
                            formManager.FormStyleSettings.DirtyUltraFormCaptionAreaElement();
                            return;
                        }
                        CallWndProcBaseWithoutCaption(ref m);
                        return;

                    case WM_SETCURSOR:
                        {
                            // The low word of lParam holds the hit-test code. The cast to short
                            // keeps negative codes negative.
                            int hitTest = (short)(m.LParam.ToInt32() & 0xFFFF);

                            // When the cursor is over a non-client part of this window itself
                            // (wParam is this handle), the form is normal, and no themed
                            // non-client drawing is active, the default cursor logic runs without
                            // the caption bit.
                            if (m.WParam == m.HWnd
                                && hitTest != HTCLIENT
                                && form.WindowState == FormWindowState.Normal
                                && !(XPThemes.IsThemeActive && XPThemes.NonClientAreaThemed))
                            {
                                CallWndProcBaseWithoutCaption(ref m);
                                return;
                            }
                            break;
                        }

                    case WM_NCLBUTTONDOWN:
                    case WM_POPUPSYSTEMMENU:
                        // Caption clicks and system-menu popups are processed without the caption
                        // bit only for top-level windows before Windows 7 that are not minimized.
                        if (!form.IsMdiChild
                            && !UltraFormUtilities.IsWindows7OrLater
                            && NativeWindowMethods.GetWindowState(form) != FormWindowState.Minimized)
                        {
                            CallWndProcBaseWithoutCaption(ref m);
                            return;
                        }
                        break;

                    case WM_INITMENUPOPUP:
                    case WM_UNINITMENUPOPUP:
                        {
                            // Menu popup initialization and cleanup run without the caption bit
                            // when the high word of lParam equals either of these two values.
                            int highWord = m.LParam.ToInt32() >> 16 & 0xFFFF;
                            if (highWord == 0x2000 || highWord == 0x1000)
                            {
                                CallWndProcBaseWithoutCaption(ref m);
                                return;
                            }
                            break;
                        }

                    case WM_WINDOWPOSCHANGED:
                        {
                            // The flag stays set while the default procedure runs, so any
                            // WM_WINDOWPOSCHANGING sent during it can detect that case. The
                            // previous value comes back in finally.
                            bool wasProcessing = processingWM_WINDOWPOSCHANGED;
                            try
                            {
                                processingWM_WINDOWPOSCHANGED = true;
                                base.WndProc(ref m);
                            }
                            finally
                            {
                                processingWM_WINDOWPOSCHANGED = wasProcessing;
                            }

                            // In design mode the form region is rebuilt after every position
                            // change that includes a size change, meaning the flags do not contain
                            // SWP_NOSIZE.
                            if (formManager.IsDesignMode)
                            {
                                NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
                                if ((windowPos.flags & SWP_NOSIZE) == 0u)
                                    formManager.UpdateFormRegion();
                            }

                            // A layout that was postponed while the form was minimized runs once,
                            // at the first position change that finds the form no longer
                            // minimized.
                            if (needsLayoutWhenRestored && form.WindowState != FormWindowState.Minimized)
                            {
                                needsLayoutWhenRestored = false;
                                form.PerformLayout();
                            }
                            return;
                        }

                    case WM_NCRBUTTONUP:
                        base.WndProc(ref m);
                        // A right-button release on the caption of a rounded form opens the
                        // manager's system menu at the point carried in lParam.
                        if (m.WParam.ToInt32() == HTCAPTION && formManager.IsFormRounded)
                        {
                            Point menuLocation = FormManagerUtilities.PointFromLParam(m.LParam);
                            formManager.ShowSystemMenu(menuLocation, false, formManager.Form);
                        }
                        return;

                    case WM_WINDOWPOSCHANGING:
                        {
                            // Each size correction here clears the flag and sets it again
                            // according to ShouldFixSizeOnNextWindowPosChanging. A correction also
                            // never runs while the form region is being updated.
                            if (correctFormSizeInWindowPosChanging
                                && !formManager.updatingFormRegion
                                && formManager.FormStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.Standard)
                            {
                                correctFormSizeInWindowPosChanging = ShouldFixSizeOnNextWindowPosChanging;
                                NativeWindowMethods.WINDOWPOS windowPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
                                // The size is reduced only when this change actually carries a
                                // size, meaning SWP_NOSIZE is not set.
                                if ((windowPos.flags & SWP_NOSIZE) == 0u)
                                {
                                    Size nonClientSize = GetNonClientSize(new Size(windowPos.cx, windowPos.cy));
                                    windowPos.cx -= nonClientSize.Width;
                                    windowPos.cy -= nonClientSize.Height;
                                    Marshal.StructureToPtr(windowPos, m.LParam, false);
                                }
                            }

                            FormWindowState windowState = NativeWindowMethods.GetWindowState(form);

                            if (formManager.FormStyleSettings.HasGlassArea)
                            {
                                NativeWindowMethods.WINDOWPOS glassPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
                                // With glass, the first change with a non-zero height after a move
                                // into the normal state is treated as the restore. It loses the
                                // height stored by WM_NCCALCSIZE. For example, a correction of 30
                                // turns a height of 600 into 570, but only when the height is
                                // larger than the correction.
                                if (glassPos.cy > 0 && nextSizeChangeIndicatesFormRestoringWindowBounds)
                                {
                                    nextSizeChangeIndicatesFormRestoringWindowBounds = false;
                                    if (windowHeightCorrectionAfterRestore > 0 && glassPos.cy > windowHeightCorrectionAfterRestore)
                                    {
                                        glassPos.cy -= windowHeightCorrectionAfterRestore;
                                        Marshal.StructureToPtr(glassPos, m.LParam, false);
                                    }
                                }
                                else if (windowState == FormWindowState.Normal && lastWindowStateInWM_WINDOWPOSCHANGING != FormWindowState.Normal)
                                {
                                    nextSizeChangeIndicatesFormRestoringWindowBounds = true;
                                }
                            }

                            // While the manager updates the form region, SWP_NOSIZE is forced on,
                            // so that the update cannot resize the window.
                            if (formManager.updatingFormRegion)
                            {
                                NativeWindowMethods.WINDOWPOS regionPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
                                if ((regionPos.flags & SWP_NOSIZE) == 0u)
                                {
                                    regionPos.flags |= SWP_NOSIZE;
                                    Marshal.StructureToPtr(regionPos, m.LParam, false);
                                }
                            }

                            // During a restore from minimized, a position change sent while
                            // WM_WINDOWPOSCHANGED is being processed also has the non-client size
                            // removed. Glass forms are the exception.
                            if (restoringFromMinimizedState && processingWM_WINDOWPOSCHANGED && !formManager.FormStyleSettings.HasGlassArea)
                            {
                                NativeWindowMethods.WINDOWPOS restorePos = (NativeWindowMethods.WINDOWPOS)m.GetLParam(typeof(NativeWindowMethods.WINDOWPOS));
                                Size nonClientSize = GetNonClientSize(new Size(restorePos.cx, restorePos.cy));
                                restorePos.cx -= nonClientSize.Width;
                                restorePos.cy -= nonClientSize.Height;
                                Marshal.StructureToPtr(restorePos, m.LParam, false);
                            }

                            base.WndProc(ref m);
                            // The state is recorded after default processing, so the next call can
                            // detect a move into the normal state.
                            lastWindowStateInWM_WINDOWPOSCHANGING = windowState;
                            return;
                        }

                    case WM_ENTERSIZEMOVE:
                        // The resize flag lasts from the start to the end of a modal move or size
                        // loop. At both ends the dock areas refresh their entered elements.
                        formManager.isInResize = true;
                        formManager.RefreshEnteredElementsOnDockAreas();
                        break;

                    case WM_EXITSIZEMOVE:
                        formManager.isInResize = false;
                        formManager.RefreshEnteredElementsOnDockAreas();
                        break;

                    case WM_CREATE:
                        {
                            // WM_NCCALCSIZE size correction is turned on from window creation.
                            // inWMCreate is set only while the default WM_CREATE processing runs.
                            correctFormSizeInNCCalcSize = true;
                            bool wasInWMCreate = inWMCreate;
                            try
                            {
                                inWMCreate = true;
                                base.WndProc(ref m);
                            }
                            finally
                            {
                                inWMCreate = wasInWMCreate;
                            }
                            return;
                        }

                    case WM_DESTROY:
                        correctFormSizeInNCCalcSize = false;
                        correctFormSizeInWindowPosChanging = false;
                        // When deactivation was postponed, the default destroy processing runs
                        // first and the subclasser is deactivated afterwards.
                        if (delayDeactiveUntilDestroyed)
                        {
                            base.WndProc(ref m);
                            Deactivate(false);
                            return;
                        }
                        break;

                    case WM_QUERYUISTATE:
                        // In the designer, while a form whose base form defines the manager is
                        // loading, the next WM_WINDOWPOSCHANGING corrects the size.
                        if (DesignMode && IsDesignerLoading && IsManagerDefinedOnBaseForm)
                            correctFormSizeInWindowPosChanging = true;
                        break;

                    case WM_SHOWWINDOW:
                        // When that kind of form is shown in the designer, the size correction is
                        // armed. During designer loading both counters are also set to 1.
                        if (m.WParam != IntPtr.Zero && DesignMode && IsManagerDefinedOnBaseForm)
                        {
                            correctFormSizeInWindowPosChanging = true;
                            if (IsDesignerLoading)
                            {
                                correctFormSizeInWindowPosChangingCount = 1;
                                performAutoScaleBaseSizeCheckCount = 1;
                            }
                        }
                        break;

                    case WM_SETTEXT:
                        // For a maximized MDI child whose MDI parent has a rounded manager, the
                        // caption bit is removed from the parent's window rather than the child's
                        // while the text is set.
                        if (form.IsMdiChild && NativeWindowMethods.GetWindowState(form) == FormWindowState.Maximized)
                        {
                            Form mdiParent = FormManagerUtilities.GetMdiParent(form);
                            UltraFormManager parentManager = UltraFormManager.FromForm(mdiParent);
                            if (parentManager != null && parentManager.IsFormRounded)
                            {
                                CallWndProcBaseWithoutBits(ref m, mdiParent.Handle, WS_CAPTION);
                                return;
                            }
                            base.WndProc(ref m);
                            return;
                        }
                        // Text set on any other window runs with its own caption bit removed.
                        CallWndProcBaseWithoutCaption(ref m);
                        return;

                    case WM_PRINT:
                        // Unless the window is minimized, PRF_NONCLIENT is removed from the print
                        // flags, so the system does not render its own non-client area into the
                        // printed image.
                        if (NativeWindowMethods.AreBitsPresent(m.LParam, PRF_NONCLIENT) && form.WindowState != FormWindowState.Minimized)
                            m.LParam = NativeWindowMethods.RemoveBits(m.LParam, PRF_NONCLIENT);
                        break;

                    case WM_DWMCOMPOSITIONCHANGED:
                        // When composition changes and the manager draws a custom glass area, the
                        // handle is recreated so the frame is rebuilt. Otherwise only the window
                        // frame is updated. The glass is refreshed in both cases.
                        if (!formManager.DesignMode
                            && formManager.FormStyleSettings.IsGlassSupportedResolved
                            && FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(formManager.CurrentFormDisplayStyle))
                            UltraFormManager.ForceRecreateHandle(form);
                        else
                            UpdateWindowFrame();
                        formManager.RefreshGlass();
                        break;
                }

                base.WndProc(ref m);
            }

            /// <summary>
            /// Overload that removes the bits from the message's own window.
            /// </summary>
            private void CallWndProcBaseWithoutBits(ref Message m, int excludedBits)
            {
                CallWndProcBaseWithoutBits(ref m, m.HWnd, excludedBits);
            }

            /// <summary>
            /// Runs default processing on m while excludedBits are removed from the style of hwnd,
            /// which may be a different window such as an MDI parent. With a glass area, no bits
            /// are removed and the message goes straight to the default procedure.
            /// </summary>
            private void CallWndProcBaseWithoutBits(ref Message m, IntPtr hwnd, int excludedBits)
            {
                const int GWL_STYLE = -16;

                if (formManager.FormStyleSettings.HasGlassArea)
                {
                    base.WndProc(ref m);
                    return;
                }

                // removedBits keeps only the bits that were actually set. Bits that were already
                // clear are then never added back.
                IntPtr originalStyle = NativeWindowMethods.GetWindowLong(hwnd, GWL_STYLE);
                int removedBits = Convert.ToInt32(NativeWindowMethods.FindBitsInType(originalStyle, excludedBits));
                IntPtr strippedStyle = NativeWindowMethods.RemoveBits(originalStyle, excludedBits);

                // The style is changed only if removing the bits made a difference. The write
                // happens under areStyleBitsBeingRemoved, so the WM_STYLECHANGED it causes is
                // ignored.
                if (strippedStyle != originalStyle)
                {
                    bool wasRemoving = areStyleBitsBeingRemoved;
                    try
                    {
                        areStyleBitsBeingRemoved = true;
                        NativeWindowMethods.SetWindowLong(hwnd, GWL_STYLE, strippedStyle);
                    }
                    finally
                    {
                        areStyleBitsBeingRemoved = wasRemoving;
                    }
                }

                base.WndProc(ref m);

                if (strippedStyle != originalStyle)
                {
                    IntPtr restoredStyle = originalStyle;
                    Version osVersion = System.Environment.OSVersion.Version;

                    // On Windows 7 (6.1) or later, the current style is read again and only the
                    // removed bits are added back, which keeps any other style changes made during
                    // default processing. If those bits are already present, nothing is written.
                    // On earlier versions the original style is restored as a whole.
                    if (osVersion.Major > 6 || osVersion.Major == 6 && osVersion.Minor >= 1)
                    {
                        IntPtr currentStyle = NativeWindowMethods.GetWindowLong(hwnd, GWL_STYLE);
                        restoredStyle = NativeWindowMethods.AddBits(currentStyle, removedBits);
                        if (currentStyle == restoredStyle)
                            return;
                    }

                    // The restoring write happens under areStyleBitsBeingReAdded, so the resulting
                    // WM_STYLECHANGED is ignored as well.
                    bool wasReAdding = areStyleBitsBeingReAdded;
                    try
                    {
                        areStyleBitsBeingReAdded = true;
                        NativeWindowMethods.SetWindowLong(hwnd, GWL_STYLE, restoredStyle);
                    }
                    finally
                    {
                        areStyleBitsBeingReAdded = wasReAdding;
                    }
                }
            }

            private void CallWndProcBaseWithoutCaption(ref Message m)
            {
                const int WS_CAPTION = 0x00C00000;

                // isCaptionBitStrippedFromStyle tells the nested WM_NCCALCSIZE for a maximized MDI
                // child that the caption was removed. The previous value is put back in finally,
                // so nested calls stay consistent.
                bool wasStripped = isCaptionBitStrippedFromStyle;
                try
                {
                    isCaptionBitStrippedFromStyle = true;
                    CallWndProcBaseWithoutBits(ref m, WS_CAPTION);
                }
                finally
                {
                    isCaptionBitStrippedFromStyle = wasStripped;
                }
            }

            /// <summary>
            /// Computes the smallest normal-state size that still leaves room for the visible
            /// docked controls. Controls with Fill or None docking are not counted.
            /// </summary>
            private Size CalculateMinSize()
            {
                Size topLeftSize = default(Size);
                Size bottomRightSize = default(Size);

                Control.ControlCollection controls = form.Controls;
                int count = controls.Count;

                // Heights of top-docked controls and widths of left-docked controls add up in
                // topLeftSize. Bottom and right docks add up in bottomRightSize.
                for (int i = 0; i < count; i++)
                {
                    Control control = controls[i];
                    if (!control.Visible)
                        continue;

                    switch (control.Dock)
                    {
                        case DockStyle.Top:
                            topLeftSize.Height += control.Size.Height;
                            break;
                        case DockStyle.Bottom:
                            bottomRightSize.Height += control.Size.Height;
                            break;
                        case DockStyle.Left:
                            topLeftSize.Width += control.Size.Width;
                            break;
                        case DockStyle.Right:
                            bottomRightSize.Width += control.Size.Width;
                            break;
                    }
                }

                // The larger total of each pair is used, and the rounded border width is added
                // once. For example, top 30, bottom 20, left 100, right 50 and border 4 give
                // 104x34. A minimum caption width of 150 would raise the width to 150.
                int borderWidth = formManager.RoundedFormBorderWidth;
                Size minSize = default(Size);
                minSize.Width = Math.Max(topLeftSize.Width, bottomRightSize.Width) + borderWidth;
                minSize.Height = Math.Max(topLeftSize.Height, bottomRightSize.Height) + borderWidth;

                int minimumCaptionAreaWidth = formManager.FormStyleSettings.Metrics.MinimumCaptionAreaWidth;
                minSize.Width = Math.Max(minSize.Width, minimumCaptionAreaWidth);
                return minSize;
            }

            /// <summary>
            /// Arms the size correction for the next WM_WINDOWPOSCHANGING. If it is already armed,
            /// correctFormSizeInWindowPosChangingCount is increased instead.
            /// </summary>
            private void FixSizeOnNextWindowPosChanging()
            {
                if (correctFormSizeInWindowPosChanging)
                {
                    correctFormSizeInWindowPosChangingCount++;
                    return;
                }

                correctFormSizeInWindowPosChanging = true;
            }
        }
    }
}
