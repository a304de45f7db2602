using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How an element part is alpha blended.
	/// </summary>
	public enum Alpha
	{
		Default,
		UseAlphaLevel,
		Opaque,
		Transparent
	}
}
