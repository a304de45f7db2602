using System;

namespace Infragistics.Win.UIActionNotification
{
	/// <summary>
	/// The arguments of a UI action notification.
	/// </summary>
	public interface IUIActionEventArgs
	{
		UIAction Action { get; }
	}
}
