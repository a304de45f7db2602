using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Defines the settings of the MDI parent main menu bar.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    internal class MdiParentMainMenuBarSettings : ToolbarSettingsBase
	{
		/// <summary>
		/// Adds no settings of its own; everything comes from ToolbarSettingsBase, bound to the
		/// given bar.
		/// </summary>
		internal MdiParentMainMenuBarSettings(MdiParentMainMenuBar toolbar) 
			: base(toolbar)
		{
		}
	}
}
