namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A DDE conversation or OLE object that formulas link to (ddeLink/oleLink of an external link part): the workbook
	/// it belongs to; it has no worksheets.
	/// </summary>
	internal abstract class LinkWorkbookReferenceBase : WorkbookReferenceBase
	{
		private readonly Workbook targetWorkbook;

		protected LinkWorkbookReferenceBase( Workbook targetWorkbook )
		{
			this.targetWorkbook = targetWorkbook;
		}

		public override Workbook TargetWorkbook
		{
			get { return this.targetWorkbook; }
		}

		public override WorksheetReference GetWorksheetReference( int worksheetIndex )
		{
			return null;
		}

		public override WorksheetReference GetWorksheetReference( string firstWorksheetName, string lastWorksheetName )
		{
			return null;
		}

		public override string GetWorksheetName( int worksheetIndex )
		{
			return null;
		}
	}
}
