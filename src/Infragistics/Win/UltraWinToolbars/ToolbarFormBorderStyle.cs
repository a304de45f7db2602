using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The style of the borders a manager draws around its form.
	/// </summary>
	public enum ToolbarFormBorderStyle
	{
		/// <summary>No border of the manager's own.</summary>
		None,
		/// <summary>The operating system's themed border.</summary>
		Themed,
		/// <summary>A border drawn without themes.</summary>
		NonThemed,
		/// <summary>The Office 2007 border.</summary>
		Office2007,
		/// <summary>The Office 2010 border.</summary>
		Office2010,
		/// <summary>The Office 2013 border.</summary>
		Office2013,
		/// <summary>The scenic ribbon's border.</summary>
		ScenicRibbon
	}
}
