using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A form owned by a control.
	/// </summary>
	public interface IOwnedForm
	{
		Control Owner { get; }
	}
}
