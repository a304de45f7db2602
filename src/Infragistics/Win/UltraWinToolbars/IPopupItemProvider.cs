using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A component that provides popup items by key.
	/// </summary>
	public interface IPopupItemProvider
	{
		string[] GetPopupList();
		IPopupItem GetPopupItem(string key);
		string VerifyPopupItemKey(string key);
	}
}
