using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Provides touch metrics to controls.
	/// </summary>
	public interface ITouchProvider
	{
		bool TouchMetricsEnabled { get; }
	}
}
