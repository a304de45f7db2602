using System;
using Microsoft.Win32;

namespace Infragistics.Win
{
	/// <summary>
	/// Hands the system's UserPreferenceChanged event on to an owner until it is disposed. The owner is held
	/// weakly, so the static system event does not keep it alive.
	/// </summary>
	public class UserPreferenceChangedTracker : IDisposable
	{
		private WeakReference owner;

		/// <summary>Starts tracking for the given owner.</summary>
		public UserPreferenceChangedTracker(IHandleUserPreferenceChanged owner)
		{
			this.owner = new WeakReference(owner);
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
		}

		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			IHandleUserPreferenceChanged handler = null != this.owner ? this.owner.Target as IHandleUserPreferenceChanged : null;

			if (null != handler)
				handler.OnUserPreferenceChanged(sender, e);
			else
				this.Dispose();
		}

		/// <summary>Stops tracking.</summary>
		public void Dispose()
		{
			if (null == this.owner)
				return;

			SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
			this.owner = null;
		}
	}
}
