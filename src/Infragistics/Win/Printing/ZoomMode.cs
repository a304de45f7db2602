using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// How the preview sizes its pages to the client area.
	/// </summary>
	public enum ZoomMode
	{
		Standard,
		AutoFlow,
		PageWidth,
		MarginsWidth,
		WholePage
	}
}
