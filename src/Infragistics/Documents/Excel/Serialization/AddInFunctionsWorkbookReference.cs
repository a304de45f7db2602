namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The reference of the add-in functions a workbook's formulas call ([MS-XLS] SupBook, the add-in form): it
	/// holds no worksheets, only the names of the functions.
	/// </summary>
	internal sealed class AddInFunctionsWorkbookReference : WorkbookReferenceBase
	{
		#region Member Variables

		private readonly Workbook workbook;

		#endregion // Member Variables

		#region Constructor

		public AddInFunctionsWorkbookReference( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Methods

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

		#endregion // Methods

		#region Properties

		public override Workbook TargetWorkbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties
	}
}
