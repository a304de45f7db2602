using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The kind of scroll a tab area makes.
	/// </summary>
	public enum ScrollType
	{
		Other,
		First,
		Last,
		Previous,
		Next,
		PreviousPage,
		NextPage,
		ButtonClick,
		ButtonClickAlt
	}
}
