using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A shape that holds other shapes (a group of shapes, a chart with the shapes drawn on it).
	/// </summary>
	public abstract class WorksheetShapeGroupBase : WorksheetShape, IWorksheetShapeOwner
	{
		#region Member Variables

		private WorksheetShapeCollection shapes;

		// While the group is read from a file its children are placed one by one; the group's bounds are not made to
		// hold them until the load is complete.
		private bool isLoading;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetShapeGroupBase()
			: this( false )
		{
		}

		internal WorksheetShapeGroupBase( bool loading )
		{
			this.isLoading = loading;
		}

		internal WorksheetShapeGroupBase( WorksheetShape shape )
			: base( shape )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The shapes of the group.
		/// </summary>
		public WorksheetShapeCollection Shapes
		{
			get
			{
				if ( this.shapes == null )
					this.shapes = new WorksheetShapeCollection( this );

				return this.shapes;
			}
		}

		internal override WorksheetShapeCollection ShapesInternal
		{
			get { return this.shapes; }
		}

		#endregion // Properties

		#region Methods

		internal override TResult Accept<TArg, TResult>( IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default( TArg ) )
		{
			return visitor.VisitWorksheetShapeGroup( this, argument );
		}

		/// <summary>
		/// The shape of the group (at any depth) with the drawing id, and the collection that holds it; null when
		/// there is none.
		/// </summary>
		internal WorksheetShape GetShapeById( uint shapeId, out WorksheetShapeCollection ownerCollection )
		{
			return Worksheet.GetShapeById( this.shapes, shapeId, out ownerCollection );
		}

		/// <summary>
		/// Adds the callout rules of the group's shapes (at any depth) to the records.
		/// </summary>
		internal void GetSolverRecords( List<IEscherRecord> records )
		{
			Worksheet.GetSolverRecords( this.shapes, records );
		}

		/// <summary>
		/// The children of a group read from a file are placed: from now on the group holds its children.
		/// </summary>
		internal void OnLoadComplete()
		{
			this.isLoading = false;
		}

		// The group's bounds become those that hold all its children.
		private void FitToChildren( WorksheetShape childShape )
		{
			if ( this.isLoading || this.shapes == null || this.shapes.Count == 0 )
				return;

			Sheet sheet = childShape.AnchorWorksheet;
			if ( sheet == null )
				return;

			Rectangle bounds = Rectangle.Empty;
			foreach ( WorksheetShape shape in this.shapes )
			{
				Rectangle shapeBounds = shape.GetBoundsInTwips();
				if ( shapeBounds.IsEmpty )
					continue;

				bounds = bounds.IsEmpty ? shapeBounds : Rectangle.Union( bounds, shapeBounds );
			}

			if ( bounds.IsEmpty == false && bounds != this.GetBoundsInTwips() )
				this.SetBoundsInTwips( sheet, bounds );
		}

		#endregion // Methods

		#region IWorksheetShapeOwner Members

		bool IWorksheetShapeOwner.AreChildrenTopMost
		{
			// The children lie inside the group, not on the sheet itself.
			get { return false; }
		}

		void IWorksheetShapeOwner.OnChildShapeBoundsChanged( WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly )
		{
			if ( isNotifyOnly == false )
				this.FitToChildren( childShape );
		}

		void IWorksheetShapeOwner.OnShapeAdded( WorksheetShape shape )
		{
			this.FitToChildren( shape );
		}

		void IWorksheetShapeOwner.OnShapeRemoved( WorksheetShape shape )
		{
			if ( this.shapes != null && this.shapes.Count > 0 )
				this.FitToChildren( this.shapes[ 0 ] );
		}

		WorksheetShapeCollection IWorksheetShapeOwner.Shapes
		{
			get { return this.Shapes; }
		}

		#endregion // IWorksheetShapeOwner Members
	}
}
