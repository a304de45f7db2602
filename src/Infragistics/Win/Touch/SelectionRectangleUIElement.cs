using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Touch
{
    /// <summary>
    /// An element that draws a selection rectangle for a pan gesture.
    /// </summary>
    public class SelectionRectangleUIElement : UIElement
    {
        internal static readonly Color SelectionRectFillColor = Color.FromArgb(80, 128, 200);
        internal static readonly Color SelectionRectBorderColor = Color.FromArgb(51, 153, 255);
        internal const short SelectionRectFillColorOpacity = 96;

        /// <summary>
        /// Initializes a new <see cref="SelectionRectangleUIElement"/> instance.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public SelectionRectangleUIElement(UIElement parent) :
            base(parent)
        {
        }

        /// <summary>
        /// Used to initialize the appearance for the element. 
        /// </summary>
        /// <param name="appearance">Appearance object that should be modified based on the element.</param>
        /// <param name="requestedProps">Properties that are requested by the element.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Style or default values are applied first, so the base call only fills properties
            // still left unresolved.
            this.ResolveAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Returns the style of the border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
        }

        /// <summary>
        /// Accessor for the element's style role
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                // Falls back to the base role when the control is not an Ultra control or has no
                // gesture manager.
                GestureManager gestureManager = GestureManager.GetUltraControl(this.Control)?.GestureManager;
                if (gestureManager == null)
                    return base.UIRole;

                return gestureManager.DragSelectionRectangleRole;
            }
        }

        private void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // With no style info, only the built-in defaults are used.
            GestureElementStyleInfo styleInfo = GestureManager.GetUltraControl(this.Control)?.GestureManager?.StyleInfo;
            if (styleInfo != null)
                styleInfo.ResolveAppearance(this, ref appearance, ref requestedProps);
            else
                GestureElementStyleInfo.ResolveDefaultSelectionRectangleAppearance(ref appearance, ref requestedProps);
        }
    }
}
