using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles the adjustment of an element.
	/// </summary>
	public delegate void UIElementAdjustedEventHandler(object sender, UIElementAdjustedEventArgs e);
}
