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
		private int calculationSuspensionCount;
		private string openPassword;
		private System.Security.SecureString openPasswordSecure;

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

		/// <summary>
		/// Gets whether the calculations of the workbook are suspended (while the count of suspensions is above 0).
		/// </summary>
		internal bool AreCalculationsSuspended
		{
			get { return this.calculationSuspensionCount > 0; }
		}

		/// <summary>
		/// Called by the engine when the volatile formulas become dirty (they are calculated again when their values
		/// are next read); the workbook keeps no state of its own for it.
		/// </summary>
		internal void OnVolatileFormulasDirtied()
		{
		}

		/// <summary>
		/// Tells the workbook's owner, when one is attached, that the engine gave a cell a new value.
		/// </summary>
		internal void RaiseCellChangeNotification( WorksheetRow row, short columnIndex )
		{
			if ( this.owner != null )
				this.owner.OnCellValueChange( row, columnIndex );
		}

		/// <summary>
		/// Keeps the password the workbook was opened with (from the load options).
		/// </summary>
		internal void SetOpenPassword( string password )
		{
			this.openPassword = password;
			this.openPasswordSecure = null;
		}

		internal void SetOpenPassword( System.Security.SecureString password )
		{
			this.openPasswordSecure = password;
			this.openPassword = null;
		}
	}
}
