using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Called after an element has positioned its child elements.
	/// </summary>
	public delegate void AfterPositionChildElementsHandler(UIElement element);
}
