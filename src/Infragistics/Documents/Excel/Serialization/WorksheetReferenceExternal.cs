using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A worksheet, or span of worksheets, of another workbook that a formula names ([Book2.xlsx]Sheet1!A1). The
	/// reference to one worksheet keeps the values the file cached for its cells; its calc references read them.
	/// </summary>
	internal sealed class WorksheetReferenceExternal : WorksheetReference
	{
		#region Member Variables

		private readonly ExternalWorkbookReference workbookReference;
		private readonly int firstWorksheetIndex;
		private readonly int lastWorksheetIndex;
		private readonly SortedDictionary<int, WorksheetReferenceExternalRowValues> rowValues = new SortedDictionary<int, WorksheetReferenceExternalRowValues>();

		#endregion // Member Variables

		#region Constructor

		public WorksheetReferenceExternal( ExternalWorkbookReference workbookReference, int firstWorksheetIndex, int lastWorksheetIndex )
			: base( workbookReference )
		{
			this.workbookReference = workbookReference;
			this.firstWorksheetIndex = firstWorksheetIndex;
			this.lastWorksheetIndex = lastWorksheetIndex;
		}

		#endregion // Constructor

		#region Properties

		public override int FirstWorksheetIndex
		{
			get { return this.firstWorksheetIndex; }
		}

		public override int LastWorksheetIndex
		{
			get { return this.lastWorksheetIndex; }
		}

		public override string Name
		{
			get { return this.workbookReference.GetWorksheetName( this.firstWorksheetIndex ); }
		}

		public override string LastWorksheetName
		{
			get { return this.workbookReference.GetWorksheetName( this.lastWorksheetIndex ); }
		}

		/// <summary>
		/// Gets the rows with cached values, in row order.
		/// </summary>
		public IEnumerable<WorksheetReferenceExternalRowValues> CachedRowValues
		{
			get { return this.rowValues.Values; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the cached values of the row, added when the row has none yet.
		/// </summary>
		public WorksheetReferenceExternalRowValues GetRowValues( int rowIndex )
		{
			WorksheetReferenceExternalRowValues values;
			if ( this.rowValues.TryGetValue( rowIndex, out values ) == false )
			{
				values = new WorksheetReferenceExternalRowValues( rowIndex );
				this.rowValues.Add( rowIndex, values );
			}

			return values;
		}

		/// <summary>
		/// Gets the value the file cached for the cell; null when it cached none.
		/// </summary>
		public object GetCachedValue( int rowIndex, short columnIndex )
		{
			WorksheetReferenceExternalRowValues values;
			if ( this.rowValues.TryGetValue( rowIndex, out values ) == false )
				return null;

			return values.GetCachedValue( columnIndex );
		}

		public override IExcelCalcReference GetCalcReference( WorksheetCellAddress cellAddress )
		{
			if ( this.IsMultiSheet )
			{
				return new MultiSheetExternalCellCalcReference( this.GetSingleReference( this.firstWorksheetIndex ),
					this.GetSingleReference( this.lastWorksheetIndex ), cellAddress );
			}

			return new ExternalCellCalcReference( this, cellAddress );
		}

		public override IExcelCalcReference GetCalcReference( WorksheetRegionAddress regionAddress )
		{
			if ( this.IsMultiSheet )
			{
				return new MultiSheetExternalRegionCalcReference( this.GetSingleReference( this.firstWorksheetIndex ),
					this.GetSingleReference( this.lastWorksheetIndex ), regionAddress );
			}

			return new ExternalRegionCalcReference( this, regionAddress );
		}

		public override string GetReferenceName( GetFormulaStringInfo getFormulaStringInfo, bool includeWorkbookName )
		{
			return Utilities.CreateReferenceString( includeWorkbookName ? this.workbookReference.FileName : null,
				this.Name, this.IsMultiSheet ? this.LastWorksheetName : null );
		}

		private WorksheetReferenceExternal GetSingleReference( int worksheetIndex )
		{
			return (WorksheetReferenceExternal)this.workbookReference.GetWorksheetReference( worksheetIndex );
		}

		#endregion // Methods
	}
}
