using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// Finds the UI automation provider at a point.
	/// </summary>
	public interface IAutomationProviderFromPoint
	{
		IRawElementProviderFragment AutomationProviderFromPoint(Point clientPoint);
	}
}
