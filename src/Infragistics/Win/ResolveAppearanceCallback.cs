using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Resolves an appearance for an element.
	/// </summary>
	public delegate void ResolveAppearanceCallback(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
}
