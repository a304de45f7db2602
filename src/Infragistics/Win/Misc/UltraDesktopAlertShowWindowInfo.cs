using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// This class encapsulates information used to customize the information that appears within the desktop alert window.
    /// </summary>
    public class UltraDesktopAlertShowWindowInfo : ICloneable
    {
        #region Members

        private object data;
        private Image image;
        
        private bool pinned;
        private bool pinButtonVisible;
        private ScreenPosition screenPosition;
        private object sound;
        private UltraDesktopAlert owningDesktopAlert;

        private DesktopAlertVisibleButtonsCollection visibleButtons;
        private DefaultableBoolean touchMetricsEnabled;
        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="UltraDesktopAlertShowWindowInfo"/> instance.
        /// </summary>
        public UltraDesktopAlertShowWindowInfo()
            : this(string.Empty, string.Empty, null)
        {

            
        }

        /// <summary>
        /// Initializes a new <see cref="UltraDesktopAlertShowWindowInfo"/> instance.
        /// </summary>
        /// <param name="caption">Caption of the desktop alert.</param>
        /// <param name="text">Text of the desktop alert.</param>
        public UltraDesktopAlertShowWindowInfo(string caption, string text)
            : this(caption, text, null)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="UltraDesktopAlertShowWindowInfo"/> instance.
        /// </summary>
        /// <param name="caption">Caption of the desktop alert.</param>
        /// <param name="text">Text of the desktop alert.</param>
        /// <param name="image">Image of the desktop alert.</param>
        public UltraDesktopAlertShowWindowInfo(string caption, string text, Image image)
        {
            // Caption and text pass through the same formatting check the property setters use, so
            // a constructed instance holds the same form of text as one filled in later through
            // Caption and Text.
            UltraDesktopAlert.VerifyFormattedText(ref caption);
            UltraDesktopAlert.VerifyFormattedText(ref text);

            this.caption = caption;
            this.text = text;
            this.image = image;
        }

        #endregion Constructors

        #region Properties

        #region Public Properties

        /// <summary>
        /// Returns the <see cref="UltraDesktopAlert"/> instance that the current <see cref="UltraDesktopAlertShowWindowInfo"/> belongs to.
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get { return this.owningDesktopAlert; }
        }

        /// <summary>
        /// The owner is set only here, by internal code, or copied by InitializeFrom and cleared by
        /// Reset. Until it is set, DesktopAlert is null and TouchMetricsEnabledResolved cannot
        /// resolve a Default value.
        /// </summary>
        internal void InitializeDesktopAlert(UltraDesktopAlert value)
        {
            this.owningDesktopAlert = value;
        }


        private string caption = string.Empty;
        /// <summary>
        /// Returns or sets the caption of the desktop alert.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This property can be set to include formatting tags. Please see the topic for <see cref="UltraDesktopAlert"/> for more information on these formatting tags.</p>
        /// </remarks>
        public string Caption
        {
            get { return this.caption; }
            // The value is stored first and then checked by reference, so the field keeps whatever
            // VerifyFormattedText leaves in it rather than the raw input.
            set
            {
                this.caption = value;
                UltraDesktopAlert.VerifyFormattedText(ref this.caption);
            }
        }

        /// <summary>
        /// Returns or sets the data associated with the desktop alert. This data may be used by the client application for validation in the <see cref="UltraDesktopAlert.CanShowWindow"/> event.
        /// </summary>
        public object Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        private string footerText = string.Empty;
        /// <summary>
        /// Returns or sets the footer text of the desktop alert.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This property can be set to include formatting tags. Please see the topic for <see cref="UltraDesktopAlert"/> for more information on these formatting tags.</p>
        /// </remarks>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This value is ignored when the desktop alert window appears using the <see cref="NotificationStyle.Traditional"/> value.</p>
        /// </remarks>
        public string FooterText
        {
            get { return this.footerText; }
            set
            {
                this.footerText = value;
                UltraDesktopAlert.VerifyFormattedText(ref this.footerText);
            }
        }

        /// <summary>
        /// Returns or sets the image of the desktop alert.
        /// </summary>
        public Image Image
        {
            get { return this.image; }
            set { this.image = value; }
        }

        private string key = string.Empty;
        /// <summary>
        /// Returns or sets a key that can be used to identify the window.
        /// </summary>
        /// <remarks>
        /// This value is passed back in the event arguments whenever the <see cref="UltraDesktopAlert.AlertWindowAction"/> event occurs. The client can monitor this event to perform certain actions  (e.g. save the current location and state) when a window is closed.
        /// </remarks>
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        /// <summary>
        /// Returns or sets a value indicating whether the desktop alert window is initially in the pinned state.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property only applies to alert windows that appear using the <see cref="NotificationStyle.Exchange"/> when the <see cref="PinButtonVisible"/> is true.</p>
        /// </remarks>
        public bool Pinned
        {
            get { return this.pinned; }
            set { this.pinned = value; }
        }

        /// <summary>
        /// Returns or sets a value indicating whether the pin button is visible in the desktop alert window.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property only applies to alert windows that appear using the <see cref="NotificationStyle.Exchange"/> and when the <see cref="UltraDesktopAlert.DefaultWindowSize"/> is large enough to accommodate the pin button.</p>
        /// </remarks>
        public bool PinButtonVisible
        {
            get { return this.pinButtonVisible; }
            set { this.pinButtonVisible = value; }
        }

        /// <summary>
        /// This defaults to the primary screen when the instance is built, not when it is shown, so
        /// a change to the primary screen afterwards is not picked up unless Reset runs again.
        /// </summary>
        private Screen screen = Infragistics.Win.Utilities.GetPrimaryScreen();
        /// <summary>
        /// Returns or sets the screen that the desktop alert window should appear on.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this setting is not set (e.g.. set to null) then the desktop alert window will appear on the same screen is was last displayed on. When the desktop alert window has never been shown before then it will default to the primary screen.</p>
        /// <p class="body">This setting was introduced to provide support for multi-monitor systems.</p>
        /// </remarks>
        public Screen Screen
        {
            get { return this.screen; }
            set { this.screen = value; }
        }

        private Point screenLocation = Point.Empty;
        /// <summary>
        /// Gets or sets the location of the desktop alert window.
        /// </summary>
        /// <remarks>
        /// <p class="body">This setting was added to allow the client to open the desktop alert window at a specific location.</p>
		/// <p class="body">This is a screen-relative value (in pixels).</p>
        /// </remarks>
        public Point ScreenLocation
        {
            get { return this.screenLocation; }
            set { this.screenLocation = value; }
        }

        /// <summary>
        /// Returns or sets a value indicating where the specific desktop alert window appears on the screen.
        /// </summary>
        /// <remarks>
        /// <p class="body">This setting was added in <b>2009 Vol. 1</b> release to provide more flexibility when positioning desktop alert windows.</p>
        /// <p class="body">This property is ignored when the <see cref="ScreenLocation"/> has been set. When the <b>ScreenLocation</b> has not been set then this property takes precedence over the setting off of the <see cref="UltraDesktopAlert.Position"/>.</p>
        /// <p class="body">So for example if you wanted all windows to appear in the lower right (on any screen) but you wanted one window to appear in the lower left,  you would set the <see cref="UltraDesktopAlert.Position"/> to <see cref="DesktopAlertPosition.BottomRight"/> and then when showing the specific window you would set the <b>ScreenPosition</b> to <see cref="ScreenPosition.BottomLeft"/> for that one instance.</p>
        /// </remarks>
        public ScreenPosition ScreenPosition
        {
            get { return this.screenPosition; }
            set { this.screenPosition = value; }
        }

        /// <summary>
        /// Returns the resolved value of the <see cref="ScreenPosition"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScreenPosition ScreenPositionResolved
        {
            get 
            {
                ScreenPosition screenPosition = this.ScreenPosition;

                // Default resolves to BottomRight here. This is independent of
                // UltraDesktopAlert.Position, so with ScreenPosition left at Default the resolved
                // value is always BottomRight.
                if (screenPosition == ScreenPosition.Default)
                    return ScreenPosition.BottomRight;

                return screenPosition;
            }
        }

		/// <summary>
		///  Returns or sets the sound to play when the desktop alert window appears.
		/// </summary>
        /// <remarks>
        /// <p class="body">You can set this property to an object of type <see cref="SoundEvents"/>, <see cref="System.Media.SystemSound"/>,  <see cref="System.IO.Stream"/>, string or null (<b>Nothing</b> in Visual Basic). If this property is set to an appropriate sound object, the sound denoted by the sound object is played.</p>
        /// 
        /// <p class="body"><b>Note: </b> When the value is a string the C# and VB.NET languages offer differing support for handling escape characters within a literal text string. For example, to specify that a sound is located under the temporary directory within a C# application one would write:</p>
        /// <p class="code">info.Sound = @"C:\Temp\myClick.wav";            // C# Syntax</p>
        /// <p class="body">while in VB.NET one would write:</p>
        /// <p class="code">info.Sound = "C:\Temp\myClick.wav"             ' VB Syntax</p>
        /// 
        /// <p class="body">Also, if you set this property to a customized sound file, such as a .wav file, the sound file must reside in a location that can be accessed from the file system.</p>
        /// </remarks>
		/// <exception cref="Exception">Thrown when the value can not be coverted the supported type.</exception>
		public object Sound
		{
			get { return this.sound; }
			set
			{
				// Null and the four listed types are accepted; any other type throws before the
				// field changes, so the previous sound stays in place.
				if (value != null &&
					!(value is string) &&
					!(value is System.IO.Stream) &&
					!(value is System.Media.SystemSound) &&
					!(value is SoundEvents))
					throw new Exception(SR.GetString("UltraDesktopAlertShowWindowInfo_Exception_SoundPropertyInvalidType"));

				this.sound = value;
			}
		}

        private string text = string.Empty;
        /// <summary>
        /// Returns or sets the text of the desktop alert.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This property can be set to include formatting tags. Please see the topic for <see cref="UltraDesktopAlert"/> for more information on these formatting tags.</p>
        /// </remarks>
        public string Text
        {
            get { return this.text; }
            set 
            { 
                this.text = value;
                UltraDesktopAlert.VerifyFormattedText(ref this.text); 
            }
        }

        /// <summary>
        /// Returns a collection that specifies which buttons are visible for the current alert window.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns the <see cref="DesktopAlertVisibleButtonsCollection"/> that are visible on the alert window, when it appears on screen.</p>
        /// <p class="body">If you use this property, you should set all of the values in the collection, to make sure that the buttons visibility is fully defined for this window.</p>
        /// </remarks>
        public DesktopAlertVisibleButtonsCollection VisibleAlertButtons
        {
            get
            {
                // The collection is created on first access, so reading this property is enough to
                // make HasCreatedVisibleAlertButtonsCollection true.
                if (this.visibleButtons == null)
                    this.visibleButtons = new DesktopAlertVisibleButtonsCollection(this);

                return this.visibleButtons;
            }
        }

		#endregion Public Properties

		#region Private Properties

        internal bool HasCreatedVisibleAlertButtonsCollection
        {
            get { return this.visibleButtons != null; }
        }


        internal bool TouchMetricsEnabledResolved 
        {
            get
            {
                // The owner's setting is resolved once and cached in the field. Later changes to
                // DesktopAlert.TouchMetricsEnabled are not reflected, and this throws if no owner
                // has been set yet.
                if ( touchMetricsEnabled == DefaultableBoolean.Default )
                    this.touchMetricsEnabled = this.DesktopAlert.TouchMetricsEnabled
                        ? DefaultableBoolean.True
                        : DefaultableBoolean.False;

                return this.touchMetricsEnabled == DefaultableBoolean.True;
            }
        }
		#endregion Private Properties

		#endregion Properties

		#region Methods

		#region Public Methods
		/// <summary>
		/// Method that returns a copy of this instance with the <paramref name="key"/> set to the value provided.
		/// </summary>
		/// <param name="key">The key that will be used to populate the key of the new copy of this class instance.</param>
		/// <returns>A copy of this class instance.</returns>
		public UltraDesktopAlertShowWindowInfo Clone(string key)
		{
			// The new instance starts with its own defaults. InitializeFrom then overwrites the
			// copied fields, gives it the new key, and leaves it with no owner (null).
			// visibleButtons and touchMetricsEnabled are not copied, so the clone keeps its own
			// defaults for them.
			UltraDesktopAlertShowWindowInfo instance = new UltraDesktopAlertShowWindowInfo();

			UltraDesktopAlertShowWindowInfo source = this;

			instance.InitializeFrom(source, null, key);

			return instance;
		}

		#endregion Public Methods

		#region Internal Methods
		internal void InitializeFrom(UltraDesktopAlertShowWindowInfo source)
		{
			// This overload keeps both the source's owner and its key. Clone(string) instead drops
			// the owner and replaces the key.
			this.InitializeFrom(source, source.DesktopAlert, source.Key);
		}

		internal void InitializeFrom(UltraDesktopAlertShowWindowInfo source, UltraDesktopAlert newDesktopAlert, string newKey)
		{
			// Fields are assigned directly, not through the setters, so the formatting check and
			// the sound type check are not run again on copied values. Reference-type values such
			// as image, data and sound end up shared between both instances.
			this.caption = source.caption;
			this.data = source.data;
			this.footerText = source.footerText;
			this.key = newKey;
			this.image = source.image;
			this.pinned = source.pinned;
			this.pinButtonVisible = source.pinButtonVisible;
			this.screen = source.screen;
			this.screenLocation = source.screenLocation;
			this.screenPosition = source.screenPosition;
			this.sound = source.sound;
			this.text = source.text;
			this.owningDesktopAlert = newDesktopAlert;
		}

        /// <summary>
        /// Resets the object to its default state.
        /// </summary>
        public void Reset()
        {
            this.caption = string.Empty;
            this.data = null;
            this.footerText = string.Empty;
            this.key = string.Empty;
            this.image = null;
            this.pinned = false;
            this.pinButtonVisible = false;
            this.screen = Infragistics.Win.Utilities.GetPrimaryScreen();
            this.screenLocation = Point.Empty;
            this.screenPosition = ScreenPosition.Default;
            // Reset sets sound to an empty string, not to the constructor's null, so a reset
            // instance differs from a freshly built one in this field. visibleButtons and
            // touchMetricsEnabled are left unchanged.
            this.sound = string.Empty;
            this.text = string.Empty;
            this.owningDesktopAlert = null;
        }

		#endregion Internal Methods

		#endregion Methods

		#region ICloneable Members
		object ICloneable.Clone()
		{
			// The ICloneable copy always has an empty key and no owning alert.
			UltraDesktopAlertShowWindowInfo clone = this.Clone(string.Empty);
			return clone;
		}
		#endregion //ICloneable
	}
}
