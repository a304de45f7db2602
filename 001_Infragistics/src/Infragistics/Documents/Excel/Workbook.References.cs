using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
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

		/// <summary>
		/// Puts a formula a cell (or name) now owns in the calculation network.
		/// </summary>
		internal void AddFormula( SingleTargetFormula formula )
		{
			this.CalcEngine.AddFormula( formula );
		}

		/// <summary>
		/// Takes a formula out of the calculation network.
		/// </summary>
		internal void RemoveFormula( SingleTargetFormula formula )
		{
			this.CalcEngine.RemoveFormula( formula );
		}

		/// <summary>
		/// Calculates the reference (and what it depends on, data tables included) if it is not calculated.
		/// </summary>
		internal void EnsureCalculated( RefBase reference )
		{
			this.CalcEngine.EnsureCalculated( reference, true );
		}
	}
}
