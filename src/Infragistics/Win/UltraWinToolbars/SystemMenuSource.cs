using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The system menu source values.
	/// </summary>
	public enum SystemMenuSource
	{
		DockWithinContainerForm,
		ActiveMdiChild
	}
}
