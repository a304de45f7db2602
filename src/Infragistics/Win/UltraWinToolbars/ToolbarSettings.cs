using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Object that specifies settings for a <see cref="ToolbarsManager"/>.
	/// </summary>
    [TypeConverter( typeof( ExpandableObjectConverter ) )]
    [Serializable()]
    public class ToolbarSettings : ToolbarSettingsBase, ISerializable
    {
        // We don't want to store null appearances in ToolbarSettings because after it gets deserialized (in the designer
        // at the very least) the owner will always be null. By making these specialized instances of AppearanceHolder,
        // we can provide the appropriate owner when it gets deserialized.
        private AppearanceHolder dockedAppearanceHolder;
        /// <summary>
        /// Like the docked holder, this holder is created lazily by its property and is null until
        /// first used or restored from serialized data.
        /// </summary>
        private AppearanceHolder floatingAppearanceHolder;

        /// <summary>
        /// The DefaultableBoolean and enum fields below are compared against Default to decide
        /// whether they are persisted.
        /// </summary>
        private DefaultableBoolean allowCustomize;
        private DefaultableBoolean allowDockTop;
        private DefaultableBoolean allowDockBottom;
        private DefaultableBoolean allowDockLeft;
        private DefaultableBoolean allowDockRight;
        private DefaultableBoolean allowFloating;
        private DefaultableBoolean allowHiding;
        private DefaultableBoolean fillEntireRow;
        private UIElementBorderStyle borderStyleDocked;
        private GrabHandleStyle grabHandleStyle;
        private TextPlacement captionPlacement;
        private ToolOrientation toolOrientation;

        #region Constructor

        /// <summary>
        /// Construction is internal, so an owner supplies the instance. All DefaultableBoolean and
        /// enum fields start at their zero value until a setter or the deserializing constructor
        /// assigns them.
        /// </summary>
        internal ToolbarSettings( object owner )
            : base( owner )
        {
        }

        #endregion Constructor
        
        #region Base Class Overrides

        #region OnDispose

        /// <summary>
        /// Called when while the object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // The handler is detached before the reference is dropped. Otherwise a holder that is
            // still referenced elsewhere would keep this object alive and keep raising changes
            // into a disposed object.
            if (this.dockedAppearanceHolder != null)
            {
                this.dockedAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.dockedAppearanceHolder = null;
            }

            if (this.floatingAppearanceHolder != null)
            {
                this.floatingAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.floatingAppearanceHolder = null;
            }

            // The base runs last, after both holders have been released.
            base.OnDispose();
        }

        #endregion OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property of a sub object has been modified.
        /// </summary>
        /// <param name="propChange">The <see cref="PropChangeInfo"/> representing the property change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Docked Appearance
            //
            if (this.HasDockedAppearance && 
                this.dockedAppearanceHolder.RootAppearance == propChange.Source)
            {
                // The change is reported under DockedAppearance, so listeners see which of this
                // object's properties changed rather than just the raw sub-object change.
                this.NotifyPropChange(PropertyIds.DockedAppearance, propChange);
                // Returning here stops the base from reporting the same change a second time.
                return;
            }

            // Floating Appearance
            //
            if (this.HasFloatingAppearance &&
                this.floatingAppearanceHolder.RootAppearance == propChange.Source)
            {
                this.NotifyPropChange(PropertyIds.FloatingAppearance, propChange);
                return;
            }

            // Let the base handle the call if none of the above subojects matched.
            //
            base.OnSubObjectPropChanged(propChange);
        }

        #endregion OnSubObjectPropChanged

        #region Initialize

        /// <summary>
        /// Initializes the instance of this class.
        /// </summary>
        /// <param name="owner">The object instance that owns this collection.</param>
        internal protected override void Initialize( Object owner )
        {
            // The base runs first so that ToolbarsManager reflects the new owner before the
            // holders are attached to its Appearances collection.
            base.Initialize( owner );

            // Without a ToolbarsManager, deserialized holders stay detached and unsubscribed. The
            // appearance getters and setters call SetAppearanceHolderCollection on every access,
            // which covers a manager that arrives later.
            if ( null != this.ToolbarsManager )
            {
                if (this.dockedAppearanceHolder != null)
                {
                    // The holder is pointed at the manager's shared Appearances collection, so a
                    // stored appearance can be resolved against it.
                    this.dockedAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
                    // Holders created by a getter or setter subscribe at creation. This
                    // subscription is for holders restored by the deserializing constructor, which
                    // come back with no handler attached.
                    this.dockedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }

                if (this.floatingAppearanceHolder != null)
                {
                    this.floatingAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
                    this.floatingAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                }
            }
        }

        #endregion Initialize

        #region ShouldSerialize

        /// <summary>
        /// Returns true if any of the properties of this object should be serialized; otherwise, false.
        /// </summary>
        /// <returns>True if any of the properties of this object should be serialized; otherwise, false.</returns>
        protected override internal bool ShouldSerialize( )
        {
            // Any new property must be added here, in Reset, in GetObjectData and in the
            // deserializing constructor. Otherwise it is not persisted or not restored.
            return  base.ShouldSerialize() ||
                    this.ShouldSerializeAllowCustomize() ||
                    this.ShouldSerializeAllowDockBottom() ||
                    this.ShouldSerializeAllowDockLeft() ||
                    this.ShouldSerializeAllowDockRight() ||
                    this.ShouldSerializeAllowDockTop() ||
                    this.ShouldSerializeAllowFloating() ||
                    this.ShouldSerializeAllowHiding() ||
                    this.ShouldSerializeBorderStyleDocked() ||
                    this.ShouldSerializeDockedAppearance() ||
                    this.ShouldSerializeFillEntireRow() ||
                    this.ShouldSerializeFloatingAppearance() ||
                    this.ShouldSerializeGrabHandleStyle() ||
                    this.ShouldSerializeCaptionPlacement() ||
                    this.ShouldSerializeToolOrientation();
        }

        #endregion ShouldSerialize

        #endregion Base Class Overrides

        #region Properties

        #region AllowCustomize

        /// <summary>
        /// Returns or sets a value that determines whether custom settings are allowed for the toolbar.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property applies to both design-time and run-time. At design-time, this property determines whether the toolbar can be customized by the designer. At run-time, it determines whether a user can customize the toolbar.</p>
        /// <p class="body">When the <see cref="ToolbarSettings.AllowCustomize"/> property of a toolbar is set to True, the user can display the toolbar <i>Customize</i> dialog box by one of these methods: 
        /// <ul class="body">
        /// <li>Selecting <i>Customize</i> from the toolbar drop-down menu.</li>
        /// <li>Double-clicking the toolbar grip while the Alt key is pressed.</li>
        /// </ul></p>
        /// <p class="body">In the <i>Customize</i> dialog box, users can add or remove tools from a toolbar and move tools from one toolbar to another, as long as both toolbars have this property set to True.</p>
        /// <p class="body">If the property is set to False, a toolbar can be customized by means of a ToolbarsCustomizationDialog control placed on a form.</p>
        /// <p class="body">To prevent users or the designer from customizing the toolbar at run-time (after setting up the toolbar at design-time), use the <see cref="AllowCustomize"/> property to disable customization.</p>
        /// <seealso cref="ToolbarsManager.ToolbarSettings"/></remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowCustomize")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowCustomize
        {
            get { return this.allowCustomize; }
            set
            {
                // An assignment of the current value returns early. It never calls
                // VerifyCanBeModified and raises no notification, so resetting an already-default
                // value is a no-op even when modification is refused.
                if (value != this.allowCustomize)
                {
                    // The check runs before the assignment, so a refused change leaves the field
                    // unchanged.
                    this.VerifyCanBeModified();

                    this.allowCustomize = value;
                    this.NotifyPropChange(PropertyIds.AllowCustomize);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowCustomize"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowCustomize"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowCustomize()
        {
            // Default means "not set here". Only an explicit True or False is persisted.
            return DefaultableBoolean.Default != this.allowCustomize;
        }

        /// <summary>
        /// Resets the AllowCustomize property to its default value.
        /// </summary>
        /// <seealso cref="AllowCustomize"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowCustomize()
        {
            // The reset goes through the setter, so it is subject to VerifyCanBeModified and
            // raises a change notification only when the value actually differs.
            this.AllowCustomize = DefaultableBoolean.Default;
        }

        #endregion AllowCustomize

        #region AllowDockTop

        /// <summary>
        ///  Determines whether toolbars can be docked at the top of the workspace or the form that is defined by a MdiParent property.
        /// </summary>
        /// <returns><b>True</b> if docking at that position is allowed.</returns>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you restrict its movement to only the allowed positions when the toolbar becomes docked. If movement is undesirable, set AllowDockTop to <b>False</b> to prevent the user from docking the toolbar at top.</p>
        /// <p class="body">At run-time, a user can only move a toolbar to an allowed position since all forbidden positions are greyed.</p>
        /// <p class="body">The AllowDockTop property only applies when the DockedLocation property of the toolbar is <b>Top</b>.</p>
        /// <p class="body">If a toolbar is prevented from being placed in a specified workspace area, the corresponding workspace appears inactive in the <i>Layout</i> dialog. For example, if the <b>AllowDockRight</b> property is <b>False</b>, the <i>Right</i> section of the <i>Layout</i> dialog appears the same as if you deselected the <b>Show Docked Right</b> option in the <i>Workspace Settings</i> dialog box for the <see cref="ToolbarsManager"/>.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowDockTop")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowDockTop
        {
            get { return this.allowDockTop; }
            set
            {
                if (value != this.allowDockTop)
                {
                    this.VerifyCanBeModified();

                    this.allowDockTop = value;
                    this.NotifyPropChange(PropertyIds.AllowDockTop);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowDockTop"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowDockTop"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowDockTop()
        {
            return DefaultableBoolean.Default != this.allowDockTop;
        }

        /// <summary>
        /// Resets the AllowDockTop property to its default value.
        /// </summary>
        /// <seealso cref="AllowDockTop"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowDockTop()
        {
            this.AllowDockTop = DefaultableBoolean.Default;
        }

        #endregion AllowDockTop

        #region AllowDockBottom

        /// <summary>
        /// Determines whether toolbars can be docked at the bottom of the workspace or the form that is defined by a MdiParent property.
        /// </summary>
        /// <returns><b>True</b> if docking at that position is allowed.</returns>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you restrict its movement to only the allowed positions when the toolbar becomes docked. If movement is undesirable, set AllowDockBottom to <b>False</b> to prevent the user from docking the toolbar at bottom.</p>
        /// <p class="body">At run-time, a user can only move a toolbar to an allowed position since all forbidden positions are greyed.</p>
        /// <p class="body">The AllowDockBottom property only applies when the DockedLocation property of the toolbar is <b>Bottom</b>.</p>
        /// <p class="body">If a toolbar is prevented from being placed in a specified workspace area, the corresponding workspace appears inactive in the <i>Layout</i> dialog. For example, if the <b>AllowDockRight</b> property is <b>False</b>, the <i>Right</i> section of the <i>Layout</i> dialog appears the same as if you deselected the <b>Show Docked Right</b> option in the <i>Workspace Settings</i> dialog box for the <see cref="ToolbarsManager"/>.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowDockBottom")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowDockBottom
        {
            get { return this.allowDockBottom; }
            set
            {
                if (value != this.allowDockBottom)
                {
                    this.VerifyCanBeModified();

                    this.allowDockBottom = value;
                    this.NotifyPropChange(PropertyIds.AllowDockBottom);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowDockBottom"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowDockBottom"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowDockBottom()
        {
            return DefaultableBoolean.Default != this.allowDockBottom;
        }

        /// <summary>
        /// Resets the AllowDockBottom property to its default value.
        /// </summary>
        /// <seealso cref="AllowDockBottom"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowDockBottom()
        {
            this.AllowDockBottom = DefaultableBoolean.Default;
        }

        #endregion AllowDockBottom

        #region AllowDockLeft

        /// <summary>
        /// Determines whether toolbars can be docked at the left of the workspace or the form that is defined by a MdiParent property.
        /// </summary>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you restrict its movement to only the allowed positions when the toolbar becomes docked. If movement is undesirable, set AllowDockLeft to <b>False</b> to prevent the user from docking the toolbar at left.</p>
        /// <p class="body">At run-time, a user can only move a toolbar to an allowed position since all forbidden positions are greyed.</p>
        /// <p class="body">The AllowDockLeft property only applies when the DockedLocation property of the toolbar is <b>Left</b>.</p>
        /// <p class="body">If a toolbar is prevented from being placed in a specified workspace area, the corresponding workspace appears inactive in the <i>Layout</i> dialog. For example, if the <b>AllowDockRight</b> property is <b>False</b>, the <i>Right</i> section of the <i>Layout</i> dialog appears the same as if you deselected the <b>Show Docked Right</b> option in the <i>Workspace Settings</i> dialog box for the <see cref="ToolbarsManager"/>.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowDockLeft")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowDockLeft
        {
            get { return this.allowDockLeft; }
            set
            {
                if (value != this.allowDockLeft)
                {
                    this.VerifyCanBeModified();

                    this.allowDockLeft = value;
                    this.NotifyPropChange(PropertyIds.AllowDockLeft);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowDockLeft"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowDockLeft"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowDockLeft()
        {
            return DefaultableBoolean.Default != this.allowDockLeft;
        }

        /// <summary>
        /// Resets the AllowDockLeft property to its default value.
        /// </summary>
        /// <seealso cref="AllowDockLeft"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowDockLeft()
        {
            this.AllowDockLeft = DefaultableBoolean.Default;
        }

        #endregion AllowDockLeft

        #region AllowDockRight

        /// <summary>
        /// Determines whether toolbars can be docked at the right of the workspace or the form that is defined by a MdiParent property.
        /// </summary>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you restrict its movement to only the allowed positions when the toolbar becomes docked. If movement is undesirable, set AllowDockRight to <b>False</b> to prevent the user from docking the toolbar at right.</p>
        /// <p class="body">At run-time, a user can only move a toolbar to an allowed position since all forbidden positions are greyed.</p>
        /// <p class="body">The AllowDockRight property only applies when the DockedLocation property of the toolbar is <b>Right</b>.</p>
        /// <p class="body">If a toolbar is prevented from being placed in a specified workspace area, the corresponding workspace appears inactive in the <i>Layout</i> dialog. For example, if the <see cref="AllowDockRight"/> property is <b>False</b>, the <i>Right</i> section of the <i>Layout</i> dialog appears the same as if you deselected the <b>Show Docked Right</b> option in the <i>Workspace Settings</i> dialog box for the <see cref="ToolbarsManager"/>.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowDockRight")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowDockRight
        {
            get { return this.allowDockRight; }
            set
            {
                if (value != this.allowDockRight)
                {
                    this.VerifyCanBeModified();

                    this.allowDockRight = value;
                    this.NotifyPropChange(PropertyIds.AllowDockRight);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowDockRight"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowDockRight"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowDockRight()
        {
            return DefaultableBoolean.Default != this.allowDockRight;
        }

        /// <summary>
        /// Resets the AllowDockRight property to its default value
        /// </summary>
        /// <seealso cref="AllowDockRight"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowDockRight()
        {
            this.AllowDockRight = DefaultableBoolean.Default;
        }

        #endregion AllowDockRight

        #region AllowFloating

        /// <summary>
        /// Determines whether the toolbar can be floated.
        /// </summary>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you determine whether it can be moved to a floating position. If the toolbar's Floating property is set to True, it will appear as a floating toolbar within the workspace. If the toolbar's Floating property is set to False, it will appear docked. The Floating property can only be changed at run-time.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowFloating")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowFloating
        {
            get { return this.allowFloating; }
            set
            {
                if (value != this.allowFloating)
                {
                    this.VerifyCanBeModified();

                    this.allowFloating = value;
                    this.NotifyPropChange(PropertyIds.AllowFloating);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowFloating"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowFloating"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowFloating()
        {
            return DefaultableBoolean.Default != this.allowFloating;
        }

        /// <summary>
        /// Resets the AllowFloating property to its default value.
        /// </summary>
        /// <seealso cref="AllowFloating"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowFloating()
        {
            this.AllowFloating = DefaultableBoolean.Default;
        }

        #endregion AllowFloating

        #region AllowHiding

        /// <summary>
        /// Determines whether the toolbar can be hidden.
        /// </summary>
        /// <remarks>
        /// <p class="body">By setting this property for a toolbar, you can determine whether someone can hide the toolbar. The Hidden property can be changed either at design-time or run-time, see it's help topic for a full discussion.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_AllowHiding")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean AllowHiding
        {
            get { return this.allowHiding; }
            set
            {
                if (value != this.allowHiding)
                {
                    this.VerifyCanBeModified();

                    this.allowHiding = value;
                    this.NotifyPropChange(PropertyIds.AllowHiding);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="AllowHiding"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="AllowHiding"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeAllowHiding()
        {
            return DefaultableBoolean.Default != this.allowHiding;
        }

        /// <summary>
        /// Resets the AllowHiding property to its default value.
        /// </summary>
        /// <seealso cref="AllowHiding"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowHiding()
        {
            this.AllowHiding = DefaultableBoolean.Default;
        }

        #endregion AllowHiding

        #region BorderStyleDocked

        /// <summary>
        /// Returns or sets the <see cref="Infragistics.Win.UIElementBorderStyle"/> for docked toolbars.
        /// </summary>
        [LocalizedDescription("LD_ToolbarSettings_P_BorderStyleDocked")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementBorderStyle BorderStyleDocked
        {
            get
            {
                return this.borderStyleDocked;
            }

            set
            {
                // Same early return as the other setters. Note the order: VerifyCanBeModified runs
                // before the enum check.
                if (value != this.borderStyleDocked)
                {
                    this.VerifyCanBeModified();

                    // Enum.IsDefined rejects integers cast to UIElementBorderStyle that name no
                    // member. Because the throw comes before the assignment, the field keeps its
                    // previous value.
                    if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                        throw new InvalidEnumArgumentException(Shared.SR.GetString("LE_V2_Exception_61"));

                    this.borderStyleDocked = value;
                    this.NotifyPropChange(PropertyIds.BorderStyleDocked);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="BorderStyleDocked"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="BorderStyleDocked"/> property should be serialized; otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBorderStyleDocked()
        {
            // Default is the unset state. Any other defined member is persisted.
            return UIElementBorderStyle.Default != this.borderStyleDocked;
        }

        /// <summary>
        /// Resets the BorderStyleDocked property to its default value.
        /// </summary>
        /// <seealso cref="BorderStyleDocked"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyleDocked()
        {
            this.BorderStyleDocked = UIElementBorderStyle.Default;
        }

        #endregion BorderStyleDocked

        #region DockedAppearance

        /// <summary>
        /// Returns or sets the appearance of this object when it is docked.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the DockedAppearance property of the ToolbarsManager.ToolbarSettings object to return or set the appearance of the buttons in the toolbar and the toolbar's material when it is docked. 
        /// </p>
        /// <p class="body">To define how a toolbar object appears when it is floating (not docked) use the <see cref="Appearance"/> property of the <see cref="ToolbarSettings"/> object. To define how the buttons and drop areas in the toolbars appears when the toolbar is floating (not docked), use the <see cref="ToolbarsManager.Appearance"/> property.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_DockedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase DockedAppearance
        {
            get
            {
                // Reading the property creates the holder on first access. Code that only needs to
                // know whether an appearance is set should use HasDockedAppearance, which never
                // allocates.
                if (this.dockedAppearanceHolder == null)
                {
                    this.dockedAppearanceHolder = new AppearanceHolder();
                    this.dockedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                // This runs on every read, not just at creation, so a holder created before a
                // ToolbarsManager existed is attached once one does.
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockedAppearanceHolder, this.ToolbarsManager);
                return this.dockedAppearanceHolder.Appearance;
            }

            set
            {
                // The setter proceeds when there is no holder or the holder has no appearance,
                // even if the value compares equal to what the holder returns. This way the first
                // assignment always creates the holder and raises a notification.
                if (this.dockedAppearanceHolder == null || 
                    !this.dockedAppearanceHolder.HasAppearance || value != this.dockedAppearanceHolder.Appearance)
                {
                    this.VerifyCanBeModified();

                    // The holder can still be null here, because the condition above also passes
                    // when no holder exists yet.
                    if (this.dockedAppearanceHolder == null)
                    {
                        this.dockedAppearanceHolder = new AppearanceHolder();
                        this.dockedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    // The collection is set before the appearance is assigned, so the holder has
                    // its collection in place when it receives the value.
                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockedAppearanceHolder, this.ToolbarsManager);
                    this.dockedAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.DockedAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating if the appearance object currently has a valid appearance.
        /// </summary>
        /// <remarks>
        /// <p class="body">HasXXXX methods and properties can be used to test if a property has been set or if the default value is used. If HasXXXX returns false then XXXX is returning the appropriate default value.</p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasDockedAppearance
        {
            get
            {
                // A holder that exists but holds no appearance also reports false.
                if (this.dockedAppearanceHolder != null)
                    return this.dockedAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="DockedAppearance"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="DockedAppearance"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeDockedAppearance()
        {
            // The HasDockedAppearance guard makes this false for a null holder or an empty one.
            // Only a holder with an appearance is asked whether it has data worth persisting.
            if (this.HasDockedAppearance)
                return this.dockedAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the DockedAppearance property to its default value.
        /// </summary>
        /// <seealso cref="DockedAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDockedAppearance()
        {
            // Nothing is reset and no notification is raised when no appearance is set. The holder
            // object itself is kept, not discarded.
            if (this.HasDockedAppearance)
            {
                this.dockedAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.DockedAppearance);
            }
        }

        #endregion DockedAppearance

        #region FillEntireRow

        /// <summary>
        /// Determines how the tools are displayed in the rows of a toolbar.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> The <b>FillEntireRow</b> property only applies when the Orientation property is <b>Horizontal</b> and the toolbar is displayed in a docked position.</p>
        /// <p class="body">The toolbar will be displayed as if the <b>FillEntireRow</b> property was set to <b>False</b> when the Orientation property is <b>Horizontal</b> and the toolbar is displayed in a non-docked position.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_FillEntireRow")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean FillEntireRow
        {
            get { return this.fillEntireRow; }
            set
            {
                // An assignment of the current value is a no-op, the same as in the other
                // DefaultableBoolean setters.
                if (value != this.fillEntireRow)
                {
                    this.VerifyCanBeModified();

                    this.fillEntireRow = value;
                    this.NotifyPropChange(PropertyIds.FillEntireRow);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="FillEntireRow"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="FillEntireRow"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeFillEntireRow()
        {
            return DefaultableBoolean.Default != this.fillEntireRow;
        }

        /// <summary>
        /// Resets the FillEntireRow property to its default value.
        /// </summary>
        /// <seealso cref="FillEntireRow"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFillEntireRow()
        {
            this.FillEntireRow = DefaultableBoolean.Default;
        }

        #endregion FillEntireRow

        #region FloatingAppearance

        /// <summary>
        /// Returns or sets the appearance of this object when it is floating.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the <see cref="Appearance"/> property of the <see cref="ToolbarSettings"/> object to return or set the appearance of the toolbar object and its title bar when it is floating.</p>
        /// <p class="body">To define how a toolbar object appears when it is docked use the <see cref="ToolbarSettings.DockedAppearance"/> property. To define how the buttons and drop areas in the toolbars appears when the toolbar is floating (not docked), use the <see cref="ToolbarsManager.Appearance"/> property.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_FloatingAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase FloatingAppearance
        {
            get
            {
                // Creates the holder on first read, the same as DockedAppearance.
                // HasFloatingAppearance is the non-allocating test.
                if (this.floatingAppearanceHolder == null)
                {
                    this.floatingAppearanceHolder = new AppearanceHolder();
                    this.floatingAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                // Reattaches to the current manager's collection on every read.
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.floatingAppearanceHolder, this.ToolbarsManager);
                return this.floatingAppearanceHolder.Appearance;
            }

            set
            {
                // Passes when there is no holder or it has no appearance, so the first assignment
                // always creates the holder and notifies.
                if (this.floatingAppearanceHolder == null ||
                    !this.floatingAppearanceHolder.HasAppearance || value != this.floatingAppearanceHolder.Appearance)
                {
                    this.VerifyCanBeModified();

                    if (this.floatingAppearanceHolder == null)
                    {
                        this.floatingAppearanceHolder = new AppearanceHolder();
                        this.floatingAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    // The collection is attached before the appearance is assigned.
                    ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.floatingAppearanceHolder, this.ToolbarsManager);
                    this.floatingAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.FloatingAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating if the appearance object currently has a valid appearance.
        /// </summary>
        /// <remarks>
        /// <p class="body">HasXXXX methods and properties can be used to test if a property has been set or if the default value is used. If HasXXXX returns false then XXXX is returning the appropriate default value.</p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFloatingAppearance
        {
            get
            {
                if (this.floatingAppearanceHolder != null)
                    return this.floatingAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="FloatingAppearance"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="FloatingAppearance"/> property should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeFloatingAppearance()
        {
            // False for a null or empty holder. Otherwise the holder decides.
            if (this.HasFloatingAppearance)
                return this.floatingAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the FloatingAppearance property to its default value.
        /// </summary>
        /// <seealso cref="FloatingAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFloatingAppearance()
        {
            // Reset and notification happen only when an appearance is set.
            if (this.HasFloatingAppearance)
            {
                this.floatingAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.FloatingAppearance);
            }
        }

        #endregion FloatingAppearance

        #region GrabHandleStyle

        /// <summary>
        /// Determines how the toolbar's grab handle appears.
        /// </summary>
        /// <remarks>
        /// <p class="body">A grab handle is the area on the left side of the toolbar that can be dragged to move the toolbar when the toolbar is in a floating (undocked) position. If <b>ShowContextualMenus</b> is set to <b>Both</b> or <b>RightClick</b> you can also double click on the toolbar to access the <see cref="ToolbarsCustomizationDialog"/>. To remove a grab handle, set its toolbar's GrabHandleStyle property to <b>None</b>.</p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_GrabHandleStyle")]
        [LocalizedCategory("LC_Appearance")]
        public GrabHandleStyle GrabHandleStyle
        {
            get
            {
                return this.grabHandleStyle;
            }

            set
            {
                if (value != this.grabHandleStyle)
                {
                    this.VerifyCanBeModified();

                    // Undefined values of GrabHandleStyle are rejected before the field changes.
                    if (!Enum.IsDefined(typeof(GrabHandleStyle), value))
                    {
                        throw new InvalidEnumArgumentException(Shared.SR.GetString("LE_V2_Exception_62"));
                    }

                    this.grabHandleStyle = value;

                    this.NotifyPropChange(PropertyIds.GrabHandleStyle);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="GrabHandleStyle"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="GrabHandleStyle"/> property should be serialized; otherwise, false.</returns>
        protected internal bool ShouldSerializeGrabHandleStyle()
        {
            // Only values other than GrabHandleStyle.Default are persisted.
            return this.grabHandleStyle != GrabHandleStyle.Default;
        }

        /// <summary>
        /// Resets the GrabHandleStyle property to its default value.
        /// </summary>
        /// <seealso cref="GrabHandleStyle"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGrabHandleStyle()
        {
            this.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Default;
        }

        #endregion GrabHandleStyle

        #region CaptionPlacement

        /// <summary>
        /// Returns or sets a value that specifies where the caption is placed relative to the tool's icon when both caption and icon are visible.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> The <see cref="CaptionPlacement"/> property is ignored for ToolbarButtonGroup objects and for ButtonDropDown objects when the SharedProps.ShowItemCaptions property is set to False or a ToolbarButtonGroup object's <see cref="ToolbarButtonGroup.ShowItemCaptions"/> property is set to False. In both these cases, only the first item is displayed, as if the CaptionPlacement property is set to Left.
        /// </p>
        /// </remarks>
        [LocalizedDescription("LD_ToolbarSettings_P_CaptionPlacement")]
        [LocalizedCategory("LC_Appearance")]
        public TextPlacement CaptionPlacement
        {
            get
            {
                return this.captionPlacement;
            }

            set
            {
                if (value != this.captionPlacement)
                {
                    this.VerifyCanBeModified();

                    // Undefined values of TextPlacement are rejected before the field changes.
                    if (!Enum.IsDefined(typeof(TextPlacement), value))
                    {
                        throw new InvalidEnumArgumentException(Shared.SR.GetString("LE_V2_Exception_63"));
                    }

                    this.captionPlacement = value;

                    this.NotifyPropChange(PropertyIds.CaptionPlacement);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="CaptionPlacement"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="CaptionPlacement"/> property should be serialized; otherwise, false.</returns>
        protected internal bool ShouldSerializeCaptionPlacement()
        {
            // Only values other than TextPlacement.Default are persisted.
            return this.captionPlacement != TextPlacement.Default;
        }

        /// <summary>
        /// Resets the CaptionPlacement property to its default value.
        /// </summary>
        /// <seealso cref="CaptionPlacement"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionPlacement()
        {
            this.CaptionPlacement = TextPlacement.Default;
        }

        #endregion // CaptionPlacement

        #region ToolOrientation

		/// <summary>
		/// Determines how the toolbar's tools are aligned.
		/// </summary>
		[LocalizedDescription("LD_ToolbarSettings_P_ToolOrientation")]
		[LocalizedCategory("LC_Appearance")]
		public ToolOrientation ToolOrientation
		{
            get
            {
                return this.toolOrientation;
            }

            set
            {
                if (value != this.toolOrientation)
                {
                    this.VerifyCanBeModified();

                    // Undefined values of ToolOrientation are rejected before the field changes.
                    if (!Enum.IsDefined(typeof(ToolOrientation), value))
                    {
                        throw new InvalidEnumArgumentException(Shared.SR.GetString("LE_V2_Exception_63"));
                    }

                    this.toolOrientation = value;

                    this.NotifyPropChange(PropertyIds.ToolOrientation);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ToolOrientation"/> property should be serialized.
        /// </summary>
        /// <returns>True if the <see cref="ToolOrientation"/> property should be serialized; otherwise, false.</returns>
        protected internal bool ShouldSerializeToolOrientation()
        {
            // Only values other than ToolOrientation.Default are persisted.
            return this.toolOrientation != ToolOrientation.Default;
        }

        /// <summary>
        /// Resets the ToolOrientation property to its default value.
        /// </summary>
        /// <seealso cref="ToolOrientation"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolOrientation()
        {
            this.ToolOrientation = Infragistics.Win.UltraWinToolbars.ToolOrientation.Default;
        }

        #endregion // ToolOrientation

        #endregion Properties

        #region Methods

        #region Reset

        /// <summary>
        /// Reverts all properties that were set by the user back to their default values. 
        /// </summary>
        public override void Reset()
        {
            // The base properties are reset first. Each call below goes through a public reset, so
            // each one notifies only if its value actually changes.
            base.Reset();

            this.ResetAllowCustomize();
            this.ResetAllowDockBottom();
            this.ResetAllowDockLeft();
            this.ResetAllowDockRight();
            this.ResetAllowDockTop();
            this.ResetAllowFloating();
            this.ResetAllowHiding();
            this.ResetBorderStyleDocked();
            // This clears the docked appearance but keeps its holder and subscription.
            this.ResetDockedAppearance();
            this.ResetFillEntireRow();
            // This clears the floating appearance but keeps its holder and subscription.
            this.ResetFloatingAppearance();
            this.ResetGrabHandleStyle();
            this.ResetCaptionPlacement();
            this.ResetToolOrientation();
        }

        #endregion Reset

        #endregion Methods

        #region ISerializable Implementation

        /// <summary>
        /// The LinkDemand restricts direct callers of GetObjectData to code granted the
        /// SerializationFormatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries are written first, into the same SerializationInfo. The names used
            // below must not collide with names the base writes.
            base.GetObjectData(info, context);

            // Each value is written only when its ShouldSerialize method reports a non-default
            // value. An untouched settings object adds nothing beyond the base entries.
            if (this.ShouldSerializeAllowCustomize())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowCustomize", this.allowCustomize);
            }
            if (this.ShouldSerializeAllowDockTop())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowDockTop", this.allowDockTop);
            }
            if (this.ShouldSerializeAllowDockBottom())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowDockBottom", this.allowDockBottom);
            }
            if (this.ShouldSerializeAllowDockLeft())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowDockLeft", this.allowDockLeft);
            }
            if (this.ShouldSerializeAllowDockRight())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowDockRight", this.allowDockRight);
            }
            if (this.ShouldSerializeAllowFloating())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowFloating", this.allowFloating);
            }
            if (this.ShouldSerializeAllowHiding())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "AllowHiding", this.allowHiding);
            }
            if (this.ShouldSerializeBorderStyleDocked())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "BorderStyleDocked", this.borderStyleDocked);
            }
            if (this.ShouldSerializeDockedAppearance())
            {
                // The holder itself is stored rather than its appearance. This lets the
                // deserializing constructor recover an object that Initialize can later reconnect
                // to the owner's appearance collection.
                Shared.Serialization.Utils.SerializeProperty(info, "DockedAppearance", this.dockedAppearanceHolder);
            }
            if (this.ShouldSerializeFillEntireRow())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "FillEntireRow", this.fillEntireRow);
            }
            if (this.ShouldSerializeFloatingAppearance())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "FloatingAppearance", this.floatingAppearanceHolder);
            }
            if (this.ShouldSerializeGrabHandleStyle())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "GrabHandleStyle", this.grabHandleStyle);
            }
            if (this.ShouldSerializeCaptionPlacement())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "CaptionPlacement", this.captionPlacement);
            }
            if (this.ShouldSerializeToolOrientation())
            {
                Shared.Serialization.Utils.SerializeProperty(info, "ToolOrientation", this.toolOrientation);
            }

        }

        /// <summary>
        /// Used internally 
        /// </summary>
        protected ToolbarSettings( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            // Entries are walked by enumeration rather than fetched by name, because GetObjectData
            // writes only non-default values. A name that never appears leaves its field at the
            // value it got at construction. Names the switch does not list are ignored.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            // Get the serialized data
            //
            while ( enumerator.MoveNext() )
            {
                SerializationEntry serEntry = enumerator.Current;
                string entryName = serEntry.Name;

                // These case labels must match the names written in GetObjectData character for
                // character. A mismatch silently drops that value on load.
                switch ( entryName )
                {
                    #region AllowCustomize
                    case "AllowCustomize":
                        // The current field value is passed as the fallback, so an entry that
                        // cannot be read leaves the field as it was.
                        this.allowCustomize = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowCustomize);
                        break;
                    #endregion AllowCustomize
                    #region AllowDockTop
                    case "AllowDockTop":
                        this.allowDockTop = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowDockTop);
                        break;
                    #endregion AllowDockTop
                    #region AllowDockBottom
                    case "AllowDockBottom":
                        this.allowDockBottom = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowDockBottom);
                        break;
                    #endregion AllowDockBottom
                    #region AllowDockLeft
                    case "AllowDockLeft":
                        this.allowDockLeft = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowDockLeft);
                        break;
                    #endregion AllowDockLeft
                    #region AllowDockRight
                    case "AllowDockRight":
                        this.allowDockRight = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowDockRight);
                        break;
                    #endregion AllowDockRight
                   
                    #region AllowFloating
                    case "AllowFloating":
                        this.allowFloating = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowFloating);
                        break;
                    #endregion AllowFloating
                    #region AllowHiding
                    case "AllowHiding":
                        this.allowHiding = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.allowHiding);
                        break;
                    #endregion AllowHiding
                    #region BorderStyleDocked
                    case "BorderStyleDocked":
                        // Unlike the BorderStyleDocked setter, this path assigns the field
                        // directly. No Enum.IsDefined check, VerifyCanBeModified call or change
                        // notification runs during deserialization.
                        this.borderStyleDocked = (UIElementBorderStyle)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(UIElementBorderStyle), this.borderStyleDocked);
                        break;
                    #endregion BorderStyleDocked
                    #region DockedAppearance
                    case "DockedAppearance":
                        // The holder comes back with no collection and no event subscription.
                        // Initialize attaches both once a ToolbarsManager is available. The
                        // fallback is null, so a failed entry leaves the field null, and the
                        // DockedAppearance getter then builds a new holder when it is next read.
                        this.dockedAppearanceHolder = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
                        break;
                    #endregion DockedAppearance
                    #region FillEntireRow
                    case "FillEntireRow":
                        this.fillEntireRow = (DefaultableBoolean)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(DefaultableBoolean), this.fillEntireRow);
                        break;
                    #endregion FillEntireRow
                    #region FloatingAppearance
                    case "FloatingAppearance":
                        // Same as the docked holder: the result is unattached until Initialize
                        // runs. A null result is rebuilt by the FloatingAppearance getter on next
                        // read.
                        this.floatingAppearanceHolder = (AppearanceHolder)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
                        break;
                    #endregion FloatingAppearance
                    #region GrabHandleStyle
                    case "GrabHandleStyle":
                        this.grabHandleStyle = (GrabHandleStyle)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(GrabHandleStyle), this.grabHandleStyle);
                        break;
                    #endregion GrabHandleStyle
                    #region CaptionPlacement
                    case "CaptionPlacement":
                        this.captionPlacement = (TextPlacement)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(TextPlacement), this.captionPlacement);
                        break;
                    #endregion // CaptionPlacement
                    #region ToolOrientation
                    case "ToolOrientation":
                        this.toolOrientation = (ToolOrientation)Shared.Serialization.Utils.DeserializeProperty(serEntry, typeof(ToolOrientation), this.toolOrientation);
                        break;
                    #endregion // ToolOrientation
                }
            }
        }

		#endregion ISerializable Implementation
	}

}
