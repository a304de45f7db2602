using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The designer of a toolbars manager, as the in-place customizers and the designer buttons use it; the design
	/// host gives it for the manager.
	/// </summary>
	internal interface IUltraToolbarsManagerDesigner
	{
		/// <summary>
		/// The toolbars manager being designed.
		/// </summary>
		IComponent Component { get; }

		/// <summary>
		/// Whether the manager is inherited from a base form and cannot be changed.
		/// </summary>
		bool IsInheritedReadOnly { get; }

		/// <summary>
		/// Shows the dialog that adds a toolbar to the manager.
		/// </summary>
		void ShowNewToolbarDialog();

		/// <summary>
		/// Brings the designer's state in line with the manager's design mode (the manager asks after it changed).
		/// </summary>
		void VerifyDesignModeState();
	}
}
