/*
 * Declares a list an editor drops down: it maps between item indexes, display texts and data
 * values, tracks the selected item and dropped-down state, moves or scrolls the selection, and is
 * activated and deactivated for an owner.
 */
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
	/// A list of values with display texts that an editor drops down.
	/// </summary>
	public interface IValueList
	{
		bool SortByValue { get; }
		void MoveNextItemPreviousItem(bool previous);
		void Activate(IValueListOwner owner);
		void CloseUp();
		void DeActivate(IValueListOwner owner);
		string GetText(int index);
		void ScrollPageUpPageDown(bool pageUp);
		void MoveFirstItemLastItem(bool last);
		/// <summary>
		/// The index is passed by ref so the lookup can report the matched item's position.
		/// </summary>
		string GetText(object dataValue, ref int index);
		object GetValue(int index);
		object GetValue(string text, ref int index);
		object GetValue(string text, ref int index, int beginAtIndex, bool partial);
		bool IsDroppedDown { get; }
		void ResolveItemAppearance(int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags, Infragistics.Win.AppStyling.ComponentRole componentRole);
		int SelectedItemIndex { get; set; }
		int ItemCount { get; }
		bool DropDown(Rectangle editAreaInScreenCoords, int index, string text);
		bool ShouldDisplayText { get; }
		bool ShouldDisplayImage { get; }
	}
}
