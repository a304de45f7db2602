namespace Infragistics.Win.UltraWinListView
{
    using System;
    using Infragistics.Shared;

    /// <summary>
    /// </summary>
	public class UltraListViewEventManager : EventManagerBase
	{
		#region Private Members

		// cached arrays
		private static int[] beforeEvents = null;
		/// <summary>
		/// These group arrays are static and built on first use, so all instances share them. They
		/// hold event id values cast to int.
		/// </summary>
		private static int[] afterEvents	= null;

		private UltraListView listView;

		#endregion Private Members

		#region Consts

        /// <summary>
        /// Keys for the control's event handler list. Each is compared by reference identity, so a
        /// new object gives every event its own key.
        /// </summary>
        internal static readonly object	EVENT_MOUSEENTERELEMENT			= new object();
        internal static readonly object	EVENT_MOUSELEAVEELEMENT			= new object();
        internal static readonly object EVENT_ITEMACTIVATED             = new object();
        internal static readonly object EVENT_ITEMACTIVATING            = new object();
        internal static readonly object EVENT_ITEMSELECTIONCHANGING     = new object();
        internal static readonly object EVENT_ITEMSELECTIONCHANGED      = new object();
        internal static readonly object EVENT_ITEMCHECKSTATECHANGING    = new object();
        internal static readonly object EVENT_ITEMCHECKSTATECHANGED     = new object();
        internal static readonly object EVENT_ITEMDOUBLECLICK           = new object();
        internal static readonly object EVENT_ITEMENTERINGEDITMODE      = new object();
        internal static readonly object EVENT_ITEMENTEREDEDITMODE       = new object();
        internal static readonly object EVENT_ITEMEXITINGEDITMODE       = new object();
        internal static readonly object EVENT_ITEMEXITEDEDITMODE        = new object();
        internal static readonly object EVENT_TOOLTIPDISPLAYING         = new object();
        internal static readonly object EVENT_VIEWCHANGED               = new object();
        internal static readonly object EVENT_COLUMNMOVING              = new object();
        internal static readonly object EVENT_COLUMNMOVED               = new object();
        internal static readonly object EVENT_COLUMNRESIZING            = new object();
        internal static readonly object EVENT_COLUMNRESIZED             = new object();
        internal static readonly object EVENT_EDITERROR                 = new object();
        internal static readonly object EVENT_COLUMNSORTING             = new object();
        internal static readonly object EVENT_COLUMNSORTED              = new object();

		#endregion Consts

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraListViewEventManager class.
		/// </summary>
		/// <param name="listView"></param>
		public UltraListViewEventManager( UltraListView listView ) : 
            base( 31 )
		{
			this.listView = listView;
		}

		#endregion Constructor

		#region Properties

		#region Control

        internal UltraListView Control
        {
            get { return this.listView; }
        }

		#endregion Control

		#endregion Properties

		#region Methods

		#region Public Methods

		#region InProgress

        /// <summary>
		/// Returns a boolean value indicating if the event is currently being fired.
		/// </summary>
		/// <param name="eventId">id for event</param>
		/// <returns></returns>
		/// To determine if a given event is in progress, you can use the
		/// <classmethod>InProgress</classmethod> methods of UltraListViewEventManager supplying
		/// the id of the event in question.
        public bool InProgress( UltraListViewEventIds eventId )
        {
            // The count goes up and down around each firing in FireEvent, so this is true for the
            // whole time a handler runs, nested calls included.
            return base.InProgress( (int)eventId );
        }

        #endregion InProgress
        
        #region IsEnabled

		/// <summary>
		///		gets the enabled/disabled state of an event
		/// </summary>
		/// <param name="eventId">id of the event to return the enabled state of.</param>
		/// <returns>(true | false) indicating the enabled state of the specified event.</returns>
		/// The IsEnabled method allows you to determine if an event is currently enabled or disabled. The
		/// Boolean value it returns indicates the event's enabled status. 
		/// <br /><br />
		/// <b>Example:</b>
		/// <p />
		/// This code will determine if the MouseEnterElement event 
		/// is currently enabled.
		/// <p />
		/// UltraListViewEventManager.IsEnabled(UltraListViewEventIds.MouseEnterElement);
		/// <p />
		/// (Visual Basic code)
		/// <p />
		/// UltraListViewEventManager.IsEnabled(UltraListViewEventIds.MouseEnterElement)
		/// 
		public bool IsEnabled(UltraListViewEventIds eventId)
		{
			return base.IsEnabled((int)eventId);
		}

        #endregion IsEnabled        
        
        #region Enable

        /// <summary>
        ///		Enables the specified event
        /// </summary>
        /// <param name="eventId">id of the event to enable</param>
        /// The Enable method allows you control individual events that will be fired.
        /// When an event is disabled the associated event will not be fired.
        /// <p />
        /// <b>Example:</b>
        /// <p />
        /// This code will enable the MouseEnterElement event.
        /// <p />
        /// UltraListViewEventManager.Enable(UltraListViewEventIds.MouseEnterElement);
        /// (Visual Basic Code)
        /// <p />
        /// UltraListViewEventManager.Enable (UltraListViewEventIds.MouseEnterElement)
        /// <p />
        public void Enable(UltraListViewEventIds eventId) 
        {   
            SetEnabled ((int)eventId, true);
        }

        #endregion Enable

        #region Disable

        /// <summary>
        ///		Disables the specified event
        /// </summary>
        /// <param name="eventId">id of the event to disable</param>
        /// The Disable method is used in to prevent the firing of an given event.
        /// <p />
        /// <b>Example:</b>
        /// <p />
        /// This code will disable the MouseLeaveElement event.
        /// <p />
        /// UltraListViewEventManager.Disable(UltraListViewEventIds.MouseLeaveElement);
        /// <p />
        /// (Visual Basic code)
        /// <p />
        /// UltraListViewEventManager.Disable (UltraListViewEventIds.MouseLeaveElement)
        public void Disable(UltraListViewEventIds eventId) 
        {
            SetEnabled ((int)eventId, false);
        }   
        
		#endregion Disable

		#region IsEnabled

		/// <summary>
		/// 	gets the enabled/disabled state of a group of events
		/// </summary>
		/// <param name="eventGroup">event group</param>
		/// <returns>(true | false) indicating the enabled state of the event group</returns>
		/// The IsEnabled method allows you to determine if an event group is currently enabled or disabled. The
		/// Boolean value it returns indicates the enabled status of the group in its entirety. 
		/// <br /><br />
		/// <b>Example:</b>
		/// <p />
		/// This code will determine if the entire BeforeEvents group is currently enabled.
		/// <p />
		/// UltraListViewEventManager.IsEnabled(UltraListViewEventManager.EventGroups.BeforeEvents) 
		/// <p />
		/// (Visual Basic code)
		/// <p />
		/// UltraListViewEventManager.IsEnabled(UltraListViewEventManager.EventGroups.BeforeEvents)
		/// 
		public bool IsEnabled(EventGroups eventGroup) 
		{
			switch( eventGroup )
			{
				case EventGroups.AllEvents:
					// The AllEvents switch on the base class can block every event, whatever the
					// per-event flags say.
					return AllEventsEnabled;
				case EventGroups.BeforeEvents:
					return IsEnabled(BeforeEvents);
				case EventGroups.AfterEvents:
					return IsEnabled(AfterEvents);
				default:
					// must not have been a valid value
					break;
			}

			// An undefined group value reads as disabled.
			return false;
		}

		#endregion IsEnabled        
        
        #region Enable

		/// <summary>
		///		enables the specified group of events
		/// </summary>
		/// <param name="eventGroup">event group</param>
		/// The Enable method allows you control automatically enable/disable entire group of events. When an event group
		/// is disabled all events part of that group will not be fired.
		/// <p />
		/// <b>Example:</b>
		/// <p />
		/// This code will enable the entire BeforeEvents group.
		/// <p />
		/// UltraListViewEventManager.Enable(UltraListViewEventManager.EventGroups.BeforeEvents);
		/// <p />
		/// (Visual Basic code)
		/// <p />
		/// UltraListViewEventManager.Enable(UltraListViewEventManager.EventGroups.BeforeEvents)
		public void Enable(EventGroups eventGroup)
		{
			switch( eventGroup )
			{
				case EventGroups.AllEvents:
					AllEventsEnabled = true;
					break;
				case EventGroups.BeforeEvents:
					SetEnabled(BeforeEvents, true);
					break;

				case EventGroups.AfterEvents:
					SetEnabled(AfterEvents, true);
					break;
				default:
					// An undefined group is ignored, and no state changes.
					break;
			}
		}

		#endregion Enable

		#region Disable

		/// <summary>
		///		disables the specified group of events
		/// </summary>
		/// <param name="eventGroup">event group</param>
		/// The Disable method allows you control automatically enable/disable entire group of events. When an event group
		/// is disabled all events part of that group will not be fired.
		/// <p />
		/// <b>Example:</b>
		/// <p />
		/// This code will disable the entire BeforeEvents group.
		/// <p />
		/// UltraListViewEventManager.Disable(UltraListViewEventManager.EventGroups.BeforeEvents);
		/// <p />
		/// (Visual Basic code)
		/// <p />
		/// UltraListViewEventManager.Disable(UltraListViewEventManager.EventGroups.BeforeEvents)
		public void Disable(EventGroups eventGroup)
		{
			switch( eventGroup )
			{
				case EventGroups.AllEvents:
					AllEventsEnabled = false;
					break;
				case EventGroups.BeforeEvents:
					SetEnabled(BeforeEvents, false);
					break;

				case EventGroups.AfterEvents:
					SetEnabled(AfterEvents, false);
					break;
				default:
					break;
			}
		}   
        
		#endregion Disable		
	    	
		#endregion Public Methods

		#region Internal Methods

		#region IncrementInProgress
        internal void IncrementInProgress(UltraListViewEventIds eventId) 
        {
            base.IncrementInProgress((int)eventId);
        }
        #endregion IncrementInProgress
	    
        #region DecrementInProgress
        internal void DecrementInProgress(UltraListViewEventIds eventId) 
        {
            base.DecrementInProgress((int)eventId);
        }
        #endregion DecrementInProgress
       
        #region CanFireEvent

        internal bool CanFireEvent(UltraListViewEventIds eventId) 
        {
            // No event is raised once the control is being disposed, whatever the enable flags
            // say.
            if (this.listView.IsDisposingOrDisposed)
                return false;

            return IsEnabled(eventId);
        }

		#endregion CanFireEvent

		#region FireEvent

		/// <summary>
		///		Fires one of the control's events
		/// </summary>
		/// <param name="id">The event to fire</param>
		/// <param name="e">Data for the event</param>
		/// Note that the EventArgs object being passed to the FireEvent method must be of the correct type
		/// in order for the firing of the event to be caught properly.
		internal void FireEvent(UltraListViewEventIds id, EventArgs e)
		{
			// The checks run in this order: dispose state and enable flag first, then whether the
			// id is defined. An undefined id is dropped silently instead of reaching the switch.
			if (!CanFireEvent(id) )
            {
                return;
			}

            if ( false == System.Enum.IsDefined( typeof(UltraListViewEventIds), id ) )
            {
                return;
            }

			// Increment happens before the switch, and the finally block always decrements it, so
			// a handler that throws does not leave the event marked as in progress.
			IncrementInProgress(id);
            
			try
			{
				// Each case casts e to the args type of its event. Passing the wrong type throws
				// InvalidCastException, after the in-progress count has been restored.
				// ItemDoubleClick and ViewChanged are in neither group, so only AllEvents affects
				// them.
				switch (id)
				{
				case UltraListViewEventIds.ItemActivated:
					this.listView.OnItemActivated((ItemActivatedEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemActivating:
					this.listView.OnItemActivating((ItemActivatingEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemSelectionChanging:
					this.listView.OnItemSelectionChanging((ItemSelectionChangingEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemSelectionChanged:
					this.listView.OnItemSelectionChanged((ItemSelectionChangedEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemDoubleClick:
					this.listView.OnItemDoubleClick((ItemDoubleClickEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemEnteredEditMode:
					this.listView.OnItemEnteredEditMode((ItemEnteredEditModeEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemEnteringEditMode:
					this.listView.OnItemEnteringEditMode((ItemEnteringEditModeEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemExitedEditMode:
					this.listView.OnItemExitedEditMode((ItemExitedEditModeEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemExitingEditMode:
					this.listView.OnItemExitingEditMode((ItemExitingEditModeEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemCheckStateChanged:
					this.listView.OnItemCheckStateChanged((ItemCheckStateChangedEventArgs)e)
						;break;
				case UltraListViewEventIds.ItemCheckStateChanging:
					this.listView.OnItemCheckStateChanging((ItemCheckStateChangingEventArgs)e)
						;break;
				case UltraListViewEventIds.ToolTipDisplaying:
					this.listView.OnToolTipDisplaying((ToolTipDisplayingEventArgs)e)
						;break;
				case UltraListViewEventIds.ViewChanged:
					this.listView.OnViewChanged(e)
						;break;
				case UltraListViewEventIds.ColumnMoving:
					this.listView.OnColumnMoving((ColumnMovingEventArgs)e)
						;break;
				case UltraListViewEventIds.ColumnMoved:
					this.listView.OnColumnMoved((ColumnMovedEventArgs)e)
						;break;
				case UltraListViewEventIds.ColumnResizing:
					this.listView.OnColumnResizing((ColumnResizingEventArgs)e)
						;break;
				case UltraListViewEventIds.ColumnResized:
					this.listView.OnColumnResized((ColumnResizedEventArgs)e)
						;break;
				case UltraListViewEventIds.EditError:
					this.listView.OnEditError((EditErrorEventArgs)e);
					break;
				case UltraListViewEventIds.ColumnSorting:
					this.listView.OnColumnSorting((ColumnSortingEventArgs)e);
					break;
				case UltraListViewEventIds.ColumnSorted:
					this.listView.OnColumnSorted((ColumnSortedEventArgs)e);
					break;
				}
			}
			finally
			{
				DecrementInProgress(id);
			}
		}

		#endregion FireEvent		

		#endregion Internal Methods	

		#endregion Methods

        #region Events

        #region AfterEvents

        /// <summary>
        /// Returns event ids for events in the AfterEvents group.
        /// </summary>
        public int[] AfterEvents
        {
            get
            {
                // The same cached array is returned every time, so a caller that changes its
                // contents changes the group for every list view.
                if (null == afterEvents)
                    afterEvents = new int[] {   
                                            (int)UltraListViewEventIds.ItemActivated,
                                            (int)UltraListViewEventIds.ItemCheckStateChanged,
                                            (int)UltraListViewEventIds.ItemEnteredEditMode,
                                            (int)UltraListViewEventIds.ItemExitedEditMode,
                                            (int)UltraListViewEventIds.ItemSelectionChanged,
                                            (int)UltraListViewEventIds.ColumnMoved,
                                            (int)UltraListViewEventIds.ColumnResized,
                                            (int)UltraListViewEventIds.ColumnSorted
                                            };
                return afterEvents;

            } 
        }
		#endregion AfterEvents

		#region BeforeEvents

        /// <summary>
        /// Returns event ids for events in the BeforeEvents group.
        /// </summary>
        public int[] BeforeEvents
        {
            get
            {
                // ToolTipDisplaying is in this group because its args can be cancelled, even
                // though it has no matching after event.
                if (null == beforeEvents)
                    beforeEvents = new int[] {  (int)UltraListViewEventIds.ItemActivating,
                                            (int)UltraListViewEventIds.ItemCheckStateChanging,
                                            (int)UltraListViewEventIds.ItemEnteringEditMode,
                                            (int)UltraListViewEventIds.ItemExitingEditMode,
                                            (int)UltraListViewEventIds.ItemSelectionChanging,
                                            (int)UltraListViewEventIds.ToolTipDisplaying,
                                            (int)UltraListViewEventIds.ColumnMoving,
                                            (int)UltraListViewEventIds.ColumnResizing,
                                            (int)UltraListViewEventIds.ColumnSorting
                                            };
                return beforeEvents;

            } 
        }
        #endregion BeforeEvents        
	    
        #endregion Events
	}
}
