using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The visual style an embeddable element draws with.
	/// </summary>
	public enum EmbeddableElementDisplayStyle
	{
		Default,
		Standard,
		Office2000,
		OfficeXP,
		Office2003,
		VisualStudio2005,
		Office2007,
		WindowsVista,
		ScenicRibbon,
		Office2010,
		Office2013
	}
}
