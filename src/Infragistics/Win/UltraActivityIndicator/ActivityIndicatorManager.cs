/*
 * Keeps, per thread, a registry of activity indicators and one Windows Forms timer that drives
 * them. Registering or unregistering an enabled indicator, and any change to an indicator's
 * enabled state or speed, leads to RecalculateIntervals. That method enables the timer at an
 * interval derived from the distinct speeds of the enabled indicators, or disables it when none is
 * enabled. On each tick, every enabled indicator whose own interval has passed since its last
 * frame is animated and its timestamp renewed. The timer is disposed once the last indicator is
 * unregistered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace Infragistics.Win.UltraActivityIndicator
{
    public sealed class ActivityIndicatorManager
    {
        internal const int MINIMUMANIMATIONSPEED = 10;
        internal const int MAXIMUMANIMATIONSPEED = int.MaxValue;
        /// <summary>
        /// Thread-static, so each thread has its own registry, timer and handler; calls made on a
        /// thread only see indicators registered on that same thread.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<IActivityIndicatorInfo, ActivityIndicatorItem> indicatorList;
        [ThreadStatic]
        private static System.Windows.Forms.Timer timer;

        [ThreadStatic]
        private static EventHandler timerTickEventHandler;

        private static EventHandler TimerTickEventHandler
        {
            get
            {
                // One cached delegate instance is used, so the handler removed from the timer in
                // UnRegister is the same one that was added.
                if ( timerTickEventHandler == null )
                    timerTickEventHandler = new EventHandler( OnTimerTick );

                return timerTickEventHandler;
            }
        }

        #region Register

        /// <summary>
        /// Registers the specified Activity Indicator for ticks
        /// </summary>
        /// <param name="activityIndicator">The indicator to add</param>
        public static void Register(IActivityIndicatorInfo activityIndicator)
        {
            // A repeated registration of the same indicator is ignored. A new item records the
            // current time without animating, so the first frame comes one interval later.
            if (indicatorList == null) 
                indicatorList = new Dictionary<IActivityIndicatorInfo, ActivityIndicatorItem>();
            else if (indicatorList.ContainsKey(activityIndicator))
                    return;
                
            indicatorList.Add(activityIndicator, new ActivityIndicatorItem(activityIndicator));
            // A disabled indicator does not affect the interval, so the timer is only reconfigured
            // for an enabled one.
            if (activityIndicator.EnabledResolved)
                ActivityIndicatorManager.RecalculateIntervals();
        }
        #endregion //Register

        #region UnRegister
        /// <summary>
        /// Unregisters the specified Activity Indicator from being ticks
        /// </summary>
        /// <param name="activityIndicator">The indicator to remove</param>
        public static void UnRegister(IActivityIndicatorInfo activityIndicator)
        {
            if (indicatorList == null)
                return;

            if (!indicatorList.ContainsKey(activityIndicator))
                return;

            indicatorList.Remove(activityIndicator);
            if (activityIndicator.EnabledResolved)
                ActivityIndicatorManager.RecalculateIntervals();

            // With no indicators left, the timer is unhooked and disposed; the next recalculation
            // with an enabled indicator creates a new one.
            if (indicatorList.Count == 0 && timer != null)
            {
                timer.Tick -= TimerTickEventHandler;
                timer.Dispose();
                timer = null;
            }
        }
        #endregion //UnRegister

        #region OnTimerTick
        private static void OnTimerTick(object sender, EventArgs e)
        {
            foreach (ActivityIndicatorItem aii in indicatorList.Values)
            {
                if (aii.ActivityIndicatorInfo.EnabledResolved)
                {
                    // Ticks arrive at the shared interval, so each indicator is checked against
                    // its own speed before it animates.
                    if (aii.HasIntervalElapsed)
                        aii.Animate(true);
                }
            }
        }
        #endregion //OnTimerTick

        #region RecalculateIntervals
        internal static void RecalculateIntervals()
        {
            // Each distinct resolved speed of an enabled indicator is listed once; disabled
            // indicators are neither counted nor listed.
            List<int> speeds = new List<int>();
            int numEnabledIndcators = 0;
            lock (typeof(ActivityIndicatorManager))
            {
                if (indicatorList != null)
                {
                    System.Collections.IDictionaryEnumerator e = indicatorList.GetEnumerator();
                    while (e.MoveNext())
                    {
                        ActivityIndicatorItem aii = e.Value as ActivityIndicatorItem;
                        if (aii != null)
                        {
                            IActivityIndicatorInfo i = aii.ActivityIndicatorInfo;
                            if (i.EnabledResolved)
                            {
                                ++numEnabledIndcators;
                                if (!speeds.Contains(i.AnimationSpeedResolved))
                                    speeds.Add(i.AnimationSpeedResolved);
                            }
                        }
                    }
                }    
                // Now set the timer
                if (numEnabledIndcators > 0)
                {
                    if (timer == null)
                    {
                        timer = Utilities.CreateTimer();
                        // This starting value is replaced just below by the interval computed from
                        // the collected speeds.
                        timer.Interval = 100;
                        timer.Tick += TimerTickEventHandler;
                    }
                    // The result of GetGreatestCommonFactor over the distinct speeds is raised to
                    // at least 10 milliseconds.
                    timer.Interval = Math.Max(MINIMUMANIMATIONSPEED, MathUtilities.GetGreatestCommonFactor(speeds));
                    timer.Enabled = true;
                }
                else if (timer != null)
                    timer.Enabled = false;
            }
        }
        #endregion //RecalculateIntervals

        #region ActivityIndicatorItem Class
        private class ActivityIndicatorItem
        {
            #region Private members
            private IActivityIndicatorInfo activityIndicatorInfo;
            /// <summary>
            /// Milliseconds since the start of DateTime's range, taken from the local time of the
            /// last frame.
            /// </summary>
            private double lastAnimateTimeInMilliseconds;
            #endregion //Private members

            #region Constructor
            public ActivityIndicatorItem(IActivityIndicatorInfo info)
            {
                if (info == null)
                    throw new ArgumentException("info");

                this.activityIndicatorInfo = info;
                this.Animate(false);
            }
            #endregion //Constructor

            #region ActivityIndicatorInfo
            public IActivityIndicatorInfo ActivityIndicatorInfo
            {
                get { return this.activityIndicatorInfo; }
            }
            #endregion //ActivityIndicatorInfo

            #region HasIntervalElapsed

            internal bool HasIntervalElapsed
            {
                get
                {
                    double now = ConvertDateTimeToMilliseconds(DateTime.Now);
                    // The comparison is strict: with the last frame at 1000 ms and a speed of 100,
                    // a check at 1100 ms returns false and one at 1101 ms returns true.
                    return this.lastAnimateTimeInMilliseconds + this.activityIndicatorInfo.AnimationSpeedResolved < now;
                }
            }

            #endregion //HasIntervalElapsed
            #region Animate

            internal void Animate(bool fireAnimate)
            {
                // Passing false only records the time, as the constructor does; passing true first
                // redraws the indicator.
                if (fireAnimate)
                    this.activityIndicatorInfo.Animate();
                this.lastAnimateTimeInMilliseconds = ConvertDateTimeToMilliseconds(DateTime.Now);
            }

            #endregion //Animate

            #region Utilities

            private static double ConvertDateTimeToMilliseconds(DateTime dateTime)
            {
                // DateTime ticks are 100-nanosecond units, so TotalMilliseconds turns them into
                // fractional milliseconds.
                TimeSpan timeSpan = new TimeSpan(dateTime.Ticks);
                return timeSpan.TotalMilliseconds;
            }
            #endregion //Utilities
        }
        #endregion //ActivityIndicatorItem Class

    }
}
