using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Changes the cursor shown over an element.
	/// </summary>
	public interface IUIElementCursorFilter
	{
		void BeforeSetCursor(UIElement element, bool adjustableArea, ref Cursor cursor);
	}
}
