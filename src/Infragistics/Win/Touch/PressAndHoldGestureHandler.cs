using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Handles the PressAndHoldGesture event.
	/// </summary>
	public delegate void PressAndHoldGestureHandler(object sender, PressAndHoldGestureEventArgs e);
}
