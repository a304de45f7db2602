using System;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
    /// Event arguments for the 
    /// <see cref="UltraColorPalette.ColorPreviewBoxDoubleClick">ColorPreviewBoxDoubleClick</see>
    /// event.
	/// </summary>
	public class ColorPreviewBoxEventArgs : EventArgs
    {
		/// <summary>
		/// Both values are fixed at construction; the click subclass adds the only settable member.
		/// </summary>
		private System.Drawing.Color color;
		private bool isPrimary;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPreviewBoxEventArgs">ColorPreviewBoxEventArgs</see>.
        /// </summary>
        /// <param name="color">The color represented by the preview box on which the mouse double-clicked.</param>
        /// <param name="isPrimary">True if the primary preview box represents the color on which the mouse double-clicked, otherwise false.</param>
		public ColorPreviewBoxEventArgs(System.Drawing.Color color, bool isPrimary)
		{
			// No check ties the color to the preview box that isPrimary names; the raiser supplies
			// both.
			this.color = color;
			this.isPrimary = isPrimary;
		}

		/// <summary>
		/// Color represented by the preview box on which the mouse double-clicked.
		/// </summary>
		public System.Drawing.Color Color { get { return color; } }

		/// <summary>
		/// True if the primary preview box represents the color on which the mouse double-clicked, otherwise false.
		/// </summary>
		public bool IsPrimary { get { return isPrimary; } }
	}
}
