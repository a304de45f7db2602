using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Touch;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinEditors
{


	#region EditorButton Class

    /// <summary>
	/// A button within an <see cref="UltraPopupControlContainer.EditorButtons"/> property.
	/// </summary>
	/// <remarks>
	/// <para class="body">This object represents a button which is placed relative to an editor within an <see cref="UltraPopupControlContainer.EditorButtons"/> property. It is different from the other <see cref="EditorButton"/> objects in that its style is always a popup and its drop down has been properly associated with the <see cref="Owner"/> <see cref="UltraPopupControlContainer"/> so that it can be automatically opened on demand and closed on demand. </para>
	/// </remarks>
	public class EditorButton : EditorButtonBase
	{
		private UIElementButtonStyle		buttonStyle				= UIElementButtonStyle.Default;
		private AppearanceHolder			pressedAppearanceHolder	= null;
				
		private string						text					= null;

		private EditorButtonEventHandler	clickDelegate			= null;

		

		// caching text calculated info.
		private AppearanceData				cachedAppearance;
		private System.Drawing.Size			cachedTextSize			= System.Drawing.Size.Empty;
		private string						cachedText;



		/// <summary>
		/// Initializes a new instance of the EditorButton class.
		/// </summary>
		public EditorButton( ) : base( )
		{
		}


		/// <summary>
		/// Initializes a new instance of the EditorButton class with a specific key.
		/// </summary>
		/// <param name="key">The key for this item.</param>
		public EditorButton( string key ) : base( key )
		{
		}


        #region CreateUIAutomationProvider

        /// <summary>
        /// Returns an instance of the UI Automation provider stub to serve the UIA-aware client about the object.
        /// </summary>
		/// <param name="fragmentRoot">Specific fragment root object in whose UIA tree this element is surfaced.</param>
        /// <param name="parent">The parent UIA provider.</param>
        /// <returns>Instance of the UI Automation provider stub</returns>
        /// <remarks>
        /// <para class="body">
        /// This member supports the .NET Framework infrastructure and is not intended to be used directly from your code. It must be public since it acts as an override to a base class method which must be overriden.
        /// </para>
        /// <para class="body">
        /// <c>ControlUIAProviderStub</c> class derives from the <c>ProviderBase</c> class that implements the basic approach to implementing the automation provider stub. The derived classes, such as <c>ControlUIAProviderStub</c>, allow for custom behavior to be defined.
        /// </para>
        /// <para class="body">
        /// Returning <c>null</c> from this method indicates that the object is not exposed for UIA inspection.
        /// </para>
        /// <para class="body">
        /// The method is overriden in <c>UltraEditors</c> classes to return the specialized UI Automation providers enabling UIA control for their respective visual and functional components.
        /// </para>
        /// </remarks>
		public override EditorButtonBaseUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot)
		{
			return new EditorButtonBase.EditorButtonUIAProviderStub(this, parent, fragmentRoot);
		}
        #endregion //CreateUIAutomationProvider

        #region DoDefaultAction

        /// <summary>
        /// Does default action of the currently passed EditorButton (called from the UIAutomationProvider).
        /// </summary>
        /// <param name="button">EditorButton UIAProvider.</param>
        /// <param name="parent">Parent EditorButtons UIAProvider.</param>
        protected override void DoDefaultAction(EditorButtonBase.EditorButtonBaseUIAProviderStub button, EmbeddableEditorBase.EmbeddableEditorUIAProviderStub parent)
        {
            if (button == null)
                return;

            if (parent == null)
                return;

            // The click is raised only after the editor enters edit mode, so handlers can rely on
            // the editor being in edit mode when invoked from automation.
            if (!parent.EnterEditMode())
                return;

            this.OnClick(new EditorButtonEventArgs(this, parent.EditorOwner, parent.EditorOwnerContext));
        }

        #endregion //DoDefaultAction

        #region Pressed Appearance

        #region PressedAppearance

        /// <summary>
        /// Returns a reference to an <see cref="Infragistics.Win.Appearance"/> object that contains the pressed settings for this button.
        /// </summary>
        /// <remarks>
        /// <p class="body">PressedAppearance is settable at design-time if the entire object that it points to is kept in its default state. If any of its properties have been changed, designers will only allow you to work with its properties and not the object itself.</p>
        /// </remarks>
        [LocalizedDescription("LD_EditorButton_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase PressedAppearance
		{
			// Creating the holder on first read subscribes the button to its changes, so reading
			// this property is enough to make a PressedAppearance exist; use HasPressedAppearance
			// to test without creating one.
			get
			{
				if ( this.pressedAppearanceHolder == null )
				{
					this.pressedAppearanceHolder = new AppearanceHolder();
					this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The collection is reassigned on each read because the button's Appearances
				// collection can change after the holder was made.
				this.pressedAppearanceHolder.Collection = this.Appearances;

				return this.pressedAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same appearance that is already set raises no notification; the
				// holder is created first if needed so the assignment has somewhere to go.
				if ( this.pressedAppearanceHolder == null || 
					 !this.pressedAppearanceHolder.HasAppearance || value != this.pressedAppearanceHolder.Appearance )
				{
					if ( this.pressedAppearanceHolder == null )
					{
						this.pressedAppearanceHolder = new AppearanceHolder();
						this.pressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.pressedAppearanceHolder.Collection = this.Appearances;
					this.pressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance );
				}
			}
		}
		#endregion // PressedAppearance
        
        #region HasPressedAppearance
		/// <summary>
		/// Returns true if the suboject has been parented. Can be useful when you wish to know whether instantiating the PressedAppearance property because it is returning a reference to a coonnected suboject will create a new unparented object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if a reference has been placed in the PressedAppearance property.</p>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearance
		{
			get
			{
				if ( this.pressedAppearanceHolder != null )
					return this.pressedAppearanceHolder.HasAppearance;
				
				return false;
			}
		}
        #endregion // HasPressedAppearance

        #region ShouldSerializePressedAppearance

        /// <summary>
        /// Determines if the PressedAppearance should be serialized.
        /// </summary>
        /// <remarks>
        /// Used at design-time to determine if the PressedAppearance should be persisted.
        /// </remarks>
        [ EditorBrowsable(EditorBrowsableState.Never) ]
        public bool ShouldSerializePressedAppearance()
		{
			// Checks HasPressedAppearance first so serialization never creates an empty holder
			// just to ask it.
			return this.HasPressedAppearance ? this.pressedAppearanceHolder.ShouldSerialize() : false;
		}
        #endregion // ShouldSerializePressedAppearance

        #region ResetPressedAppearance
        /// <summary>
		/// Resets the PressedAppearance property to its default state..
		/// </summary>
		/// <remarks>
		/// <p class="body">Causes the PressedAppearance to release any references it is currently holding and then recreate its PressedAppearance if it is subsequently accessed.</p>
		/// </remarks>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetPressedAppearance()
		{
			// Reset only acts on an existing appearance, so it never creates a holder and sends no
			// notification when nothing was set.
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset();
				this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance );
			}
		}
        #endregion // ResetPressedAppearance
        #endregion // Pressed Appearance

        #region UIElementType

        /// <summary>
        /// Returns the type of UIElement for this object.
        /// </summary>
        protected internal override Type UIElementType
		{
			get
			{
				return typeof( EditorButtonUIElement );
			}
		}
        #endregion // UIElementType

        #region ButtonStyle

        /// <summary>
        /// Returns or sets the appearance of the button. Default is Default.
        /// </summary>
        [LocalizedDescription("LD_EditorButton_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UIElementButtonStyle.Default )]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				// The equality check runs before validation, so assigning the current value never
				// throws.
				if ( this.buttonStyle == value )
					return;

				// Values outside the enum are rejected with InvalidEnumArgumentException before
				// anything is stored.
				if ( false == Enum.IsDefined( typeof(UIElementButtonStyle), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle) );
				
				this.buttonStyle = value;

				this.NotifyPropChange( EditorButtonPropertyId.ButtonStyle );
			}
		}
        #endregion // ButtonStyle

        #region Text

        /// <summary>
        /// Returns or sets the text for this button.
        /// </summary>
        [LocalizedDescription("LD_EditorButton_P_Text")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( null )]
		[Localizable(true)]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				if ( this.text == value )
					return;

				this.text = value;

				this.NotifyPropChange( EditorButtonPropertyId.Text );
			}
		}
        #endregion // Text

        #region HasImage
		internal bool HasImage
		{
			get
			{
				// An image set on either the normal or the pressed appearance counts, so the size
				// reserves room for an image that may appear only while pressed.
				if ( this.HasAppearance && 
					 this.Appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					return true;
				
				if ( this.HasPressedAppearance && 
					 this.PressedAppearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					return true;

				return false;
			}
		}
        #endregion // HasImage

        #region HasText
		internal bool HasText
		{
			get
			{
				// Null and empty text are both treated as no text for sizing.
				return this.text != null && this.text.Length > 0;
			}
		}
        #endregion // HasText

        #region AccessibleRole
        /// <summary>
        /// Specifies the AccessibleRole for this object.
        /// </summary>
        protected override AccessibleRole AccessibleRole
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}
        #endregion //AccessibleRole

        #region GetDefaultAction
        /// <summary>
        /// Returns the accessible object's default action.
        /// </summary>
        /// <param name="button">The accessibility object that represents the button.</param>
        protected override string GetDefaultAction(AccessibleObject button)
		{
			return SR.GetString("AccessibleActionPush");
		}
        #endregion //GetDefaultAction

        #region OnDispose

        /// <summary>
        /// Called when an Infragistics object is being disposed.
        /// </summary>
        protected override void OnDispose()
		{
			if ( this.pressedAppearanceHolder != null )
			{
				// Unsubscribing before dropping the holder stops a shared appearance from calling
				// back into a disposed button.
				this.pressedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.pressedAppearanceHolder = null;
			}

			base.OnDispose();
		}
        #endregion // OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a sub object is going to notify the subscriber object of a property change.
        /// </summary>
        /// <param name="propChange">The PropChangeInfo identifying the subobject, property and other state information.</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes from the pressed appearance's root are reported as PressedAppearance;
			// the base class still sees every change.
			if ( this.HasPressedAppearance && 
				 propChange.Source == this.pressedAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( EditorButtonPropertyId.PressedAppearance, propChange );
			}

			base.OnSubObjectPropChanged( propChange );
		}
        #endregion // OnSubObjectPropChanged

        #region CreateUIElement

        protected internal override UIElement CreateUIElement(UIElement previousElement, UIElement parentElement)
        {
            EditorButtonUIElement editorButton = previousElement as EditorButtonUIElement;
            
            // An earlier element is reused only when it is an editor button element under the same
            // parent; anything else gets a new element.
            if (editorButton == null || editorButton.Parent != parentElement)
                editorButton = new EditorButtonUIElement(parentElement);  

            editorButton.Button = this;
            editorButton.Enabled = this.Enabled;
            // State is copied onto the element on every call, whether reused or new, so enabled
            // state follows the button.
            editorButton.AutoScrollEnabled = false;

            return editorButton;
        }
        #endregion // CreateUIElement

        #region InitializeAppearances

        /// <summary>
        /// Associates this object with the valueList's Appearances collection
        /// </summary>
        protected override void InitializeAppearances()
		{
			// An existing pressed holder is pointed at the new collection before the base
			// reassigns the other appearances; a holder not yet created picks up the collection on
			// first access.
			if ( this.pressedAppearanceHolder != null )
				this.pressedAppearanceHolder.Collection = this.Appearances;

			base.InitializeAppearances();
		}
        #endregion // InitializeAppearances

        #region Clone

        /// <summary>
        /// Creates a Clone of this EditorButton instance
        /// </summary>
        /// <returns>A clone <see cref="EditorButton"/></returns>
        public override object Clone()
		{
			EditorButton clone = new EditorButton();

			clone.InitializeFrom( this );

			return clone;
		}

        /// <summary>
        /// Initializes the <see cref="EditorButton"/> from another <see cref="EditorButton" />
        /// </summary>
        /// <param name="button">The <see cref="EditorButton"/> to clone</param>
        protected internal override void InitializeFrom(EditorButtonBase button)
		{
			base.InitializeFrom(button);

			EditorButton source = button as EditorButton;

			// if it is not derived from us, stop here
			//
			if ( source == null )
				return;

			// Reading PressedAppearance makes the holder exist before copying into it; with no
			// source appearance, this button's own is reset so the clone does not keep stale
			// settings.
			if ( source.HasPressedAppearance )
			{
				// make sure the pressed appearance holder exists
				AppearanceBase temp = this.PressedAppearance;

				this.pressedAppearanceHolder.InitializeFrom( source.pressedAppearanceHolder );
			}
			else
				this.ResetPressedAppearance();

			// Text and style are copied into the fields directly, so cloning raises no property
			// change notifications.
			this.text			= source.text;
			this.buttonStyle	= source.buttonStyle;

		}
        #endregion // Clone

        #region OnClick

        /// <summary>
        /// Invoked when the button has been clicked.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnClick( EditorButtonEventArgs e )
		{
			// With no handlers attached the click is ignored.
			if ( this.clickDelegate != null )
				this.clickDelegate( this, e );
		}
        #endregion // OnClick

        #region CreateInstanceDescriptor

		protected override InstanceDescriptor CreateInstanceDescriptor( System.ComponentModel.ITypeDescriptorContext context )
		{
			Type t = typeof(EditorButton);

			// An empty key counts as no key, so designer code uses the parameterless constructor
			// for both null and empty.
			if ( this.Key != null && this.Key.Length > 0 )
			{
				System.Reflection.ConstructorInfo constructor = t.GetConstructor( new System.Type[] { typeof(string) } );
				object[] args = new object[] { this.Key };
				return new InstanceDescriptor(constructor, args, false);
			}
			else
			{
				System.Reflection.ConstructorInfo constructor = t.GetConstructor( new System.Type[0] );
				return new InstanceDescriptor(constructor, new object[0], false);
			}
		}
        #endregion // CreateInstanceDescriptor

        #region ResolveAppearance

        /// <summary>
        /// Returns the apearance based on the current state of the button.
        /// </summary>
        /// <remarks>
        /// <p class="body">ResolveAppearance examines the current state of the button and sets the members of the appearance parameter to the currently active appearance settings based on that state and requested properties. Each element encountered with a non default value will be set as the current value.  If no properties are requested to be resolved the appearance will remain unchanged. The requestedPropFlags parameter indicates what properties still need to be resolved. Each time a property is resolved the flags are updated to reflect that it no longer needs to be resolved.</p>
        /// <p class="body">This function is provided for developers who are creating their own elements which parallel and or replace buttons. It is acessable from the button object in the AssociatedObject member of the element.</p>
        /// </remarks>
        /// <param name="state">Current state of the Button.</param>
        /// <param name="appearance">Appearance object to resolve.</param>
        /// <param name="requestedPropFlags">AppearanceFlags indicating what properties to resolve. As each value is resolved it will be removed from the flags.</param>
        /// <param name="role">The <see cref="Infragistics.Win.AppStyling.UIRole"/> which may have been resolved from the control, e.g. button, popup button, tab, ...</param>
        /// <param name="componentRole">The componentrole used to determine whether the control or UIRole should be used.</param>
        protected internal virtual void ResolveAppearance( UIElementButtonState state, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedPropFlags, UIRole role, ComponentRole componentRole)
		{
			// Pressed counts only while the mouse is both down and over the button, so dragging
			// off a held button shows the hot-tracked or normal look instead.
			bool isPressed = ( state & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
			bool isMouseOver = ( state & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;
			ResolutionOrderInfo orderInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

			// if the mouse is down and over the button apply the pressed appearance
			//
			if ( isPressed && isMouseOver ) 
			{
				if (orderInfo.UseStyleBefore && role != null)
					role.ResolveAppearance(ref appearance, ref requestedPropFlags, RoleState.Pressed);

				if ( this.HasPressedAppearance && orderInfo.UseControlInfo) 
					this.PressedAppearance.MergeData( ref appearance, ref requestedPropFlags );

				if (orderInfo.UseStyleAfter && role != null)
					role.ResolveAppearance(ref appearance, ref requestedPropFlags, RoleState.Pressed);
			}

			// apply the hot tracked state if only the mouse is over
			// the button
			//
			if ( isMouseOver ) 
			{
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
				{
					if (role != null)
						role.ResolveAppearance(ref appearance, ref requestedPropFlags, RoleState.HotTracked);
				}
			}

			// Normal-state role settings and the base Appearance are applied last in every state,
			// acting as the fallback for anything the state-specific passes did not set.
			if ( orderInfo.UseStyleBefore && role != null )
				role.ResolveAppearance(ref appearance, ref requestedPropFlags, RoleState.Normal);

			// apply the base appearance
			//
			if ( this.HasAppearance && orderInfo.UseControlInfo ) 
				this.Appearance.MergeData( ref appearance, ref requestedPropFlags );

			if (orderInfo.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearance, ref requestedPropFlags, RoleState.Normal);
		}
        #endregion // ResolveAppearance

        /// <summary>
        /// Invokes OnClick.
        /// </summary>
        /// <param name="e">Event arguments</param>
		internal void InvokeClick(EditorButtonEventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Returns the preferred size of the current button
        /// </summary>
        /// <param name="buttonInfo">A <see cref="EditorButtonInfo"/> object containing relevant information to allow the button to calculate its preferred size</param>
        /// <returns>The button's preferred size.</returns>
        protected override System.Drawing.Size CalculatePreferredSize(EditorButtonInfo buttonInfo)
        {
			Control control = buttonInfo.Control;

			int verticalScrollBarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(control);

			bool touchModeEnabled = Editor.AreTouchMetricsEnabled(buttonInfo.Owner, buttonInfo.OwnerContext);

			if (touchModeEnabled)
			{
				Size size = TouchUtilities.GetTouchElementSize(control, TouchElementSizes.Optimal);
				int touchButtonWidth = size.Width;

				// In touch mode the empty-button width never drops below the touch target width,
				// while the scroll bar width still wins when it is larger.
				verticalScrollBarWidth = Math.Max(verticalScrollBarWidth, touchButtonWidth);
			}

			bool hasText = this.HasText;
			bool hasImage = this.HasImage;

			// A button with neither text nor image is a square as wide as a vertical scroll bar,
			// or as wide as the optimal touch size when touch metrics are on. For example, a 17
			// pixel scroll bar with a 25 pixel touch width gives 25 by 25.
			if (!hasText && !hasImage)
				return new Size(verticalScrollBarWidth, verticalScrollBarWidth);

			Size textSize = this.CalculateTextSize(buttonInfo);

			Size imageSize;

			if (hasImage)
				imageSize = buttonInfo.ImageSize;
			else
				imageSize = Size.Empty;

			// Reads the image alignment from the appearance cached by CalculateTextSize, which
			// runs just above; if the button has only an image, that cache is not refreshed and
			// holds whatever the last text measurement stored.
			ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign(this.cachedAppearance.ImageHAlign, this.cachedAppearance.ImageVAlign);

			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Default is treated as Button only for measuring, so the border allowance matches a
			// push button; the stored ButtonStyle is left as Default.
			if (buttonStyle == UIElementButtonStyle.Default)
				buttonStyle = UIElementButtonStyle.Button;
      
			Size bounds = ImageAndTextUIElement.CalculateButtonImageAndTextSize(imageSize, textSize, Size.Empty, Size.Empty, Size.Empty, false, 
				buttonStyle,
				UIElementButtonType.PushButton,
				Border3DSide.All, alignment);

			// Touch mode enlarges both dimensions to the optimal touch size measured against the
			// owner's control, so text or image content never shrinks the button below the touch
			// target.
			if (touchModeEnabled)
			{
				Size size = TouchUtilities.GetTouchElementSize(buttonInfo.Owner.GetControl(buttonInfo.OwnerContext), TouchElementSizes.Optimal);
				bounds.Width = Math.Max(bounds.Width, size.Width);
				bounds.Height = Math.Max(bounds.Height, size.Height);
			}

			return bounds;
		}

        /// <summary>
        /// Calculates the text size of the text represented by this button.
        /// </summary>
        /// <param name="buttonInfo">A <see cref="EditorButtonInfo"/> object providing information of the button.</param>
        /// <returns>Returns the size of the text.</returns>
        protected System.Drawing.Size CalculateTextSize(EditorButtonInfo buttonInfo)
        {
            if (this.HasText)
            {
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requiredFlags = AppearancePropFlags.AllRender;
				ComponentRole componentRole = StyleUtilities.GetComponentRole(buttonInfo.Owner, buttonInfo.OwnerContext);
				UIRole role = GetRole(buttonInfo.Owner, buttonInfo.OwnerContext);
				// Only the Normal state is resolved here, so text is sized from the unpressed, non
				// hot-tracked look; a larger font in the pressed or hover appearance does not grow
				// the button.
				this.ResolveAppearance(UIElementButtonState.Normal, ref appearance, ref requiredFlags, role, componentRole);
            	// Owner-supplied data is merged after the button's own resolution, so it only
            	// fills properties the button and its role left unset.
            	buttonInfo.MergeData(ref appearance);

                bool hasFontData = appearance.HasFontData;
                // The cached size is reused only when the text is unchanged and the resolved font
                // matches the font used for the last measurement, so a font change through
                // appearance, role or owner forces a new measurement even when the text is the
                // same.
                if (!this.cachedTextSize.IsEmpty && this.cachedText == this.Text && 
                    hasFontData == this.cachedAppearance.HasFontData &&
                    (!hasFontData || !EditorButtonInfo.IsFontDataDifferent(appearance.FontData, this.cachedAppearance.FontData)))
                    return this.cachedTextSize;

                this.cachedText = this.Text;
                
                // Null is passed when no font was resolved, so the measurement falls back to
                // whatever default font the button info uses; the resolved appearance is cached
                // alongside so later calls and the alignment lookup in CalculatePreferredSize can
                // compare against it.
                this.cachedTextSize = buttonInfo.MeasureString(  appearance.HasFontData ? appearance.FontData : null, this.Text );
				this.cachedAppearance = appearance;
				return this.cachedTextSize;
			}

            // With no text the cache is cleared to Size.Empty, which also marks it invalid, so the
            // next call that has text always measures again.
            this.cachedTextSize = System.Drawing.Size.Empty;
            return this.cachedTextSize;
		}

        #region DoDefaultAction
        /// <summary>
        /// Does default action of the currently passed EditorButton (called from the AccessibleObject).
        /// </summary>
        /// <param name="buttonAccessibleObject">EditorButton AccessibleObject.</param>
        protected override void DoDefaultAction(AccessibleObject buttonAccessibleObject)
        {
            EditorButtonBase.EditorButtonBaseAccessibleObject button = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;

            if (button == null)
                return;

            EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent = button.InternalParent;

            if (parent == null)
                return;

            // Same order as the automation path: edit mode first, then the click with the
            // accessible parent's owner and context.
            if (!parent.EnterEditMode())
                return;

            this.OnClick(new EditorButtonEventArgs(this, parent.Owner, parent.OwnerContext));
        }
        #endregion // DoDefaultAction

        #region Click

        /// <summary>
		/// Occurs when an <see cref="Infragistics.Win.UIElement">button element</see> associated with an <see cref="UltraPopupControlContainer.EditorButtons"/> generates a Click event.
		/// </summary>
		public event EditorButtonEventHandler Click
		{
			add
			{
				// Handlers are combined into one multicast delegate; removing one that was never
				// added leaves the list unchanged.
				if ( this.clickDelegate == null )
					this.clickDelegate = value;
				else
					this.clickDelegate = (EditorButtonEventHandler) System.Delegate.Combine( this.clickDelegate, value );
			}
			remove
			{
				if ( this.clickDelegate != null )
					this.clickDelegate = (EditorButtonEventHandler) System.Delegate.Remove( this.clickDelegate, value );
			}
		}

        #endregion // Click

        internal UIElementButtonStyle GetButtonStyleHelper(UIElement editorButtonElem)
        {
			ComponentRole componentRole = editorButtonElem.GetComponentRole();
			UIRole role = editorButtonElem.UIRole;

			UIElementButtonStyle styleOnRole = componentRole != null && role != null ? role.GetButtonStyle(componentRole) : default(UIElementButtonStyle);

			// The component role decides whether the role's style or the button's own ButtonStyle
			// wins, and Default is treated as unset.
			return StyleUtilities.CalculateResolvedValue(componentRole, styleOnRole, this.ButtonStyle, UIElementButtonStyle.Default);
		}
	}


	#endregion // EditorButton Class

	#region StateEditorButton Class

	/// <summary>
	/// A stateful button within an <see cref="UltraPopupControlContainer.EditorButtons"/> property.
	/// </summary>
	/// <remarks>
	/// <para class="body">This object represents a button which is placed relative to an editor within an <see cref="UltraPopupControlContainer.EditorButtons"/> property. Since this object represents a button, it is different from the other <see cref="EditorButton"/> objects in that its style is always a popup and its drop down has been properly associated with the <see cref="Owner"/> <see cref="UltraPopupControlContainer"/> so that it can be automatically opened on demand and closed on demand. Additionally, this button is stateful meaning that it has the ability to have its <see cref="CheckState"/> toggled between 2 or 3 states and depending on its <see cref="DisplayStyle"/> setting the button may be displayed in various ways to represent its current state: <see cref="StateButtonDisplayStyle.StateButton"/>, <see cref="StateButtonDisplayStyle.StateButtonTriState"/>, <see cref="StateButtonDisplayStyle.CheckBox"/>, <see cref="StateButtonDisplayStyle.CheckBoxTriState"/>, <see cref="StateButtonDisplayStyle.RadioButton"/>.</para>
	/// </remarks>
	public class StateEditorButton : EditorButton
	{
		#region Private Vars

        private const System.Windows.Forms.CheckState CheckStateDefault = System.Windows.Forms.CheckState.Unchecked;
        private System.Windows.Forms.CheckState checkState	= System.Windows.Forms.CheckState.Unchecked;

        private const StateButtonDisplayStyle DisplayStyleDefault = StateButtonDisplayStyle.CheckBox;
        private StateButtonDisplayStyle displayStyle = StateButtonDisplayStyle.CheckBox;


		// event delegates
		//
		private InitializeCheckStateEventHandler		initializeDelegate		= null;
		private EditorButtonEventHandler				afterCheckStateChanged	= null;
		private BeforeCheckStateChangedEventHandler		beforeCheckStateChanged	= null;
		#endregion // Private Vars

		#region Constructor/Initialization
		/// <summary>
		/// Initializes a new instance of the StateEditorButton class.
		/// </summary>
		public StateEditorButton( ) : base( )
		{
		}


		/// <summary>
		/// Initializes a new instance of the StateEditorButton class with a specific key.
		/// </summary>
		/// <param name="key">The key for this item.</param>
		public StateEditorButton( string key ) : base( key )
		{
		}
		#endregion // Constructor/Initialization

		#region CreateUIAutomationProvider
		/// <summary>
		/// Returns an instance of the UI Automation provider stub to serve the UIA-aware client about the object.
		/// </summary>
		/// <param name="fragmentRoot">Specific fragment root object in whose UIA tree this element is surfaced.</param>
		/// <param name="parent">The parent UIA provider.</param>
		/// <returns>Instance of the UI Automation provider stub</returns>
		/// <remarks>
		/// <para class="body">
		/// This member supports the .NET Framework infrastructure and is not intended to be used directly from your code. It must be public since it acts as an override to a base class method which must be overriden.
		/// </para>
		/// <para class="body">
		/// <c>ControlUIAProviderStub</c> class derives from the <c>ProviderBase</c> class that implements the basic approach to implementing the automation provider stub. The derived classes, such as <c>ControlUIAProviderStub</c>, allow for custom behavior to be defined.
		/// </para>
		/// <para class="body">
		/// Returning <c>null</c> from this method indicates that the object is not exposed for UIA inspection.
		/// </para>
		/// <para class="body">
		/// The method is overriden in <c>UltraEditors</c> classes to return the specialized UI Automation providers enabling UIA control for their respective visual and functional components.
		/// </para>
		/// </remarks>
		public override EditorButtonBaseUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot)
		{
			return new EditorButtonBase.StateEditorButtonUIAProviderStub(this, parent, fragmentRoot);
		}
		#endregion // CreateUIAutomationProvider

        #region DoDefaultAction

        /// <summary>
        /// Does default action of the currently passed EditorButton (called from the UIAutomationProvider).
        /// </summary>
        /// <param name="button">EditorButton UIAProvider.</param>
        /// <param name="parent">Parent EditorButtons UIAProvider.</param>
        protected override void DoDefaultAction(EditorButtonBase.EditorButtonBaseUIAProviderStub button, EmbeddableEditorBase.EmbeddableEditorUIAProviderStub parent)
        {
            if (button == null)
                return;

            if (parent == null)
                return;

            // Nothing toggles unless the editor enters edit mode first, so automation cannot
            // change a button whose editor refuses to enter edit mode.
            if (!parent.EnterEditMode())
                return;
            
            // Two-state styles flip Checked, so Indeterminate goes to Unchecked; tri-state styles
            // step through all three states.
            StateButtonDisplayStyle style = this.DisplayStyle;
            switch ( style )
            {
                case StateButtonDisplayStyle.CheckBox:
                case StateButtonDisplayStyle.RadioButton:
                case StateButtonDisplayStyle.StateButton:
                    this.Checked = !this.Checked;
                    break;
                case StateButtonDisplayStyle.CheckBoxTriState:
                case StateButtonDisplayStyle.StateButtonTriState:
                    this.CheckState = ToggleEditorBase.CalculateNextState(this.CheckState, true);
                    break;
            }
        }

        #endregion //DoDefaultAction

        #region Properties

        #region CheckState

        /// <summary>
        /// Returns of sets the current checked state.
        /// </summary>
        [LocalizedDescription("LD_StateEditorButton_P_CheckState")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( CheckStateDefault )]
		public System.Windows.Forms.CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				if (this.checkState == value)
					return;

				// The equality check comes first, so assigning the current value never throws,
				// even from code that would otherwise be validated.
				if (!Enum.IsDefined(typeof(System.Windows.Forms.CheckState), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(System.Windows.Forms.CheckState));

				// This needs to invoke the check state changed events.
				//
				this.InitCheckState( value, this.Editor != null ? this.Editor.ElementBeingEdited : null);
			}
		}
        #endregion // CheckState

        #region Checked
		/// <summary>
		/// Returns of sets the current checked state. Unlike the <see cref="CheckState"/> property, this property simply returns true or false if the property is anything other than <b><i>Unchecked</i></b> and the false if it is <b><i>Unchecked</i></b>.
		/// </summary>
		[ LocalizedDescription("LD_StateEditorButton_P_Checked") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ DefaultValue( false ) ]
		public bool Checked
		{
			get
			{
				// Indeterminate counts as checked, so Checked toggled from Indeterminate goes
				// straight to Unchecked.
				return CheckState != System.Windows.Forms.CheckState.Unchecked;
			}
			set
			{
				// Setting true on an Indeterminate button does nothing, because Checked already
				// reports true.
				if ( value == this.Checked )
					return;

				this.CheckState = value ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
			}
		}
        #endregion // Checked

        #region DisplayStyle

        /// <summary>
        /// Returns or sets the current display style (appearance).
        /// </summary>
        [LocalizedDescription("LD_StateEditorButton_P_DisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( DisplayStyleDefault )]
		public StateButtonDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}
			set
			{
				if (this.displayStyle == value)
					return;

				// Values outside the enum are rejected before storing, so the Is*Style properties
				// only ever see defined styles.
				if (!Enum.IsDefined(typeof(StateButtonDisplayStyle), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(StateButtonDisplayStyle));

				this.displayStyle = value;

				this.NotifyPropChange( EditorButtonPropertyId.DisplayStyle );
			}
		}
		#endregion // DisplayStyle

		#region Internal Operators
		/// <summary>
		/// Returns true if the an instance of this object has a
		/// display style that is <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.StateButton">StateButton</see>
		/// or <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.StateButtonTriState">StateButtonTriState</see>
		/// </summary>
		internal bool IsStateButtonStyle
		{
			get { return this.displayStyle == StateButtonDisplayStyle.StateButton || this.displayStyle == StateButtonDisplayStyle.StateButtonTriState; }
		}

		/// <summary>
		/// Returns true if the an instance of this object has a
		/// display style that is <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.CheckBox">CheckBox</see>
		/// or <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.CheckBoxTriState">CheckBoxTriState</see>
		/// </summary>
		internal bool IsCheckBoxStyle
		{
			get { return this.displayStyle == StateButtonDisplayStyle.CheckBox || this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState; }
		}

		/// <summary>
		/// Returns true if the an instance of this object has a
		/// display style that is <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.RadioButton">RadioButton</see>
		/// </summary>
		internal bool IsRadioButtonStyle
		{
			get { return this.displayStyle == StateButtonDisplayStyle.RadioButton; }
		}

		/// <summary>
		/// Returns true if the an instance of this object has a
		/// display style that is <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.StateButtonTriState">StateButtonTriState</see>
		/// or <see cref="Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.CheckBoxTriState">CheckBoxTriState</see>
		/// </summary>
		internal bool IsThreeState
		{
			get { return this.displayStyle == StateButtonDisplayStyle.StateButtonTriState || this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState; }
		}

		#endregion //Internal Operators
        #endregion //Properties

        #region AccessibleRole
        /// <summary>
        /// Specifies the AccessibleRole for this object.
        /// </summary>
        protected override AccessibleRole AccessibleRole
		{
			get
			{
				// Radio style reports a radio button role; every other style, including state
				// buttons, reports a check button.
				if ( IsRadioButtonStyle )
					return AccessibleRole.RadioButton;

				return AccessibleRole.CheckButton;
			}
		}
        #endregion //AccessibleRole

        #region GetDefaultAction
        /// <summary>
        /// Returns the accessible object's default action.
        /// </summary>
        /// <param name="buttonAccessibleObject">The accessibility object that represents the button.</param>
        protected override string GetDefaultAction(AccessibleObject buttonAccessibleObject)
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject accessObject = AccessibleObjectWrapper.FromAccessibleObject( buttonAccessibleObject ) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			if ( accessObject == null )
				return null;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent = accessObject.InternalParent;
			if ( parent == null ) 
				return null;

			// If the editor is in edit mode, the check state is taken from the button.
			// Otherwise the InitializeCheckState event is raised to obtain the value.
			//
			CheckState checkState = CheckState.Unchecked;
			// Outside edit mode the button's own stored state is not taken as current; the
			// InitializeCheckState event supplies it, starting from Unchecked when no handler
			// changes it.
			if ( !parent.IsInEditMode )
			{
				InitializeCheckStateEventArgs eventArgs = new InitializeCheckStateEventArgs(this, parent.Owner, parent.OwnerContext, System.Windows.Forms.CheckState.Unchecked );
				this.OnInitializeCheckState( eventArgs );
				checkState = eventArgs.CheckState;
			}
			else
				checkState = CheckState;

			// The text describes what the action will do, so it names the state after the toggle
			// rather than the current one.
			checkState = ToggleEditorBase.CalculateNextState(checkState, this.IsThreeState);
			switch ( checkState )
			{
				case CheckState.Unchecked:
					return SR.GetString("AccessibleActionUncheck");
				case CheckState.Indeterminate:
					return SR.GetString("AccessibleActionSetIndeterminate");				
				// Checked is the fallback for any state not matched above.
				default:
					return SR.GetString("AccessibleActionCheck");
			}
		}
        #endregion //GetDefaultAction

        #region UIRoleName
        /// <summary>
        /// Returns the UI Role Name for this Editor Button.
        /// </summary>
        protected internal override string UIRoleName
        {
            get
            {
                return "StateEditorButton";
            }
        }
        #endregion //UIRoleName

        #region Clone
        /// <summary>
        /// Creates a Clone of this EditorButton instance
        /// </summary>
        /// <returns>A clone <see cref="StateEditorButton"/></returns>
        public override object Clone()
		{
			StateEditorButton clone = new StateEditorButton();

			clone.InitializeFrom( this );

			return clone;
		}

		/// <summary>
		/// Clones the state button
		/// </summary>
		/// <param name="button">The <see cref="EditorButton"/> to initialize from</param>
		protected internal override void InitializeFrom(EditorButtonBase button)
		{
			base.InitializeFrom(button);

			StateEditorButton source = button as StateEditorButton;

			// if it is not derived from us, stop here
			//
			if ( source == null )
				return;

			// Check state is copied directly into the field, so cloning raises no Before or After
			// events.
			this.checkState		= source.checkState;
			this.displayStyle	= source.displayStyle;
		}
        #endregion // Clone

        #region CreateInstanceDescriptor

		protected override InstanceDescriptor CreateInstanceDescriptor( System.ComponentModel.ITypeDescriptorContext context )
		{
			Type t = typeof(StateEditorButton);

			// Same key rule as the base button, but naming this type so designer code recreates a
			// StateEditorButton.
			if ( this.Key != null && this.Key.Length > 0 )
			{
				System.Reflection.ConstructorInfo constructor = t.GetConstructor( new System.Type[] { typeof(string) } );
				object[] args = new object[] { this.Key };
				return new InstanceDescriptor(constructor, args, false); 
			}
			else
			{
				System.Reflection.ConstructorInfo constructor = t.GetConstructor( new System.Type[0] );
				return new InstanceDescriptor(constructor, new object[0], false);
			}
		}
        #endregion // CreateInstanceDescriptor

        #region CreateUIElement
        protected internal override UIElement CreateUIElement(UIElement previousElement, UIElement parentElement)
        {
            UIElement retVal = base.CreateUIElement(previousElement, parentElement);
            EditorButtonUIElement buttonElem = retVal as EditorButtonUIElement;

            if (buttonElem != null)
            {
                // Tri-state is set on the element only for the two tri-state display styles,
                // matching IsThreeState.
                buttonElem.ButtonType = UIElementButtonType.Toggle;
                buttonElem.ThreeState = this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState ||
                    this.displayStyle == StateButtonDisplayStyle.StateButtonTriState;
            }

            return retVal;
        }
        #endregion // CreateUIElement

        #region CalculatePreferredSize
        /// <summary>
        /// Returns the preferred size of the current state button
        /// </summary>
        /// <param name="buttonInfo">A <see cref="EditorButtonInfo"/> object containing relevant information to allow the state button to calculate its preferred size</param>
        /// <returns>The state button's preferred size.</returns>
        protected override System.Drawing.Size CalculatePreferredSize(EditorButtonInfo buttonInfo)
        {
            System.Drawing.Size baseSize = base.CalculatePreferredSize(buttonInfo);

            // Should only adjust the size for CheckBox style or radiobutton style.
            // Then we should consider the additional width it will take up.
            //
            if (!this.IsStateButtonStyle)
            {
                GlyphType glyph = this.IsRadioButtonStyle ? GlyphType.RadioButton : GlyphType.CheckBox;
                // The main UI element is passed only when the control hosts Infragistics elements;
                // otherwise null lets the glyph size be worked out from owner and context alone.
                ControlUIElementBase controlElem = buttonInfo.Control is Infragistics.Win.IUltraControlElement
                    ? ((Infragistics.Win.IUltraControlElement)buttonInfo.Control).MainUIElement : null;
                Size		glyphSize		= UIElementDrawParams.GetGlyphSize(glyph, buttonInfo.Owner, buttonInfo.OwnerContext, controlElem );

                // Takes 13 pixels off the system scroll bar width before scaling, so a glyph-only
                // button is slightly wider than the glyph. For example, a 17 pixel scroll bar with
                // a 13 pixel glyph at 96 DPI gives 13 + 4 = 17.
                int scrollBarWidth = SystemInformation.VerticalScrollBarWidth - 13;

                scrollBarWidth = DpiUtilities.ConvertToScaledDpi(buttonInfo.Control, scrollBarWidth);

                // With text or an image, the glyph plus one pixel of spacing is added beside the
                // content measured by the base class; without content the width only has to fit
                // the glyph and the scaled margin.
                if (this.HasText || this.HasImage)
                    baseSize.Width += glyphSize.Width + 1;
                else
                    baseSize.Width = Math.Max(baseSize.Width, glyphSize.Width + scrollBarWidth);

                baseSize.Width = Math.Max(baseSize.Width, glyphSize.Width + scrollBarWidth);
            }

            return baseSize;
        }
        #endregion // CalculatePreferredSize

        #region InitCheckState

        /// <summary>
        /// Allows a value to be specified for the current check state; this is treated as the initial value -- not a change.
        /// </summary>
        /// <param name="newState">The new check state.</param>
        public void InitCheckState( System.Windows.Forms.CheckState newState)
		{
			// Values outside the CheckState enum are rejected before anything is stored.
			if (!Enum.IsDefined(typeof(System.Windows.Forms.CheckState), newState))
				throw new System.ComponentModel.InvalidEnumArgumentException("newState", (int)newState, typeof(System.Windows.Forms.CheckState) );

			this.checkState = newState;

			this.NotifyPropChange( EditorButtonPropertyId.CheckState );
		}

        /// <summary>
        /// Raising BeforeCheckStateChanged first lets a handler cancel the change or replace the
        /// target through NewCheckState; AfterCheckStateChanged fires only when the change was not
        /// cancelled.
        /// </summary>
        internal void InitCheckState(System.Windows.Forms.CheckState newState, EmbeddableUIElementBase editorElement)
        {
            // Setting the current value again raises no events.
            if (newState == this.checkState)
                return;

			// Without an element being edited, owner and owner context are passed as null to both
			// events.
			BeforeCheckStateChangedEventArgs e = new BeforeCheckStateChangedEventArgs(this, newState, editorElement != null ? editorElement.Owner : null, editorElement != null ? editorElement.OwnerContext : null);
			OnBeforeCheckStateChanged(e);
            
			if ( e.Cancel)
                return;

            // Stores the state the handler left in the event args, which can differ from the value
            // that was requested.
            this.InitCheckState(e.NewCheckState);

			EditorButtonEventArgs e2 = new EditorButtonEventArgs(this, editorElement != null ? editorElement.Owner : null, editorElement != null ? editorElement.OwnerContext : null);
			this.OnAfterCheckStateChanged(e2);
		}

        /// <summary>
        /// Does default action of the currently passed EditorButton (called from the AccessibleObject).
        /// </summary>
        /// <param name="buttonAccessibleObject">The accessibility object that represents the EditorButton.</param>
        protected override void DoDefaultAction(AccessibleObject buttonAccessibleObject)
        {
            EditorButtonBase.EditorButtonBaseAccessibleObject button = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;

            if (button == null)
                return;

            EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent = button.InternalParent;

            if (parent == null) 
                return;

            // Same rule as the automation path: the editor must enter edit mode before the toggle,
            // and the change goes through the cancellable CheckState setter.
            if (!parent.EnterEditMode())
                return;

            StateButtonDisplayStyle style = this.DisplayStyle;
            switch ( style )
            {
                case StateButtonDisplayStyle.CheckBox:
                case StateButtonDisplayStyle.RadioButton:
                case StateButtonDisplayStyle.StateButton:
                    this.Checked = !this.Checked;
                    break;
                case StateButtonDisplayStyle.CheckBoxTriState:
                case StateButtonDisplayStyle.StateButtonTriState:
                    this.CheckState = ToggleEditorBase.CalculateNextState(this.CheckState, true);
                    break;
            }
        }

        #endregion // InitCheckState
        
        #region Events
        /// <summary>
		/// Called when the state button is going to come out of drop down mode into edit mode and it needs to initialize the check state to the value provided.
		/// </summary>
		public event InitializeCheckStateEventHandler InitializeCheckState
		{
			add
			{
				if ( this.initializeDelegate == null )
					this.initializeDelegate = value;
				else
					this.initializeDelegate = (InitializeCheckStateEventHandler) System.Delegate.Combine( this.initializeDelegate, value );
			}
			remove
			{
				if ( this.initializeDelegate != null )
					this.initializeDelegate = (InitializeCheckStateEventHandler) System.Delegate.Remove( this.initializeDelegate, value );
			}
		}
		/// <summary>
		/// Occurs after the check state of this button has been changed and associated <see cref="UltraPopupControlContainer"/> is closing up.
		/// </summary>
		public event EditorButtonEventHandler AfterCheckStateChanged
		{
			add
			{
				if ( this.afterCheckStateChanged == null )
					this.afterCheckStateChanged = value;
				else
					this.afterCheckStateChanged = (EditorButtonEventHandler) System.Delegate.Combine( this.afterCheckStateChanged, value );
			}
			remove
			{
				if ( this.afterCheckStateChanged != null )
					this.afterCheckStateChanged = (EditorButtonEventHandler) System.Delegate.Remove( this.afterCheckStateChanged, value );
			}
		}
		/// <summary>
		/// Occurs prior to changing the button's check state.
		/// </summary>
		public event BeforeCheckStateChangedEventHandler BeforeCheckStateChanged
		{
			add
			{
				if ( this.beforeCheckStateChanged == null )
					this.beforeCheckStateChanged = value;
				else
					this.beforeCheckStateChanged = (BeforeCheckStateChangedEventHandler) System.Delegate.Combine( this.beforeCheckStateChanged, value );
			}
			remove
			{
				if ( this.beforeCheckStateChanged != null )
					this.beforeCheckStateChanged = (BeforeCheckStateChangedEventHandler) System.Delegate.Remove( this.beforeCheckStateChanged, value );
			}
		}

		#region OnInitializeCheckState

		/// <summary>
		/// Invokes the InitializeCheckState event. Called when the state button is going to come out of drop down mode into edit mode and it needs to initialize the check state to the value provided.
		/// </summary>
		protected virtual void OnInitializeCheckState( InitializeCheckStateEventArgs e )
		{
			// With no handler the event args keep the state they were created with, so callers get
			// that initial value back.
			if ( this.initializeDelegate != null )
				this.initializeDelegate( this, e );
		}
		#endregion // OnInitializeCheckState

		#region OnAfterCheckStateChanged

		/// <summary>
		/// Invokes the AfterCheckStateChanged event. Called when check state of the button has been changed an the UltraPopupControlContainer is closing up.
		/// </summary>
		protected internal virtual void OnAfterCheckStateChanged( EditorButtonEventArgs e )
		{
			if ( this.afterCheckStateChanged != null )
				this.afterCheckStateChanged( this, e );
		}
		#endregion // OnAfterCheckStateChanged

		#region OnBeforeCheckStateChanged

		/// <summary>
		/// Invokes the BeforeCheckStateChanged event. Called before check state of the button has been changed.
		/// </summary>
		protected internal virtual void OnBeforeCheckStateChanged( BeforeCheckStateChangedEventArgs e)
		{
			// A handler may set Cancel or change NewCheckState; InitCheckState reads both after
			// this returns.
			if ( this.beforeCheckStateChanged != null )
				this.beforeCheckStateChanged( this, e );
		}
		#endregion // OnBeforeCheckStateChanged

		#region InvokeInitializeCheckState
		internal void InvokeInitializeCheckState(InitializeCheckStateEventArgs e)
        {
            this.OnInitializeCheckState(e);
        }

        #endregion // InvokeInitializeCheckState
        
        #endregion // Events
	}
	#endregion // StateEditorButton Class
}
