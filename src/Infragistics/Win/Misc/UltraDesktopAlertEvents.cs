using System;

namespace Infragistics.Win.Misc
{
	#region DesktopAlertEventArgsBase Class

    /// <exclude />
	public class DesktopAlertEventArgsBase : System.EventArgs
	{
		#region Data

		private UltraDesktopAlertWindowInfo windowInfo;

		#endregion // Data

		#region Constructor

		/// <summary>
		/// Every derived event args requires window info; null throws before any other field is
		/// set.
		/// </summary>
		internal DesktopAlertEventArgsBase ( UltraDesktopAlertWindowInfo windowInfo )
		{
			if ( null == windowInfo )
				throw new ArgumentNullException( "windowInfo" );

			this.windowInfo = windowInfo;
		}

		#endregion // Constructor

		#region Properties

		#region WindowInfo

		/// <summary>
		/// Returns the UltraDesktopAlertWindowInfo instance associated with the window.
		/// </summary>
		public UltraDesktopAlertWindowInfo WindowInfo
		{
			get
			{
				return this.windowInfo;
			}
		}

		#endregion // WindowInfo

		#endregion // Properties
	}

	#endregion // DesktopAlertEventArgsBase Class

	#region AlertButtonClickedEventArgs Class

    /// <exclude />
    public class AlertButtonClickedEventArgs : DesktopAlertEventArgsBase
    {
        #region Data

        private UltraDesktopAlertButton button;

        /// <summary>
        /// Defaults to closing the window; the constructor value replaces it and handlers may
        /// change it.
        /// </summary>
        private bool closeWindow = true;

        #endregion // Data

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="button">UltraDesktopAlertButton instance that was clicked.</param>
        /// <param name="windowInfo">UltraDesktopAlertWindowInfo instance.</param>
        /// <param name="closeWindow">Whether the window should be closed.</param>
        public AlertButtonClickedEventArgs( UltraDesktopAlertButton button, UltraDesktopAlertWindowInfo windowInfo, bool closeWindow ) :
            base( windowInfo )
        {
            if ( null == button )
                throw new ArgumentNullException( "button" );

            this.button = button;

            this.closeWindow = closeWindow;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Returns the UltraDesktopAlertButton instance that was clicked.
        /// </summary>
        public UltraDesktopAlertButton Button
        {
            get
            {
                return this.button;
            }
        }

        /// <summary>
        /// Gets or sets whether the window should be closed before the click event was fired.
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return this.closeWindow;
            }
            set
            {
                this.closeWindow = value;
            }
        }

