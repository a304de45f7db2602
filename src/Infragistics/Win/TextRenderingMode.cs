using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The API text is drawn with.
	/// </summary>
	public enum TextRenderingMode
	{
		Default,
		GDIPlus,
		GDI
	}
}
