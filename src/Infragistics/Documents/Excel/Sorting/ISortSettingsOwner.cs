using System.Globalization;

namespace Infragistics.Documents.Excel.Sorting
{
	// What the sort settings ask of their owner (the worksheet, the filter settings).
	internal interface ISortSettingsOwner : IWorkbookProvider
	{
		/// <summary>
		/// The culture text is compared in when the cells are sorted.
		/// </summary>
		CultureInfo Culture { get; }

		/// <summary>
		/// The cells the sort conditions apply to (null when there are none).
		/// </summary>
		WorksheetRegion SortRegion { get; }

		/// <summary>
		/// Called when the sort conditions changed: the owner sorts its cells again.
		/// </summary>
		void OnSortSettingsModified();
	}
}
