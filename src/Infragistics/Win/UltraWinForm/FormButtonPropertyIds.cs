using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The properties of the caption buttons' appearances, named in their change notifications.
	/// </summary>
	public enum FormButtonPropertyIds
	{
		/// <summary>Undefined</summary>
		Undefined,
		/// <summary>Appearance</summary>
		Appearance,
		/// <summary>HotTrackAppearance</summary>
		HotTrackAppearance,
		/// <summary>PressedAppearance</summary>
		PressedAppearance,
		/// <summary>DefaultButtonAppearances</summary>
		DefaultButtonAppearances,
		/// <summary>CloseButtonAppearances</summary>
		CloseButtonAppearances,
		/// <summary>ContextHelpButtonAppearances</summary>
		ContextHelpButtonAppearances,
		/// <summary>MaximizeButtonAppearances</summary>
		MaximizeButtonAppearances,
		/// <summary>MinimizeButtonAppearances</summary>
		MinimizeButtonAppearances,
		/// <summary>RestoreButtonAppearances</summary>
		RestoreButtonAppearances
	}
}
