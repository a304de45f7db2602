using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of a mouse message.
	/// </summary>
	public enum MouseMessageType
	{
		Move,
		Down,
		Up
	}
}
