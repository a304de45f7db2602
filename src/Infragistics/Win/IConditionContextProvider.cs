using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Gives a condition the context of the value it matches.
	/// </summary>
	public interface IConditionContextProvider
	{
		object Context { get; }
	}
}
