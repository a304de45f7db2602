using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The actions the preview thumbnail performs (PerformAction and its key action mappings).
	/// </summary>
	public enum UltraPrintPreviewThumbnailAction
	{
		ScrollUp,
		ScrollDown,
		ScrollLeft,
		ScrollRight,
		ScrollUpAmount,
		ScrollDownAmount,
		ScrollLeftAmount,
		ScrollRightAmount,
		ScrollPageUp,
		ScrollPageDown,
		ScrollPageLeft,
		ScrollPageRight,
		ScrollToTop,
		ScrollToBottom,
		ScrollToLeft,
		ScrollToRight,
		ScrollToFirstRow,
		ScrollToLastRow,
		ScrollToFirstColumn,
		ScrollToLastColumn,
		ScrollToFirstPage,
		ScrollToLastPage,
		ScrollToNextPage,
		ScrollToPreviousPage,
		GoToFirstPage,
		GoToLastPage,
		GoToNextPage,
		GoToPreviousPage,
		ZoomIn,
		ZoomOut
	}
}
