using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A control with a main element.
	/// </summary>
	public interface IUltraControlElement
	{
		ControlUIElementBase MainUIElement { get; }
	}
}
