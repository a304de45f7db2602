using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows where a dragged item will drop. The core's drop indicator window takes its shape and arrow
	/// size from these enums; the controls that drag build their indicators through it.
	/// </summary>
	public class DragDropIndicatorManager
	{
		/// <summary>
		/// The size of the indicator's arrows.
		/// </summary>
		public enum ArrowSize
		{
			Default,
			Small,
			Large
		}

		/// <summary>
		/// The shape of the drop indicator.
		/// </summary>
		public enum IndicatorShape
		{
			Default,
			Arrow,
			Rectangle,
			CustomImage
		}
	}
}
