using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// This type is used internally by the tile panel when you Large and Normal modes simultaneously
    /// and need to animate the transition between those modes.
    /// The animation object starts on a timer and uses the stopwatch class to determine the animation progress.
    /// </summary>
    internal class AnimationManager : IDisposable
    {
        // the amount of time in milliseconds the animation sequence will take
        private int animationDuration;

        // the type of animation that is contemplated
        private AnimationType animationType;

        // keep a list of all the animations we are keeping track of
        private List<ControlAnimationBase> animations;

        // store the delayed events produced during the tile transition
        private TileEventGroup delayedEvents;

        // callback to fire when animation has ended
        private EventHandler endAnimationCallback;

        // keeps track of how far into the animation we are
        Stopwatch stopwatch;

        // we need a reference back to the tile panel
        private UltraTilePanel tilePanel;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tilePanel">The tile panel we are animating within.</param>
        /// <param name="animationDuration">The duration of the animation sequence in milliseconds.</param>
        /// <param name="animationType">The kind of animation used in the sequence.</param>
        /// <param name="endAnimationCallback">The callback to fire when the animation sequence ends.</param>
        public AnimationManager(UltraTilePanel tilePanel, int animationDuration, AnimationType animationType, EventHandler endAnimationCallback)
        {
            // keep track of the necesary input
            this.animationDuration = animationDuration;
            this.animationType = animationType;
            this.endAnimationCallback = endAnimationCallback;

            this.animations = new List<ControlAnimationBase>();

            this.stopwatch = new Stopwatch();
            
            this.tilePanel = tilePanel;
        }

        #region IDisposable Implementation

        /// <summary>
        /// See IDisposable for details.
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion

        /// <summary>
        /// Adds a new animation to the collection OF animations we keep track of.
        /// </summary>
        /// <param name="animation">An object that defines the animation that is taking place.</param>
        public void AddAnimation(ControlAnimationBase animation)
        {
            // you can't add any animations while an animation is taking place
            if (stopwatch.IsRunning == true)
                return;

            // Nothing here clears the list. Animations stay until StopAnimatingControl removes
            // them, and several animations for one control are allowed.
            this.animations.Add(animation);
        }


        /// <summary>
        /// This makes it easier to iterate through the list of controls
        /// that should be ignored when generating the normal and large mode images when entering a new
        /// animation cycle.
        /// We don't want to paint a tile in normal mode because it will be fading out of view
        /// We don't want to paint a tile in large mode because it will be fading into view
        /// </summary>
        /// <returns>An enumerator of controls that intervene in the animation progress.</returns>
        public IEnumerable<Control> GetControls()
        {
            // This is a lazy iterator that reads the list as the caller enumerates, so adding or
            // removing animations during the enumeration makes the List enumerator throw.
            foreach (ControlAnimationBase animation in this.animations)
            {
                Control control = animation.AnimationControl;
                yield return control;
            }
        }

        /// <summary>
        /// Determines if a control is involved in an animation sequence.
        /// </summary>
        /// <param name="control">The control to determine if it is involved in an animation sequence.</param>
        /// <param name="animation">If an animation is found to be associated with the given control this parameter will hold a handle to the animation.</param>
        /// <returns>True if the control is involved in an animation; false otherwise.</returns>
        public bool IsBeingAnimated(Control control, out ControlAnimationBase animation)
        {
            // by default we'll return false
            animation = null;

            // if we are not animating then we can assume that this control is not being animated
            if (this.stopwatch.IsRunning == false)
                return false;


            // get the associated animation object for further processing
            for (int i = 0; i < this.animations.Count; i++)
            {
                // Only the first match is returned; any later animations for the same control are
                // not reported.
                ControlAnimationBase current = this.animations[i];
                if(current.AnimationControl == control)
                {
                    animation = current;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Offsets all the animation elements by the given amount.
        /// </summary>
        /// <param name="offset">The amount to offset all the animation elements.</param>
        public void OffsetAnimations(Point offset)
        {
            // Start and end move together, so each animation's path keeps its shape.
            for (int i = 0; i < this.animations.Count; i++)
            {
                this.animations[i].Offset(offset);
            }

            // Reapplies the current progress at once so the controls jump onto the shifted path
            // instead of waiting for the next tick. It does nothing while no sequence is running.
            this.PerformAnimationStep();
        }

        /// <summary>
        /// Start a sequence of animations.
        /// </summary>
        /// <param name="delayedEvents">A group of events that will fire at the end of the animation sequence.</param>
        public void StartAnimation(TileEventGroup delayedEvents)
        {
            // A null group is allowed, because EndAnimation checks for it. A later call replaces
            // any stored group without firing it.
            this.delayedEvents = delayedEvents;

            // Each start must be paired with one EndAnimation, which detaches the tick handler
            // attached below.
            this.stopwatch.Start();

            // add the handle to the tick event for the animation purpose
            this.tilePanel.TimerForAnimations.Tick += new EventHandler(this.OnTimerTick);
        }

        /// <summary>
        /// Stops a current control animation.
        /// </summary>
        /// <param name="control">The control for which the animation should be stopped</param>
        public void StopAnimatingControl(Control control)
        {
            // b/c multiple animations are supported if this one ends we still need to finish the others
            for (int i = this.animations.Count - 1; i >= 0; i--)
            {
                // no longer care about this animation
                if(this.animations[i].AnimationControl == control)
                {
                   // Walking backwards keeps the remaining indices valid. Every animation for this
                   // control is removed, not just the first.
                   this.animations.RemoveAt(i);
                }
            }

            // end the animation sequence if there's nothing going on
            if (this.stopwatch.IsRunning && this.animations.Count == 0)
                this.EndAnimation();
        }

        /// <summary>
        /// Order matters here. Stopping first makes IsRunning false, so a tick that arrives
        /// meanwhile returns early, and the final step, the callback and the delayed events all see
        /// the sequence as finished.
        /// </summary>
        private void EndAnimation()
        {
            this.stopwatch.Stop();
            
            // A new delegate instance still detaches the handler, because delegate removal
            // compares target and method rather than the instance.
            this.tilePanel.TimerForAnimations.Tick -= new EventHandler(this.OnTimerTick);

            // Timed steps never apply progress 1, because reaching 1 routes here instead. This
            // snaps every control to its exact end bounds.
            this.PerformAnimationStep(1);

            // The callback is invoked without a null check, so the constructor must receive a
            // non-null one. It runs before any delayed event fires.
            this.endAnimationCallback(this, EventArgs.Empty);

            // Events deferred during the transition fire only after every control has reached its
            // final bounds.
            if (this.delayedEvents != null)
                this.delayedEvents.FireEvents();
        }

        private void PerformAnimationStep()
        {
            if (this.stopwatch.IsRunning == false)
                return;

            // The fraction of the duration that has elapsed. For example, 150 ms into a 600 ms
            // animation gives 0.25. Any value of 1 or more ends the sequence.
            double currentProgress = this.stopwatch.ElapsedMilliseconds / (double)this.animationDuration;

            if (1 <= currentProgress)
            {
                this.EndAnimation();
                return;
            }

            this.PerformAnimationStep(currentProgress);
        }

        /// <summary>
        /// Layout is suspended on the panel and its containers so that setting many control bounds
        /// causes one layout pass per container rather than one per control.
        /// </summary>
        private void PerformAnimationStep(double currentProgress)
        {
            // maybe slightly overkill
            this.tilePanel.SuspendLayout();
            this.tilePanel.TileContainerNormal.SuspendLayout();
            
            // The large container takes part only in large mode; the matching resume below uses
            // the same test.
            if (this.tilePanel.IsInLargeMode)
                this.tilePanel.TileContainerLarge.SuspendLayout();

            try
            {
                foreach (ControlAnimationBase animation in this.animations)
                {
                    animation.PerformAnimationStep(currentProgress);
                }
            }
            finally
            {
                // The containers are resumed before the panel, and inside finally, so an exception
                // in a step cannot leave layout suspended.
                this.tilePanel.TileContainerNormal.ResumeLayout();
                if (this.tilePanel.IsInLargeMode)
                    this.tilePanel.TileContainerLarge.ResumeLayout();

                this.tilePanel.ResumeLayout();
            }
        }

        #region Event Handlers

        private void OnTimerTick(object sender, EventArgs e)
        {
            // shouldn't happen but if it does return
            if (!this.stopwatch.IsRunning)
                return;

            // Each tick recomputes progress from the elapsed time, so a late or skipped tick
            // affects smoothness but not the total duration.
            this.PerformAnimationStep();
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the current animation type.
        /// </summary>
        public AnimationType AnimationType
        {
            get { return this.animationType; }
        }

        /// <summary>
        /// Determines if animation is currently running.
        /// </summary>
        public bool IsRunning
        {
            // True from StartAnimation until EndAnimation stops the stopwatch.
            get { return this.stopwatch.IsRunning; }
        }
        #endregion
    }
}
