using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The extra shared props of a tool that hosts a control (control container, popup control container,
	/// task pane tool): the hosted control, found again by its name.
	/// </summary>
	internal interface IControlContainerExtraSharedProps
	{
		/// <summary>The hosted control.</summary>
		Control Control { get; set; }

		/// <summary>Finds the control by the name stored for it; returns whether the control changed.</summary>
		bool SyncControlWithName(bool allowUpdateControlName);
	}
}
