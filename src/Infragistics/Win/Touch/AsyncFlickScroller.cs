/*
 * Runs a flick as a timed series of scroll steps. The constructor starts a BackgroundWorker whose
 * DoWork loop, on a background thread, computes a shrinking delta every FREQUENCY milliseconds.
 * Each step is passed to the control's UI thread through BeginInvoke. On the UI thread, each step
 * asks the progress callback whether to stop, and the shared canceled flag carries that answer
 * back to the loop. When the worker ends, either canceled or after all steps, the completed
 * handler unhooks the events and calls the callback with true.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Touch
{
    #region AsyncFlickScroller
    /// <summary>
    /// Class used to wrap the flick scrolling.
    /// </summary>
    internal class AsyncFlickScroller
    {
        #region Private Members

        /// <summary>
        /// Milliseconds slept between steps, so a full run of 16 steps lasts about 1.6 seconds.
        /// </summary>
        private const int FREQUENCY = 100;
        private const int ITERATIONS = 16;

        private BackgroundWorker worker;
        private Control control;
        private ScrollBarInfo scrollbar;
        private GestureInfo.PanDelta panDelta;
        private ScrollProgressHandler progressCallback;
        /// <summary>
        /// Set on the UI thread from the progress callback's answer and read by the worker loop
        /// before each step.
        /// </summary>
        private bool canceled = false;
        private TouchSupport.FlickDirection direction = TouchSupport.FlickDirection.Invalid;
        #endregion //Private Members

        #region Constructor
        internal AsyncFlickScroller(Control control, ScrollBarInfo scrollbar, TouchSupport.FlickDirection direction, ScrollProgressHandler progressCallback)
        {
            this.control = control;
            this.scrollbar = scrollbar;
            this.direction = direction;
            this.progressCallback = progressCallback;

            this.worker = new BackgroundWorker();
            this.worker.WorkerSupportsCancellation = true;

            this.HookEvents(true);

            // The worker starts inside the constructor, so every field above must already be
            // assigned before this call.
            this.worker.RunWorkerAsync();
        }
        #endregion //Constructor	

        #region Methods

        #region HookEvents
        private void HookEvents(bool hook)
        {
            if (hook)
            {
                this.worker.DoWork += new DoWorkEventHandler(this.OnWorkerDoWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerRunWorkerCompleted);
            }
            else
            {
                this.worker.DoWork -= new DoWorkEventHandler(this.OnWorkerDoWork);
                this.worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnWorkerRunWorkerCompleted);
            }
        }
        #endregion //HookEvents

        #region OnWorkerRunWorkerCompleted
        private void OnWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.HookEvents(false);

            // BackgroundWorker raises this on the synchronization context that called
            // RunWorkerAsync; the callback gets true whether the run finished or was canceled.
            if (this.progressCallback != null)
                this.progressCallback(true);
        }
        #endregion //OnWorkerRunWorkerCompleted

        #region OnWorkerDoWork
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Down and Right flicks scroll with negative deltas; every other direction, Invalid
            // included, scrolls with positive ones.
            int sign = this.direction == TouchSupport.FlickDirection.Down || this.direction == TouchSupport.FlickDirection.Right ? -1 : 1;
            
            for (int i = 0; i < ITERATIONS; i++)
            {
                if (this.canceled)
                {
                    e.Cancel = true;
                    this.worker.CancelAsync();
                    return;
                }

                // GetTaper returns 0 for a value of 0, so the first step uses the full 16
                // directly. Later steps fall off as 16^(1 - i/16): i=1 gives 13, i=8 gives 4 and
                // i=15 gives 1.
                int delta = i == 0 ? ITERATIONS : GestureInfo.GetTaper(i, 1, ITERATIONS);
                delta *= sign;

                this.Scroll(this.control, this.scrollbar, delta);

                // Sleeps the worker thread, not the UI thread, so the control keeps handling input
                // between steps.
                Thread.Sleep(FREQUENCY);
            }
        }
        #endregion //OnWorkerDoWork

        #region Scroll
        private void Scroll(Control control, ScrollBarInfo scrollBar, int delta)
        {
            // BeginInvoke queues the step on the thread that owns the control's handle and returns
            // at once, without waiting for the scroll to happen.
            control.BeginInvoke(new ScrollAsyncHandler(this.ScrollAsync), new object[] { scrollbar, this.CreateDelta(delta) });
        }
        #endregion //Scroll

        #region ScrollAsync
        private delegate void ScrollAsyncHandler(ScrollBarInfo scrollBar, GestureInfo.PanDelta delta);
        private void ScrollAsync(ScrollBarInfo scrollBar, GestureInfo.PanDelta delta)
        {
            // Even when the callback returns true here, this step still scrolls; only the queued
            // and later steps are skipped.
            if(!this.canceled)
            {
                if (this.progressCallback != null)
                    this.canceled = this.progressCallback(false);

                GestureManagerUnsafe.Scroll(scrollBar, delta);
            }
        }
        #endregion //ScrollAsync

        #region CreateDelta
        /// <summary>
        /// Keeps one PanDelta instance and overwrites its Delta on each call instead of allocating
        /// a new object per step.
        /// </summary>
        internal GestureInfo.PanDelta CreateDelta(int delta)
        {
            if (this.panDelta == null)
                this.panDelta = new GestureInfo.PanDelta(delta);
            else
                this.panDelta.Initialize(delta);

            return this.panDelta;
        }
        #endregion //CreateDelta
        #endregion //Methods

        #region ScrollProgressHandler
        /// <summary>
        /// Called with false before each scroll step, where returning true stops the flick, and
        /// called once with true on completion, where the return value is ignored.
        /// </summary>
        internal delegate bool ScrollProgressHandler(bool complete);
        #endregion //ScrollProgressHandler
    }
    #endregion //AsyncFlickScroller
}
