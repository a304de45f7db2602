using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides base class for 'standard event managers', which are typically used by
	/// a parent object to expose certain synchronization and suspension capabilities for
	/// events.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class is used to provide the common implementation for managing standard event suspensions and In Progress states which are exposed to the consuming application.</p>
	/// <p class="body">To use this class you can initialize it passing in an int specifying the initial event count (to optimize performance) or implement a property of type <see cref="EventManagerBase"/> to suspend or determine if a particular event type should be raised or processed. Then you can call <see cref="IncrementInProgress"/> to put a particular event into the InProgress state, <see cref="DecrementInProgress"/> to remove it from the In Progress state, or <see cref="InProgress"/> to determine whether or not a particular event is In Progress or <see cref="AllEventsEnabled"/> to enable or suspend all events being raised.</p>
	/// <seealso cref="EventManagerBase.AllEventsEnabled"/>
	/// </remarks>
	[ComVisible(false)]
	public abstract class EventManagerBase
	{		
		private BitArray eventEnabled;
		private short[] inProgressCount;
		
		#region Constructors		

		/// <summary>
		/// Creates a new instance of an event manager, specifying the number of events to be managed.
		/// </summary>
		/// <param name="eventCount">Number of events being managed.</param>
		protected EventManagerBase(int eventCount)
		{
			// Each event has a nesting counter, so calls may be nested. A short limits the depth
			// to 32767.
			this.inProgressCount = new short[eventCount];
			// Every event starts enabled.
			this.eventEnabled = new BitArray(eventCount, true);
		}
		#endregion Constructors

		#region Methods
		#region InProgress Methods (see remarks section)
		/// <summary>
		/// Returns if events of the specified type are in progress.
		/// </summary>
		/// <param name="eventIndex">Zero-based event index</param>
		/// <returns>True if the specified event has events in progress.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndex"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		protected bool InProgress(int eventIndex)
		{
			// The bound is the constructor's event count. Both arrays have that length.
			if (eventIndex < 0 || eventIndex >= this.inProgressCount.Length) 
				throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_4"), SR.GetString("LE_ArgumentOutOfRangeException_5"));

			return this.inProgressCount[eventIndex] > 0;
		}

		/// <summary>
		/// Increments the in progress count for the specified event.
		/// </summary>
		/// <param name="eventIndex">Zero-based event index</param>
        /// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndex"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		protected void IncrementInProgress(int eventIndex)
		{
			if (eventIndex < 0 || eventIndex >= this.inProgressCount.Length) 
				throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_6"), SR.GetString("LE_ArgumentOutOfRangeException_6"));

			// Every increment must be paired with a DecrementInProgress, or InProgress stays true
			// for that event.
			this.inProgressCount[eventIndex]++;
		}

		/// <summary>
		/// Decrements the in progress count for the specified event.
		/// </summary>
		/// <param name="eventIndex">Zero-based event index</param>
        /// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndex"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		protected void DecrementInProgress(int eventIndex)
		{
			if (eventIndex < 0 || eventIndex >= this.inProgressCount.Length) 
				throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_7"), SR.GetString("LE_ArgumentOutOfRangeException_7"));

			// Nothing stops the count from going below zero. A negative count makes InProgress
			// return false.
			this.inProgressCount[eventIndex]--;
		}
		#endregion InProgress Methods (see remarks section)

		#region Raise

		/// <summary>
		/// Calls <paramref name="raise"/> when the event with the index is enabled, counting the event in progress
		/// while it runs.
		/// </summary>
		internal void Raise(int eventIndex, Action raise)
		{
			if (!this.IsEnabled(eventIndex))
				return;

			this.IncrementInProgress(eventIndex);

			try
			{
				raise();
			}
			finally
			{
				this.DecrementInProgress(eventIndex);
			}
		}

		/// <summary>
		/// Whether the event with the index is being raised.
		/// </summary>
		internal bool IsInProgress(int eventIndex)
		{
			return this.InProgress(eventIndex);
		}

		#endregion Raise
		#region Suspended/Event Enabled Methods (see remarks section)

		/// <summary>
		/// Returns whether an event is currently enabled.
		/// </summary>
		/// <param name="eventIndex">Index of event to check</param>
        /// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndex"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		/// <returns>Whether the event is enabled.</returns>
		protected bool IsEnabled(int eventIndex)
		{
			if (eventIndex < 0 || eventIndex >= this.inProgressCount.Length)
				throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_8"), SR.GetString("LE_ArgumentOutOfRangeException_8"));

			return this.eventEnabled[eventIndex];
		}

		/// <summary>
		/// Returns whether one, or all from an enumeration of
		/// events are currently enabled.
		/// </summary>		
		/// <param name="eventIndexes">Indexes of the events to check whether enabled.</param>
        /// <exception cref="ArgumentOutOfRangeException">If any of the specified <paramref name="eventIndexes"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		/// <returns>A value of true if all events are enabled; false otherwise.</returns>
		protected bool IsEnabled(int[] eventIndexes)
		{
			// An empty array returns true. The first index out of range throws, even if an earlier
			// event is disabled.
			int count = eventIndexes.Length;

			for (int i = 0; i < count; i++)
			{
				if (!this.IsEnabled(eventIndexes[i]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Sets whether an event is enabled.
		/// </summary>
		/// <param name="eventIndex">Index of the event to set.</param>
		/// <param name="enabled">Whether an event is enabled.</param>
        /// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndex"/> is less than zero, or greater than or equal to the number of events passed to the constructor, an exception will be thrown.</exception>
		protected void SetEnabled(int eventIndex, bool enabled)
		{
			if (eventIndex < 0 || eventIndex >= this.inProgressCount.Length)
				throw new System.ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_9"), SR.GetString("LE_ArgumentOutOfRangeException_9"));

			this.eventEnabled.Set(eventIndex, enabled);
		}

		/// <summary>
		/// Sets whether an event is enabled.
		/// </summary>
		/// <param name="eventIndexes">The events to set.</param>
		/// <param name="enabled">Whether an event is enabled.</param>
		/// <exception cref="ArgumentOutOfRangeException">If specified <paramref name="eventIndexes"/> is less than zero, an exception will be thrown.</exception>
		protected void SetEnabled(int[] eventIndexes, bool enabled)
		{			
			int count = eventIndexes.Length;

			// Indexes are applied in order. If one is invalid it throws, and the indexes before it
			// keep their new state.
			for (int i = 0; i < count; i++)
				this.SetEnabled(eventIndexes[i], enabled);
		}
		#endregion Suspended/Event Enabled Methods (see remarks section)
		#endregion Methods
		#region Properties
		/// <summary>
		/// Exposes a mechanism for suspending/enabling all events being managed.
		/// </summary>
		public bool AllEventsEnabled		
		{
			get 
			{
				// This is true only when every managed event is enabled. With zero events it is
				// true.
				int count = this.eventEnabled.Length;
				for (int i = 0; i < count; i++)
				{
					if (!this.eventEnabled.Get(i)) 
						return false;	
				}
				return true;
			}
			// Setting this overwrites the state of each event. Setting it back to true does not
			// restore events that were disabled on their own.
			set  {this.eventEnabled.SetAll(value);}
		}
		#endregion Properties
	}
}
