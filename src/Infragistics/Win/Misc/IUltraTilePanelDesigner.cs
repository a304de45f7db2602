using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Implemented by the design-time designer of a tile panel: a tile asks it to redraw its selection glyphs after the tile moved or resized.
	/// </summary>
	public interface IUltraTilePanelDesigner
	{
		/// <summary>
		/// Marks the selection glyphs of the designed tile panel for redrawing.
		/// </summary>
		void DirtySelectionGlyphs();
	}
}
