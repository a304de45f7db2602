/*
 * Internal helpers for a toolbar tool. They place key tips, build and reuse button UI elements,
 * measure caption text, copy settings from another tool, resolve visibility, test mnemonics and
 * shortcuts, and react to activation and MDI merging. The shared-props and instance-props setters
 * keep each SubObjectPropChanged subscription in step with the object currently held.
 * InitializeFrom, InternalSetUnderlyingTool and MergeWithChildInstanceTool all assign those
 * objects through these setters. Several methods work on ToolBeingDisplayed rather than on this
 * instance, so a tool shown through another instance measures and reports through that instance.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Returns the screen point and alignment for this tool's key tip. When the displayed tool
        /// has no UI element, it returns an empty point with TopLeft alignment. The vertical
        /// position is settled first, based on the kind of owner. The horizontal position is
        /// settled afterwards unless a large ribbon tool already chose it.
        /// </summary>
        internal virtual void GetKeyTipLocationInfo(out System.Drawing.Point location, out System.Drawing.ContentAlignment alignment)
        {
            location = System.Drawing.Point.Empty;
            alignment = System.Drawing.ContentAlignment.TopLeft;

            ToolBase tool = ToolBeingDisplayed;
            UIElement element = tool.UIElement;
            if (element == null)
                return;

            // The element's rectangle is in its control's client coordinates, so it is converted
            // to screen coordinates before any position is taken from it.
            System.Drawing.Rectangle screenRect = element.Control.RectangleToScreen(element.Rect);
            int y = screenRect.Y;
            // int.MinValue marks that no x has been chosen yet. Only the large ribbon-group branch
            // sets x before the fallback check further down.
            int x = int.MinValue;

            if (tool.OwnerIsMenu || tool.OwnerIsApplicationMenuArea || tool.OwningToolbarInternal is ApplicationMenuFooterToolbar || tool.IsOnBackStage)
            {
                // Menu-like owners centre the tip vertically on the element. For example, Top 100
                // and Bottom 120 give y = 110.
                y = (screenRect.Top + screenRect.Bottom) / 2;
            }
            else if (tool.OwnerIsRibbonGroup)
            {
                RibbonGroup group = tool.OwningRibbonGroup;
                // When there is no current layout, y stays at the element's top and the alignment
                // stays TopLeft.
                RibbonGroupLayoutItem layoutItem = group.GetCurrentToolLayout(false);
                if (layoutItem != null)
                {
                    // For ribbon-group tools, y comes from the group's key-tip centre line for the
                    // row the tool is laid out in, not from the element's own rectangle.
                    y = group.GetKeyTipCenterLine(layoutItem.GetKeyTipToolRowNumber(tool));
                    if (tool.CurrentToolSizeInfo.Equals(RibbonToolSizeInfo.Large))
                    {
                        // Large ribbon tools centre the tip on the whole element. For example,
                        // Left 40 and Right 80 give x = 60.
                        x = (screenRect.Left + screenRect.Right) / 2;
                        alignment = System.Drawing.ContentAlignment.MiddleCenter;
                    }
                    else
                    {
                        alignment = System.Drawing.ContentAlignment.MiddleLeft;
                    }
                }
            }

            // Fallback horizontal placement for every case that did not set x above.
            if (x == int.MinValue)
            {
                // The image rectangle is taken from this instance, while the element rectangle
                // above comes from ToolBeingDisplayed.
                System.Drawing.Rectangle imageRect = GetImageRect();
                // With no image, or on the application menu footer toolbar, the tip is centred on
                // the whole element.
                if (imageRect.IsEmpty || tool.OwningToolbarInternal is ApplicationMenuFooterToolbar)
                {
                    x = (screenRect.Left + screenRect.Right) / 2;
                }
                else
                {
                    x = (imageRect.Left + imageRect.Right) / 2;
                    if (tool.OwnerIsApplicationMenu2010ContentArea)
                    {
                        // On the 2010 application menu content area, the tip sits 2 pixels above
                        // the element's top edge, at the image's right edge, with TopCenter
                        // alignment.
                        y = screenRect.Top - 2;
                        x = imageRect.Right;
                        alignment = System.Drawing.ContentAlignment.TopCenter;
                    }
                    else if (tool.IsOnBackStage)
                    {
                        PopupMenuItemUIElement menuItemElement = element as PopupMenuItemUIElement;
                        if (menuItemElement != null)
                        {
                            bool imageFlag;
                            // The out flag from the menu item element decides the placement. When
                            // it is true, x stays at the image centre with BottomLeft alignment.
                            // When it is false, x moves to the image's left edge with BottomRight
                            // alignment.
                            menuItemElement.GetImageRect(out imageFlag);
                            if (imageFlag)
                            {
                                alignment = System.Drawing.ContentAlignment.BottomLeft;
                            }
                            else
                            {
                                x = imageRect.Left;
                                alignment = System.Drawing.ContentAlignment.BottomRight;
                            }
                        }
                    }
                }
            }

            location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// By default there is a single provider, the displayed tool. Overrides can return more
        /// providers.
        /// </summary>
        internal virtual IKeyTipProvider[] GetKeyTipProviders()
        {
            return new IKeyTipProvider[] { ToolBeingDisplayed };
        }

        /// <summary>
        /// Resolves only the font data, for the normal state (not active, not pressed), and then
        /// measures CaptionResolved with that appearance.
        /// </summary>
        internal System.Drawing.Size GetTextSize()
        {
            AppearanceData appearance = default(AppearanceData);
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            ResolveAppearance(ref appearance, ref flags, false, false);
            return GetTextSize(ref appearance);
        }

        internal System.Drawing.Size GetTextSize(ref AppearanceData appearance)
        {
            // Passes a null font, so measuring depends on the resolved appearance and on the
            // manager's MeasureString.
            return MeasureString(ref appearance, null, CaptionResolved);
        }

        /// <summary>
        /// Returns the button element for a toolbar slot, reusing previousElement where possible so
        /// hover and pressed state carry over between layouts. Reuse requires three things: the
        /// element's type is exactly ButtonToolUIElement (not a subclass), the underlying tool of
        /// its context has exactly this tool's type, and the element still has the same parent.
        /// Text and image settings are reapplied on every call.
        /// </summary>
        internal UIElement GetToolbarButtonUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            ButtonToolUIElement element = null;
            if (previousElement != null && previousElement.GetType() == typeof(ButtonToolUIElement))
            {
                ToolBase previousTool = previousElement.GetContext() as ToolBase;
                if (previousTool != null && previousTool.UnderlyingTool != null && previousTool.UnderlyingTool.GetType() == GetType())
                    element = previousElement as ButtonToolUIElement;
            }

            // StateButtonTool instances get the state-button behaviour; every other tool is drawn
            // as a push button.
            bool isStateButton = this is StateButtonTool;
            bool isMouseOver = false;
            UIElementButtonType buttonType = isStateButton ? UIElementButtonType.StateButton : UIElementButtonType.PushButton;

            if (element == null || element.Parent != parentElement)
            {
                element = new ButtonToolUIElement(parentElement, tool, buttonType);
            }
            else
            {
                // A reused element that is currently mouse-down-and-over keeps its pressed look
                // even if the caller passed false.
                if (element.IsMouseDownAndOver)
                    drawAsPressed = true;
                // Mouse-over state is captured only on reuse. A new element always uses false when
                // the colour remap table is built below.
                isMouseOver = element.IsMouseOver;
                element.InitializeElement(tool);
                element.ButtonType = buttonType;
            }

            element.UseTextPlacement = InstanceDisplaysText;
            element.ImageAndTextElement.TranslateAlignments = IsVertical;
            UltraToolbarsManager manager = ToolbarsManagerInControl;

            if (InstanceDisplaysText)
            {
                element.Text = CaptionResolved;
                element.TextPlacement = CaptionPlacement;
                element.HotkeyPrefix = HotkeyPrefix;
                element.Vertical = IsVertical;
                element.MultiLine = true;
                // Ribbon-group captions get 2 pixels of horizontal text padding under the four
                // listed styles and 1 pixel under any other style.
                if (OwnerIsRibbonGroup)
                {
                    switch (manager.StyleResolved)
                    {
                        case ToolbarStyle.OfficeXP:
                        case ToolbarStyle.Office2003:
                        case ToolbarStyle.VisualStudio2005:
                        case ToolbarStyle.Office2007:
                            element.TextPadding = new System.Drawing.Size(2, 0);
                            break;
                        default:
                            element.TextPadding = new System.Drawing.Size(1, 0);
                            break;
                    }
                }
            }
            else
            {
                element.Text = null;
            }

            // The image is cleared first, so a reused element never keeps an image this tool no
            // longer resolves.
            element.Image = null;
            if (InstanceDisplaysImage)
            {
                AppearanceData appearance = default(AppearanceData);
                // Only the image and its alignments are resolved, and the active and pressed flags
                // are passed through so state-specific images apply.
                AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
                System.Drawing.Image image = null;
                ResolveAppearance(ref appearance, ref flags, drawAsActive, drawAsPressed);
                if (appearance.Image != null)
                    image = appearance.GetImage(ImageList);
                // DefaultImage is used only when no caption is shown, so an image-only button
                // still has something to draw.
                if (image == null && !InstanceDisplaysText)
                    image = DefaultImage;

                if (image != null)
                {
                    element.Image = image;
                    if (OwnerIsRibbonGroup)
                    {
                        // Ribbon-group image padding depends on the style: 2x2 for the four listed
                        // styles, 0x2 for VisualStudio2005, and 1x2 otherwise. Tools outside
                        // ribbon groups always get 2x2.
                        switch (manager.StyleResolved)
                        {
                            case ToolbarStyle.Office2000:
                            case ToolbarStyle.Office2010:
                            case ToolbarStyle.Office2013:
                            case ToolbarStyle.VisualStudio2008:
                                element.ImagePadding = new System.Drawing.Size(2, 2);
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                element.ImagePadding = new System.Drawing.Size(0, 2);
                                break;
                            default:
                                element.ImagePadding = new System.Drawing.Size(1, 2);
                                break;
                        }
                    }
                    else
                    {
                        element.ImagePadding = new System.Drawing.Size(2, 2);
                    }

                    element.ReserveShadowSpace = manager.ShouldToolImagesReserveShadowSpace;
                    // SystemActionTool images are never scaled. Other images are scaled only when
                    // the manager decides the image's size needs scaling to ImageSizeResolved.
                    if (this is SystemActionTool)
                    {
                        element.ScaleImage = ScaleImage.Never;
                    }
                    else
                    {
                        element.ScaledImageSize = ImageSizeResolved;
                        element.ScaleImage = manager.ShouldScaleImage(image.Size, element.ScaledImageSize) ? ScaleImage.OnlyWhenNeeded : ScaleImage.Never;
                    }
                    // The remap table is taken from the tool passed in and uses the unresolved
                    // appearance image, not the image chosen above.
                    element.ImageAndTextElement.ImageElement.ColorMaps = tool.GetColorRemapTable(appearance.Image, true, isMouseOver);
                }
            }
            return element;
        }

        internal bool HasSameInstanceProps(ToolBase toolToCompare)
        {
            // Reference comparison: the result is true only when both tools hold the same
            // InstanceProps object.
            return toolToCompare.instanceProps == instanceProps;
        }

        internal void HideToolTip()
        {
            // The manager is called only when this tool's own flag says a tooltip was shown, and
            // the flag is then cleared, so repeated calls do nothing.
            if (toolTipDisplayed)
            {
                ToolbarsManager.HideToolTip(this);
                toolTipDisplayed = false;
            }
        }

        /// <summary>
        /// Counts clicks for recently-used tracking. A cloned instance on a toolbar that has root
        /// toolbars forwards the count to the tool it was cloned from, recursively. Its own counter
        /// is left untouched, and it asks the source toolbar's dock area to make room for the
        /// source tool. Otherwise the local counter is pre-incremented, so a first click returns 1.
        /// </summary>
        internal int IncrementClickCount()
        {
            if (OwnerIsToolbarInternal && OwningToolbarInternal.RootToolbars != null && ClonedFromTool != null && ClonedFromTool.InstanceProps != null)
            {
                int count = ClonedFromTool.IncrementClickCount();
                UltraToolbar toolbar = ClonedFromTool.OwningToolbarInternal as UltraToolbar;
                if (toolbar != null)
                {
                    UltraToolbarsDockArea dockArea = ToolbarsManager.GetToolbarDockArea(toolbar);
                    if (dockArea != null)
                        dockArea.MakeRoomJustClickedTool(ClonedFromTool);
                }
                return count;
            }
            return ++clickCount;
        }

        /// <summary>
        /// Stores the owning collection and wires property-change notifications. Shared props are
        /// initialized and hooked only for root tools. Instance props are bound to this tool only
        /// if not yet bound to one, but the handler is attached in either case.
        /// </summary>
        protected internal virtual void Initialize(ToolsCollectionBase parentCollection)
        {
            this.parentCollection = parentCollection;
            if (sharedProps != null && IsRootTool)
            {
                sharedProps.Initialize(this);
                sharedProps.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (instanceProps != null)
            {
                if (instanceProps.Tool == null)
                    instanceProps.Initialize(this);
                instanceProps.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Copies settings from sourceTool in one of two ways. When neither tool is in the middle
        /// of copying settings, this tool references or clones the source's property objects.
        /// Otherwise the values are copied into the property objects this tool already holds. The
        /// customized caption, images, sizes and visibility are copied in both cases.
        /// </summary>
        protected internal virtual void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            if (!isCopyingToolSettings && !sourceTool.isCopyingToolSettings)
            {
                // Records the clone source. IncrementClickCount later forwards counts to it.
                clonedFromTool = sourceTool;
                if (cloneNewInstance)
                {
                    // A new instance takes over the source's underlying-tool identity fields, so
                    // it resolves to the same MDI child tool.
                    isClonedTool = true;
                    underlyingTool = sourceTool.underlyingTool;
                    underlyingToolTypeID = sourceTool.underlyingToolTypeID;
                    underlyingToolOwnerType = sourceTool.underlyingToolOwnerType;
                    underlyingToolOwnerKey = sourceTool.underlyingToolOwnerKey;
                    underlyingToolOwnerOccurrence = sourceTool.underlyingToolOwnerOccurrence;
                }

                // A new non-root instance shares the source's SharedProps object. Any other case
                // gets its own clone, registered as root-owned when the source is cloning for a
                // root tool.
                if (cloneNewInstance && !sourceTool.isCloningForRootTool)
                    InternalSetSharedProps(sourceTool.SharedProps);
                else
                    InternalSetSharedProps(sourceTool.SharedProps.Clone(this), sourceTool.isCloningForRootTool);

                // Menu-instance cloning shares the source's InstanceProps. Otherwise they are
                // cloned only when the source has its own and is not cloning for a root tool; in
                // any remaining case the current instance props are left alone.
                if (sourceTool.isCloningForMenuInstance)
                    InternalSetInstanceProps(sourceTool.InstanceProps);
                else if (sourceTool.instanceProps != null && !sourceTool.isCloningForRootTool)
                    InternalSetInstanceProps(sourceTool.instanceProps.Clone(this));
            }
            else
            {
                // Settings-copy path: shared values are copied only for new instances or root
                // tools, so the shared settings of other instances stay unchanged.
                if (cloneNewInstance || IsRootTool)
                    SharedProps.InitializeFrom(sourceTool.SharedProps);

                // When the source has no instance props, this tool's existing ones are reset
                // rather than left holding stale values.
                if (sourceTool.HasInstanceProps && InstanceProps != null)
                    InstanceProps.InitializeFrom(sourceTool.InstanceProps);
                else if (HasInstanceProps)
                    InstanceProps.Reset();
            }

            customizedCaption = sourceTool.CustomizedCaption;
            customizedDisplayStyle = sourceTool.CustomizedDisplayStyle;
            customizedRecentlyUsed = sourceTool.CustomizedRecentlyUsed;
            customizedVisible = sourceTool.CustomizedVisible;

            // The customized image is cloned, so the two tools do not share one Image object.
            if (sourceTool.CustomizedImage != null)
                customizedImage = sourceTool.CustomizedImage.Clone() as System.Drawing.Image;
            else
                customizedImage = null;

            // Each of the four ribbon customized image fields may hold either a string or an Image
            // and is cloned according to its runtime type. A field is cleared when the source
            // would not serialize it.
            if (sourceTool.ShouldSerializeRibbonCustomizedSmallImage())
            {
                if (sourceTool.ribbonCustomizedSmallImage is string)
                    ribbonCustomizedSmallImage = ((string)sourceTool.ribbonCustomizedSmallImage).Clone();
                else if (sourceTool.ribbonCustomizedSmallImage is System.Drawing.Image)
                    ribbonCustomizedSmallImage = ((System.Drawing.Image)sourceTool.ribbonCustomizedSmallImage).Clone();
            }
            else
            {
                ribbonCustomizedSmallImage = null;
            }

            if (sourceTool.ShouldSerializeRibbonCustomizedLargeImage())
            {
                if (sourceTool.ribbonCustomizedLargeImage is string)
                    ribbonCustomizedLargeImage = ((string)sourceTool.ribbonCustomizedLargeImage).Clone();
                else if (sourceTool.ribbonCustomizedLargeImage is System.Drawing.Image)
                    ribbonCustomizedLargeImage = ((System.Drawing.Image)sourceTool.ribbonCustomizedLargeImage).Clone();
            }
            else
            {
                ribbonCustomizedLargeImage = null;
            }

            if (sourceTool.ShouldSerializeRibbonCustomizedStockSmallImage())
            {
                if (sourceTool.ribbonCustomizedStockSmallImage is string)
                    ribbonCustomizedStockSmallImage = ((string)sourceTool.ribbonCustomizedStockSmallImage).Clone();
                else if (sourceTool.ribbonCustomizedStockSmallImage is System.Drawing.Image)
                    ribbonCustomizedStockSmallImage = ((System.Drawing.Image)sourceTool.ribbonCustomizedStockSmallImage).Clone();
            }
            else
            {
                ribbonCustomizedStockSmallImage = null;
            }

            if (sourceTool.ShouldSerializeRibbonCustomizedStockLargeImage())
            {
                if (sourceTool.ribbonCustomizedStockLargeImage is string)
                    ribbonCustomizedStockLargeImage = ((string)sourceTool.ribbonCustomizedStockLargeImage).Clone();
                else if (sourceTool.ribbonCustomizedStockLargeImage is System.Drawing.Image)
                    ribbonCustomizedStockLargeImage = ((System.Drawing.Image)sourceTool.ribbonCustomizedStockLargeImage).Clone();
            }
            else
            {
                ribbonCustomizedStockLargeImage = null;
            }

            // The value-type ribbon customization fields are copied directly.
            ribbonCustomizedPreferredSize = sourceTool.ribbonCustomizedPreferredSize;
            ribbonCustomizedMinimumSize = sourceTool.ribbonCustomizedMinimumSize;
            ribbonCustomizedVisibility = sourceTool.ribbonCustomizedVisibility;
        }

        internal ToolBase InternalAttach(ToolBase parentTool)
        {
            // Returns the previous parent, so a caller can restore it after a temporary attach.
            ToolBase previousParent = attachedParentTool;
            attachedParentTool = parentTool;
            return previousParent;
        }

        internal void InternalDetach()
        {
            attachedParentTool = null;
        }

        /// <summary>
        /// Swaps the instance props while keeping the change handler attached only to an object
        /// this tool owns. Props borrowed from another tool (whose Tool is not this) are held but
        /// not listened to. The old handler is removed only when the object actually changes.
        /// </summary>
        internal void InternalSetInstanceProps(InstanceProps instanceProps)
        {
            if (this.instanceProps != null && this.instanceProps != instanceProps)
                this.instanceProps.SubObjectPropChanged -= SubObjectPropChangeHandler;

            this.instanceProps = instanceProps;

            if (this.instanceProps != null && this.instanceProps.Tool == this)
                this.instanceProps.SubObjectPropChanged += SubObjectPropChangeHandler;
        }

        /// <summary>
        /// Binds this tool to a tool from the active MDI child manager. Tools from any other
        /// manager are ignored, and passing the current underlying tool does nothing. Clearing it
        /// on a root tool also clears it on every non-root instance.
        /// </summary>
        internal void InternalSetUnderlyingTool(ToolBase underlyingMdiChildTool)
        {
            if (underlyingMdiChildTool != null && underlyingMdiChildTool.ToolbarsManager != ToolbarsManager.ActiveMdiChildManager)
                return;
            if (underlyingMdiChildTool == underlyingTool)
                return;

            // The hook runs before the type check below, so it also runs when that check rejects
            // the tool.
            OnBeforeSetUnderlyingTool(underlyingMdiChildTool);

            if (underlyingMdiChildTool == null)
            {
                if (IsRootTool)
                {
                    foreach (ToolBase instance in SharedProps.ToolInstances)
                    {
                        if (!instance.IsRootTool)
                            instance.InternalSetUnderlyingTool(null);
                    }
                }
            }
            else
            {
                // The first non-null underlying tool fixes underlyingToolTypeID. A later tool of a
                // different type is rejected with no state changed.
                ToolTypeID typeId = ToolTypeID.GetToolTypeIDFromType(underlyingMdiChildTool.GetType());
                if (underlyingToolTypeID == null)
                    underlyingToolTypeID = typeId;
                if (underlyingToolTypeID != typeId)
                    return;
            }

            // The old underlying tool is unhooked before the reference is replaced, so events
            // never reach both tools.
            UnhookUnderlyingTool();
            underlyingTool = underlyingMdiChildTool;

            if (underlyingTool != null)
            {
                if (IsRootTool)
                {
                    // A root tool asks each of its non-root merge-tool instances to re-verify its
                    // underlying tool against the new one.
                    foreach (ToolBase instance in SharedProps.ToolInstances)
                    {
                        if (!instance.IsRootTool && instance.IsMdiMergeTool)
                            instance.VerifyUnderlyingToolOnMerge();
                    }
                }
                else if (IsMdiMergeTool)
                {
                    // A non-root merge tool takes its shared props from the merged tools with the
                    // same key and type id. It falls back to the root tool with that key and type
                    // when there is no match or when this is a popup menu replaced by the child's
                    // menu.
                    string key = ((Infragistics.Shared.IKeyedSubObjectEx)underlyingTool).KeyLowercaseInterned;
                    ToolBase sharedPropsSource = ToolbarsManager.MergedTools[key, UnderlyingToolTypeID];
                    PopupMenuTool popupMenu = this as PopupMenuTool;
                    if (sharedPropsSource == null || popupMenu != null && popupMenu.IsReplacedByMdiChildMenu)
                    {
                        ToolBase rootTool = ToolbarsManager.Tools[key];
                        if (rootTool != null && rootTool.UnderlyingToolTypeID == UnderlyingToolTypeID)
                            sharedPropsSource = rootTool;
                    }
                    if (sharedPropsSource != null)
                        InternalSetSharedProps(sharedPropsSource.SharedProps);
                    if (underlyingTool.AttachedParentTool == null)
                        AttachToUnderlyingTool();
                    // Instance props are borrowed from the underlying tool only when it is not a
                    // root tool. Because the borrowed object's Tool is the underlying tool, no
                    // handler is attached here.
                    if (!underlyingTool.IsRootTool)
                        InternalSetInstanceProps(underlyingTool.InstanceProps);
                }
                HookUnderlyingTool();
                return;
            }

            // Reached only when the underlying tool is cleared. A placeholder that borrowed
            // instance props from a non-placeholder tool drops them.
            if (this is MdiMergePlaceholderTool && instanceProps != null && instanceProps.Tool != null && !(instanceProps.Tool is MdiMergePlaceholderTool))
                InternalSetInstanceProps(null);
        }

        internal void InternalSetKey(string key)
        {
            base.Key = key;
        }

        /// <summary>
        /// Non-root form: the tool is registered in the shared props' instance list rather than
        /// hooked.
        /// </summary>
        internal void InternalSetSharedProps(SharedProps sharedProps)
        {
            InternalSetSharedProps(sharedProps, false);
        }

        /// <summary>
        /// Swaps shared props. The old handler is always removed. A non-root tool is added once to
        /// ToolInstances, guarded by the IndexOf check, without a handler. A root tool attaches the
        /// handler instead. The follow-up steps after the swap run even when the object did not
        /// change.
        /// </summary>
        internal void InternalSetSharedProps(SharedProps sharedProps, bool isForRootTool)
        {
            if (this.sharedProps != sharedProps)
            {
                if (this.sharedProps != null)
                    this.sharedProps.SubObjectPropChanged -= SubObjectPropChangeHandler;

                this.sharedProps = sharedProps;

                if (!isForRootTool)
                {
                    if (this.sharedProps.ToolInstances.IndexOf(this) < 0)
                        this.sharedProps.ToolInstances.AddHelper(this, false, -1);
                }
                else
                {
                    this.sharedProps.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
            }

            // When the underlying tool is a popup menu and this is not a merge tool, its child
            // tools' shared props are hooked (for roots, or once the tools collection exists). The
            // method then returns without reaching the control-container step.
            if (UnderlyingTool is PopupMenuTool && !IsMdiMergeTool)
            {
                PopupMenuTool popupMenu = this as PopupMenuTool;
                if (IsRootTool || popupMenu.HasToolsCollectionBeenCreated)
                    popupMenu.HookupToolsSharedProps();
                return;
            }

            if (OwnerIsToolbarInternal)
            {
                // On a toolbar, an underlying ControlContainerTool that has no tool holding its
                // control is given one through the toolbar's dock area, if a dock area exists.
                ControlContainerTool containerTool = UnderlyingTool as ControlContainerTool;
                if (containerTool != null && containerTool.ToolWithContainedControl == null)
                {
                    UltraToolbarsDockArea dockArea = ToolbarsManager.GetToolbarDockArea(OwningToolbarInternal);
                    if (dockArea != null)
                        SetToolWithContainedControl(true, dockArea);
                }
            }
        }

        internal bool IsMnemonic(char charCode)
        {
            // Disabled, hidden or image-only tools, and tools without instance props, never match.
            // Otherwise the ampersand-marked character of the caption decides; for example,
            // caption "&Save" matches 's' or 'S'.
            if (!EnabledResolved || InstanceProps == null || !InstanceDisplaysText || !VisibleResolved)
                return false;
            return System.Windows.Forms.Control.IsMnemonic(charCode, CaptionResolved);
        }

        /// <summary>
        /// Two tools are the same logical tool only when their runtime types, underlying type ids,
        /// SharedProps references and managers all match.
        /// </summary>
        internal bool IsSameLogicalTool(ToolBase toolToCompare)
        {
            if (toolToCompare == null)
                return false;
            if (GetType() != toolToCompare.GetType())
                return false;
            if (UnderlyingToolTypeID != toolToCompare.UnderlyingToolTypeID)
                return false;
            if (sharedProps != toolToCompare.sharedProps)
                return false;
            return ToolbarsManager == toolToCompare.ToolbarsManager;
        }

        /// <summary>
        /// A Shortcut value is a key code combined with modifier bits. Every pressed modifier must
        /// be part of the shortcut; those bits are then removed and the rest must equal keyCode.
        /// For example, CtrlS is Control (0x20000) plus S (0x53), and with Control pressed the
        /// remainder 0x53 matches key code 83. A shortcut modifier that was not pressed stays in
        /// the remainder, so the match fails.
        /// </summary>
        internal bool IsShortcutKey(int keyCode, System.Windows.Forms.Keys modifierKeys)
        {
            System.Windows.Forms.Shortcut shortcut = ShortcutResolved;
            if (shortcut == System.Windows.Forms.Shortcut.None || !EnabledResolved)
                return false;

            int shortcutValue = (int)shortcut;
            int modifierValue = (int)modifierKeys;
            if ((modifierValue & shortcutValue) != modifierValue)
                return false;

            return (shortcutValue & ~modifierValue) == keyCode;
        }

        internal bool IsVisible(bool considerBumpedStatus)
        {
            // Callers outside this class always get the Office 2007 ribbon resolution rule
            // applied.
            return IsVisible(considerBumpedStatus, true);
        }

        /// <summary>
        /// Resolves visibility through ordered checks; the first check that decides returns. MDI
        /// merge state and manager support come first. Next, the enforced ribbon resolution can
        /// force visible, then the shared Visible flag applies, then customize mode, then
        /// customized and bumped state. The underlying tool's settings are consulted last.
        /// </summary>
        private bool IsVisible(bool considerBumpedStatus, bool enforceResolution)
        {
            if (IsMdiMergeTool)
            {
                // A merge tool with no raw underlying tool has nothing to show.
                if (UnderlyingToolRaw == null)
                    return false;
                QuickAccessToolbar quickAccessToolbar = Owner as QuickAccessToolbar;
                if (quickAccessToolbar != null && quickAccessToolbar.IsMergedContextMenuToolHidden(this))
                    return false;
            }

            // A tool hidden by MDI merge stays visible only when it is not always hidden, the
            // manager enforces Office 2007 resolution, and the tool is in a ribbon group.
            if (IsHiddenByMdiMerge && (AlwaysHiddenByMdiMerge || !ToolbarsManagerInControl.EnforceOffice2007Resolution || !OwnerIsRibbonGroup))
                return false;

            if (!IsVisibleOnToolbars && OwnerIsToolbarInternal)
                return false;

            UltraToolbarsManager manager = ToolbarsManager;
            if (manager == null)
                return false;
            if (RequiresOffice2007Support && !manager.SupportsOffice2007ViewStyle)
                return false;
            if (!IsVisibleOnRibbonGroup && OwnerIsRibbonGroup)
                return false;
            // Ribbon-group tools under enforced resolution return true here, before
            // SharedProps.Visible is checked, so that flag cannot hide them in this mode.
            if (enforceResolution && OwnerIsRibbonGroup && manager.EnforceOffice2007Resolution)
                return true;
            if (!SharedProps.Visible)
                return false;
            if (!IsVisibleOnMenus && OwnerIsMenuInternal)
                return false;

            // In customize mode, with no dialog or a dialog that expands toolbars, tools are shown
            // regardless of customized visibility. Only bumping is honoured, and only on toolbars
            // that bump tools while customizing and are not themselves the bumped-tools toolbar.
            if (manager.Customizing && (manager.CustomizeDialog == null || manager.CustomizeDialog.ExpandToolbarsToDisplayAllTools))
            {
                if (considerBumpedStatus && OwnerIsToolbarInternal && OwningToolbarInternal.BumpToolsWhenCustomizing && !OwningToolbarInternal.IsBumpedToolsToolbar)
                    return !bumpedFromToolbar;
                return true;
            }

            // A user-hidden tool is hidden only on a toolbar without a tearaway tool owner.
            if (CustomizedVisible == DefaultableBoolean.False && OwnerIsToolbar && OwningToolbar.TearawayToolOwner == null)
                return false;
            if (considerBumpedStatus && BumpedFromToolbar)
                return false;

            ToolBase underlying = UnderlyingTool;
            if (underlying != null && underlying.InstanceProps != null)
            {
                if (underlying.OwnerIsToolbarInternal)
                {
                    if (underlying.IsVertical && !underlying.IsVisibleOnVerticalToolbars)
                        return false;

                    UltraToolbarBase toolbar = underlying.OwningToolbarInternal;
                    // Tools on a bumped-tools toolbar are hidden unless the main toolbar's
                    // quick-customize tool is open or opening.
                    if (toolbar.IsBumpedToolsToolbar && toolbar.MainRootToolbar != null && toolbar.MainRootToolbar.QuickCustomizeTool != null
                        && !toolbar.MainRootToolbar.QuickCustomizeTool.IsOpen && !toolbar.MainRootToolbar.QuickCustomizeTool.IsOpening)
                        return false;
                }
                // A serialized ribbon customized visibility overrides the underlying instance and
                // shared Visible settings.
                if (ShouldSerializeRibbonCustomizedVisibility())
                    return RibbonCustomizedVisibility == DefaultableBoolean.True;
                if (underlying.instanceProps.ShouldSerializeVisible() && underlying.instanceProps.Visible == DefaultableBoolean.False)
                    return false;
            }

            if (underlying != null)
            {
                if (ShouldSerializeRibbonCustomizedVisibility())
                    return RibbonCustomizedVisibility == DefaultableBoolean.True;
                if (underlying.SharedProps.ShouldSerializeVisible() && !underlying.SharedProps.Visible)
                    return false;
                if (underlying.ToolbarsManager == null)
                    return false;
                // With an underlying tool present, the bumped state decides last; the earlier
                // bumped check already covered the true case.
                if (considerBumpedStatus)
                    return !BumpedFromToolbar;
            }
            return true;
        }

        /// <summary>
        /// The designer's new-tool placeholder is always shown. Task pane toolbar menus show only
        /// TaskPaneTools, plus placeholders that are unbound or bound to a TaskPaneTool. Every
        /// other menu excludes TaskPaneTools and falls back to IsVisibleOnMenus.
        /// </summary>
        internal bool IsVisibleOnMenu(PopupMenuTool tool)
        {
            if (this is Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool)
                return true;

            TaskPaneTool taskPaneTool = this as TaskPaneTool;
            if (tool is TaskPaneToolbarMenuTool)
            {
                ToolBase underlying = UnderlyingTool;
                if (taskPaneTool != null)
                    return true;
                if (this is MdiMergePlaceholderTool)
                    return underlying == null || underlying is TaskPaneTool;
                return false;
            }

            if (taskPaneTool != null)
                return false;
            return IsVisibleOnMenus;
        }

        internal virtual bool IsVisibleOnToolbar(UltraToolbarBase toolbar)
        {
            // Tools are never shown on a null toolbar or on a toolbar owned by a task pane
            // toolbar.
            if (toolbar == null)
                return false;
            if (toolbar.OwningTaskPaneToolbar != null)
                return false;
            return IsVisibleOnToolbars;
        }

        /// <summary>
        /// Tests whether owner contains this tool directly or through a chain of owning tools.
        /// Direct equality comes first. A ribbon tab matches tools in its groups. A ribbon matches
        /// tools in any ribbon group and tools on the quick access or tab item toolbars. Otherwise
        /// the search moves up: a ribbon group hands over to its owning popup tool, and a
        /// bumped-tools toolbar to its quick-customize tool. The check then recurses on that tool,
        /// and ends false when there is no owning tool.
        /// </summary>
        internal bool IsWithinOwner(object owner)
        {
            if (owner == null)
                return false;

            object currentOwner = OwnerInternal;
            if (owner.Equals(currentOwner))
                return true;
            if (owner is RibbonTab && OwnerIsRibbonGroup && owner.Equals(OwningRibbonGroup.Tab))
                return true;
            if (owner is Ribbon)
            {
                if (OwnerIsRibbonGroup)
                    return true;
                if (OwnerIsToolbarInternal)
                    return OwningToolbarInternal is QuickAccessToolbar || OwningToolbarInternal is RibbonTabItemToolbar;
            }

            RibbonGroup group = currentOwner as RibbonGroup;
            if (group != null)
                currentOwner = group.OwningPopupTool;

            ToolBase ownerTool = currentOwner as ToolBase;
            if (ownerTool == null)
            {
                UltraToolbarBase toolbar = currentOwner as UltraToolbarBase;
                if (toolbar != null && toolbar.IsBumpedToolsToolbar)
                    ownerTool = toolbar.MainRootToolbar.QuickCustomizeTool;
            }
            return ownerTool != null && ownerTool.IsWithinOwner(owner);
        }

        internal System.Drawing.Size MeasureString(ref AppearanceData appearance, System.Drawing.Font font, string stringToMeasure)
        {
            UltraToolbarsManager manager = ToolbarsManagerInControl;
            // Without a manager hosting this tool in a control, measuring yields Size.Empty rather
            // than an exception.
            if (manager == null)
                return System.Drawing.Size.Empty;

            // Ribbon-group tools measure with a copy of the generic typographic format. Other
            // tools pass null and leave the format choice to the manager.
            System.Drawing.StringFormat format = OwnerIsRibbonGroup
                ? (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone()
                : null;
            return manager.MeasureString(ref appearance, font, stringToMeasure, IsVertical, HotkeyPrefix, this, format);
        }

        /// <summary>
        /// Applies a child tool's merge to this parent instance and returns merge data, or null
        /// when none is needed. Merge tools take the child as their underlying tool. Non-merge
        /// tools need data for Add and Replace. MergeItems, and any type not listed, return null
        /// after only the hidden-flag updates.
        /// </summary>
        internal ToolsCollectionBase.MergeToolData MergeWithChildInstanceTool(MenuMergeType mergeType, ToolBase childTool, List<ToolBase> parentTools, ref int parentToolsIndex)
        {
            bool needsMergeData = false;
            switch (mergeType)
            {
                case MenuMergeType.Add:
                    IsHiddenByMdiMerge = false;
                    if (IsMdiMergeTool)
                        InternalSetUnderlyingTool(childTool);
                    else
                        needsMergeData = true;
                    break;
                case MenuMergeType.MergeItems:
                    IsHiddenByMdiMerge = false;
                    break;
                case MenuMergeType.Replace:
                    if (IsMdiMergeTool)
                    {
                        IsHiddenByMdiMerge = false;
                        if (this is MdiMergePlaceholderTool)
                            InternalSetInstanceProps(childTool.InstanceProps);
                        InternalSetUnderlyingTool(childTool);
                    }
                    else
                    {
                        IsHiddenByMdiMerge = true;
                        needsMergeData = true;
                    }
                    break;
            }

            if (!needsMergeData)
                return null;

            // When the next parent tool compares equal under the merge comparer, the index is
            // advanced and that tool handles the merge. This repeats along a run of equal tools,
            // so the data is produced by the last tool in the run. For example, with index 2 and
            // tools[3] equal, the index becomes 3 and tools[3] continues.
            if (parentToolsIndex < parentTools.Count - 1)
            {
                ToolBase nextTool = parentTools[parentToolsIndex + 1];
                if (ToolsCollectionBase.ToolMergeComparer.Instance.Compare(this, nextTool) == 0)
                {
                    parentToolsIndex++;
                    return nextTool.MergeWithChildInstanceTool(mergeType, childTool, parentTools, ref parentToolsIndex);
                }
            }

            // Only Replace records this tool as the replaced tool and marks it, so later merge
            // handling can tell it was replaced.
            bool isReplace = mergeType == MenuMergeType.Replace;
            ToolBase replacedTool = isReplace ? this : null;
            if (isReplace)
                replacedTool.WasReplacedDuringMerge = true;
            return new ToolsCollectionBase.MergeToolData(childTool, replacedTool, mergeType, isReplace);
        }

        /// <summary>
        /// Decides how a root tool reacts to a child root tool. Add requires a merge tool.
        /// MergeItems does not. Remove hides this tool without one. Any other merge type marks this
        /// tool as replaced by MDI merge and requires a merge tool.
        /// </summary>
        internal virtual void MergeWithChildRootTool(MenuMergeType mergeType, ToolBase childRootTool, out bool isMergeToolRequired)
        {
            switch (mergeType)
            {
                case MenuMergeType.Add:
                    isMergeToolRequired = true;
                    return;
                case MenuMergeType.MergeItems:
                    isMergeToolRequired = false;
                    return;
                case MenuMergeType.Remove:
                    IsHiddenByMdiMerge = true;
                    isMergeToolRequired = false;
                    return;
            }
            this.MdiMergeState = this.MdiMergeState | Infragistics.Win.UltraWinToolbars.MdiMergeState.ReplacedByMdiMerge;
            isMergeToolRequired = true;
        }

        /// <summary>
        /// Fades the displayed tool in only when it is not on a menu, transitions are enabled and
        /// the resolved style is WindowsVista. The owning toolbar is notified of the activation
        /// whether or not the fade ran.
        /// </summary>
        protected internal virtual void OnActivate()
        {
            ToolBase tool = ToolBeingDisplayed;
            if (!tool.OwnerIsMenuInternal && tool.AreTransitionsEnabled && tool.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
            {
                UIElement element = tool.UIElement;
                if (element != null)
                    element.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);
            }
            if (tool.OwnerIsToolbarBase)
                tool.OwningToolbarBase.OnToolActivated(tool);
        }

        internal virtual void OnBeforeSetUnderlyingTool(ToolBase underlyingTool)
        {
        }

        protected internal virtual void OnCustomizeModeBegin()
        {
        }

        protected internal virtual void OnCustomizeModeEnd()
        {
        }

        protected internal virtual void OnDeactivate()
        {
            // Edit mode is exited only when the element being edited belongs to this tool, so
            // deactivating another tool leaves an active editor alone.
            if (Editor != null && Editor.IsInEditMode)
            {
                ToolBase editedTool = Editor.ElementBeingEdited.GetContext(typeof(ToolBase)) as ToolBase;
                if (editedTool == this)
                    ExitEditMode(true, true);
            }
            // Unlike activation, the deactivation fade uses this instance and does not check the
            // style.
            if (!OwnerIsMenuInternal && AreTransitionsEnabled)
            {
                UIElement element = this.UIElement;
                if (element != null)
                    element.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);
            }
            DirtyOwnerElements();
        }

        protected internal virtual bool OnEnterKeyPressed()
        {
            // Returns false by default, meaning the Enter key is not handled.
            return false;
        }

        internal virtual bool OnKeyTipActivate()
        {
            // A key tip acts like pressing the tool's shortcut key and always reports the key tip
            // as handled.
            OnShortcutKeyPressed();
            return true;
        }
    }
}
