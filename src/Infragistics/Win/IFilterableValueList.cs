using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A value list that can hide the items a filter does not match; its selected item is the
	/// value list's.
	/// </summary>
	public interface IFilterableValueList : IValueList
	{
		bool IsItemVisible(int index);
		int ApplyFilter(object value, AutoSuggestFilterMode filterMode);
		void RemoveFilter();
	}
}
