using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A control shown in the drop-down of a color picker.
	/// </summary>
	public interface IColorPickerChildControl
	{
		bool ProcessKey(System.Windows.Forms.Keys keyData);
		ColorPickerControlSelectionCommittedDelegate SelectionCommittedDelegate { get; set; }
	}
}
