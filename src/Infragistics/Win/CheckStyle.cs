using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The check boxes a list shows.
	/// </summary>
	public enum CheckStyle
	{
		None,
		CheckBox,
		TriState
	}
}
