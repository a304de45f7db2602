/*
 * Wraps the generic event manager for the scroll bar, so callers use UltraScrollBarEventIds and
 * UltraScrollBarEventGroups instead of raw integer indexes. Each id is cast to its integer value
 * for the base class, which is sized to the number of values in the id enum. Groups map either to
 * the base class's all-events switch or to fixed index arrays that are created once and shared by
 * every instance.
 */
using System;
using Infragistics.Shared;
namespace Infragistics.Win.UltraWinScrollBar
{
    public class UltraScrollBarEventManager : EventManagerBase
    {
        private UltraScrollBar owningControl;
        private static int[] beforeEventIndexes;
        private static int[] afterEventIndexes;
        public UltraScrollBarEventManager(UltraScrollBar owningControl) : base(Enum.GetValues(typeof(UltraScrollBarEventIds)).Length)
        {
            // A null owner throws ArgumentNullException with no parameter name.
            if (null == owningControl)
            {
                throw new ArgumentNullException();
            }
            this.owningControl = owningControl;
        }
        [System.ComponentModel.Browsable(false)]
        public UltraScrollBar UltraScrollBar
        {
            get
            {
                return this.owningControl;
            }
        }
        public bool InProgress(UltraScrollBarEventIds eventid)
        {
            return base.InProgress((int)eventid);
        }
        public bool IsEnabled(UltraScrollBarEventIds eventid)
        {
            return base.IsEnabled((int)eventid);
        }
        public void SetEnabled(UltraScrollBarEventIds eventid, bool enabled)
        {
            base.SetEnabled((int)eventid, enabled);
        }
        public bool IsEnabled(UltraScrollBarEventGroups group)
        {
            switch (group)
            {
                // An unrecognised group reports false here, and SetEnabled ignores it.
                case UltraScrollBarEventGroups.AllEvents:
                    return this.AllEventsEnabled;
                case UltraScrollBarEventGroups.BeforeEvents:
                    return this.IsEnabled(this.BeforeEventIndexes);
                case UltraScrollBarEventGroups.AfterEvents:
                    return this.IsEnabled(this.AfterEventIndexes);
            }
            return false;
        }
        public void SetEnabled(UltraScrollBarEventGroups group, bool enabled)
        {
            switch (group)
            {
                case UltraScrollBarEventGroups.AllEvents:
                    this.AllEventsEnabled = enabled;
                    return;
                case UltraScrollBarEventGroups.BeforeEvents:
                    this.SetEnabled(this.BeforeEventIndexes, enabled);
                    return;
                case UltraScrollBarEventGroups.AfterEvents:
                    this.SetEnabled(this.AfterEventIndexes, enabled);
                    return;
            }
        }
        protected int[] AfterEventIndexes
        {
            get
            {
                if (null == afterEventIndexes)
                {
                    // Indexes 3 and 2, created on first use and held in a static field shared by
                    // all instances.
                    afterEventIndexes = new int[] { 3, 2 };
                }
                return afterEventIndexes;
            }
        }
        protected int[] BeforeEventIndexes
        {
            get
            {
                if (null == beforeEventIndexes)
                {
                    // A one-element array, so its only index is the default value 0.
                    beforeEventIndexes = new int[1];
                }
                return beforeEventIndexes;
            }
        }
        /// <summary>
        /// Both counter methods are internal and forward the id's integer index to the base class.
        /// </summary>
        internal void IncrementInProgress(UltraScrollBarEventIds eventid)
        {
            base.IncrementInProgress((int)eventid);
        }
        internal void DecrementInProgress(UltraScrollBarEventIds eventid)
        {
            base.DecrementInProgress((int)eventid);
        }
        public bool CanFireEvent(UltraScrollBarEventIds eventid)
        {
            // Only the enabled flag is checked; in-progress state is not considered.
            return this.IsEnabled(eventid);
        }
    }
}
