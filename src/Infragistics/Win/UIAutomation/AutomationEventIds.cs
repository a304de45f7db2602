/*
 * Numbers the UI automation events the library can raise, using the Windows UI Automation event id
 * for each. Utilities.GetAutomationEvent turns each member into a framework AutomationEvent.
 */
using System;

namespace Infragistics.Win.UIAutomation
{
	/// <summary>
	/// UI automation events; the values are the UI Automation event ids of Windows.
	/// </summary>
	public enum AutomationEventIds
	{
		ToolTipOpened = 20000,
		ToolTipClosed = 20001,
		StructureChanged = 20002,
		/// <summary>
		/// This is an alias with the same value as StructureChanged, so a switch on either name
		/// reaches the StructureChanged case.
		/// </summary>
		StructureChangedEventId = StructureChanged,
		MenuOpened = 20003,
		PropertyChanged = 20004,
		AutomationFocusChanged = 20005,
		AsyncContentLoaded = 20006,
		MenuClosed = 20007,
		LayoutInvalidated = 20008,
		Invoked = 20009,
		ElementAddedToSelection = 20010,
		ElementRemovedFromSelection = 20011,
		ElementSelected = 20012,
		Invalidated = 20013,
		TextSelectionChanged = 20014,
		TextChanged = 20015,
		WindowOpened = 20016,
		WindowClosed = 20017,
		/// <summary>
		/// The values jump from 20017 to 20020, and no member uses 20018 or 20019.
		/// </summary>
		InputReachedTarget = 20020,
		InputReachedOtherElement = 20021,
		InputDiscarded = 20022
	}
}
