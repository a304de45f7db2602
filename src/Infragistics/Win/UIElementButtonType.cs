using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The behavior of a button element.
	/// </summary>
	public enum UIElementButtonType
	{
		Normal,
		PushButton,
		StateButton,
		Toggle
	}
}
