namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A workbook formulas refer to: the workbook itself (<see cref="CurrentWorkbookReference"/>) or an external
	/// one. It gives the references to its worksheets, by position or by name.
	/// </summary>
	internal abstract partial class WorkbookReferenceBase
	{
		/// <summary>
		/// Gets the reference to the worksheet at the position; null when there is none.
		/// </summary>
		public abstract WorksheetReference GetWorksheetReference( int worksheetIndex );

		/// <summary>
		/// Gets the reference to the worksheet of the name, or to the span of worksheets from the first to the
		/// last name (Sheet1:Sheet3) when a last name is given; null when a name is not a worksheet.
		/// </summary>
		public abstract WorksheetReference GetWorksheetReference( string firstWorksheetName, string lastWorksheetName );

		/// <summary>
		/// Gets the name of the worksheet at the position; null when there is none.
		/// </summary>
		public abstract string GetWorksheetName( int worksheetIndex );

		/// <summary>
		/// Gets the scope of the names defined for the whole workbook (as the names' Scope holds it): the workbook
		/// reference itself for another workbook.
		/// </summary>
		public virtual object WorkbookScope
		{
			get { return this; }
		}
	}
}
