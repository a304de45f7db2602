using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the menu agents that show menu items of their own (the toolbar list, the
	/// add or remove buttons list, the gallery filter list and the application menu) rather than
	/// the tools of a popup tool.
	/// </summary>
	internal abstract class MenuItemMenuAgentBase : MenuAgentBase
	{
		protected MenuItemMenuAgentBase(UltraToolbarsManager toolbarsManager)
			: base(toolbarsManager)
		{
		}
	}
}
