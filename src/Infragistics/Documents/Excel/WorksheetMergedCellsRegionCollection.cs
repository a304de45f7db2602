using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The merged cell regions of a worksheet.
	/// </summary>
	public class WorksheetMergedCellsRegionCollection : IEnumerable<WorksheetMergedCellsRegion>
	{
		private readonly Worksheet _worksheet;
		private readonly List<WorksheetMergedCellsRegion> _regions = new List<WorksheetMergedCellsRegion>();

		internal WorksheetMergedCellsRegionCollection( Worksheet worksheet )
		{
			_worksheet = worksheet;
		}

		public int Count
		{
			get { return _regions.Count; }
		}

		/// <summary>
		/// Gets the merged region at the index.
		/// </summary>
		public WorksheetMergedCellsRegion this[ int index ]
		{
			get { return _regions[ index ]; }
		}

		/// <summary>
		/// Merges the cells of the region; a region that overlaps a merged region already there is refused.
		/// </summary>
		public WorksheetMergedCellsRegion Add( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			WorksheetMergedCellsRegion region = new WorksheetMergedCellsRegion( _worksheet, firstRow, firstColumn, lastRow, lastColumn );

			foreach ( WorksheetMergedCellsRegion existing in _regions )
			{
				if ( existing.IntersectsWith( region ) )
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_MergedRegionsOverlap" ) );
			}

			_regions.Add( region );
			return region;
		}

		public IEnumerator<WorksheetMergedCellsRegion> GetEnumerator()
		{
			return _regions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Moves the merged regions the shift moves (shiftedRegions, in the order the worksheet sorted them so that
		/// none lands on one not moved yet) and drops those whose cells the shift loses: a region moved off the sheet
		/// or lying in the cells the moved block covers.
		/// </summary>
		internal void OnShiftRegion( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride, List<WorksheetMergedCellsRegion> shiftedRegions )
		{
			foreach ( WorksheetMergedCellsRegion region in shiftedRegions )
			{
				ShiftAddressResult result = region.ShiftRegion( shiftOperation, false );

				if ( result.IsDeleted )
					_regions.Remove( region );
			}

			WorksheetRegionAddress? deletedAddress = shiftOperation.DeletedRegionAddress;
			if ( deletedAddress.HasValue == false )
				return;

			for ( int i = _regions.Count - 1; i >= 0; i-- )
			{
				WorksheetMergedCellsRegion region = _regions[ i ];
				if ( shiftedRegions.Contains( region ) == false && deletedAddress.Value.Contains( region.Address ) )
					_regions.RemoveAt( i );
			}
		}

		/// <summary>
		/// Unmerges the region at the index.
		/// </summary>
		public void RemoveAt( int index )
		{
			_regions.RemoveAt( index );
		}

		/// <summary>
		/// Adds an error for each merged region that lies outside the rows and columns of the format.
		/// </summary>
		internal void VerifyFormatLimits( FormatLimitErrors limitErrors, WorkbookFormat testFormat )
		{
			int maxRowCount = Workbook.GetMaxRowCount( testFormat );
			int maxColumnCount = Workbook.GetMaxColumnCount( testFormat );

			foreach ( WorksheetMergedCellsRegion region in _regions )
			{
				if ( maxRowCount <= region.LastRow || maxColumnCount <= region.LastColumn )
					limitErrors.AddError( Utilities.GetString( "LE_FormatLimitError_MergedRegion", region.ToString(), _worksheet.Name ) );
			}
		}
	}
}
