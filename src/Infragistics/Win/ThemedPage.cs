namespace Infragistics.Win {
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// This class provides a simplified interface to the page tab-item arrows
    /// to drawing elements using visual styles if they are supported 
    /// dynamically at runtime.
    /// </summary>
    public class ThemedPage : ThemeItemBase {
        internal ThemedPage() :
            base("PAGE") {
        }

        /// <summary>
        /// Draws the tab item navigation arrows <see cref="Infragistics.Win.UltraWinTabControl.UltraTabPageControl"/>
        /// using themes.
        /// </summary>
        /// <param name="orientation">Vertical or Horizontal orientation of the control</param>
        /// <param name="upLeft">True if the control is drawing an up arrow or a left arrow</param>
        /// <param name="buttonState">The drawing state of the button.</param>
        /// <param name="drawParams">The draw params.</param>
        /// <param name="rect">The rectangle bounding the part.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>True if the element was drawn using themes</returns>
        public bool DrawThemedPageArrow(
			Orientation orientation,
			bool upLeft,
			UIElementButtonState buttonState,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect) {

            int part;
            // Vertical arrows use parts 1 and 2 and horizontal arrows use parts 3 and 4, with
            // upLeft choosing the first of each pair.
            if (orientation == Orientation.Vertical) {
                part = upLeft ? 1 : 2;
            } else {
                part = upLeft ? 3 : 4;
            } 

            int state; 
            // Disabled is checked first, so a disabled arrow never shows pressed or hover even
            // when those flags are set.
            if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive) {
                state = 4;
            } else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver) {
                state = 3;
            } else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver) {
                state = 2;
            } else {
                state = 1;
            }

            return base.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
        }
   }
}
