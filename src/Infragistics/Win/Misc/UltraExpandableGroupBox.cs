namespace Infragistics.Win.Misc
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Design;
    using Infragistics.Shared;
    using System.ComponentModel.Design;
    using System;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Win.AppStyling;


    /// <summary>
    /// An expandable group box is similar to an ultra group box with an expansion icon and the contents normally 
    /// displayed in the normal group box box hidden except for the header text and the expansion icon.
    /// </summary>
    [ComponentAppearance("UltraExpandableGroupBox")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraExpandableGroupBox.png")]
    [DefaultEvent("ExpandedStateChanging")]
    [Designer("Infragistics.Win.Misc.Design.UltraExpandableGroupBoxDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [LocalizedDescription("LD_UltraExpandableGroupBox")]
    public class UltraExpandableGroupBox : UltraGroupBox, IUltraLicensedComponent
    {
        // <summary>
        // This event is fired after control's <see cref="Expanded"/> property has changed.
        // </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_E_ExpandedStateChanged")]
        public event EventHandler ExpandedStateChanged
        {
            add
            {
                this.Events.AddHandler(UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGED, value);
            }

            remove
            {
                this.Events.RemoveHandler(UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGED, value);
            }
        }

        // <summary>
        // This event is fired when the control's <see cref="Expanded"/> property is about to be changed.
        // </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_E_ExpandedStateChanging")]
        public event CancelEventHandler ExpandedStateChanging
        {
            add
            {
                this.Events.AddHandler(UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGING, value);
            }

            remove
            {
                this.Events.RemoveHandler(UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGING, value);
            }
        }

        #region Fields

        private static readonly object EVENT_EXPANDEDSTATECHANGED = new object();
        private static readonly object EVENT_EXPANDEDSTATECHANGING = new object();

        /// <summary>
        /// Stores the expansion indicator setting for the control
        /// </summary>
        private GroupBoxExpansionIndicator expansionIndicator;

        private Image expansionIndicatorCollapsedCustom;
        private Image expansionIndicatorCollapsedDefault;
        private Image expansionIndicatorExpandedCustom;
        private Image expansionIndicatorExpandedDefault;

        private bool expanded = true;

        private GroupBoxHeaderClickAction headerClickAction;
        private AppearanceHolder headerCollapsedAppearanceHolder;
        private AppearanceHolder headerExpandedAppearanceHolder;
        private AppearanceHolder headerHotTrackingAppearanceHolder;
        private DefaultableBoolean useHotTracking;
        private UltraExpandableGroupBoxPanel panel;

        /// <summary>
        /// Used to preserve the Expanded state of the control if it is set while the control is initializing
        /// </summary>
        private DefaultableBoolean isExpandedWhileInitializing;

        private Size expandedSize = Size.Empty;
        private bool showFocus = true;

        /// <summary>
        /// While set, a change of Expanded fires no events, keeps the panel's visibility and runs no layout.
        /// </summary>
        internal bool SuppressExpansionEvents;

        #endregion Fields

        /// <summary>
        /// Initializes a new ExpandableGroupBox instance using its default constructor.
        /// </summary>
        public UltraExpandableGroupBox() 
        {
            // The group box takes focus and is a tab stop so the keyboard toggle and focus cue
            // work.
            this.TabStop = true;
            this.SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// Returns the preferred size of the control based on its text, borders, margins, icon size, etc.
        /// </summary>
        /// <param name="proposedSize">If one of the dimensions of the proposed size is set to 0, the <see cref="UltraGroupBox"/> will calculate the preferred height or width based on the specified width or height.</param>
        /// <returns>Returns a System.Drawing.Size rectangle that specifies the height and width of the preferred size of the control.</returns>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            // The panel holds the child controls, so their preferred size is measured in panel
            // space and the header and border space is added back afterwards.
            if (this.panel != null)
            {
                // Subtract out the space needed for the header stuff since the call
                // to the base will calculate the size of its control area instead of
                // just that associated with the controls - which is what the panel width/height
                // is.
                //
                Size nonControlSize = this.GetPreferredControlSize(Size.Empty);

                // A zero dimension means unconstrained and must stay zero, so only nonzero
                // dimensions are reduced. Example: a proposed width of 300 with 10 of non-client
                // width becomes 290 for the panel.
                if (proposedSize.Width != 0)
                    proposedSize.Width -= nonControlSize.Width;

                if (proposedSize.Height != 0)
                    proposedSize.Height -= nonControlSize.Height;

                return this.GetPreferredControlSize(this.panel.GetPreferredSize(proposedSize));
            }

            return base.GetPreferredSize(proposedSize);
        }

        /// <summary>
        /// Gets the border style for the when defaults are resolved
        /// </summary>
        public override GroupBoxBorderStyle BorderStyleResolved
        {
            get
            {
                GroupBoxBorderStyle borderStyleResolved = base.BorderStyleResolved;

                // Collapsing only changes border styles that would draw sides around the hidden
                // content area; header-only styles and None are returned unchanged.
                if (this.Expanded)
                    return borderStyleResolved;

                switch (borderStyleResolved)
                {
                    case GroupBoxBorderStyle.Header3D:
                    case GroupBoxBorderStyle.HeaderDoubleSolid:
                    case GroupBoxBorderStyle.HeaderSolid:
                    case GroupBoxBorderStyle.None:
                        return borderStyleResolved;
                }

                GroupBoxBorderStyle collapsedBorderStyle;

                // Parallel and rectangular styles collapse to a closed rectangle when the header
                // sits inside the border, and to a header-only line of the same weight otherwise.
                if (borderStyleResolved == GroupBoxBorderStyle.Parallel3D ||
                    borderStyleResolved == GroupBoxBorderStyle.Rectangular3D)
                {
                    collapsedBorderStyle = this.HeaderIsInsideBorder ?
                        GroupBoxBorderStyle.Rectangular3D :
                        GroupBoxBorderStyle.Header3D;

                }
                else if (borderStyleResolved == GroupBoxBorderStyle.ParallelDoubleSolid ||
                    borderStyleResolved == GroupBoxBorderStyle.RectangularDoubleSolid)
                {
                    collapsedBorderStyle = this.HeaderIsInsideBorder ?
                        GroupBoxBorderStyle.RectangularDoubleSolid :
                        GroupBoxBorderStyle.HeaderDoubleSolid;
                }
                else if (borderStyleResolved == GroupBoxBorderStyle.ParallelSolid ||
                    borderStyleResolved == GroupBoxBorderStyle.RectangularSolid)
                {
                    collapsedBorderStyle = this.HeaderIsInsideBorder ?
                        GroupBoxBorderStyle.RectangularSolid :
                        GroupBoxBorderStyle.HeaderSolid;
                }
                else if (borderStyleResolved == GroupBoxBorderStyle.Rounded)
                {
                    // A rounded border stays rounded when collapsed only for the Office2000 and XP
                    // view styles; the other view styles use a solid rectangle.
                    if (this.HeaderIsInsideBorder)
                    {
                        collapsedBorderStyle = this.ViewStyleResolved == GroupBoxViewStyle.Office2000 ||
                            this.ViewStyleResolved == GroupBoxViewStyle.XP ?
                            GroupBoxBorderStyle.Rounded :
                            GroupBoxBorderStyle.RectangularSolid;
                    }
                    else
                        collapsedBorderStyle = GroupBoxBorderStyle.HeaderSolid;
                }
                else
                {
                    // This is the fallback for any other resolved style, so the getter always
                    // returns a value.
                    collapsedBorderStyle = GroupBoxBorderStyle.Header3D; // In case an invalid style gets through
                }
                return collapsedBorderStyle;
            }
        }

        public new System.Windows.Forms.Control.ControlCollection Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Determines if the control is expanded or collapsed
        /// </summary>
        /// <remarks>
        /// If set, this property fires the <see cref="ExpandedStateChanging"/> and <see cref="ExpandedStateChanged"/> 
        /// events, which provide an opportunity to programmatically prevent the control from collapsing and expanding.
        /// <para><b>Note:</b> The designer will hide contained controls to conserve space when the control is collapsed.</para></remarks>
        /// <seealso cref="System.Windows.Forms.Control.Controls"/>
        /// <seealso cref="ExpandedStateChanging"/>
        /// <seealso cref="ExpandedStateChanged"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_Expanded")]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Expanded
        {
            get { return this.expanded; }
            set
            {
                this.SetExpanded(value, true);
            }
        }

        internal void SetExpanded(bool value, bool modifyControlSize)
        {
            // While initializing, the request is only recorded and no events fire. It is applied
            // later by SetExpandedStateOnceControlIsCreatedAndInitialized, and the last value set
            // wins.
            if (this.IsInitializing)
            {
                this.isExpandedWhileInitializing = (value == false ? DefaultableBoolean.False : DefaultableBoolean.True);
                return;
            }

            // Setting the current value again is a no-op, so ExpandedStateChanging and
            // ExpandedStateChanged fire only on a real change.
            if (value != this.expanded)
            {
                // don't execute event code when we're supposed to be suppressing it
                if (this.SuppressExpansionEvents == false)
                {
                    var cancelEventArgs = new CancelEventArgs();
                    this.FireEvent(GroupBoxEventId.ExpandedStateChanging, cancelEventArgs);
                    // A canceled change returns before any state, size or layout is touched, so
                    // the control is left exactly as it was.
                    if (cancelEventArgs.Cancel)
                        return;
                }

                // if we're collapsing and not suppressing events then
                // remember the current size as the ExpandedSize
                if (value == false && this.isExpandedWhileInitializing == DefaultableBoolean.Default && this.SuppressExpansionEvents == false)
                    this.ExpandedSize = this.Size;

                // The field must be updated before ModifyControlSize, which reads Expanded to
                // choose between the expanded and the header-only size.
                this.expanded = value;

                // don't update our Controls' visibility if we're supposed to be suppressing it
                if (this.SuppressExpansionEvents == false)
                    this.SetPanelVisibility(value);

                if (modifyControlSize)
                    this.ModifyControlSize(true);

                // The element tree is rebuilt so the header and indicator reflect the new state
                // before layout runs and the events fire.
                this.ControlUIElement.DirtyChildElements();
                this.ControlUIElement.VerifyChildElements();

                // don't run our PerformLayout code if we're supposed to be suppressing it
                if (this.SuppressExpansionEvents == false)
                    this.PerformLayout();

                this.NotifyPropChange(GroupBoxPropertyIds.Expanded);

                // don't fire our ExpandedStateChanged event if we're supposed to be suppressing it
                if (this.SuppressExpansionEvents == false)
                    this.FireEvent(GroupBoxEventId.ExpandedStateChanged, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns/sets a Size structure that contains the specified size of the control when it is expanded
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.Drawing.Size ExpandedSize
        {
            get { return this.expandedSize; }
            set 
            {
                this.expandedSize = value; 
            }
        }

        /// <summary>
        /// The expansion indicator that will be displayed by the control.
        /// </summary>
        /// <remarks>
        /// <seealso cref="ExpansionIndicatorResolved"/>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_ExpansionIndicator")]
        [DefaultValue(GroupBoxExpansionIndicator.Default)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public GroupBoxExpansionIndicator ExpansionIndicator
        {
            get
            {
                return this.expansionIndicator;
            }
            set
            {
                if (value != this.expansionIndicator)
                {
                    GroupBoxUtil.ValidateEnumValue(typeof(GroupBoxExpansionIndicator), value);

                    this.expansionIndicator = value;

                    if (!this.IsInitializing)
                        ControlUIElement.DirtyChildElements();

                    NotifyPropChange(GroupBoxPropertyIds.ExpansionIndicator);
                }
            }
        }

        /// <summary>
        /// The resolved setting of the ExpansionIndicator property. If the ExpansionIndicator
        /// property is set to Default, the ExpansionIndicatorResolved property will return the actual
        /// expansion indicator to be displayed. This property is read-only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GroupBoxExpansionIndicator ExpansionIndicatorResolved
        {
            get
            {
                object cachedValue;

                // The resolved value is cached by StyleUtils; OnPropertyChanged clears the cache
                // when any indicator property changes. An unresolved Default falls back to Near.
                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxExpansionIndicator, out cachedValue) == false)
                {
                    cachedValue = StyleUtils.CachePropertyValue(this,
                        StyleUtils.CachedProperty.GroupBoxExpansionIndicator,
                        this.ExpansionIndicator,
                        GroupBoxExpansionIndicator.Default,
                        GroupBoxExpansionIndicator.Near);
                }

                return (GroupBoxExpansionIndicator)cachedValue;
            }
        }

        /// <summary>
        /// The expansion indicator image that will be displayed when the control is collapsed.
        /// </summary>
        /// <seealso cref="HasExpansionIndicatorCollapsed"/>
        /// <seealso cref="ResetExpansionIndicatorCollapsed"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_ExpansionIndicatorCollapsed")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image ExpansionIndicatorCollapsed
        {
            get
            {
                return this.expansionIndicatorCollapsedCustom;
            }
            set
            {
                if (value != this.ExpansionIndicatorCollapsed)
                {
                    this.expansionIndicatorCollapsedCustom = value;

                    if (this.IsInitializing == false)
                        this.ControlUIElement.DirtyChildElements();

                    this.NotifyPropChange(GroupBoxPropertyIds.ExpansionIndicatorCollapsed);
                }
            }
        }

        /// <summary>
        /// Returns true if the <b>ExpansionIndicatorCollapsed</b> property has been set to a custom image.
        /// </summary>
        /// <seealso cref="ExpansionIndicatorCollapsed"/>
        /// <seealso cref="ResetExpansionIndicatorCollapsed"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasExpansionIndicatorCollapsed
        {
            get { return this.expansionIndicatorCollapsedCustom != null; }
        }

        /// <summary>
        /// Indicates whether the value of the <b>ExpansionIndicatorCollapsed</b> property should be persisted in InitializeLayout code.
        /// </summary>
        /// <returns>True if the property should be serialized, otherwise false.</returns>
        protected bool ShouldSerializeExpansionIndicatorCollapsed()
        {
            return this.HasExpansionIndicatorCollapsed;
        }

        /// <summary>
        /// Resets the value of the <b>ExpansionIndicatorCollapsed</b> property to its default state.
        /// </summary>
        /// <remarks>
        /// Calling this method results in the Value property returning its default value.
        /// Default values are specified by the current style and depend on the property.
        /// </remarks>
        /// <seealso cref="ExpansionIndicatorCollapsed"/>
        /// <seealso cref="HasExpansionIndicatorCollapsed"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetExpansionIndicatorCollapsed()
        {
            if (this.HasExpansionIndicatorCollapsed)
            {
                this.expansionIndicatorCollapsedCustom = null;

                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements();

                NotifyPropChange(GroupBoxPropertyIds.ExpansionIndicatorCollapsed);
            }
        }

        /// <summary>
        /// The expansion indicator image that will be displayed when the control is expanded
        /// </summary>
        /// <remarks>
        /// <seealso cref="ExpansionIndicatorImage"/>
        /// <seealso cref="HasExpansionIndicatorExpanded"/>
        /// <seealso cref="ResetExpansionIndicatorExpanded"/>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_ExpansionIndicatorExpanded")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ExpansionIndicatorExpanded
        {
            get
            {
                return this.expansionIndicatorExpandedCustom;
            }
            set
            {
                if (value != this.ExpansionIndicatorExpanded)
                {
                    this.expansionIndicatorExpandedCustom = value;

                    if (this.IsInitializing == false)
                        this.ControlUIElement.DirtyChildElements();

                    this.NotifyPropChange(GroupBoxPropertyIds.ExpansionIndicatorExpanded);
                }
            }
        }

        /// <summary>
        /// Returns true if the <b>ExpansionIndicatorExpanded</b> property has been set to a custom image.
        /// </summary>
        /// <seealso cref="ExpansionIndicatorExpanded"/>
        /// <seealso cref="ResetExpansionIndicatorExpanded"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasExpansionIndicatorExpanded
        {
            get { return this.expansionIndicatorExpandedCustom != null; }
        }

        /// <summary>
        /// Indicates whether the value of the <b>ExpansionIndicatorExpanded</b> property should be persisted in InitializeLayout code.
        /// </summary>
        /// <returns>True if the property should be serialized, otherwise false.</returns>
        protected bool ShouldSerializeExpansionIndicatorExpanded()
        {
            return this.HasExpansionIndicatorExpanded;
        }

        /// <summary>
        /// Resets the value of the <b>ExpansionIndicatorExpanded</b> property to its default state.
        /// </summary>
        /// <remarks>
        /// Calling this method results in the Value property returning its default value.
        /// Default values are specified by the current style and depend on the property.
        /// </remarks>
        /// <seealso cref="ExpansionIndicatorExpanded"/>
        /// <seealso cref="HasExpansionIndicatorExpanded"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetExpansionIndicatorExpanded()
        {
            if (this.HasExpansionIndicatorExpanded)
            {
                this.expansionIndicatorExpandedCustom = null;

                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements();

                NotifyPropChange(GroupBoxPropertyIds.ExpansionIndicatorExpanded);
            }
        }

        /// <summary>
        /// A <see cref="GroupBoxHeaderClickAction"/> value that determines the expansion indicator behavior when the user clicks on the control header.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The default value of <b>HeaderClickAction</b> is <b>Default</b>. 
        /// This value is resolved based on the <see cref="ExpansionIndicator"/> setting of the control as follows:
        /// <ul>
        /// <li>If <b>ExpansionIndicator</b> is set to <b>None</b>, <b>HeaderClickAction</b> defaults to <b>ToggleExpansion</b>.
        /// <p/>Clicking anywhere within the header area will cause the control's <see cref="Expanded"/> property to toggle.</li>
        /// <li>Otherwise <b>HeaderClickAction</b> defaults to <b>None</b>.
        /// <p/>However, you can set the <b>HeaderClickAction</b> property to <b>ToggleExpansion</b>, which will cause clicks in the header area <b>outside</b> of the expansion indicator to cause the 
        /// <b>Expanded</b> property to toggle.</li>
        /// </ul>
        /// Note that even if the user cannot toggle the state of the control by clicking on the control header, that action can still be accomplished at design time or in code.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_HeaderClickAction")]
        [DefaultValue(GroupBoxHeaderClickAction.Default)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public GroupBoxHeaderClickAction HeaderClickAction
        {
            get
            {
                return this.headerClickAction;
            }
            set
            {
                GroupBoxUtil.ValidateEnumValue(typeof(GroupBoxHeaderClickAction), value);

                this.headerClickAction = value;

                this.NotifyPropChange(GroupBoxPropertyIds.HeaderClickAction);
            }
        }

        [Browsable(false)]
        public GroupBoxHeaderClickAction HeaderClickActionResolved
        {
            get
            {
                // An explicit setting wins. When no indicator is shown, the header itself toggles
                // expansion; otherwise header clicks do nothing by default.
                if (this.HeaderClickAction != GroupBoxHeaderClickAction.Default)
                    return this.HeaderClickAction;

                GroupBoxExpansionIndicator expIndicator = this.ExpansionIndicatorResolved;

                if (expIndicator == GroupBoxExpansionIndicator.None)
                    return GroupBoxHeaderClickAction.ToggleExpansion;

                return GroupBoxHeaderClickAction.None;
                
            }
        }

        /// <summary>
        /// The appearance of the header when the control is collapsed.
        /// </summary>
        /// <value>An <see cref="Infragistics.Win.AppearanceBase"/> object whose properties are used to determine the appearance of the header element when the control is collapsed.</value>
        /// <seealso cref="HasHeaderCollapsedAppearance"/>
        /// <seealso cref="ResetHeaderCollapsedAppearance"/>
        /// <seealso cref="HeaderExpandedAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_HeaderCollapsedAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase HeaderCollapsedAppearance
        {
            get
            {
                if (this.headerCollapsedAppearanceHolder == null)
                    this.headerCollapsedAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                return this.headerCollapsedAppearanceHolder.Appearance;
            }
            set
            {
                if (GroupBoxUtil.ShouldUseNewAppearance(this.headerCollapsedAppearanceHolder, value))
                {
                    if (this.headerCollapsedAppearanceHolder == null)
                        this.headerCollapsedAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                    this.headerCollapsedAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(GroupBoxPropertyIds.HeaderCollapsedAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the <b>HeaderCollapsedAppearance</b> property has been set.
        /// </summary>
        /// <seealso cref="HeaderCollapsedAppearance"/> 
        /// <seealso cref="ResetHeaderCollapsedAppearance"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHeaderCollapsedAppearance
        {
            get
            {
                return this.headerCollapsedAppearanceHolder != null && this.headerCollapsedAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates whether the value of the <b>HeaderCollapsedAppearance</b> property should be persisted in InitializeLayout code.
        /// </summary>
        /// <returns>True if the property should be serialized, otherwise false.</returns>
        protected bool ShouldSerializeHeaderCollapsedAppearance()
        {
            return this.HasHeaderCollapsedAppearance &&
                    this.headerCollapsedAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of the <b>HeaderCollapsedAppearance</b> property to its default state.
        /// </summary>
        /// <remarks>
        /// Calling this method results in the Value property returning its default value.
        /// Default values are specified by the current style and depend on the property.
        /// </remarks>
        /// <seealso cref="HeaderCollapsedAppearance"/>
        /// <seealso cref="HasHeaderCollapsedAppearance"/> 
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHeaderCollapsedAppearance()
        {
            if (this.HasHeaderCollapsedAppearance)
            {
                this.headerCollapsedAppearanceHolder.Reset();

                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements();

                NotifyPropChange(GroupBoxPropertyIds.HeaderCollapsedAppearance);
            }
        }

        /// <summary>
        /// The appearance of the header when the control is expanded.
        /// </summary>
        /// <value>An <see cref="Infragistics.Win.AppearanceBase"/> object whose properties are used to determine the appearance of the header element when the control is expanded.</value>
        /// <seealso cref="HasHeaderExpandedAppearance"/>
        /// <seealso cref="ResetHeaderExpandedAppearance"/>
        /// <seealso cref="HeaderCollapsedAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_HeaderExpandedAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase HeaderExpandedAppearance
        {
            get
            {
                if (this.headerExpandedAppearanceHolder == null)
                    this.headerExpandedAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                return this.headerExpandedAppearanceHolder.Appearance;
            }
            set
            {
                if (GroupBoxUtil.ShouldUseNewAppearance(this.headerExpandedAppearanceHolder, value))
                {
                    if (this.headerExpandedAppearanceHolder == null)
                        this.headerExpandedAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                    this.headerExpandedAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(GroupBoxPropertyIds.HeaderExpandedAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the <b>HeaderExpandedAppearance</b> property has been set.
        /// </summary>
        /// <seealso cref="HeaderExpandedAppearance"/> 
        /// <seealso cref="ResetHeaderExpandedAppearance"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHeaderExpandedAppearance
        {
            get
            {
                return this.headerExpandedAppearanceHolder != null && this.headerExpandedAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates whether the value of the <b>HeaderExpandedAppearance</b> property should be persisted in InitializeLayout code.
        /// </summary>
        /// <returns>True if the property should be serialized, otherwise false.</returns>
        protected bool ShouldSerializeHeaderExpandedAppearance()
        {
            return this.HasHeaderExpandedAppearance &&
                    this.headerExpandedAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of the <b>HeaderExpandedAppearance</b> property to its default state.
        /// </summary>
        /// <remarks>
        /// Calling this method results in the Value property returning its default value.
        /// Default values are specified by the current style and depend on the property.
        /// </remarks>
        /// <seealso cref="HeaderExpandedAppearance"/>
        /// <seealso cref="HasHeaderExpandedAppearance"/> 
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHeaderExpandedAppearance()
        {
            if (this.HasHeaderExpandedAppearance)
            {
                this.headerExpandedAppearanceHolder.Reset();

                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements();

                NotifyPropChange(GroupBoxPropertyIds.HeaderExpandedAppearance);
            }
        }

        /// <summary>
        /// The appearance of the header when when the control is hot tracked.
        /// </summary>
        /// <value>An <see cref="Infragistics.Win.AppearanceBase"/> object whose properties are used to determine the appearance of the header element when the control is hot tracked.</value>
        /// <seealso cref="HasHeaderHotTrackingAppearance"/>
        /// <seealso cref="ResetHeaderHotTrackingAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_HeaderHotTrackingAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase HeaderHotTrackingAppearance
        {
            get
            {
                if (this.headerHotTrackingAppearanceHolder == null)
                    this.headerHotTrackingAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                return this.headerHotTrackingAppearanceHolder.Appearance;
            }
            set
            {
                if (GroupBoxUtil.ShouldUseNewAppearance(this.headerHotTrackingAppearanceHolder, value))
                {
                    if (this.headerHotTrackingAppearanceHolder == null)
                        this.headerHotTrackingAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

                    this.headerHotTrackingAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(GroupBoxPropertyIds.HeaderHotTrackingAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the <b>HeaderHotTrackingAppearance</b> property has been set.
        /// </summary>
        /// <seealso cref="HeaderHotTrackingAppearance"/> 
        /// <seealso cref="ResetHeaderHotTrackingAppearance"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHeaderHotTrackingAppearance
        {
            get
            {
                return this.headerHotTrackingAppearanceHolder != null && this.headerHotTrackingAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates whether the value of the <b>HeaderHotTrackingAppearance</b> property should be persisted in InitializeLayout code.
        /// </summary>
        /// <returns>True if the property should be serialized, otherwise false.</returns>
        protected bool ShouldSerializeHeaderHotTrackingAppearance()
        {
            return this.HasHeaderHotTrackingAppearance &&
                    this.headerHotTrackingAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of the <b>HeaderHotTrackingAppearance</b> property to its default state.
        /// </summary>
        /// <remarks>
        /// Calling this method results in the Value property returning its default value.
        /// Default values are specified by the current style and depend on the property.
        /// </remarks>
        /// <seealso cref="HeaderHotTrackingAppearance"/>
        /// <seealso cref="HasHeaderHotTrackingAppearance"/> 
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHeaderHotTrackingAppearance()
        {
            if (this.HasHeaderHotTrackingAppearance)
            {
                this.headerHotTrackingAppearanceHolder.Reset();

                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements();

                NotifyPropChange(GroupBoxPropertyIds.HeaderHotTrackingAppearance);
            }
        }

        /// <summary>
        /// Gets the resolved header position which can be used to determine whether the caption is displayed horizontally or vertically within the header
        /// </summary>
        [Browsable(false)]
        public override GroupBoxHeaderPosition HeaderPositionResolved
        {
            get
            {
                return base.HeaderPositionResolved;
            }
        }

        /// <summary>
        /// Indicates that the expandable group box will apply appearance settings associated with the UltraGroupBoxHeader role when the control is 'hot'
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_HotTracking")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("The property has been deprecated. Use the UseHotTracking property instead")]
        public bool HotTracking
        {
            get
            {
                return DefaultableBoolean.True == this.UseHotTracking;
            }
            set
            {
                this.UseHotTracking = value ? DefaultableBoolean.True : DefaultableBoolean.False;
            }
        }

        /// <summary>
        /// Indicates that the expandable group box will apply appearance settings associated with the UltraGroupBoxHeader role when the control is 'hot'
        /// </summary>
        /// <remarks>Hot tracking applies one set of appearance settings to the header element when the user moves the pointer over the control's header area.</remarks>
        /// <value><see cref="DefaultableBoolean"/></value>
        /// <seealso cref="HeaderHotTrackingAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_UseHotTracking")]
        [RefreshProperties(RefreshProperties.Repaint), DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean UseHotTracking
        {
            get
            {
                return this.useHotTracking;
            }
            set
            {
                if (this.useHotTracking != value)
                {
                    Utilities.VerifyIsValidEnum(typeof(DefaultableBoolean), (int)value);

                    this.useHotTracking = value;

                    // The obsolete HotTracking property wraps this one, so listeners of either
                    // property id are notified.
                    this.NotifyPropChange(GroupBoxPropertyIds.UseHotTracking);
                    this.NotifyPropChange(GroupBoxPropertyIds.HotTracking);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="UltraExpandableGroupBoxPanel"/> in which the controls of the UltraExpandableGroupBox are rendered.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraExpandableGroupBoxPanel Panel
        {
            get 
            {
                    if ( null == this.panel )
                    {
                        // The panel is created on first access when none exists yet;
                        // CreateContainerControl later replaces this reference with the panel it
                        // finds or creates.
                        this.panel = new UltraExpandableGroupBoxPanel();
                    }

                    return this.panel;
             }
        }

        /// <summary>
        /// Determines if the control will paint itself focused when the control has the input focus
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExpandableGroupBox_P_ShowFocus")]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ShowFocus
        {
            get
            {
                return this.showFocus;
            }
            set
            {
                if (value != this.showFocus)
                {
                    this.showFocus = value;

                    if (this.IsInitializing == false)
                    {
                        this.ControlUIElement.DirtyChildElements();
                        this.ControlUIElement.VerifyChildElements();
                    }

                    NotifyPropChange(GroupBoxPropertyIds.ShowFocus);
                }
            }
        }

        /// <summary>
        /// Determines if the focus can be given to the control via tabbing keys
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// Sets/gets the visual style to use for the groupbox
        /// </summary>
        public override GroupBoxViewStyle ViewStyle
        {
            get
            {
                return base.ViewStyle;
            }
            // The cached default indicator images depend on the view style, so they are disposed
            // and set to null to make them reload for the new style.
            set
            {
                // clear the expandedindicatordefault images if needed
                if (this.expansionIndicatorCollapsedDefault != null)
                {
                    this.expansionIndicatorCollapsedDefault.Dispose();
                    this.expansionIndicatorCollapsedDefault = null;
                }

                if (this.expansionIndicatorExpandedDefault != null)
                {
                    this.expansionIndicatorExpandedDefault.Dispose();
                    this.expansionIndicatorExpandedDefault = null;
                }
                
                base.ViewStyle = value;
            }
        }

        internal override void OnViewStyleChanged(GroupBoxViewStyle newValue)
        {
            this.ResetExpansionIndicatorCollapsedDefault();
            this.ResetExpansionIndicatorExpandedDefault();
        }

        #region UseOsThemes

        /// <summary>
        /// Determines whether the control uses the operating system themes.
        /// </summary>
        [Browsable(true)]
        public new DefaultableBoolean UseOsThemes
        {
            get
            {
                return ((UltraControlBase)this).UseOsThemes;
            }
            set
            {
                ((UltraControlBase)this).UseOsThemes = value;
            }
        }

        #endregion // UseOsThemes

        #region CreateControlsInstance

        protected override System.Windows.Forms.Control.ControlCollection CreateControlsInstance()
        {
            return new ExpandableGroupBoxControlCollection(this);
        }

        #endregion // CreateControlsInstance

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The lazily loaded default images are owned by this control and are disposed with it;
            // custom images set by the caller are not disposed.
            if (disposing)
            {
                this.ResetExpansionIndicatorCollapsedDefault();
                this.ResetExpansionIndicatorExpandedDefault();
            }

            base.Dispose(disposing);
        }

        #endregion // Dispose

        #region ExpansionIndicator Images

        #region ResetExpansionIdicatorCollapsedDefault, ResetExpansionIndicatorExpandedDefault

        // We need to dispose the default image when the ViewStyle changes.
        private void ResetExpansionIndicatorCollapsedDefault()
        {
            // dispose the current image and set to null to force a reload
            if (this.expansionIndicatorCollapsedDefault != null)
            {
                this.expansionIndicatorCollapsedDefault.Dispose();
                this.expansionIndicatorCollapsedDefault = null;
            }
        }

        // We need to dispose the default image when the ViewStyle changes.
        private void ResetExpansionIndicatorExpandedDefault()
        {
            // dispose the current image and set to null to force a reload
            if (this.expansionIndicatorExpandedDefault != null)
            {
                this.expansionIndicatorExpandedDefault.Dispose();
                this.expansionIndicatorExpandedDefault = null;
            }
        }
        #endregion //ResetExpansionIdicatorCollapsedDefault, ResetExpansionIndicatorExpandedDefault

        #region LoadDefaultCollapsedExpansionIndicatorImage

        private void LoadDefaultCollapsedExpansionIndicatorImage()
        {
            string resourceName = null;

            // The collapsed and expanded chevrons share one bitmap; the expanded image is rotated
            // below. Without the chevron, plus and minus bitmaps are used.
            if (this.ExpansionIndicatorUsesEmbeddedChevronBitmap)
            {
                resourceName = "GroupBox.ExpansionIndicator_Chevron.bmp";
            }
            else
            {
                resourceName = "GroupBox.ExpansionIndicator_Plus.bmp";
            }

            if (null != resourceName)
            {
                System.IO.Stream stream = typeof(UltraExpandableGroupBox).Module.Assembly.GetManifestResourceStream(typeof(UltraExpandableGroupBox), resourceName);
                Image image = null;

                // A missing resource leaves the default image null.
                // ExpansionIndicatorCollapsedResolved then tries to load it again on every read.
                if (stream != null)
                    image = Image.FromStream(stream);

                this.expansionIndicatorCollapsedDefault = image;
            }
        }

        #endregion //LoadDefaultCollapsedExpansionIndicatorImage

        #region LoadDefaultExpandedExpansionIndicatorImage

        private void LoadDefaultExpandedExpansionIndicatorImage()
        {
            string resourceName = null;

            if (this.ExpansionIndicatorUsesEmbeddedChevronBitmap)
            {
                resourceName = "GroupBox.ExpansionIndicator_Chevron.bmp";
            }
            else
            {
                resourceName = "GroupBox.ExpansionIndicator_Minus.bmp";
            }

            if (null != resourceName)
            {
                System.IO.Stream stream = typeof(UltraExpandableGroupBox).Module.Assembly.GetManifestResourceStream(typeof(UltraExpandableGroupBox), resourceName);
                Image image = null;

                if (stream != null)
                    image = Image.FromStream(stream);

                // Only the chevron is flipped; the minus bitmap is already drawn for the expanded
                // state.
                bool flipImageRequired = image != null && this.ExpansionIndicatorUsesEmbeddedChevronBitmap;

                // Rotate the image 180 degrees if the default chevron bitmap is being used.
                if (flipImageRequired)
                {
                    // The image is copied into a Bitmap so it can be rotated; the clone keeps the
                    // result alive after the using block disposes the copy.
                    using (Bitmap b = new Bitmap(image))
                    {
                        b.RotateFlip(RotateFlipType.Rotate180FlipNone);

                        // Need to clone the bitmap here to lose reference to 'b', which is getting disposed
                        image = b.Clone() as Image;
                    }
                }

                this.expansionIndicatorExpandedDefault = image;
            }
        }

        #endregion //LoadDefaultExpandedExpansionIndicatorImage

        #region ModifyControlSize

        private void ModifyControlSize(bool useExpandedSize)
        {
            Size updateSize = Size.Empty;

            // change the actual size of the control to show and hide the contained controls
            if (this.Expanded)
            {
                // ExpandedSize starts as Size.Empty, so the current size is kept until a size has
                // been recorded. The current size is also kept while initializing, so serialized
                // sizes are not replaced.
                if (this.ExpandedSize != Size.Empty && !this.IsInitializing)
                    updateSize = this.ExpandedSize;
                else
                    updateSize = this.Size;
            }
            else
            {
                // make sure the UI structure is up to date so the header rect can be used below
                this.ControlUIElement.DirtyChildElements( false );
                this.ControlUIElement.VerifyChildElements( true );

                int height = this.Size.Height;
                int width = this.Size.Width;

                // Only the dimension that runs along the header is taken from ExpandedSize; the
                // header dimension is recalculated below. OnResize passes false so a user resize
                // of that dimension is kept.
                if (useExpandedSize)
                {
                    if (this.ExpandedSize != Size.Empty)
                    {
                        height = this.ExpandedSize.Height;
                        width = this.ExpandedSize.Width;
                    }
                }

                // A horizontal header collapses the height; a vertical header collapses the width.
                if (this.HeaderIsHorizontal)
                {
                    // Example: a header 20 high, border 1 and inside offset 2 gives 20 + 2 + 4 =
                    // 26 when the header is inside the border; outside the border with offset 3 it
                    // gives 20 + 1 + 3 = 24.
                    height = this.UIElement.Header.Rect.Height;

                    if ( this.HeaderIsInsideBorder )
                        height += ( this.BorderWidth * 2 ) + ( this.HeaderInsideBorderOffset * 2 );
                    else if ( this.HeaderIsOutsideBorder )
                        height += this.BorderWidth + this.HeaderOutsideBorderOffset;
                    else
                        height += this.BorderWidth * 2;
                }
                else
                {
                    width = this.UIElement.Header.Rect.Width;

                    if (this.HeaderIsInsideBorder)
                        width += (this.BorderWidth * 2) + (this.HeaderInsideBorderOffset * 2);
                    else if (this.HeaderIsOutsideBorder)
                        width += this.BorderWidth + this.HeaderOutsideBorderOffset;
                    else
                        width += this.BorderWidth * 2;
                }

                // The size is set through the property descriptor rather than directly so the
                // designer sees the change.
                updateSize = new Size(width, height);
            }

            // Set the size through the property descriptor so the designer is notified of the change.
            TypeDescriptor.GetProperties(this)["Size"].SetValue(this, updateSize);
        }
        #endregion ModifyControlSize

        #region SetExpandedStateOnceControlIsCreatedAndInitialized        

        private void SetExpandedStateOnceControlIsCreatedAndInitialized()
        {
            // Applies the state recorded during initialization only once the handle exists and
            // initialization has ended; it runs from both OnCreateControl and OnEndInit because
            // either can happen last.
            if (this.Created && !this.IsInitializing && this.isExpandedWhileInitializing != DefaultableBoolean.Default)
            {
                // The property setter runs first, while isExpandedWhileInitializing is still set,
                // so the collapse branch of SetExpanded does not overwrite ExpandedSize with the
                // design-time size.
                this.Expanded = this.isExpandedWhileInitializing == DefaultableBoolean.True;
                // The field is assigned again so the stored state matches the requested value even
                // if the setter returned early, for example when a handler canceled
                // ExpandedStateChanging.
                this.expanded = this.isExpandedWhileInitializing == DefaultableBoolean.True;
                // Resetting to Default ends the deferred mode; ExpansionIndicatorImage, OnResize
                // and the ExpandedSize capture in SetExpanded all check this value.
                this.isExpandedWhileInitializing = DefaultableBoolean.Default;
            }
        }

        #endregion // SetExpandedStateOnceControlIsCreatedAndInitialized

        #region CreateContainerControl

        /// <summary>
        ///  Creates the contained <see cref="UltraExpandableGroupBoxPanel"/> control.
        /// </summary>
        private void CreateContainerControl()
        {
            UltraExpandableGroupBoxPanel oldPanel = this.panel;

            // An existing panel child, for example one created by designer-generated code, is
            // reused instead of adding a second panel.
            foreach (Control c in this.Controls)
            {
                if (c is UltraExpandableGroupBoxPanel)
                {
                    this.panel = c as UltraExpandableGroupBoxPanel;

                    // If we found a different panel than our old one, call the 
                    // OnPanelInitialized method
                    //
                    if (oldPanel == null || this.panel != oldPanel)
                        this.OnPanelInitialized();

                    return;
                }
            }

            IDesignerHost designerHost = this.GetService(typeof(IDesignerHost)) as IDesignerHost;

            if (designerHost != null)
            {
                // At design time the panel is created through the designer host so it is sited and
                // serialized as a component.
                this.panel = designerHost.CreateComponent(typeof(UltraExpandableGroupBoxPanel)) as UltraExpandableGroupBoxPanel;
            }
            else
            {
                this.panel = new UltraExpandableGroupBoxPanel();
            }

            if (null != this.panel)
            {
                this.Controls.Add(this.panel);
                // Dock is set after Add so the panel fills the area inside the group box's header
                // and borders.
                this.panel.Dock = System.Windows.Forms.DockStyle.Fill;

                // Call OnPanelInitialized so we have one spot to run initialization
                // code that has to occur after our panel exists.
                //
                this.OnPanelInitialized();
            }
        }
        #endregion // CreateContainerControl

        #region SetPanelVisibility


        /// <summary>
        /// Sets the container control's visibility
        /// </summary>
        private void SetPanelVisibility(bool makeVisible)
        {
            if (this.Panel != null)
            {
                // At runtime, hiding the panel is enough to hide the children.
                if (IsDesignMode == false)
                {
                    this.Panel.Visible = makeVisible;
                    this.Panel.Dock = DockStyle.Fill;
                }
                else
                {
                    // at design-time we have to be a little more fancy to make the panel visible/invisible
                    PropertyDescriptor visiblePropertyDescriptor = TypeDescriptor.GetProperties(this.Panel)["Visible"];
                    if (makeVisible)
                    {
                        visiblePropertyDescriptor.SetValue(this.Panel, true);
                        this.Panel.Dock = DockStyle.Fill;
                    }
                        // move the panel off-screen so the designer will not see it
                    else
                    {
                        visiblePropertyDescriptor.SetValue(this.Panel, false);
                        // At design time a hidden panel is also undocked and moved far off-screen
                        // so the design surface does not show it; Fill docking is restored when it
                        // becomes visible again.
                        this.Panel.Location = new Point(-10000, -10000);
                        this.Panel.Dock = DockStyle.None;
                    }
                }
            }
        }
        #endregion SetPanelVisibility

        #region ShouldMergeHotTrackingAppearanceSettings

        /// <summary>
        /// Identifies whether the hot tracking settings should be applied, based upon the header being hottracked and 
        /// the control not being in design mode
        /// </summary>
        private bool ShouldMergeHotTrackingAppearanceSettings
        {
            get
            {
                // Hot-tracking is checked against the live mouse position over the header and is
                // never applied in design mode.
                return !this.DesignMode && this.UseHotTrackingResolved && this.UIElement != null && this.UIElement.Header != null
                    && this.UIElement.Header.Contains( this.PointToClient( Control.MousePosition ), false );
            }
        }

        #endregion ShouldMergeHotTrackingAppearanceSettings

        #region UseHotTrackingDefault

        private DefaultableBoolean UseHotTrackingDefault
        {
            get
            {
                // Among the listed view styles, only Office2003 turns hot-tracking on when
                // UseHotTracking is Default.
                switch (this.ViewStyleResolved)
                {
                    case GroupBoxViewStyle.Default:
                        return DefaultableBoolean.False;
                    case GroupBoxViewStyle.Office2000:
                        return DefaultableBoolean.False;
                    case GroupBoxViewStyle.Office2003:
                        return DefaultableBoolean.True;
                    case GroupBoxViewStyle.VisualStudio2005:
                        return DefaultableBoolean.False;
                    case GroupBoxViewStyle.VisualStudio2010:
                        return DefaultableBoolean.False;
                    default:
                        return DefaultableBoolean.False;
                }
            }
        }

        #endregion UseHotTrackingDefault

        #region ResolveHeaderAppearanceInternal

        internal override void ResolveHeaderAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo defaultHeaderOrder;
            UIRole headerRole = StyleUtils.GetRole(this, StyleUtils.GetSpecificRole(this, StyleUtils.Role.UltraGroupBoxHeader), out defaultHeaderOrder);

            // Hot-tracking settings merge first, so for properties they set they take precedence
            // over the expanded and collapsed header appearances merged afterwards.
            if (this.ShouldMergeHotTrackingAppearanceSettings)
            {
                if (defaultHeaderOrder.UseStyleBefore && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                if (this.HasHeaderHotTrackingAppearance && defaultHeaderOrder.UseControlInfo)
                    headerHotTrackingAppearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

                if (defaultHeaderOrder.UseStyleAfter && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                // use the hot track color when nothing else set the fore color
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                {
                    appearance.ForeColor = SystemColors.HotTrack;

                    // turn off the forecolor flag
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
            }
            // end hottracked

            if (this.Expanded)
            {
                if (defaultHeaderOrder.UseStyleBefore && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Expanded);

                // this setting gets checked second so it takes precedence
                if (this.HasHeaderExpandedAppearance && defaultHeaderOrder.UseControlInfo)
                    this.headerExpandedAppearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

                if (defaultHeaderOrder.UseStyleAfter && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Expanded);
            }
            else
            {
                if (defaultHeaderOrder.UseStyleBefore && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Collapsed);

                // this setting gets checked second so it takes precedence
                if (this.HasHeaderCollapsedAppearance && defaultHeaderOrder.UseControlInfo)
                    this.headerCollapsedAppearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

                if (defaultHeaderOrder.UseStyleAfter && null != headerRole)
                    headerRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Collapsed);
            }

            base.ResolveHeaderAppearanceInternal(ref appearance, ref requestedProps);
        }

        #endregion ResolveHeaderAppearanceInternal

        #region ExpansionIndicatorCollapsedUnresolved

        private Image ExpansionIndicatorCollapsedUnresolved
        {
            get
            {

                object cachedValue;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ExpansionIndicatorCollapsed, out cachedValue) == false)
                {
                    cachedValue = StyleUtils.CachePropertyValue(this,
                        StyleUtils.CachedProperty.ExpansionIndicatorCollapsed,
                        this.expansionIndicatorCollapsedCustom,
                        null, null);
                }

                return (Image)cachedValue;
            }
        }

        #endregion ExpansionIndicatorCollapsedUnresolved

        #region ExpansionIndicatorCollapsedResolved

        internal Image ExpansionIndicatorCollapsedResolved
        {
            get
            {
                Image imageResolved = this.ExpansionIndicatorCollapsedUnresolved;

                if (imageResolved == null)
                {
                    if (this.expansionIndicatorCollapsedDefault == null)
                        this.LoadDefaultCollapsedExpansionIndicatorImage();

                    imageResolved = this.expansionIndicatorCollapsedDefault;
                }
                return imageResolved;
            }
        }

        #endregion ExpansionIndicatorCollapsedResolved

        #region ExpansionIndicatorExpandedUnresolved

        private Image ExpansionIndicatorExpandedUnresolved
        {
            get
            {
                object cachedValue;

                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ExpansionIndicatorExpanded, out cachedValue) == false)
                {
                    cachedValue = StyleUtils.CachePropertyValue(this,
                        StyleUtils.CachedProperty.ExpansionIndicatorExpanded,
                        this.expansionIndicatorExpandedCustom,
                        null, null);
                }

                return (Image)cachedValue;
            }
        }

        #endregion  // ExpansionIndicatorExpandedUnresolved

        #region ExpansionIndicatorExpandedResolved

        internal Image ExpansionIndicatorExpandedResolved
        {
            get
            {
                Image imageResolved = this.ExpansionIndicatorExpandedUnresolved;

                if (imageResolved == null)
                {
                    if (this.expansionIndicatorExpandedDefault == null)
                        this.LoadDefaultExpandedExpansionIndicatorImage();

                    imageResolved = this.expansionIndicatorExpandedDefault;
                }

                return imageResolved;
            }
        }

        #endregion // ExpansionIndicatorExpandedResolved

        #region ExpansionIndicatorImage

        internal Image ExpansionIndicatorImage
        {
            get
            {
                bool expanded;

                // While a state is recorded during initialization, the indicator shows that
                // pending state, not the current expanded field.
                if (this.isExpandedWhileInitializing != DefaultableBoolean.Default)
                {
                    expanded = this.isExpandedWhileInitializing == DefaultableBoolean.True;
                } else
                {
                    expanded = this.Expanded;
                }

                return expanded == false
                           ? this.ExpansionIndicatorCollapsedResolved
                           : this.ExpansionIndicatorExpandedResolved;
            }
        }

        #endregion //ExpansionIndicatorImage

        #region ExpansionIndicatorImageIsCustom

        internal bool ExpansionIndicatorImageIsCustom
        {
            // An image counts as custom only when the one for the current state was set; the other
            // state's image is not checked.
            get { return (this.Expanded ? this.ExpansionIndicatorExpandedUnresolved : this.ExpansionIndicatorCollapsedUnresolved) != null; }
        }

        #endregion // ExpansionIndicatorImageIsCustom

        #region ExpansionIndicatorUsesEmbeddedChevronBitmap

        internal bool ExpansionIndicatorUsesEmbeddedChevronBitmap
        {
            get
            {
                GroupBoxViewStyle gbStyle = this.ViewStyleResolved;
                // The embedded chevron is used for VisualStudio2005, and for Office2003 only when
                // no OS theme is active. A custom image for the current state always takes
                // priority.
                return !this.ExpansionIndicatorImageIsCustom &&
                    (gbStyle == GroupBoxViewStyle.VisualStudio2005 ||
                    (gbStyle == GroupBoxViewStyle.Office2003 && !XPThemes.IsThemeActive));
            }
        }

        #endregion //ExpansionIndicatorUsesEmbeddedChevronBitmap	

        #endregion

        #region IsInDesignMode

        internal bool IsInDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }

        #endregion // IsInDesignMode

        #region UseHotTrackingResolved

        internal bool UseHotTrackingResolved
        {
            get
            {
                object cachedValue;

                // Default resolves through the view-style default in UseHotTrackingDefault; only
                // True turns hot-tracking on.
                if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.UseHotTracking, out cachedValue) == false)
                {
                    cachedValue = StyleUtils.CachePropertyValue(this,
                        StyleUtils.CachedProperty.UseHotTracking,
                        this.UseHotTracking,
                        DefaultableBoolean.Default,
                        this.UseHotTrackingDefault);
                }

                return DefaultableBoolean.True == (DefaultableBoolean)cachedValue;
            }
        }

        #endregion // UseHotTrackingResolved

        #region FireEvent

        internal void FireEvent(GroupBoxEventId eventId, EventArgs args)
        {
            switch (eventId)
            {
                case GroupBoxEventId.ExpandedStateChanged:
                    this.OnExpandedStateChanged(args);
                    break;
                case GroupBoxEventId.ExpandedStateChanging:
                    this.OnExpandedStateChanging(args);
                    break;
            }
        }

        #endregion //FireEvent

        #region GiveFocus

        internal bool GiveFocus()
        {
            if (this.CanFocus)
            {
                this.Focus();
                // Focus can be refused, so the result comes from Focused rather than being
                // assumed.
                return this.Focused;
            }

            return false;
        }

        #endregion GiveFocus

        #region IsPointDesignTimeActive

        protected internal override bool IsPointDesignTimeActive(Point pt)
        {
            if (this.UIElement != null)
            {
                UIElement hitElement = this.UIElement.ElementFromPoint( pt );
                // At design time a click on the indicator or any of its child elements goes to the
                // control, so the indicator works on the design surface.
                if ( hitElement != null && hitElement.GetAncestor( typeof( GroupBoxExpansionIndicatorUIElement ) ) != null )
                    return true;
            }

            return false;
        }

        #endregion //IsPointDesignTimeActive

        #region OnCreateControl

        /// <summary>
        /// Creates the contained panel once the control is created, then applies
        /// the expanded state that was set while initializing.
        /// </summary>
        protected override void OnCreateControl()
        {
            // During initialization the panel is not looked up here, because OnEndInit looks it up
            // once the designer-generated children have been added.
            if (!this.IsInitializing)
            {
                this.CreateContainerControl();
            }

            base.OnCreateControl();

            // Set the expanded state based on the value of the isExpandedWhileInitializing
            // flag.
            //
            this.SetExpandedStateOnceControlIsCreatedAndInitialized();
        }
        #endregion OnCreateControl

        #region OnEndInit

        /// <summary>
        /// Called when initialization has completed.
        /// </summary>
        protected override void OnEndInit()
        {
            // The container control can only be located when the control has a parent.
            //
            if (Utilities.GetParent(this) != null)
                this.CreateContainerControl();

            // This runs before base.OnEndInit, so whether it acts depends on what IsInitializing
            // reports at this point; OnCreateControl calls the same method again.
            this.SetExpandedStateOnceControlIsCreatedAndInitialized();
            base.OnEndInit();
        }

        #endregion // OnEndInit

        #region OnExpandedStateChanged

        /// <summary>
        /// Invoked when the <see cref="UltraExpandableGroupBox"/>'s expansion state has changed.
        /// </summary>
        /// <param name="e">An EventArgs instance.</param>
        protected virtual void OnExpandedStateChanged(EventArgs e)
        {
            EventHandler eh = (EventHandler)this.Events[UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGED];

            if (eh != null)
                eh(this, e);
        }
        #endregion // OnExpandedStateChanged

        #region OnExpandedStateChanging

        /// <summary>
        /// Invoked before the <see cref="UltraExpandableGroupBox"/>'s expansion state changes.
        /// </summary>
        /// <param name="e">A CancelEventArgs instance</param>
        protected virtual void OnExpandedStateChanging(EventArgs e)
        {
            CancelEventHandler eh = (CancelEventHandler)this.Events[UltraExpandableGroupBox.EVENT_EXPANDEDSTATECHANGING];

            if (eh != null)
                eh(this, e as CancelEventArgs);
        }

        #endregion // OnExpandedStateChanging

        #region OnGotFocus


        protected override void OnGotFocus(EventArgs e)
        {
            // If the expansion indicator is visible and we are responsible for indicating focus then
            // dirty the expansion indicator element
            if (this.ShowFocus == true && this.ExpansionIndicatorResolved != GroupBoxExpansionIndicator.None &&
                this.UIElement != null && this.UIElement.Header != null)
            {
                this.UIElement.Header.DirtyChildElements();
            }
            base.OnGotFocus(e);
        }

        #endregion OnGotFocus

        #region OnKeyDown

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Space and Return toggle only if a base handler or KeyDown subscriber has not already
            // marked the key handled.
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
                {
                    this.Expanded = !(this.Expanded);
                }
            }           
        }

        #endregion OnKeyDown

        #region OnLostFocus

        protected override void OnLostFocus(EventArgs e)
        {
            // If the expansion indicator is visible and we are responsible for indicating focus then
            // dirty the expansion indicator element
            if (this.ShowFocus == true && 
                this.ExpansionIndicatorResolved != GroupBoxExpansionIndicator.None &&
                !this.Disposing &&
                !this.IsDisposed &&
                this.UIElement != null && 
                this.UIElement.Header != null)
            {
                this.UIElement.Header.DirtyChildElements();
            }
            base.OnLostFocus(e);
        }

        #endregion //OnLostFocus

        #region OnResize

        /// <summary>
        /// OnResize event method. If resizing the container, resize the panel to match it. NOTE: the size of
        /// the container may include the header's size.
        /// </summary>
        /// <param name="e">Event params</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // While collapsed, any resize snaps back to the header-only dimension, and only the
            // free dimension is copied into ExpandedSize so the expanded extent is not lost.
            if (this.Expanded == false)
            {
                ModifyControlSize(false);

                if (this.HeaderIsHorizontal)
                {
                    // Only update the width of the expanded size.
                    this.ExpandedSize = new Size(this.Size.Width, this.expandedSize.Height);
                }
                else
                {
                    // Only update the height of the expanded size.
                    this.ExpandedSize = new Size(this.expandedSize.Width, this.Size.Height);
                }
            }
            else
            {
                // Update ExpandedSize when the control is resized while expanded.
                // 
                if (!this.IsInitializing && this.isExpandedWhileInitializing == DefaultableBoolean.Default)
                    this.ExpandedSize = this.Size;
            }
        }

        #endregion OnResize

        #region ProcessMnemonic

        protected override bool ProcessMnemonic(char charCode)
        {
            if (!this.UseMnemonic || !this.Enabled || !this.Visible)
                return false;
            
            // The mnemonic is consumed even when focus cannot be given, but the state toggles only
            // when the control actually gained focus.
            if (Control.IsMnemonic(charCode, this.Text))
            {
                if (this.GiveFocus())
                    this.Expanded = !(this.Expanded);
                return true;
            }

            return false;        
        }

        #endregion ProcessMnemonic

        #region RefreshPanel

        protected override void RefreshPanel()
        {
            if (null != this.Panel && !this.Panel.Disposing)
                this.Panel.Invalidate();
        }

        #endregion RefreshPanel

        #region CreateComponentRole

        protected override ComponentRole CreateComponentRole()
        {
            return new MiscControlRole(this, StyleUtils.ComponentType.UltraExpandableGroupBox);
        }



        #region OnPropertyChanged

        /// <summary>
        /// Called when the control handles the PropertyChanged event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
        {
            if (e.ChangeInfo.PropId is GroupBoxPropertyIds)
            {
                switch (((GroupBoxPropertyIds)e.ChangeInfo.PropId))
                {
                    case GroupBoxPropertyIds.ExpansionIndicator:
                    case GroupBoxPropertyIds.ExpansionIndicatorCollapsed:
                    case GroupBoxPropertyIds.ExpansionIndicatorExpanded:
                        // Indicator changes invalidate the StyleUtils caches read by
                        // ExpansionIndicatorResolved and the unresolved image properties.
                        StyleUtils.DirtyCachedPropertyVals(this);
                        break;
                }
            }

            base.OnPropertyChanged(e);
        }

        #endregion // OnPropertyChanged

        #endregion // CreateComponentRole
        #region OnPanelInitialized

        /// <summary>
        /// Called from CreateContainerControl when the existing panel is found or a new panel is created
        /// </summary>
        /// <remarks>The base class implementation does nothing. Derived classes should override this to
        /// perform any implementation that deals with dynamically settings things on the panel via the panel property.</remarks>
        protected virtual void OnPanelInitialized()
        {
        }

        #endregion //OnPanelInitialized

        /// <summary>
        /// Overridden.  Returns the default size for the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(200, 185); }
        }

        /// <summary>
        /// Indicates whether the control displays an expansion indicator; used for design-time handling
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected internal override bool HasExpansionIndicator
        {
            get
            {
                return this.ExpansionIndicatorResolved != GroupBoxExpansionIndicator.None;
            }
        }

        #region About

        /// <summary>
        /// Displays the About dialog at design time.
        /// </summary>
        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraGroupBox_P_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        public object About
        {
            get { return null; }
        }

        #endregion // About

        #region IUltraLicensedComponent

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion // IUltraLicensedComponent

        #region Accessibility

        #region CreateAccessibilityInstance

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new ExpandableGroupBoxAccessibleObject(this);
        }

        #endregion //CreateAccessibilityInstance

        #region ExpandableGroupBoxAccessibleObject class

        protected class ExpandableGroupBoxAccessibleObject : GroupBoxAccessibleObject
        {
            private UltraExpandableGroupBox expandableGroupBox;

            public ExpandableGroupBoxAccessibleObject(UltraExpandableGroupBox expandableGroupBox)
                : base(expandableGroupBox)
            {
                this.expandableGroupBox = expandableGroupBox;
            }

            public override string DefaultAction 
            { 
                get 
                {
                    // The reported action names the opposite of the current state, matching the
                    // toggle done by DoDefaultAction.
                    return this.expandableGroupBox.Expanded ? SR.GetString( "UltraExpandableGroupBox_DefaultAction_Collapse" ) : SR.GetString( "UltraExpandableGroupBox_DefaultAction_Expand" );
                } 
            }

            public override void DoDefaultAction()
            {
                // This goes through the Expanded setter, so the changing event can cancel an
                // accessibility-driven toggle.
                this.expandableGroupBox.Expanded = !this.expandableGroupBox.Expanded;
            }
        }
        #endregion

        #endregion //Accessibility


    }
}
