using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Handles the loading of the style information of an assembly.
	/// </summary>
	internal delegate void AssemblyStyleInfoLoadedEventHandler(object sender, AssemblyStyleInfoLoadedEventArgs e);
}
