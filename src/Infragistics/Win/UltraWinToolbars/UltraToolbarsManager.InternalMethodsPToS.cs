using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Microsoft.Win32;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.CodeDom;
using System.Drawing.Design;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Notifications;
namespace Infragistics.Win.UltraWinToolbars
{
	#region Exposed Type(s)

	/// <summary>
	/// The UltraToolbarsManager control (Ultra Tools) provides a user interface (UI) and command structure 
	/// for your application. Use the designer to declare the structure of the user interface. 
	/// In run time, the UltraToolbarsManager provides many advanced UI features for the end user.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner,
		IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient,
		System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner
	{
		#region Constants

		/// <summary>
		/// Sentinel value meaning no glass extension height has been recorded.
		/// </summary>
		internal const int CstGlassExtensionHeightDefault = -1;

		#endregion

		#region ProcessToolbarMouseDownWhileCustomizing
		/// <summary>
		/// Returns true when the press was consumed by customizing: a menu toggle, a tab selection
		/// on the add tab, a drag, a resize or a context menu. Returns false to let normal
		/// processing continue. Some branches return true without any action, which swallows the
		/// press.
		/// </summary>
		internal bool ProcessToolbarMouseDownWhileCustomizing(ControlUIElementBase controlElement,
			System.Windows.Forms.MouseEventArgs e)
		{
			// don't process if we're not customizing or were not provided with an element
			if (null == controlElement || !this.Customizing)
				return false;

			// get the associated control and make sure its still valid
			Control elementControl = controlElement.Control;

			if (elementControl == null || elementControl.IsDisposed || elementControl.Disposing)
				return false;

			// These are client coordinates of controlElement's control. They are reused for the
			// hit-tests and the drag offset.
			Point ptClient = new Point(e.X, e.Y);

			// obtain and verify the element from a hit-test
			UIElement element = controlElement.ElementFromPoint(ptClient);

			if (element == null)
				return false;

			if (CanCustomizerAffectRibbon)
			{
				// check for an application menu button. if we find one 
				// trigger its dropdown.
				UIElement elementApplicationMenuButton = element.GetAncestor(typeof(ApplicationMenuButtonUIElementBase));

				if (null != elementApplicationMenuButton)
				{
					ApplicationMenuAgentBase menuAgent = null;

					ApplicationMenuBase resolvedFileMenu = this.ribbon.GetResolvedFileMenu();

					if (null != resolvedFileMenu)
						menuAgent = resolvedFileMenu.MenuAgent;

					if (null != menuAgent)
					{
						// Close all open toolbars if this button hasn't been clicked.
						//
						if (menuAgent.IsOpen)
						{
							menuAgent.CloseDropDown(false);
						}
						else
						{
							// Toolbar submenus are closed before the application menu drops down,
							// so only one dropdown is open.
							this.CloseAllOpenToolbarSubmenus();
							menuAgent.DropDown(elementApplicationMenuButton.Rect);
						}

						// Consumed only when a file menu with an agent exists. Otherwise the press
						// falls through to the rest of the checks.
						return true;
					}
				}


				// The back button closes the 2010 application menu but does not return. The press
				// continues through the remaining checks.
				if (null != element.GetAncestor(typeof(ApplicationMenuBackButtonUIElement)))
				{
					this.ribbon.ApplicationMenu2010.CloseDropDown();
				}

				// look for a ribbon tab. we will treat those special so we dont try and perform tasks
				// with tool instances
				RibbonTabItemUIElement ribbonTabItemUIElement = element.GetAncestor(typeof(RibbonTabItemUIElement)) as RibbonTabItemUIElement;

				// if the tab element is found, we want to select its related tab item.
				// unless it is the new tab item, in which case, We want to return true
				// to signal that the mouse down/drag got processed.
				if (null != ribbonTabItemUIElement)
				{
					this.Ribbon.SelectTabViaDesigner(ribbonTabItemUIElement.TabItem);

					// after the tab's been selected, we don't want to process
					// any further messages because the tab could be a special
					// "new" tab.
					//
					if (ribbonTabItemUIElement.TabItem == this.Ribbon.DesignerAddTab)
						return true;

					// For any tab other than the designer add tab, the tab is selected and false
					// lets normal tab handling proceed.
					return false;
				}
			}


			UltraToolbar relatedDraggableToolbar = null;

			if (elementControl is FloatingToolbarWindow)
			{
				// if its a floating toolbar and it wasn't the left mouse button,
				// we don't want to do anything
				if (e.Button != System.Windows.Forms.MouseButtons.Left)
					return false;

				// If they click on the FloatingToolbarCaption it should close the current open dropwdown
				if (element is FloatingToolbarCaptionAreaUIElement ||
					element.GetAncestor(typeof(FloatingToolbarCaptionAreaUIElement)) != null)
					this.PopupManager.CloseAllPopups();

				// also save off the drag toolbar and let the element be the window.
				// the drag toolbar is used for the case where it is dockable.
				if (element is TextUIElement)
					element = element.Parent;

				// In a floating window only the caption area starts a drag. Caption text is first
				// mapped to its parent caption area. Any other element returns false here, before
				// the tool lookup runs.
				if (!(element is FloatingToolbarCaptionAreaUIElement))
					return false;

				relatedDraggableToolbar = ((FloatingToolbarWindow)elementControl).Toolbar;
			}

			// and for the left mouse button
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// let the element tell us the toolbar indirectly if its one
				// of the grab handle/toolbar elements
				if (element is GrabHandleUIElement)
					relatedDraggableToolbar = ((GrabHandleUIElement)element).Toolbar;
				else if (element is ToolbarUIElement)
					relatedDraggableToolbar = ((ToolbarUIElement)element).Toolbar;
				else if (element is TaskPaneToolbarUIElement)
					relatedDraggableToolbar = ((TaskPaneToolbarUIElement)element).Toolbar;
				else if (element is ToolSeparatorUIElement ||
					element is Pager.PagerContentAreaUIElement ||
					element is NavigationButtonAreaUIElement ||
					element is NavigationToolSeparatorUIElement)
				{
					// we need to use the owning toolbar rather than the one that they're declared
					// to be for some elements
					relatedDraggableToolbar = element.GetContext(typeof(UltraToolbar)) as UltraToolbar;
				}
			}

			if (null != relatedDraggableToolbar)
			{
				// if the tool is a local tool, use the toolbar from which it inherits
				if (relatedDraggableToolbar.OwningTaskPaneToolbar != null)
					relatedDraggableToolbar = relatedDraggableToolbar.OwningTaskPaneToolbar;

				// if its not supposed to be customizable, dont do any customization
				// for it. it will still process ui though
				if (!relatedDraggableToolbar.CanBeModified)
					return false;

				if (!relatedDraggableToolbar.CanBeDragged)
					return false;

				// get the offset of the element from the toolbar
				Point ptOffset = ToolbarUIElement.GetToolbarDragOffset(
					relatedDraggableToolbar,
					relatedDraggableToolbar.UIElement,
					ptClient);

				// start the toolbar drag
				this.OnDragToolbarBegin(relatedDraggableToolbar, ptOffset);

				// handled...i.e. initiated the drag
				return true;
			}


			// get the tool related to the specified element
			ToolBase tool = null;

			// Walks from the hit element up toward controlElement, excluding controlElement
			// itself. The first element whose context is a ToolBase wins.
			while (element != controlElement)
			{
				tool = element.GetContext(typeof(ToolBase), false) as ToolBase;

				if (null != tool)
					break;

				element = element.Parent;
			}

			if (null == tool)
				return false;

			// Tools owned directly by the toolbars manager are not customized here.
			//
			if (tool.OwnerIsToolbarsManager)
				return false;

			// The quick customize button is only customizable when tools have been bumped
			// from the quick access toolbar.
			if (tool is QatQuickCustomizeTool && !this.Ribbon.QuickAccessToolbar.ToolsHaveBeenBumped)
				return false;

			// Special tools are handled here and never reach the selection, drag or resize logic
			// below. TaskPaneToolbarMenuTool and QatQuickCustomizeTool are excluded so they can
			// fall through to the popup branch.
			if (tool.IsSpecialTool
				&& !(tool is TaskPaneToolbarMenuTool)
				&& !(tool is QatQuickCustomizeTool))
			{
				if (tool is TaskPaneToolbarLabelTool)
				{
					TaskPaneToolbarLabelTool labelTool = (TaskPaneToolbarLabelTool)tool;

					if (labelTool.OwningTaskPaneToolbar.ShowInsertNewToolMessage)
					{
						this.CloseAllOpenToolbarSubmenus();
						// While the owning task pane toolbar shows its insert-new-tool message, a
						// click on its label is treated as a click on the new-tool placeholder.
						// That placeholder then opens the new tool context menu below.
						tool = labelTool.OwningTaskPaneToolbar.Tools.NewToolPlaceHolder;
					}
				}

				if ((e.Button == System.Windows.Forms.MouseButtons.Left && this.CustomizeDialog != null &&
					tool != null &&
					tool.OwnerIsToolbarInternal && tool.OwningToolbarInternal.OwningTaskPaneToolbar != null) ||
					(tool.OwnerIsMenuInternal && tool.OwningMenuInternal is TaskPaneToolbarMenuTool)
					)
				{
					this.CustomizeDialog.SetCapture(true);
				}

				// handle customizing for the new local tool place holder
				//
				if (tool is Design.NewToolPlaceHolderTool)
				{
					Point screenPoint = element.Control.PointToScreen(new Point(e.X, e.Y));

					this.CustomizeDialog.DisplayNewToolContextMenu(tool as Design.NewToolPlaceHolderTool,
						screenPoint);

					return true;
				}

				return false;
			}

			// Tools on a toolbar that disallows customizing consume the press (true), so the
			// default tool action does not run. Application menu area tools below return false
			// instead.
			if (tool.OwnerIsToolbarInternal && !tool.OwningToolbarInternal.AllowCustomizeResolved)
				return true;

			if (tool.OwnerIsRibbonGroup && !this.CanCustomizerAffectRibbon)
				return true;

			if (tool.OwnerIsApplicationMenuArea && !this.CanCustomizerAffectRibbon)
				return false;


			bool wasProcessed = true;

			// Clearing ToolBeingCustomized means special or locked tools are not selected in the
			// customizer. The press is still processed below.
			if (tool != null && (tool.IsSpecialTool || !tool.CanBeModified))
			{
				// special or locked tools are not selected in the customizer
				this.ToolBeingCustomized = null;
			}
			else
			{
				// cache the tool whose UI was clicked
				this.ToolBeingCustomized = tool;

				// also see if this is one of the preview buttons of the gallery popup tool
				if (tool is PopupGalleryTool && this.customizeDialog != null)
				{
					UIElement elementAtCursor = controlElement.ElementFromPoint(ptClient);

					// see if the user clicked on a gallery tool item
					GalleryToolItem item = elementAtCursor.GetContext(typeof(GalleryToolItem)) as GalleryToolItem;

					// if so, let the customize dialog process the click appropriately and 
					// dont process a drag operation
					if (null != item)
					{
						this.customizeDialog.OnGalleryItemClicked(item);
						// wasProcessed set to false skips the popup and drag branch below, but the
						// method still returns true.
						wasProcessed = false;
					}
					else
					{
						// see if the user clicked on a button
						if (null != elementAtCursor.GetAncestor(typeof(GalleryPreviewUIElement)))
						{
							GalleryPreviewButtonUIElement buttonElement = elementAtCursor.GetAncestor(typeof(GalleryPreviewButtonUIElement)) as GalleryPreviewButtonUIElement;

							if (null != buttonElement)
							{
								// Dont do anything for the dropdown button
								//
								if (!(buttonElement is GalleryPreviewDropDownButtonUIElement))
								{
									// let the element perform its action
									wasProcessed = false;
									buttonElement.PerformClick();
								}
							}
							else // ignore the attempt to drag the gallery's viewable area
								wasProcessed = false;
						}
					}
				}
			}

			// get the menu-derived tool if there is one.
			PopupToolBase popupTool = tool as PopupToolBase;

			// if the element is a menu of some type, display a context menu for it or drop
			// it down and drag it
			if (wasProcessed && (popupTool is PopupMenuTool || tool is QatQuickCustomizeTool))
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Right && !tool.IsSpecialTool)
				{
					// Close other open menus but not those related to interior tools (like this one)
					//
					if (!OwnerIsPopup(popupTool.OwnerInternal))
						CloseAllOpenToolbarSubmenus();

					Point screenPoint = controlElement.Control.PointToScreen(new Point(e.X, e.Y));

					if (this.CustomizeDialog != null)
						this.CustomizeDialog.DisplayToolContextMenu(popupTool, screenPoint);
				}

				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if (popupTool.IsOpen)
					{
						popupTool.CloseDropDown(false);
					}
					else
					{
						// Close other open menus but not those related to interior tools (submenus)
						//
						if (!OwnerIsPopup(popupTool.OwnerInternal))
							CloseAllOpenToolbarSubmenus();

						Control dropDownOwner = null;

						// Get the drop down owner
						dropDownOwner = popupTool.GetDropDownOwner(controlElement.Control);

						Rectangle exclusionRect = controlElement.Control.RectangleToScreen(element.Rect);
						// True when OverlapMenuBorders is false. The menu then opens exactly at
						// the element edge. Otherwise the drop point moves one pixel so the
						// borders overlap, and the exclusion rect is adjusted to match. Example:
						// with Rect.X 10 and Bottom 30 below a horizontal tool, the drop point is
						// (10,30) without overlap and (10,29) with it, in client coordinates
						// before screen conversion.
						bool hasOverlapMenuBorderExclusion = popupTool.OverlapMenuBorders == false;

						Point ptDropDown;
						if (popupTool.OwningToolbarInternal != null && popupTool.OwningToolbarInternal.OwningTaskPaneToolbar != null)
						{
							// Task pane menus are right-aligned to the element. Example: Right 200
							// and a required width of 150 give x = 50.
							ptDropDown = hasOverlapMenuBorderExclusion ?
								controlElement.Control.PointToScreen(new Point(element.Rect.Right - popupTool.MenuAgent.CalculateRequiredDropDownSize().Width, element.Rect.Bottom)) :
								controlElement.Control.PointToScreen(new Point(element.Rect.Right - popupTool.MenuAgent.CalculateRequiredDropDownSize().Width, element.Rect.Bottom - 1));

						}
						else if (popupTool.IsArrangedVertically)
						{
							ptDropDown = hasOverlapMenuBorderExclusion ?
								controlElement.Control.PointToScreen(new Point(element.Rect.X, element.Rect.Top)) :
								controlElement.Control.PointToScreen(new Point(element.Rect.X + 1, element.Rect.Top));
						}
						else
						{
							ptDropDown = hasOverlapMenuBorderExclusion ?
								controlElement.Control.PointToScreen(new Point(element.Rect.X, element.Rect.Bottom)) :
								controlElement.Control.PointToScreen(new Point(element.Rect.X, element.Rect.Bottom - 1));
						}

						DropDownPosition position;

						if (popupTool.IsArrangedVertically)
							position = DropDownPosition.LeftOfExclusionRect;
						else
							position = DropDownPosition.BelowExclusionRect;
						if (!hasOverlapMenuBorderExclusion)
							exclusionRect = PopupToolUIElement.GetMenuDropDownExclusionRect(exclusionRect, position);

						popupTool.DropDown(dropDownOwner,
							ptDropDown,
							exclusionRect,
							position,
							false,
							true,
							false,
							this.Customizing == false,
							null);
					}
				}

				// The left press both toggles the dropdown above and starts a tool drag, so a menu
				// can be opened and moved with the same press.
				if (e.Button == System.Windows.Forms.MouseButtons.Left && !tool.IsSpecialTool)
					OnDragToolBegin(popupTool);
				// Allow customization of task pane toolbars
				//
				else if (e.Button == System.Windows.Forms.MouseButtons.Left &&
					this.CustomizeDialog != null && tool is TaskPaneToolbarMenuTool)
				{
					this.CustomizeDialog.SetCapture(true);
				}
			}
			else
			{
				// Close other open menus but not those related to interior tools (submenus)
				//
				if (!OwnerIsPopup(tool.OwnerInternal))
					CloseAllOpenToolbarSubmenus();

				// it is a command-driven tool
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					// Display tool context menu for right click
					Point screenPoint = element.Control.PointToScreen(new Point(e.X, e.Y));

					if (this.CustomizeDialog != null)
						this.CustomizeDialog.DisplayToolContextMenu(tool, screenPoint);
				}

				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					// If the point is in the adjustable area of the tool start resizing,
					// otherwise start dragging the tool
					if (element.PointInAdjustableArea(ptClient))
						this.OnResizeToolBegin(tool, ElementEdgeContainingPoint(element, ptClient));

					else
						this.OnDragToolBegin(tool);
				}
			}

			return true;
		}
		#endregion

		#region RaiseMouseHookEvent
		/// <summary>
		/// Raised with a null sender. Without subscribers nothing happens.
		/// </summary>
		internal static void RaiseMouseHookEvent(MouseHookEventArgs e)
		{
			if (mouseHookDelegate != null)
				mouseHookDelegate(null, e);
		}
		#endregion

		#region RefreshActiveTool
		internal void RefreshActiveTool()
		{
			// Hover state is refreshed only while the form is active.
			if (!this.IsFormActiveInternal)
				return;

			Point ptScreen = System.Windows.Forms.Control.MousePosition;

			// Only the four fixed dock areas are checked. Every area whose client rectangle
			// contains the cursor updates the tooltip and the active tool.
			for (int i = 0; i < 4; i++)
			{
				UltraToolbarsDockArea da = this.dockAreas[i];
				if (da != null && da.IsHandleCreated && da.ControlElement != null)
				{
					Point pt = da.PointToClient(ptScreen);
					Rectangle r = da.ClientRectangle;

					if (r.Contains(pt))
					{
						UIElement elem = da.ControlElement.ElementFromPoint(pt);

						if (elem != null)
						{
							ToolBase tool = (ToolBase)elem.GetContext(typeof(ToolBase));

							if (tool != null)
							{
								// clear display mode
								this.ImmediateToolTipDisplayMode = false;

								tool.DisplayToolTip();

								// Use the internal overload since it optimizes the call
								// for cases where the tool is the same one as before.
								//
								this.InternalSetActiveTool(tool, true, false);
							}
						}
					}
				}
			}
		}
		#endregion //RefreshActiveTool	

		#region RefreshEnteredElementsOnDockAreas
		internal void RefreshEnteredElementsOnDockAreas()
		{
			UltraToolbarsDockArea[] areas = this.GetDockAreas();

			if (null != areas)
			{
				for (int i = 0; i < areas.Length; i++)
				{
					ToolbarsManagerUtilities.RefreshLastElementEntered(areas[i]);
				}
			}

			foreach (FloatingToolbarWindowBase tool in this.FloatingWindows)
			{
				ToolbarsManagerUtilities.RefreshLastElementEntered(tool);

				// For non-null windows, the entered element of the window's own dock area is
				// refreshed as well.
				if (null != tool)
					ToolbarsManagerUtilities.RefreshLastElementEntered(tool.DockArea);
			}
		}
		#endregion //RefreshEnteredElementsOnDockAreas	

		#region RefreshStatusBar
		private void RefreshStatusBar()
		{
			// We only need to do this when the control
			// is sited.
			//
			if (this.IsDesignMode == false &&
				null != this.DockWithinContainer)
			{
				bool autoSense = false;
				string statusText = null;


				// While customizing, status bars receive empty text and auto-sense is off.
				if (this.Customizing)
					statusText = string.Empty;
				else
				{
					ToolBase hotTool = this.ActiveTool;

					if (null != hotTool && hotTool.ToolbarsManager == this)
					{
						statusText = hotTool.StatusTextResolved;
					}
					else
					{
						// When the active tool is missing or belongs to another manager, status
						// bars auto-sense and their text is left unchanged.
						autoSense = true;
					}
				}

				foreach (Control control in this.DockWithinContainer.Controls)
				{
					IStatusBar statusBar = control as IStatusBar;

					if (null != statusBar)
					{
						statusBar.AutoSense = autoSense;

						if (false == autoSense)
							statusBar.StatusText = statusText;

						statusBar.ToolbarsManager = this;
					}
				}
			}
		}
		#endregion //RefreshStatusBar	

		#region RefreshPreferredViewStyleOnSiblingComponents
		private void RefreshPreferredViewStyleOnSiblingComponents()
		{
			// Skipped until the component is initialized and the container has a handle.
			if (false == this.Initialized || this.DockWithinContainer == null || !this.DockWithinContainer.IsHandleCreated)
				return;

			foreach (Control control in this.DockWithinContainer.Controls)
			{
				IStatusBar statusBar = control as IStatusBar;

				if (null != statusBar)
					statusBar.ToolbarsManager = this;
			}

			// Need to set the tabbedMdiManager.ToolbarsManager.
			//
			if (this.dockWithinContainer is Form && !((Form)this.dockWithinContainer).IsMdiChild)
			{
				if (this.IsTabbedMdi || this.tabbedMdiManager != null)
				{
					if (this.tabbedMdiManager != null)
						this.tabbedMdiManager.ToolbarsManager = this;
				}
			}
		}
		#endregion //RefreshPreferredViewStyleOnSiblingComponents	

		#region RemoveToolbarFromDockArea
		internal void RemoveToolbarFromDockArea(UltraToolbar toolbar)
		{
			Debug.Assert(null != toolbar, "Toolbar not provided");

			if (toolbar.DockedPosition == DockedPosition.Floating)
			{
				FloatingToolbarWindowBase floatingWindow = this.GetFloatingWindow(toolbar);

				if (floatingWindow != null)
				{
					// Mouse capture moves to the target dock area before the floating window is
					// hidden, so the drag in progress keeps receiving input. The window is only
					// hidden here, not closed or disposed.
					if (this.IsToolbarBeingDragged(toolbar))
					{
						this.TransferToolbarDragMouseCapture(this.GetToolbarDockArea(toolbar));

						// The toolbar's hosted controls leave the floating window before it is
						// hidden.
						floatingWindow.DockArea.ReparentContainedControls(toolbar, false);

						// Checking for docked position is necessary since the
						// toolbar may not be a child of the floating toolbar window.
						//
						if (toolbar.DockedPosition == DockedPosition.Floating)
							this.DestroyPagerControlForToolbar(toolbar, floatingWindow.DockArea);


						// Form activation is attempted on the exception path as well, so the form
						// ends up activated whenever the active-form check fails.
						try
						{
							// If the floating window was the active one,
							// we need to activate the form.
							if (floatingWindow == ToolbarsManagerUtilities.ActiveForm)
								this.ActivateFormInternal();
						}
						catch
						{
							this.ActivateFormInternal();
						}

						floatingWindow.Hide();
					}
					else
					{
						// The floating location and size are recorded before removal so the
						// toolbar can be floated again at the same place and size.
						toolbar.InternalSetFloatingLocation(floatingWindow.Location);
						toolbar.InternalSetFloatingSize(floatingWindow.DockArea.Size);

						floatingWindow.DockArea.RemoveToolbar(toolbar);

						floatingWindow.Close();
						floatingWindow.Dispose();
					}
				}
			}
			else
			{
				// The DockedPosition value is used directly as the index into dockAreas for every
				// non-floating position.
				int i = (int)toolbar.DockedPosition;
				if (this.dockAreas[i] != null)
					this.dockAreas[i].RemoveToolbar(toolbar);
			}
		}
		#endregion // RemoveToolbarFromDockArea

		#region ResetLastGlassExtensionHeight
		/// <summary>
		/// CstGlassExtensionHeightDefault (-1) marks that no glass extension height has been
		/// recorded.
		/// </summary>
		internal void ResetLastGlassExtensionHeight()
		{
			this.lastGlassExtensionHeight = UltraToolbarsManager.CstGlassExtensionHeightDefault;
		}
        #endregion ResetLastGlassExtensionHeight

        #region ResetCachedResolvedStyle

        // Refresh the cached resolved style.
        //
        internal void ResetCachedResolvedStyle()
        {
            // Both the shared cached property values and the local flag are marked dirty, so the
            // next read recomputes the resolved style.
            StyleUtils.DirtyCachedPropertyVals(this);
            this.cachedResolvedStyleDirty = true;
        }
        #endregion //ResetCachedResolvedStyle	

        #region ResolveDesignerButtonAppearance

        // Resolve the values with the defaults that we want.
        //
        internal static void ResolveDesignerButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each default applies only when the property is requested and not already set. Its
            // bit is then cleared from requestedProps so later resolution does not override it.
            // Example: FontName|Cursor with Cursor already set yields "Tahoma" and leaves only
            // Cursor requested.
            if (0 != (requestedProps & AppearancePropFlags.FontName) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appearance.FontData.Name = "Tahoma";
                requestedProps &= ~AppearancePropFlags.FontName;
            }

            if (0 != (requestedProps & AppearancePropFlags.FontSize) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
            {
                appearance.FontData.SizeInPoints = 10;
                requestedProps &= ~AppearancePropFlags.FontSize;
            }

            if (0 != (requestedProps & AppearancePropFlags.FontBold) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
            {
                appearance.FontData.Bold = DefaultableBoolean.True;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

            if (0 != (requestedProps & AppearancePropFlags.ThemedElementAlpha) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha))
            {
                appearance.ThemedElementAlpha = Alpha.Transparent;
                requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageHAlign) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageVAlign) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextHAlign) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextVAlign) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.Cursor) && false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
            {
                appearance.Cursor = Cursors.Hand;
                requestedProps &= ~AppearancePropFlags.Cursor;
            }
        }
        #endregion //ResolveDesignerButtonAppearance	

        #region SetCurrentFormDisplayStyle

        /// <summary>
		/// Sets the current form display style.
		/// </summary>
		/// <param name="newValue"></param>
		private void SetCurrentFormDisplayStyle(FormDisplayStyle newValue)
		{
			// Returning on an unchanged value avoids a redundant ribbon relayout, a style-cache
			// reset and a FormDisplayStyleChanged event.
			if (this.currentFormDisplayStyle == newValue)
			{
				return;
			}

			// The field is stored before the ribbon is notified and the event is raised, so
			// anything that reads the current style during those calls sees the new value.
			this.currentFormDisplayStyle = newValue;

			if (this.ribbon != null)
			{
				// Notify the Ribbon of the style change.
				//
				this.ribbon.OnRibbonContainerResized();
				this.ribbon.OnFormCaptionChanged();
			}

			// Invalidate the cached resolved values
			//
			this.ResetCachedResolvedStyle();

			EventHandler eh = (EventHandler)this.Events[EVENT_FORMDISPLAYSTYLECHANGED];
			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}
		}
		#endregion // SetCurrentFormDisplayStyle


        #region ShouldActivateToolControlAndForm

        /// <summary>
		/// Indicates whether the toolbar's related control and form should be activated for the specified tool
		/// </summary>
		/// <param name="tool">The tool being activated</param>
		/// <returns>True if activate should take place</returns>
		internal static bool ShouldActivateToolControlAndForm(ToolBase tool)
		{
			// Task pane tools never activate the control and form, and neither do tools whose
			// manager is hosted in a WPF window.
			if (tool is TaskPaneTool)
				return false;

			if (tool != null && Infragistics.Win.WPFInteropUtilities.GetWpfWindow(tool.ToolbarsManagerInControl.DockWithinContainer) != null)
				return false;

			PopupControlContainerTool controlTool =
				tool as PopupControlContainerTool;

			// Anything other than a popup control container tool activates, including a null tool.
			if (null == controlTool)
				return true;

			// A hosted control that cannot take focus and has no children gives focus nothing to
			// land on, so activation is skipped.
			if (controlTool != null &&
				controlTool.Control != null &&
				!controlTool.Control.CanSelect &&
				!controlTool.Control.HasChildren)
				return false;

			return true;
		}
        #endregion //ShouldActivateToolControlAndForm	

        #region SynchronizeFormBorderStyle

        /// <summary>
		/// Sets the form's border style according to the utm's form display style.
		/// </summary>
		/// <param name="initializing"></param>
		internal void SynchronizeFormBorderStyle(bool initializing)
		{
			// Containers that are not forms are left untouched.
			if (this.dockWithinContainer is Form)
			{
				// Do not initialize Rounded forms unless allowed
				if (this.CanInitializeRoundedForm == false)
				{
					return;
				}

				FormDisplayStyle newDisplayStyle = this.FormDisplayStyleResolved;

				// If the display style needs to change, continue
				if (this.currentFormDisplayStyle == newDisplayStyle)
				{
					return;
				}

				// The Standard style reverts the form that the rounded style was applied to. That
				// form is held through a WeakReference so it can still be collected. Every other
				// style uses the current container form.
				Form immediateForm =
					// The standard style operates on the form the previous style was applied to
					(newDisplayStyle == FormDisplayStyle.Standard
						? (this.formDisplayStyleForm != null ? this.formDisplayStyleForm.Target as Form : null)
						: this.dockWithinContainer as Form);

				// Return if the form has no handle yet
				if (immediateForm.IsHandleCreated == false)
				{
					return;
				}

				// Captured before the style change, so the size restore below depends on the
				// design mode at entry.
				bool originallyNotDesignMode = !this.IsDesignMode;

				// Maintain the client size while the style is changed.
				Size currentFormClientSize = immediateForm.ClientSize;

				// Suppress layout until we are done
				immediateForm.SuspendLayout();

				switch (newDisplayStyle)
				{
					case FormDisplayStyle.RoundedFixed:
					case FormDisplayStyle.RoundedStandard:
					case FormDisplayStyle.RoundedResizable:
						{
							// The next step can force a late-binding permission error, so the
							// required permissions are verified inside the try/catch block.
							//

							PermissionSet permSet = new PermissionSet(null);
							permSet.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
							permSet.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));

							try
							{
								// The rounded branch verifies the permissions through the helper,
								// while the Standard branch asserts and then demands them. In both
								// branches a failure lands in the empty catch and the recorded
								// style is left unchanged.
								ToolbarsManagerUtilities.VerifyPermission(permSet);

								// CheckIfFormSubclasserNeeded can throw a late-binding permission error
								this.CheckIfFormSubclasserNeeded(ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(newDisplayStyle));

								// If there is a form subclasser, we call the methods to update the form
								// styles
								if (this.formSubClasser != null)
								{
									// Remove the spacing around the control.
									immediateForm.Padding = Padding.Empty;

									// We want to cache a weak reference to the form that the display style 
									// was applied to
									this.formDisplayStyleForm = new WeakReference(immediateForm);

									// Save off the style
									this.SetCurrentFormDisplayStyle(newDisplayStyle);

									// Update the clipping region for the glass
									this.UpdateFormRegion();

									// We want to extend the glass into the transparent regions of ribbon
									if (this.HasRibbon && this.Ribbon.VisibleResolved)
									{
										ISupportGlass ribbonContainer = this.Ribbon.RibbonContainer;
										if (ribbonContainer != null)
										{
											// Update ribbon container's transparent region.
											ribbonContainer.UpdateTransparentRegion();
										}

										// Extend the glass or remove it based on the style.
										//
										if (ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(newDisplayStyle))
											this.ExtendGlassIntoRibbon(immediateForm.Handle);
										else
											this.RemoveGlass(immediateForm.Handle);
									}
									else if (this.HasNavigationToolbar && this.NavigationToolbar.VisibleResolved)
									{
										ISupportGlass navigationToolbarContainer = this.NavigationToolbar.NavigationToolbarContainer;
										if (navigationToolbarContainer != null)
										{
											// Update navigation toolbar container's transparent region.
											navigationToolbarContainer.UpdateTransparentRegion();
										}

										// Extend the glass or remove it based on the style.
										//
										if (newDisplayStyle != FormDisplayStyle.RoundedFixed && this.IsGlassSupportedResolved)
											this.ExtendGlassIntoNavigationToolbar(immediateForm.Handle);
										else
											this.RemoveGlass(immediateForm.Handle);
									}

									this.DirtyAllElements();
									this.RefreshStatusBar();
									this.RefreshPreferredViewStyleOnSiblingComponents();

									// Re-check whether the form subclasser is still needed.
									this.CheckIfFormSubclasserNeeded();
								}
							}
							catch
							{
							}
							break;
						}
					case FormDisplayStyle.Standard:
						{
							// Only adjust the form style if not initializing. Initialization already provides
							// correct FormBorderStyle support.
							if (!initializing)
							{
								// The next step can force a late-binding permission error, so the
								// permissions are asserted inside the try/catch block.
								//
								PermissionSet permSet = new PermissionSet(null);

								permSet.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
								permSet.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));

								try
								{
									permSet.Assert();
									permSet.Demand();

									// CheckIfFormSubclasserNeeded can throw a late-binding permission error
									this.CheckIfFormSubclasserNeeded();

									// The standard style no longer needs the stored form.
									this.formDisplayStyleForm = null;

									// Save off the style
									this.SetCurrentFormDisplayStyle(newDisplayStyle);

									// Update the clipping region for the glass
									this.UpdateFormRegion();

									this.DirtyAllElements();
									this.RefreshStatusBar();

									// Remove the glass if applicable
									this.RemoveGlass(immediateForm.Handle);
								}
								catch
								{
								}
							}

							break;
						}
					default:
						{
							break;
						}
				}

				// If the style changes before the resume layout finishes, do not resume it.
				if (this.currentFormDisplayStyle == newDisplayStyle)
				{
					// In design mode, restore the size saved before the change.
					//
					if (false == originallyNotDesignMode)
					{
						// Standard restores the saved client area. The rounded styles assign the
						// saved client size as the form's outer Size.
						if (newDisplayStyle == FormDisplayStyle.Standard)
							immediateForm.ClientSize = currentFormClientSize;
						else
							immediateForm.Size = currentFormClientSize;
					}

					// Resume the layout
					immediateForm.ResumeLayout(true);
				}

				// Runs whether or not the switch succeeded.
				this.SynchronizeToolbarFormBorderStyle();

				this.HookGlowManager();

				this.InvalidateOverlayControl();
			}
		}
        #endregion //SynchronizeFormBorderStyle	

        #region ReparentControl

        /// <summary>
		/// Associates a control and its parent with a new tool and parent.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="newParent"></param>
		/// <param name="rootTool"></param>
		internal void ReparentControl(Control control, Control newParent, ToolBase rootTool)
		{
			// If the control has been disposed return
			if (control == null ||
                control.IsDisposed)
				return;

			// Retain the old location.
			this.ReparentControl(control, newParent, rootTool, control.Location);
		}
		#endregion //ReparentControl	
	}

	#endregion // Exposed Type(s)
}
