/*
 * Lays out one row per color component inside the area, with a label on the left and a text box
 * element to its right, and stacks the rows downward 8 pixels apart. Child elements from the
 * previous layout pass are reused when one of the same type with the same component as context is
 * found; otherwise new ones are created. AreSameColorComponents compares a given component list
 * against the one this area was built with.
 */
using System;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// The container element for color component stuff: color component labels and color component text boxes.
    /// </summary>
    public class ColorComponentAreaUIElement : ColorPaletteUIElementBase
    {
        /// <summary>
        /// Order matters here: it sets the row order from top to bottom and the tab order, and
        /// AreSameColorComponents compares the components by position.
        /// </summary>
        private ColorComponent[] colorComponents;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorComponentAreaUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="colorComponents">Color components that this element represent.</param>
        public ColorComponentAreaUIElement(UIElement parent, ColorComponent[] colorComponents)
            : base(parent)
        {
            this.colorComponents = colorComponents;
        }

        /// <summary>
        /// Positions the child controls.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The old collection is kept so that ExtractExistingElement can pull matching elements
            // out of it, and the field is cleared so that the children added below form a fresh
            // list.
            UIElementsCollection oldChildElements = this.childElementsCollection;

            this.childElementsCollection = null;

            UltraColorPalette colorPalette = this.ColorPalette;

            // Without a palette there are no metrics, so the element is left with no children.
            if (colorPalette == null)
            {
                return;
            }

            // Get the Rect inside the borders.
            Rectangle rectInsideBorders = this.RectInsideBorders;

            ColorPaletteMetrics metrics = colorPalette.Metrics;
            // Vertical gap in pixels between one row and the next.
            int vPadding = 8;

            Rectangle currentLabelRect = rectInsideBorders;

            // Text boxes get fractional tab indices after the area's own index. With
            // TabIndexResolved 3 and three components they get 3.1, 3.2 and 3.3. Labels get no tab
            // index.
            decimal tabIndexResolved = this.TabIndexResolved;
            foreach (ColorComponent component in this.colorComponents)
            {
                tabIndexResolved = tabIndexResolved + 0.1m;
                // Label
                ColorComponentLabelUIElement colorComponentLabelUIElement = ExtractExistingElement(oldChildElements, typeof(ColorComponentLabelUIElement), true, component) as ColorComponentLabelUIElement;
                if (colorComponentLabelUIElement == null)
                {
                    colorComponentLabelUIElement = new ColorComponentLabelUIElement(this, component);
                }

                // Each label starts at the current row origin and takes the fixed label size from
                // metrics. Its text box begins at the label's right edge, on the same top.
                Rectangle componentLabelRect = new Rectangle(currentLabelRect.Location, metrics.ColorComponentLabelSize);
                colorComponentLabelUIElement.Rect = componentLabelRect;
                this.ChildElements.Add(colorComponentLabelUIElement);

                // TextBox
                ColorComponentUIElement colorComponentUIElement = ExtractExistingElement(oldChildElements, typeof(ColorComponentUIElement), true, component) as ColorComponentUIElement;
                if (colorComponentUIElement == null)
                {
                    colorComponentUIElement = new ColorComponentUIElement(this, component);
                }

                Rectangle colorTextbBoxRect = new Rectangle(componentLabelRect.Right, componentLabelRect.Top, metrics.ColorComponentTextBoxSize.Width, metrics.ColorComponentTextBoxSize.Height);
                colorComponentUIElement.Rect = colorTextbBoxRect;
                this.ChildElements.Add(colorComponentUIElement);
                colorComponentUIElement.TabIndex = tabIndexResolved;

                // The row advances by the taller of the two elements plus the padding. For
                // example, a label 20 high and a text box 22 high move the next row down by 30.
                // The height shrinks by the same amount, but only the location is read afterward.
                int yIncrementation = Math.Max(componentLabelRect.Height, colorTextbBoxRect.Height) + vPadding;
                currentLabelRect.Y += yIncrementation;
                currentLabelRect.Height -= yIncrementation;
            }
        }

        /// <summary>
        /// Returns true only when both arrays have the same length and hold equal components in the
        /// same positions. The same components in a different order count as different.
        /// </summary>
        internal bool AreSameColorComponents(ColorComponent[] visibleColorComponents)
        {
            if (this.colorComponents.Length != visibleColorComponents.Length)
            {
                return false;
            }

            for (int i = 0; i < this.colorComponents.Length; i++)
            {
                if(this.colorComponents[i] != visibleColorComponents[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
