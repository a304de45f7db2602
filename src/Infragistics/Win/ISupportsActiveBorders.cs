using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// An element whose borders are drawn as active when the mouse is over it.
	/// </summary>
	public interface ISupportsActiveBorders
	{
		EmbeddableElementDisplayStyle DisplayStyle { get; }
		bool IsMouseOver { get; }
		Color BackColor { get; }
		void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, UIRole role, RoleState roleState);
	}
}