        #endregion // Properties
    }

	#endregion // AlertButtonClickedEventArgs Class

	#region DesktopAlertClosingEventArgs Class

    /// <exclude />
	public class DesktopAlertClosingEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Constructor
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="windowInfo">UltraDesktopAlertWindowInfo instance of the window that is about to get closed.</param>
		/// <param name="closeReason">The reason the window is being closed.</param>
		public DesktopAlertClosingEventArgs( UltraDesktopAlertWindowInfo windowInfo, DesktopAlertCloseReason closeReason )
		{
			// This derives from CancelEventArgs rather than the common base, so it repeats the
			// window info null check itself.
			if ( null == windowInfo )
				throw new ArgumentNullException( "windowInfo" );

			this.windowInfo = windowInfo;
			this.closeReason = closeReason;
		}

		#endregion // Constructor

		#region Properties

		#region WindowInfo

		private UltraDesktopAlertWindowInfo windowInfo;

		/// <summary>
		/// Returns the UltraDesktopAlertWindowInfo instance of the window that is about to get closed.
		/// </summary>
		public UltraDesktopAlertWindowInfo WindowInfo
		{
			get
			{
				return this.windowInfo;
			}
		}

		#endregion // WindowInfo

		#region CloseReason

		private DesktopAlertCloseReason closeReason;

		/// <summary>
		/// Returns the DesktopAlertCloseReason.
		/// </summary>
		public DesktopAlertCloseReason CloseReason
		{
			get
			{
				return this.closeReason;
			}
		}

		#endregion // CloseReason

		#endregion // Properties
	}

	#endregion // DesktopAlertClosingEventArgs Class

	#region DesktopAlertClosedEventArgs Class

    /// <exclude />
    public class DesktopAlertClosedEventArgs : DesktopAlertEventArgsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="windowInfo">UltraDesktopAlertWindowInfo instance of the window that got closed.</param>
        public DesktopAlertClosedEventArgs( UltraDesktopAlertWindowInfo windowInfo )
            : base( windowInfo )
        {
        }
    }

	#endregion // DesktopAlertClosedEventArgs Class

	#region DropDownButtonClickedEventArgs Class

    /// <exclude />
    public class DropDownButtonClickedEventArgs : DesktopAlertEventArgsBase
    {
        #region Data

        /// <summary>
        /// Empty unless a rectangle is given; the value is stored as passed, in screen coordinates.
        /// </summary>
        private System.Drawing.Rectangle buttonScreenRect = System.Drawing.Rectangle.Empty;
        
        #endregion // Data

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="windowInfo">UltraDesktopAlertWindowInfo instance.</param>
        /// <param name="buttonScreenRect">The screen relative bounding rectangle of the drop-down button in the footer area.</param>
        public DropDownButtonClickedEventArgs( UltraDesktopAlertWindowInfo windowInfo, System.Drawing.Rectangle buttonScreenRect )
            : base( windowInfo )
        {
            this.buttonScreenRect = buttonScreenRect;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the screen relative bounding rectangle of the drop-down button that was clicked.
        /// </summary>
        public System.Drawing.Rectangle ButtonScreenRect
        {
            get
            {
                return this.buttonScreenRect;
            }
        }

        #endregion // Properties
    }

	#endregion // DropDownButtonClickedEventArgs Class

	#region DesktopAlertLinkClickedEventArgs Class

    /// <exclude />
    public class DesktopAlertLinkClickedEventArgs : DesktopAlertEventArgsBase
    {
        #region Data

        private DesktopAlertLinkType linkType;
        private Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs linkClickedArgs;

        private bool closeWindow = true;

        #endregion // Data

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="windowInfo">UltraDesktopAlertWindowInfo instance.</param>
        /// <param name="linkClickedArgs">Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs class contains more information about the clicked link.</param>
        /// <param name="linkType">DesktopAlertLinkType class identifies the link element that was clicked.</param>
        /// <param name="closeWindow">Whether the window should be closed before firing this event.</param>
        public DesktopAlertLinkClickedEventArgs( UltraDesktopAlertWindowInfo windowInfo, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs linkClickedArgs, DesktopAlertLinkType linkType, bool closeWindow ) : base( windowInfo )
        {
            // Neither linkClickedArgs nor linkType is checked, so LinkClickedArgs can be null.
            this.linkType = linkType;
            this.linkClickedArgs = linkClickedArgs;
            
            this.closeWindow = closeWindow;
        }

        #endregion // Constructor

        #region Properties

        #region LinkType

        /// <summary>
        /// Gets the DesktopAlertLinkType class that identifies the link that was clicked.
        /// </summary>
        public DesktopAlertLinkType LinkType
        {
            get
            {
                return this.linkType;
            }
        }

        #endregion // LinkType

        #region LinkClickedArgs

        /// <summary>
        /// Gets the Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs instance.
        /// </summary>
        public Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs LinkClickedArgs
        {
            get
            {
                return this.linkClickedArgs;
            }
        }

        #endregion // LinkClickedArgs

        /// <summary>
        /// Gets or sets whether the window should be closed before firing this event.
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return this.closeWindow;
            }
            set
            {
                this.closeWindow = value;
            }
        }

        #endregion // Properties
    }

	#endregion // DesktopAlertLinkClickedEventArgs Class

	#region UltraDesktopAlertEventManager Class

	/// <summary>
	/// UltraDesktopAlertEventManager.
	/// </summary>
	public class UltraDesktopAlertEventManager : Infragistics.Shared.EventManagerBase
	{
		internal static readonly object AlertButtonClicked_Event = new object( );
		internal static readonly object DesktopAlertClosed_Event = new object( );
		internal static readonly object DesktopAlertClosing_Event = new object( );

		// For clicks of drop-down buttons in the footer area.
		// 
		internal static readonly object DropDownButtonClicked_Event = new object( );

		// Fires for links in an alert's caption and footer areas.
		// 
		internal static readonly object DesktopAlertLinkClicked_Event = new object( );

		#region Data

		private UltraDesktopAlert desktopAlert;

		#endregion Data

		#region CONSTRUCTOR

        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="desktopAlert"></param>
        internal UltraDesktopAlertEventManager( UltraDesktopAlert desktopAlert )
            : base( 6 )
		{
			this.desktopAlert = desktopAlert;
		}

		#endregion CONSTRUCTOR

		#region FIRE EVENT

		/// <summary>
		/// Fires an event
		/// </summary>
		internal void FireEvent( DesktopAlertEventIds eventId,
			System.EventArgs e )
		{
			// Arguments are cast with "as", so a mismatched EventArgs reaches the handler as null.
			// Event ids not listed here are ignored.
			switch ( eventId )
			{
				case DesktopAlertEventIds.AlertButtonClicked:
					this.desktopAlert.OnAlertButtonClicked( e as AlertButtonClickedEventArgs );
					break;

				case DesktopAlertEventIds.AlertWindowClosing:
					this.desktopAlert.OnDesktopAlertClosing( e as DesktopAlertClosingEventArgs );
					break;

				case DesktopAlertEventIds.AlertWindowClosed:
					this.desktopAlert.OnDesktopAlertClosed( e as DesktopAlertClosedEventArgs );
					break;

				case DesktopAlertEventIds.DropDownButtonClicked:
					this.desktopAlert.OnDropDownButtonClicked( e as DropDownButtonClickedEventArgs );
					break;

				case DesktopAlertEventIds.DesktopAlertLinkClicked:
					this.desktopAlert.OnDesktopAlertLinkClicked( e as DesktopAlertLinkClickedEventArgs );
					break;
			}
		}

		#endregion // FIRE EVENT
	}

	#endregion // UltraDesktopAlertEventManager Class
}
