using System;

namespace Infragistics.Documents.Excel
{
	// The members of the shape collection the worksheet and the load managers call that need the shapes'
	// anchors and geometry parts (WorksheetShape.Anchors.cs, WorksheetShape.Geometry.cs: the shapes a group holds).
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

		/// <summary>
		/// Removes the shapes a file placed nowhere (a corner cell was never set: the shape cannot be shown or written
		/// back), those of the groups too (called when a sheet has been read). A chartsheet's chart fills its sheet and
		/// has no corner cells.
		/// </summary>
		internal void RemoveInvalidShapes()
		{
			if ( _owner is Chartsheet )
				return;

			for ( int i = _shapes.Count - 1; i >= 0; i-- )
			{
				WorksheetShape shape = _shapes[ i ];

				if ( shape.TopLeftCornerCellInternal.IsValid == false || shape.BottomRightCornerCellInternal.IsValid == false )
				{
					this.Remove( shape );
					continue;
				}

				if ( shape.ShapesInternal != null )
					shape.ShapesInternal.RemoveInvalidShapes();
			}
		}
	}
}
