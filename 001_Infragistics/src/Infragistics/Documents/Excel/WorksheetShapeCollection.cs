using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes of a worksheet, a chartsheet or a group shape (the shape owner).
	/// </summary>
	public class WorksheetShapeCollection : IEnumerable<WorksheetShape>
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
