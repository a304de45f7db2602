using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes of a worksheet, a chartsheet or a group shape (the shape owner).
	/// </summary>
	public partial class WorksheetShapeCollection : IEnumerable<WorksheetShape>
	{
		private readonly IWorksheetShapeOwner _owner;
		private readonly List<WorksheetShape> _shapes = new List<WorksheetShape>();

		internal WorksheetShapeCollection( IWorksheetShapeOwner owner )
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _shapes.Count; }
		}

		/// <summary>
		/// Gets the shape at the index.
		/// </summary>
		public WorksheetShape this[ int index ]
		{
			get { return _shapes[ index ]; }
		}

		/// <summary>
		/// Removes the shape (false when the collection does not hold it); the owner is told.
		/// </summary>
		public bool Remove( WorksheetShape shape )
		{
			if ( _shapes.Remove( shape ) == false )
				return false;

			_owner.OnShapeRemoved( shape );
			return true;
		}

		public IEnumerator<WorksheetShape> GetEnumerator()
		{
			return _shapes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
