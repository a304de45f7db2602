using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The window state a form's dock areas are laid out for when the form is restored.
	/// </summary>
	public enum DockAreaRestoreState
	{
		/// <summary>No state kept.</summary>
		None,
		/// <summary>The form's normal state.</summary>
		Normal,
		/// <summary>The form minimized.</summary>
		Minimized,
		/// <summary>The form maximized.</summary>
		Maximized
	}
}
