using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A control embedded in an element.
	/// </summary>
	public interface IEmbeddedControl
	{
		UIElement OwningElement { get; }
	}
}
