/*
 * Acts as a calc reference to one cell address across a run of consecutive worksheets in another
 * workbook. The two worksheet references bound the run by their FirstWorksheetIndex. Reading the
 * value walks every index between them through the shared workbook reference, takes that sheet's
 * own calc reference for the cell, and turns its value into an array, so the result holds one
 * array per sheet in sheet order. The containment and subset tests pass the run and a one-cell
 * region to ExternalCalcReferenceUtilities and differ only in the last flag. Equality and hashing
 * use both bounds and the address together.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region MultiSheetExternalCellCalcReference

	/// <summary>
	/// A cell on a span of worksheets of another workbook ([Book2.xlsx]Sheet1:Sheet3!A1). Its value holds one array
	/// per worksheet with the value the file cached for the cell on it.
	/// </summary>
	internal sealed class MultiSheetExternalCellCalcReference : RefBase
	{
		#region Member Variables

		/// <summary>
		/// The first bound also supplies the workbook, the file name and the WorksheetReference of
		/// the whole reference.
		/// </summary>
		private readonly WorksheetReferenceExternal firstWorksheetReference;
		private readonly WorksheetReferenceExternal lastWorksheetReference;
		private readonly WorksheetCellAddress address;

		#endregion // Member Variables

		#region Constructor

		public MultiSheetExternalCellCalcReference( WorksheetReferenceExternal firstWorksheetReference, WorksheetReferenceExternal lastWorksheetReference, WorksheetCellAddress address )
		{
			this.firstWorksheetReference = firstWorksheetReference;
			this.lastWorksheetReference = lastWorksheetReference;
			this.address = address;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override short ColumnIndex
		{
			get { return this.address.ColumnIndex; }
		}

		public override bool ContainsReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.firstWorksheetReference, this.lastWorksheetReference,
				new WorksheetRegionAddress( this.address, this.address ), inReference, false );
		}

		public override string ElementName
		{
			get
			{
				// The file and sheet-run prefix comes from the first sheet's workbook file name
				// and both sheet names. The cell address is appended as A1 text in the target
				// workbook's current format.
				return Utilities.CreateReferenceString(
					this.firstWorksheetReference.WorkbookReference.FileName,
					this.firstWorksheetReference.Name,
					this.lastWorksheetReference.Name )
					+ this.address.ToString( false, false, this.Workbook.CurrentFormat, CellReferenceMode.A1 );
			}
		}

		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			MultiSheetExternalCellCalcReference reference = resolvedReference as MultiSheetExternalCellCalcReference;

			if ( null == reference )
				return false;

			return this.firstWorksheetReference == reference.firstWorksheetReference
				&& this.lastWorksheetReference == reference.lastWorksheetReference
				&& this.address == reference.address;
		}

		public override int GetHashCode()
		{
			// Shift binds tighter than XOR, so this is a ^ (b << 1) ^ (c << 2). The shifts keep
			// swapped bounds from generally hashing alike.
			return this.firstWorksheetReference.GetHashCode() ^ this.lastWorksheetReference.GetHashCode() << 1 ^ this.address.GetHashCode() << 2;
		}

		public override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.firstWorksheetReference, this.lastWorksheetReference,
				new WorksheetRegionAddress( this.address, this.address ), inReference, true );
		}

		public override WorksheetRow Row
		{
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this.address.RowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				WorkbookReferenceBase workbookReference = this.firstWorksheetReference.WorkbookReference;
				// The size is the last index minus the first, plus one. For example, a run from
				// sheet index 2 to 4 gives 3 arrays.
				ArrayProxy[] arrays = new ArrayProxy[ this.lastWorksheetReference.FirstWorksheetIndex - this.firstWorksheetReference.FirstWorksheetIndex + 1 ];
				for ( int i = 0; i < arrays.Length; i++ )
				{
					WorksheetReference worksheetReference = workbookReference.GetWorksheetReference( i + this.firstWorksheetReference.FirstWorksheetIndex );
					// Slot i maps to sheet index i plus the first index, so arrays[0] holds the
					// first sheet's cached cell value.
					arrays[ i ] = worksheetReference.GetCalcReference( this.address ).Value.ToArrayProxy();
				}

				return new ExcelCalcValue( arrays );
			}
		}

		public override Workbook Workbook
		{
			get { return this.firstWorksheetReference.WorkbookReference.TargetWorkbook; }
		}

		public override WorksheetReference WorksheetReference
		{
			get { return this.firstWorksheetReference; }
		}

		#endregion // Base Class Overrides

		#region Public Properties

		public WorksheetCellAddress Address
		{
			get { return this.address; }
		}

		public WorksheetReference FirstWorksheetReference
		{
			get { return this.firstWorksheetReference; }
		}

		public WorksheetReference LastWorksheetReference
		{
			get { return this.lastWorksheetReference; }
		}

		#endregion // Public Properties
	}

	#endregion // MultiSheetExternalCellCalcReference
}
