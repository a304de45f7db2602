/*
 * Works out where a tool being dragged during customization would land, and records that result in
 * ToolDragPointInfo so the insertion mark can be drawn. The point-based UpdateToolDragPointInfo
 * finds the window and UI element under a screen point, then the tool there, then the insertion
 * slot, then whether a drop is allowed. It passes all of that to the six-argument overload, which
 * stores it and invalidates only the parents whose mark changed. Both read the shared drag state:
 * toolBeingDragged, dockAreas, floatingWindows and PopupControls. The rest of the file covers
 * duplicate-manager checks, task pane and redraw upkeep, key tip hiding, and appearance resolution
 * that layers style roles, control settings and defaults.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Win.AppStyling;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class UltraToolbarsManager
    {
        /// <summary>
        /// Searches for a drop target in a fixed order: customize dialog, mini toolbar dock area,
        /// the four docked areas, floating windows, then open popups. The first container that
        /// claims the point supplies controlElement and clientPoint, which are in that container's
        /// client coordinates. Later stages run only while controlElement is still null. Every
        /// rejection calls the other overload with null tools and isOverNoDropZone true, which
        /// clears any insertion mark.
        /// </summary>
        private void UpdateToolDragPointInfo(Point point)
        {
            // The native handle tells apart windows that overlap on screen, such as a popup lying
            // over a dock area, which rectangle tests alone cannot do. On failure the helper
            // returns IntPtr.Zero, and that value equals none of the handles compared below.
            IntPtr hwndUnderPoint = WindowFromPoint(point);
            bool isOverNoDropZone = false;

            // The point counts as over the dialog only when it is both inside the customizer's
            // area and on the dialog's own window, so a window covering the dialog is not mistaken
            // for it. Over the dialog there is nothing to insert into, so no tool is reported.
            if (Customizing && customizeDialog != null && customizeDialog.IsPointOverCustomizer(point) && customizeDialog.IsCustomizeDialogHandle(hwndUnderPoint))
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            ControlUIElementBase controlElement = null;
            Point clientPoint = Point.Empty;

            // While a mini toolbar designer is active, only a mini toolbar dock area can be a
            // target. The control under the point must itself be a dock area, and walking up its
            // parents must reach a MiniToolbarWindow; otherwise the point is rejected.
            if (miniToolbarDesigner != null)
            {
                Control control = Control.FromHandle(hwndUnderPoint);
                UltraToolbarsDockArea miniDockArea = control as UltraToolbarsDockArea;
                MiniToolbarWindow miniToolbarWindow = null;
                if (control != null)
                {
                    miniToolbarWindow = control as MiniToolbarWindow;
                    while (miniToolbarWindow == null && control.Parent != null)
                    {
                        control = control.Parent;
                        miniToolbarWindow = control as MiniToolbarWindow;
                    }
                }

                if (miniToolbarWindow == null || miniDockArea == null)
                {
                    UpdateToolDragPointInfo(point, null, null, false, false, true);
                    return;
                }

                // The handle check alone is not enough, because the dock area's window could
                // extend past its client area, so the point must also lie inside the client
                // rectangle in screen coordinates.
                Rectangle miniDockAreaScreenRect = miniDockArea.RectangleToScreen(miniDockArea.ClientRectangle);
                if (!miniDockAreaScreenRect.Contains(point))
                {
                    UpdateToolDragPointInfo(point, null, null, false, false, true);
                    return;
                }

                controlElement = miniDockArea.ControlElement;
                clientPoint = miniDockArea.PointToClient(point);
                // In mini toolbar mode a drop is allowed only for a tool that may appear on
                // toolbars.
                isOverNoDropZone = !toolBeingDragged.IsVisibleOnToolbars;
            }

            if (controlElement == null)
            {
                // dockAreas holds four slots, some possibly null or without a created handle; such
                // an area cannot be under the point and is skipped. The test uses the control
                // element's rectangle mapped to the screen.
                for (int i = 0; i < 4; i++)
                {
                    if (dockAreas[i] == null || !dockAreas[i].IsHandleCreated)
                        continue;

                    Rectangle dockAreaScreenRect = dockAreas[i].RectangleToScreen(dockAreas[i].ControlElement.Rect);
                    if (!dockAreaScreenRect.Contains(point))
                        continue;

                    bool isOverPopup = false;
                    // An open popup, or a backstage view's dock area, can lie over a docked area.
                    // If the window under the point belongs to one, the loop ends with
                    // controlElement still null, so the popup search further down resolves the
                    // point instead.
                    foreach (PopupControlBase popup in PopupControls)
                    {
                        BackStageViewControl backStageView = popup as BackStageViewControl;
                        if (backStageView != null && backStageView.DockArea.Handle == hwndUnderPoint)
                        {
                            isOverPopup = true;
                            break;
                        }
                        if (popup != null && popup.Handle == hwndUnderPoint)
                        {
                            isOverPopup = true;
                            break;
                        }
                    }

                    if (isOverPopup)
                        break;

                    // Starting verdict for a docked area: a tool that may appear neither on
                    // toolbars nor in ribbon groups cannot be dropped here. The element checks
                    // below may override it.
                    if (!toolBeingDragged.IsVisibleOnToolbars && !toolBeingDragged.IsVisibleOnRibbonGroup)
                        isOverNoDropZone = true;

                    UIElement dockAreaElement = dockAreas[i].ControlElement.ElementFromPoint(dockAreas[i].PointToClient(point));
                    if (dockAreaElement != null)
                    {
                        // The verdict is refined by what kind of element lies under the point.
                        // Over the application menu button, visibility on menus or toolbars
                        // decides only when the customizer may change the ribbon; otherwise the
                        // flag is cleared. Over a popup tool, visibility on menus decides.
                        ApplicationMenuButtonUIElementBase applicationMenuButton = dockAreaElement.GetAncestor(typeof(ApplicationMenuButtonUIElementBase)) as ApplicationMenuButtonUIElementBase;
                        if (applicationMenuButton != null)
                        {
                            if (!CanCustomizerAffectRibbon)
                                isOverNoDropZone = false;
                            else
                                isOverNoDropZone = !toolBeingDragged.IsVisibleOnMenus && !toolBeingDragged.IsVisibleOnToolbars;
                        }
                        else if (dockAreaElement.GetAncestor(typeof(PopupToolUIElement)) is PopupToolUIElement)
                        {
                            isOverNoDropZone = !toolBeingDragged.IsVisibleOnMenus;
                        }
                        else if (dockAreaElement.GetAncestor(typeof(NavigationToolbar)) is NavigationToolbarUIElement)
                        {
                            isOverNoDropZone = !toolBeingDragged.IsVisibleOnToolbars;
                        }
                    }

                    // The first docked area whose rectangle contains the point wins, and no later
                    // area is examined.
                    controlElement = dockAreas[i].ControlElement;
                    clientPoint = dockAreas[i].PointToClient(point);
                    break;
                }
            }

            // Hover effects while dragging over a ribbon, applied only when the spot is not a
            // no-drop zone. Hovering a tab selects it, except the designer's add tab. Hovering the
            // application menu button closes open toolbar submenus and drops the application menu
            // open, so the drag can continue into it.
            if (!isOverNoDropZone && controlElement != null)
            {
                UIElement ribbonElement = controlElement.ElementFromPoint(clientPoint);
                if (ribbonElement != null && CanCustomizerAffectRibbon)
                {
                    RibbonTabItemUIElement tabItemElement = ribbonElement.GetAncestor(typeof(RibbonTabItemUIElement)) as RibbonTabItemUIElement;
                    if (tabItemElement != null && !ReferenceEquals(tabItemElement.TabItem, this.Ribbon.DesignerAddTab))
                        this.Ribbon.SelectTabViaDesigner(tabItemElement.TabItem);

                    ApplicationMenuButtonUIElementBase applicationMenuButton = ribbonElement.GetAncestor(typeof(ApplicationMenuButtonUIElementBase)) as ApplicationMenuButtonUIElementBase;
                    if (applicationMenuButton != null && !this.Ribbon.ApplicationMenu.IsOpen && CanCustomizerAffectRibbon)
                    {
                        CloseAllOpenToolbarSubmenus();
                        this.Ribbon.ApplicationMenu.MenuAgent.DropDown(applicationMenuButton.Rect);
                    }
                }
            }

            // A floating window qualifies when the handle under the point is the window's own or
            // its dock area's, and the point also falls inside the dock area's element rectangle.
            if (controlElement == null && floatingWindows != null)
            {
                foreach (FloatingToolbarWindowBase floatingWindow in floatingWindows)
                {
                    if (floatingWindow.Handle != hwndUnderPoint && floatingWindow.DockArea.Handle != hwndUnderPoint)
                        continue;

                    Rectangle floatingScreenRect = floatingWindow.DockArea.RectangleToScreen(floatingWindow.DockArea.ControlElement.Rect);
                    if (floatingScreenRect.Contains(point))
                    {
                        controlElement = floatingWindow.DockArea.ControlElement;
                        clientPoint = floatingWindow.DockArea.PointToClient(point);
                        break;
                    }
                }
            }

            if (controlElement == null)
            {
                // Each popup is matched by a specific handle. For a backstage view it is its dock
                // area's handle, for a popup whose first child is exactly an UltraToolbarsDockArea
                // it is that child's handle, and for other popups it is their own. A null popup
                // keeps IntPtr.Zero.
                foreach (PopupControlBase popup in PopupControls)
                {
                    IntPtr popupHandle = IntPtr.Zero;
                    if (popup != null)
                    {
                        if (popup is ApplicationMenuControl)
                        {
                            // For the application menu, when the handle under the point is not the
                            // menu's own window, the point is resolved on the menu's first child
                            // as a dock area. Either the drop is refused, when the tool may not
                            // appear on toolbars, or that dock area becomes the container, and the
                            // loop stops in both cases.
                            popupHandle = popup.Handle;
                            if (popupHandle != hwndUnderPoint)
                            {
                                UltraToolbarsDockArea menuDockArea = (UltraToolbarsDockArea)popup.Controls[0];
                                if (!toolBeingDragged.IsVisibleOnToolbars)
                                {
                                    isOverNoDropZone = true;
                                }
                                else
                                {
                                    controlElement = menuDockArea.ControlElement;
                                    clientPoint = menuDockArea.PointToClient(point);
                                }
                                break;
                            }
                        }
                        else if (popup is BackStageViewControl)
                        {
                            popupHandle = ((BackStageViewControl)popup).DockArea.Handle;
                        }
                        else if (popup.Controls.Count > 0 && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea))
                        {
                            popupHandle = ((UltraToolbarsDockArea)popup.Controls[0]).Handle;
                        }
                        else
                        {
                            popupHandle = popup.Handle;
                        }
                    }

                    // Popups whose matched handle is not the window under the point are skipped.
                    if (popupHandle != hwndUnderPoint)
                        continue;

                    // Once the popup under the point is found, a tool that may not appear on menus
                    // makes it a no-drop zone and ends the search.
                    if (!toolBeingDragged.IsVisibleOnMenus)
                    {
                        isOverNoDropZone = true;
                        break;
                    }

                    // A non-application-menu popup that hosts a dock area is resolved through that
                    // dock area. The drop also requires visibility on toolbars, since tools
                    // dropped there sit in a toolbar.
                    if (!(popup is ApplicationMenuControl) && popup.Controls.Count > 0 && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea))
                    {
                        UltraToolbarsDockArea popupDockArea = (UltraToolbarsDockArea)popup.Controls[0];
                        if (!toolBeingDragged.IsVisibleOnToolbars)
                        {
                            isOverNoDropZone = true;
                        }
                        else
                        {
                            controlElement = popupDockArea.ControlElement;
                            clientPoint = popupDockArea.PointToClient(point);
                        }
                        break;
                    }

                    // A backstage view resolves through its dock area. Any other popup resolves
                    // through its own control element, which is what the fallthrough below does.
                    BackStageViewControl backStage = popup as BackStageViewControl;
                    if (backStage != null)
                    {
                        UltraToolbarsDockArea backStageDockArea = backStage.DockArea;
                        controlElement = backStageDockArea.ControlElement;
                        clientPoint = backStageDockArea.PointToClient(point);
                        break;
                    }

                    controlElement = popup.ControlElement;
                    clientPoint = popup.PointToClient(point);
                    break;
                }
            }

            if (controlElement == null)
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            // With a container found, the actual element under the point is hit-tested. Empty
            // space, the quick-customize button and anything inside it are never insertion
            // targets.
            UIElement elementUnderPoint = controlElement.ElementFromPoint(clientPoint);
            if (elementUnderPoint == null || elementUnderPoint is QuickCustomizeToolUIElement || elementUnderPoint.GetAncestor(typeof(QuickCustomizeToolUIElement)) != null)
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            ToolBase toolUnderPoint = null;
            IProvideToolCustomizeInfo customizeInfo = null;

            // The tool comes from the element's own context: a ToolBase subclass is used directly,
            // and a MenuItemBase subclass yields its Tool. If neither matches, the typed
            // GetContext lookups are tried, first for a ToolBase and then for a MenuItemBase.
            object elementContext = elementUnderPoint.GetContext();
            if (elementContext.GetType().IsSubclassOf(typeof(ToolBase)))
                toolUnderPoint = elementContext as ToolBase;
            if (elementContext.GetType().IsSubclassOf(typeof(MenuItemBase)))
                toolUnderPoint = ((MenuItemBase)elementContext).Tool;

            if (toolUnderPoint == null)
            {
                object toolContext = elementUnderPoint.GetContext(typeof(ToolBase), true);
                if (toolContext != null)
                {
                    toolUnderPoint = toolContext as ToolBase;
                }
                else
                {
                    object menuItemContext = elementUnderPoint.GetContext(typeof(MenuItemBase), true);
                    if (menuItemContext != null)
                        toolUnderPoint = ((MenuItemBase)menuItemContext).Tool;
                }
            }

            // A task pane toolbar's label stands in for its navigation menu tool. When menu
            // navigation and customizing are both allowed, the target becomes that menu tool and
            // its element. If the menu tool has no element, there is no target.
            TaskPaneToolbarLabelTool labelTool = toolUnderPoint as TaskPaneToolbarLabelTool;
            if (labelTool != null)
            {
                UltraTaskPaneToolbar taskPaneToolbar = labelTool.OwningTaskPaneToolbar;
                if (taskPaneToolbar != null && taskPaneToolbar.AllowNavigationViaMenuResolved && taskPaneToolbar.SettingsResolved.AllowCustomizeResolved)
                {
                    toolUnderPoint = taskPaneToolbar.NavigationMenuTool;
                    elementUnderPoint = toolUnderPoint.UIElement;
                    if (elementUnderPoint == null)
                    {
                        UpdateToolDragPointInfo(point, null, null, false, false, true);
                        return;
                    }
                }
            }

            // With no tool found, the element itself may still describe a drop slot through
            // IProvideToolCustomizeInfo.
            if (toolUnderPoint == null)
                customizeInfo = elementUnderPoint as IProvideToolCustomizeInfo;

            // Special tools are not drop targets, except the task pane menu tool. A new-tool
            // placeholder is the exception among them: its VirtualTool becomes the customize info,
            // so the drop goes into the placeholder's slot rather than onto a tool.
            if (toolUnderPoint != null && toolUnderPoint.IsSpecialTool && !(toolUnderPoint is TaskPaneToolbarMenuTool))
            {
                Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool placeHolderTool = toolUnderPoint as Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool;
                if (placeHolderTool != null)
                {
                    customizeInfo = placeHolderTool.VirtualTool;
                    toolUnderPoint = null;
                }
                else
                {
                    UpdateToolDragPointInfo(point, null, null, false, false, true);
                    return;
                }
            }

            if (toolUnderPoint == null && customizeInfo == null)
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            // Dropping a tool onto itself is a no-op. This is reported with IsOverToolBeingDragged
            // true and no insertion tool.
            if (ReferenceEquals(toolUnderPoint, toolBeingDragged))
            {
                UpdateToolDragPointInfo(point, null, null, false, true, true);
                return;
            }

            // Wrapping either source in a VirtualTool lets the owner checks below treat real tools
            // and customize-info slots the same way.
            VirtualTool vtoolUnderPoint = toolUnderPoint != null ? new VirtualTool(toolUnderPoint) : new VirtualTool(customizeInfo);

            // Owner-based refusals. When the tool is refused by a ribbon group, a vertical toolbar
            // or a specific toolbar, the tool under the point is still reported but gets no
            // insertion tool.
            if (vtoolUnderPoint.OwnerIsRibbonGroup && (!toolBeingDragged.IsVisibleOnRibbonGroup || !CanCustomizerAffectRibbon))
            {
                UpdateToolDragPointInfo(point, vtoolUnderPoint, null, false, false, true);
                return;
            }

            if (vtoolUnderPoint.OwnerIsToolbar && vtoolUnderPoint.OwningToolbar.IsVertical && !toolBeingDragged.IsVisibleOnVerticalToolbars)
            {
                UpdateToolDragPointInfo(point, vtoolUnderPoint, null, false, false, true);
                return;
            }

            UltraToolbarBase owningToolbarBase = vtoolUnderPoint.Owner as UltraToolbarBase;
            if (owningToolbarBase != null && !toolBeingDragged.IsVisibleOnToolbar(owningToolbarBase))
            {
                UpdateToolDragPointInfo(point, vtoolUnderPoint, null, false, false, true);
                return;
            }

            // Refusals by a menu, or by a toolbar whose AllowCustomizeResolved is false, report no
            // tool at all.
            if (vtoolUnderPoint.OwnerIsMenu && !toolBeingDragged.IsVisibleOnMenu(vtoolUnderPoint.OwningMenu))
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            if (vtoolUnderPoint.OwnerIsToolbar && !vtoolUnderPoint.OwningToolbar.AllowCustomizeResolved)
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            // Climbs to the element that sits directly inside a toolbar, ribbon group or menu item
            // area. Its rectangle then covers the whole tool slot, and its index among siblings
            // finds the neighbour. Reaching the root without a match means there is no usable
            // slot.
            while (elementUnderPoint != null
                && !(elementUnderPoint.Parent is ToolbarUIElement)
                && !(elementUnderPoint.Parent is RibbonGroupUIElement)
                && !(elementUnderPoint.Parent is MenuItemAreaUIElement))
            {
                elementUnderPoint = elementUnderPoint.Parent;
            }

            if (elementUnderPoint == null)
            {
                UpdateToolDragPointInfo(point, null, null, false, false, true);
                return;
            }

            VirtualTool vtoolContainingInsertionPoint = vtoolUnderPoint;
            Rectangle elementRect = elementUnderPoint.Rect;
            bool drawInsertionPointAtFarEnd = false;

            // Midpoint rule: for a vertically drawn mark, X is compared with the slot's horizontal
            // centre; otherwise Y is compared with its vertical centre. Example: Left 40 and Width
            // 30 give a centre of 55, so X 56 is past it but X 55 is not, because the test is
            // strictly greater. Past the centre, the mark moves before the next sibling tool.
            if (vtoolUnderPoint.IsTool)
            {
                bool isPastMidpoint;
                if (vtoolUnderPoint.DrawInsertionPointVertically)
                    isPastMidpoint = clientPoint.X > elementRect.Left + elementRect.Width / 2;
                else
                    isPastMidpoint = clientPoint.Y > elementRect.Top + elementRect.Height / 2;

                if (isPastMidpoint)
                {
                    int elementIndex = elementUnderPoint.Parent.ChildElements.IndexOf(elementUnderPoint);
                    UIElementsCollection siblingElements = elementUnderPoint.Parent.ChildElements;
                    ToolBase nextTool = null;

                    // The next sibling counts only when it exists, is not the quick-customize
                    // button and carries a tool or menu item context. Otherwise the mark is drawn
                    // at the far end of the current tool instead.
                    if (elementIndex + 1 < siblingElements.Count)
                    {
                        UIElement nextElement = siblingElements[elementIndex + 1];
                        if (nextElement.GetType() != typeof(QuickCustomizeToolUIElement))
                        {
                            object nextContext = nextElement.GetContext();
                            if (nextContext.GetType().IsSubclassOf(typeof(ToolBase)))
                                nextTool = nextContext as ToolBase;
                            else if (nextContext.GetType().IsSubclassOf(typeof(MenuItemBase)))
                                nextTool = ((MenuItemBase)nextContext).Tool;
                        }
                    }

                    if (nextTool != null)
                        vtoolContainingInsertionPoint = new VirtualTool(nextTool);
                    else
                        drawInsertionPointAtFarEnd = true;
                }
            }

            // A toolbar owned by a task pane toolbar takes no drops. The insertion information is
            // still reported so the target is known.
            if (vtoolUnderPoint.OwnerIsToolbar && vtoolUnderPoint.OwningToolbar.OwningTaskPaneToolbar != null)
                isOverNoDropZone = true;

            UpdateToolDragPointInfo(point, vtoolUnderPoint, vtoolContainingInsertionPoint, drawInsertionPointAtFarEnd, false, isOverNoDropZone);
        }

        /// <summary>
        /// Stores the drag result and repaints only what changed. The previous insertion tool and
        /// far-end flag are read before they are overwritten. When the insertion tool is a
        /// different instance, or one side is null, both the old and the new tool's parent elements
        /// are invalidated, so the old mark is erased and the new one drawn.
        /// </summary>
        private void UpdateToolDragPointInfo(Point dragPoint, VirtualTool vtoolUnderPoint, VirtualTool vtoolContainingInsertionPoint, bool drawInsertionPointAtFarEnd, bool isOverToolBeingDragged, bool isOverNoDropZone)
        {
            VirtualTool previousInsertionTool = this.ToolDragPointInfo.VToolContainingInsertionPoint;
            bool previousDrawAtFarEnd = this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;

            this.ToolDragPointInfo.DragPoint = dragPoint;
            this.ToolDragPointInfo.VToolUnderDragPoint = vtoolUnderPoint;
            this.ToolDragPointInfo.VToolContainingInsertionPoint = vtoolContainingInsertionPoint;
            this.ToolDragPointInfo.DrawInsertionPointAtFarEnd = drawInsertionPointAtFarEnd;
            this.ToolDragPointInfo.IsOverToolBeingDragged = isOverToolBeingDragged;
            this.ToolDragPointInfo.IsOverNoDropZone = isOverNoDropZone;

            VirtualTool currentInsertionTool = this.ToolDragPointInfo.VToolContainingInsertionPoint;

            if (!ReferenceEquals(currentInsertionTool, previousInsertionTool))
            {
                if (previousInsertionTool != null && previousInsertionTool.UIElement != null)
                    previousInsertionTool.UIElement.Parent.Invalidate();

                if (currentInsertionTool != null && currentInsertionTool.UIElement != null)
                    currentInsertionTool.UIElement.Parent.Invalidate();

                return;
            }

            // With the same insertion tool, a repaint is still needed when only the side of the
            // tool where the mark is drawn flips.
            if (this.ToolDragPointInfo.DrawInsertionPointAtFarEnd != previousDrawAtFarEnd && currentInsertionTool != null && currentInsertionTool.UIElement != null)
                currentInsertionTool.UIElement.Parent.Invalidate();
        }

        /// <summary>
        /// Throws NotSupportedException when another IToolbarsManager, not this one, already has
        /// containerControl as its DockWithinContainer. The component's own container is searched
        /// first, and the designer host's container only when that finds nothing. The exception
        /// message comes from a localized resource string.
        /// </summary>
        private void VerifyNotAlreadyManaged(Control containerControl)
        {
            bool isAlreadyManaged = false;

            if (container != null)
            {
                foreach (IComponent component in container.Components)
                {
                    IToolbarsManager otherManager = component as IToolbarsManager;
                    if (otherManager != null && !ReferenceEquals(otherManager, this) && ReferenceEquals(otherManager.DockWithinContainer, containerControl))
                    {
                        isAlreadyManaged = true;
                        break;
                    }
                }
            }

            if (!isAlreadyManaged)
            {
                IDesignerHost designerHost = DesignerHost;
                if (designerHost != null)
                {
                    for (int i = 0; i < designerHost.Container.Components.Count; i++)
                    {
                        IToolbarsManager otherManager = designerHost.Container.Components[i] as IToolbarsManager;
                        if (otherManager != null && !ReferenceEquals(otherManager, this) && ReferenceEquals(otherManager.DockWithinContainer, containerControl))
                        {
                            isAlreadyManaged = true;
                            break;
                        }
                    }
                }
            }

            if (isAlreadyManaged)
                throw new NotSupportedException(Infragistics.Shared.SR.GetString("LE_V2_Exception_110"));
        }

        /// <summary>
        /// Keeps LastActiveTaskPane current. If it is still active nothing changes. Otherwise the
        /// first task pane toolbar whose content control had Enter invoked and whose form is active
        /// takes its place. When none qualifies, the old value stays.
        /// </summary>
        private void VerifyActiveTaskPaneToolbar()
        {
            if (IsTaskPaneToolbarActive(LastActiveTaskPane))
                return;

            foreach (UltraToolbar toolbar in Toolbars)
            {
                UltraTaskPaneToolbar taskPaneToolbar = toolbar as UltraTaskPaneToolbar;
                if (taskPaneToolbar != null && taskPaneToolbar.WasEnterInvokedForContentControl && IsToolbarFormActiveHelper(taskPaneToolbar))
                {
                    LastActiveTaskPane = taskPaneToolbar;
                    break;
                }
            }
        }

        /// <summary>
        /// Asks this manager's designer, if the designer host provides one implementing
        /// IUltraToolbarsManagerDesigner, to recheck its design-mode state. With no designer host
        /// this does nothing.
        /// </summary>
        private void VerifyDesignerDesignModeState()
        {
            IDesignerHost designerHost = DesignerHost;
            if (designerHost != null)
            {
                IUltraToolbarsManagerDesigner designer = designerHost.GetDesigner(this) as IUltraToolbarsManagerDesigner;
                if (designer != null)
                    designer.VerifyDesignModeState();
            }
        }

        /// <summary>
        /// When a redraw restore is pending, drawing is switched back on. The active MDI child's
        /// form also gets a layout resume when it is maximized.
        /// </summary>
        private void VerifyRedrawOn()
        {
            if (setRedrawPending)
            {
                SetRedraw(true);
                if (ActiveMdiChildManager != null)
                {
                    Form mdiChildForm = ActiveMdiChildManager.FindForm();
                    if (mdiChildForm != null && mdiChildForm.WindowState == FormWindowState.Maximized)
                        mdiChildForm.ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// Any exception from the native call becomes IntPtr.Zero, so callers see a point over no
        /// window of theirs rather than a failure.
        /// </summary>
        private static IntPtr WindowFromPoint(Point point)
        {
            try
            {
                return NativeWindowMethods.WindowFromPointApi(point);
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Key tips are hidden unless the current popup is a popup menu or the application menu, in
        /// which case they stay as they are. Returns true only when HideKeyTips was called, so the
        /// caller can tell whether anything happened.
        /// </summary>
        private bool HideRibbonKeyTips()
        {
            if (AreKeyTipsShown)
            {
                PopupControlBase currentPopup = CurrentPopupControl;
                if (currentPopup == null || (!(currentPopup is PopupMenuControl) && !(currentPopup is ApplicationMenuControl)))
                {
                    this.Ribbon.KeyTipManager.HideKeyTips();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Public entry with no style role, so only control settings and defaults apply.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolveAppearance(null, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// requestedProps is a bit mask of properties still wanted, and appearance accumulates
        /// resolved values. The sources run in the order set by the resolution order info: style
        /// role before, the manager's Appearance, style role after, then defaults.
        /// </summary>
        internal void ResolveAppearance(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);

            if (role != null && resolutionOrder.UseStyleBefore)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (resolutionOrder.UseControlInfo && HasAppearance)
                this.Appearance.MergeData(ref appearance, ref requestedProps);

            if (role != null && resolutionOrder.UseStyleAfter)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Defaults fill only properties that are still requested and not yet set. Example:
            // with BackColor and ForeColor requested and Appearance supplying BackColor, only
            // ForeColor receives DefaultForeColor here.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = DefaultBackColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = DefaultForeColor;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
        }

        /// <summary>
        /// Floating dock areas use the floating role layered around the manager's toolbar
        /// appearance settings, then toolbar defaults. Docked positions select a role per edge and
        /// pass it to the shared helper.
        /// </summary>
        public void ResolveDockAreaAppearance(DockedPosition dockedPosition, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (dockedPosition == DockedPosition.Floating)
            {
                ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
                UIRole floatingRole = StyleUtils.GetRole(this, StyleUtils.Role.ToolbarDockAreaFloating);

                if (resolutionOrder.UseStyleBefore)
                    floatingRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

                if (resolutionOrder.UseControlInfo)
                    ResolveToolbarAppearanceManagerSettings(ref appearance, ref requestedProps);

                if (resolutionOrder.UseStyleAfter)
                    floatingRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

                ResolveToolbarAppearanceDefaults(null, ref appearance, ref requestedProps);
                return;
            }

            // Top is the starting value, so Top and any position not listed in the switch use the
            // top dock area role.
            StyleUtils.Role dockAreaRole = StyleUtils.Role.ToolbarDockAreaTop;
            switch (dockedPosition)
            {
                case DockedPosition.Bottom:
                    dockAreaRole = StyleUtils.Role.ToolbarDockAreaBottom;
                    break;
                case DockedPosition.Left:
                    dockAreaRole = StyleUtils.Role.ToolbarDockAreaLeft;
                    break;
                case DockedPosition.Right:
                    dockAreaRole = StyleUtils.Role.ToolbarDockAreaRight;
                    break;
            }

            ResolveDockAreaAppearanceHelper(StyleUtils.GetRole(this, dockAreaRole), dockedPosition, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// A null popupMenuTool leaves menuSettings null, so only the manager-level settings and
        /// the style layers apply.
        /// </summary>
        public void ResolveMenuItemCheckMarkAppearance(PopupMenuTool popupMenuTool, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            MenuSettings menuSettings = null;
            if (popupMenuTool != null)
                menuSettings = popupMenuTool.Settings;

            ResolveMenuItemCheckMarkAppearance(menuSettings, ref appearance, ref requestedProps, drawAsActive);
        }

        /// <summary>
        /// Layers from highest priority down. First comes the hot-tracked state, only when
        /// drawAsActive and the style is not Office2000: role, menu hot-track appearance, then the
        /// manager's. Next come the checked state and the menu's pressed appearance, then the
        /// role's normal state, then hard-coded defaults. Because earlier layers fill properties
        /// first, a hot-track colour beats a pressed colour.
        /// </summary>
        internal void ResolveMenuItemCheckMarkAppearance(SettingsBase menuSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
            UIRole checkMarkRole = StyleUtils.GetRole(this, StyleUtils.Role.MenuCheckMark);

            if (drawAsActive && StyleResolved != ToolbarStyle.Office2000)
            {
                if (resolutionOrder.UseStyleBefore)
                    checkMarkRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                if (resolutionOrder.UseControlInfo)
                {
                    if (menuSettings != null && menuSettings.HasHotTrackAppearance)
                        menuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);

                    if (this.MenuSettings.HasHotTrackAppearance)
                        this.MenuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (resolutionOrder.UseStyleAfter)
                    checkMarkRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
            }

            if (resolutionOrder.UseStyleBefore)
                checkMarkRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Checked);

            if (resolutionOrder.UseControlInfo && menuSettings != null && menuSettings.HasPressedAppearance)
                menuSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);

            if (resolutionOrder.UseStyleAfter)
                checkMarkRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Checked);

            // The role's normal state is consulted only when style layering is enabled at all.
            if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
                checkMarkRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            ToolbarStyle style = StyleResolved;

            // Styles other than Office2000 take their colours from per-style colour tables.
            // VisualStudio2005 and the default case differ between active and inactive drawing.
            // The gradient is always turned off. The return skips the classic defaults below.
            if (IsNonOffice2000Style)
            {
                if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    switch (style)
                    {
                        case ToolbarStyle.VisualStudio2005:
                            if (drawAsActive)
                                appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
                            else
                                appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightStateToolPressed;
                            break;
                        case ToolbarStyle.Office2007:
                            appearance.BackColor = Office2007ColorTable.Colors.ContextMenuImageBackColor;
                            break;
                        case ToolbarStyle.ScenicRibbon:
                            appearance.BackColor = ScenicRibbonColorTable.Colors.ContextMenuImageBackColor;
                            break;
                        case ToolbarStyle.Office2010:
                            appearance.BackColor = Office2010ColorTable.Colors.ContextMenuImageBackColor;
                            break;
                        case ToolbarStyle.Office2013:
                            appearance.BackColor = Office2013ColorTable.Colors.ContextMenuImageBackColor;
                            break;
                        default:
                            if (drawAsActive)
                                appearance.BackColor = MSColors.MenuItemCheckmarkHighlight;
                            else
                                appearance.BackColor = MSColors.MenuItemCheckmark;
                            break;
                    }
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    switch (style)
                    {
                        case ToolbarStyle.VisualStudio2005:
                            appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
                            break;
                        case ToolbarStyle.Office2007:
                            appearance.BorderColor = Office2007ColorTable.Colors.ContextMenuImageBorderColor;
                            break;
                        case ToolbarStyle.WindowsVista:
                            appearance.BorderColor = WindowsVistaColorTable.Colors.MenuItemCheckmarkBorder;
                            break;
                        case ToolbarStyle.ScenicRibbon:
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.ContextMenuImageBorderColor;
                            break;
                        case ToolbarStyle.Office2010:
                            appearance.BorderColor = Office2010ColorTable.Colors.ContextMenuImageBorderColor;
                            break;
                        case ToolbarStyle.Office2013:
                            appearance.BorderColor = Office2013ColorTable.Colors.ContextMenuImageBorderColor;
                            break;
                        default:
                            if (drawAsActive)
                                appearance.BorderColor = MSColors.ToolBorderMouseDown;
                            else
                                appearance.BorderColor = MSColors.ToolBorder;
                            break;
                    }
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
                return;
            }

            // The remaining path gives a control-coloured background and 3D border base with no
            // gradient. When not active it adds a 50 percent hatch against a white second colour.
            // An active check mark keeps a plain background.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                appearance.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
            {
                appearance.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
            {
                appearance.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (!drawAsActive)
            {
                if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    appearance.BackColor2 = Color.White;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackHatchStyle) != 0)
                {
                    appearance.BackHatchStyle = BackHatchStyle.Percent50;
                    requestedProps &= ~AppearancePropFlags.BackHatchStyle;
                }
            }
        }
    }
}
