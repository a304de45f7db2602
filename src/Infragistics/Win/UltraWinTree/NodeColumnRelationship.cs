using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether a column holds data or is for display only.
	/// </summary>
	public enum NodeColumnRelationship
	{
		Data,
		Display
	}
}
