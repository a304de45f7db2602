using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// A component that shows the MDI children of its form as tabs; the toolbars and form managers
	/// follow whether it is enabled.
	/// </summary>
	public interface ITabbedMdiManager
	{
		/// <summary>Whether the MDI children are shown as tabs.</summary>
		bool Enabled { get; }

		/// <summary>The manager drawing the form's caption and borders.</summary>
		Infragistics.Win.UltraWinToolbars.IToolbarsManager ToolbarsManager { get; set; }

		/// <summary>Raised before <see cref="Enabled"/> changes.</summary>
		event EventHandler EnabledChanging;

		/// <summary>Raised after <see cref="Enabled"/> changed.</summary>
		event EventHandler EnabledChanged;
	}
}
