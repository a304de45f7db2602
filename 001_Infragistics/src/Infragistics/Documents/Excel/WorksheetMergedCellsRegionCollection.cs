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

		public IEnumerator<WorksheetMergedCellsRegion> GetEnumerator()
		{
			return _regions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
