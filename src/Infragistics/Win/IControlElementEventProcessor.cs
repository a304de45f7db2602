using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A control that passes its events to the control elements registered with it.
	/// </summary>
	public interface IControlElementEventProcessor
	{
		System.Collections.Generic.List<WeakReference> ControlUIElements { get; }
		bool HasControlUIElements { get; }
	}
}
