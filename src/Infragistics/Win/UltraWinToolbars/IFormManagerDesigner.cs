using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The designer of a component that docks controls in a form (the toolbars manager), as the manager uses it at
	/// design time; the design host gives it for the manager.
	/// </summary>
	internal interface IFormManagerDesigner
	{
		/// <summary>
		/// Checks whether a control of the container fills it and, if so, keeps it inside the dock areas.
		/// </summary>
		void CheckForFillControl( Control containerControl );
	}
}
