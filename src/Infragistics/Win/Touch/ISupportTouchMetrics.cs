using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// A component that changes its metrics in touch mode.
	/// </summary>
	public interface ISupportTouchMetrics
	{
		void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion);
		void OnTouchProviderStateChange(bool invalidate);
	}
}
