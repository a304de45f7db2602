/*
 * Helpers for the toolbars manager that tear down floating toolbar windows and pager controls,
 * undo an MDI merge, find the dock area or resize edge under a point, enter hotkey mode, apply the
 * resolved hide-toolbars setting, extend DWM glass into the form, and pick cached arrow bitmaps.
 * Floating windows are kept in floatingWindows and pager controls in toolbarPagerControlsList,
 * keyed by toolbar. Each teardown unhooks the manager's Closed and Disposed handlers before
 * closing, so those handlers do not run for windows the manager is removing itself. The glass
 * methods share haveExtendedGlass, isInitialGlassExtension and lastGlassExtensionHeight:
 * ExtendGlass writes them, and ExtendGlassIntoRibbon reads them to skip requests that are no
 * taller than the last one.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager
    {
        /// <summary>
        /// Does nothing when the toolbar has no floating window.
        /// </summary>
        internal void DestroyFloatingWindowForToolbar(UltraToolbar toolbar)
        {
            FloatingToolbarWindowBase floatingWindow = GetFloatingWindow(toolbar);
            if (floatingWindow != null)
            {
                // Copies the window's current position onto the toolbar before the window is
                // destroyed, so the toolbar keeps the place the window was left at.
                toolbar.InternalSetFloatingLocation(floatingWindow.Location);
                // The handlers are removed before Close and Dispose, so OnFloatingWindowClosed and
                // OnFloatingWindowDisposed are not raised for this teardown.
                floatingWindow.Closed -= new EventHandler(OnFloatingWindowClosed);
                floatingWindow.Disposed -= new EventHandler(OnFloatingWindowDisposed);
                floatingWindow.Close();
                floatingWindow.Dispose();
                floatingWindows.Remove(floatingWindow);
            }
        }

        /// <summary>
        /// Closes and disposes every tracked floating window, using the same unhook-then-close
        /// order as the single-toolbar version.
        /// </summary>
        private void DestroyFloatingWindows()
        {
            if (floatingWindows != null && floatingWindows.Count > 0)
            {
                // The loop runs over an array copy, and the list is cleared before any window
                // closes, so the list is already empty while the windows shut down.
                FloatingToolbarWindowBase[] windows = floatingWindows.ToArray();
                floatingWindows.Clear();
                foreach (FloatingToolbarWindowBase window in windows)
                {
                    window.Closed -= new EventHandler(OnFloatingWindowClosed);
                    window.Disposed -= new EventHandler(OnFloatingWindowDisposed);
                    window.Close();
                    window.Dispose();
                }
            }
        }

        /// <summary>
        /// Looks up the toolbar's dock area with GetToolbarDockArea and passes it to the
        /// two-argument overload.
        /// </summary>
        internal void DestroyPagerControlForToolbar(UltraToolbar toolbar)
        {
            DestroyPagerControlForToolbar(toolbar, GetToolbarDockArea(toolbar));
        }

        /// <summary>
        /// Disposes the toolbar's pager control, if it has one, and drops the toolbar's entry from
        /// ToolbarPagerControlList.
        /// </summary>
        internal void DestroyPagerControlForToolbar(UltraToolbar toolbar, UltraToolbarsDockArea dockArea)
        {
            Infragistics.Win.Pager.UltraPagerContentControl pagerControl = GetToolbarPagerControl(toolbar);
            if (pagerControl != null)
            {
                pagerControl.Dispose();
                ToolbarPagerControlList.Remove(toolbar);
            }
        }

        /// <summary>
        /// Disposes all pager controls, using the same copy-then-clear pattern as
        /// DestroyFloatingWindows.
        /// </summary>
        private void DestroyToolbarPagerControls()
        {
            if (toolbarPagerControlsList != null && toolbarPagerControlsList.Count > 0)
            {
                // The array is sized to the current Count, so CopyTo fills it exactly with the
                // dictionary's values.
                Infragistics.Win.Pager.UltraPagerContentControl[] pagerControls = new Infragistics.Win.Pager.UltraPagerContentControl[toolbarPagerControlsList.Count];
                toolbarPagerControlsList.Values.CopyTo(pagerControls, 0);
                toolbarPagerControlsList.Clear();
                foreach (Infragistics.Win.Pager.UltraPagerContentControl pagerControl in pagerControls)
                {
                    pagerControl.Dispose();
                }
            }
        }

        /// <summary>
        /// Undoes an MDI merge. The tools collection disconnects first. Then each merged tool is
        /// reset, the toolbars are disconnected, any floating windows whose toolbars are no longer
        /// visible are destroyed, and the ribbon, mini toolbar and navigation toolbar disconnect
        /// their merged items.
        /// </summary>
        private void DisconnectMergedTools()
        {
            Tools.DisconnectMergedTools();

            foreach (ToolBase mergedTool in MergedTools)
            {
                foreach (ToolBase instance in mergedTool.SharedProps.ToolInstances)
                {
                    instance.CacheMdiMergeToolPositionInOwner();
                    PopupControlContainerToolBase containerTool = instance.UnderlyingTool as PopupControlContainerToolBase;
                    if (containerTool != null)
                    {
                        containerTool.CleanupForMerge();
                    }
                }

                PopupToolBase popupTool = mergedTool as PopupToolBase;
                if (popupTool != null)
                {
                    popupTool.RemoveMenuAgent();
                }
                // With the underlying tool cleared and the hidden flag reset, the merged tool
                // stands on its own again.
                mergedTool.InternalSetUnderlyingTool(null);
                mergedTool.IsHiddenByMdiMerge = false;
            }

            // Three separate loops mean every toolbar gets OnBeforeMdiMergeDisconnect before any
            // toolbar loses its underlying toolbar, and OnAfterMdiMergeDisconnect is raised only
            // once all of them are disconnected.
            foreach (UltraToolbar toolbar in Toolbars)
            {
                toolbar.OnBeforeMdiMergeDisconnect();
            }

            foreach (UltraToolbar toolbar in Toolbars)
            {
                toolbar.InternalSetUnderlyingToolbar(null);
                toolbar.IsHiddenByMdiMerge = false;
                toolbar.DisconnectMergedItems();
            }

            foreach (UltraToolbar toolbar in Toolbars)
            {
                toolbar.OnAfterMdiMergeDisconnect();
            }

            // Destroys floating windows whose toolbar is not visible after the unmerge. When a
            // destroyed window drops out of this list, the next window moves into slot i, and i--
            // makes the loop test that slot again. For example, with [A, B] and A destroyed at i =
            // 0, B is checked at index 0 next.
            for (int i = 0; i < FloatingWindows.Count; i++)
            {
                FloatingToolbarWindowBase floatingWindow = FloatingWindows[i];
                if (floatingWindow != null && !floatingWindow.Toolbar.VisibleResolved)
                {
                    DestroyFloatingWindowForToolbar(floatingWindow.Toolbar);
                    i--;
                }
            }

            if (HasRibbon)
            {
                this.Ribbon.DisconnectMergedItems();
            }
            if (HasMiniToolbar)
            {
                this.MiniToolbar.DisconnectMergedItems();
            }
            if (HasNavigationToolbar)
            {
                this.NavigationToolbar.DisconnectMergedItems();
            }
            // Bumps the layout version once, after every tool and toolbar change above.
            BumpToolLayoutVersion();
        }

        /// <summary>
        /// Disposes the user-preference tracker at most once; setting it to null makes later calls
        /// do nothing.
        /// </summary>
        private void DisposeUserPrefChanged()
        {
            if (userPreferenceChangedTracker != null)
            {
                userPreferenceChangedTracker.Dispose();
                userPreferenceChangedTracker = null;
            }
        }

        /// <summary>
        /// Returns null while LockToolbars is set, so a dragged toolbar has no dock target.
        /// Otherwise the four dock areas are checked in array order and the first one that reports
        /// the point for toolbarBeingDragged wins.
        /// </summary>
        private UltraToolbarsDockArea DockAreaFromDragPoint(System.Drawing.Point point)
        {
            if (LockToolbars)
            {
                return null;
            }
            for (int i = 0; i < 4; i++)
            {
                UltraToolbarsDockArea dockArea = dockAreas[i];
                if (dockArea != null && dockArea.IsDragOverPoint(point, toolbarBeingDragged))
                {
                    return dockArea;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns Undefined for elements that do not implement IProvideToolElementResizeInfo.
        /// Edges are tested in the order left, right, top, bottom, so at a corner where both the
        /// left and top areas contain the point, Left is returned. Width edges count only when
        /// CanResizeWidth is set, and height edges only when CanResizeHeight is set.
        /// </summary>
        internal static ToolResizeEdges ElementEdgeContainingPoint(UIElement element, System.Drawing.Point point)
        {
            IProvideToolElementResizeInfo resizeInfo = element as IProvideToolElementResizeInfo;
            if (resizeInfo == null)
            {
                return ToolResizeEdges.Undefined;
            }
            if (resizeInfo.CanResizeWidth && PointInToolResizeArea(ToolResizeEdges.Left, element.Rect, point))
            {
                return ToolResizeEdges.Left;
            }
            if (resizeInfo.CanResizeWidth && PointInToolResizeArea(ToolResizeEdges.Right, element.Rect, point))
            {
                return ToolResizeEdges.Right;
            }
            if (resizeInfo.CanResizeHeight && PointInToolResizeArea(ToolResizeEdges.Top, element.Rect, point))
            {
                return ToolResizeEdges.Top;
            }
            if (resizeInfo.CanResizeHeight && PointInToolResizeArea(ToolResizeEdges.Bottom, element.Rect, point))
            {
                return ToolResizeEdges.Bottom;
            }
            return ToolResizeEdges.Undefined;
        }

        /// <summary>
        /// Returns true at once if hotkey mode is already on. If a tool is being edited and
        /// ExitEditMode fails, hotkey mode stays off and false is returned. Otherwise the mode is
        /// set and every element is dirtied so it repaints.
        /// </summary>
        internal bool EnterHotkeyMode()
        {
            if (isInHotkeyMode)
            {
                return true;
            }
            if (toolBeingEdited != null && !ExitEditMode())
            {
                return false;
            }
            isInHotkeyMode = true;
            DirtyAllElements();
            return true;
        }

        /// <summary>
        /// Works only after initialization, and only when the resolved hide setting differs from
        /// the last one applied, so repeated calls with no change do nothing.
        /// </summary>
        private void EvaluateToolbarVisibility()
        {
            bool hideToolbars = HideToolbarsResolved;
            if (Initialized && hideToolbars != lastHideToolbarsSetting)
            {
                if (hideToolbars)
                {
                    // Before the toolbars are hidden, editing is force-ended and open popups are
                    // closed, so no editor or popup is left attached to a hidden toolbar.
                    ForceExitEditMode();
                    if (popupManager != null)
                    {
                        popupManager.CloseAllPopups();
                    }
                    ShowFloatingWindows(false);
                }
                else
                {
                    ShowFloatingWindows(true);
                }
                // Each of the four dock areas recomputes its size for the new visibility.
                for (int i = 0; i < 4; i++)
                {
                    UltraToolbarsDockArea dockArea = dockAreas[i];
                    if (dockArea != null)
                    {
                        dockArea.RefreshDockAreaSize();
                    }
                }
                lastHideToolbarsSetting = hideToolbars;
            }
        }

        /// <summary>
        /// Skipped at design time or when there is no handle. The height is passed to MARGINS and
        /// read back as margins.Top.
        /// </summary>
        private void ExtendGlass(IntPtr handle, int height)
        {
            if (handle == IntPtr.Zero || IsDesignMode)
            {
                return;
            }
            NativeWindowMethods.MARGINS margins = new NativeWindowMethods.MARGINS(0, 0, height, 0);
            int result = NativeWindowMethods.DwmExtendFrameIntoClientAreaApi(handle, ref margins);
            // The HRESULT is 0 on success, so haveExtendedGlass is true only when the DWM call
            // succeeded.
            haveExtendedGlass = result == 0;
            // The initial-extension flag is cleared after the first attempt, whether or not it
            // succeeded.
            isInitialGlassExtension = false;
            // Records the height just applied; ExtendGlassIntoRibbon compares new requests against
            // it.
            lastGlassExtensionHeight = margins.Top;
        }

        /// <summary>
        /// Extends glass by the ribbon's caption-area height, but only at run time, with a handle,
        /// and when the resolved form display style calls for a custom glass area.
        /// </summary>
        private void ExtendGlassIntoCaption(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }
            if (IsDesignMode)
            {
                return;
            }
            if (!ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(FormDisplayStyleResolved))
            {
                return;
            }
            ExtendGlass(handle, this.Ribbon.Metrics.CaptionAreaHeight);
        }

        /// <summary>
        /// When the navigation toolbar sits on glass, the glass height is its height plus the
        /// ribbon caption height, or 0 without a ribbon. For example, a 30-pixel toolbar under a
        /// 26-pixel caption gives 56.
        /// </summary>
        private void ExtendGlassIntoNavigationToolbar(IntPtr handle)
        {
            if (handle == IntPtr.Zero || IsDesignMode || !HasNavigationToolbar)
            {
                return;
            }
            if (this.NavigationToolbar.IsOnGlassArea)
            {
                int captionHeight = HasRibbon ? this.Ribbon.Metrics.CaptionAreaHeight : 0;
                int height = this.NavigationToolbar.Height + captionHeight;
                ExtendGlass(handle, height);
            }
        }

        /// <summary>
        /// Extends glass to cover the ribbon's glass rectangle, but returns early unless that
        /// rectangle is taller than the last extension, so this path only ever grows the glass.
        /// </summary>
        private void ExtendGlassIntoRibbon(IntPtr handle)
        {
            if (handle == IntPtr.Zero || IsDesignMode || !HasRibbon)
            {
                return;
            }
            System.Drawing.Rectangle glassRect = this.Ribbon.RibbonContainer.CalculateGlassRect();
            int glassHeight = glassRect.Height;
            if (glassHeight <= lastGlassExtensionHeight)
            {
                return;
            }
            if (this.Ribbon.IsOnGlassArea)
            {
                // The applied height is normally glassHeight - 1. On the first extension, when the
                // initial display style is Standard or StandardWithRibbon, it is glassHeight + 1
                // instead. For example, a height of 120 gives 119, or 121 on that first pass.
                int offset = -1;
                if (isInitialGlassExtension)
                {
                    FormDisplayStyle style = initialFormDisplayStyle;
                    if (style == Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard || style == Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon)
                    {
                        offset = 1;
                    }
                }
                ExtendGlass(handle, offset + glassHeight);
            }
        }

        /// <summary>
        /// Invokes the form's non-public RecreateHandle through reflection and returns true when
        /// that works. If reflection is denied or the method is missing, it falls back and returns
        /// false. Any other exception propagates.
        /// </summary>
        private static bool ForceRecreateHandle(System.Windows.Forms.Form control)
        {
            try
            {
                System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod;
                control.GetType().InvokeMember("RecreateHandle", flags, null, control, null);
                return true;
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (MissingMethodException)
            {
            }
            // Toggling ShowInTaskbar twice leaves the value unchanged, but a WinForms Form
            // recreates its handle when this property changes, which gives the same effect as the
            // reflected call.
            control.ShowInTaskbar = !control.ShowInTaskbar;
            control.ShowInTaskbar = !control.ShowInTaskbar;
            return false;
        }

        /// <summary>
        /// Ignores null, disposed or disposing windows.
        /// </summary>
        internal static void ForwardMouseHookMessageToFloatingWindow(UltraToolbarsManager.MouseHookEventArgs e, FloatingToolbarWindowBase floatingWindow)
        {
            if (floatingWindow == null || floatingWindow.IsDisposed || floatingWindow.Disposing)
            {
                return;
            }
            // The hook's point is converted into the window's client coordinates. The event args
            // carry a click count of 1 and a wheel delta of 0.
            System.Drawing.Point clientPoint = floatingWindow.PointToClient(e.Point);
            System.Windows.Forms.MouseEventArgs mouseArgs = new System.Windows.Forms.MouseEventArgs(GetMouseButtonFromMouseMessage(e.MessageId), 1, clientPoint.X, clientPoint.Y, 0);
            // Only down, up and move actions are forwarded; any other action is dropped.
            switch (GetMouseActionFromMouseMessage(e))
            {
                case UltraToolbarsManager.MouseAction.MouseDown:
                    floatingWindow.ForwardMouseDownMessage(mouseArgs);
                    break;
                case UltraToolbarsManager.MouseAction.MouseUp:
                    floatingWindow.ForwardMouseUpMessage(mouseArgs);
                    break;
                case UltraToolbarsManager.MouseAction.MouseMove:
                    floatingWindow.ForwardMouseMoveMessage(mouseArgs);
                    break;
            }
        }

        /// <summary>
        /// Design-time helper that lists candidate DockWithinContainer targets. With no designer
        /// host it returns an empty array. It gathers container controls, skipping docking areas,
        /// along with the other toolbars managers on the design surface. It then removes each
        /// container that another manager already docks within and returns the rest in component
        /// order. For example, with [Form, Panel] and another manager docked in Panel, the result
        /// is [Form].
        /// </summary>
        internal System.Windows.Forms.Control[] GetAvailableContainers()
        {
            System.ComponentModel.Design.IDesignerHost host = DesignerHost;
            if (host == null)
            {
                return new System.Windows.Forms.Control[0];
            }
            int componentCount = host.Container.Components.Count;
            int containerCount = 0;
            int managerCount = 0;
            // Both arrays are sized to the component count as an upper bound; containerCount and
            // managerCount track how much of each is filled.
            System.Windows.Forms.Control[] containers = new System.Windows.Forms.Control[componentCount];
            UltraToolbarsManager[] managers = new UltraToolbarsManager[componentCount];

            for (int i = 0; i < componentCount; i++)
            {
                System.Windows.Forms.Control control = host.Container.Components[i] as System.Windows.Forms.Control;
                if (control == null)
                {
                    UltraToolbarsManager manager = host.Container.Components[i] as UltraToolbarsManager;
                    if (manager != null && manager != this)
                    {
                        managers[managerCount] = manager;
                        managerCount++;
                    }
                }
                else if (!(control is Infragistics.Win.UltraWinDock.IDockingArea))
                {
                    if (control is System.Windows.Forms.IContainerControl || control is System.Windows.Forms.ContainerControl)
                    {
                        containers[containerCount] = control;
                        containerCount++;
                    }
                }
            }

            int usedCount = 0;
            for (int i = 0; i < managerCount; i++)
            {
                for (int j = 0; j < containerCount; j++)
                {
                    // The null check means a container shared by two managers is counted only
                    // once, so usedCount never exceeds containerCount and the result length stays
                    // non-negative.
                    if (containers[j] != null && managers[i].DockWithinContainer == containers[j])
                    {
                        containers[j] = null;
                        usedCount++;
                    }
                }
            }

            int resultIndex = 0;
            int availableCount = containerCount - usedCount;
            System.Windows.Forms.Control[] result = new System.Windows.Forms.Control[availableCount];
            if (availableCount > 0)
            {
                for (int i = 0; i < containerCount; i++)
                {
                    if (containers[i] != null)
                    {
                        result[resultIndex] = containers[i];
                        resultIndex++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a size and orientation pair to a cached bitmap index. Any orientation other than
        /// Down, Up or Left maps to Right, and any size other than Medium, ExtraLarge or Large maps
        /// to Small.
        /// </summary>
        internal System.Drawing.Image GetArrowBitmap(ArrowUIElement.ArrowOrientation orientation, ArrowUIElement.ArrowSize size)
        {
            UltraToolbarsManager.CachedBitmapIndex index;
            switch (size)
            {
                case ArrowUIElement.ArrowSize.Medium:
                    switch (orientation)
                    {
                        case ArrowUIElement.ArrowOrientation.Down:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowDownMedium;
                            break;
                        case ArrowUIElement.ArrowOrientation.Up:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowUpMedium;
                            break;
                        case ArrowUIElement.ArrowOrientation.Left:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowLeftMedium;
                            break;
                        default:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowRightMedium;
                            break;
                    }
                    break;
                case ArrowUIElement.ArrowSize.ExtraLarge:
                    switch (orientation)
                    {
                        case ArrowUIElement.ArrowOrientation.Down:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowDownExtraLarge;
                            break;
                        case ArrowUIElement.ArrowOrientation.Up:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowUpExtraLarge;
                            break;
                        case ArrowUIElement.ArrowOrientation.Left:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowLeftExtraLarge;
                            break;
                        default:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowRightExtraLarge;
                            break;
                    }
                    break;
                case ArrowUIElement.ArrowSize.Large:
                    switch (orientation)
                    {
                        case ArrowUIElement.ArrowOrientation.Down:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowDownLarge;
                            break;
                        case ArrowUIElement.ArrowOrientation.Up:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowUpLarge;
                            break;
                        case ArrowUIElement.ArrowOrientation.Left:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowLeftLarge;
                            break;
                        default:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowRightLarge;
                            break;
                    }
                    break;
                default:
                    switch (orientation)
                    {
                        case ArrowUIElement.ArrowOrientation.Down:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowDownSmall;
                            break;
                        case ArrowUIElement.ArrowOrientation.Up:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowUpSmall;
                            break;
                        case ArrowUIElement.ArrowOrientation.Left:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowLeftSmall;
                            break;
                        default:
                            index = UltraToolbarsManager.CachedBitmapIndex.ArrowRightSmall;
                            break;
                    }
                    break;
            }
            return GetCachedBitmap(index);
        }

        /// <summary>
        /// Two-way variant that picks the up or the down arrow bitmap from the same cache.
        /// </summary>
        internal System.Drawing.Image GetArrowBitmap(bool upArrow)
        {
            UltraToolbarsManager.CachedBitmapIndex index = upArrow
                ? UltraToolbarsManager.CachedBitmapIndex.ArrowUp
                : UltraToolbarsManager.CachedBitmapIndex.ArrowDown;
            return GetCachedBitmap(index);
        }
    }
}
