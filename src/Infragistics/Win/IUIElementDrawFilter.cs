/*
 * Declares a draw filter: one call names the drawing phases it takes over, another draws a given
 * phase; both take the draw parameters by ref.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Takes over phases of drawing an element.
	/// </summary>
	public interface IUIElementDrawFilter
	{
		Infragistics.Win.DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams);
		bool DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams);
	}
}
