using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A button of a form's caption, by the system menu command it sends (the SC_ values of WM_SYSCOMMAND).
	/// </summary>
	public enum SystemButtonId
	{
		/// <summary>No button.</summary>
		None = 0,
		/// <summary>No particular button: the settings that apply to every button.</summary>
		Undefined = -1,
		/// <summary>The button's default.</summary>
		Default = -2,
		/// <summary>Minimizes the form (SC_MINIMIZE).</summary>
		Minimize = 0xF020,
		/// <summary>Maximizes the form (SC_MAXIMIZE).</summary>
		Maximize = 0xF030,
		/// <summary>Closes the form (SC_CLOSE).</summary>
		Close = 0xF060,
		/// <summary>Restores the form (SC_RESTORE).</summary>
		Restore = 0xF120,
		/// <summary>Enters the context help mode (SC_CONTEXTHELP).</summary>
		ContextHelp = 0xF180,
		/// <summary>Drops down the ribbon's display options.</summary>
		RibbonDisplayOptions = 0xF1A0
	}
}
