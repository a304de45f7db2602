using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How a form's caption and borders are drawn by the toolbars or form manager.
	/// </summary>
	public enum FormDisplayStyle
	{
		/// <summary>The manager's default.</summary>
		Default,
		/// <summary>The operating system's caption and borders.</summary>
		Standard,
		/// <summary>Rounded borders the user can size.</summary>
		RoundedSizable,
		/// <summary>Rounded borders of fixed size.</summary>
		RoundedFixed,
		/// <summary>Rounded resizable borders.</summary>
		RoundedResizable,
		/// <summary>Rounded borders of a fixed dialog.</summary>
		RoundedFixedDialog,
		/// <summary>Rounded borders as the form's border style sets them.</summary>
		RoundedStandard,
		/// <summary>Standard borders with the ribbon in the caption.</summary>
		StandardWithRibbon,
		/// <summary>The form as it stands.</summary>
		Normal,
		/// <summary>An MDI child in its normal state.</summary>
		MDIChildNormal,
		/// <summary>A maximized MDI child.</summary>
		MDIChildMaximized
	}
}
