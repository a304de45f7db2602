using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	// Used where a conditional format tells whether its formula refers to another worksheet and for formulas read
	// outside a workbook: a worksheet a 3D reference names (Sheet2!A1) that is known only by its name, not yet
	// connected to a worksheet of a workbook. It refers to no cells; Connect gives the reference to the worksheet of
	// the name in a workbook.

	/// <summary>
	/// A worksheet of a 3D reference known only by its name.
	/// </summary>
	internal sealed class WorksheetReferenceSingleUnconnected : WorksheetReference
	{
		#region Member Variables

		private readonly string name;

		#endregion // Member Variables

		#region Constructor

		public WorksheetReferenceSingleUnconnected( string name )
			: base( null )
		{
			this.name = name;
		}

		#endregion // Constructor

		#region Properties

		public override int FirstWorksheetIndex
		{
			get { return -1; }
		}

		public override int LastWorksheetIndex
		{
			get { return -1; }
		}

		public override bool IsConnected
		{
			get { return false; }
		}

		public override string Name
		{
			get { return this.name; }
		}

		public override string LastWorksheetName
		{
			get { return this.name; }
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

		public override string GetReferenceName( GetFormulaStringInfo getFormulaStringInfo, bool includeWorkbookName )
		{
			return Utilities.CreateReferenceString( null, this.name );
		}

		#endregion // Methods
	}
}
