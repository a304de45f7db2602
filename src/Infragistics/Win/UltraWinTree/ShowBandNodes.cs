using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// When a bound tree shows the nodes that stand for its bands.
	/// </summary>
	public enum ShowBandNodes
	{
		Default,
		OnlyForSiblingBands,
		Always
	}
}
