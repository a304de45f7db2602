using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Design;
using System.ComponentModel;
using System.Security.Permissions;
using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Ultra Button UIElement. Contained by UltraButtonControlUIElement.
    /// </summary>
    public class UltraButtonUIElement : ScrollButtonUIElement
    {
        private ImageAndTextUIElementEx imageAndTextElement;
        private UIElementButtonStyle style;

        /// <summary>
        /// Creates a new instance of UltraButtonUIElement
        /// </summary>
        /// <param name="parent">UltraButtonControlUIElement object</param>
        public UltraButtonUIElement(UltraButtonControlUIElement parent) : base(parent, ScrollButton.Up)
        { }

        /// <summary>
        /// Returns the style used to draw the button.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get { return this.style; }
        }

        public UIElementButtonStyle Style
        {
            get { return this.style; }

            set
            {
                if (this.style == value)
                    return;

                this.style = value;

                // During a paint, child elements are not dirtied, so a style change made mid-draw
                // does not restart layout.
                if (!this.IsDrawing)
                    this.DirtyChildElements();
            }
        }

        public ImageAndTextUIElementEx ImageAndTextElement
        {
            get
            {
                // Created once and reused, so the same child instance is re-added on every layout.
                if (this.imageAndTextElement == null)
                    this.imageAndTextElement = new ImageAndTextUIElementEx(this);

                return this.imageAndTextElement;
            }
        }

        /// <summary>
        /// The UltraButton this element belongs to.
        /// </summary>
        public UltraButton Button
        {
            get { return this.Control as UltraButton; }
        }    

        protected override bool DrawsFocusRect
        {
            get
            {
                UltraButton button = this.Button;

                // A focus rect is shown only while the button has focus and ShowFocusRect is set.
                // The base setting applies only when no button is attached.
                if (button != null)
                    return button.Focused ? button.ShowFocusRect : false;

                return base.DrawsFocusRect;
            }
        }

        protected override Color DefaultBackColor
        {
            get
            {
                // These read Button without a null check, so they assume the element is hosted by
                // a button.
                return this.Button.BackColor;
            }
        }

        protected override Color DefaultForeColor
        {
            get
            {
                return this.Button.ForeColor;
            }
        }

        public override UIRole UIRole
        {
            get 
            {
                UltraButton button = this.Button;

                if (button == null)
                {
                    return base.UIRole;
                }

                return button.ButtonUIRole;
            }
        }

        protected override void PositionChildElements()
        {
            // The children are cleared first, so when Button is null the element draws no content.
            this.ChildElements.Clear();

            UltraButton button = this.Button;
            if (button == null)
                return;

            ImageAndTextUIElementEx childElement = this.ImageAndTextElement;

            // Copy over the properties from the UltraButton
            this.AutoScrollEnabled = button.AutoRepeat;
            // The outline space is reserved only when ShowOutline is on, and the default-button
            // look additionally requires IsDefault, so a default button without an outline draws
            // plainly.
            this.ReserveDefaultButtonArea = button.ShowOutline;
            this.IsDefaultButton = button.IsDefault && button.ShowOutline;
            this.ImageRegion = button.ImageRegion;
            this.AutoRepeatDelay = button.AutoRepeatInterval;
            this.Style = button.ButtonStyleResolved;
            childElement.Text = button.Text;
            this.InitialAutoRepeatDelay = button.AutoRepeatDelay;
            this.HotTracking = button.UseHotTrackingResolved;
            // The button's own theme or background paints behind the content, so the child must
            // not paint an image background or back color over it.
            childElement.DrawsImageBackground = false;
            childElement.DrawsBackColor = false;
            childElement.HotkeyPrefix = button.HotkeyStyle;
            childElement.UseTextPlacement = false;
            childElement.WrapText = button.WrapText;
            childElement.MultiLine = true;
            childElement.ReserveShadowSpace = button.ReserveImageShadowSpace;
            // A shadow is drawn only when shadow space is reserved, and only while hovered but not
            // pressed. It is recomputed on each layout, which happens on mouse enter, leave and
            // up.
            childElement.ShadowImage = childElement.ReserveShadowSpace && this.IsMouseOver && !this.IsMouseDown;
            childElement.Padding = button.Padding;

			// find the appropriate appearance

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

			// Only the button's resolved appearance is used here. The button resolves it first
			// using the current button state, then the base fills what remains.
			this.InitAppearance(ref appearance, ref requestedProps);

            // The color map is taken from the appearance image before that image is turned into a
            // bitmap, because an index or key image uses the image list's transparent color.
            childElement.ImageElement.ColorMaps = button.GetImageColorMapTable(appearance.Image);

			// copy over the appearance data to the image and text element.
			childElement.ImageHAlign = appearance.ImageHAlign;
			childElement.ImageVAlign = appearance.ImageVAlign;
			childElement.TextHAlign	 = appearance.TextHAlign;
			childElement.TextVAlign	 = appearance.TextVAlign;

            // An Image object is used directly. Any other value is looked up in an image list,
            // taken from the hosting control if it provides one, or otherwise from its
            // UltraControl.
            if (appearance.Image is Image)
                childElement.Image = (Image)appearance.Image;
            else
            {
                ControlUIElementBase controlElement = this.ControlElement;

                if (controlElement != null)
                {
                    if (controlElement.Control is IImageListProvider)
                        childElement.Image = appearance.GetImage(((IImageListProvider)this.Control).ImageList);
                    else if (controlElement.UltraControl is IImageListProvider)
                        childElement.Image = appearance.GetImage(((IImageListProvider)this.ControlElement.UltraControl).ImageList);
                }
                else
                    childElement.Image = null;
            }

            // scale image is always
            childElement.ScaledImageSize = button.GetImageSize(ref appearance);
            // Images are always scaled to the size reported by the button for this appearance.
            childElement.ScaleImage = ScaleImage.Always;
            Rectangle rect = this.RectInsideButtonBorders;

            // focus rect
            if (button.AcceptsFocus && button.ShowFocusRect)
                rect.Inflate(-2, -2);

            childElement.Rect = rect;
            this.ChildElements.Add(childElement);
        }

        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // A button shaped by an image region is drawn by non-theme code; returning false here
            // lets that path handle it.
            if (this.ImageRegion != null && this.ImageRegion.Region != null)
                return false;

            UIElementButtonState state = this.ButtonState;

            UltraButton button = this.Button;
            
            // if the mouse is over the button we want to use hot tracking
            if (button != null && !button.UseHotTrackingResolved && !this.IsMouseDown)
                state &= ~UIElementButtonState.HotTracked;

            return Infragistics.Win.XPThemes.Button.DrawPushButton(ref drawParams, this.Rect, drawParams.InvalidRect, state, this.IsDefaultButton);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
        }

        protected override bool DrawsImageBackground
        {
            get { return true; }
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.Button != null)
                this.Button.ResolveAppearance(this.ButtonState, ref appearance, ref requestedProps);
            
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected override bool ButtonClick()
        {
            // Without an owning button the click is not handled.
            if ( null == this.Button )
                return false;

            this.Button.InvokeClick(  );

            return true;
        }

        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // For a region-shaped button, focus is drawn 1 pixel around the text or, when there is
            // no text, around the image. Nothing is drawn if neither exists or the child was
            // removed.
            if ( this.ImageRegion != null && this.ImageRegion.Region != null )
            {
                // The ImageAndTextElement may have been removed.
                if (!this.ChildElements.Contains(this.ImageAndTextElement))
                    return;

                // Use the bounds of the text or the bounds of the image depending on what is visible.
                Rectangle rect;

                if (imageAndTextElement.Text != null && imageAndTextElement.Text.Length > 0)
                    rect = this.ImageAndTextElement.TextElement.TextArea;
                else
                if (imageAndTextElement.Image != null)
                    rect = this.ImageAndTextElement.ImageElement.Rect;
                else
                    return;

                rect.Inflate(1, 1);

                drawParams.DrawFocusRectangle(rect);	
            }
            else
            {
                Rectangle rect = this.RectInsideButtonBorders;			

                // Otherwise the focus rect sits 1 pixel inside the button borders, within the
                // 2-pixel content inset.
                rect.Inflate(-1, -1);
            
                drawParams.DrawFocusRectangle(rect);
            }
        }

        public void Reset()
        {
            this.ResetButtonState();
        }

        protected override bool IsButtonStyleMouseActive
        {
            get
            {
                return true;
            }
        }

        protected override void OnControlFocus(ref ControlUIElementBase controlElement)
        {
        }

        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Enabled is read before the base call, which may change state. An enabled button
            // always reports a change, so the mouse-up is treated as handled and the children are
            // re-laid out to clear the pressed or shadow look.
            bool changedState = this.Enabled;

            bool retValue = base.OnMouseUp (e);

            this.DirtyChildElements();
            
            return changedState | retValue;
        }
    }














	/// <summary>
	/// Serves as an abstract base class for Infragistics Win controls.
	/// </summary>
    public abstract class ControlBase : UltraControlBase, IImageListProvider
	{
        #region Private Members

        private Infragistics.Shared.SubObjectPropChangeEventHandler  subObjectPropChangeHandler					= null;

        private AppearancesCollection				 appearances							= null;
        private AppearanceHolder					 appearanceHolder						= null;
        private AppearanceHolder					 hotTrackAppearanceHolder				= null;
        private DefaultableBoolean					 useHotTracking							= DefaultableBoolean.Default;

		private const bool DefaultWrapText					  = true;
		private ImageList                            imageList              = null;
		private const bool						useMnemonicDefault			= true;
		private bool							 wrapText								= DefaultWrapText;
		private static readonly Size					 imageSizeDefault						= new Size(16, 16);
		private Size								 imageSize								= imageSizeDefault;
		private Color								 imageTransparentColor					= Color.Transparent;
		private bool							 useMnemonic							= useMnemonicDefault;
		private static readonly Size					 paddingDefault							= Size.Empty;
		private Size								 padding								= paddingDefault;
		private Color								 backColorInternal						= Color.Empty;
		private bool							 isMouseOverControl						= false;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected ControlBase()
		{
			// from the windows docs.

			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true); 
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true); 
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle( System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true );
		}

		#endregion Constructor

		#region Base Overrides

            #region BackColor

		/// <summary>
		/// Gets/sets the back color of the control. Hidden from the designer; also updates <see cref="BackColorInternal"/>.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override Color BackColor
		{
			get 
			{ 
				return base.BackColor; 
			}
			set 
			{ 
                base.BackColor = value;
                // The user-set color is kept separately so it can later be re-resolved against the
                // appearance and application style in SyncBackColor.
                this.BackColorInternal = value;
			}
		}

            #endregion //BackColor

        #region BackgroundImage

		/// <summary>
		/// Gets/sets the background image for the control. This property is hidden no longer used.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Image BackgroundImage
		{
			get {return base.BackgroundImage;}
			set {base.BackgroundImage = value;}
		}

            #endregion //BackgroundImage

            #region ForeColor
                        
		/// <summary>
		/// Gets/sets the fore color of the control. Hidden from the designer.
		/// </summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		public override Color ForeColor
		{
			get 
			{ 
				return base.ForeColor; 
			}
			set 
			{ 
                base.ForeColor = value;
            }
		}

            #endregion //ForeColor

		#endregion Base Overrides

		#region Properties

            #region SubObjectPropChangeHandler

		/// <summary>
		/// DelegateObject that will handle event notifications.
		/// Lazy create and return the handler.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);

				return this.subObjectPropChangeHandler;
			}
		}

            #endregion Base SubObjectPropChangeHandler

        #region Appearances

		/// <summary>
		/// Image list from which the image for this control will be retrieved.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription( "LD_ControlBase_P_ImageList" ) ]
		[ Infragistics.Shared.LocalizedCategory( "LC_Appearance" ) ]
		[ DefaultValue( null ) ]
		public ImageList ImageList
		{
			get { return this.imageList; }
			set
			{
				if ( this.imageList == value )
					return;

				this.imageList = value;

				// The control element must rebuild its children so that image-index appearances
				// are looked up again in the new list.
				this.ControlUIElement.DirtyChildElements( );

				this.NotifyPropChange( ControlBasePropertyIds.ImageList );
			}
		}

        /// <summary>
        /// Returns the collection of appearances of the control.
        /// </summary>
        [ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_Appearances")]
        [ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
        public AppearancesCollection Appearances
        {
            get
            {
                if ( null == this.appearances )
                {
					// The collection receives this control as its image-list provider so that
					// index-based images resolve against ImageList.
					this.appearances = new AppearancesCollection( this );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.appearances;
            }
        }

        /// <summary>
        /// Indicates if the Appearances collection should be serialized.
        /// </summary> 
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeAppearances()
		{
            // An empty collection is not serialized, even if it has been created.
            if ( null != this.appearances )
                return this.appearances.Count > 0;

			return false;
        }

		/// <summary>
		/// Resets the Appearances collection back to its default state. When you reset this property, the object is returned to its default state and you lose all customizations you have made prior to resetting the property.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public virtual void ResetAppearances( )
		{
            // The collection is never created here just to be cleared.
            if ( null != this.appearances )
            {
                this.appearances.Clear();
                this.NotifyPropChange( ControlBasePropertyIds.Appearances );
            }
		}

        #endregion Appearances

        #region Appearance

		/// <summary>
		/// Returns or sets the control's static appearance
		/// </summary>
        [ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_Appearance")]
        [ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public AppearanceBase Appearance
        {
            get
            {
                if ( null == this.appearanceHolder ) 
                {
                    this.appearanceHolder = new AppearanceHolder( );
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The holder is re-pointed at the current Appearances collection on every access.
                // Appearances is created lazily and can appear after the holder, and the holder
                // may refer to an appearance in that collection.
                this.appearanceHolder.Collection = this.appearances;
                return this.appearanceHolder.Appearance;
            }
            set
            {
                // The assignment proceeds when no holder exists yet, when the holder holds
                // nothing, or when the value differs. Assigning the same appearance that is
                // already held is a no-op and raises no notification.
                if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance ||
                    value != this.appearanceHolder.Appearance )
                {
                    if ( null == this.appearanceHolder ) 
                    {
                        this.appearanceHolder = new AppearanceHolder( );
                        this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // Same re-pointing as in the getter, done before the value is stored so the
                    // holder can match it against the current collection.
                    this.appearanceHolder.Collection = this.appearances;
                    this.appearanceHolder.Appearance = value;

					// Before the control is created, syncing is deferred to OnCreateControl, which
					// always calls SyncBackColor.
					if ( this.Created )
						this.SyncBackColor();

                    this.NotifyPropChange( ControlBasePropertyIds.Appearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance has been set on the control.
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasAppearance
        {
            get
            {
                if ( null == this.appearanceHolder )
                    return false;

                return this.appearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates if the Appearance should be serialized.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>ShouldSerialize</b> methods can be used to determine if a property should be serialized by the <i>Forms Designer</i> at design time.
        /// The serializer calls this method to determine if any changes have been made to the corresponding property that should be persisted.
        /// </para>
        /// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeAppearance()
		{
            if ( this.HasAppearance )
                return this.appearanceHolder.ShouldSerialize();

			return false;
        }

        /// <summary>
        /// Resets the Appearance back to its default state. When you reset this property, the object is returned to its default state and you lose all customizations you have made prior to resetting the property.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearance()
		{
            if ( this.HasAppearance )
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange( ControlBasePropertyIds.Appearance );
            }
        }

        #endregion // Appearance

        #region HotTrackAppearance

		/// <summary>
		/// Returns or sets the control's hot track appearance
		/// </summary>
        [ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_HotTrackAppearance")]
        [ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public AppearanceBase HotTrackAppearance
        {
            get
            {
                if ( null == this.hotTrackAppearanceHolder )
                {
                    this.hotTrackAppearanceHolder = new AppearanceHolder( );
                    this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                this.hotTrackAppearanceHolder.Collection = this.appearances;
                return this.hotTrackAppearanceHolder.Appearance;
            }
            set
            {
                if ( null == this.hotTrackAppearanceHolder || !this.hotTrackAppearanceHolder.HasAppearance ||
                    value != this.hotTrackAppearanceHolder.Appearance )
                {
                    if ( null == this.hotTrackAppearanceHolder )
                    {
                        this.hotTrackAppearanceHolder = new AppearanceHolder( );
                        this.hotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.hotTrackAppearanceHolder.Collection = this.appearances;
                    this.hotTrackAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( ControlBasePropertyIds.HotTrackAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if a hot track appearance has been set on the control.
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasHotTrackAppearance
        {
            get
            {
                if ( null == this.hotTrackAppearanceHolder )
                    return false;

                return this.hotTrackAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates if the HotTrackAppearance should be serialized.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>ShouldSerialize</b> methods can be used to determine if a property should be serialized by the <i>Forms Designer</i> at design time.
        /// The serializer calls this method to determine if any changes have been made to the corresponding property that should be persisted.
        /// </para>
        /// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeHotTrackAppearance()
		{
            if ( this.HasHotTrackAppearance )
                return this.hotTrackAppearanceHolder.ShouldSerialize();

			return false;
        }

        /// <summary>
        /// Resets the HotTrackAppearance back to its default state. When you reset this property, the object is returned to its default state and you lose all customizations you have made prior to resetting the property.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHotTrackAppearance()
		{
            if ( this.HasHotTrackAppearance )
            {
                this.hotTrackAppearanceHolder.Reset();
                this.NotifyPropChange( ControlBasePropertyIds.HotTrackAppearance );
            }
        }

        #endregion //HotTrackAppearance

		#region HotTracking (deprecated)

		/// <summary>
		/// This propety has been deprecated. Use the <see cref="UseHotTracking"/> property instead.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_HotTracking")]
		[ Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete( "The property has been deprecated. Use the UseHotTracking property instead", false ) ]
		public bool HotTracking 
		{
			get
			{
				// Default reads as false here even when the resolved setting would enable hot
				// tracking.
				return DefaultableBoolean.True == this.UseHotTracking;
			}
			set
			{
				this.UseHotTracking = value ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		#endregion // HotTracking (deprecated)

		#region UseHotTracking

		/// <summary>
		/// Determines whether the control shows the normal appearance or the hot-tracking 
		/// appearance when the mouse pointer moves over it.
		/// </summary> 
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_UseHotTracking")]
		[ Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		[ DefaultValue( DefaultableBoolean.Default ) ]
		public DefaultableBoolean UseHotTracking
		{
			get { return this.useHotTracking; }
			set
			{
				if ( this.useHotTracking != value )
				{
					// The value is validated only when it changes, so an invalid value equal to
					// the current one is never checked.
					Utilities.VerifyIsValidEnum( typeof( DefaultableBoolean ), (int)value );

					this.useHotTracking = value;
                    // Both ids are raised because the obsolete HotTracking property is derived
                    // from UseHotTracking.
                    this.NotifyPropChange( ControlBasePropertyIds.UseHotTracking );

					this.NotifyPropChange( ControlBasePropertyIds.HotTracking );
				}
			}
		}

		#endregion // UseHotTracking

		#region WrapText

		/// <summary>
		/// Indicates whether the control is going to wrap its caption text, if the text is too wide to fit within the margins of the control.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_WrapText")]
		[ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[ DefaultValue( DefaultWrapText ) ]
		public bool WrapText
		{
			get
			{
				return this.wrapText;
			}

			set
			{
				if ( value == this.wrapText )
					return;

				this.wrapText = value;
				this.NotifyPropChange( ControlBasePropertyIds.WrapText );
			}
		}
		#endregion // WrapText

		#region ImageSize

		/// <summary>
		/// Returns or sets the desired width and height of the image.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Width or Height are negative.</exception>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_ImageSize")]
		[ Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		public Size ImageSize
		{
			get { return this.imageSize; }
			set
			{
				if ( value == this.imageSize )
					return;

				// A zero width or height is accepted; only negative sizes are rejected.
				if ( value.Width < 0 || value.Height < 0 )
					throw new ArgumentOutOfRangeException( Shared.SR.GetString( "LE__Exception_0" ), Shared.SR.GetString( "LE__Exception_1" ) );

				this.imageSize = value;
				this.NotifyPropChange( ControlBasePropertyIds.ImageSize );
			}
		}

		/// <summary>
		/// ShouldSerialize method for the ImageSize property.
		/// </summary>
		protected bool ShouldSerializeImageSize()
		{
			return this.imageSize != imageSizeDefault;
		}

		/// <summary>
		/// Resets the ImageSize back to its default.
		/// </summary>
		public void ResetImageSize()
		{
			this.ImageSize = imageSizeDefault;
		}

		#endregion // ImageSize

		#region HotkeyStyle

		/// <summary>
		/// Returns the HotkeyStyle for this control. Internal for now.
		/// </summary> 
		protected internal virtual HotkeyPrefix HotkeyStyle
		{
			get
			{
				// Mnemonics disabled means the ampersand is shown literally. When enabled, the
				// underline is shown or hidden according to the system keyboard-cue setting.
				if ( this.UseMnemonic )
				{
					if ( this.ShowKeyboardCues )
						return HotkeyPrefix.Show;
					else
						return HotkeyPrefix.Hide;
				}
				else
					return HotkeyPrefix.None;
			}
		}

		#endregion // HotkeyStyle

		#region Text

		/// <summary>
		/// Gets/sets the text of the control.
		/// </summary>
		[ EditorAttribute( typeof( Infragistics.Win.Design.MultiLineTextEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		#endregion // Text
		
		#region ImageTransparentColor

		/// <summary>
        /// Property: determines whether and which color will be treated as transparent when an <see cref="Infragistics.Win.Appearance.Image"/> is displayed.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note</b> if an Image from a ImageList is used and the ImageList.TransparentColor property is anything but Color.Transparent then that color is used instead.</para>    
        /// </remarks>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_ImageTransparentColor")]
		[ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public Color ImageTransparentColor
		{
			get { return this.imageTransparentColor; }
			set
			{
				if( value == this.imageTransparentColor )
					return;

				this.imageTransparentColor = value;
				StyleUtils.DirtyCachedPropertyVals( this );

				this.Invalidate();

				this.NotifyPropChange( ControlBasePropertyIds.ImageTransparentColor );
			}
		}

		/// <summary>
		/// ShouldSerialize method for <see cref="ImageTransparentColor"/>
		/// </summary>
		protected bool ShouldSerializeImageTransparentColor()
		{
			return this.ImageTransparentColor != Color.Transparent;
		}

		/// <summary>
		/// Resets <see cref="ImageTransparentColor"/> to its default value.
		/// </summary>
		public void ResetImageTransparentColor()
		{
            this.ImageTransparentColor = Color.Transparent;
		}
		#endregion // ImageTransparentColor

		#region UseMnemonic

		/// <summary>
		/// Indicates if the mnemonic character (an ampersand) in the text should be drawn with an underline.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_UseMnemonic")]
		[ Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		[ DefaultValue( useMnemonicDefault ) ]
		public bool UseMnemonic
		{
			get
			{
				return this.useMnemonic;
			}

			set
			{
				if ( value == this.useMnemonic )
					return;

				this.useMnemonic = value;
				this.NotifyPropChange( ControlBasePropertyIds.UseMnemonic );
			}
		}
		#endregion // UseMnemonic

		#region Padding

		/// <summary>
		/// Returns or sets the internal padding within the control.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_ControlBase_P_Padding")]
		[ Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public Size Padding
		{
			get { return this.padding; }
			set
			{
				if ( this.padding == value )
					return;

				// Zero padding is the default and is allowed; negative values throw.
				if ( value.Width < 0 || value.Height < 0 )
					throw new ArgumentOutOfRangeException( Shared.SR.GetString("LE__Exception_2"), value, Shared.SR.GetString("LE__Exception_3") );

				this.padding = value;
				StyleUtils.DirtyCachedPropertyVals( this );

				this.NotifyPropChange( ControlBasePropertyIds.Padding );
			}
		}

		/// <summary>
		/// Resets Padding to its default value.
		/// </summary>
		public void ResetPadding()
		{
			this.Padding = paddingDefault;
		}

		/// <summary>
		/// ShouldSerialize for the padding property.
		/// </summary>
		protected bool ShouldSerializePadding()
		{
			return this.Padding != paddingDefault;
		}
		#endregion // Padding

		#endregion // Properties
		
		#region Methods

			#region Private/Internal
				
				/// <summary>
				/// Indicates whether the mouse is currently over the client area of the control.
				/// </summary>
				protected virtual bool IsOverHotTrackArea
				{
					get
					{
						// A disposed or disposing control no longer has a valid handle for
						// PointToClient, so it never reports as hot.
						if ( this.IsDisposed || this.Disposing )
							return false;

						// The mouse-enter and mouse-leave flag short-circuits the position test.
						// The position is checked only when the flag says the pointer entered,
						// which avoids reading the cursor on every resolve.
						bool mouseIsOverControl = this.isMouseOverControl;

						// if mouse is over is false then just quit without looking at
						// the mouse position.
						//
						if ( ! mouseIsOverControl )
							return false;

						// The screen position is converted to client coordinates, because
						// ClientRectangle is in client coordinates.
						Point pt = Control.MousePosition;
						pt = this.PointToClient( pt );

						Rectangle buttonBounds = this.ClientRectangle;
						return buttonBounds.Contains( pt );
					}
				}

				internal Color ImageTransparentColorResolved
				{
					get
					{
						object tmp;
						// The value is read from the style cache when present. Otherwise it is
						// resolved against the application style with Transparent as the unset
						// value and the default, then cached. The ImageTransparentColor setter and
						// OnPropertyChanged dirty this cache so a new value is picked up.
						if ( !StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ImageTransparentColor, out tmp) )
							tmp = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.ImageTransparentColor, 
								this.ImageTransparentColor, Color.Transparent, Color.Transparent );

						return (Color)tmp;
					}
				}


				internal bool UseHotTrackingResolved
				{
					get
					{
						object tmp;
						// Resolved like ImageTransparentColorResolved. Default counts as unset and
						// falls back to UseHotTrackingDefault, which is False here, so hot
						// tracking is off unless it is set explicitly or supplied by the style.
						if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.UseHotTracking, out tmp) )
							tmp = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.UseHotTracking, 
								this.UseHotTracking, DefaultableBoolean.Default, this.UseHotTrackingDefault );

						// Only an explicit True enables hot tracking; False and any leftover
						// Default both read as off.
						return DefaultableBoolean.True == (DefaultableBoolean)tmp;
					}
				}

				/// <summary>
				/// Returns or sets the back color that is resolved together with the appearance
				/// and the application style to give the control's back color.
				/// </summary>
				[ Browsable( false ) ]
				[ EditorBrowsable( EditorBrowsableState.Never ) ]
				[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
				[ DefaultValue( typeof( Color ), "" ) ]
				public Color BackColorInternal
				{
					get
					{
						return this.backColorInternal;
					}
					// The equality check keeps a repeated value from triggering another resolve.
					set
					{
						if ( value != this.backColorInternal )
						{
							this.backColorInternal = value;
							this.SyncBackColor();
						}
					}
				}

			#endregion Private/Internal
		
			#region Protected

				#region OnSubObjectPropChange

		/// <summary>
		/// Called when a change notification is received from a property object, such as the
        /// Appearance or HotTrackAppearance objects.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected virtual void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
            // Notifications are routed by their source: the shared collection, the root of the
            // normal appearance, or the root of the hot-track appearance. Only a normal-appearance
            // change re-syncs the back color, because the hot-track appearance takes no part in
            // SyncBackColor.
            if ( propChangeInfo.Source == this.appearances )
            {
                this.NotifyPropChange( ControlBasePropertyIds.Appearances, propChangeInfo );
            }
            else if ( this.HasAppearance && 
                      this.appearanceHolder.RootAppearance == propChangeInfo.Source )
            {
                this.SyncBackColor();

                this.ControlUIElement.DirtyChildElements();
                this.NotifyPropChange( ControlBasePropertyIds.Appearance );
            }
            else if ( this.HasHotTrackAppearance &&
                      this.hotTrackAppearanceHolder.RootAppearance == propChangeInfo.Source )
            {
                this.ControlUIElement.DirtyChildElements();
                this.NotifyPropChange( ControlBasePropertyIds.HotTrackAppearance );
            }
		}

				#endregion // OnSubObjectPropChange
			#region OnPropertyChanged
			
				/// <summary>
				/// Invoked when a PropChangeInfo is received, i.e. in response to a call to NotifyPropChange.
				/// </summary>
				/// <param name="e">Event information</param>
				protected override void OnPropertyChanged( PropertyChangedEventArgs e )
				{
					// Image size, transparent color, and padding feed the cached resolved values,
					// so any notification for them clears the style cache before listeners run.
					if ( e.ChangeInfo.PropId is ControlBasePropertyIds )
					{
						switch ( (ControlBasePropertyIds)e.ChangeInfo.PropId )
						{
							case ControlBasePropertyIds.ImageSize:
							case ControlBasePropertyIds.ImageTransparentColor:
							case ControlBasePropertyIds.Padding:
								// Dirty the cached vals.
								//
								StyleUtils.DirtyCachedPropertyVals( this );
								break;
						}
					}

					base.OnPropertyChanged( e );
				}

			#endregion // OnPropertyChanged
		
			#region ResolveAppearance
		
				/// <summary>
				/// Initializes the specified appearance data structure with resolved values.
				/// </summary>
				/// <param name="appearance">[in,out] structure whose uninitialized fields will be filled with values.</param>
				/// <param name="requestedProps">[in,out] Flags of AppearancePropFlags combined using a bitwise OR operator. On entrance to this method the ones that need initializing. On return the ones still remaining to be initialized. So caller should initialize the specified structure only with the ones remaining in this flag and of course the ones that resolver object wants initialized.</param>
					
                public virtual void ResolveAppearance(ref AppearanceData appearance,
                                                        ref AppearancePropFlags requestedProps)
				{
                    // Appearance resolution runs in layers, each filling only the properties still
                    // flagged in requestedProps. Whichever layer runs first wins a property, so
                    // the order of the calls below is the precedence order. When the pointer is
                    // over the control, the hot-tracked layers run before the normal ones and take
                    // priority for every property they set.
                    ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
                    UIRole role = this.MainRole;

					// The hot-tracked layers apply only at run time, on an enabled, visible
					// control with hot tracking resolved on and the pointer inside the client
					// area. Otherwise the hot-track appearance and the hot-tracked role state are
					// skipped entirely, and only the normal layers apply.
					if ( ! this.DesignMode && this.Enabled && this.Visible && this.UseHotTrackingResolved && this.IsOverHotTrackArea )
					{
                        if ( resolutionOrder.UseStyleBefore && role != null )
                            role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

						if ( this.HasHotTrackAppearance )
							this.HotTrackAppearance.MergeData( ref appearance, ref requestedProps );

                        if ( resolutionOrder.UseStyleAfter && role != null )
                            role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

						// If no hot-tracked layer supplied a fore color and one was requested, the
						// system hot-track color is used. Clearing the flag stops the normal
						// appearance and role below from overwriting it, so a hot-tracked control
						// never falls back to its normal fore color.
						if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
							(requestedProps & AppearancePropFlags.ForeColor) != 0 )
						{
							appearance.ForeColor = SystemColors.HotTrack;
							requestedProps &= ~AppearancePropFlags.ForeColor;
						}
					}
					
                    // Use both Style and MainRole.
                    //
                    if ( resolutionOrder.UseStyleBefore && role != null )
                        role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

                    if ( this.HasAppearance && resolutionOrder.UseControlInfo )
						this.Appearance.MergeData (ref appearance, ref requestedProps);

                    if ( resolutionOrder.UseStyleAfter && role != null )
                        role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

					// The defaults run last, so they only fill properties that no appearance or
					// role has set.
					this.ResolveDefaultAppearance( ref appearance, ref requestedProps );
				}

                /// <summary>
                /// Allows derived classes to override the default resolution lookup for an appearance.
                /// </summary>
                /// <param name="appearance">[in,out] structure whose uninitialized fields will be filled with values.</param>
				/// <param name="requestedProps">[in,out] Flags of AppearancePropFlags combined using a bitwise OR operator. On entrance to this method the ones that need initializing. On return the ones still remaining to be initialized. So caller should initialize the specified structure only with the ones remaining in this flag and of course the ones that resolver object wants initialized.</param>						
                protected virtual void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
                {
					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
					    (requestedProps & AppearancePropFlags.TextHAlign) != 0 )
					{
						appearance.TextHAlign = HAlign.Center;
						requestedProps &= ~AppearancePropFlags.TextHAlign;
					}

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
						(requestedProps & AppearancePropFlags.TextVAlign) != 0 )
					{
						appearance.TextVAlign = VAlign.Middle;
						requestedProps &= ~AppearancePropFlags.TextVAlign;
					}

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) &&
						(requestedProps & AppearancePropFlags.ImageHAlign) != 0 )
					{
						appearance.ImageHAlign = HAlign.Left;
						requestedProps &= ~AppearancePropFlags.ImageHAlign;
					}

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) &&
						(requestedProps & AppearancePropFlags.ImageVAlign) != 0 )
					{
						appearance.ImageVAlign = VAlign.Middle;
						requestedProps &= ~AppearancePropFlags.ImageVAlign;
					}

					if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) &&
						(requestedProps & AppearancePropFlags.BorderColor) != 0 )
					{
                        appearance.BorderColor = SystemColors.WindowFrame;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
                }
		
            	#endregion // ResolveAppearance
				#region OnTextChanged

				/// <summary>
				/// Dirties the ImageAndTextUIElementEx in the control element.
				/// </summary>
				/// <param name="e">Event args.</param>
				protected override void OnTextChanged( EventArgs e )
				{
					this.ControlUIElement.DirtyChildElements( );

					base.OnTextChanged( e );
				}

				#endregion // OnTextChanged
				
				#region GetImageColorMapTable

				/// <summary>
				/// Returns the ColorMap array for the colorMap array to be used by the
				/// UIElement.
				/// </summary>
				/// <param name="appearanceImage">Image from the Appearance object.</param>
				/// <returns></returns>
				protected internal virtual ColorMap[] GetImageColorMapTable(object appearanceImage)
				{
					// The resolved control-level color is the fallback. An image list's
					// transparent color takes over only when the appearance image is not an Image
					// object, for example an index or key looked up in that list, and the list
					// defines a color other than Transparent.
					Color transparentColor = this.ImageTransparentColorResolved;

					// get the bitmap for the colormap if we have an imagelist and the
					// appearanceimage is an image index.
					if ( this.ImageList != null &&
						this.ImageList.TransparentColor != Color.Transparent &&
						appearanceImage != null &&
						!(appearanceImage is Image) )
						transparentColor = this.ImageList.TransparentColor;

					// Transparent or Empty means there is nothing to remap, so null is returned
					// and the image is drawn unchanged.
					if ( transparentColor == Color.Transparent || transparentColor == Color.Empty )
						return null;

					// A single-entry map turns every pixel of the chosen color into full
					// transparency. For example, a magenta transparent color makes magenta pixels
					// disappear when the image is drawn.
					ColorMap map = new ColorMap();
					map.NewColor = Color.Transparent;
					map.OldColor = transparentColor;

					return new ColorMap[1] { map };
				}

				#endregion // GetImageColorMapTable

		#region OnMouseEnter
		
		/// <summary>
		/// Overridden. When we get the mouseenter notification we need to dirty the childelements
		/// so the ImageAndText element is redrawn with the hottracked brushes and colors.
		/// </summary>
		/// <param name="e">Event info</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);

			// The flag is set before the dirty call so the resulting re-resolve sees the pointer
			// as over the control.
			this.isMouseOverControl = true;

			if ( this.UseHotTrackingResolved )
                this.ControlUIElement.DirtyChildElements();
		}

		#endregion // OnMouseEnter
		
		#region OnMouseLeave

		/// <summary>
		/// Overridden. When we get the mouseleave notification we need to dirty the childelements
		/// so the ImageAndText element is redrawn with the default brushes and colors.
		/// </summary>
		/// <param name="e">Events args.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave( e );

			this.isMouseOverControl = false;
			
			// Remove hot track state from the button ui element if it's in hot track.
			//
			ButtonUIElementBase buttonUIElem = this.ControlUIElement.GetDescendant( typeof( ButtonUIElementBase ) ) as ButtonUIElementBase;
			if ( null != buttonUIElem )
			{
				buttonUIElem.ButtonState &= ~UIElementButtonState.HotTracked;
			}

			// A redraw is needed only when hot tracking was able to change the appearance.
			if ( this.UseHotTrackingResolved )
				this.ControlUIElement.DirtyChildElements();
		}

		#endregion // OnMouseLeave
		
		#region Dispose

		/// <summary>
		/// Called by Dispose() to perform actual clean-up of resources.
		/// </summary>
		/// <param name="disposing">True if this method is being invoked via Dispose and not through finalization.</param>
		protected override void Dispose( bool disposing )
		{
			// The change handlers are detached from the holders and the collection so those
			// objects no longer call back into a disposed control. Each is detached only if it was
			// ever created.
			if ( disposing )
			{
                if ( null != this.appearanceHolder )
                {
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder = null;
                }

                if ( null != this.hotTrackAppearanceHolder )
                {
                    this.hotTrackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.hotTrackAppearanceHolder = null;
                }

                if ( null != this.appearances )
                {
                    this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearances = null;
                }
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

			#region OnChangeUICues

		/// <summary>
		/// Called when the UI cues has changed. Invokes the DirtyChildElements
		/// method in the control element.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnChangeUICues(UICuesEventArgs e)
		{
			base.OnChangeUICues(e);

			// Only keyboard-cue changes matter here, since they switch HotkeyStyle between Show
			// and Hide. The control element may be null early in the control's life, so it is
			// tested first.
			if ( e.ChangeKeyboard && null != this.ControlUIElement )
				this.ControlUIElement.DirtyChildElements( true );
		}

			#endregion

		#region OnCreateControl

		/// <summary>
		/// Invoked when it is time to create the control. This method first invokes the OnCreateControl
		/// method of the base class. It then synchronizes the back color of the control.
		/// </summary>
		protected override void OnCreateControl( )
		{
			base.OnCreateControl();

			this.SyncBackColor();
		}

		#endregion // OnCreateControl

		#region OnAppStyleChanged (Virtual Method)

		/// <summary>
		/// Called to notify the control that the AppStyle has indicated the control should be updated.
		/// </summary>
		protected internal virtual void OnAppStyleChanged()
		{
			// After disposal the control element is not touched; in that case a style change is
			// ignored.
			UIElement uiElem = this.Disposing || this.IsDisposed ? null : this.ControlUIElement;

			if ( null != uiElem && ! uiElem.Disposed )
			{
				this.SyncBackColor( );

				uiElem.DirtyChildElements( );
			}
		}

		#endregion // OnAppStyleChanged

			#endregion // Protected

			#region Internal stuff

		internal void SyncBackColor()
		{
			// The effective back color combines the role, the resolution order, the Appearance,
			// and BackColorInternal. The result is written to base BackColor, so BackColorInternal
			// keeps the user's own color.
			base.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor(
				this.MainRole, StyleUtils.GetResolutionOrder( this ), this.HasAppearance ? this.Appearance : null, 
				this.backColorInternal );
		}

            #region IImageListProvider
            
            System.Windows.Forms.ImageList IImageListProvider.ImageList
            {
                get { return this.ImageList; }
            }
    
            #endregion //IImageListProvider

			internal virtual UIRole MainRole
			{
				get
				{
					return StyleUtils.GetMainRole( this );
				}
			}

				/// <summary>
				/// Returns the default value for the UseHotTracking property.
				/// </summary>
				protected virtual DefaultableBoolean UseHotTrackingDefault
				{
					get
					{
						// Hot tracking is off by default; derived controls can override this.
						return DefaultableBoolean.False;
					}
				}

			#endregion // Internal stuff

		#endregion // Methods
	}
}
