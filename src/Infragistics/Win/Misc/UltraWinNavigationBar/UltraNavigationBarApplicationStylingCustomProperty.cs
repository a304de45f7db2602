using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// The custom application styling properties of the navigation bar.
	/// </summary>
	public enum UltraNavigationBarApplicationStylingCustomProperty
	{

	}
}
