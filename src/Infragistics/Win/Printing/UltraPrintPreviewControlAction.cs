/*
 * Names each action the print preview control can perform. The values are implicit and counted
 * from zero in declaration order, so inserting a member renumbers every member after it.
 */
using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The actions the preview control performs (PerformAction and its key action mappings).
	/// </summary>
	public enum UltraPrintPreviewControlAction
	{
		ScrollUp,
		ScrollDown,
		ScrollLeft,
		ScrollRight,
		ScrollPageUp,
		ScrollPageDown,
		ScrollPageLeft,
		ScrollPageRight,
		ScrollToTop,
		ScrollToBottom,
		ScrollToLeft,
		ScrollToRight,
		ScrollToFirstPage,
		ScrollToLastPage,
		ScrollToNextPage,
		ScrollToPreviousPage,
		LineUp,
		LineDown,
		PageUp,
		PageDown,
		PageFirst,
		PageLast,
		PageGoTo,
		PageGoFrom,
		ColumnLeft,
		ColumnRight,
		ColumnFirst,
		ColumnLast,
		PositionLeft,
		PositionRight,
		ZoomIn,
		ZoomOut,
		/// <summary>
		/// ViewNext and ViewPrevious are separate members from NextView and PreviousView below, and
		/// each has its own value.
		/// </summary>
		ViewNext,
		ViewPrevious,
		NextView,
		PreviousView,
		ViewReset,
		ClearViewHistory
	}
}
