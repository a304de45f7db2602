using System;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu agent of the Quick Access Toolbar's quick customize tool: the menu that adds
	/// tools to the toolbar, places it above or below the ribbon and shows the bumped tools.
	/// </summary>
	internal class QatQuickCustomizeMenuAgent : QuickCustomizeAgentBase
	{
		internal QatQuickCustomizeMenuAgent(QatQuickCustomizeTool quickCustomizeTool)
			: base(quickCustomizeTool)
		{
		}

		internal override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
				return toolbarsManager != null ? StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.QatCustomizeMenu) : null;
			}
		}
	}
}
