using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Where a docked toolbar stood when a toolbar drag began: its dock row and its element's rectangle.
	/// </summary>
	internal sealed class ToolbarLocation
	{
		private readonly int row;
		private readonly UltraToolbarBase toolbar;
		private readonly Rectangle originalRect;

		internal ToolbarLocation(int row, UltraToolbarBase toolbar, Rectangle originalRect)
		{
			this.row = row;
			this.toolbar = toolbar;
			this.originalRect = originalRect;
		}

		/// <summary>The index of the dock row the toolbar stood in.</summary>
		internal int Row { get { return this.row; } }

		/// <summary>The toolbar.</summary>
		internal UltraToolbarBase Toolbar { get { return this.toolbar; } }

		/// <summary>The rectangle of the toolbar's element in the dock area.</summary>
		internal Rectangle OriginalRect { get { return this.originalRect; } }
	}
}
