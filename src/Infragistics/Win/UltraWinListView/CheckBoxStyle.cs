using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The check box shown beside each item.
	/// </summary>
	public enum CheckBoxStyle
	{
		None,
		CheckBox,
		TriState
	}
}
