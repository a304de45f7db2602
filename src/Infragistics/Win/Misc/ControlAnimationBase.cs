using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Base class that defines animation capabilities for a control.
    /// </summary>
    internal abstract class ControlAnimationBase
    {
        // Control is animated
        private Control animationControl;

        // Moves the animation elements by a given amount
        public abstract void Offset(Point offset);

        // perform an animation step 
        public abstract void PerformAnimationStep(double currentProgress);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="animationControl">The control to animate.</param>
        protected ControlAnimationBase(Control animationControl)
        {
            // The control is fixed for the animation's lifetime. The manager finds animations by
            // comparing this reference.
            this.animationControl = animationControl;
        }

        /// <summary>
        /// Returns the animated control.
        /// </summary>
        public Control AnimationControl
        {
            get { return this.animationControl; }
        }

    }
}
