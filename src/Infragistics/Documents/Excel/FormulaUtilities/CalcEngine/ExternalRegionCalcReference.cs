/*
 * Represents a rectangular region on a worksheet of an external workbook as a calc reference. Like
 * the single-cell external reference, it passes its sheet as a one-sheet span to
 * ExternalCalcReferenceUtilities.ContainsReference for its overlap and subset tests. Its value is
 * an array built from the cache of the worksheet reference, one cached value per cell.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region ExternalRegionCalcReference

	/// <summary>
	/// A region of a worksheet of another workbook ([Book2.xlsx]Sheet1!A1:B3). Its value is the array of the values
	/// the file cached for the cells; the external workbook is not calculated.
	/// </summary>
	internal sealed class ExternalRegionCalcReference : RefBase
	{
		#region Member Variables

		private readonly WorksheetReferenceExternal worksheetReference;
		private readonly WorksheetRegionAddress address;

		#endregion // Member Variables

		#region Constructor

		public ExternalRegionCalcReference( WorksheetReferenceExternal worksheetReference, WorksheetRegionAddress address )
		{
			this.worksheetReference = worksheetReference;
			this.address = address;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override short ColumnIndex
		{
			// The region is reported by its top left cell, and RowIndex below uses FirstRowIndex
			// in the same way.
			get { return this.address.FirstColumnIndex; }
		}

		public override bool ContainsReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.worksheetReference, this.worksheetReference, this.address, inReference, false );
		}

		public override string ElementName
		{
			get
			{
				// Written in A1 mode whatever mode the workbook uses, with the external file name
				// and sheet name in front.
				return Utilities.CreateReferenceString( this.worksheetReference.WorkbookReference.FileName, this.worksheetReference.Name )
					+ this.address.ToString( false, false, this.Workbook.CurrentFormat, CellReferenceMode.A1, null );
			}
		}

		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			ExternalRegionCalcReference reference = resolvedReference as ExternalRegionCalcReference;

			if ( null == reference )
				return false;

			return this.worksheetReference == reference.worksheetReference
				&& this.address == reference.address;
		}

		public override int GetHashCode()
		{
			// Shift binds before XOR, so the address hash is shifted left by one and then combined
			// with the worksheet hash.
			return this.worksheetReference.GetHashCode() ^ this.address.GetHashCode() << 1;
		}

		public override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			return ExternalCalcReferenceUtilities.ContainsReference( this.worksheetReference, this.worksheetReference, this.address, inReference, true );
		}

		public override WorksheetRow Row
		{
			// There is no WorksheetRow for an external worksheet, so this is always null.
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this.address.FirstRowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				// The array is indexed [column, row] from the region's top left cell.
				int columnCount = this.address.LastColumnIndex - this.address.FirstColumnIndex + 1;
				// Both counts are inclusive of the last index; for example, B2:C4 gives 2 columns
				// and 3 rows, and C4 lands at values[1, 2].
				int rowCount = this.address.LastRowIndex - this.address.FirstRowIndex + 1;
				ExcelCalcValue[ , ] values = new ExcelCalcValue[ columnCount, rowCount ];

				for ( int row = 0; row < rowCount; row++ )
				{
					for ( int column = 0; column < columnCount; column++ )
					{
						object value = this.worksheetReference.GetCachedValue( this.address.FirstRowIndex + row, (short)( this.address.FirstColumnIndex + column ) );
						// Cells with no cached value stay as null entries in the array instead of
						// getting an ExcelCalcValue.
						if ( value != null )
							values[ column, row ] = new ExcelCalcValue( value );
					}
				}

				return new ExcelCalcValue( values );
			}
		}

		public override Workbook Workbook
		{
			get { return this.worksheetReference.WorkbookReference.TargetWorkbook; }
		}

		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
		}

		#endregion // Base Class Overrides

		#region Public Properties

		public WorksheetRegionAddress Address
		{
			get { return this.address; }
		}

		#endregion // Public Properties
	}

	#endregion // ExternalRegionCalcReference
}
