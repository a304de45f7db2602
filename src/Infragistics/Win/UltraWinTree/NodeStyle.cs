using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The style of a node: standard, with a check box or with an option button.
	/// </summary>
	public enum NodeStyle
	{
		Default,
		OptionButton,
		SynchronizedCheckBox,
		CheckBox,
		CheckBoxTriState,
		Standard
	}
}
