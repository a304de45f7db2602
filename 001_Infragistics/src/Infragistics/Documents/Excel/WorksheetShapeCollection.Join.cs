using System;

namespace Infragistics.Documents.Excel
{
	// The members of the shape collection the worksheet step calls that need the shapes' geometry part
	// (WorksheetShape.Geometry.cs: the shapes a group holds); they join with that step.
	public partial class WorksheetShapeCollection
	{
		/// <summary>
		/// Calls the action with each shape of the collection and each shape the groups among them hold, at any depth.
		/// </summary>
		internal void EnumerateShapes( Action<WorksheetShape> action )
		{
			foreach ( WorksheetShape shape in _shapes )
			{
				action( shape );

				if ( shape.ShapesInternal != null )
					shape.ShapesInternal.EnumerateShapes( action );
			}
		}
	}
}
