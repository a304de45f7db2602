using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Customizes a ribbon for the application: set on <see cref="Ribbon.RibbonCustomizationProvider"/>, it says which
	/// customizations are allowed and shows the dialog that makes them on a copy of the toolbars manager.
	/// </summary>
	public interface IRibbonCustomizationProvider
	{
		/// <summary>
		/// Whether the quick access toolbar may be customized.
		/// </summary>
		bool AllowQATCustomizationResolved { get; }

		/// <summary>
		/// Whether the ribbon's tabs and groups may be customized.
		/// </summary>
		bool AllowRibbonCustomizationResolved { get; }

		/// <summary>
		/// Shows the customization dialog on the copy of the manager; OK keeps the changes.
		/// </summary>
		DialogResult ShowCustomizationDialog( UltraToolbarsManager toolbarsManager, RibbonCustomizationType customizationType );
	}
}
