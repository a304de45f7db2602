using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A list that holds its items through weak references, so it keeps none of them alive;
	/// enumerating it gives the items still alive.
	/// </summary>
	internal class WeakList<T> : IEnumerable<T> where T : class
	{
		private List<WeakReference> items = new List<WeakReference>();

		/// <summary>
		/// Adds the item.
		/// </summary>
		internal void Add( T item )
		{
			this.Compact();
			this.items.Add( new WeakReference( item ) );
		}

		/// <summary>
		/// Removes the item.
		/// </summary>
		internal void Remove( T item )
		{
			this.items.RemoveAll( reference => !reference.IsAlive || reference.Target == item );
		}

		private void Compact()
		{
			this.items.RemoveAll( reference => !reference.IsAlive );
		}

		public IEnumerator<T> GetEnumerator()
		{
			foreach ( WeakReference reference in this.items.ToArray() )
			{
				T item = reference.Target as T;

				if ( null != item )
					yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
