using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The regions of the worksheet the calc engine uses, one object per address (the calc references of regions
	// compare regions as objects). Worksheet.2.cs declares GetCachedRegion over the worksheet's region cache, which
	// waits for the rest of the object model; when it joins the build, this part goes (as Worksheet.CellValues.cs).
	public partial class Worksheet
	{
		private Dictionary<System.ValueTuple<int, int, int, int>, WorksheetRegion> cachedRegions;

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
