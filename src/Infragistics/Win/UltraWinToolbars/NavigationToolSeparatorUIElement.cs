using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The vertical separator between the navigation buttons of a task pane toolbar, drawn as a tool separator in the
	/// manager's style.
	/// </summary>
	public class NavigationToolSeparatorUIElement : ToolSeparatorUIElement
	{
		internal NavigationToolSeparatorUIElement( NavigationButtonAreaUIElement parent ) : base( parent )
		{
		}

		protected override void PositionChildElements()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			this.Initialize( true, manager != null ? manager.StyleResolved : ToolbarStyle.Default );
		}
	}
}
