using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The properties of the form manager, named in its change notifications.
	/// </summary>
	public enum UltraFormManagerPropertyIds
	{
		/// <summary>Appearances</summary>
		Appearances,
		/// <summary>FormStyleSettings</summary>
		FormStyleSettings,
		/// <summary>ShowToolTips</summary>
		ShowToolTips,
		/// <summary>AccessibleDescription</summary>
		AccessibleDescription
	}
}
