using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The tab the designer dialog opens on.
	/// </summary>
	public enum DesignerDialogTab
	{
		Default,
		GroupsAndItems
	}
}
