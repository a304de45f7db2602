using System;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The TreeEventManager class which is used to manage whether events should be fired.
	/// </summary>
	/// <remarks>
	/// <p class="body">There are certain situations wherein you may wish to disable the firing of certain <see cref="UltraTree"/> events.
	/// The <see cref="TreeEventManager"/> class allows you to set enabled states of tree events individually
	/// and by group. All events are enabled by default.</p>
	/// <p class="note">
	/// <b>Note: </b>If you disable an event, any code you have in the event handler 
	///    for that event will not be executed when the event is internally fired by the <b>UltraTree</b>.</p>
	/// </remarks>
	/// <seealso cref="UltraTree.EventManager"/>
	/// <seealso cref="EventGroups"/>
	/// <seealso cref="TreeEventIds"/>
	[Serializable()]
	public class TreeEventManager : EventManagerBase
	{
		/// <summary>
		/// Wraps EventManagerBase with TreeEventIds and EventGroups overloads.
		/// </summary>
		private UltraTree	tree;

		// Both the BeforeEvent array and the AfterEvent arrays
		// contain indexes that map into the EventEnabled and 
		// InProgress arrays (both contain an element for each
		// event defined on the tree).  Therefore if we find 
		// that a given event's index, we can find the 
		// corresponding Before and After counterpart, so we
		// never have to add more info to these arrays, just
		// look up (or set) the state of the others.
		//
		private static int[] beforeEventIndexes = null;
		/// <summary>
		/// Both arrays are static and built on first use, so they are shared by every tree
		/// instance.
		/// </summary>
		private static int[] afterEventIndexes = null;

		
		/// <summary>
		/// <p class="body">Initializes a new TreeEventManager instance.</p>
		/// <p class="note">
		/// <b>Note: </b>This object is not intended to be instantiated; it is created internally by the UltraTree.
		/// </p>
		/// </summary>
		/// <param name="tree">The UltraTree.</param>
		/// <seealso cref="UltraTree.EventManager"/>
		public TreeEventManager( UltraTree tree ) : base( 70 )
		{
			this.tree = tree;
		}

		/// <summary>
		/// Returns an instance of the <see cref="UltraTree"/>.
		/// </summary>
		internal UltraTree Tree
		{
			get
			{
				return this.tree;
			}
		}

		#region InProgress

		/// <summary>
		/// Indicates whether a given event is in progress.
		/// </summary>
		/// <param name="eventid">The EventId whose state you wish to determine.</param>
		/// <returns>True if the specified event is in progress, otherwise false.</returns>
		/// <remarks>
		/// <p class="body">Returns true if the tree is currently in the middle of
		/// firing an event and the handler that was called has yet to return.
		/// In order for InProgress to return true, potentially two things must occur:</p>
		/// <ol>
		/// <li>you must set the event's Enabled state to True - see <see cref="IsEnabled(TreeEventIds)"/></li>
		/// <li>the event must actually be fired - see <see cref="SetEnabled(TreeEventIds, bool)"/></li>
		/// </ol>
		/// <p class="double">By default, the <see cref="UltraTree"/> sets these properties automatically,
		/// and you cannot do so yourself - this is done to ensure that reentrancy does not occur for events.
		/// </p>
		/// <p class="note">
		/// <b>Note: </b>You can exclude an event from influencing the InProgress state 
		/// if its Enabled state is False.
		/// </p>
		/// </remarks>
		/// <seealso cref="IsEnabled(TreeEventIds)"/>
		/// <seealso cref="SetEnabled(TreeEventIds, bool)"/>
		/// <seealso cref="TreeEventIds"/>
		public bool InProgress( TreeEventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		#endregion

		#region IsEnabled

		/// <summary>
		/// Gets or sets a value indicating whether an individual event is enabled.
		/// </summary>
		/// <param name="eventid">The Id of the event whose enabled state you wish to set.  (See <see cref="TreeEventIds"/> for valid values.)</param>
		/// <remarks>
		/// <p class="body">If disabled, an event will be completely ignored - 
		/// events will be ignored regardless of user input or method calls.
		/// If an event is disabled, any code that you had written in the handler 
		/// for the disabled event will be ignored.</p>
		/// <p class="note">
		/// <b>Note: </b>Events are enabled by default.</p>
		/// </remarks>
		/// <seealso cref="TreeEventIds"/>
		public bool IsEnabled( TreeEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		/// <summary>
		/// Gets or sets a value indicating whether an individual event is enabled.
		/// </summary>
		/// <param name="eventid">The name of the event whose enabled state you wish to set.  (See <see cref="TreeEventIds"/> for valid values.)</param>
		/// <param name="enabled">Whether to enable or disable the handling of the event.</param>
		/// <remarks>
		/// <p class="body">If disabled, an event will be completely ignored - 
		/// events will be ignored regardless of user input or method calls.
		/// If an event is disabled, any code that you had written in the handler 
		/// for the disabled event will be ignored.</p>
		/// <p class="note">
		/// <b>Note: </b>Events are enabled by default.</p>
		/// </remarks>
		/// <seealso cref="IsEnabled(TreeEventIds)"/>
		/// <seealso cref="EventGroups"/>
		public void SetEnabled( TreeEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		/// <summary>
		/// Gets or sets a value indicating whether an entire group of related events are enabled.
		/// </summary>
		/// <param name="group">An element from the <see cref="EventGroups"/> enumeration, indicating the group of events to enable or disable.</param>
		/// <returns>A value indicating whether the specified event group is enabled.</returns>
		public bool IsEnabled( EventGroups group )
		{
			switch( group )
			{
				case EventGroups.AllEvents:
					return this.AllEventsEnabled;

				case EventGroups.BeforeEvents:
					return this.IsEnabled( this.BeforeEventIndexes );

				case EventGroups.AfterEvents:
					return this.IsEnabled( this.AfterEventIndexes );
			}
			// An EventGroups value that is not handled reads as disabled, and SetEnabled ignores
			// it.
			return false;
		}

		/// <summary>
		/// Gets or sets a value indicating whether an entire group of related events are enabled.
		/// </summary>
		/// <param name="group">An element from the <see cref="EventGroups"/> enumeration, indicating the group of events to enable or disable.</param>
		/// <param name="enabled">Whether to enable or disable the handling of all the events specified in <i>group</i>.</param>
		/// <seealso cref="IsEnabled(EventGroups)"/>
		public void SetEnabled( EventGroups group, bool enabled )
		{
			switch( group )
			{
				case EventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;

				case EventGroups.BeforeEvents:
					this.SetEnabled( this.BeforeEventIndexes, enabled );
					break;

				case EventGroups.AfterEvents:
					this.SetEnabled( this.AfterEventIndexes, enabled );
					break;
			}
		}

		private int[] AfterEventIndexes
		{
			get
			{
				if ( afterEventIndexes == null )
				{
					// Each After entry sits at the same position as its Before counterpart, so the
					// two arrays must be kept in step.
					afterEventIndexes = new int[] {
													  (int)TreeEventIds.AfterActiveNodeChanged,
													  (int)TreeEventIds.AfterCheck,
													  (int)TreeEventIds.AfterCollapse,
													  (int)TreeEventIds.AfterExitEditMode,
													  (int)TreeEventIds.AfterLabelEdit,
													  (int)TreeEventIds.AfterSelect,
													  (int)TreeEventIds.AfterExpand,
													  (int)TreeEventIds.AfterDataNodesCollectionPopulated,
													  (int)TreeEventIds.AfterNodesDeleted,
													  (int)TreeEventIds.AfterPerformAction,
													  (int)TreeEventIds.AfterSortChange,
													  (int)TreeEventIds.AfterColumnMoved,
													  (int)TreeEventIds.AfterNodeLayoutItemResize
												  };
				}
				return afterEventIndexes;
			}
		}

		private int[] BeforeEventIndexes
		{
			get
			{
				if ( beforeEventIndexes == null )
				{
					beforeEventIndexes = new int[] {
													   (int)TreeEventIds.BeforeActiveNodeChanged,
													   (int)TreeEventIds.BeforeCheck,
													   (int)TreeEventIds.BeforeCollapse,
													   (int)TreeEventIds.BeforeExitEditMode,
													   (int)TreeEventIds.BeforeLabelEdit,
													   (int)TreeEventIds.BeforeSelect,
													   (int)TreeEventIds.BeforeExpand,
													   (int)TreeEventIds.BeforeDataNodesCollectionPopulated,
													   (int)TreeEventIds.BeforeNodesDeleted,
													   (int)TreeEventIds.BeforePerformAction,
													   (int)TreeEventIds.BeforeSortChange,
													   (int)TreeEventIds.BeforeColumnMoved,
													   (int)TreeEventIds.BeforeNodeLayoutItemResize
												   };
				}
				return beforeEventIndexes;
			}
		}

		#endregion

		#region Private/Internal

		#region IncrementInProgress

		/// <summary>
		/// Each IncrementInProgress must be paired with a DecrementInProgress, or InProgress stays
		/// true.
		/// </summary>
		internal void IncrementInProgress( TreeEventIds eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}
	
		#endregion

		#region DecrementInProgress

		internal void DecrementInProgress( TreeEventIds eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}
		
		#endregion

		#region CanFireEvent
		
		/// <summary>
		/// Determines if the specified event can be fired based on its current enabled state.
		/// </summary>
		/// <param name="eventid">The id of the event whose enabled state you wish to check.</param>
		/// <returns>Indicates if the event can be fired based on its current state.</returns>
		internal bool CanFireEvent( TreeEventIds eventid )
		{
			// Only the enabled state is checked here, so an event already in progress can still
			// fire again.
			return this.IsEnabled( eventid );
		}
		#endregion		

		#endregion

	}
	
}
