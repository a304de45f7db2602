using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// How far a cell of a node may be edited.
	/// </summary>
	public enum AllowCellEdit
	{
		Default,
		ActivateOnly,
		Disabled,
		InheritFromParent,
		Full,
		ReadOnly
	}
}
