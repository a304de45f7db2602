using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The rectangle a background image is positioned relative to.
	/// </summary>
	public enum ImageBackgroundOrigin
	{
		Default,
		Relative,
		Element,
		Client,
		Container,
		Form
	}
}
