/*
 * Represents one cell on a worksheet of an external workbook as a calc reference, and compares
 * external references for overlap and containment. ExternalCellCalcReference keeps a worksheet
 * reference and a cell address. Its containment tests pass that sheet as both ends of a one-sheet
 * span and that cell as a one-cell region to ExternalCalcReferenceUtilities.ContainsReference.
 * That method resolves the other reference, turns it into a span of sheets plus a region through
 * GetSpan, and compares workbook, sheet indexes and region. Values are read from the cache of the
 * external worksheet reference.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region ExternalCellCalcReference

	/// <summary>
	/// A cell of a worksheet of another workbook ([Book2.xlsx]Sheet1!A1). Its value is the one the file cached for
	/// the cell; the external workbook is not calculated.
	/// </summary>
	internal sealed class ExternalCellCalcReference : RefBase
	{
		#region Member Variables

		private readonly WorksheetReferenceExternal worksheetReference;
		private readonly WorksheetCellAddress address;

		#endregion // Member Variables

		#region Constructor

		public ExternalCellCalcReference( WorksheetReferenceExternal worksheetReference, WorksheetCellAddress address )
		{
			this.worksheetReference = worksheetReference;
			this.address = address;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override short ColumnIndex
		{
			get { return this.address.ColumnIndex; }
		}

		/// <summary>
		/// Overlap test rather than subset (last argument false): true when the other external
		/// reference covers this cell on this sheet.
		/// </summary>
		public override bool ContainsReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.worksheetReference, this.worksheetReference,
				new WorksheetRegionAddress( this.address, this.address ), inReference, false );
		}

		public override string ElementName
		{
			get
			{
				// The prefix comes from the external file name and sheet name, and the address is
				// always written in A1 mode whatever mode the workbook uses.
				return Utilities.CreateReferenceString( this.worksheetReference.WorkbookReference.FileName, this.worksheetReference.Name )
					+ this.address.ToString( false, false, this.Workbook.CurrentFormat, CellReferenceMode.A1 );
			}
		}

		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			ExternalCellCalcReference reference = resolvedReference as ExternalCellCalcReference;

			if ( null == reference )
				return false;

			// Equal only to another external cell reference with the same worksheet reference and
			// the same address, which keeps this consistent with GetHashCode below.
			return this.worksheetReference == reference.worksheetReference
				&& this.address == reference.address;
		}

		public override int GetHashCode()
		{
			// Shift binds tighter than XOR, so this is the worksheet hash XOR (address hash
			// shifted left by one).
			return this.worksheetReference.GetHashCode() ^ this.address.GetHashCode() << 1;
		}

		public override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.worksheetReference, this.worksheetReference,
				new WorksheetRegionAddress( this.address, this.address ), inReference, true );
		}

		public override WorksheetRow Row
		{
			// Returns null because the cell lives in an external worksheet with no WorksheetRow in
			// this workbook, so code that reads Row must allow for null.
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this.address.RowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			// The value is whatever the cache of the external worksheet holds for this row and
			// column, wrapped as it is.
			get { return new ExcelCalcValue( this.worksheetReference.GetCachedValue( this.address.RowIndex, this.address.ColumnIndex ) ); }
		}

		public override Workbook Workbook
		{
			// This is the workbook the external reference resolves to, and ElementName reads its
			// CurrentFormat.
			get { return this.worksheetReference.WorkbookReference.TargetWorkbook; }
		}

		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
		}

		#endregion // Base Class Overrides

		#region Public Properties

		public WorksheetCellAddress Address
		{
			get { return this.address; }
		}

		#endregion // Public Properties
	}

	#endregion // ExternalCellCalcReference

	#region ExternalCalcReferenceUtilities

	/// <summary>
	/// The comparisons of the calc references into other workbooks: each names a span of worksheets of one external
	/// workbook and a region on them.
	/// </summary>
	internal static class ExternalCalcReferenceUtilities
	{
		/// <summary>
		/// Whether the reference's cells meet the span and region (subset: lie all within them).
		/// </summary>
		public static bool ContainsReference( WorksheetReference first, WorksheetReference last, WorksheetRegionAddress address,
			IExcelCalcReference inReference, bool subset )
		{
			WorksheetReference otherFirst;
			WorksheetReference otherLast;
			WorksheetRegionAddress otherAddress;
			// Any resolved reference that is not one of the four external kinds makes GetSpan
			// fail, so a reference into this workbook never overlaps or lies inside an external
			// one.
			if ( GetSpan( ExcelCalcEngine.GetResolvedReference( inReference ), out otherFirst, out otherLast, out otherAddress ) == false )
				return false;

			// References into different external workbooks never meet, whatever their sheets and
			// regions.
			if ( first.WorkbookReference != otherFirst.WorkbookReference )
				return false;

			if ( subset )
			{
				// Subset means the other span of sheets lies within ours and its region lies
				// within ours; for example, sheets 1 to 3 with A1:C3 contain sheet 2 with B2.
				return first.FirstWorksheetIndex <= otherFirst.FirstWorksheetIndex &&
					otherLast.FirstWorksheetIndex <= last.FirstWorksheetIndex &&
					address.Contains( otherAddress );
			}

			// Overlap is the usual interval test on the sheet indexes plus a region intersection;
			// for example, sheets 2 to 4 and sheets 1 to 2 share sheet 2, since 2 <= 2 and 1 <= 4.
			return first.FirstWorksheetIndex <= otherLast.FirstWorksheetIndex &&
				otherFirst.FirstWorksheetIndex <= last.FirstWorksheetIndex &&
				address.IntersectsWith( otherAddress );
		}

		/// <summary>
		/// Turns any of the four external reference kinds into a first and last worksheet plus a
		/// region, and a single cell becomes a one-cell region.
		/// </summary>
		private static bool GetSpan( IExcelCalcReference reference, out WorksheetReference first, out WorksheetReference last, out WorksheetRegionAddress address )
		{
			ExternalCellCalcReference cell = reference as ExternalCellCalcReference;
			if ( cell != null )
			{
				first = last = cell.WorksheetReference;
				address = new WorksheetRegionAddress( cell.Address, cell.Address );
				return true;
			}

			ExternalRegionCalcReference region = reference as ExternalRegionCalcReference;
			if ( region != null )
			{
				first = last = region.WorksheetReference;
				address = region.Address;
				return true;
			}

			MultiSheetExternalCellCalcReference multiSheetCell = reference as MultiSheetExternalCellCalcReference;
			if ( multiSheetCell != null )
			{
				first = multiSheetCell.FirstWorksheetReference;
				last = multiSheetCell.LastWorksheetReference;
				address = new WorksheetRegionAddress( multiSheetCell.Address, multiSheetCell.Address );
				return true;
			}

			MultiSheetExternalRegionCalcReference multiSheetRegion = reference as MultiSheetExternalRegionCalcReference;
			if ( multiSheetRegion != null )
			{
				first = multiSheetRegion.FirstWorksheetReference;
				last = multiSheetRegion.LastWorksheetReference;
				address = multiSheetRegion.Address;
				return true;
			}

			// The out parameters must be assigned even on failure, so they get null and an empty
			// region.
			first = last = null;
			address = new WorksheetRegionAddress();
			return false;
		}
	}

	#endregion // ExternalCalcReferenceUtilities
}
