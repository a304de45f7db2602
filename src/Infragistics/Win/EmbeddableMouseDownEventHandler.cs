using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles a mouse down on an embeddable element.
	/// </summary>
	public delegate void EmbeddableMouseDownEventHandler(object sender, EmbeddableMouseDownEventArgs e);
}
