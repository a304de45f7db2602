/*
 * Evaluates a cell's data validation formula outside the normal dependency network. The reference
 * starts dirty, is never added to the calc network, reports no predecessors, and contains nothing
 * and is a subset of nothing. Its value always comes from the assigned formula's calculated value.
 * Equality and hashing follow the same row-and-column rule as ordinary cell references.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;


namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Reference used to evaluate a data validation formula for a cell.
	/// </summary>
	internal sealed class DataValidationCalcReference : CellCalcReferenceBase
	{
		#region Constructor
		public DataValidationCalcReference(WorksheetRow row, Int16 columnIndex, bool requiresScalar)
             : base(row, columnIndex)
        {
            this.RequiresScalar = requiresScalar;
            // Marked dirty from construction so the reference is treated as needing calculation
            // before its value is read.
            this.IsDirty = true;
		}
		#endregion //Constructor

		#region Base class overrides
		#region ContainsReference
		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			return false;
		}
		#endregion //ContainsReference

		#region EqualsReferenceHelper
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			DataValidationCalcReference inRef = resolvedReference as DataValidationCalcReference;
			if (inRef == null)
				return false;

			if (this._rowReadOnly == inRef._rowReadOnly)
				return this._columnIndexReadOnly == inRef._columnIndexReadOnly;
			return false;
		}
		#endregion //EqualsReferenceHelper

		#region GetHashCode
		public override int GetHashCode()
		{
			return this._rowReadOnly.GetHashCode() ^ (this._columnIndexReadOnly << 16);
		}
		#endregion //GetHashCode

		#region IsSubsetReference
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return false;
		}
		#endregion //IsSubsetReference

		#region Predecessors
		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			get
			{
				return EmptyReferencesCollection.Instance;
			}
		}
		#endregion //Predecessors

		#region ShouldAddFormulaToCalcNetwork
		protected override bool ShouldAddFormulaToCalcNetwork
		{
			get
			{
				return false;
			}
		}
		#endregion //ShouldAddFormulaToCalcNetwork

		#region ValueInternal
		protected override sealed ExcelCalcValue ValueInternal
		{
			get
			{
				// A formula must be assigned before this is read, because unlike the base class
				// there is no fallback to the stored cell value.
				return this.Formula.CalculatedValue;
			}
		}
		#endregion //ValueInternal
		#endregion //Base class overrides

		#region Properties
		/// <summary>
		/// Fixed by the constructor; the private setter is not used anywhere else here.
		/// </summary>
		public bool RequiresScalar
		{ get; private set; }
		#endregion //Properties
	}
}
