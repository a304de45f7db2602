/*
 * Turns a 3D reference to worksheets of the workbook itself into calc references and formula text.
 * It keeps the first and last worksheet objects, so each call reads their current indexes and
 * names, and a single-sheet reference holds the same worksheet twice. A single cell on a span of
 * sheets is widened to a one-cell region, so every multi-sheet case goes through
 * MultiSheetRegionCalcReference.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A worksheet, or a span of worksheets, of the workbook itself as a 3D reference names it.
	/// </summary>
	internal sealed class WorksheetReferenceLocal : WorksheetReference
	{
		#region Member Variables

		private readonly Worksheet firstWorksheet;
		private readonly Worksheet lastWorksheet;

		#endregion // Member Variables

		#region Constructor

		public WorksheetReferenceLocal( CurrentWorkbookReference workbookReference, Worksheet firstWorksheet, Worksheet lastWorksheet )
			: base( workbookReference )
		{
			this.firstWorksheet = firstWorksheet;
			this.lastWorksheet = lastWorksheet;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the (first) worksheet.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.firstWorksheet; }
		}

		public override object NamedReferenceScope
		{
			// Only a reference to one worksheet has a local-name scope; a span such as
			// Sheet1:Sheet3 gives null.
			get { return this.firstWorksheet == this.lastWorksheet ? this.firstWorksheet : null; }
		}

		public override int FirstWorksheetIndex
		{
			get { return this.firstWorksheet.Index; }
		}

		public override int LastWorksheetIndex
		{
			get { return this.lastWorksheet.Index; }
		}

		public override string Name
		{
			get { return this.firstWorksheet.Name; }
		}

		public override string LastWorksheetName
		{
			get { return this.lastWorksheet.Name; }
		}

		#endregion // Properties

		#region Methods

		public override IExcelCalcReference GetCalcReference( WorksheetCellAddress cellAddress )
		{
			// For example, Sheet1:Sheet3!B2 becomes the region B2:B2 and takes the multi-sheet
			// branch of the region overload.
			if ( this.IsMultiSheet )
				return this.GetCalcReference( new WorksheetRegionAddress( cellAddress, cellAddress ) );

			return this.firstWorksheet.Rows[ cellAddress.RowIndex ].GetCellCalcReference( cellAddress.ColumnIndex );
		}

		public override IExcelCalcReference GetCalcReference( WorksheetRegionAddress regionAddress )
		{
			if ( this.IsMultiSheet )
				return new MultiSheetRegionCalcReference( this.firstWorksheet, this.lastWorksheet, regionAddress );

			// On a single worksheet, the calc reference comes from the worksheet's cached region
			// for that address.
			return this.firstWorksheet.GetCachedRegion( regionAddress ).CalcReference;
		}

		// A local reference names no workbook, so includeWorkbookName changes nothing here.
		public override string GetReferenceName( GetFormulaStringInfo getFormulaStringInfo, bool includeWorkbookName )
		{
			// A span passes both sheet names, while a single sheet passes null as the last name.
			return Utilities.CreateReferenceString( null, this.Name, this.IsMultiSheet ? this.LastWorksheetName : null );
		}

		#endregion // Methods
	}
}
