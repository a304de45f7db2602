using System;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that draws the toolbars manager's arrow image of an orientation and a size (the drop down
	/// arrow of a popup tool, the scroll arrows of a menu, the ribbon's pager buttons).
	/// </summary>
	public class ArrowUIElement : ImageUIElement
	{
		/// <summary>The direction the arrow points.</summary>
		public enum ArrowOrientation
		{
			Up,
			Down,
			Left,
			Right
		}

		/// <summary>The size of the arrow image.</summary>
		public enum ArrowSize
		{
			Small,
			Medium,
			Large,
			ExtraLarge
		}

		private readonly UltraToolbarsManager toolbarsManager;

		/// <summary>Creates the element with the arrow of the orientation and size.</summary>
		internal ArrowUIElement(UIElement parent, UltraToolbarsManager toolbarsManager, ArrowOrientation orientation, ArrowSize size)
			: base(parent, null)
		{
			this.toolbarsManager = toolbarsManager;
			this.Initialize(orientation, size);
		}

		/// <summary>Takes the arrow image of the orientation and size from the toolbars manager.</summary>
		internal void Initialize(ArrowOrientation orientation, ArrowSize size)
		{
			this.Image = this.toolbarsManager != null ? this.toolbarsManager.GetArrowBitmap(orientation, size) : null;
		}
	}
}
