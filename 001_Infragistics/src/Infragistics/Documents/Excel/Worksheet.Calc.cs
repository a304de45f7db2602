using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The members of the worksheet the calc engine uses: the regions, one object per address (the calc references of
	// regions compare regions as objects), and the data tables. Worksheet.2.cs and Worksheet.8.cs declare them
	// (GetCachedRegion over the worksheet's region cache, DataTables), waiting for the rest of the object model; when
	// they join the build, this part goes (as Worksheet.CellValues.cs).
	public partial class Worksheet
	{
		private Dictionary<System.ValueTuple<int, int, int, int>, WorksheetRegion> cachedRegions;
		private WorksheetDataTableCollection dataTables;

		/// <summary>
		/// Gets the data tables (what-if tables) of the worksheet.
		/// </summary>
		public WorksheetDataTableCollection DataTables
		{
			get
			{
				if ( this.dataTables == null )
					this.dataTables = new WorksheetDataTableCollection( this );

				return this.dataTables;
			}
		}

		internal bool HasDataTables
		{
			get { return this.dataTables != null && 0 < this.dataTables.Count; }
		}

		internal WorksheetRegion GetCachedRegion( WorksheetRegionAddress regionAddress )
		{
			return this.GetCachedRegion( regionAddress.FirstRowIndex, regionAddress.FirstColumnIndex, regionAddress.LastRowIndex, regionAddress.LastColumnIndex );
		}

		internal WorksheetRegion GetCachedRegion( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			if ( this.cachedRegions == null )
				this.cachedRegions = new Dictionary<System.ValueTuple<int, int, int, int>, WorksheetRegion>();

			System.ValueTuple<int, int, int, int> key = new System.ValueTuple<int, int, int, int>( firstRow, firstColumn, lastRow, lastColumn );

			WorksheetRegion region;
			if ( this.cachedRegions.TryGetValue( key, out region ) == false )
			{
				region = new WorksheetRegion( this, firstRow, firstColumn, lastRow, lastColumn, false );
				this.cachedRegions.Add( key, region );
			}

			return region;
		}
	}
}
