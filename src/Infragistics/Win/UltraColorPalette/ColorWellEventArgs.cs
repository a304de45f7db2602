using System;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
    /// Event arguments for the <see cref="UltraColorPalette.ColorWellDoubleClick">ColorWellDoubleClick</see>
    /// event.
	/// </summary>
	public class ColorWellEventArgs : EventArgs
    {
		/// <summary>
		/// All values are fixed at construction and exposed read-only.
		/// </summary>
		private System.Drawing.Color color;
		private int columnIndex;
		private int rowIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorWellEventArgs">ColorWellEventArgs</see>.
        /// </summary>
        /// <param name="color">The color of the color well on which the mouse double-clicked.</param>
        /// <param name="columnIndex">
        /// Zero-based index of the column where the color well on which the mouse double-clicked is located.
        /// </param>
        /// <param name="rowIndex">
        /// Zero-based index of the row where the color well on which the mouse double-clicked is located.
        /// </param>
		public ColorWellEventArgs( System.Drawing.Color color, int columnIndex, int rowIndex )
		{
			// The column and row indexes are stored as given and not range-checked here.
			this.color = color;
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
		}

		/// <summary>
		/// The <see cref="System.Drawing.Color"/> represented by the current color well.
		/// </summary>
		public System.Drawing.Color Color { get { return color; } }

		/// <summary>
		/// Zero-based index of the column where the color well on which the mouse double-clicked is located.
		/// </summary>
		public int ColumnIndex { get { return columnIndex; } }

		/// <summary>
		/// Zero-based index of the row where the color well on which the mouse double-clicked is located.
		/// </summary>
		public int RowIndex { get { return rowIndex; } }

	}
}
