namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Control element for <see cref="UltraPictureBox"/>
    /// </summary>
    public class UltraPictureBoxControlUIElement : ControlUIElementBase
    {
        #region Private members

        /// <summary>
        /// Cached so the image renderer element can be handed back to GetEmbeddableElement and
        /// reused instead of being rebuilt on every layout pass.
        /// </summary>
        private EmbeddableUIElementBase imageRendererElement;

        #endregion Private members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pictureBox">UltraPictureBox instance</param>
        public UltraPictureBoxControlUIElement(UltraPictureBox pictureBox) : base(pictureBox, pictureBox) { }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Gets the <see cref="UltraPictureBox"/> control of the current element
        /// </summary>
        public UltraPictureBox PictureBox => (UltraPictureBox)this.Control;

        #endregion Public properties

        #region Private properties

        /// <summary>
        /// Gets the image renderer embeddable element
        /// </summary>
        private EmbeddableUIElementBase ImageRendererElement
        {
            get
            {
                UltraPictureBox pictureBox = this.PictureBox;
                // The previous element is passed as the last argument so the renderer can reuse
                // it; the field is overwritten with whatever comes back, so it always holds the
                // element currently in use.
                this.imageRendererElement = pictureBox.ImageRenderer.GetEmbeddableElement(
                    this,
                    pictureBox.EditorOwner,
                    pictureBox,
                    true,
                    true,
                    true,
                    false,
                    this.imageRendererElement);

                return this.imageRendererElement;
            }
        }

        #endregion Private properties

        #region Protected methods

        /// <summary>
        /// Posotions the element's child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // This local is never read; the renderer rectangle below reads RectInsideBorders
            // again.
            System.Drawing.Rectangle innerBounds = this.RectInsideBorders;
            // The collection is cleared first so the renderer is the only child after each layout
            // pass, and repeated passes never add it twice.
            this.ChildElements.Clear();

            UIElement imageRenderer = this.ImageRendererElement;
            // The renderer fills the area inside the borders, so the border stays drawn by this
            // element and not by the image.
            imageRenderer.Rect = this.RectInsideBorders;

            this.ChildElements.Add(imageRenderer);
        }

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Gets the UI role of this instance
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole => StyleUtils.GetRole(GetComponentRole(), StyleUtils.Role.UltraPictureBox);

        #endregion Public methods
    }
}
