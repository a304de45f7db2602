namespace Infragistics.Documents.Excel
{
	// Written from its caller (the worksheet dropping its pivot tables and slicers).
	public partial class WorksheetShapeCollection
	{
		/// <summary>
		/// Drops the slicer data of the shapes, those in groups included.
		/// </summary>
		internal void ClearPivotTableData()
		{
			foreach ( WorksheetShape shape in _shapes )
			{
				shape.ClearPivotTableData();

				WorksheetShapeCollection shapes = shape.ShapesInternal;
				if ( shapes != null )
					shapes.ClearPivotTableData();
			}
		}
	}
}
