using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Called when a color picker child control commits its selection.
	/// </summary>
	public delegate void ColorPickerControlSelectionCommittedDelegate(Color color, bool isCanceled);
}
