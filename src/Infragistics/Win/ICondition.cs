using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A condition a value is matched against.
	/// </summary>
	public interface ICondition : ICloneable
	{
		bool Matches(object value, IConditionContextProvider contextProvider);
		event EventHandler PropertyChanged;
	}
}
