using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// An entry of the .xls EXTERNSHEET record ([MS-XLS] XTI) that names no worksheet of its workbook: a sheet that was
	/// deleted (index -1), or the workbook as a whole (index -2, the names of add-ins and of other workbooks). Its cells
	/// are #REF!; the save writes the entry back as it was.
	/// </summary>
	internal sealed class WorksheetReferenceNoWorksheet : WorksheetReference
	{
		#region Member Variables

		private readonly int index;

		#endregion // Member Variables

		#region Constructor

		public WorksheetReferenceNoWorksheet( WorkbookReferenceBase workbookReference, int index )
			: base( workbookReference )
		{
			this.index = index;
		}

		#endregion // Constructor

		#region Properties

		public override int FirstWorksheetIndex
		{
			get { return this.index; }
		}

		public override int LastWorksheetIndex
		{
			get { return this.index; }
		}

		public override string Name
		{
			get { return null; }
		}

		public override string LastWorksheetName
		{
			get { return null; }
		}

		#endregion // Properties

		#region Methods

		public override IExcelCalcReference GetCalcReference( WorksheetCellAddress cellAddress )
		{
			return ExcelReferenceError.Instance;
		}

		public override IExcelCalcReference GetCalcReference( WorksheetRegionAddress regionAddress )
		{
			return ExcelReferenceError.Instance;
		}

		// A deleted sheet is #REF!; the workbook as a whole is named by its file name alone (nothing for this workbook
		// and the add-ins).
		public override string GetReferenceName( GetFormulaStringInfo getFormulaStringInfo, bool includeWorkbookName )
		{
			if ( this.index != -2 )
				return "#REF!";

			string fileName = this.WorkbookReference.FileName;
			return string.IsNullOrEmpty( fileName ) ? string.Empty : "[" + fileName + "]!";
		}

		#endregion // Methods
	}
}
