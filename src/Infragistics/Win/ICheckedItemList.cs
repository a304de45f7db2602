/*
 * Declares a list whose items are checked by index, with a value, text built from values and a
 * separator, and an enabled state.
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
	/// A list whose items can be checked.
	/// </summary>
	public interface ICheckedItemList
	{
		object Value { get; set; }
		string GetText(object value, string listSeparator);
		/// <summary>
		/// Overload taking a list of values instead of one; both take the separator as a parameter.
		/// </summary>
		string GetText(IList values, string listSeparator);
		bool Enabled { get; }
		CheckStyle CheckBoxStyle { get; }
		CheckState GetCheckState(int index);
		void SetCheckState(int index, CheckState checkState);
		event EditorCheckedListSettings.CheckStateChangedHandler CheckStateChanged;
	}
}
