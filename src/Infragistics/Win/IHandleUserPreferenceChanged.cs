using System;
using Microsoft.Win32;

namespace Infragistics.Win
{
	/// <summary>
	/// An object told of changes to the user's system preferences by a <see cref="UserPreferenceChangedTracker"/>.
	/// </summary>
	public interface IHandleUserPreferenceChanged
	{
		/// <summary>Called when a user preference changes.</summary>
		void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e);
	}
}
