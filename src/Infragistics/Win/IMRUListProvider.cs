using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides the most recently used list of a value list.
	/// </summary>
	public interface IMRUListProvider
	{
		bool SupportsMRUList { get; }
		System.Collections.ArrayList MRUList { get; }
		int MaxItems { get; }
		void OnSelectionChangeCommitted(ValueListItem item);
	}
}
