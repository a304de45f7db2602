using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	#region UltraDesktopAlertButton Class
	/// <summary>
	/// Defines a single button element that can be displayed in a desktop alert window
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(UltraDesktopAlertButton.UltraDesktopAlertButtonTypeConverter))] //the dropdown editor triggers serialization, so we need this
	public class UltraDesktopAlertButton : Infragistics.Shared.KeyedSubObjectBase
	{
		#region Private Members

		// appearance data
        private AppearanceHolder                       appearanceHolder;

		// common data members
        private bool            enabled = true;
        private DesktopAlertButtonsCollection parentCollection;
		private string          toolTipText = string.Empty;
        private bool            visible = true;

		#endregion Private Members

		#region Collection
        /// <summary>
        /// Returns the collection the button resides in
        /// </summary>
        public DesktopAlertButtonsCollection Collection
        {
            // Null until InitCollection is called by the owning collection; a button created on
            // its own has no collection.
            get { return this.parentCollection; }
        }

        /// <summary>
        /// Called by the collection when the button is added or removed, so the parent link follows
        /// membership rather than construction.
        /// </summary>
        internal void InitCollection(DesktopAlertButtonsCollection value)
        {
            this.parentCollection = value;
        }

        #endregion Collection

        #region DesktopAlert

        /// <summary>
        /// Returns the desktop alert the button belongs to, or null if not in a collection
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get
            {
                // A button that was never added to a collection has no alert, so callers of
                // DesktopAlert must handle null.
                if (this.parentCollection == null)
                    return null;

                return this.parentCollection.DesktopAlert;
            }
        }

        #endregion DesktopAlert

        #region Appearance

        /// <summary>
        /// Gets/sets the base appearance for the object
        /// </summary>
        /// <remarks>
        /// <para class="body">This property allows you to control how the object and all its elements are drawn using an <see cref="AppearanceBase"/> object, which is a preset collection of appearance settings. Infragistics controls use appearance objects to give you precise control over how all the individual parts of the controls are drawn, without grinding performance to a halt. Since an appearance object is designed to be shared, the control's Appearances collection exists to facilitate sharing objects between appearance holders.</para>
        /// </remarks>
        [LocalizedDescription("UltraDesktopAlertButton_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearanceHolder == null)
                {
                    // The holder is created lazily so buttons that never touch Appearance carry no
                    // appearance state; its change event is hooked once here and unhooked in
                    // OnDispose.
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += new Infragistics.Shared.PropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                // The shared Appearances collection is attached on first access after the button
                // joins an alert; if the button is read before it is added, this retries on each
                // later access until an alert is reachable.
                if (this.appearanceHolder.Collection == null && this.DesktopAlert != null)
                    this.appearanceHolder.Collection = DesktopAlert.Appearances;

                return this.appearanceHolder.Appearance;
            }
            set
            {
                if (this.appearanceHolder == null)
                {
                    // Same lazy creation as the getter, because the setter may be the first access
                    // to the appearance.
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += new Infragistics.Shared.PropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                // The collection must be attached before assigning, so an appearance can be
                // resolved against the alert's shared Appearances.
                if (this.appearanceHolder.Collection == null && this.DesktopAlert != null)
                    this.appearanceHolder.Collection = DesktopAlert.Appearances;

                // Assigning the same appearance again raises no change notification.
                if (value != this.appearanceHolder.Appearance)
                {
                    this.appearanceHolder.Appearance = value;
                    this.NotifyPropChange(DesktopAlertPropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the Appearance property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance
        {
            // False when the holder was never created, so checking this never forces the holder
            // into existence.
            get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Used by the designer to determine whether to serialize the Appearance property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            // HasAppearance is checked first so appearanceHolder is known to be non-null before
            // ShouldSerialize is called on it.
            return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the Appearance property to its default state
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // With no appearance set there is nothing to reset, and no notification is raised.
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(DesktopAlertPropertyIds.Appearance);
            }
        }

        #endregion Appearance

        #region Enabled

        /// <summary>
        /// Returns or sets a value determining whether the button will respond to user or code
        /// generated input actions.
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                if (value != this.enabled)
                {
                    this.enabled = value;
                    this.NotifyPropChange(DesktopAlertPropertyIds.Enabled);
                }
            }
        }

        /// <summary>
        /// Used by the designer to determine whether to serialize the Enabled property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeEnabled()
        {
            // Enabled defaults to true, so only a false value is written by the designer.
            return false == this.enabled;
        }

        /// <summary>
        /// Resets the Enabled property to its default state
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled()
        {
            // Going through the property means a notification is raised only if the value actually
            // changes.
            this.Enabled = true;
        }

        #endregion Enabled

        #region ToolTipText

        /// <summary>
        /// Gets or sets the text displayed in a tooltip when the cursor is over the button
        /// </summary>
        public string ToolTipText
        {
            get { return this.toolTipText; }
            set
            {
                // A null value is stored as given; ShouldSerializeToolTipText treats null and an
                // empty string alike as the default.
                if (value != this.toolTipText)
                {
                    this.toolTipText = value;
                    this.NotifyPropChange(DesktopAlertPropertyIds.ToolTipText);
                }
            }
        }

        /// <summary>
        /// Used by the Infragistics designer to determine if the ToolTipText property needs to be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeToolTipText()
        {
            // Null and empty both count as the default, so neither is serialized.
            return null != this.toolTipText && this.toolTipText.Length > 0;
        }

        /// <summary>
        /// Method used to restore the default value to the ToolTipText property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            // Resets to an empty string rather than null, which matches the field's initial value.
            this.ToolTipText = string.Empty;
        }

        #endregion ToolTipText

        #region Visible

        /// <summary>
        /// Specifies whether or not the button is visible or hidden.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (value != this.visible)
                {
                    this.visible = value;
                    this.NotifyPropChange(DesktopAlertPropertyIds.Visible);
                }
            }
        }

        /// <summary>
        /// Used by the designer to determine whether to serialize the Visible property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeVisible()
        {
            // Visible defaults to true, so only a hidden button is serialized.
            return false == this.visible;
        }

        /// <summary>
        ///  Resets the Visible property to its default state
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            this.Visible = true;
        }

        #endregion Visible

        #region OnSubObjectPropChanged

        /// <summary>
        /// Invoked when a property has changed on the SubObjectPropChanged object or any of its sub-object.
        /// </summary>
        /// <param name="propChange"></param>
        /// <remarks>
        ///<p>This method is invoked when a sub-objects is modified so that the owning form can be notified to respond. This method invokes <see cref="SubObjectBase.NotifyPropChange(Enum)"/> to notify the owner that a property has changed. Typically, overrides of this class will modify the <b>Tag</b> or param properties and object should call this method (the base class implmentation) also so that the change notification can be propogated.</p>
        /// </remarks>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Undefined means the change is not forwarded as a button property change; the base
            // handler still runs below.
            DesktopAlertPropertyIds   idCategory = DesktopAlertPropertyIds.Undefined;

            // attempt to determine the property id from the sub object notification...
            //
            if (propChange.Source is AppearanceBase && this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance)
                idCategory = DesktopAlertPropertyIds.Appearance;
            else if (propChange.PropId is DesktopAlertPropertyIds )
                idCategory = (DesktopAlertPropertyIds)propChange.PropId;

            // Only the root appearance is mapped to the Appearance id; a change from some other
            // appearance object is forwarded only if it already carries a DesktopAlertPropertyIds
            // id.
            if (idCategory != DesktopAlertPropertyIds.Undefined)
				NotifyPropChange(idCategory, propChange);

			// call base class last as it actually might dispose of source
			//
			base.OnSubObjectPropChanged(propChange);
		}

        #endregion OnSubObjectPropChanged

        #region ShouldSerialize

        /// <summary>
        /// Determines whether this instance requires serialization.
        /// </summary>
        /// <returns>Returns <b>true</b> if one or more properties have been set and the object requires serialization.</returns>
        public bool ShouldSerialize()
        {
            // Short-circuits on the first property that differs from its default; Key and Tag come
            // from the keyed base class.
            return ShouldSerializeAppearance() ||
                ShouldSerializeEnabled() || 
                ShouldSerializeKey() || 
                ShouldSerializeTag() || 
                ShouldSerializeToolTipText() || 
                ShouldSerializeVisible();
        }

        #endregion ShouldSerialize

        #region Reset

        /// <summary>
        /// Restores all properties on the object to their default state
        /// </summary>
        public void Reset()
        {
            // Each Reset call raises its own notification only when its value actually changes.
            ResetAppearance();
            ResetEnabled();
            ResetKey();
            ResetTag();
            ResetToolTipText();
            ResetVisible();
        }

        #endregion Reset

        #region OnDispose
        protected override void OnDispose()
        {
            if (this.appearanceHolder != null)
            {
                // The handler is detached before the holder is dropped, so a disposed button no
                // longer receives appearance change events.
                this.appearanceHolder.SubObjectPropChanged -= new Infragistics.Shared.PropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.appearanceHolder = null;
            }

            base.OnDispose();
        }
        #endregion //OnDispose

        #region UltraDesktopAlertButtonTypeConverter Class

        /// <summary>
        /// Type converter for the button which allows serialization to the designer
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] //hide from user
        public sealed class UltraDesktopAlertButtonTypeConverter : TypeConverter
		{
			#region Overrides

			/// <summary>
			/// Overridden. Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to</param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// InstanceDescriptor support lets the designer emit code that constructs the
				// button, which the collection editor needs.
				if (destinationType == typeof(InstanceDescriptor))
					return true; 

				return base.CanConvertTo(context, destinationType);
			}
		
			/// <summary>
			/// Overridden. Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
			/// <param name="culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The <see cref="Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to. Must not be null.</param>
			/// <returns>An <b>Object</b> that represents the converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_V2_Exception_13"));

				if (destinationType == typeof(InstanceDescriptor) && value is UltraDesktopAlertButton)
				{
					// Looks up the runtime type's parameterless constructor, so derived button
					// types are created as their own type; if there is none, the base conversion
					// is used instead.
					ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] {});
					// The false argument marks the description as incomplete, so the designer also
					// serializes the properties that were set, not only the constructor call.
					if (ctor != null)
						return new InstanceDescriptor(ctor, new object[0], false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion Overrides
		   
		}

		#endregion UltraDesktopAlertButtonTypeConverter Class
		
	}
	#endregion UltraDesktopAlertButton Class

	#region UltraDesktopAlertShowWindowInfo

	/// <summary>
	/// Contains information about a desktop alert window (<see cref="UltraDesktopAlertWindow"/>) used
	/// by the <see cref="UltraDesktopAlert.ShowWindow(UltraDesktopAlertShowWindowInfo,bool)" /> method.
	/// </summary>
	public class UltraDesktopAlertShowWindowInfo : ICloneable
	{
		#region Instance Members

        private object                          data;
        private System.Drawing.Image            image;
        private bool                            pinned;
        private bool                            pinButtonVisible;
        /// <summary>
        /// Default here is resolved to BottomRight by ScreenPositionResolved.
        /// </summary>
        private ScreenPosition                  screenPosition;             // specifies the screen position of the window in relation to the screen's work area.
        private object                          sound;
        // special purpose, only used internally:
        //
        private UltraDesktopAlert               owningDesktopAlert;
        /// <summary>
        /// Created on first access; HasCreatedVisibleAlertButtonsCollection reports whether that
        /// has happened without forcing it.
        /// </summary>
        private DesktopAlertVisibleButtonsCollection visibleButtons;
        /// <summary>
        /// Starts at Default and is resolved against the owning alert, then cached, on the first
        /// read of TouchMetricsEnabledResolved.
        /// </summary>
        private DefaultableBoolean               touchMetricsEnabled;

	    #endregion Instance Members

		#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public UltraDesktopAlertShowWindowInfo() : this(string.Empty, string.Empty, null)
        {
        }

        /// <summary>
        /// Constructor that initializes the <see cref="Caption"/> and the <see cref="Text"/> properties.
        /// </summary>
        /// <param name="caption">A string containing the text for the window title bar.</param>
        /// <param name="text">A string containing the text content of the desktop alert window.</param>
        public UltraDesktopAlertShowWindowInfo(string caption, string text) : this(caption, text, null)
        {
        }

        /// <summary>
        /// Constructor that initializes the <see cref="Caption"/>, <see cref="Text"/>, and <see cref="Image"/> 
        /// properties.
        /// </summary>
        /// <param name="caption">A string containing the text for the window title bar.</param>
        /// <param name="text">A string containing the text content of the desktop alert window.</param>
        /// <param name="image">An object that derives from Image or an object that can be converted to an Image that is displayed in the desktop alert window. Specifying null will use the <see cref="UltraDesktopAlert.Image"/> property, which is null by default.</param>
        /// <remarks>
        /// <para class="note"><b>Note:</b> The caption and text strings can contain property placeholders in the form "[&lt;placeholder_name&gt;]". For details on the available property placeholders, see the <see cref="PropertyPlaceholders"/> class.</para>
        /// </remarks>
        public UltraDesktopAlertShowWindowInfo(string caption, string text, System.Drawing.Image image)
        {
		    // Both strings go through the same check the property setters use, so constructed and
		    // assigned text are handled alike.
		    UltraDesktopAlert.VerifyFormattedText( ref caption );
		    UltraDesktopAlert.VerifyFormattedText( ref text );

			// These assign the fields directly, so the values checked above are stored unchanged.
			this.caption = caption;
			this.text = text;
            this.image = image;
        }
	
		#endregion Constructors

		#region Public Properties

        #region DesktopAlert

        /// <summary>
        /// Returns the UltraDesktopAlert instance on which the info object is being used to display a window. If
        /// not currently in use, returns null.
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get { return this.owningDesktopAlert; }
        }

        internal void InitializeDesktopAlert(UltraDesktopAlert value)
        {
            this.owningDesktopAlert = value;
        }

        #endregion DesktopAlert

        #region Caption

        /// <summary>
        /// Returns or sets the window title bar text. This property supports property placeholder replacements. For details on the available property placeholders, see the <see cref="PropertyPlaceholders"/> class.
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set 
            {
                this.caption = value; 
                // The check runs on the field after assignment so it can change the stored value
                // in place through ref.
                UltraDesktopAlert.VerifyFormattedText( ref this.caption );
            }
        }
        #endregion Caption

        #region Data

        /// <summary>
        /// Returns or sets additional, user defined object that is associated with the desktop alert window.
        /// </summary>
        public object Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        #endregion Data

        #region FooterText

        /// <summary>
        /// Returns or sets the text appearing at the bottom of the desktop alert. This property supports property placeholder replacements. For details on the available property placeholders, see the <see cref="PropertyPlaceholders"/> class.
        /// </summary>
        public string FooterText
        {
            get { return this.footerText; }
            set 
            { 
                this.footerText = value; 
                // Footer text gets the same placeholder check as Caption and Text.
                UltraDesktopAlert.VerifyFormattedText( ref this.footerText );
            }
        }

        #endregion FooterText

        #region Image

        /// <summary>
        /// Gets or sets the image displayed in the desktop alert window.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return this.image; }
            set { this.image = value; }
        }
        #endregion Image

        #region Key

        /// <summary>
        /// Returns or sets the string that uniquely identifies this window overriding the system 
        /// assigned key that makes the window unique. Duplicate keys are not allowed and attempting to use the same key
        /// for a visible window will result in an exception.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> You can associate a key with a window when it is created via the <see cref="UltraDesktopAlert.ShowWindow(UltraDesktopAlertShowWindowInfo,bool)" /> method or when it is already displayed by setting the Key property on the <see cref="UltraDesktopAlertWindow"/> instance obtained from the <see cref="UltraDesktopAlert.VisibleWindows"/> collection.</para>
        /// </remarks>
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        #endregion Key

        #region Pinned

        /// <summary>
        /// Gets or sets a value indicating whether the window is initially pinned.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> When a window is pinned, it will not fade away automatically like a regular desktop alert window. It must be manually dismissed by the user clicking the close button on the pinned window or via your code by using one of the <see cref="UltraDesktopAlert"/> close methods.</para>
        /// </remarks>
        public bool Pinned
        {
            get { return this.pinned; }
            set { this.pinned = value; }
        }

        #endregion Pinned

        #region PinButtonVisible
        /// <summary>
        /// Gets or sets a value indicating whether to display the pin button (<see cref="UltraDesktopAlert.ShowPinButton"/>).
        /// </summary>
        /// <seealso cref="Pinned"/>
        /// <seealso cref="UltraDesktopAlert.ShowPinButton"/>
        public bool PinButtonVisible
        {
            get { return this.pinButtonVisible; }
            set { this.pinButtonVisible = value; }
        }

        #endregion //PinButtonVisible

        #region Screen

        /// <summary>
        /// Returns or sets the desktop alert window's parent screen location. This information is used when 
        /// determining the positioning of the window in respect to the screen's work area.
        /// </summary>
        public System.Windows.Forms.Screen Screen
        {
            get { return this.screen; }
            set { this.screen = value; }
        }

        #endregion Screen

        #region ScreenLocation

        /// <summary>
        /// Returns or sets the desktop alert window to be displayed when no other windows are visible.
        /// </summary>
        public System.Drawing.Point ScreenLocation
        {
            get { return this.screenLocation; }
            set { this.screenLocation = value; }
        }
        #endregion ScreenLocation

        #region ScreenPosition

        /// <summary>
        /// Returns or sets the <see cref="Infragistics.Win.Misc.ScreenPosition"/> to be used when the window is being displayed. This can be used to 
        /// override the value of the <see cref="UltraDesktopAlert.ScreenPosition"/> property.
        /// </summary>
        public ScreenPosition ScreenPosition 
        {
            get {return this.screenPosition;}
            set { this.screenPosition = value; }
        }

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.Misc.ScreenPosition"/> to be used when the window is being displayed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public ScreenPosition ScreenPositionResolved
        {
            get
            {
                ScreenPosition screenPos = this.ScreenPosition;
                // Default resolves to BottomRight, e.g. an info left at Default appears in the
                // bottom-right of the work area.
                return screenPos == ScreenPosition.Default ? ScreenPosition.BottomRight : screenPos;
            }
        }
        #endregion ScreenPosition

        #region Sound

        /// <summary>
        /// Returns or sets the sound to be played when the window is being displayed.
        /// If null is assigned, the value of <see cref="UltraDesktopAlert.Sound"/> will be used.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Sound can be of the following types:  String, Stream, SystemSounds, and SoundEvents.</para>
        /// </remarks>
        /// <exception cref="Exception">Raised if the specified type is not of the types supported.</exception>
        public object Sound
        {
            get { return this.sound; }
            set 
            { 
                // Null is allowed and means the alert's own Sound is used; any other type throws
                // before the field changes, so the old value is kept.
                if ( value != null 
					&& !(value is string) 
					&& !(value is System.IO.Stream)
					&& !(value is System.Media.SystemSound) 
					&& !(value is SoundEvents) )
                    throw new Exception(SR.GetString("UltraDesktopAlertShowWindowInfo_Exception_SoundPropertyInvalidType"));

				this.sound = value;
            }
        }

        #endregion Sound

        #region Text

        /// <summary>
        /// Returns or sets the main body text of the desktop alert window. This property supports property placeholder replacements. For details on the available property placeholders, see the <see cref="PropertyPlaceholders"/> class.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set 
            { 
                this.text = value; 
                UltraDesktopAlert.VerifyFormattedText( ref this.text );
            }
        }

        #endregion Text
      
        #region VisibleAlertButtons

        /// <summary>
        ///  Returns a collection of buttons which are displayed at the bottom of the desktop alert.
        /// </summary>  
        /// <remarks>
        /// <para class="note"><b>Note:</b> If no buttons are defined in this collection then the buttons defined on the owning <see cref="UltraDesktopAlert"/> control will be displayed instead.</para>
        /// </remarks>
        public DesktopAlertVisibleButtonsCollection VisibleAlertButtons
        {
            get 
            { 
                // Created on demand, so reading this property always materializes the collection.
                if (null == this.visibleButtons)
                    this.visibleButtons = new DesktopAlertVisibleButtonsCollection(this);

                return this.visibleButtons;
            }
        }

        /// <summary>
        /// Returns true if the VisibleAlertButtons collection has been materialized. This collection
        /// is materialized on demand typically by the serializer to check if there are items in the collection.
        /// </summary>
        internal bool HasCreatedVisibleAlertButtonsCollection
        {
            get { return this.visibleButtons != null; }
        }

        #endregion //VisibleAlertButtons

        #region TouchMetricsEnabledResolved

        internal bool TouchMetricsEnabledResolved
        {
            get
            {
                // The resolved value is cached in the field, so a later change to the alert's
                // TouchMetricsEnabled is not picked up. DesktopAlert must be set on the first read
                // while the value is still Default.
                if ( DefaultableBoolean.Default == this.touchMetricsEnabled )
                    this.touchMetricsEnabled = this.DesktopAlert.TouchMetricsEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;

                return DefaultableBoolean.True == this.touchMetricsEnabled;
            }
        }

        #endregion //TouchMetricsEnabledResolved

        #endregion Public Properties

        #region Public Methods

        #region Clone (string)

        /// <summary>
        /// Returns a new <see cref="UltraDesktopAlertShowWindowInfo"/> containing all property values
        /// from this instance.
        /// </summary>
        /// <param name="key">The key of the cloned object</param>
        /// <returns>Returns a new <see cref="UltraDesktopAlertShowWindowInfo"/> containing all property values from this instance.</returns>
        public UltraDesktopAlertShowWindowInfo Clone (string key)
        {
            // The clone gets no owning alert (null), so it is not tied to a displayed window until
            // it is shown again.
            UltraDesktopAlertShowWindowInfo newInfo = new UltraDesktopAlertShowWindowInfo ();
            newInfo.InitializeFrom (this, null, key);

            return newInfo;
        }

        #endregion Clone (string)

        #region InitializeFrom

		internal void InitializeFrom(UltraDesktopAlertShowWindowInfo source)
		{
			// Keeps the source's alert and key, unlike Clone, which clears the alert and takes a
			// new key.
			this.InitializeFrom(source, source.DesktopAlert, source.Key);
		}

        internal void InitializeFrom(UltraDesktopAlertShowWindowInfo source, UltraDesktopAlert newDesktopAlert, string newKey )
        {
            // This is a shallow copy: Data, Image, Sound and Screen are shared with the source.
            // The visible buttons and the touch-metrics setting are not copied.
            this.caption            = source.caption;
            this.data               = source.data;
            this.footerText         = source.footerText;
            this.key = newKey;
            this.image              = source.image;
            this.pinned             = source.pinned;
            this.pinButtonVisible   = source.pinButtonVisible;
            this.screen             = source.screen;
            this.screenLocation     = source.screenLocation;
            this.screenPosition     = source.screenPosition;
            this.sound              = source.sound;
            this.text               = source.text;
			this.owningDesktopAlert = newDesktopAlert;
        }

        #endregion InitializeFrom

        #region Reset

        /// <summary>
        /// Restores all properties to their default value.
        /// </summary>
        public void Reset()
        {
            this.caption            = string.Empty;
            this.data               = null;
            this.footerText         = string.Empty;
            this.key = string.Empty;
            this.image              = null;
            this.pinned             = false;
            this.pinButtonVisible   = false;
            this.screen             = Utilities.GetPrimaryScreen() ;
            this.screenLocation     = Point.Empty;
            this.screenPosition     = ScreenPosition.Default;
            // Sound resets to an empty string, not null; any non-null value is kept as the
            // window's own sound instead of the alert's.
            this.sound              = string.Empty;
            this.text               = string.Empty;
			this.owningDesktopAlert = null;
        }

        #endregion Reset

        #endregion Public Methods

        #region Private Data Members


        private string                  caption = string.Empty;
        private string                  footerText = string.Empty;
        private string                  key = string.Empty;
        private System.Windows.Forms.Screen        screen = Utilities.GetPrimaryScreen();
        private System.Drawing.Point    screenLocation = Point.Empty;
        private string                  text = string.Empty;

        
        #endregion Private Data Members
        
        #region ICloneable Members

        object ICloneable.Clone()
        {
            // ICloneable clones get an empty key, so the copy does not take over the source
            // window's key.
            UltraDesktopAlertShowWindowInfo newInfo = Clone (string.Empty);

            return newInfo;
        }

        #endregion ICloneable Members
    }
	#endregion UltraDesktopAlertShowWindowInfo

}
