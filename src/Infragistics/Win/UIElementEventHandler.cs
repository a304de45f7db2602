using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles an event of an element.
	/// </summary>
	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
