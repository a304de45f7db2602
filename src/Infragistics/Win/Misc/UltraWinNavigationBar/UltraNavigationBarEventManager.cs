using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    /// <summary>
    /// EventManager for managing the UltraNavigationBar events.
    /// </summary>
    public class UltraNavigationBarEventManager : Infragistics.Shared.EventManagerBase
    {
        #region Member Variables

        /// <summary>
        /// The control whose On* methods FireEvent invokes.
        /// </summary>
        private UltraNavigationBar navigationBar;

        #endregion Member Variables

        #region Static Variables

        /// <summary>
        /// Group arrays are built on first access and shared by every manager instance.
        /// </summary>
        private static int[] beforeEvents = null;
        private static int[] afterEvents = null;

        #endregion Static Variables

        #region Event Keys

        /// <summary>
        /// Each key is a distinct object, so keys compare by reference only.
        /// </summary>
        internal static readonly object EVENT_MOUSEENTERELEMENT = new object();

        internal static readonly object EVENT_MOUSELEAVEELEMENT = new object();

        internal static readonly object EVENT_ACTIONBUTTONCLICKED = new object();

        internal static readonly object EVENT_ENTERINGEDITMODE = new object();

        internal static readonly object EVENT_ENTEREDEDITMODE = new object(); 

        internal static readonly object EVENT_EXITINGEDITMODE = new object();

        internal static readonly object EVENT_EXITEDEDITMODE = new object();

        internal static readonly object EVENT_INITIALIZELOCATIONS = new object();

        internal static readonly object EVENT_LOCATIONACTIVELOCATIONCHANGING = new object();

        internal static readonly object EVENT_LOCATIONACTIVELOCATIONCHANGED = new object();

        internal static readonly object EVENT_LOCATIONEXPANDING = new object();

        internal static readonly object EVENT_LOCATIONEXPANDED = new object();

        internal static readonly object EVENT_SELECTEDLOCATIONCHANGING = new object();

        internal static readonly object EVENT_SELECTEDLOCATIONCHANGED = new object();

        internal static readonly object EVENT_NAVIGATIONPATHPARSEERROR = new object();

        internal static readonly object EVENT_LOCATIONCOLLAPSED = new object();

        internal static readonly object EVENT_LOCATIONTOOLTIPDISPLAYING = new object();

        internal static readonly object EVENT_ACTIONBUTTONTOOLTIPDISPLAYING = new object();

        internal static readonly object EVENT_PREVIOUSLOCATIONSDROPDOWNBUTTONTOOLTIPDISPLAYING = new object();

        #endregion Event Keys

        #region Constructors

        /// <summary>
        /// Creates an instance of the UltraNavigationBarEventManager class.
        /// </summary>
        /// <param name="navigationBar">The UltraNavigationBar that we are managing events for.</param>
        public UltraNavigationBarEventManager(UltraNavigationBar navigationBar)
            : base(19)
        {
            this.navigationBar = navigationBar;
        }

        #endregion

        #region Properties

        internal UltraNavigationBar NavigationBar
        {
            get
            { return this.navigationBar; }
        }

        #endregion Properties

        #region Methods

        #region Public / Protected Methods

        /// <summary>
        /// Determines whether the specified event is currently being fired.
        /// </summary>
        /// <param name="eventId">The UltraNavigationBarEventIds id to check.</param>
        /// <returns>True if an event of the specified id is currently being fired.</returns>
        public bool InProgress(UltraNavigationBarEventIds eventId)
        {
            // The event id's integer value is the slot number in the base manager. The same cast
            // is used by every method here.
            return base.InProgress((int)eventId);
        }

        /// <summary>
        /// Indicates whether the events for the specified event id are
        /// enabled.
        /// </summary>
        /// <param name="eventId">
        /// Id of the event to check.
        /// </param>
        /// <returns>
        /// True if the events are enabled. Events that are enabled will be fired when the event occurs. If their events
        /// are disabled then the event will be discarded.
        /// </returns>
        public bool IsEnabled(UltraNavigationBarEventIds eventId)
        {
            return base.IsEnabled((int)eventId);
        }

        /// <summary>
        /// Enables the event indicated by the specified eventId.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Events that are enabled will be fired when the event occurs. If their events are disabled then the event
        /// will be discarded.
        /// </p>
        /// </remarks>
        /// <param name="eventId">
        /// Id of the event to enable.
        /// </param>
        public void Enable(UltraNavigationBarEventIds eventId)
        {
            this.SetEnabled((int)eventId, true);
        }

        /// <summary>
        /// Disables the event indicated by the specified eventId.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Events that are enabled will be fired when the event occurs. If their events are disabled then the event
        /// will be discarded.
        /// </p>
        /// </remarks>
        /// <param name="eventId">
        /// Id of the event to disable.
        /// </param>
        public void Disable(UltraNavigationBarEventIds eventId)
        {
            this.SetEnabled((int)eventId, false);
        }

        /// <summary>
        /// Indicates whether the events for the specified event group are enabled.
        /// </summary>
        /// <param name="eventGroup">
        /// Group of events to check
        /// </param>
        /// <returns>
        /// True if the events are enabled. Events that are enabled will be fired when the event occurs. If their events
        /// are disabled then the event will be discarded.
        /// </returns>
        public bool IsEnabled(EventGroups eventGroup)
        {
            // An unrecognised group reports false.
            switch (eventGroup)
            {
                case EventGroups.AllEvents:
                    return this.AllEventsEnabled;
                case EventGroups.BeforeEvents:
                    return this.IsEnabled(this.BeforeEvents);
                case EventGroups.AfterEvents:
                    return this.IsEnabled(this.AfterEvents);
            }

            return false;
        }

        /// <summary>
        /// Enables the events in the specified <see cref="EventGroups"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Events that are enabled will be fired when the event occurs. If their events are disabled then the event
        /// will be discarded.
        /// </p>
        /// </remarks>
        /// <param name="eventGroup">
        /// Group of events to enable.
        /// </param>
        public void Enable(EventGroups eventGroup)
        {
            // An unrecognised group is ignored.
            switch (eventGroup)
            {
                case EventGroups.AllEvents:
                    this.AllEventsEnabled = true;
                    return;
                case EventGroups.BeforeEvents:
                    this.SetEnabled(this.BeforeEvents, true);
                    return;
                case EventGroups.AfterEvents:
                    this.SetEnabled(this.AfterEvents, true);
                    return;
            }
        }

        /// <summary>
        /// Disables the events in the specified <see cref="EventGroups"/>
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Events that are enabled will be fired when the event occurs. If their events are disabled then the event
        /// will be discarded.
        /// </p>
        /// </remarks>
        /// <param name="eventGroup">
        /// Group of events to disable.
        /// </param>
        public void Disable(EventGroups eventGroup)
        {
            switch (eventGroup)
            {
                case EventGroups.AllEvents:
                    this.AllEventsEnabled = false;
                    return;
                case EventGroups.BeforeEvents:
                    this.SetEnabled(this.BeforeEvents, false);
                    return;
                case EventGroups.AfterEvents:
                    this.SetEnabled(this.AfterEvents, false);
                    return;
            }
        }

        #endregion Public / Protected Methods

        #region Internal Methods

        internal void IncrementInProgress(UltraNavigationBarEventIds eventId)
        {
            base.IncrementInProgress((int)eventId);
        }

        internal void DecrementInProgress(UltraNavigationBarEventIds eventId)
        {
            base.DecrementInProgress((int)eventId);
        }

        /// <summary>
        /// Firing depends only on the per-event enabled flag.
        /// </summary>
        internal bool CanFireEvent(UltraNavigationBarEventIds eventId)
        {
            return this.IsEnabled(eventId);
        }

        /// <summary>
        /// The order matters. A disabled or undefined id returns before the in-progress count is
        /// raised, so InProgress never reports an event that was not dispatched.
        /// </summary>
        internal void FireEvent(UltraNavigationBarEventIds id, EventArgs e)
        {
            if (!this.CanFireEvent(id))
                return;

            if (!Enum.IsDefined(typeof(UltraNavigationBarEventIds), id))
                return;

            // The count is raised before the handler runs, so code called from the handler sees
            // InProgress(id) as true.
            this.IncrementInProgress(id);

            try
            {
                // Each case casts e to its specific args type. An args object of the wrong type
                // throws InvalidCastException, but the finally block still lowers the count.
                switch (id)
                {
                    case UltraNavigationBarEventIds.ActionButtonClicked:
                        this.navigationBar.OnActionButtonClicked((ActionButtonEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.EnteringEditMode:
                        this.navigationBar.OnEnteringEditMode((CancelableEditModeEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.EnteredEditMode:
                        this.navigationBar.OnEnteredEditMode((EditModeEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.ExitingEditMode:
                        this.navigationBar.OnExitingEditMode((ExitingEditModeEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.ExitedEditMode:
                        this.navigationBar.OnExitedEditMode((EditModeEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.InitializeLocations:
                        this.navigationBar.OnInitializeLocations((InitializeLocationsEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.ActiveLocationChanging:
                        this.navigationBar.OnActiveLocationChanging((ActiveLocationChangingEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.ActiveLocationChanged:
                        this.navigationBar.OnActiveLocationChanged((ActiveLocationChangedEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.LocationExpanding:
                        this.navigationBar.OnLocationExpanding((LocationExpandingEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.LocationExpanded:
                        this.navigationBar.OnLocationExpanded((LocationExpandedEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.SelectedLocationChanging:
                        this.navigationBar.OnSelectedLocationChanging((SelectedLocationChangingEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.SelectedLocationChanged:
                        this.navigationBar.OnSelectedLocationChanged((SelectedLocationChangedEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.NavigationPathParseError:
                        this.navigationBar.OnNavigationPathParseError((NavigationPathParseErrorEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.LocationCollapsed:
                        this.navigationBar.OnLocationCollapsed((LocationCollapsedEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.LocationToolTipDisplaying:
                        this.navigationBar.OnLocationToolTipDisplaying((LocationToolTipDisplayingEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.ActionButtonToolTipDisplaying:
                        this.navigationBar.OnActionButtonToolTipDisplaying((ActionButtonToolTipDisplayingEventArgs)e);
                        break;
                    case UltraNavigationBarEventIds.PreviousLocationsDropDownButtonToolTipDisplaying:
                        this.navigationBar.OnPreviousLocationsDropDownButtonToolTipDisplaying((ToolTipDisplayingEventArgs)e);
                        break;
                }
            }
            finally
            {
                // Runs even when a handler throws, keeping the count balanced.
                this.DecrementInProgress(id);
            }
        }
        /// <summary>
        /// The event is raised first, so handlers can change DisplayErrorMessage and the message
        /// text before anything is shown. The message box is still shown, based on the args
        /// defaults, when the event itself is disabled.
        /// </summary>
        internal void FireNavigationPathParseErrorEvent(NavigationPathParseErrorEventArgs args)
        {
            this.FireEvent(UltraNavigationBarEventIds.NavigationPathParseError, args);

            if (args.DisplayErrorMessage)
            {
                Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(args.ErrorMessage,
                                                                             args.ErrorMessageCaption,
                                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                                             System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion Internal Methods

        #endregion Methods

        #region AfterEvents

        /// <summary>
        /// Array of events that comprise the EventGroup "AfterEvents". The list of events supported is the concatenation of the descriptions of the events listed below.
        /// </summary>
        /// <value>The id of all events that comprise the "AfterEvents"</value>
        public int[] AfterEvents
        {
            get
            {
                if (null == afterEvents)
                {
                    // After-events are the notifications raised once a change has happened.
                    // Enabling or disabling this group changes each listed id.
                    afterEvents = new int[]
                        {
                            (int)UltraNavigationBarEventIds.EnteredEditMode,
                            (int)UltraNavigationBarEventIds.ExitedEditMode,
                            (int)UltraNavigationBarEventIds.EnteredEditMode,
                            (int)UltraNavigationBarEventIds.ActiveLocationChanged,
                            (int)UltraNavigationBarEventIds.LocationExpanded,
                            (int)UltraNavigationBarEventIds.SelectedLocationChanged
                        };
                }
                return afterEvents;
            }
        }
        #endregion AfterEvents

        #region BeforeEvents

        /// <summary>
        /// Array of events that comprise the EventGroup "BeforeEvents". The list of events supported is the concatenation of the descriptions of the events listed below.
        /// </summary>
        /// <value>The id of all events that comprise the "BeforeEvents"</value>
        public int[] BeforeEvents
        {
            get
            {
                if (null == beforeEvents)
                {
                    // Before-events are the cancelable or adjustable notifications, including the
                    // three tooltip-displaying events. Disabling this group suppresses all of
                    // them.
                    beforeEvents = new int[]
                        {
                            (int)UltraNavigationBarEventIds.EnteringEditMode,
                            (int)UltraNavigationBarEventIds.ExitingEditMode,
                            (int)UltraNavigationBarEventIds.EnteringEditMode,
                            (int)UltraNavigationBarEventIds.ActiveLocationChanging,
                            (int)UltraNavigationBarEventIds.LocationExpanding,
                            (int)UltraNavigationBarEventIds.SelectedLocationChanging,
                            (int)UltraNavigationBarEventIds.LocationToolTipDisplaying,
                            (int)UltraNavigationBarEventIds.ActionButtonToolTipDisplaying,
                            (int)UltraNavigationBarEventIds.PreviousLocationsDropDownButtonToolTipDisplaying
                        };
                }

                return beforeEvents;
            }
        }
        #endregion BeforeEvents
    }
}
