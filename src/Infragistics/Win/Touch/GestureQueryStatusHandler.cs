using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Handles the GestureQueryStatus event.
	/// </summary>
	public delegate void GestureQueryStatusHandler(object sender, GestureQueryStatusEventArgs e);
}
