using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	// The filter and the sort condition of a table column.
	public sealed partial class WorksheetTableColumn : IFilterable
	{
		#region Member Variables

		private Filter filter;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets the filter of the column; null when its rows are not filtered.
		/// </summary>
		public Filter Filter
		{
			get { return this.filter; }
			internal set { this.filter = value; }
		}

		/// <summary>
		/// Gets the condition the table's sort settings have on the column; null when there is none.
		/// </summary>
		public SortCondition SortCondition
		{
			get { return this.table.SortSettings.SortConditions[ this ]; }
		}

		#endregion // Properties

		#region IFilterable Members

		// The worksheet column of the table column.
		short IFilterable.ColumnIndex
		{
			get { return (short)( this.table.WholeTableAddress.FirstColumnIndex + this.Index ); }
		}

		#endregion // IFilterable Members
	}
}
