using System.ComponentModel;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A panel that arranges its own controls in a grid bag layout; the control layout managers
	/// do not lay out its controls as they do those of other containers.
	/// </summary>
	[ToolboxItem( false )]
	public class UltraGridBagLayoutPanel : UltraPanel
	{
	}
}
