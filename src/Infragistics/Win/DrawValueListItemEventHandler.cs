using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles the drawing of a value list item.
	/// </summary>
	public delegate void DrawValueListItemEventHandler(object sender, DrawValueListItemEventArgs e);
}
