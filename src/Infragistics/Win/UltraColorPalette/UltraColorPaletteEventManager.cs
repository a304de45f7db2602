using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// UltraColorPaletteEventManager is used to manage the enabled/disabled state of the events of a particular UltraColorPalette.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Legacy code.")]
    public class UltraColorPaletteEventManager : EventManagerBase
    {
        /// <summary>
        /// UltraColorPaletteEventManager constructor
        /// </summary>
        /// <param name="colorPalette">UltraColorPalette that this manager belongs to</param>
        public UltraColorPaletteEventManager(UltraColorPalette colorPalette)
            : base(5)
        {
        }

        /// <summary>
        /// Returns whether an Event of the specified id is in progress
        /// </summary>
        public bool InProgress(ColorPaletteEventIds eventid)
        {
            // Event ids are cast to integer slots of the base manager, which was sized for five,
            // so every ColorPaletteEventIds value must be below five.
            return base.InProgress((int)eventid);
        }

        /// <summary>
        /// Returns the enabled/disabled state for the EventId of this EventManager
        /// </summary>
        public bool IsEnabled(ColorPaletteEventIds eventid)
        {
            return base.IsEnabled((int)eventid);
        }

        /// <summary>
        /// Sets the enabled/disabled state for the EventId of this EventManager
        /// </summary>
        public void SetEnabled(ColorPaletteEventIds eventid, bool enabled)
        {
            base.SetEnabled((int)eventid, enabled);
        }

        /// <summary>
        /// Returns whether the events of the specified group are enabled
        /// </summary>
        public bool IsEnabled(EventGroups group)
        {
            switch (group)
            {
                // AllEvents is the only group handled; every other group is reported as disabled
                // instead of raising an error.
                case EventGroups.AllEvents:
                    return this.AllEventsEnabled;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets the enabled/disabled state for the events of the specified group
        /// </summary>
        public void SetEnabled(EventGroups group, bool enabled)
        {
            // Any group other than AllEvents falls through silently and changes nothing.
            switch (group)
            {
                case EventGroups.AllEvents:
                    this.AllEventsEnabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// Each increment must be paired with a DecrementInProgress for the same id, or InProgress
        /// keeps reporting the event as running.
        /// </summary>
        internal void IncrementInProgress(ColorPaletteEventIds eventid)
        {
            base.IncrementInProgress((int)eventid);
        }

        internal void DecrementInProgress(ColorPaletteEventIds eventid)
        {
            base.DecrementInProgress((int)eventid);
        }

        /// <summary>
        /// This reads only the per-event enabled flag and does not look at the AllEvents group
        /// state.
        /// </summary>
        internal bool CanFireEvent(ColorPaletteEventIds eventid)
        {
            return this.IsEnabled(eventid);
        }
    }
}
