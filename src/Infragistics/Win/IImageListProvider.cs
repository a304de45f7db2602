using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides an image list.
	/// </summary>
	public interface IImageListProvider
	{
		ImageList ImageList { get; }
	}
}
