using System;

namespace Infragistics.Win
{
	/// <summary>
	/// When an editor shows its buttons.
	/// </summary>
	public enum ButtonDisplayStyle
	{
		Always,
		OnMouseEnter,
		Never,
		OnCellActivate,
		OnRowActivate,
		OnNodeActivate
	}
}
