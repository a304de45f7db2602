using System;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// ColorComponentUIElement class represents an element in the UltraColorPalette that is used to display a color component value.
    /// </summary>
    public class ColorComponentUIElement : EditorContainerUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorComponentUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="colorComponent">The color component that this element is representing.</param>
        public ColorComponentUIElement(UIElement parent, ColorComponent colorComponent) : base(parent)
        {
            this.colorComponent = colorComponent;
            // The component is the context used to reuse this element across layouts and to pick
            // the matching editor.
            this.PrimaryContext = colorComponent;
        }

        #endregion // Constructor

        #region Fields

        private ColorComponent colorComponent;

        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        #endregion // Fields

        #region Properties

        #region Public Overrides

        /// <summary>
        /// Gets or sets the <see cref="Infragistics.Win.Border3DSide"/> parameter.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // Only a bottom border line is drawn; the sides cannot be changed.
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
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to resolve.</param>
        /// <param name="requestedProps">The minimum properties that need to be resolved.</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            this.ColorPalette.ResolveTextBoxAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Positions the child controls.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldChildElements = this.childElementsCollection;

            this.childElementsCollection = null;

            UltraColorPalette colorPalette = this.ColorPalette;

            if (colorPalette == null)
            {
                return;
            }

            // Get the Rect inside the borders.
            Rectangle rectInsideBorders = this.RectInsideBorders;

            // Each component has its own editor and owner, taken from the palette.
            EmbeddableEditorBase embeddableEditor = colorPalette.GetColorComponentTextBoxEditor(this.colorComponent);
            EmbeddableEditorOwnerBase editorOwner = colorPalette.GetColorComponentTextBoxEditorOwner(this.colorComponent);
            // The component is passed as the owner context, so the editor reads and writes that
            // one channel's value.
            EmbeddableUIElementBase embeddableUiElement = GetEmbeddableElement(embeddableEditor, editorOwner, this.colorComponent, oldChildElements);

            embeddableUiElement.Rect = rectInsideBorders;

            this.ChildElements.Add(embeddableUiElement);
        }

        #endregion // Public Overrides

        #endregion // Methods

        #region UIRole

        /// <summary>
        /// For internal use only. Use UIElement.UIRole to set custom role per instance.
        /// Gets the ui role from the cache.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The role is looked up once and cached on first read.
                if (this.roleCache.IsEmpty)
                {
                    this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, "UltraColorPaletteTextBox");
                }
                return this.roleCache.Role;
            }
        }

        #endregion // UIRole
    }
}
