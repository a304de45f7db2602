/*
 * Lists the key actions of the tab control as a plain enum with implicit values. Each member's
 * number is its position in the list, so inserting or reordering members changes the numbers of
 * all members after it.
 */
using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The actions the tab control performs for keys.
	/// </summary>
	public enum UltraTabControlAction
	{
		/// <summary>
		/// NavigateUp has value 0, so an action field that was never set reads as NavigateUp.
		/// </summary>
		NavigateUp,
		NavigateDown,
		NavigateLeft,
		NavigateRight,
		NavigateToFirstTab,
		NavigateToLastTab,
		NavigatePageUp,
		NavigatePageDown,
		SelectActiveTab,
		NavigateNextTab,
		NavigatePreviousTab,
		CloseActiveTab,
		ActivateFirstTab,
		ActivateLastTab,
		ActivateNextTab,
		ActivatePreviousTab,
		ActivateTabNextPage,
		ActivateTabNextRow,
		ActivateTabPreviousPage,
		ActivateTabPreviousRow,
		NavigateNextRow,
		NavigatePreviousRow,
		SelectFirstTab,
		SelectLastTab,
		SelectNextTab,
		SelectPreviousTab,
		SelectTabNextPage,
		SelectTabNextRow,
		SelectTabPreviousPage,
		SelectTabPreviousRow,
		ActivatePreviousTabSensitive,
		ActivateNextTabSensitive,
		ActivateTabPreviousRowSensitive,
		ActivateTabNextRowSensitive,
		NavigateLastTab,
		NavigateFirstTab,
		ActivateTabNextPageSensitive,
		ActivateTabPreviousPageSensitive,
		NavigateTabNextRow,
		NavigateTabPreviousRow,
		KeyboardNavigateNextPage,
		KeyboardNavigatePrevPage,
		KeyboardNavigateFirstTab,
		KeyboardNavigateLastTab,
		KeyboardNavigateNextTab,
		KeyboardNavigatePrevTab,
		KeyboardNavigateNextRow,
		KeyboardNavigatePrevRow,
		SelectNextPage,
		SelectPrevPage,
		SelectPrevTab,
		/// <summary>
		/// SelectPrevRow is the last of 53 members and has value 52; adding members after it leaves
		/// the earlier values unchanged.
		/// </summary>
		SelectNextRow,
		SelectPrevRow
	}
}
