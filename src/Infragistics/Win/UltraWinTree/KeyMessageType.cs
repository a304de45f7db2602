using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The kind of key message and what it is directed to (a node or a cell).
	/// </summary>
	[Flags]
	public enum KeyMessageType
	{
		None = 0,
		KeyDown = 0x1,
		KeyUp = 0x2,
		KeyPress = 0x4,
		Cell = 0x8,
		Node = 0x10
	}
}
