using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A panel that scrolls the zoomed view of its content; it is never auto sized while it
	/// scrolls (see <see cref="UltraPanelControlUIElement"/>).
	/// </summary>
	[ToolboxItem( false )]
	public class UltraZoomPanel : UltraPanel
	{
	}
}
