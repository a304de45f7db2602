using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A status bar that shows the status text of the manager drawing its form's caption and borders.
	/// </summary>
	public interface IStatusBar
	{
		/// <summary>Whether the status bar takes its text from the manager's tools.</summary>
		bool AutoSense { get; set; }

		/// <summary>The text the status bar shows.</summary>
		string StatusText { get; set; }

		/// <summary>The manager of the form the status bar stands on.</summary>
		Infragistics.Win.UltraWinToolbars.IToolbarsManager ToolbarsManager { get; set; }
	}
}
