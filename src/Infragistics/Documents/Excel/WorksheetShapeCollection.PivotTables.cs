namespace Infragistics.Documents.Excel
{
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
