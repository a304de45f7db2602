namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;

    /// <summary>
    /// The element that represents the label of a color component.
    /// </summary>
    public class ColorComponentLabelUIElement : TextUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorComponentLabelUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="colorComponent">The color component that this element is representing.</param>
        public ColorComponentLabelUIElement(UIElement parent, ColorComponent colorComponent) : base(parent, null)
        {
            // Stored apart from PrimaryContext because the default Text is built from it.
            this.colorComponent = colorComponent;
            // The component is the context that lets the parent find and reuse this label across
            // layouts.
            this.PrimaryContext = colorComponent;
        }

        #endregion // Constructor

        #region Fields

        private ColorComponent colorComponent;

        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        #endregion // Fields

        #region Properties

        #region Protected Overrides

        /// <summary>
        /// When true the element is drawing its backcolor.
        /// </summary>
        protected override bool DrawsBackColor
        {
            get
            {
                return true;
            }
        }

        #endregion // Protected Overrides

        #region Public Overrides

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to resolve.</param>
        /// <param name="requestedProps">The minimum properties that need to be resolved.</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            UltraColorPalette colorPalette = this.Control as UltraColorPalette;

            if (colorPalette != null)
            {
                // Resolved only when hosted in an UltraColorPalette; otherwise only the base
                // defaults apply.
                colorPalette.ResolveLabelAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Gets or sets text that is displayed on the element.
        /// </summary>
        public override string Text
        {
            get
            {
                // With no text set, the label shows the first letter of the component's name
                // followed by a colon, for example "R:".
                if (string.IsNullOrEmpty(base.Text))
                {
                    return string.Format("{0}:", this.colorComponent.ToString().Substring(0, 1));
                }

                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        #endregion // Public Overrides

        #endregion // Properties

        #region UIRole

        /// <summary>
        /// For internal use only. Use UIElement.UIRole to set custom role per instance.
        /// Gets the ui role from the cache.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                {
                    this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, "UltraColorPaletteLabel");
                }
                return this.roleCache.Role;
            }
        }

        #endregion // UIRole
    }
}
