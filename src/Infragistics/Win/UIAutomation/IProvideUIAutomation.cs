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
	/// An object with a UI automation provider.
	/// </summary>
	public interface IProvideUIAutomation
	{
		IRawElementProviderFragment UIAutomationProvider { get; }
	}
}
