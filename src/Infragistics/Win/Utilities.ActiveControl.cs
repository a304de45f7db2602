using System.Windows.Forms;

namespace Infragistics.Win
{
	internal partial class Utilities
	{
		/// <summary>
		/// Returns true if the control is the active control of the container that holds it.
		/// </summary>
		internal static bool IsActiveControl( Control control )
		{
			if ( control == null )
				return false;

			ContainerControl container = control.GetContainerControl( ) as ContainerControl;

			return container != null && container.ActiveControl == control;
		}
	}
}
