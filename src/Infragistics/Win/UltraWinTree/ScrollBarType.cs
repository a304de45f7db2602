using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The tree's scroll bars.
	/// </summary>
	public enum ScrollBarType
	{
		horizontal,
		vertical
	}
}
