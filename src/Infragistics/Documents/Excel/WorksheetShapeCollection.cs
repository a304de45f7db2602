using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes of a worksheet, a chartsheet or a group shape (the shape owner).
	/// </summary>
	public partial class WorksheetShapeCollection : ICollection<WorksheetShape>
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
		/// Adds the shape at the end of the collection; the owner is told (a worksheet keeps it by the cells it is
		/// over, a group comes to hold it).
		/// </summary>
		public void Add( WorksheetShape shape )
		{
			_shapes.Add( shape );
			shape.Owner = _owner;
			_owner.OnShapeAdded( shape );
		}

		/// <summary>
		/// Removes all the shapes; the owner is told of each.
		/// </summary>
		public void Clear()
		{
			for ( int i = _shapes.Count - 1; i >= 0; i-- )
				this.Remove( _shapes[ i ] );
		}

		/// <summary>
		/// Whether the collection holds the shape.
		/// </summary>
		public bool Contains( WorksheetShape shape )
		{
			return _shapes.Contains( shape );
		}

		void ICollection<WorksheetShape>.CopyTo( WorksheetShape[] array, int arrayIndex )
		{
			_shapes.CopyTo( array, arrayIndex );
		}

		bool ICollection<WorksheetShape>.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the shape (false when the collection does not hold it); the owner is told.
		/// </summary>
		public bool Remove( WorksheetShape shape )
		{
			if ( _shapes.Remove( shape ) == false )
				return false;

			shape.Owner = null;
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
