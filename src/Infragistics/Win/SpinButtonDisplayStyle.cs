using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where the masked editor shows its spin buttons, if at all.
	/// </summary>
	public enum SpinButtonDisplayStyle
	{
		None,
		OnLeft,
		OnRight
	}
}
