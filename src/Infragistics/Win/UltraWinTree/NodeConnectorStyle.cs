using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The line style of the connectors between nodes.
	/// </summary>
	public enum NodeConnectorStyle
	{
		Default,
		None,
		Dotted,
		Inset,
		Raised
	}
}
