using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles the initialization of a data bound item.
	/// </summary>
	public delegate void InitializeDataItemHandler(object sender, InitializeDataItemEventArgs e);
}
