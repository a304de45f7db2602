using Infragistics.Shared;
using System.Runtime.Remoting;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarEventManager

	/// <summary>
	/// UltraExplorerBarEventManager.
	/// </summary>
	public class UltraExplorerBarEventManager : Infragistics.Shared.EventManagerBase
	{
		/// <summary>
		/// The owning bar is passed in and kept as given; the constructor does not check it for
		/// null.
		/// </summary>
		private UltraExplorerBar		explorerBar = null;	// control that owns this manager object
		/// <summary>
		/// Static and lazily built, so every manager instance shares one array of before-event ids.
		/// </summary>
		private static int[]			beforeEventIndexes = null;
		private static int[]			afterEventIndexes = null;


		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="UltraExplorerBarEventManager"/>.
		/// </summary>
		public UltraExplorerBarEventManager( UltraExplorerBar explorerBar ) : base( 66 ) 
		{
			this.explorerBar = explorerBar;
		}

		#endregion //Constructor

		#region Properties

		#region ExplorerBar

		internal UltraExplorerBar ExplorerBar
		{
			get{ return this.explorerBar; }
		}

		#endregion //ExplorerBar

		#region AfterEventIndexes

		private int[] AfterEventIndexes
		{
			get
			{
				// Built on first use; the check is not locked, so two threads may each build an
				// array, and the last one is kept.
				if ( null == afterEventIndexes )
					afterEventIndexes = new int[] { 
													  (int)UltraExplorerBarEventIds.ActiveGroupChanged,
													  (int)UltraExplorerBarEventIds.ActiveItemChanged,
													  (int)UltraExplorerBarEventIds.GroupAdded,
													  (int)UltraExplorerBarEventIds.GroupCollapsed,
													  (int)UltraExplorerBarEventIds.GroupEnteredEditMode,
													  (int)UltraExplorerBarEventIds.GroupMoved,
													  (int)UltraExplorerBarEventIds.GroupExitedEditMode,
													  (int)UltraExplorerBarEventIds.GroupExpanded,
													  (int)UltraExplorerBarEventIds.GroupRemoved,

													  (int)UltraExplorerBarEventIds.ItemAdded,
													  (int)UltraExplorerBarEventIds.ItemCheckStateChanged,
													  (int)UltraExplorerBarEventIds.ItemEnteredEditMode,
													  (int)UltraExplorerBarEventIds.ItemMoved,
													  (int)UltraExplorerBarEventIds.ItemExitedEditMode,
													  (int)UltraExplorerBarEventIds.ItemRemoved,

													  (int)UltraExplorerBarEventIds.SelectedGroupChanged,

													  (int)UltraExplorerBarEventIds.NavigationPaneCollapsed,
													  (int)UltraExplorerBarEventIds.NavigationPaneExpanded,
													  (int)UltraExplorerBarEventIds.NavigationPaneFlyoutClosed,
													  (int)UltraExplorerBarEventIds.GroupsCleared,
													};
				return afterEventIndexes;
			}
		}

		#endregion //AfterEventIndexes

		#region BeforeEventIndexes

		private int[] BeforeEventIndexes
		{
			get
			{
				// Lazily built like the after list; the same unlocked first-use rule applies.
				if ( null == beforeEventIndexes )
					beforeEventIndexes = new int[] { 
													   (int)UltraExplorerBarEventIds.ActiveGroupChanging,
													   (int)UltraExplorerBarEventIds.ActiveItemChanging,
													   (int)UltraExplorerBarEventIds.ContextMenuInitializing,
													   (int)UltraExplorerBarEventIds.GroupAdding,
													   (int)UltraExplorerBarEventIds.GroupCollapsing,
													   (int)UltraExplorerBarEventIds.GroupEnteringEditMode,
													   (int)UltraExplorerBarEventIds.GroupExitingEditMode,
													   (int)UltraExplorerBarEventIds.GroupMoving,
													   (int)UltraExplorerBarEventIds.GroupExpanding,
													   (int)UltraExplorerBarEventIds.GroupRemoving,

													   (int)UltraExplorerBarEventIds.ItemAdding,
													   (int)UltraExplorerBarEventIds.ItemCheckStateChanging,
													   (int)UltraExplorerBarEventIds.ItemEnteringEditMode,
													   (int)UltraExplorerBarEventIds.ItemExitingEditMode,
													   (int)UltraExplorerBarEventIds.ItemMoving,
													   (int)UltraExplorerBarEventIds.ItemRemoving,

													   // Navigation pane events.
													   //
													   (int)UltraExplorerBarEventIds.NavigationContextMenuInitializing,
													   (int)UltraExplorerBarEventIds.NavigationPaneOptionsDialogDisplaying,
													   (int)UltraExplorerBarEventIds.NavigationPaneCollapsing,

													   (int)UltraExplorerBarEventIds.SelectedGroupChanging,

													   (int)UltraExplorerBarEventIds.NavigationPaneExpanding,
													   (int)UltraExplorerBarEventIds.NavigationPaneFlyoutDisplaying,
													   (int)UltraExplorerBarEventIds.GroupsClearing,
													};
				return beforeEventIndexes;
			}
		}

		#endregion //BeforeEventIndexes

		#endregion //Properties		

		#region Methods

                #region Public Methods

		#region InProgress

		/// <summary>
		/// Checks whether the specified event has been fired but the execution of the handlers is still in progress.
		/// </summary>
		/// <param name="eventid">Event whose state is to be checked.</param>
		/// <returns>True if the event has been fired and is still being fired in which case this returns true. Returns false otherwise.</returns>
		public bool InProgress( UltraExplorerBarEventIds eventid )
		{
			// The id is cast to int, so it must match how the base class counts in-progress calls.
			return base.InProgress( (int)eventid );
		}

		#endregion //InProgress

		#region IsEnabled

		/// <summary>
		/// Checks whether an event is enabled. If the event is disabled the listeners won't get notified when the event is fired.
		/// </summary>
		/// <param name="eventid">Event whose enabled state is to be checked.</param>
		/// <returns>True if the event is enabled and false otherwise on which the listeners don't get notified when the event is fired.</returns>
		public bool IsEnabled( UltraExplorerBarEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Sets whether the event is enabled. If the event is disabled the listeners won't get notified when the event is fired.
		/// </summary>
		/// <param name="eventid">Events to be enabled / disabled.</param>
		/// <param name="enabled">Whether the events are to be enabled or disabled.</param>
		public void SetEnabled( UltraExplorerBarEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Checks whether a group of events are enabled as whole. Returns false if any single event in the group is disabled.
		/// </summary>
		/// <param name="group">Event group.</param>
		/// <returns>True if all events are enabled and false otherwise.</returns>
		/// <seealso cref="UltraExplorerBarEventGroups">UltraExplorerBarEventGroups Enumeration</seealso>
		/// <seealso cref="UltraExplorerBar"/>
		public bool IsEnabled( UltraExplorerBarEventGroups group )
		{
			// Groups map onto the same per-event flags, so switching a group also changes the
			// single events inside it.
			switch ( group )
			{
				case UltraExplorerBarEventGroups.AllEvents:
					// All events uses the base class master switch, not the before and after
					// lists.
					return this.AllEventsEnabled;
				case UltraExplorerBarEventGroups.BeforeEvents:
					return this.IsEnabled( this.BeforeEventIndexes );
				case UltraExplorerBarEventGroups.AfterEvents:
					return this.IsEnabled( this.AfterEventIndexes );
				default:
					// An unknown group is reported as disabled.
					return false;
			}
		}

		/// <summary>
		/// Sets whether an event is enabled or disabled.
		/// </summary>
		/// <param name="group">Event group.</param>
		/// <param name="enabled">Whether to enable the entire group.</param>
		/// <seealso cref="UltraExplorerBarEventGroups">UltraExplorerBarEventGroups Enumeration</seealso>
		/// <seealso cref="UltraExplorerBar"/>
		public void SetEnabled( UltraExplorerBarEventGroups group, bool enabled )
		{
			// An unknown group does nothing, with no exception.
			switch ( group )
			{
				case UltraExplorerBarEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
				case UltraExplorerBarEventGroups.BeforeEvents:
					this.SetEnabled( this.BeforeEventIndexes, enabled );
					break;
				case UltraExplorerBarEventGroups.AfterEvents:
					this.SetEnabled( this.AfterEventIndexes, enabled );
					break;
			}
		}

		#endregion //IsEnabled

			#endregion //Public Methods

			#region Internal Methods

		#region CanFireEvent

		/// <summary>
		/// Firing depends only on the enabled flag; events still in progress are not checked here.
		/// </summary>
		internal bool CanFireEvent( UltraExplorerBarEventIds eventid )
		{
			return this.IsEnabled( eventid );
		}

		#endregion //CanFireEvent

		#region DecrementInProgress

		/// <summary>
		/// Decrements the internal counter that's used to track nested calls for the specific event.
		/// </summary>
		/// <param name="eventid">Event for which to decrement the counter.</param>
		/// <seealso cref="IncrementInProgress"/>
		internal void DecrementInProgress( UltraExplorerBarEventIds eventid )
		{
			// Must be paired with IncrementInProgress for the same id, or InProgress stays stuck
			// true.
			base.DecrementInProgress( (int)eventid );
		}

		#endregion //DecrementInProgress

		#region IncrementInProgress

		/// <summary>
		/// Increments the internal counter that's used to track nested calls for the specific event.
		/// </summary>
		/// <param name="eventid">Event for which to increment the counter.</param>
		/// <seealso cref="DecrementInProgress"/>
		internal void IncrementInProgress( UltraExplorerBarEventIds eventid )
		{
			// Each call must be balanced by a DecrementInProgress, normally in a finally block
			// around the handlers.
			base.IncrementInProgress( (int)eventid );
		}

		#endregion //IncrementInProgress

			
			#endregion //Internal Methods

		#endregion //Methods
	}

	#endregion //UltraExplorerBarEventManager
}
