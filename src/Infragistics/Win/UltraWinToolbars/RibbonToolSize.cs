using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The size a tool takes in a ribbon group.
	/// </summary>
	public enum RibbonToolSize
	{
		/// <summary>The group's default size.</summary>
		Default,
		/// <summary>The image alone.</summary>
		ImageOnly,
		/// <summary>The small image with its caption.</summary>
		Normal,
		/// <summary>The large image with its caption below.</summary>
		Large
	}
}
