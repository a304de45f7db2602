/*
 * Shares one 500 ms WinForms timer per thread among all subscribers of TimeElapsed. The first
 * subscription creates the timer if needed, starts it and stores the handler. Later subscriptions
 * are combined into one multicast delegate, and each tick invokes it with a null sender. Removing
 * the last handler stops, unhooks and disposes the timer, so the next subscription creates a new
 * one. The fields are ThreadStatic, so each thread keeps its own timer and handler list, and the
 * add and remove paths also lock on the type.
 */
namespace Infragistics.Win.UltraWinStatusBar
{
    using System;
    using System.Windows.Forms;

    public class TimerManager
    {
        /// <summary>
        /// Per-thread timer; null before the first subscription on a thread and again after the
        /// last handler is removed.
        /// </summary>
        [ThreadStatic]
        private static Timer    timer;

        #region TimeElapsed Add/Remove Code

        [ThreadStatic]
        private static EventHandler timeElapsedDelegate;

        #region OnTick

        /// <summary>
        /// Kept so the very same delegate instance can be detached with -= during teardown.
        /// </summary>
        [ThreadStatic]
        private static EventHandler tickHandler;

        private static void OnTick(object sender, System.EventArgs e)
        {
            // Subscribers always receive a null sender and EventArgs.Empty.
            if (TimerManager.timeElapsedDelegate != null)
                TimerManager.timeElapsedDelegate(null, EventArgs.Empty);
        }

        #endregion OnTick

        #region AddEventHandler

        private static void AddEventHandler(EventHandler handler)
        {
            lock (typeof(TimerManager))
            {
                // An empty handler list means the timer is idle or absent; only this path sets the
                // interval and starts it.
                if (TimerManager.timeElapsedDelegate == null)
                {
                    // start the timer
                    if (TimerManager.timer == null)
                    {
                        TimerManager.timer = Infragistics.Win.Utilities.CreateTimer();
                        if (tickHandler == null)
                            tickHandler = new System.EventHandler(OnTick);
                        TimerManager.timer.Tick += tickHandler;
                    }

                    TimerManager.timer.Interval = 500;
                    TimerManager.timer.Start();
                    TimerManager.timeElapsedDelegate = handler; 
                }
                else
                {
                    // With subscribers already present, the timer keeps running and the new
                    // handler is only appended to the multicast delegate.
                    TimerManager.timeElapsedDelegate = (EventHandler) System.Delegate.Combine(TimerManager.timeElapsedDelegate, handler);
                }
            }
        }

        #endregion AddEventHandler

        #region RemoveEventHandler

        private static void RemoveEventHandler(EventHandler handler)
        {
            lock (typeof(TimerManager))
            {
                if (TimerManager.timeElapsedDelegate != null)
                {
                    // Delegate.Remove returns null once the last handler is gone, which triggers
                    // the teardown below; removing a handler that is not subscribed leaves the
                    // list unchanged.
                    TimerManager.timeElapsedDelegate = (EventHandler) System.Delegate.Remove(TimerManager.timeElapsedDelegate, handler);
                }

                if (TimerManager.timeElapsedDelegate == null &&
                    TimerManager.timer != null)
                {
                    TimerManager.timer.Stop();
                    TimerManager.timer.Tick -= tickHandler;
                    TimerManager.timer.Dispose();
                    // Cleared so the next AddEventHandler builds a fresh timer instead of reusing
                    // a disposed one.
                    TimerManager.timer = null;
                }
            }
        }

        #endregion RemoveEventHandler

        /// <summary>
        /// Occurs after 500 ms times out .
        /// </summary>
        public static event EventHandler TimeElapsed
        {
            add
            {
                AddEventHandler(value);
            }
            remove
            {
                RemoveEventHandler(value);
            }
        }

        #endregion TimeElapsed Add/Remove Code
    }
}
