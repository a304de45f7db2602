/*
 * Keeps the handler lists for the tile header button clicking and clicked notifications and raises
 * them on request, with the owning panel as sender. Subscribers attach through the two events. A
 * caller hands a notification id and its arguments to FireEvent, which looks up the matching
 * handler by a private static key and invokes it. Dispose clears every subscription at once.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.UIActionNotification;

namespace Infragistics.Win.Misc.TilePanel.UIActionNotification
{
    /// <summary>
    /// Class that manages notifications from the UltraTilePanel and UltraTile
    /// </summary>
    internal class TilePanelUIActionNotifier
    {
        #region Private Variables

        private UltraTilePanel control;
        /// <summary>
        /// One list holds both events, told apart by the two static key objects, so another
        /// notification needs its own key field and its own case in FireEvent.
        /// </summary>
        private EventHandlerList events = new EventHandlerList();

        #endregion Private Variables

        #region Constructor

        internal TilePanelUIActionNotifier(UltraTilePanel control)
        {
            this.control = control;
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Event that provides notification of the TileHeaderButtonClicked event.
        /// </summary>
        public event TileHeaderButtonClickedHandler TileHeaderButtonClicked
        {
            add { this.events.AddHandler(TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicked, value); }
            remove { this.events.RemoveHandler(TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicked, value); }
        }

        /// <summary>
        /// Event that provides notification of the TileHeaderButtonClicking event.
        /// </summary>
        public event TileHeaderButtonClickingHandler TileHeaderButtonClicking
        {
            add { this.events.AddHandler(TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicking, value); }
            remove { this.events.RemoveHandler(TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicking, value); }
        }

        #endregion Events

        #region Methods

        public void FireEvent(TilePanelUINotification notificationId, EventArgs args)
        {
            // Null arguments are dropped, and no handler runs.
            if (args == null)
                return;

            // An id other than these two cases does nothing.
            switch (notificationId)
            {
                case TilePanelUINotification.TileHeaderButtonClicked:
                    TileHeaderButtonClickedHandler tileHeaderButtonClicked = this.events[TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicked] as TileHeaderButtonClickedHandler;
                    if (tileHeaderButtonClicked != null)
                        tileHeaderButtonClicked(this.control, args as TileHeaderButtonClickedEventArgs);
                    break;
                case TilePanelUINotification.TileHeaderButtonClicking:
                    TileHeaderButtonClickingHandler tileHeaderButtonClicking = this.events[TilePanelUIActionNotifier.EVENTKEY_TileHeaderButtonClicking] as TileHeaderButtonClickingHandler;
                    if (tileHeaderButtonClicking != null)
                        tileHeaderButtonClicking(this.control, args as TileHeaderButtonClickingEventArgs);
                    break;
            }
        }

        public void Dispose()
        {
            this.events.Dispose();
        }

        #endregion Methods

        #region Constants

        /// <summary>
        /// Fresh object instances serve only as identity keys, so no other key can match them in
        /// the list.
        /// </summary>
        private static readonly object EVENTKEY_TileHeaderButtonClicked = new object();
        private static readonly object EVENTKEY_TileHeaderButtonClicking = new object();

        #endregion Constants
    }
}
