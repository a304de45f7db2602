using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// An item of a layout.
	/// </summary>
	public interface ILayoutItem
	{
		Size MinimumSize { get; }
		Size PreferredSize { get; }
		bool IsVisible { get; }
	}
}
