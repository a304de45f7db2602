/*
 * Resolves, for the toolbars manager, which image, dock area, UI element, accessible object or
 * tooltip state applies to a given tool, toolbar or situation. The image getters map an enum,
 * style or orientation onto a CachedBitmapIndex and defer to GetCachedBitmap. The dock-area
 * lookups dispatch on the toolbar's concrete type and otherwise fall back to the dockAreas array,
 * indexed by DockedPosition. GetUIElement walks quick-customize popups, floating and mini-toolbar
 * windows, the ribbon, the docked areas and finally every popup control, returning the first
 * GetDescendant hit. The top-left corner cache holds one Region keyed by a Point, and tooltip
 * hiding either just hides the shared tooltip or detaches it and disposes it, possibly deferred.
 */
namespace Infragistics.Win.UltraWinToolbars {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Reflection.Emit;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.VisualStyles;
    using Infragistics;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.Printing;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinMaskedEdit;
    using Infragistics.Win.Layout;
    using Infragistics.Win.Touch;
    using Infragistics.Win.Notifications;

    #region UltraToolbarsManager

    /// <summary>
    /// The UltraToolbarsManager is a Component used to complement a MainMenu with features beyond the standard MainMenu.
    /// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
                                                        Infragistics.Shared.IUltraLicensedComponent,
                                                        System.ComponentModel.ISupportInitialize, 
                                                        Infragistics.Win.UltraWinToolbars.IToolsCollectionOwner, 
                                                        System.ComponentModel.IExtenderProvider,
                                                        System.Windows.Forms.IMessageFilter,
                                                        Infragistics.Win.IImageListProvider,
                                                        Infragistics.Win.UltraWinToolbars.IPopupItemProvider,
                                                        Infragistics.Win.UltraWinToolbars.IToolbarsManager,
                                                        Infragistics.Shared.Serialization.ICodeDomSerializableEX,
                                                        Infragistics.Shared.Serialization.ICodeDomSerializable,
                                                        IValidatorClient, 
                                                        System.Configuration.IPersistComponentSettings,
                                                        IHandleUserPreferenceChanged,
                                                        INotificationBadgeSettingsOwner
                        { 

        /// <summary>
        /// Maps each of the three recent-history image kinds (Back, Forward, Selected) onto its
        /// navigation-toolbar cached bitmap. Any other enum value gets no bitmap.
        /// </summary>
        internal System.Drawing.Image GetRecentHistoryImage( RecentHistoryImageType imageType )
        {
            switch ( imageType )
            {
                // Navigation Toolbar Buttons
                case RecentHistoryImageType.Back:     return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.NavigationToolbarRecentHistoryBack );
                case RecentHistoryImageType.Forward:  return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.NavigationToolbarRecentHistoryForward );
                case RecentHistoryImageType.Selected: return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.NavigationToolbarRecentHistorySelected );
            }

            // Reached only for enum values without a case, so callers must be ready for a null
            // image.
            return null;
        }

        /// <summary>
        /// The resolved style picks the bitmap family: WindowsVista has its own set, and any other
        /// style chooses the 2003 variant when MSColors is non-null and the plain variant
        /// otherwise. For example, Back under a non-Vista style with MSColors set yields
        /// TaskPaneNavigationBack2003, and with MSColors null yields TaskPaneNavigationBack.
        /// </summary>
        internal System.Drawing.Image GetTaskPaneNavigationBitmap( TaskPaneNavigationToolType toolType )
        {
            if ( ToolbarStyle.WindowsVista == this.StyleResolved )
            {
                switch ( toolType )
                {
                    case TaskPaneNavigationToolType.Home:    return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationHomeWindowsVista );
                    case TaskPaneNavigationToolType.Back:    return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationBackWindowsVista );
                    case TaskPaneNavigationToolType.Forward: return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationForwardWindowsVista );
                }

                // The Vista branch returns here even for an unmatched type, so it never falls
                // through to the 2003 or plain lookups below.
                return null;
            }

            switch ( toolType )
            {
                // MSColors being non-null is the only test that selects the 2003 bitmaps; it is
                // checked separately in each case.
                case TaskPaneNavigationToolType.Home:    if ( null != this.MSColors ) return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationHome2003    ); return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationHome );
                case TaskPaneNavigationToolType.Back:    if ( null != this.MSColors ) return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationBack2003    ); return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationBack );
                case TaskPaneNavigationToolType.Forward: if ( null != this.MSColors ) return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationForward2003 ); return this.GetCachedBitmap( UltraToolbarsManager.CachedBitmapIndex.TaskPaneNavigationForward );
            }

            return null;
        }

        /// <summary>
        /// Returns the dockArea object associated with the current setting of 
        /// the docking location of Toolbars.  To get the dock area of a 
        /// particular toolbar, you must use the overload of this method
        /// that takes a toolbar as an argument. There can be no more than
        /// one dock area associated with each area of docking for toolbars.
        /// </summary>
        internal UltraToolbarsDockArea GetValidDockArea(DockedPosition dockedPosition)
        {
            // Returns the first non-null dock area whose DockedPosition equals the requested one.
            // Null slots are skipped, and null is returned when none matches.
            UltraToolbarsDockArea[] dockAreaCollection = this.GetDockAreas();

            for (int i = 0; i < dockAreaCollection.Length; i++)
            {
                UltraToolbarsDockArea dockArea = dockAreaCollection[i];

                if (dockArea != null)
                {
                    if (dockArea.DockedPosition == dockedPosition)
                        return dockArea;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the first four slots of dockAreas in index order and returns the control element
        /// of the first one that exists. The result therefore depends only on slot order, not on
        /// which dock area holds toolbars. Null when all four slots are empty.
        /// </summary>
        internal ControlUIElementBase GetDockAreaControlElement()
        {
            for (int i = 0; i < 4; i++)
            {
                if (this.dockAreas[i] != null)
                    return this.dockAreas[i].ControlElement;
            }

            return null;
        }

        /// <summary>
        /// Delegates to the shared Random instance; as with System.Random.Next, min is inclusive
        /// and max exclusive, equal bounds return min, and min greater than max throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal int GetNextRandomNumber(int min, int max)
        {
            return this.randomNumber.Next(min, max);
        }

        /// <summary>
        /// Returns the DockArea object associated with the specified
        /// toolbar.  This factors in the docked position of the tool,
        /// as well as whether the toolbar is floating. Will return
        /// null if there is no associated dock area.
        /// </summary>
        internal UltraToolbarsDockArea GetToolbarDockArea(UltraToolbarBase toolbarBase)
        {
            // Special toolbar types are tested first and each has a fixed home. Quick access
            // toolbars and ribbon tab toolbars both live in the ribbon container, the footer
            // toolbar in its application menu's footer area, mini toolbars in their own area and
            // navigation toolbars in their navigation container.
            QuickAccessToolbar qat = toolbarBase as QuickAccessToolbar;
            if (qat != null)
                return this.Ribbon.RibbonContainer;
            

            ApplicationMenuFooterToolbar applicationMenuFooterToolbar = toolbarBase as ApplicationMenuFooterToolbar;
            if (applicationMenuFooterToolbar != null)
                return applicationMenuFooterToolbar.ApplicationMenu.FooterDockArea;

            MiniToolbar miniToolbar = toolbarBase as MiniToolbar;
            if (null != miniToolbar)
                return miniToolbar.DockArea;

            RibbonTabItemToolbar rttist = toolbarBase as RibbonTabItemToolbar;
            if (rttist != null)
                return this.Ribbon.RibbonContainer;

            NavigationToolbar ntb = toolbarBase as NavigationToolbar;
            if (ntb != null)
                return ntb.NavigationToolbarContainer;

            // Only a plain UltraToolbar gets past this point; any other UltraToolbarBase subtype
            // not matched above yields null.
            UltraToolbar toolbar = toolbarBase as UltraToolbar;

            if (toolbar == null)
                return null;
            // A toolbar hosted inside a task pane toolbar resolves through its owner, so the
            // owner's type, floating state and docked position decide the result.
            if (toolbar.OwningTaskPaneToolbar != null)
                toolbar = toolbar.OwningTaskPaneToolbar;

            // A container-host toolbar belongs to the popup menu that tore it off. It returns that
            // menu's control container host, or null when the tearaway owner is not a
            // PopupMenuTool.
            if (toolbar.ToolbarType == ToolbarType.ControlContainerHostForPopupMenu)
            {
                PopupMenuTool menu = toolbar.TearawayToolOwner as PopupMenuTool;

                if (menu == null)
                    return null;

                return menu.ControlContainerHost;
            }

            // A floating toolbar uses its floating window's dock area and yields null while no
            // window is registered for it. A docked toolbar uses its DockedPosition, cast to int,
            // as the index into dockAreas.
            if (toolbar.DockedPosition == DockedPosition.Floating)
            {
                FloatingToolbarWindowBase floatingWindow = this.GetFloatingWindow(toolbar);

                if (floatingWindow == null)
                    return null;

                return floatingWindow.DockArea;
            }
            else
                return this.dockAreas[(int)toolbar.DockedPosition];
        }

        /// <summary>
        /// Image size depends on where the tool sits. Menu owners are tested first, so a tool owned
        /// by a menu gets the menu size even if the other tests would also match.
        /// </summary>
        internal System.Drawing.Size GetToolImageSize(ToolBase tool)
        {
            // This really shouldn't be encountered. But just in case.
            if ( null == tool )
                return System.Drawing.Size.Empty;

            // apply the appropriate image size based on the type of item the
            // tool is being added to...
            if ( tool.OwnerIsMenuInternal )
                return this.ImageSizeMenuResolved;

            // In an application menu area the area's resolved UseLargeImages setting chooses
            // between the large and small resolved sizes. Every other owner gets the toolbar image
            // size.
            if ( tool.OwnerIsApplicationMenuArea )
            {
                return tool.OwningApplicationMenuArea.SettingsResolved.UseLargeImagesResolved ? this.ImageSizeLargeResolved : this.ImageSizeSmallResolved;
            }

            return this.ImageSizeToolbarResolved;
        }

        /// <summary>
        /// Passing Default makes the overload below choose the image list from the toolbar flag
        /// alone.
        /// </summary>
        internal System.Drawing.Imaging.ColorMap GetTransparentColorMap(object image, bool toolbar)
        {
            return this.GetTransparentColorMap(image, toolbar, DefaultableBoolean.Default);
        }

        /// <summary>
        /// Builds a one-entry color remap that turns the resolved transparent color into
        /// Color.Transparent. Null means no remapping: the image is null, or the resolved color is
        /// already Transparent.
        /// </summary>
        internal System.Drawing.Imaging.ColorMap GetTransparentColorMap(object image, bool toolbar, DefaultableBoolean smallImageList)
        {
            if (image == null)
                return null;

            // Starts from the manager-wide resolved transparent color. Only an image list can
            // override it below.
            Color TransparentColor = this.ImageTransparentColorResolved; // default color
            ImageList imageList;

            // When the argument is an actual Image, no image list is involved and the default
            // color stands. Otherwise the image comes from a list, whose own TransparentColor may
            // take precedence.
            if (image is Image == false)
            {
                imageList = null;

                switch (smallImageList)
                {
                    // Small lists: the touch small list wins when touch metrics are enabled and it
                    // holds images. Next comes the non-empty small list, and as a last resort the
                    // large list, which may itself be null or empty.
                    case DefaultableBoolean.True:
                        if (this.TouchMetricsEnabledResolved && this.imageListTouchSmall != null &&
                            this.imageListTouchSmall.Images.Count > 0)
                        {
                            imageList = this.imageListTouchSmall;
                        }
                        else if (this.imageListSmall != null && this.imageListSmall.Images.Count > 0)
                            imageList = this.imageListSmall;
                        else
                            imageList = this.imageListLarge;
                        break;
                    // Mirror of the small case: touch large list, then a non-empty large list, and
                    // finally the small list.
                    case DefaultableBoolean.False:
                        if (this.TouchMetricsEnabledResolved && this.imageListTouchLarge != null &&
                            this.imageListTouchLarge.Images.Count > 0)
                        {
                            imageList = this.imageListTouchLarge;
                        }
                        else if (this.imageListLarge != null && this.imageListLarge.Images.Count > 0)
                            imageList = this.imageListLarge;
                        else
                            imageList = this.imageListSmall;
                        break;
                    // With no preference, the toolbar flag picks between the resolved toolbar and
                    // menu image lists.
                    default:
                        if (toolbar == true)
                            imageList = this.ImageListToolbarResolved;
                        else
                            imageList = this.ImageListMenuResolved;
                        break;
                }



                // A list whose TransparentColor is Transparent, or no list at all, leaves the
                // manager default in place.
                if (imageList != null && imageList.TransparentColor != Color.Transparent)
                    TransparentColor = imageList.TransparentColor;
            }

            // A Transparent key color means there is nothing to remap.
            if (TransparentColor == Color.Transparent)
                return null;

            // For example, if the resolved color is Magenta, the map has OldColor Magenta and
            // NewColor Transparent, so magenta pixels become transparent.
            ColorMap colorMap = new ColorMap();

            colorMap.NewColor = Color.Transparent;
            colorMap.OldColor = TransparentColor;

            return colorMap;
        }

        /// <summary>
        /// Same defaulting as the single-map overload: the toolbar flag picks the image list.
        /// </summary>
        internal System.Drawing.Imaging.ColorMap[] GetTransparentColorMapTable(object image, bool toolbar)
        {
            return this.GetTransparentColorMapTable(image, toolbar, DefaultableBoolean.Default);
        }

        /// <summary>
        /// Wraps the single map in the array form used for remap tables. A null map gives a null
        /// table rather than an empty array.
        /// </summary>
        internal System.Drawing.Imaging.ColorMap[] GetTransparentColorMapTable(object image, bool toolbar, DefaultableBoolean smallImageList)
        {
            ColorMap colorMap = this.GetTransparentColorMap(image, toolbar, smallImageList);

            return (colorMap == null) ? null : new ColorMap[] { colorMap };
        }

        /// <summary>
        /// Probes focus sources in a fixed order and returns the first hit: an in-edit tool's
        /// editor, the toolbar list menu, the current popup's active item, the focused ribbon item,
        /// and finally the focused active tool. Returns null whenever the form is inactive.
        /// </summary>
        internal System.Windows.Forms.AccessibleObject GetFocusedAccessibleObject()
        {
            // An inactive form reports no focused accessible object at all.
            if (!IsFormActiveInternal)
                return null;

            ToolBase tool = ActiveTool;

            // Get the tool if it has an editor
            if (tool != null && tool.Editor != null && tool.Editor.IsInEditMode && tool.AccessibilityObject.GetChildCount() > 0)
            {
                // Get the focued accessibility object for the tool
                System.Windows.Forms.AccessibleObject ao = tool.AccessibilityObject.GetChild(0);
                // Uses the first child of the tool's accessible object and asks it for its focused
                // descendant. A null at either step falls through to the later checks.
                if (ao != null)
                {
                    ao = ao.GetFocused();
                    if (ao != null)
                        return ao;
                }
            }

            // An open toolbar list menu reports its active item. With no active item the search
            // continues.
            if (IsToolbarListMenuAgentOpen)
            {
                MenuItemBase listBoxMenuItem = this.ToolbarListMenuAgent.ActiveMenuItem;
                if (listBoxMenuItem != null)
                    return listBoxMenuItem.AccessibilityObject;
            }

            // Get the current popup control
            PopupControlBase popup = this.CurrentPopupControl;
            // For the current popup, the menu agent's active item comes first. A gallery menu item
            // delegates to its own focused child, so the focused gallery entry is reported rather
            // than the gallery.
            if (popup != null)
            {
                // Get the menu agent for the popup control
                MenuAgentBase menuAgent = popup.MenuAgent;
                if (menuAgent != null)
                {
                    // Get the active menu item
                    MenuItemBase menuItem = menuAgent.ActiveMenuItem;
                    if (menuItem != null)
                    {
                        if (menuItem is GalleryToolMenuItem)
                            return menuItem.AccessibilityObject.GetFocused();
                        return menuItem.AccessibilityObject;
                    }
                    else if (menuAgent is RibbonMenuAgentBase)
                    {
                        // A ribbon menu agent with no active item reports its focused ribbon item.
                        // When that is null the whole search ends with null and never reaches the
                        // ribbon or active-tool checks.
                        if (((RibbonMenuAgentBase)menuAgent).ItemWithFocus == null)
                            return null;

                        return ((RibbonMenuAgentBase)menuAgent).ItemWithFocus.AccessibleObject;
                    }
                }
            }

            // Focus on the ribbon itself reports the ribbon's focused item, or null when it has
            // none.
            if (this.ObjectWithFocus is Ribbon)
            {
                if (this.Ribbon.ItemWithFocus == null)
                    return null;

                return this.Ribbon.ItemWithFocus.AccessibleObject;
            }

            // Without a tool owner holding capture, no tool can be considered focused.
            if (this.ToolOwnerWithCapture == null)
                return null;

            // Re-reads ActiveTool rather than reusing the local value from the editor check, and
            // reports the tool only if it actually has focus.
            tool = this.ActiveTool;
            if (tool != null && tool.HasFocus)
                return tool.AccessibilityObject;

            return null;
        }

        /// <summary>
        /// Linear search of the floating windows for the one hosting this toolbar, comparing by
        /// reference. Null when the window list field is null or no window matches.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.FloatingToolbarWindowBase GetFloatingWindow(UltraToolbar toolbar)
        {
            if (floatingWindows != null)
            {
                foreach (FloatingToolbarWindowBase window in this.FloatingWindows)
                {
                    if (window.Toolbar == toolbar)
                        return window;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a screen location for the toolbar's floating window and may update stored state
        /// along the way: the capture point during a drag, or the toolbar's floating location on
        /// first placement.
        /// </summary>
        internal System.Drawing.Point GetFloatingWindowLocation(UltraToolbar toolbar)
        {
            // First check to see if the toolbar being dragged is the same as the location
            // we've been asked about.  This usually means the toolbar has just been moved
            // to a floating position, but really isn't floating yet.  We want the new
            // window to be placed under the point in the same relative location as that
            // point was on the dragged toolbar when the drag operation was initiated.
            System.Drawing.Point floatingLocation = Point.Empty;

            // During a drag, the current mouse position is recorded in toolbarCapturePoint and
            // then shifted back by the drag offset. For example, the mouse at (500,300) with an
            // offset of (20,8) places the window at (480,292).
            if (toolbar == this.toolbarBeingDragged)
            {
                floatingLocation = System.Windows.Forms.Control.MousePosition;
                this.toolbarCapturePoint = floatingLocation;

                floatingLocation.Offset(-this.toolbarDragOffset.X, -this.toolbarDragOffset.Y);
            }
            else
            {
                // A stored floating location is used as is. Only Point.Empty triggers computing a
                // default position.
                floatingLocation = toolbar.FloatingLocation;

                if (floatingLocation == Point.Empty)
                {
                    ContainerControl parent = this.FindContainer();

                    // A default is computed only when the container exists, is alive and has a
                    // handle. Otherwise Point.Empty is returned and nothing is stored.
                    if (parent != null && !parent.IsDisposed && !parent.Disposing && parent.IsHandleCreated)
                    {
                        System.Drawing.Point parentLocation = parent.PointToScreen(Point.Empty);

                        // Places the window one third of the way into the container. For example,
                        // a container at screen (100,100) sized 900x600 starts at (400,300).
                        parentLocation.X += parent.Size.Width / 3;
                        parentLocation.Y += parent.Size.Height / 3;

                        // Make sure we are not overlapping toolbars
                        int floatingWindowCount = this.FloatingWindows.Count;

                        // Staggers by the number of existing floating windows times the caption
                        // height plus 2 on both axes, so new windows cascade instead of stacking
                        // exactly on top of each other.
                        parentLocation.X += floatingWindowCount * (FloatingToolbarCaptionHeight + 2);
                        parentLocation.Y += floatingWindowCount * (FloatingToolbarCaptionHeight + 2);

                        floatingLocation = parentLocation;
                        // Persists the computed point, so later calls return it directly and do
                        // not cascade again as the window count changes.
                        toolbar.InternalSetFloatingLocation(floatingLocation);
                    }
                }
            }

            return floatingLocation;
        }

        /// <summary>
        /// Unlike the focused variant, only an in-edit tool editor is consulted here; menus and the
        /// ribbon never contribute a selected object. Null when the form is inactive or nothing is
        /// selected.
        /// </summary>
        internal System.Windows.Forms.AccessibleObject GetSelectedAccessibleObject()
        {
            if (!IsFormActiveInternal)
                return null;

            ToolBase tool = ActiveTool;

            // Get the tool if it has an editor
            if (tool != null && tool.Editor != null && tool.Editor.IsInEditMode && tool.AccessibilityObject.GetChildCount() > 0)
            {
                // Get the selected accessibility object for the tool
                System.Windows.Forms.AccessibleObject ao = tool.AccessibilityObject.GetChild(0);
                if (ao != null)
                {
                    // GetSelected on the editor's accessible child; a null result falls through to
                    // the final null.
                    ao = ao.GetSelected();
                    if (ao != null)
                        return ao;
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses one of four 2003 quick-customize bitmaps from the toolbar's orientation and the
        /// manager's useLargeImagesOnToolbar flag. The initial value is overwritten on every
        /// branch.
        /// </summary>
        internal System.Drawing.Image GetQuickCustomize2003Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzSmall2003;

            if (toolbar.IsVertical)
            {
                if (this.useLargeImagesOnToolbar)
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeVertLarge2003;
                else
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeVertSmall2003;
            }
            else
            {
                if (this.useLargeImagesOnToolbar)
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzLarge2003;
                else
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzSmall2003;
            }

            return this.GetCachedBitmap(cachedBitmap);
        }
        /// <summary>
        /// Same orientation-by-size selection as the non-bumped version, using the bumped bitmap
        /// set.
        /// </summary>
        internal System.Drawing.Image GetQuickCustomizeBumped2003Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003;

            if (toolbar.IsVertical)
            {
                if (this.useLargeImagesOnToolbar)
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003;
                else
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003;
            }
            else
            {
                if (this.useLargeImagesOnToolbar)
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzBumpedLarge2003;
                else
                    cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003;
            }

            return this.GetCachedBitmap(cachedBitmap);
        }

        /// <summary>
        /// The toolbar argument is not consulted: the 2007 style always uses the small horizontal
        /// customize bitmap.
        /// </summary>
        internal System.Drawing.Image GetCustomize2007Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.CustomizeHorzSmall2007;

            return this.GetCachedBitmap(cachedBitmap);
        }
        /// <summary>
        /// Likewise ignores the toolbar and always returns the small horizontal bumped 2007 bitmap.
        /// </summary>
        internal System.Drawing.Image GetCustomizeBumped2007Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.CustomizeHorzBumpedSmall2007;

            return this.GetCachedBitmap(cachedBitmap);
        }

        /// <summary>
        /// Ignores the toolbar and always returns the small horizontal bumped 2010 bitmap.
        /// </summary>
        internal System.Drawing.Image GetCustomizeBumped2010Bitmap(UltraToolbarBase toolbar)
        {
            CachedBitmapIndex cachedBitmap = UltraToolbarsManager.CachedBitmapIndex.CustomizeHorzBumpedSmall2010;

            return this.GetCachedBitmap(cachedBitmap);
        }

        /// <summary>
        /// Returns the root tool in a tool heirarchy.
        /// </summary>
        internal ToolBase GetRootTool(ToolBase tool)
        {
            // The tool must not be null. MDI merge tools resolve through MergedTools, except popup
            // menus already replaced by the MDI child's menu, which take the plain Tools lookup
            // below.
            if (tool.IsMdiMergeTool)
            {
                PopupMenuTool menu = tool as PopupMenuTool;

                if (menu == null || !menu.IsReplacedByMdiChildMenu)
                {
                    // tool might have UnderlyingToolTypeID set in which case we need to
                    // use that to lookup the root tool from MergedTools as root tool that's
                    // stored in MergedTools is the original tool.
                    // 
                    ToolTypeID toolTypeID = tool.UnderlyingToolTypeID;

                    // If tool is new tool created directly by the user with Key of say
                    // "NewButtonTool" fort example and it is also a merge tool, then what
                    // MergedTools[] will have is "NewButtonTool1" with the type 
                    // MergeGroupTool. So we need to pass in the actual ButtonTool type.
                    // If we don't then we will unecessarily keep re-getting back the roots
                    // for the newly added tool.
                    // 
                    if (null == toolTypeID)
                        toolTypeID = ToolTypeID.GetToolTypeIDFromType(tool.GetType());

                    // The lookup pairs the tool's lowercase interned key with the resolved type
                    // ID, so tools sharing a key but differing in type resolve separately.
                    return this.MergedTools[((Infragistics.Shared.IKeyedSubObjectEx)tool).KeyLowercaseInterned, toolTypeID];
                }
            }

            // Non-merge tools, and replaced merge menus, are looked up in Tools by key. A missing
            // key yields null.
            int index = this.Tools.IndexOf(tool.Key);

            if (index >= 0)
            {
                return this.Tools[index];
            }

            return null;
        }

        /// <summary>
        /// Null when no pager list has been created yet, or when the stored entry for the toolbar
        /// is not an UltraPagerContentControl.
        /// </summary>
        internal Infragistics.Win.Pager.UltraPagerContentControl GetToolbarPagerControl(UltraToolbar toolbar)
        {
            if (this.toolbarPagerControlsList == null)
                return null;

            return this.toolbarPagerControlsList[toolbar] as Infragistics.Win.Pager.UltraPagerContentControl;
        }


        /// <summary>
        /// The cache owns its Region, so clearing disposes it before dropping the reference.
        /// </summary>
        internal void ClearTopLeftCornerRegionCache()
        {
            if (this.topLeftCornerRegionCache != null)
            {
                this.topLeftCornerRegionCache.Dispose();
                this.topLeftCornerRegionCache = null;
            }
        }
        /// <summary>
        /// Returns the cached region only on an exact location match. Since the cache still owns
        /// the region, a caller that disposes it would invalidate the cache.
        /// </summary>
        internal Region GetTopLeftCornerRegionCache(Point newLocation)
        {
            if (newLocation == this.topLeftCornerLocationCache)
                return this.topLeftCornerRegionCache;

            return null;
        }
        /// <summary>
        /// Disposes the previously cached region before storing the new one, and the cache takes
        /// ownership of newRegion. Order matters: storing first would leak the old region.
        /// </summary>
        internal void SetTopLeftCornerRegionCache(Point newLocation, Region newRegion)
        {
            this.ClearTopLeftCornerRegionCache();


            this.topLeftCornerLocationCache = newLocation;
            this.topLeftCornerRegionCache = newRegion;
        }

        /// <summary>
        /// Helper method that can be used to get a key identifier for the DropDownForm.
        /// </summary>
        /// <param name="agent">The menu agent of the DropDownForm from whose properties a
        /// identifier is to be constructed.</param>
        /// <returns>A string that can be used to uniquely identify a DropDownForm.</returns>
        internal string GetIdentifierForDropDownForm(MenuAgentBase agent)
        {
            // Builds the label as caption, falling back to tooltip text and then the tool key,
            // followed by the form's index in PopupControls. For example, a popup captioned File
            // at index 2 gives "File - 2".
            if (null == agent)
                return string.Empty;

            // Both the popup tool and its control are required. If either is missing, or the
            // control is not in PopupControls, the result is an empty string.
            PopupToolBase popupTool = agent.PopupTool;
            PopupControlBase popupControl = agent.PopupControl;
            if (null != popupTool && null != popupControl)
            {
                int dropDownFormIndex = this.PopupControls.IndexOf(popupControl);

                if (dropDownFormIndex >= 0) // Avoid any exceptions.
                {
                    string key = popupTool.CaptionResolved;
                    if (string.IsNullOrEmpty(key))
                    {
                        key = popupTool.ToolTipTextResolved;
                        if (string.IsNullOrEmpty(key))
                        {
                            key = popupTool.Key;
                        }
                    }
                    return string.Format("{0} - {1}", key, dropDownFormIndex);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Width defaults to 3, or 5 when the toolbar's resolved grab handle style is Office2013.
        /// That custom value is only supplied when no cached value exists yet; after caching, the
        /// cached value is reused whichever toolbar asks.
        /// </summary>
        internal int GetResolvedHorizontalToolbarGrabHandleWidth(UltraToolbarBase toolbarBase)
        {
            // Special case for Office 2013 style.
            int customHandleWidth = 3;
            UltraToolbar toolbar = toolbarBase as UltraToolbar;
            if (toolbar != null && toolbar.SettingsResolved.GrabHandleStyleResolved == GrabHandleStyle.Office2013)
                customHandleWidth = 5;

            object tmpHorizontalToolbarGrabHandleWidth;

            // The value comes from the style cache when present, otherwise it is computed from the
            // horizontalToolbarGrabHandleWidth field and the custom width and then cached.
            if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.HorizontalToolbarGrabHandleWidth, out tmpHorizontalToolbarGrabHandleWidth))
                tmpHorizontalToolbarGrabHandleWidth = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.HorizontalToolbarGrabHandleWidth, this.horizontalToolbarGrabHandleWidth, 0, customHandleWidth);

            // Touch metrics only enlarge the handle. For example, a cached 5 against a touch
            // minimum of 20 returns 20, while a cached value above the minimum is kept.
            if (this.TouchMetricsEnabledResolved)
            {
                int horizontalToolbarGrabHandleWidth = (int)tmpHorizontalToolbarGrabHandleWidth;
                Size touchSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(this.DockWithinContainer, TouchElementSizes.Minimum);
                return Math.Max(horizontalToolbarGrabHandleWidth, touchSize.Width);
            }

            return (int)tmpHorizontalToolbarGrabHandleWidth;
        }

        /// <summary>
        /// Vertical counterpart of the width method: 3 by default, 5 for Office2013, taken from the
        /// style cache or computed and cached from the verticalToolbarGrabHandleHeight field.
        /// </summary>
        internal int GetResolvedVerticalToolbarGrabHandleHeight(UltraToolbarBase toolbarBase)
        {
            // Special case for Office 2013 style.
            int customHandleHeight = 3;
            UltraToolbar toolbar = toolbarBase as UltraToolbar;
            if (toolbar != null && toolbar.SettingsResolved.GrabHandleStyleResolved == GrabHandleStyle.Office2013)
                customHandleHeight = 5;

            object tmpVerticalToolbarGrabHandleHeight;

            if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.VerticalToolbarGrabHandleHeight, out tmpVerticalToolbarGrabHandleHeight))
                tmpVerticalToolbarGrabHandleHeight = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.VerticalToolbarGrabHandleHeight, this.verticalToolbarGrabHandleHeight, 0, customHandleHeight);

            // Under touch metrics the cached value is raised to at least the touch minimum element
            // size reported for the dock container.
            if (this.TouchMetricsEnabledResolved)
            {
                int verticalToolbarGrabHandleHeight = (int)tmpVerticalToolbarGrabHandleHeight;
                Size touchSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(this.DockWithinContainer, TouchElementSizes.Minimum);
                return Math.Max(verticalToolbarGrabHandleHeight, touchSize.Width);
            }

            return (int)tmpVerticalToolbarGrabHandleHeight;
        }

        /// <summary>
        /// Finds a UI element of the given type for the context by trying the likeliest host first
        /// and widening the search. The order is quick customize, floating or docked host, ribbon,
        /// all dock areas, and finally every popup control. The first GetDescendant hit wins.
        /// </summary>
        internal UIElement GetUIElement(Type type, object context)
        {
            UIElement childElement = null;

            // The context is cast to every supported kind at once. A PopupMenuTool is also a
            // ToolBase, so a popup menu context takes the tool path below.
            ToolBase tool = context as ToolBase;
            UltraToolbarBase toolbar = context as UltraToolbarBase;
            PopupMenuTool menu = context as PopupMenuTool;
            RibbonGroup group = context as RibbonGroup;

            if (tool != null)
            {
                // In an MDI-merged child, a tool attached to a parent tool is searched for in the
                // parent manager, using the parent's tool as context.
                if (this.mdiParentManager != null && this.IsMdiMerged &&
                    null != tool.AttachedParentTool)
                {
                    return this.mdiParentManager.GetUIElement(type, tool.AttachedParentTool);
                }

                // For a tool context, its owning toolbar, menu and ribbon group replace the casts
                // above. These may be null, which skips the matching sections.
                toolbar = tool.OwningToolbarInternal;
                menu = tool.OwningMenuInternal;
                group = tool.OwningRibbonGroup;
            }

            if (toolbar != null)
            {
                #region Toolbar
                // When any root toolbar's quick customize tool is open or opening, its
                // bumped-tools row is searched first and then its popup element.
                if (toolbar.RootToolbars != null)
                {
                    QuickCustomizeToolBase quickCustomizeTool = null;
                    for (int i = 0; i < toolbar.RootToolbars.Length; i++)
                    {
                        if (toolbar.RootToolbars[i].QuickCustomizeTool != null)
                        {
                            if (toolbar.RootToolbars[i].QuickCustomizeTool.IsOpen || toolbar.RootToolbars[i].QuickCustomizeTool.IsOpening)
                            {
                                quickCustomizeTool = toolbar.RootToolbars[i].QuickCustomizeTool;
                                break;
                            }
                        }
                    }

                    if (quickCustomizeTool != null)
                    {
                        QuickCustomizeAgentBase menuAgent = (QuickCustomizeAgentBase)quickCustomizeTool.MenuAgent;
                        UltraToolbarsDockArea bumpedRow = menuAgent.BumpedToolsDockArea;
                        if (bumpedRow != null)
                        {
                            childElement = bumpedRow.ControlElement.GetDescendant(type, context);
                            if (childElement != null)
                                return childElement;
                        }

                        QuickCustomizePopupControl popup = quickCustomizeTool.MenuAgent.PopupControl as QuickCustomizePopupControl;

                        if (popup != null)
                        {
                            QuickCustomizePopupControlUIElement popupElement = popup.UIElement;

                            if (popupElement != null)
                            {
                                childElement = popupElement.GetDescendant(type, context);
                                if (childElement != null)
                                    return childElement;
                            }
                        }
                    }
                }

                // MiniToolbar search: the design-time window is used whenever a mini toolbar
                // designer exists. The search stops with null if the window or its dock area is
                // missing, and never reaches the general sections below.
                if (toolbar.IsFloating)
                {
                    if (toolbar is MiniToolbar)
                    {
                        // If we're in design-time, we want to return the design-time MiniToolbar window
                        MiniToolbarWindow miniToolbarWindow;
                        if (miniToolbarDesigner != null)
                            miniToolbarWindow = miniToolbarDesigner.MiniToolbarWindow;
                        else
                            miniToolbarWindow = ((MiniToolbar)toolbar).Window;

                        if (miniToolbarWindow == null)
                            return null;

                        UltraToolbarsDockArea dockArea = miniToolbarWindow.DockArea;
                        if (dockArea == null)
                            return null;

                        childElement = dockArea.ControlElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;

                        childElement = miniToolbarWindow.UIElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;

                        return null;
                    }
                    // Other floating toolbars search their floating window's dock area, then the
                    // window's own element. A miss falls through to the general search.
                    FloatingToolbarWindowBase floatingWindow = this.GetFloatingWindow(toolbar as UltraToolbar);
                    if (floatingWindow != null)
                    {
                        childElement = floatingWindow.DockArea.ControlElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;

                        childElement = floatingWindow.UIElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;
                    }
                }
                else
                {
                    // A docked UltraToolbar searches the dock area at its DockedPosition first.
                    UltraToolbar actualToolbar = toolbar as UltraToolbar;
                    if (actualToolbar != null && dockAreas[(int)actualToolbar.DockedPosition] != null)
                    {
                        childElement = dockAreas[(int)actualToolbar.DockedPosition].ControlElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;
                    }

                    // A quick access toolbar is searched only in the ribbon container's main
                    // element, and that result, even null, ends the search.
                    if (toolbar is QuickAccessToolbar)
                    {
                        IUltraControlElement ribbonContainerElement = this.Ribbon.RibbonContainer;
                        if (ribbonContainerElement != null && ribbonContainerElement.MainUIElement != null)
                            childElement = ribbonContainerElement.MainUIElement.GetDescendant(type, context);
                        return childElement;
                    }

                    // Ribbon tab toolbars search the auto-hide popup's dock area while that popup
                    // is open, otherwise the ribbon container. The result is returned even when
                    // null.
                    if (toolbar is RibbonTabItemToolbar)
                    {
                        UltraToolbarsDockArea ribbonDockArea = this.Ribbon.RibbonContainer;
                        if (this.Ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide &&
                            this.Ribbon.IsAutoHidePopupOpen)
                        {
                            ribbonDockArea = this.Ribbon.AutoHideMenuAgent.DockArea;
                        }

                        IUltraControlElement ribbonControlElement = ribbonDockArea;

                        if (ribbonControlElement != null && ribbonControlElement.MainUIElement != null)
                            childElement = ribbonControlElement.MainUIElement.GetDescendant(type, context);

                        return childElement;
                    }

                    // The footer toolbar lives inside the application menu popup, so only
                    // ApplicationMenuControl popups are searched. A miss continues to the general
                    // sections.
                    if (toolbar is ApplicationMenuFooterToolbar)
                    {
                        foreach (PopupControlBase popup in this.PopupControls)
                        {
                            if (popup is ApplicationMenuControl)
                            {
                                childElement = popup.ControlElement.GetDescendant(type, context);
                                if (childElement != null)
                                    return childElement;
                            }
                        }
                    }
                }
                #endregion
            }

            // Ribbon group content is sought in the active ribbon area, the auto-hide popup when
            // open, and then in any ribbon menu popups.
            if (group != null)
            {
                #region RibbonGroup
                // The assumption here is that all ribbon elements live in the ribbon
                // container.
                UltraToolbarsDockArea ribbonDockArea = this.Ribbon.RibbonContainer;
                if (this.Ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide &&
                    this.Ribbon.IsAutoHidePopupOpen)
                {
                    ribbonDockArea = this.Ribbon.AutoHideMenuAgent.DockArea;
                }

                IUltraControlElement ribbonControlElement = ribbonDockArea;
                if (ribbonDockArea != null)
                    childElement = ribbonControlElement.MainUIElement.GetDescendant(type, context);
                if (childElement != null)
                    return childElement;

                // look for popup items
                for (int i = 0; i < this.PopupControls.Count; i++)
                {
                    // Only RibbonMenuControl popups are checked here; every popup is checked again
                    // in the final loop.
                    PopupControlBase popup = this.PopupControls[i];

                    if (popup is RibbonMenuControl)
                    {
                        childElement = popup.ControlElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;
                    }
                }
                #endregion
            }

            // Without a menu context, all four dock areas are searched, then the auto-hide ribbon
            // popup when open, then every floating window.
            if (menu == null)
            {
                #region DockAreas
                // Currently not making any distinction between normal and task pane toolbars.
                for (int i = 0; i < 4; i++)
                {
                    if (dockAreas[i] != null)
                    {
                        childElement = dockAreas[i].ControlElement.GetDescendant(type, context);
                        if (childElement != null)
                            return childElement;
                    }
                }
                // Reads the ribbon field rather than the property, so a manager without a ribbon
                // skips this step through the null check.
                Ribbon backwardsCompatRibbon = this.ribbon;
                if (backwardsCompatRibbon != null &&
                    backwardsCompatRibbon.DisplayModeResolved == RibbonDisplayMode.AutoHide &&
                    backwardsCompatRibbon.IsAutoHidePopupOpen)
                {
                    childElement = backwardsCompatRibbon.AutoHideMenuAgent.DockArea.ControlElement.GetDescendant(type, context);
                    if (childElement != null)
                        return childElement;
                }

                // look for elements in a floating window
                foreach (FloatingToolbarWindowBase w in this.FloatingWindows)
                {
                    childElement = w.DockArea.ControlElement.GetDescendant(type, context);
                    if (childElement != null)
                        return childElement;
                }
                #endregion // DockAreas
            }

            // look for elements in popup controls
            foreach (PopupControlBase popup in this.PopupControls)
            {
                // Final fallback: each popup's own element, then a task pane container hosted as
                // its first control, either directly or as the first control inside an
                // UltraPanel's client area.
                if (popup != null)
                {
                    childElement = popup.ControlElement.GetDescendant(type, context);

                    if (null != childElement)
                        return childElement;

                    // If the first control is a dock area or task pane, see if its first control
                    // is a task pane
                    if (popup.Controls.Count > 0)
                    {
                        #region Task Pane Container
                        // If there's a TaskPaneContainer on a popup, we want
                        // to return that.
                        if (popup.Controls[0] is UltraToolbarsDockArea ||
                            popup.Controls[0] is Infragistics.Win.Misc.UltraPanel)
                        {
                            // The cast covers the direct case; the panel branch below handles a
                            // dock area nested one level inside an UltraPanel.
                            UltraToolbarsDockArea taskPaneContainer = popup.Controls[0] as UltraToolbarsDockArea;

                            if (taskPaneContainer == null)
                            {
                                Infragistics.Win.Misc.UltraPanel panel = popup.Controls[0] as Infragistics.Win.Misc.UltraPanel;

                                if (panel != null && panel.ClientArea.Controls.Count > 0)
                                    taskPaneContainer = panel.ClientArea.Controls[0] as UltraToolbarsDockArea;
                            }

                            if (taskPaneContainer != null)
                            {
                                UltraToolbarsDockArea dockArea = taskPaneContainer;

                                childElement = dockArea.ControlElement.GetDescendant(type, context);

                                if (null != childElement)
                                    return childElement;
                            }
                        }
                        #endregion // Task Pane Container
                    }
                }
            }
            // Every non-null hit has already been returned, so reaching here means null.
            return childElement;
        }
        #region DisposeToolTipHelper

        /// <summary>
        /// For ribbon group tools, stops the delay timer and clears the immediate display flag, so
        /// the tooltip is disposed rather than merely hidden and does not reappear after being
        /// dismissed.
        /// </summary>
        internal void HideToolTip(ToolBase tooltipTool)
        {
            if (tooltipTool != null && tooltipTool.OwnerIsRibbonGroup)
            {
                // We don't want the tooltip to get shown when the user has dismissed it.
                if (this.toolTipDisplayModeDelayTimer != null)
                    this.toolTipDisplayModeDelayTimer.Enabled = false;
                this.immediateToolTipDisplayMode = false;
            }

            // The flag is read after the ribbon group reset above, so the reset can change whether
            // the tooltip is disposed.
            this.HideToolTip(!this.ImmediateToolTipDisplayMode);
        }

        /// <summary>
        /// Disposes the tooltip unless immediate tooltip display mode is active, in which case it
        /// is only hidden and kept for reuse.
        /// </summary>
        internal void HideToolTip()
        {
            this.HideToolTip(!this.ImmediateToolTipDisplayMode);
        }

        /// <summary>
        /// When dispose is false, the tooltip is only hidden and stays assigned for reuse. When
        /// true, the field is cleared first, the tooltip hidden, and disposal deferred through
        /// BeginInvoke when the dock container has a live handle, or done directly otherwise.
        /// </summary>
        private void HideToolTip(bool dispose)
        {
            if (this.toolTip != null)
            {
                // Tells the key tip manager that no tooltip is showing, whether the tooltip is
                // hidden or disposed.
                if (this.HasRibbon && this.Ribbon.HasKeyTipManager)
                {
                    this.Ribbon.KeyTipManager.DisplayingToolTip = false;
                }

                Infragistics.Win.ToolTip toolTipToDispose = this.toolTip;

                if (!dispose)
                {
                    toolTipToDispose.Hide();
                    return;
                }
                // Clearing the field before hiding means any later call sees no tooltip and will
                // not touch the instance being disposed.
                this.toolTip = null;

                toolTipToDispose.Hide();

                // Deferral needs a container that exists, is not disposing or disposed, and has a
                // handle; any of these failing falls back to immediate disposal.
                if (this.DockWithinContainer != null &&
                    !this.DockWithinContainer.Disposing &&
                    !this.DockWithinContainer.IsDisposed &&
                    this.DockWithinContainer.IsHandleCreated)
                {
                    // If the tooltip is active, disposing it can cause GPF as well.
                    // 
                    this.DockWithinContainer.BeginInvoke(new DisposeToolTipDelegate(DisposeToolTipHelper), new object[] { toolTipToDispose });
                }
                else
                {
                    DisposeToolTipHelper(toolTipToDispose);
                }
            }
        }
        #endregion DisposeToolTipHelper

        /// <summary>
        /// Shows the import dialog modally, owned by the container found for this manager.
        /// </summary>
        internal void ImportMainMenu()
        {
            ImportMainMenuDialog dialog = new ImportMainMenuDialog(this);

            dialog.ShowDialog(this.FindContainer());
        }

        /// <summary>
        /// Same modal pattern as the main menu import, for the toolbar controls import dialog.
        /// </summary>
        internal void ImportToolbarControls()
        {
            ImportToolbarControlsDialog dialog = new ImportToolbarControlsDialog(this);

            dialog.ShowDialog(this.FindContainer());
        }

        /// <summary>
        /// Exposes the component's protected GetService to internal callers.
        /// </summary>
        internal object InternalGetService(Type service)
        {
            return this.GetService(service);
        }

        /// <summary>
        /// Forwards to the four-argument overload with its final flag set to false.
        /// </summary>
        internal void InternalSetActiveTool(ToolBase tool, bool setOn, bool clearToolBeingEdited)
        {
            this.InternalSetActiveTool(tool, setOn, clearToolBeingEdited, false);
        }
    }

    #endregion
}
