namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
    /// Event arguments for the 
    /// <see cref="UltraColorPalette.ColorPreviewBoxClick">ColorPreviewBoxClick</see>
    /// event.
	/// </summary>
	public class ColorPreviewBoxClickEventArgs : ColorPreviewBoxEventArgs
    {
		private Infragistics.Win.UltraColorPalette.ColorPreviewBoxClickAction colorPreviewBoxClickAction;

		/// <summary>
        /// Initializes a new instance of the <see cref="ColorPreviewBoxClickEventArgs">ColorPreviewBoxClickEventArgs</see>
		/// </summary>
		/// <param name="color">Color of the preview box on which the mouse was clicked.</param>
		/// <param name="isPrimary">Is primary preview box otherwise secondary.</param>
		public ColorPreviewBoxClickEventArgs( System.Drawing.Color color, bool isPrimary )
			: base( color, isPrimary )
		{
			// The default action follows the box that was clicked, so a handler that leaves it
			// alone gets a primary or secondary select.
			this.colorPreviewBoxClickAction = isPrimary ? ColorPreviewBoxClickAction.PrimarySelect : ColorPreviewBoxClickAction.SecondarySelect;
		}

		/// <summary>
		/// Describes the nature of the click that occurred on the preview box.
		/// </summary>
		public Infragistics.Win.UltraColorPalette.ColorPreviewBoxClickAction ColorPreviewBoxClickAction
		{
			get
			{
				return this.colorPreviewBoxClickAction;
			}
			// The setter lets a handler change the action taken after the event returns.
			set
			{
				this.colorPreviewBoxClickAction = value;
			}
		}
	}
}
