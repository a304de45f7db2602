using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool drag action values.
	/// </summary>
	public enum ToolDragAction
	{
		Copy,
		Move,
		Remove
	}
}
