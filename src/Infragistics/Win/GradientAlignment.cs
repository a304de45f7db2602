using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The rectangle a gradient or background is aligned to.
	/// </summary>
	public enum GradientAlignment
	{
		Default,
		Element,
		Client,
		Container,
		Form
	}
}
