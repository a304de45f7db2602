/*
 * Represents one rectangular region repeated across a run of worksheets in an external workbook,
 * as a reference the calculation engine can use. The constructor visits each sheet index from the
 * first sheet reference to the last. It asks each sheet for its own reference to the same region
 * and stores the results as one array proxy per sheet, so the value is fixed when the object is
 * built. ContainsReference and IsSubsetReference resolve the reference passed in, then compare it
 * against four external reference kinds by workbook, by sheet index span and by region geometry.
 * Equality and hashing use the two sheet references and the address.
 */
using System;
using System.Collections.Generic;

using RtreeEntry = System.Collections.Generic.KeyValuePair<short, System.Collections.Generic.List<Infragistics.Documents.Excel.CalcEngine.IExcelCalcReference>>;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.CalcEngine;
using INT32 = System.Int32;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine 
{
	#region Base Class Implementation

	#region MultiSheetExternalRegionCalcReference
	/// <summary>
	/// The region spans both sheet bounds inclusively; sheets are ordered by their
	/// FirstWorksheetIndex.
	/// </summary>
	internal sealed class MultiSheetExternalRegionCalcReference : RefBase
	{
		#region Member Variables

		private WorksheetRegionAddress address;
		/// <summary>
		/// Bounds of the sheet span. Only their FirstWorksheetIndex values are compared, and the
		/// first bound also supplies the workbook and the single WorksheetReference.
		/// </summary>
		private WorksheetReferenceExternal firstWorksheetReference, lastWorksheetReference;
		/// <summary>
		/// Built once in the constructor and returned unchanged by ValueInternal.
		/// </summary>
		private ExcelCalcValue value;

		#endregion //Member Variables

		#region Constructor

		public MultiSheetExternalRegionCalcReference( WorksheetReferenceExternal firstWorksheetReference, WorksheetReferenceExternal lastWorksheetReference, WorksheetRegionAddress address )
		{
			this.firstWorksheetReference = firstWorksheetReference;
			this.lastWorksheetReference = lastWorksheetReference;
			this.address = address;

			WorkbookReferenceBase workbookReference = this.firstWorksheetReference.WorkbookReference;
			// The span is inclusive, so sheet indexes 2 through 4 give 4 - 2 + 1 = 3 slots.
			ArrayProxy[] arrays = new ArrayProxy[this.lastWorksheetReference.FirstWorksheetIndex - this.firstWorksheetReference.FirstWorksheetIndex + 1];
			for ( int i = 0; i < arrays.Length; i++ )
			{
				// Every sheet is looked up through the first bound's workbook reference; slot i
				// maps to sheet index first + i, so slot 0 is the first sheet.
				WorksheetReference wsRef = workbookReference.GetWorksheetReference( i + this.firstWorksheetReference.FirstWorksheetIndex );
				IExcelCalcReference calcRef = wsRef.GetCalcReference( this.address );
				// Each sheet's value for the same address becomes one array proxy, so the combined
				// value has one array per sheet in sheet order.
				arrays[i] = calcRef.Value.ToArrayProxy();

			} // end for

			// Wraps the per-sheet arrays in a single calculation value.
			this.value = new ExcelCalcValue( arrays );
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Reports the left column of the region, as if it were the anchor cell.
		/// </summary>
		public override short ColumnIndex
		{
			get
			{
				return this.address.FirstColumnIndex;
			}
		}

		#endregion //Properties

		#region Base Class Overrides

		#region ContainsReference

		/// <summary>
		/// Resolves the reference, then checks the workbook, the sheet span and the address. A cell
		/// must lie inside the region, while a region only needs to intersect it.
		/// </summary>
		public override bool ContainsReference( IExcelCalcReference inReference )
		{
			IExcelCalcReference reference = ExcelCalcEngine.GetResolvedReference( inReference );

			#region ExternalCellCalcReference

			if ( reference is ExternalCellCalcReference )
			{
				ExternalCellCalcReference extCellReference = (ExternalCellCalcReference)reference;

				// A single-sheet reference matches only if its sheet index falls within
				// first..last inclusive.
				return  this.FirstWorksheetReference.WorkbookReference == extCellReference.WorksheetReference.WorkbookReference &&
					this.FirstWorksheetReference.FirstWorksheetIndex <= extCellReference.WorksheetReference.FirstWorksheetIndex &&
					extCellReference.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extCellReference.Address );
			}

			#endregion // ExternalCellCalcReference

			#region ExternalRegionCalcReference

			if ( reference is ExternalRegionCalcReference )
			{
				ExternalRegionCalcReference extRegionCalcReference = (ExternalRegionCalcReference)reference;

				return  this.FirstWorksheetReference.WorkbookReference == extRegionCalcReference.WorksheetReference.WorkbookReference &&
					this.FirstWorksheetReference.FirstWorksheetIndex <= extRegionCalcReference.WorksheetReference.FirstWorksheetIndex &&
					extRegionCalcReference.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.IntersectsWith( extRegionCalcReference.Address );
			}
			#endregion // ExternalRegionCalcReference

			#region MultiSheetExternalCellCalcReference

			if ( reference is MultiSheetExternalCellCalcReference )
			{
				MultiSheetExternalCellCalcReference extMultiSheetCellCalcReference = (MultiSheetExternalCellCalcReference)reference;

				// Two sheet spans overlap when each one starts no later than the other ends. For
				// example, sheets 1–3 and 3–5 share sheet 3, so this test passes.
				return  this.firstWorksheetReference.WorkbookReference == extMultiSheetCellCalcReference.FirstWorksheetReference.WorkbookReference &&
					extMultiSheetCellCalcReference.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex &&
					this.firstWorksheetReference.FirstWorksheetIndex <= extMultiSheetCellCalcReference.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extMultiSheetCellCalcReference.Address );
			}

			#endregion // MultiSheetExternalCellCalcReference

			#region MultiSheetExternalRegionCalcReference

			if ( reference is MultiSheetExternalRegionCalcReference )
			{
				MultiSheetExternalRegionCalcReference extMultiSheetRegionCalcReference = (MultiSheetExternalRegionCalcReference)reference;

				return  this.firstWorksheetReference.WorkbookReference == extMultiSheetRegionCalcReference.FirstWorksheetReference.WorkbookReference &&
					extMultiSheetRegionCalcReference.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex &&
					this.firstWorksheetReference.FirstWorksheetIndex <= extMultiSheetRegionCalcReference.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.IntersectsWith( extMultiSheetRegionCalcReference.Address );

			}

			#endregion // MultiSheetExternalRegionCalcReference

			// Any other reference kind, including references into the local workbook, is never
			// treated as contained.
			return false;
		}

		#endregion // ContainsReference

		#region ElementName

		public override string ElementName
		{
			get
			{
				// Text from Utilities.CreateReferenceString for the file and both sheet names,
				// followed by the address rendered in A1 mode using the workbook's current format.
				return Utilities.CreateReferenceString( 
					this.firstWorksheetReference.WorkbookReference.FileName, 
					this.firstWorksheetReference.Name, 
					this.lastWorksheetReference.Name )
					+ this.address.ToString( false, false, this.Workbook.CurrentFormat, CellReferenceMode.A1, null );
			}
		}

		#endregion //ElementName

		#region EqualsReference

		/// <summary>
		/// Equal only to another reference of this exact type with the same two sheet references
		/// and the same address.
		/// </summary>
		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			MultiSheetExternalRegionCalcReference reference = resolvedReference as MultiSheetExternalRegionCalcReference;

			if ( null == reference )
				return false;

			return this.firstWorksheetReference == reference.firstWorksheetReference
				&& this.lastWorksheetReference == reference.lastWorksheetReference
				&& this.address == reference.address;
		}

		#endregion // EqualsReference

		#region GetHashCode

		public override int GetHashCode( )
		{
			// Shift binds tighter than XOR, so this is first ^ (last << 1) ^ (address << 2). The
			// shifts keep a reference with its first and last sheets swapped from hashing to the
			// same value.
			return this.firstWorksheetReference.GetHashCode( ) ^ this.lastWorksheetReference.GetHashCode( ) << 1 ^ this.address.GetHashCode( ) << 2;
		}

		#endregion // GetHashCode

		#region IsSubsetReference

		/// <summary>
		/// Same checks as ContainsReference, except that a region passed in must lie fully inside
		/// this address rather than just intersect it. For multi-sheet references passed in, the
		/// sheet test is still the same overlap test.
		/// </summary>
		public override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			IExcelCalcReference reference = ExcelCalcEngine.GetResolvedReference( inReference );

			#region ExternalCellCalcReference

			if ( reference is ExternalCellCalcReference )
			{
				ExternalCellCalcReference extCellReference = (ExternalCellCalcReference)reference;

				return  this.FirstWorksheetReference.WorkbookReference == extCellReference.WorksheetReference.WorkbookReference &&
					this.FirstWorksheetReference.FirstWorksheetIndex <= extCellReference.WorksheetReference.FirstWorksheetIndex &&
					extCellReference.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extCellReference.Address );
			}

			#endregion // ExternalCellCalcReference

			#region ExternalRegionCalcReference

			if ( reference is ExternalRegionCalcReference )
			{
				ExternalRegionCalcReference extRegionCalcReference = (ExternalRegionCalcReference)reference;

				return  this.FirstWorksheetReference.WorkbookReference == extRegionCalcReference.WorksheetReference.WorkbookReference &&
					this.FirstWorksheetReference.FirstWorksheetIndex <= extRegionCalcReference.WorksheetReference.FirstWorksheetIndex &&
					extRegionCalcReference.WorksheetReference.FirstWorksheetIndex <= this.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extRegionCalcReference.Address );
			}
			#endregion // ExternalRegionCalcReference

			#region MultiSheetExternalCellCalcReference

			if ( reference is MultiSheetExternalCellCalcReference )
			{
				MultiSheetExternalCellCalcReference extMultiSheetCellCalcReference = (MultiSheetExternalCellCalcReference)reference;

				return  this.firstWorksheetReference.WorkbookReference == extMultiSheetCellCalcReference.FirstWorksheetReference.WorkbookReference &&
					extMultiSheetCellCalcReference.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex &&
					this.firstWorksheetReference.FirstWorksheetIndex <= extMultiSheetCellCalcReference.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extMultiSheetCellCalcReference.Address );
			}

			#endregion // MultiSheetExternalCellCalcReference

			#region MultiSheetExternalRegionCalcReference

			if ( reference is MultiSheetExternalRegionCalcReference )
			{
				MultiSheetExternalRegionCalcReference extMultiSheetRegionCalcReference = (MultiSheetExternalRegionCalcReference)reference;

				return  this.firstWorksheetReference.WorkbookReference == extMultiSheetRegionCalcReference.FirstWorksheetReference.WorkbookReference &&
					extMultiSheetRegionCalcReference.FirstWorksheetReference.FirstWorksheetIndex <= this.lastWorksheetReference.FirstWorksheetIndex &&
					this.firstWorksheetReference.FirstWorksheetIndex <= extMultiSheetRegionCalcReference.LastWorksheetReference.FirstWorksheetIndex &&
					this.address.Contains( extMultiSheetRegionCalcReference.Address );
			}

			#endregion // MultiSheetExternalRegionCalcReference

			return false;
		}

		#endregion // IsSubsetReference

		#region Row

		public override WorksheetRow Row
		{
			get
			{
				// A region spanning several sheets has no single row object, so this always
				// returns null.
				return null;
			}
		}

		#endregion //Row

		#region RowIndex

		public override int RowIndex
		{
			get
			{
				// Reports the top row of the region, together with ColumnIndex for the top-left
				// corner.
				return this.address.FirstRowIndex;
			}
		}

		#endregion //RowIndex

		#region ValueInternal

		protected override ExcelCalcValue ValueInternal
		{
			// Returns the value fixed in the constructor; later changes to the external sheets are
			// not reflected.
			get { return this.value; }
		}

		#endregion // ValueInternal

		#region Workbook

		public override Workbook Workbook
		{
			// Resolved through the first sheet's workbook reference; the last sheet is assumed to
			// belong to the same workbook.
			get { return this.firstWorksheetReference.WorkbookReference.TargetWorkbook; }
		}

		#endregion // Workbook

		#region WorksheetReference

		public override WorksheetReference WorksheetReference
		{
			// Only the first sheet is exposed here; code that needs the whole span must use
			// FirstWorksheetReference and LastWorksheetReference.
			get { return this.firstWorksheetReference; }
		}

		#endregion // WorksheetReference

		#endregion // Base Class Overrides

		#region Public Properties

		public WorksheetRegionAddress Address
		{
			get { return this.address; }
		}

		public WorksheetReference FirstWorksheetReference
		{
			get { return this.firstWorksheetReference; }
		}

		/// <summary>
		/// Upper inclusive bound of the span, matched by its FirstWorksheetIndex in the containment
		/// tests.
		/// </summary>
		public WorksheetReference LastWorksheetReference
		{
			get { return this.lastWorksheetReference; }
		}

		#endregion // Public Properties
	}
	#endregion // MultiSheetExternalRegionCalcReference
	#endregion //Base Class Implementation

}
