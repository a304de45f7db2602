#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	#region UltraRadioButtonControlUIElement



	/// <summary>
	/// UI Element for an UltraRadioButton.
	/// </summary>
	public class UltraRadioButtonControlUIElement : UltraToggleControlUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of <see cref="UltraRadioButtonControlUIElement"/>
		/// </summary>
		/// <param name="radioButtonEditor">The radioButtonEditor control that this UI element is representing.</param>
		public UltraRadioButtonControlUIElement(UltraRadioButton radioButtonEditor) : base(radioButtonEditor) { }

		/// <summary>
		/// The UIRole being used by this UI element.
		/// </summary>
		public override UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.Role.UltraRadioButton); }
		}
	}



	#endregion UltraRadioButtonControlUIElement

	#region UltraRadioButtonEditorOwnerInfo

	/// <summary>
	/// EditorOwnerInfo class for UltraRadioButtonEditor.
	/// </summary>
	public class UltraRadioButtonEditorOwnerInfo : UltraToggleEditorOwnerInfoBase
	{
		/// <summary>
		/// Constructor for UltraRadioButtonEditorOwnerInfo
		/// </summary>
		public UltraRadioButtonEditorOwnerInfo(UltraRadioButton radioButtonEditor) : base(radioButtonEditor) { }

		internal UltraRadioButton RadioButtonControl
		{
			get
			{
				return this.ToggleEditorBaseControl as UltraRadioButton;
			}
		}

		/// <summary>
		/// Retrieves extended owner specific info from the owner.
		/// </summary>
		/// <param name="ownerContext">The context used to get the appearance settings from the owner</param>
		/// <param name="info">Specifies the request and contains the result</param>
		/// <returns>True if the owner successfully processed the request, otherwise false</returns>
		public override bool GetExtendedInfo(object ownerContext, ref object info)
		{
			if ((info is string) && (string)info == "AllowAllUp")
			{
				info = this.RadioButtonControl.AllowAllUpResolved;
				return true;
			}

			return base.GetExtendedInfo(ownerContext, ref info);
		}

		/// <summary>
		/// Retrieves an <see cref="AppearanceData"/> struct containing the control's resolved appearance info.
		/// </summary>
		/// <param name="ownerContext">The owner context in which we are resolving the appearance</param>
		/// <param name="appearance">AppearanceData struct contatining resolved appearance properties</param>
		/// <param name="requestedProps">AppearancePropFlags indicating which properties that caller is trying to resolve.</param>
		/// <param name="area">The current embeddable editor area.</param>
		/// <param name="hotTracking">True if the current button is being hot tracked</param>
		/// <param name="customArea">An optional area (CheckState) that provides support
		/// for the use of custom UI roles to override the resolved appearance (otherwise, null).</param>
		/// <returns>True if the owner successfully processed the request, otherwise false</returns>
        public override bool ResolveAppearance(object ownerContext, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area,
			bool hotTracking, string customArea)
        {
			UltraRadioButton radioButton = this.RadioButtonControl;
			UltraRadioButtonGroupManager groupManager = radioButton.GroupManager;

            if (hotTracking)
            {
                if (radioButton.HasHotTrackingAppearance)
                {
					radioButton.HotTrackingAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (groupManager != null && groupManager.HasHotTrackingAppearance)
                {
                    groupManager.HotTrackingAppearance.MergeData(ref appearance, ref requestedProps);
                }
            }
			
			// Handle custom areas.
			//
			if (area == EmbeddableEditorArea.Custom)
			{
				CheckState currentArea = (CheckState)Enum.Parse(typeof(CheckState), customArea);
				radioButton.ResolveAppearance(ref appearance, ref requestedProps, currentArea);
				return true;
			}

			radioButton.ResolveAppearance(ref appearance, ref requestedProps);
			return true;
        }
	}
	#endregion UltraRadioButtonEditorOwnerInfo

	/// <summary>
	/// Control that works similarly to a checkbox except that a group of them can be treated like they
	/// are mutually exclusive (like a group of radiobuttons) and only one of them (or none if UltraRadioButtonGroupManager.AllowAllUp 
	/// is set to true) can be checked at a time.  As with the UltraOptionSet, UltraRadioButton has built-in 'Group' functionality, 
	/// meaning that UltraRadioButtons can exist straight on a form and see each other for the grouping.  The UltraRadioButtonGroupManager
	/// however allows UltraRadioButtons that may not be contained in the same parent to be grouped, using that class's 
	/// <see cref="UltraRadioButtonGroupManager.GetRadioButtons"/>
	/// method rather than using Parents and Controls collections. If UltraRadioButton.GroupManager property is set, or 
	/// UltraRadioButtonGroupManager's GetRadioButtons method returns 1 or more UltraRadioButtons then the 
	/// UltraRadioButton can see them and depending on the value of the Checked property, will either start off in a checked 
	/// state or not.   Also note that apart from an external property that will be shared across a set of UltraRadioButtons, 
	/// UltraRadioButton works identical to an UltraCheckOption with a threestate value of false.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider)), DefaultProperty("Checked"), DefaultEvent("CheckedChanged")]
	[Infragistics.Shared.LocalizedDescriptionAttribute("LD_UltraRadioButton")]
#if !WebAspNetDesigner
	[ToolboxBitmapAttribute(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraRadioButton.png")]
#endif
	[ComponentRoleForDesign(StyleUtils.ComponentType.UltraRadioButton)]
	[Designer("Infragistics.Win.UltraWinEditors.UltraRadioButtonDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	public class UltraRadioButton : UltraToggleEditorBase,
		IProvidesEmbeddableEditor,
		IUltraLicensedComponent,
		ISupportInitialize
	{
		#region Constants

		private const bool defaultThreeState = false;

		#endregion Constants

        #region Member Variables

        // Used to know whether we're getting tabbed into the control from another
        // control or from somewhere else.
        //
        private bool firstFocus = true;

        private UltraRadioButtonGroupManager groupManager;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraRadioButton() { }

		#endregion Constructor

		#region Base Overrides

		#region ControlUIElement

		/// <summary>
		/// Validates the appearance context and returns the RadioButtonControlUIElement for it.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.mainElement == null)
				{
					this.mainElement = new UltraRadioButtonControlUIElement(this);
				}

				return this.mainElement;
			}
		}

        /// <summary>
        /// Creates instance of AccessibleObject for UltraRadioButtonEditor
        /// </summary>
        /// <returns>AccessibleObject, ControlAccessibleObject or null.</returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraRadioButtonEditorAccessibleObject(this);
        }
		#endregion ControlUIElement

        #region CreateAccessibilityInstance

        /// <summary>
        /// The accessibility object instance for RadioButtonEditor.
        /// </summary>
        protected class UltraRadioButtonEditorAccessibleObject : UltraToggleEditorBase.UltraToggleEditorAccessibleObject
        {
            /// <summary>
            /// Constructor for UltraRadioButtonEditorAccessibleObject
            /// </summary>
            /// <param name="ownerControl">UltraRadioButtonEditorAccessibleObject</param>
            public UltraRadioButtonEditorAccessibleObject(UltraRadioButton ownerControl)
                : base(ownerControl)
            {
            }
            
            /// <summary>
            /// Role of the control in the accessibility world.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    if (this.Owner.AccessibleRole != AccessibleRole.Default)
                    {
                        return this.Owner.AccessibleRole;
                    }
                    return AccessibleRole.RadioButton;
                } // get
            } // Role
        }
        #endregion CreateAccessibilityInstance

		#region RadioButtonEditor

		internal override ToggleEditorBase CreateEditor()
		{
			return new RadioButtonEditor();
		}
		#endregion RadioButtonEditor

		#region UltraRadioButtonEditorOwnerInfo

		internal override UltraToggleEditorOwnerInfoBase CreateEditorOwner()
		{
			return new UltraRadioButtonEditorOwnerInfo(this);
		}
		#endregion UltraRadioButtonEditorOwnerInfo

		#region CreateComponentRole
		/// <summary>
        /// Returns the instance of the <see cref="T:Infragistics.Win.AppStyling.ComponentRole"/> for this control.
        /// </summary>
        /// <returns>Returns an instance of a ComponentRole appropriate for the parent UltraControlBase</returns>
        protected override ComponentRole CreateComponentRole()
        {
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraRadioButton);
        }
		#endregion CreateComponentRole

		#region GlyphInfo

		/// <summary>
		/// Returns/sets the GlyphInfo for the RadioButton.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraRadioButtonEditor_P_GlyphInfo")]
		[Editor("Infragistics.Win.SupportDialogs.Glyphs.Design.RadioButtonGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public override GlyphInfoBase GlyphInfo
		{
			get
			{
				return base.GlyphInfo;
			}
			set
			{
				base.GlyphInfo = value;
			}
		}
		#endregion GlyphInfo

		#region GlyphInfoResolved

		internal override GlyphInfoBase GlyphInfoResolved
		{
			get
			{
				object value;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.RadioButtonGlyphInfo, out value))
					value = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.RadioButtonGlyphInfo, this.GlyphInfo, null, null); 

				if (value == null) 
				{
					GlyphStyle style = this.GlyphStyleResolved;
					switch(style)
					{
						case GlyphStyle.Default:
						{
							break;
						}
						case GlyphStyle.Office2007:
						{
							value = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
							break;
						}
						case GlyphStyle.Standard:
						{
							value = UIElementDrawParams.StandardRadioButtonGlyphInfo;
							break;
						}
						default:
						{
							break;
						}
					}
				}

				return (GlyphInfoBase)value;
			}
		}

		#endregion GlyphInfoResolved

		#region OnEnter

		/// <summary>
		/// Raises the Enter event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnEnter(EventArgs e)
		{
			if (UltraControlBase.MouseButtons == MouseButtons.None)
			{
				if (NativeWindowMethods.GetKeyStateApi((int)Keys.Tab) >= 0)
				{
					ValidateCheckStateEventArgs args = new ValidateCheckStateEventArgs(CheckState.Checked);
					CheckEditor_ValidateCheckState(this, args);

					if (CheckState.Checked == args.NewCheckState)
						this.Checked = true;
				}

				else
				{
					// We need to call SynchronizeRadioButtons with the forward tab parameter and set
					// TabStop to true. This we need to do only when we're getting tabbed into the 
					// control from another control.
					//
					this.SynchronizeRadioButtons( true );
					this.TabStop = true;
				}
			}

			// We rely on this auto checking behavior being setup in OnEnter in the base class.
			// So call it at the end of this method.
			//
			base.OnEnter( e );
		}
		#endregion OnEnter

		#endregion Base Overrides
		
		#region Public Properties

		#region Internal Properties

		#region AllowAllUpResolved
		/// <summary>
		/// Resolved value of the AllowAllUp property of the UltraRadioButtonGroupManager.
		/// </summary>
		internal bool AllowAllUpResolved
		{
			get
			{
				UltraRadioButtonGroupManager groupManager = this.GroupManager;

				if (groupManager != null)
					return groupManager.AllowAllUp;

				return false;
			}
		}
		#endregion AllowAllUpResolved

		#region RadioButtonEditor
		internal RadioButtonEditor RadioButtonEditor
		{
			get
			{
				return (RadioButtonEditor)this.ToggleEditor;
			}
		}
		#endregion RadioButtonEditor

		#endregion Internal Properties
		
		#region Public Properties

		#region CheckState

        /// <summary>
        /// A value indicating the <see cref="T:System.Windows.Forms.CheckState"/> value for the 
        /// control's embeddable editor.
        /// </summary>
        /// <remarks>
        /// <p class="note">
        /// <b>Note:</b> As of v5.4, the <b>CheckState</b> property is no longer validated against the
        /// values of the <see cref="CheckBoxBase.ThreeStateResolved"/>
        /// and thus <i>may</i> be set to <b>Indeterminate</b> even if <see cref="CheckBoxBase.ThreeStateResolved"/> is False.</p>
        /// </remarks>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public CheckState CheckState
        {
            get
            {
                return base.CheckState;
            }
            set
            {
                base.CheckState = value;
            }
        }
        #endregion CheckState

		#region GroupManager

		/// <summary>
		/// The <see cref="UltraRadioButtonGroupManager"/> being used by this UltraRadioButton.  If the user hasn't set this 
		/// property at run-time or design-time then when the RadioButton gets a Parent assigned (during 
		/// initialization or reparenting) or when it recieves a call to DefineRadioButtonGroupManually, via the manager, 
		/// it will (re)subscribe to the GroupManager or create one behind the scenes (using all other radio buttons with
		/// the same parent).  This property will return null until one of the previous instances occurs.
		/// </summary>
		[LocalizedDescription("LD_UltraRadioButton_P_GroupManager")]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(UltraRadioButtonGroupManagerConverter))]
		public UltraRadioButtonGroupManager GroupManager
		{
			get { return this.groupManager; }
			set
			{
				if (this.groupManager == value)
					return;

				UltraRadioButtonGroupManager oldUltraRadioButtonGroupManager = this.groupManager;

				this.groupManager = value;

				this.OnGroupManagerAttach(this.groupManager, oldUltraRadioButtonGroupManager);
			}
		}

		/// <summary>
		/// Indicates if a GroupManager has been assigned
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeGroupManager()
		{
			if (this.groupManager != null)
				return true;

			return false;
		}

		/// <summary>
		/// Resets the group manager to null
		/// </summary>
		public void ResetGroupManager()
		{
			this.GroupManager = null;
		}
		#endregion GroupManager

		#endregion Public Properties

		#endregion Public Properties

		#region Methods

		#region Private Methods

		#region Dirty

		private void Dirty( bool uiElements, bool invalidate, bool cachedStyleProperties, bool autoSize )
		{
			if ( cachedStyleProperties )
				StyleUtils.DirtyCachedPropertyVals( this );

			if ( uiElements )
				this.SafeDirtyChildElements( invalidate );
			else if ( invalidate )
				this.Invalidate( );

			if ( autoSize )
				this.UpdateSize( );
		}
		#endregion Dirty

		#region OnGroupManagerAttach
		private void OnGroupManagerAttach(UltraRadioButtonGroupManager newGroupManager, UltraRadioButtonGroupManager oldUltraRadioButtonGroupManager)
		{
			if (oldUltraRadioButtonGroupManager != null)
			{
				oldUltraRadioButtonGroupManager.Unregister(this);
				oldUltraRadioButtonGroupManager.Disposed -= new EventHandler(this.GroupManager_Disposed);
				oldUltraRadioButtonGroupManager.PropertyChanged -= new PropertyChangedEventHandler(this.GroupManager_PropertyChanged);
			}

			if (newGroupManager != null)
			{
				newGroupManager.Disposed += new EventHandler(this.GroupManager_Disposed);
				newGroupManager.PropertyChanged += new PropertyChangedEventHandler(this.GroupManager_PropertyChanged);

				newGroupManager.Register(this);
			}

			this.NotifyPropChange(RadioButtonPropertyIds.GroupManager);
		}
		#endregion OnGroupManagerAttach

		#region OnSubObjectPropChange

		private void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
		{
			bool uiElements = false;
			bool invalidate = false;
			bool cachedStyleProps = false;
			bool autoSize = false;
			UltraRadioButtonGroupManager groupManager = this.GroupManager;

            if (this.GroupManager != null && propChangeInfo.Source == this.groupManager)
			{
				if (propChangeInfo.Trigger.PropId is RadioButtonGroupManagerPropertyIds)
				{
					switch ((RadioButtonGroupManagerPropertyIds)propChangeInfo.Trigger.PropId)
					{
						case RadioButtonGroupManagerPropertyIds.AllowAllUp:
							break;
						case RadioButtonGroupManagerPropertyIds.Appearance:
						case RadioButtonGroupManagerPropertyIds.HotTrackingAppearance:
						case RadioButtonGroupManagerPropertyIds.CheckedAppearance:
							autoSize = true;
							uiElements = true;
							invalidate = true;
							cachedStyleProps = true;
							break;
						default:
							break;
					}
				}
			}

			this.Dirty(uiElements, invalidate, cachedStyleProps, autoSize);

            this.NotifyPropChange(propChangeInfo.PropId, propChangeInfo);
		}
		#endregion OnSubObjectPropChange

		#region SafeDirtyChildElements
		private void SafeDirtyChildElements(bool invalidate)
		{
			if (this.mainElement != null)
				this.mainElement.DirtyChildElements(invalidate);
		}
		#endregion SafeDirtyChildElements

		#region SynchronizeRadioButtons
		internal override void SynchronizeRadioButtons( bool tabbedInto )
		{
			// If we are getting tabbed into from another control then we need to uncheck TabStop
			// on all the other radio buttons. We do this only once, when tabbing into. We use
			// firstFocus member to determine the first focus.
			//
			if ( this.firstFocus )
				this.WipeTabStops( tabbedInto );

			this.TabStop = this.Checked;
			if ( this.Checked )
			{
				IEnumerable<UltraRadioButton> otherButtons = this.GetAllRadioButtonsInGroup( true );

				if ( null != otherButtons )
				{
					foreach ( UltraRadioButton otherButton in otherButtons )
					{
						if ( otherButton.Checked )
							otherButton.Checked = false;
					}
				}
			}
		}
		#endregion SynchronizeRadioButtons

		// Wipes out tab stops for all the radio button controls.
		// Call this method before assigning the TabStop property on the radio buttons.
		//
		private void WipeTabStops( bool tabbedInto )
		{
			Control parent = this.Parent;
			if ( null != parent )
			{
				Control.ControlCollection siblingControls = parent.Controls;

				for ( int i = 0; i < siblingControls.Count; i++ )
				{
					UltraRadioButton radioButton = siblingControls[i] as UltraRadioButton;
					if ( null == radioButton )
						continue;

					if ( ! tabbedInto )
						radioButton.firstFocus = false;

					radioButton.TabStop = false;
				}
			}
		}

		#endregion Private Methods

		#region Internal Methods

		#region GetAllRadioButtonsInGroup

		/// <summary>
		/// Gets all the RadioButtons in this UltraRadioButtonGroupManager
		/// </summary>
		/// <returns>An IEnumerable containing all the radiobuttons</returns>
		public System.Collections.Generic.IEnumerable<UltraRadioButton> GetAllRadioButtonsInGroup()
		{
			return this.GetAllRadioButtonsInGroup(false);
		}
		/// <summary>
		/// Gets all the RadioButtons in this UltraRadioButtonGroupManager
		/// </summary>
		/// <param name="excludeThisItem">true if this instance should never be included in the collection created by this method; false otherwise</param>
		/// <returns>An IEnumerable containing all the radiobuttons</returns>
		internal System.Collections.Generic.IEnumerable<UltraRadioButton> GetAllRadioButtonsInGroup(bool excludeThisItem)
		{
			System.Collections.Generic.IEnumerable<UltraRadioButton> siblingRBs = null;

			if (this.GroupManager != null)
				siblingRBs = this.GroupManager.GetAllRadioButtonsInGroup(excludeThisItem ? this : null);
			else
			{
				Control parent = this.Parent;

				if (parent != null)
				{
					System.Collections.Generic.HashSet<UltraRadioButton> radioButtons = new System.Collections.Generic.HashSet<UltraRadioButton>();

					Control.ControlCollection siblingControls = parent.Controls;

					for (int i = 0; i < siblingControls.Count; i++)
					{
						UltraRadioButton candidate = siblingControls[i] as UltraRadioButton;

						if (candidate == null)
							continue;

						if (excludeThisItem && this == candidate)
							continue;

						if (candidate.GroupManager != null)
							continue;

						radioButtons.Add(candidate);
					}
					siblingRBs = radioButtons;
				}
			}

			return siblingRBs;
		}

		#endregion GetAllRadioButtonsInGroup

		#region GetSelectedUltraRadioButton
		/// <summary>
		/// Gets the UltraRadioButton that is currently checked
		/// </summary>
		/// <returns>The UltraRadioButton that is currently checked</returns>
		public UltraRadioButton GetSelectedUltraRadioButton()
		{
			System.Collections.Generic.IEnumerable<UltraRadioButton> allButtons = this.GetAllRadioButtonsInGroup();

			if (allButtons != null)
				foreach (UltraRadioButton candidate in allButtons)
				{
					if (candidate.Checked)
						return candidate;
				}

			return null;
		}
		#endregion GetSelectedUltraRadioButton

		#region ResolveAppearance
		/// <summary>
		/// Retrieves resolved appearance based on current state of checkEditor. This version can be used
        /// by style delegates that require multi-state support, passing a <b>CheckState</b> derived value
        /// as an additional arg which indicates the state that this call is intended to resolve the state for.
		/// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> struct that defines the resolved appearance.</param>
        /// <param name="requestedProps">A value from the <see cref="AppearancePropFlags"/> enumeration that indicates the properties that we want to resolve.</param>
		/// <param name="checkState">A value from the <see cref="CheckState"/> enumeration that indicates the state that we are resolving for</param>
		public override void ResolveAppearance(
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			CheckState checkState)
		{
			if (requestedProps != 0 &&
				checkState == CheckState.Checked &&
				this.ToggleEditor.HasCheckedAppearance)
			{
				this.ToggleEditor.CheckedAppearance.MergeData(ref appearance, ref requestedProps);
			}

			UltraRadioButtonGroupManager groupManager = this.GroupManager;

			if (groupManager != null &&
				requestedProps != 0 &&
				checkState == CheckState.Checked && 
				groupManager.HasCheckedAppearance)
			{
				groupManager.CheckedAppearance.MergeData(ref appearance, ref requestedProps);
			}

			ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder(this);
			UIRole role = StyleUtils.GetMainRole(this);
			if (orderInfo.UseStyleBefore && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (requestedProps != 0 && this.HasAppearance && orderInfo.UseControlInfo)
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			if (requestedProps != 0 && groupManager != null && groupManager.HasAppearance && orderInfo.UseControlInfo )
				groupManager.Appearance.MergeData(ref appearance, ref requestedProps);

			if (orderInfo.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if ((requestedProps & AppearancePropFlags.TextVAlign) > 0 && 
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
		#endregion ResolveAppearance

		#endregion Internal Methods

		#endregion Methods

		#region Event Handlers

		#region GroupManager

		private void GroupManager_Disposed(object sender, EventArgs e)
		{
			if (sender == this.groupManager)
			{
				this.OnGroupManagerAttach(null, this.groupManager);
				this.groupManager = null;
			}
		}

		private void GroupManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropChangeInfo propChange = new PropChangeInfo(sender, RadioButtonPropertyIds.GroupManager, e.ChangeInfo);
			this.OnSubObjectPropChange(propChange);
		}

		#endregion GroupManager

		#endregion Event Handlers

		#region UltraRadioButtonGroupManagerConverter
		/// <summary>
		/// Type converter used to suppress the expandable property values
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public class UltraRadioButtonGroupManagerConverter : System.ComponentModel.ComponentConverter
		{
			/// <summary>
			/// Constructor
			/// </summary>
			public UltraRadioButtonGroupManagerConverter()
				: base(typeof( UltraRadioButtonGroupManager))
			{
			}

			/// <summary>
			/// Determines if this converter supports retrieving properties.
			/// </summary>
			/// <param name="context"></param>
			/// <returns></returns>
			public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return false;
			}
		}
		#endregion UltraRadioButtonGroupManagerConverter
	}
}
