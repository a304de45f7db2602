/*
 * Names the tab control's events. UltraTabControlEventManager sizes its slots by this enum's
 * member count and indexes them by each member's integer value.
 */
using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Identifies the events of the tab control.
	/// </summary>
	public enum UltraTabControlEventId
	{
		MouseEnterElement,
		MouseLeaveElement,
		SelectedTabChanging,
		SelectedTabChanged,
		TabDataInitialized,
		TabMoving,
		TabMoved,
		TabPageResized,
		TabScrolling,
		TabScrolled,
		PerformingAction,
		PerformedAction,
		ActiveTabChanging,
		ActiveTabChanged,
		TabClosing,
		TabClosed,
		BeforeNewTabButtonClicked,
		/// <summary>
		/// Last of 18 members, value 17.
		/// </summary>
		AfterNewTabButtonClicked
	}
}
