using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// A container that positions layout items.
	/// </summary>
	public interface ILayoutContainer
	{
		void PositionItem(ILayoutItem item, Rectangle rect, object containerContext);
		Rectangle GetBounds(object containerContext);
	}
}
