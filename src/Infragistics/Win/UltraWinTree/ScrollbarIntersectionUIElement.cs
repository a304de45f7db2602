using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Class that draws the rectangle that intersects the vertical and horizontal scrollbar.
	/// </summary>
    public class ScrollbarIntersectionUIElement : Infragistics.Win.ScrollbarIntersectionUIElement
    {
        /// <summary>
        /// Constructor that attaches the element to its parent.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public ScrollbarIntersectionUIElement(UIElement parent) : base(parent)
        { }

        /// <summary>
        /// Determines the appearance for the intersection element.
        /// </summary>
        /// <param name="appData">Reference to be filled in with resolved appearance info.</param>
        /// <param name="requestedProps">Properties for which to initialize</param>
        protected override void ResolveControlAppearance(ref AppearanceData appData, 
            ref AppearancePropFlags requestedProps)
        {
            // Trees take the corner color from their client area appearance; other controls fall
            // back to base resolution only.
            UltraTree tree = Control as UltraTree;

            if (tree == null)
            {
                base.ResolveControlAppearance(ref appData, ref requestedProps);
                return;
            }

            // Resolved before the base call so tree settings take precedence over what the base
            // fills in.
            tree.ResolveClientAreaAppearance(ref appData, ref requestedProps);

            // let the base combine it
            base.ResolveControlAppearance( ref appData, ref requestedProps ); 
        }
    }
}
