using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// The owner of the navigation bar's locations and settings.
	/// </summary>
	public interface ISubObjectOwner
	{
		UltraNavigationBar Control { get; }
		void DirtyLocationTextButtonMetrics();
	}
}
