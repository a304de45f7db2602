using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// An object whose appearance follows the application style.
	/// </summary>
	public interface ISupportAppStyling
	{
		/// <summary>
		/// The component role that resolves the object's appearances from the application style.
		/// </summary>
		ComponentRole ComponentRole { get; }
	}
}
