using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		Default,
		Left,
		Center,
		Right,
		Justify
	}
}
