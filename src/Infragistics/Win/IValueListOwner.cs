/*
 * Declares the owner side of a shown value list: the callbacks the list makes as it closes up,
 * gains focus and changes or commits its selection, and the controls, images, value lists,
 * appearance and scroll bar and display styles the owner supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// The owner of a value list while the list is shown.
	/// </summary>
	public interface IValueListOwner
	{
		void OnCloseUp();
		void OnSelectedItemChanged();
		void OnSelectionChangeCommitted();
		void ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps);
		Control Control { get; }
		IUltraControl UltraControl { get; }
		Control EditControl { get; }
		ImageList ImageList { get; }
		bool IsDropDownList { get; }
		Size SizeOfImages { get; }
		ValueListsCollection ValueLists { get; }
		void OnListGotFocus();
		ScrollBarLook ScrollBarLook { get; }
		ScrollBarViewStyle ScrollBarViewStyle { get; }
		EmbeddableElementDisplayStyle DisplayStyle { get; }
	}
}
