using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum VAlign
	{
		Default,
		Top,
		Middle,
		Bottom
	}
}
