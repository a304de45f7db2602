using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The manual page breaks of one direction of a worksheet's print options, in the order of their
	/// <see cref="PageBreak.Id"/>.
	/// </summary>
	public abstract partial class PageBreakCollection<T> : IEnumerable<T> where T : PageBreak
	{
		private readonly List<T> breaks = new List<T>();

		internal PageBreakCollection()
		{
		}

		public int Count
		{
			get { return this.breaks.Count; }
		}

		public T this[ int index ]
		{
			get { return this.breaks[ index ]; }
		}

		/// <summary>
		/// Adds the break in the order of the rows (columns) the breaks start pages at.
		/// </summary>
		public void Add( T pageBreak )
		{
			Core.Utilities.VerifyNotNull( pageBreak, "pageBreak" );

			int index = this.breaks.Count;
			while ( index > 0 && pageBreak.Id < this.breaks[ index - 1 ].Id )
				index--;

			this.breaks.Insert( index, pageBreak );
		}

		public void Clear()
		{
			this.breaks.Clear();
		}

		public bool Remove( T pageBreak )
		{
			return this.breaks.Remove( pageBreak );
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.breaks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Makes the breaks those of the other collection (a custom view's print options copied from the worksheet's).
		/// </summary>
		internal void InitializeFrom( PageBreakCollection<T> source )
		{
			this.breaks.Clear();
			this.breaks.AddRange( source.breaks );
		}

		internal void RemoveAt( int index )
		{
			this.breaks.RemoveAt( index );
		}
	}
}
