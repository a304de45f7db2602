using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Resolves the appearance of a tool tip shown for the control.
	/// </summary>
	public delegate void ResolveToolTipAppearanceCallback(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Control control);
}
