namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// The container element for all the text box UIElement that depend on a selected color.
    /// </summary>
    public class HexColorEditorAreaUIElement : ColorPaletteUIElementBase
    {
        // Elements
        private HexColorTextBoxUIElement hexColorTextBoxUIElement;

        /// <summary>
        /// A struct cache that stays empty until UIRole is first read.
        /// </summary>
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HexColorEditorAreaUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        public HexColorEditorAreaUIElement(UIElement parent) : base(parent)
        {
        }

        #endregion //Constructor

        #region Properties

        #region Private

        private HexColorTextBoxUIElement HexColorTextBoxUIElement
        {
            get
            {
                // Created lazily and reused across layouts; OnDispose releases it.
                if (this.hexColorTextBoxUIElement == null)
                {
                    this.hexColorTextBoxUIElement = new HexColorTextBoxUIElement(this);
                }

                return this.hexColorTextBoxUIElement;   
            }
        }

        #endregion //Private

        #endregion //Properties
        #region Methods

        /// <summary>
        /// Called when the instance is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            if(this.hexColorTextBoxUIElement != null)
            {
                this.hexColorTextBoxUIElement.Dispose();
                this.hexColorTextBoxUIElement = null;
            }

            base.OnDispose();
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

            ColorPaletteMetrics metrics = colorPalette.Metrics;

            // Set the RGB hex text box.
            HexColorTextBoxUIElement hexColorTextBox = this.HexColorTextBoxUIElement;
            hexColorTextBox.Rect = rectInsideBorders;
            this.ChildElements.Add(hexColorTextBox);
        }

        #endregion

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
