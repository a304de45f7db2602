using System;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// HexColorTextBoxUIElement class represents an element in the UltraColorPalette that is used to display a hex color.
    /// </summary>
    public class HexColorTextBoxUIElement : EditorContainerUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HexColorTextBoxUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        public HexColorTextBoxUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion // Constructor

        #region Properties

        #region Public Overrides

        /// <summary>
        /// Gets or sets the Border3DSide parameter.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // Only a bottom border line is drawn; setting any other sides is rejected.
                return Border3DSide.Bottom;
            }

            set
            {
               // The border layout is fixed, so assigning it throws.
               throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the border style of the UIElement
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }

            set
            {
                // The border style is fixed as solid, so assigning it throws.
                throw new System.NotSupportedException();
            }
        }

        #endregion // Public Overrides

        #endregion // Properties

        #region Methods

        #region Public Overrides

        /// <summary>
        ///  Resolves the appearance.
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.@AppearanceData"/> to resolve.</param>
        /// <param name="requestedProps">The minimum properties that need to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            //requestedProps can be specified not requested the BorderColor from the appearance
            bool forceBorders = ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor);

            // A requested border color gets a fixed gray default, and its flag is cleared so later
            // resolution does not override it.
            if (forceBorders)
            {
                //init the border color to its default value
                appearance.BorderColor = Color.FromArgb(155, 155, 155);

                //remove the requested Bordercolors
                requestedProps = (requestedProps & ~AppearancePropFlags.BorderColor);
            }
        }

        /// <summary>
        /// Positions the child controls.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldChildElements = this.childElementsCollection;

            // Children are rebuilt on every layout pass; the old collection is kept only so the
            // embedded editor element can be reused.
            this.childElementsCollection = null;

            UltraColorPalette colorPalette = this.ColorPalette;

            if (colorPalette == null)
            {
                return;
            }

            Rectangle rectInsideBorders = this.RectInsideBorders;

            // The editor element is sized to fill the whole area inside the borders.
            EmbeddableUIElementBase embeddableUiElement = this.GetEmbeddableElement(colorPalette.HexColorEditor, colorPalette.HexColorEditorOwner, colorPalette.hexColorEditorOwnerContext, oldChildElements);

            embeddableUiElement.Rect = rectInsideBorders;

            this.ChildElements.Add(embeddableUiElement);
        }

        #endregion // Public Overrides

        #endregion // Methods
    }
}
