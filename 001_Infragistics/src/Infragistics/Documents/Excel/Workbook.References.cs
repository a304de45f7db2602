using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The workbook as its formulas refer to it, and the engine that calculates them.
	public partial class Workbook
	{
		private CurrentWorkbookReference currentWorkbookReference;
		private ExcelCalcEngine calcEngine;

		/// <summary>
		/// Gets the reference formulas use for this workbook (its worksheets by position and by name).
		/// </summary>
		internal CurrentWorkbookReference CurrentWorkbookReference
		{
			get
			{
				if ( this.currentWorkbookReference == null )
					this.currentWorkbookReference = new CurrentWorkbookReference( this );

				return this.currentWorkbookReference;
			}
		}

		/// <summary>
		/// Gets the calculation engine of the workbook's formulas, made when first asked for.
		/// </summary>
		internal ExcelCalcEngine CalcEngine
		{
			get
			{
				if ( this.calcEngine == null )
					this.calcEngine = new ExcelCalcEngine( this );

				return this.calcEngine;
			}
		}
	}
}
