using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Takes part in the creation of the child elements of an element.
	/// </summary>
	public interface IUIElementCreationFilter
	{
		void AfterCreateChildElements(UIElement parent);
		bool BeforeCreateChildElements(UIElement parent);
	}
}
