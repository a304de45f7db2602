using System;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// Object that contains methods to control the ON/OFF state of the EventIds
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Legacy code.")]
	public class UltraPaletteInfoEventManager : EventManagerBase
	{

        /// <summary>
        /// UltraPaletteInfoEventManager constructor 
        /// </summary>
        /// <param name="paletteInfo">UltraPaletteInfo that this manager belong to</param>
        public UltraPaletteInfoEventManager(UltraPaletteInfo paletteInfo) : base(2)
		{
		}

        /// <summary>
        /// Returns whether an Event of the specified id is in progress
        /// </summary>
        public bool InProgress(PaletteInfoEventIds eventid)
        {
            // The enum value is cast to the base manager's integer slot, so each
            // PaletteInfoEventIds value must fall below the count of two passed to the base
            // constructor.
            return base.InProgress((int)eventid);
        }

        /// <summary>
        /// Returns the ON/OFF state for the EventId of this EventManager
        /// </summary>
		public bool IsEnabled(PaletteInfoEventIds eventid)
		{
            return base.IsEnabled((int)eventid);
		}

        /// <summary>
        /// Sets the ON/OFF state for the EventId of this EventManager
        /// </summary>
		public void SetEnabled(PaletteInfoEventIds eventid, bool enabled)
		{
            base.SetEnabled((int)eventid, enabled);
		}

		/// <summary>
		/// Returns the ON/OFF state for the events of the specified group
		/// </summary>
		public bool IsEnabled(EventGroups group)
		{
			// Only the AllEvents group is known here; any other group reports disabled rather than
			// throwing.
			switch(group)
			{
				case EventGroups.AllEvents:
					return this.AllEventsEnabled;
				default:
					return false;
			}
		}

		/// <summary>
		/// Sets the ON/OFF state for the events of the specified group
		/// </summary>
		public void SetEnabled(EventGroups group, bool enabled)
		{
			// Groups other than AllEvents are ignored, so setting them has no effect.
			switch(group)
			{
				case EventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
			}
		}

		internal void IncrementInProgress(PaletteInfoEventIds eventid)
		{
            base.IncrementInProgress((int)eventid);
		}

		internal void DecrementInProgress(PaletteInfoEventIds eventid)
		{
            base.DecrementInProgress((int)eventid);
		}

        /// <summary>
        /// Only the per-event flag is consulted here; the AllEvents group flag is not checked by
        /// this method.
        /// </summary>
        internal bool CanFireEvent(PaletteInfoEventIds eventid)
        {
            return this.IsEnabled(eventid);
        }
	}
}
