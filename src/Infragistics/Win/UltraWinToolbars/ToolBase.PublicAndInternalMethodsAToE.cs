using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Abstract base class for all tool classes used by the UltraToolbarManager.
    /// </summary>
    public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, System.IComparable, IKeyTipProvider, IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        protected internal virtual RibbonToolSize DefaultPreferredSizeOnRibbon
        {
            get
            {
                if (this.HasInstanceProps && this.instanceProps.ShouldSerializeButtonGroup())
                {
                    return RibbonToolSize.ImageOnly;
                }

                return RibbonToolSize.Normal;
            }
        }

        protected internal virtual bool DefaultShowInCustomizer
        {
            get
            {
                return true;
            }
        }

        protected internal virtual HAlign DefaultTextHAlign
        {
            get
            {
                return HAlign.Center;
            }
        }

        internal virtual string DefaultToolTipText
        {
            get
            {
                return this.CaptionAsToolTip;
            }
        }

        /// <summary>
        /// Returns an associated editor, if any.
        /// </summary>
        protected internal virtual EmbeddableEditorBase Editor
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns or sets the type to be used when the value of the tool is bound to a field via the <see cref="P:Infragistics.Win.UltraWinToolbars.ToolBase.EditValue" /> property. an associated editor, if any.
        ///
        /// <para class="body">
        ///    <b>Remarks: </b> This property has no effect unless <see cref="P:Infragistics.Win.UltraWinToolbars.ToolBase.IsContainedControlShared" /> has been set to <b>True</b>.
        ///    <br /><br />
        ///    <b>Note: </b> If the type is <b>Boolean</b> then each instance of the tool will participate in database checked/unchecked notifications.<br /><br />
        ///    </para>
        /// </summary>
        protected internal virtual System.Type EditType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Returns or sets the value representing the contents of the contained editor.
        /// <para class="body">
        /// <b>Remarks: </b> This property has no effect unless <see cref="P:Infragistics.Win.UltraWinToolbars.ToolBase.IsContainedControlShared" /> has been set to <b>True</b>.<br /><br />
        /// </para>
        /// </summary>
        protected internal virtual object EditValue
        {
            get
            {
                return this.editValue;
            }

            set
            {
                this.editValue = value;
            }
        }

        /// <summary>
        /// Must be overriden by tools that implement UsesCentrallyManagedCopiesOfThisType.  Sets a new value of the control that is stored only on the specified 'tool'.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected internal virtual void InternalSetToolWithContainedControl(ToolBase tool)
        {
            throw new System.NotSupportedException(Shared.SR.GetString("LE_V2_Exception_66"));
        }

        /// <summary>When overriden in a derived class indicates whether the tool's ContainedControl is or could be replaced.</summary>
        /// <returns>True if the tool provides for setting its ContainedControl.  Otherwise false.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IsControlContainer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether this tool instance's contained control is shared across all instances of tool.
        /// </summary>
        protected internal virtual bool IsContainedControlShared
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if <b>EditValue</b> can be set to null. Otherwise returns false.
        /// <para class="body">
        /// <b>Remarks: </b> This property has no effect unless <see cref="P:Infragistics.Win.UltraWinToolbars.ToolBase.IsContainedControlShared" /> has been set to <b>True</b>.<br /><br />
        /// </para>
        /// </summary>
        protected internal virtual bool IsEditValueNullable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true if the tool is currently in the pushed down state; returns false if it's in an unpressed or up state.
        /// </summary>
        protected internal virtual bool IsPressed
        {
            get
            {
                return false;
            }
        }

        /// <summary>Returns true if this tool should be displayed in ApplicationMenus.</summary>
        protected internal virtual bool IsVisibleOnMenus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns a boolean value to indicate if the tool is visible on the ribbon group.
        /// </summary>
        protected internal virtual bool IsVisibleOnRibbonGroup
        {
            get
            {
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsVisibleOnRibbonGroupInternal { get { return this.IsVisibleOnRibbonGroup; } }

        /// <summary>Returns true if this tool should be displayed in toolbars.</summary>
        protected internal virtual bool IsVisibleOnToolbars
        {
            get
            {
                return true;
            }
        }

        /// <summary>Returns true if this tool should be displayed in vertical toolbars.</summary>
        protected internal virtual bool IsVisibleOnVerticalToolbars
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns or sets the visiblity for this tool when it is added to the Ribbon.
        /// </summary>
        /// <seealso cref="P:Infragistics.Win.UltraWinToolbars.UltraToolbarsManager.PreferredRibbonToolSize" />
        protected internal virtual ToolBase.ToolSizeInfo PreferredRibbonToolSizeInfo
        {
            get
            {
                RibbonToolSize ribbonToolSize = this.ToolBeingDisplayed.PreferredSizeOnRibbonResolved;

                switch (ribbonToolSize)
                {
                    case RibbonToolSize.ImageOnly:
                        return ToolBase.RibbonToolSizeInfo.ImageOnly;

                    case RibbonToolSize.Normal:
                        return ToolBase.RibbonToolSizeInfo.Normal;

                    case RibbonToolSize.Large:
                        return ToolBase.RibbonToolSizeInfo.Large;
                }
                // Null is returned for any resolved size other than ImageOnly, Normal or Large.
                return null;
            }
        }

        internal ToolBase.ToolSizeInfo PreferredRibbonToolSizeInfoResolved
        {
            get
            {
                ToolBase.ToolSizeInfo returnValue = this.PreferredRibbonToolSizeInfo;

                // Large is lowered to Normal for tools in a button group, since button group tools
                // are not shown large; DefaultPreferredSizeOnRibbon likewise defaults them to
                // ImageOnly.
                if (ToolBase.RibbonToolSizeInfo.Large.Equals(returnValue))
                {
                    if (this.HasInstanceProps && this.InstanceProps.ShouldSerializeButtonGroup())
                    {
                        returnValue = ToolBase.RibbonToolSizeInfo.Normal;
                    }
                }

                return returnValue;
            }
        }



        internal void SetToolWithContainedControl(bool takeControlOwnership, UltraToolbarsDockArea dockArea)
        {
            if (this.UnderlyingTool == null || !this.UnderlyingTool.IsControlContainer)
            {
                throw new NotSupportedException(Shared.SR.GetString("LE_V2_Exception_66"));
            }

            ToolBase ctrlTool = null;
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null && dockArea != null)
            {
                manager = dockArea.ToolbarsManager;
            }

            // While the manager is initializing, the contained control is not reassigned; nothing
            // changes until initialization ends.
            if (manager != null && manager.Initializing)
            {
                return;
            }

            if (manager != null)
            {
                // Passing null instead of this lets the manager pick the tool that keeps the
                // control, rather than this tool taking ownership of it.
                if (takeControlOwnership)
                {
                    ctrlTool = manager.InternalSetToolWithControlHelper(this, this.SharedProps.RootTool, dockArea);
                }
                else
                {
                    ctrlTool = manager.InternalSetToolWithControlHelper(null, this.SharedProps.RootTool, dockArea);
                }
            }


            // Only tools whose contained control is shared store the chosen owner; the base
            // InternalSetToolWithContainedControl throws NotSupportedException.
            if (this.IsContainedControlShared)
            {
                this.InternalSetToolWithContainedControl(ctrlTool);
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ShouldDisplayToolTip
        {
            get
            {
                if (this.OwnerIsApplicationMenu2010NavigationMenu)
                {
                    return this.OwningApplicationMenu2010NavigationMenu.SettingsResolved.ShowToolTipsResolved;
                }

                if (this.OwnerIsMenuInternal)
                {
                    // For a tool on the backstage, the content area's ShowToolTips takes part in
                    // the resolution; when the result is still Default, tooltips are shown.
                    if (this.IsOnBackStage)
                    {
                        DefaultableBoolean am2010ContentAreaShowToolTips = this.ToolbarsManager.Ribbon.ApplicationMenu2010.ContentArea.Settings.ShowToolTips;

                        DefaultableBoolean backstageShowTooltips = this.OwningMenuInternal.SettingsResolved.ShowToolTipsResolvedHelper(am2010ContentAreaShowToolTips);

                        if (backstageShowTooltips != DefaultableBoolean.Default)
                        {
                            return backstageShowTooltips == DefaultableBoolean.True;
                        }

                        return true;
                    }

                    return this.OwningMenuInternal.SettingsResolved.ShowToolTipsResolved;
                }

                if (this.OwnerIsToolbarInternal)
                {
                    return this.OwningToolbarInternal.ShowToolTipsResolved;
                }

                if (this.OwnerIsRibbonGroup)
                {
                    return this.OwningRibbonGroup.SettingsResolved.ShowToolTips;
                }

                if (this.OwnerIsApplicationMenuArea)
                {
                    return this.OwningApplicationMenuArea.SettingsResolved.ShowToolTipsResolved;
                }

                // A tool with none of the known owners never shows a tooltip.
                return false;
            }
        }

        protected internal virtual bool ShouldSerializeWidthProperties
        {
            get
            {
                return this.CanSetToolWidth;
            }
        }

        /// <summary>Is supported by tool instances that implement UsesCentrallyManagedCopiesOfThisType.  Returns the tool that contains the tool copy that contains the control which may be shared across instances of the tool.
        /// </summary>
        protected internal virtual ToolBase ToolWithContainedControl
        {
            get
            {
                return null;
            }
        }

        /// <summary>Returns true if this tool is an instance of tool that closes the ApplicationMenu when its clicked.</summary>
        internal virtual bool ClosesApplicationMenuOnToolClick
        {
            get
            {
                // An instance tool defers to its underlying tool; only a root tool, or one with no
                // underlying tool, answers for itself.
                if (this.underlyingTool != null && this.underlyingTool != this)
                {
                    return this.underlyingTool.ClosesApplicationMenuOnToolClick;
                }
                return true;
            }
        }

        /// <summary>
        /// Associates the tool instance with the right instance of the underlying tool that is element of the tool.
        /// </summary>
        /// <returns>If this instance was an MdiMerge instance tool, this method returns the previously saved tool instance that should have been reassociated with a underlying tool.  If this was not an MdiMerge instance tool, null is returned.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ToolBase AttachToUnderlyingTool()
        {
            // Only MdiMerge instance tools need re-attaching; for every other tool this returns
            // null, and callers then skip restoring any previous clone.
            if (this.IsMdiMergeTool == false) return null;

            ToolBase ut = this.UnderlyingToolRaw;
            if (ut == null)
            {
                return null;
            }

            // The previous instance returned by InternalAttach is handed back to the caller so it
            // can be re-attached later, as the width and height calculations do in their finally
            // blocks.
            ToolBase returnValue = ut.InternalAttach(this);

            // If the resolved underlying tool differs from the raw one, it is attached as well so
            // both describe this instance.
            if (this.underlyingTool != null && this.underlyingTool != ut)
            {
                this.underlyingTool.InternalAttach(this);
            }

            return returnValue;
        }

        /// <summary>
        /// Scrolls item into view.
        /// </summary>
        public void BringIntoView()
        {
            if (this.OwnerIsRibbonGroup)
            {
                this.OwningRibbonGroup.Ribbon.BringIntoView(this);
            }
            else if (this.OwnerIsMenuInternal)
            {
                this.OwningMenuInternal.BringIntoView(this);
            }
            else if (this.OwnerIsApplicationMenuArea)
            {
                this.OwningApplicationMenuArea.ApplicationMenu.BringIntoView(this);
            }
            else if (this.OwningToolbarInternal is ApplicationMenuFooterToolbar)
            {
                ((ApplicationMenuFooterToolbar)this.OwningToolbarInternal).ApplicationMenu.BringIntoView(this);
            }
        }

        /// <summary>
        /// Dirties the size and appearance information cached for this tool.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void DirtyMetrics()
        {
            // While the manager is loading, only this tool's own metrics version is bumped; the
            // parent root tool is left alone.
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager != null && !manager.Loading)
            {
                ToolBase rootTool = this.SharedProps.RootTool;
                if (rootTool != null && rootTool.IsRootTool)
                {
                    // The parent root tool's metrics version is bumped too, so any cached size
                    // that depends on this tool is recalculated; when the parent is this tool, it
                    // is not bumped twice.
                    ToolBase parent = manager.GetParentRootTool(rootTool);
                    if (parent != this)
                    {
                        parent.SharedProps.BumpMetricsVersion();
                    }
                }
            }
            this.SharedProps.BumpMetricsVersion();
        }

        /// <summary>
        /// Returns true if tool is a merging child tool that is hidden because an equivalent parent tool was found or added.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool GetIsHiddenByMdiMerge() { return this.IsHiddenByMdiMerge; }

        /// <summary>
        /// Returns boolean indicating whether the tool has been customized at run-time.
        /// </summary>
        internal bool HasCustomizations
        {
            get
            {
                return this.ShouldSerializeCustomizedCaption(false) ||
                this.ShouldSerializeCustomizedDisplayStyle(false) ||
                this.ShouldSerializeCustomizedImage(false) ||
                this.ShouldSerializeCustomizedIsFirstInGroup(false) ||
                this.ShouldSerializeCustomizedRecentlyUsed(false) ||
                this.ShouldSerializeCustomizedVisible(false);
            }
        }

        /// <summary>
        /// Resets the runtime customizations made to the visible appearance of the tool, such as the caption, display style, image, etc.
        /// </summary>
        public void ResetState()
        {
            this.CustomizedCaption = null;
            this.CustomizedDisplayStyle = ToolDisplayStyle.Default;
            this.CustomizedIsFirstInGroup = DefaultableBoolean.Default;
            this.CustomizedRecentlyUsed = DefaultableBoolean.Default;
            this.CustomizedVisible = DefaultableBoolean.Default;
            this.CustomizedImage = null;

            this.RibbonCustomizedSmallImage = null;
            this.RibbonCustomizedLargeImage = null;

            this.ribbonCustomizedStockSmallImage = null;
            this.ribbonCustomizedStockLargeImage = null;

            this.ribbonCustomizedPreferredSize = RibbonToolSize.Default;

            this.ribbonCustomizedMinimumSize = RibbonToolSize.Default;

            this.ribbonCustomizedVisibility = DefaultableBoolean.Default;

            PopupMenuTool popupMenuTool = this as PopupMenuTool;
            if (popupMenuTool != null)
            {
                popupMenuTool.Tools.ResetCustomizations();
            }
        }

        /// <summary>
        /// Resets the tool and subordinate objects back to their default state.
        /// </summary>
        public virtual void Reset()
        {
            this.ResetInstanceProps();
            this.ResetSharedProps();
            this.ResetTag();
        }

        /// <summary>
        /// Resolves the appearance, defaulting invalid values to the control's default appearance. Unresolved value's remain unchanged.
        /// </summary>
        /// <param name="appearance">AppearanceData instance to resolve into.</param>
        public void ResolveAppearance(ref AppearanceData appearance)
        {
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;
            this.ResolveAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Resolves the appearance for a particular tool, defaulting invalid values to the control's default appearance or to the tools default logical value. Unresolved value's remain unchanged. Also resets the AppearancePropFlags values from requestedProps that were resolved.
        /// </summary>
        /// <param name="appearance">AppearanceData instance to resolve into.</param>
        /// <param name="requestedProps">Properties from AppearanceData requested to be resolved.</param>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveAppearance(false, ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Resolves the appearance for a particular tool, defaulting invalid values to the control's default appearance or to the tools default logical value. Unresolved values remain unchanged. Also resets the AppearancePropFlags values from requestedProps that were resolved.
		/// </summary>
		/// <param name="editArea">Parameter not used.</param>
		/// <param name="appearance">AppearanceData instance to resolve into.</param>
		/// <param name="requestedProps">Properties from AppearanceData requested to be resolved.</param>
		public void ResolveAppearance(bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppearance(editArea, ref appearance, ref requestedProps, this.DrawAsActive, this.IsPressed);
		}



        /// <summary>
        /// Resolves the appearance for a particular tool, defaulting invalid values to a context appearance or to the tools default logical value::defaults to a lower priority appearance. Unresolved values remain unchanged. Also resets the AppearancePropFlags values from requestedProps that were resolved.
        /// </summary>
        /// <param name="appearance">AppearanceData instance to resolve into.</param>
        /// <param name="requestedProps">Properties from AppearanceData requested to be resolved.</param>
        /// <param name="drawAsActive">Indicates whether the tool should be drawn as if it were the active tool.</param>
        /// <param name="drawAsPressed">Indicates whether the tool should be drawn as pressed.</param>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed)
        {
            this.ResolveAppearance(false, ref appearance, ref requestedProps, drawAsActive, drawAsPressed);
        }

        /// <summary>
        /// Resolves the appearance for a particular tool, defaulting invalid values to a context appearance or to the tools default logical value::defaults to a lower priority appearance. Unresolved values remain unchanged. Also resets the AppearancePropFlags values from requestedProps that were resolved.
        /// </summary>
        /// <param name="editArea">Parameter not used.</param>
        /// <param name="appearance">AppearanceData instance to resolve into.</param>
        /// <param name="requestedProps">Properties from AppearanceData requested to be resolved.</param>
        /// <param name="drawAsActive">Indicates whether the tool should be drawn as if it were the active tool.</param>
        /// <param name="drawAsPressed">Indicates whether the tool should be drawn as pressed.</param>
        public void ResolveAppearance(bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed)
        {
            this.ResolveAppearance(editArea, ref appearance, ref requestedProps, drawAsActive, drawAsPressed, null);
        }

        internal void ResolveAppearance(bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed, object context)
        {
            // if no manager, do nothing
            if (this.ToolbarsManager == null)
                return;

            // get the menu settings if appropriate
            MenuSettings menuSettings = null;
            bool applicationMenu = false;
            menuSettings = this.OwnerSettings as MenuSettings;
            UltraToolbarBase parentToolbar = this.OwnerInternal as UltraToolbarBase;

            // On a toolbar that is not a root toolbar, as with a popup toolbar in non-Office2000
            // styles, only BackColor is resolved as if on a menu. The flag is cleared from
            // requestedProps only if it was fully resolved, and the remaining properties go
            // through the normal path below.
            if (menuSettings != null || (parentToolbar != null && parentToolbar.RootToolbars == null))
            {
                if (parentToolbar != null && parentToolbar.RootToolbars == null && this.ToolbarsManagerInControl.IsNonOffice2000Style)
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        AppearancePropFlags propFlags = AppearancePropFlags.BackColor;
                        this.ResolveAppearanceHelper(true, false, editArea, ref appearance, ref propFlags, drawAsActive, drawAsPressed, this.UseLargeImagesOnMenuResolved, context);
                        if (0 == propFlags)
                            requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                }
                else
                    applicationMenu = menuSettings != null;
            }

            var applrMenuAreaBase = this.Owner as ApplicationMenuAreaBase;
            if (applrMenuAreaBase != null)
            {
                applicationMenu = true;
            }

            // Nothing is left to resolve once every requested flag has been cleared by the
            // BackColor step above.
            if (requestedProps != 0)
            {
                bool useLargeImages;

                if (applicationMenu)
                {
                    useLargeImages = this.UseLargeImagesOnMenuResolved;
                }
                else
                {
                    // The current ribbon size info, when present, decides large images over the
                    // toolbar setting; an application menu area's own setting overrides both.
                    if (null != this.CurrentToolSizeInfo)
                        useLargeImages = this.CurrentToolSizeInfo.UseLargeImages;
                    else
                        useLargeImages = this.UseLargeImagesOnToolbarResolved;
                }

                if (applrMenuAreaBase != null)
                {
                    useLargeImages = applrMenuAreaBase.SettingsResolved.UseLargeImagesResolved;
                }

                this.ResolveAppearanceHelper(applicationMenu, parentToolbar != null, editArea, ref appearance, ref requestedProps, drawAsActive, drawAsPressed, useLargeImages, context);
            }
        }

        /// <summary>
        /// Called to add menu items for this tool to the specified collection.
        /// </summary>
        internal virtual void AddMenuItems(ToolBase tool, MenuItemsCollection menuItems, MenuItemBase[] oldMenuItems)
        {
            MenuItemBase item = null;
            if (tool.IsToolInEditMode)
                item = MenuAgentBase.ExtractExistingMenuItem(tool, oldMenuItems);

            if (item == null)
                item = new ToolMenuItem(tool);

            menuItems.Add(item);
            return;
        }

        /// <summary>
        /// Caches the current position in the owner. Will be used to find the tool instance that our clone last vivified so as to preserve the persisted settings in our clone.
        /// </summary>
        internal void CachePositionInOwner()
        {


            // The occurrence is reset before it is recomputed, so the OwnerOccurrence lookup does
            // not read a stale cached value.
            this.cachedOwnerIndex = this.Index;
            this.cachedOwnerOccurrence = 0;
            this.cachedOwnerOccurrence = this.OwnerOccurrence;
        }

        /// <summary>
        /// Resolves and calculates the height of underlying tool instance, not the tool instance.
        /// </summary>
        internal int CalculateHeightResolved(bool useCalculateLogicalSize)
        {
            // Width and height are read from the underlying tool, which may be shared by several
            // instances; AttachToUnderlyingTool points it at this instance for the duration of the
            // call, and the finally block re-attaches whatever clone was attached before.
            if (this.UnderlyingTool != null)
            {
                ToolBase savedClone = null;
                try
                {
                    savedClone = this.AttachToUnderlyingTool();
                    ToolBase ut = this.UnderlyingTool;

                    // When the orientation is switched, as on a vertical toolbar, a tool's set
                    // width becomes its height; this mirrors CalculateWidthResolved, which uses
                    // the width only when the orientation is not switched.
                    if (ut.IsOrientationSwitched && ut.CanSetToolWidth)
                    {
                        int width = 0;
                        // The explicit width is taken in priority order: spring width, then
                        // instance width, then shared width. A value of zero or less means none is
                        // set. The result is never smaller than MinWidthResolved; for example, a
                        // width of 20 with a minimum of 40 gives 40.
                        if (ut.SpringWidth > 0)
                        {
                            width = ut.SpringWidth;
                        }
                        else if (ut.instanceProps != null && ut.instanceProps.ShouldSerializeWidth())
                        {
                            width = ut.instanceProps.Width;
                        }
                        else if (ut.SharedProps.ShouldSerializeWidth())
                        {
                            width = ut.SharedProps.Width;
                        }

                        if (width > 0)
                        {
                            return Math.Max(width, ut.MinWidthResolved);
                        }
                    }

                    // With useCalculateLogicalSize false, 0 means no explicit size is set, and
                    // callers decide the fallback themselves.
                    if (!useCalculateLogicalSize)
                    {
                        return 0;
                    }

                    Size ls = ut.CalculateLogicalSizeOfToolInstanceHelper();
                    return ls.Height;
                }
                finally
                {
                    if (savedClone != null)
                        savedClone.AttachToUnderlyingTool();
                }
            }

            return 0;
        }

        /// <summary>
        /// An MdiMerge instance tool looses it's position info when an instance of itself is initialized. This method should be called before we initialize an mdi merge instance tool to cache it's position in it's owner collection. This is typically called by the clone method.
        /// </summary>
        internal void CacheMdiMergeToolPositionInOwner()
        {
            if (this.IsMdiMergeTool)
            {
                // Cached values are filled in only when still unset (index below 0, occurrence 0),
                // so an earlier cache survives later clones; ForceCacheMdiMergeToolPositionInOwner
                // overwrites them unconditionally.
                if (this.cachedOwnerIndex < 0)
                {
                    this.cachedOwnerIndex = this.Index;
                }
                if (this.cachedOwnerOccurrence == 0)
                {
                    this.cachedOwnerOccurrence = this.OwnerOccurrence;
                }
            }
        }

        internal void CacheUnCustomizedInfo(ToolsCollectionBase unCustomizedParentCollection)
        {
            this.unCustomizedParentCollection = unCustomizedParentCollection;
        }

        /// <summary>
        /// Calculates the size information of the tool instance. Not the shared props!
        /// </summary>
        protected internal virtual Size CalculateLogicalSizeOfToolInstance()
        {
            return this.DefaultSize;
        }

        /// <summary>
        /// Calls 'CalculateLogicalSizeOfToolInstance' and makes adjustments for orientation...
        /// </summary>
        internal Size CalculateLogicalSizeOfToolInstanceHelper()
        {
            Size size = this.CalculateLogicalSizeOfToolInstance();

            // Width and height are swapped when the orientation is switched; for example, 80x22
            // becomes 22x80, and the swap happens before the touch-mode adjustment.
            if (this.IsOrientationSwitched)
                size = new Size(size.Height, size.Width);

            UltraToolbarsManager manager = this.ToolbarsManager;

            if (manager != null)
                return manager.AdjustSizeForTouchMode(size, this.UseLargeImages);

            return size;
        }

        /// <summary>
        /// Calculates the logical size of the tool instance as a button tool would.
        /// </summary>
        internal Size CalculateLogicalSizeOfToolInstanceAsButton()
        {
            return ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(this);
        }

        /// <summary>
        /// Resolves and calculates the width of underlying tool instance, not the tool instance.
        /// </summary>
        internal int CalculateWidthResolved(bool useCalculateLogicalSize)
        {
            ToolBase ut = this.UnderlyingTool;

            if (ut != null)
            {
                ToolBase savedClone = null;
                try
                {
                    savedClone = this.AttachToUnderlyingTool();

                    // The explicit width is used only when the orientation is not switched; in
                    // switched orientation it is applied to the height by CalculateHeightResolved.
                    if (!ut.IsOrientationSwitched && ut.CanSetToolWidth)
                    {
                        int width = 0;
                        if (ut.SpringWidth > 0)
                        {
                            width = ut.SpringWidth;
                        }
                        else if (ut.instanceProps != null && ut.instanceProps.ShouldSerializeWidth())
                        {
                            width = ut.instanceProps.Width;
                        }
                        else if (ut.SharedProps.ShouldSerializeWidth())
                        {
                            width = ut.SharedProps.Width;
                        }

                        if (width > 0)
                        {
                            return Math.Max(width, ut.MinWidthResolved);
                        }
                    }

                    if (!useCalculateLogicalSize)
                    {
                        return 0;
                    }

                    Size ls = ut.CalculateLogicalSizeOfToolInstanceHelper();
                    return ls.Width;
                }
                finally
                {
                    if (savedClone != null)
                        savedClone.AttachToUnderlyingTool();
                }
            }

            return 0;
        }

        internal virtual bool CanAddToCollection(ToolsCollectionBase tools)
        {
            return true;
        }

        internal void ClearUnCustomizedCache()
        {
            this.unCustomizedParentCollection = null;
        }

        /// <summary>
        /// Clones the tool so that we can maintain a non-vivified shared props. If you modify this method, make sure to also update the 'CloneTool' methods.
        /// </summary>
        /// <returns>Non-vivified shared and instance (if specified).</returns>
        internal ToolBase CloneForMenuInstance()
        {
            // The flag tells Clone which kind of copy is being made and is always cleared in
            // finally, so a failing clone does not leave later clones in this mode.
            this.isCloningForMenuInstance = true;

            ToolBase clone = null;
            try
            {
                clone = this.Clone(true);
                // The MdiMerge state is carried over by hand because the menu instance clone must
                // keep this tool's merge state.
                clone.mdiMergeState = this.mdiMergeState;
            }
            finally
            {
                this.isCloningForMenuInstance = false;
            }
            return clone;
        }

        /// <summary>
        /// Clones the tool so that we can maintain a non-vivified shared props. If you modify this method, make sure to also update the 'CloneTool' methods.
        /// </summary>
        /// <returns>Non-vivified shared and instance (if specified).</returns>
        internal ToolBase CloneForRootTool()
        {
            this.isCloningForRootTool = true;

            ToolBase clone = null;
            try
            {
                clone = this.Clone(true);
            }
            finally
            {
                this.isCloningForRootTool = false;
            }
            return clone;
        }

        /// <summary>
        /// Clone the tool.  The cloned tool will be a complete duplicate of the original.
        /// </summary>
        internal ToolBase CloneTool()
        {
            this.isCopyingToolSettings = true; // special flag indicating this
            ToolBase t;
            try
            {
                t = this.Clone(true);
            }
            finally
            {
                this.isCopyingToolSettings = false;
            }

            return t;
        }

        /// <summary>
        /// Copy the tool settings from another tool. The should be used to sync between the main toolbar and the cloned in-place toolbar.
        /// </summary>
        internal void CopyToolSettings(ToolBase sourceTool)
        {
            this.isCopyingToolSettings = true; // special flag indicating this
            try
            {
                // Root tools and tools with no owner take a full InitializeFrom; other tools copy
                // only instance props, or reset theirs when the source has none, so shared props
                // are left alone.
                if (this.IsRootTool || this.OwnerIsNull)
                {
                    // use internal init method...
                    this.InitializeFrom(sourceTool, false);
                }
                else if (sourceTool != null && sourceTool.HasInstanceProps)
                {
                    this.InstanceProps.InitializeFrom(sourceTool.InstanceProps);
                }
                else if (this.HasInstanceProps)
                {
                    this.ResetInstanceProps();
                }
            }
            finally
            {
                this.isCopyingToolSettings = false;
            }
        }

        /// <summary>
        /// Creates and returns an MdiMerge instance tool to be merged into a parent tools collection.
        /// </summary>
        internal ToolBase CreateMergeInstanceTool(UltraToolbarsManager parentManager, ToolsCollectionBase.MergeToolData mergeToolData)
        {
            ToolBase t = this.CreateMergeToolHelper(parentManager, false);

            if (t != null)
            {
                t.Tag = mergeToolData;

                // With no parent tool, the instance exists only to host the child tool and is
                // marked CreatedInstanceToHostChildTool.
                if (mergeToolData.ParentTool == null)
                    t.MdiMergeState |= MdiMergeState.CreatedInstanceToHostChildTool;

                // The merge props come from the parent tool when it is being replaced and from the
                // child tool otherwise; each case relies on that tool being non-null.
                if (mergeToolData.IsToolBeingReplaced)
                {
                    t.InstanceProps.CopyMergeProps(mergeToolData.ParentTool.InstanceProps);
                }
                else
                {
                    t.InstanceProps.CopyMergeProps(mergeToolData.ChildTool.InstanceProps);
                }
            }

            return t;
        }

        /// <summary>
        /// Creates and returns an MdiMerge instance tool to be added to the parent tools collection of a root tool.
        /// </summary>
        internal ToolBase CreateMergeRootTool(UltraToolbarsManager parentManager)
        {
            ToolBase t = this.CreateMergeToolHelper(parentManager, true);

            if (t != null)
            {
                // The root tool is added to the parent manager's merged tools and becomes its own
                // shared root.
                parentManager.MergedTools.InternalAdd(t);
                t.SharedProps.InternalSetRootTool(t);
            }

            return t;
        }

        /// <summary>
        /// Creates an instance of a merge tool class depending on the type of this tool instance.
        /// </summary>
        internal virtual ToolBase CreateMergeToolHelper(UltraToolbarsManager parentManager, bool createRootTool)
        {
            // Pick a default one
            return new MdiMergePlaceholderTool(this.Key);
        }

        /// <summary>
        /// Deactivates the tool if its owner does not have capture. We should deactivate a tool if it looses the mouse as some tools couple keeping the tool operational on the fact that it's active and not based on the fact that it has the mouse.
        /// </summary>
        internal void DeactivateToolUnlessOwnerHasCapture()
        {
            UltraToolbarsManager manager = this.ToolbarsManager;

            // On a toolbar the tool stays active while its toolbar holds capture; every other
            // owner is deactivated unconditionally, since active state, not mouse position, keeps
            // some tools working.
            if (this.OwnerIsToolbarInternal)
            {
                if (this.OwningToolbarInternal != manager.ToolbarWithCapture)
                    manager.InternalSetActiveTool(this, false, false);
            }
            else if (this.OwnerIsRibbonGroup)
            {
                manager.InternalSetActiveTool(this, false, false);
            }
            else
            {
                manager.InternalSetActiveTool(this, false, false);
            }
        }

        /// <summary>
        /// Tools shown on a tearaway or bumped-tools toolbar are copies, so the removal is
        /// redirected to the tool this copy was cloned from and to that tool's own collection; with
        /// no source tool nothing is deleted.
        /// </summary>
        internal void Delete()
        {
            ToolsCollectionBase tools = this.parentCollection;

            ToolsCollectionBase originalTools = tools;
            ToolBase tool = this;

            if (tools != null && tools.OwnerIsToolbar)
            {
                UltraToolbarBase toolbar = tools.Owner as UltraToolbarBase;

                // Deleting isn't supported during tearaway toolbars.
                if (null != toolbar.TearawayToolOwnerInternal || toolbar.IsBumpedToolsToolbar)
                {
                    tool = this.clonedFromTool;
                    if (tool == null)
                        return;

                    tools = tool.parentCollection;
                }
            }

            if (tools != null && tool != null)
            {
                tools.Remove(tool);

                // When the copy's collection differs from the one actually edited, the
                // quick-customize dropdown showing the bumped tools is refreshed, or closed when
                // its list no longer holds more than one tool.
                if (originalTools != tools)
                {
                    if (originalTools.OwnerIsToolbar)
                    {
                        UltraToolbarBase originalToolbar = (UltraToolbarBase)originalTools.Owner;

                        if (originalToolbar.IsBumpedToolsToolbar && originalToolbar.MainRootToolbar != null && originalToolbar.MainRootToolbar.QuickCustomizeTool != null)
                        {
                            if (originalTools.Count > 1)
                                originalToolbar.MainRootToolbar.QuickCustomizeTool.RefreshDropDownContents();
                            else
                                originalToolbar.MainRootToolbar.QuickCustomizeTool.CloseDropDown();
                        }
                    }
                }
            }


        }

        internal void DirtyOwnerElements()
        {
            UIElement el = this.GetOwnerElement();
            if (el != null)
                el.DirtyChildElements();
        }

        /// <summary>
        /// Causes the tool to display its tooltip.  Called when the mouse hovers over the tool foe a prescribed amount of time.
        /// </summary>
        internal void DisplayToolTip()
        {
            UltraToolbarsManager manager = this.ToolbarsManagerInControl;
            // Tooltips are suppressed while the toolbar list menu is open, or while a tool is
            // being edited and hot tracking is not allowed in edit mode.
            if (manager == null || manager.IsToolbarListMenuAgentOpen)
                return;

            if (manager.ToolBeingEdited != null && false == manager.CanHotTrackWhileInEditMode)
                return;

            if (!this.ShouldDisplayToolTip)
                return;

            UltraToolbarsManager mgr = this.ToolbarsManager;

            // toolTipDisplayed stops a second display for the same hover; it is set from the
            // result, so a failed display can be tried again.
            if (!this.toolTipDisplayed && mgr.ImmediateToolTipDisplayMode)
                this.toolTipDisplayed = mgr.DisplayToolTip(this);
        }

        /// <summary>
        /// Called during 'DrawTool' to possibly paint an insertion bar over the element being drawn within the specified graphics context
        /// </summary>
        /// <param name="element">UltraToolbarsToolUIElement instance.</param>
        /// <param name="drawParams">UIElementDrawParams instance.</param>
        internal void DrawToolInsertionBar(UIElement element, ref UIElementDrawParams drawParams)
        {
            UltraToolbarsManager manager = this.ToolbarsManagerInControl;

            if (manager.ShouldDisplayInsertionPoint(this, element))
            {
                UltraToolbarsManager.DrawToolDragInsertionPoint(this.UseVerticalInsertionBar, manager.DrawInsertionPointAtFarEnd, element, ref drawParams);
            }
        }

        /// <summary>
        /// Enters edit mode if this tool has an editor.
        /// </summary>
        internal bool EnterEditMode()
        {
            return this.EnterEditMode(false);
        }

        /// <summary>
        /// viaMouse is not passed on; every call through this overload uses the Unspecified source
        /// with no exceptions and no forced activation.
        /// </summary>
        internal bool EnterEditMode(bool viaMouse)
        {
            return this.EnterEditMode(EnterEditModeSource.Unspecified, false, false);
        }

        /// <summary>
        /// Returns true straight away when the tool is already in edit mode, and false when there
        /// is no manager in a control or CanEnterEditMode is false.
        /// </summary>
        internal bool EnterEditMode(EnterEditModeSource source, bool throwExceptions, bool ensureToolIsActive)
        {
            UltraToolbarsManager manager = this.ToolbarsManagerInControl;
            if (manager == null)
                return false;

            if (!this.CanEnterEditMode)
                return false;

            if (this.IsToolInEditMode)
                return true;

            // Setting IsActiveTool can be refused, so the property is read back; a refusal either
            // throws or returns false, depending on throwExceptions.
            if (ensureToolIsActive)
            {
                // Owner elements are verified first so that the tool has a current UIElement to
                // activate and to look up the embeddable editor element in.
                this.VerifyOwnerElements();
                this.IsActiveTool = true;

                if (!this.IsActiveTool)
                {
                    if (throwExceptions)
                        throw new InvalidOperationException(Shared.SR.GetString("LE_V2_Exception_49"));
                    else
                        return false;
                }
            }

            UIElement el = this.UIElement;

            // A missing UIElement throws only when the caller asked for exceptions; otherwise the
            // method falls through and returns the current edit state.
            if (throwExceptions && el == null)
                throw new InvalidOperationException(Shared.SR.GetString("LE_V2_Exception_50"));

            if (el != null)
                el = el.GetDescendant(typeof(EmbeddableUIElementBase));

            if (el != null)
            {
                EmbeddableEditorBase editor = this.Editor;
                UltraToolbarsManager tlbrsMgr = this.ToolbarsManagerInControl;

                // Hook up the editor's events here because not all tools have an editor and
                // the editor is recycled from tool instance to tool instance.
                bool sharedToolEditor = tlbrsMgr.IsSharedToolEditor(editor);
                if (!sharedToolEditor)
                    tlbrsMgr.HookEditorEvents(editor);

                // The previous ToolEnteringEditMode is saved and restored in finally, so nested or
                // re-entrant enter calls leave the manager as they found it even if the editor
                // throws.
                ToolBase prevToolEnteringEditMode = tlbrsMgr.ToolEnteringEditMode;
                tlbrsMgr.ToolEnteringEditMode = this;

                bool success = false;
                try { success = editor.EnterEditMode(el as EmbeddableUIElementBase); }
                finally
                {
                    tlbrsMgr.ToolEnteringEditMode = prevToolEnteringEditMode;
                }

                // On failure the handlers hooked above are removed, so an editor that never
                // entered edit mode is not left raising events into this manager.
                if (!success)
                {
                    // Unhook the events hooked above if the editor didn't enter edit mode.
                    if (!sharedToolEditor)
                        tlbrsMgr.UnhookEditorEvents(editor);
                }
                // Select all text unless the user clicked on the editor.
                else if (editor.IsInEditMode && editor.SupportsSelectableText
                    && source != EnterEditModeSource.ClickOnEditor)
                {
                    editor.SelectionStart = 0;
                    editor.SelectionLength = editor.TextLength;
                }

                // Once editing starts inside an open menu or application menu, the matching menu
                // item is activated so that menu keyboard navigation follows the tool being
                // edited.
                if (success && editor.IsInEditMode)
                {
                    if (this.OwnerIsMenuInternal && this.OwningMenuInternal.IsOpen)
                    {
                        MenuAgentBase agent = this.OwningMenuInternal.MenuAgent;
                        MenuItemBase menuItem = agent != null ? agent.GetMenuItemFromTool(this) : null;

                        if (menuItem != null)
                        {
                            menuItem.Activate();
                        }
                    }

                    if (this.OwnerIsApplicationMenuArea && this.OwningApplicationMenuArea.ApplicationMenu.IsOpen)
                    {
                        MenuAgentBase agent = this.OwningApplicationMenuArea.ApplicationMenu.MenuAgent;
                        MenuItemBase menuItem = agent != null ? agent.GetMenuItemFromTool(this) : null;

                        if (menuItem != null)
                            menuItem.Activate();
                    }
                }
            }

            // The result is read back from IsToolInEditMode rather than from success, so a tool
            // already in edit mode, or one whose editor has no UI element, reports its real state.
            return this.IsToolInEditMode;
        }

        /// <summary>
        /// Exits editing mode.
        /// </summary>
        /// <param name="forceExit">Indicates whether to exit even if the editing operation is cancelled by returning false from the AfterExitEditMode event.</param>
        /// <param name="applyChanges">Indicates whether to commit all changes made to the editing session.  </param>
        /// <returns>Returns true if the tool exits edit mode, or has previously exited edit mode.</returns>
        internal bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            if (!this.IsToolInEditMode)
                return true;

            UltraToolbarsManager tlbrsMgr = this.ToolbarsManagerInControl;

            // If we are inside the call to BeforeExitEditMode, we don't want exit edit mode
            // to close the drop down or else we'll get infinite recursion.
            if (null != tlbrsMgr && tlbrsMgr.IsInBeforeExitEditMode)
            {
                // The force request is recorded on the manager so the outer BeforeExitEditMode
                // handling can honour it after returning, since this nested call reports that it
                // did not exit.
                if (forceExit)
                    tlbrsMgr.IsForceExitRequested = true;

                return false;
            }

            // Editor is dereferenced without a null check; this relies on any tool for which
            // IsToolInEditMode is true also returning a non-null Editor, which the base
            // implementation (always null) never does.
            if (this.Editor.IsDroppedDown)
            {
                if (this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea)
                    this.Editor.CloseUp();
            }

            // Closing up the dropdown can itself end the edit session, so edit mode is checked
            // again before asking the editor to exit; a second exit call is avoided when the
            // close-up already did it.
            if (!this.IsToolInEditMode)
                return true;

            // The manager flag is saved and restored rather than simply set and cleared, so a
            // nested exit started while another exit is in progress does not clear the outer
            // call's flag early.
            bool savedIsToolExitingEditMode = false;

			if ( null != tlbrsMgr )
			{
				savedIsToolExitingEditMode = tlbrsMgr.IsToolExitingEditMode;
				tlbrsMgr.IsToolExitingEditMode = true;
			}

            bool ret;
            try { ret = this.Editor.ExitEditMode(forceExit, applyChanges); }
            finally
            {
                if (null != tlbrsMgr)
                    tlbrsMgr.IsToolExitingEditMode = savedIsToolExitingEditMode;
            }

            return ret;
        }

        internal SubObjectPropChangeEventHandler GetSubObjectPropChangeHandler()
        {
            return this.SubObjectPropChangeHandler;
        }

        /// <summary>
        /// Raises the owner's NotifyPropChange method.
        /// </summary>
        /// <param name="propId">Id of the property that changed.</param>
        protected internal void CallNotifyPropChange(System.Enum propId)
        {
            this.NotifyPropChange(propId);
        }

        internal void CallNotifyPropChange(PropertyIds propertyIds, PropChangeInfo propChange)
        {
            this.NotifyPropChange(propertyIds, propChange);
        }


        internal void ForceCacheMdiMergeToolPositionInOwner()
        {
            if (this.IsMdiMergeTool)
            {
                this.cachedOwnerIndex = this.Index;
                this.cachedOwnerOccurrence = this.OwnerOccurrence;
            }
        }

        /// <summary>
        /// Returns a remap table for the image being drawn on the tool instance.
        /// </summary>
        /// <param name="image">The picture object.</param>
        /// <param name="isOnToolbar">Indicates whether we are drawing the image to be displayed on the toolbar.</param>
        /// <param name="isHotTracked">Indicates whether the tool instance is hovered over.</param>
        /// <returns>array of ColorMaps that specifies colors to reprint in the image.</returns>
        protected internal virtual ColorMap[] GetColorRemapTable(object image, bool isOnToolbar, bool isHotTracked)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager != null)
                return manager.GetTransparentColorMapTable(image, isOnToolbar);

            return null;
        }

        internal ToolBase GetFirstVisibleToolInstanceAndBringIntoView()
        {
            // Each visible instance is scrolled into view and its elements are verified, and the
            // first one that actually has a UIElement is returned; the result is null when none
            // does.
            foreach (ToolBase tool in this.SharedProps.ToolInstances)
            {
                if (tool.VisibleResolved)
                {
                    tool.BringIntoView();
                    tool.VerifyOwnerElements();
                    if (tool.UIElement != null)
                        return tool;
                }
            }

            return null;
        }

        internal Color GetImageMappingColor(bool isOnToolbar, bool isBorderColor, bool isHotTracked, Color fallback)
        {
            ResolutionOrderInfo info = StyleUtils.GetResolutionOrder(this.ToolbarsManagerInControl);

            // if neither is enabled then skip it
            if (!info.UseStyleAfter && !info.UseStyleBefore)
                return fallback;

            UIRole role;

            // see if there is a uirole for this tool
            if (isOnToolbar)
                role = this.UIRoleOnToolbars;
            else
                role = this.UIRoleOnMenus;

            if (role == null)
                return fallback;

            bool enabled = this.EnabledResolved;
            AppearancePropFlags propFlags;

            // Only one colour is resolved: border colour, or else fore colour chosen by the
            // enabled state.
            if (isBorderColor)
                propFlags = AppearancePropFlags.BorderColor;
            else if (enabled)
                propFlags = AppearancePropFlags.ForeColor;
            else
                propFlags = AppearancePropFlags.ForeColorDisabled;

            // try to resolve its fore color
            AppearanceData appData = new AppearanceData();

            // The hot-tracked state is resolved first so it wins, and the Normal state fills in
            // only what it left unresolved.
            if (isHotTracked)
                role.ResolveAppearance(ref appData, ref propFlags, Win.AppStyling.RoleState.HotTracked);

            role.ResolveAppearance(ref appData, ref propFlags, Win.AppStyling.RoleState.Normal);

            // if all of it was resolved return it.
            if (propFlags == 0)
            {
                if (isBorderColor)
                    return appData.BorderColor;

                if (enabled)
                    return appData.ForeColor;

                return appData.ForeColorDisabled;
            }

            // otherwise use the default
            return fallback;
        }

        /// <summary>
        /// Returns the KeyTipContainer implemented by this object.
        /// </summary>
        /// <returns>The IKeyTipContainer implemented by this object.</returns>
        internal virtual IKeyTipContainer GetKeyTipContainer()
        {
            return this as IKeyTipContainer;
        }
    }
}
