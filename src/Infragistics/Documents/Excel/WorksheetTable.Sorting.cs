using System.Globalization;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	// The sort settings of a table, keyed by its columns, over its data rows.
	public sealed partial class WorksheetTable : ISortSettingsOwner
	{
		#region Member Variables

		private WorksheetTableSortSettings sortSettings;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets the sort settings of the table: the sort conditions on its columns, the case sensitivity and the sort
		/// method.
		/// </summary>
		public SortSettings<WorksheetTableColumn> SortSettings
		{
			get
			{
				if ( this.sortSettings == null )
					this.sortSettings = new WorksheetTableSortSettings( this );

				return this.sortSettings;
			}
		}

		#endregion // Properties

		#region ISortSettingsOwner Members

		CultureInfo ISortSettingsOwner.Culture
		{
			get { return this.worksheet != null ? this.worksheet.Culture : null; }
		}

		// The cells a sort of the table moves: its data rows.
		WorksheetRegion ISortSettingsOwner.SortRegion
		{
			get { return this.DataAreaRegion; }
		}

		void ISortSettingsOwner.OnSortSettingsModified()
		{
			this.SortSettings.ReapplySortConditionsToCells();
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.worksheet != null ? this.worksheet.Workbook : null; }
		}

		#endregion // ISortSettingsOwner Members
	}
}
