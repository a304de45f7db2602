using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Implements a transition from one bounds rectangle to another.
    /// </summary>
    internal class BoundsAnimation : ControlAnimationBase
    {
        Rectangle animationEnd;
        Rectangle animationStart;
        /// <summary>
        /// The last progress applied. SetEndBounds uses it to rebuild the start rectangle
        /// mid-sequence.
        /// </summary>
        double previousAnimationProgress;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="animationControl">The control affected by this animation.</param>
        /// <param name="endBounds">The final destination bounds.</param>
        public BoundsAnimation(Control animationControl, Rectangle endBounds) : base(animationControl)
        {
            // The start is taken from the control's bounds when this object is built, not when the
            // sequence starts.
            this.animationStart = animationControl.Bounds;
            this.animationEnd = endBounds;
        }

        /// <summary>
        /// Offsets the animation elements.
        /// </summary>
        /// <param name="offset">The amount to offset the animation elements.</param>
        public override void Offset(Point offset)
        {
            this.animationStart.Offset(offset);
            this.animationEnd.Offset(offset);
        }

        /// <summary>
        /// Performs a step within an animation sequence.
        /// </summary>
        /// <param name="currentProgress">The current level of animation progress.</param>
        public override void PerformAnimationStep(double currentProgress)
        {
            int deltaX = animationEnd.X - animationStart.X;
            int deltaY = animationEnd.Y - animationStart.Y;
            int deltaW = animationEnd.Width - animationStart.Width;
            int deltaH = animationEnd.Height - animationStart.Height;

            // Linear interpolation truncated toward zero. For example, start X 0, end X 100 and
            // progress 0.25 give 25. At progress 1 the end bounds are reached exactly.
            int newX = (int)(currentProgress * deltaX) + animationStart.X;
            int newY = (int)(currentProgress * deltaY) + animationStart.Y;
            int newW = (int)(currentProgress * deltaW) + animationStart.Width;
            int newH = (int)(currentProgress * deltaH) + animationStart.Height;

            this.previousAnimationProgress = currentProgress;
            this.AnimationControl.Bounds = new Rectangle(newX, newY, newW, newH);
        }

		/// <summary>
		/// Used to change the ending bounds in the middle of an animation.
		/// </summary>
		/// <param name="bounds">new ending bounds</param>
		internal void SetEndBounds(Rectangle bounds)
		{
			// Equal bounds return early and leave the start rectangle untouched.
			if (this.animationEnd == bounds)
				return;

			Rectangle currentBounds = this.AnimationControl.Bounds;
			this.animationEnd = bounds;


			// calculate starting bounds from ending bounds
			int deltaX = currentBounds.X - this.animationEnd.X;
			int deltaY = currentBounds.Y - this.animationEnd.Y;
			int deltaW = currentBounds.Width - this.animationEnd.Width;
			int deltaH = currentBounds.Height - this.animationEnd.Height;

			// pctDone holds the fraction still to run. The start is solved backwards so
			// interpolation continues from the current bounds. For example, current X 40, new end
			// X 100 and progress 0.5 give start X -20, and halfway from -20 to 100 is 40.
			double pctDone = 1.0 - this.previousAnimationProgress;

			int newX = (int)(deltaX / pctDone) + this.animationEnd.X;
			int newY = (int)(deltaY / pctDone) + this.animationEnd.Y;
			int newW = (int)(deltaW / pctDone) + this.animationEnd.Width;
			int newH = (int)(deltaH / pctDone) + this.animationEnd.Height;

			this.animationStart = new Rectangle(newX, newY, newW, newH);

		}
    }
}
