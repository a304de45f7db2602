using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides an Enumurator for a <see cref="DisposableObjectCollectionBase"/>.
	/// </summary>
	public class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
	{	
		#region Private Members

		private DisposableObjectCollectionBase objects;
		/// <summary>
		/// Minus one means "before the first item". Current is not valid until MoveNext has
		/// returned true.
		/// </summary>
		private int position = -1;
		#endregion Private Members

		#region Methods

		/// <summary>
		/// Initializes the Enumurator to iterate over the specified collection. 
		/// </summary>
		/// <param name="objects">The <see cref="DisposableObjectCollectionBase"/> to enumerate.</param>
		public DisposableObjectEnumeratorBase(DisposableObjectCollectionBase objects)
		{
			this.objects = objects;
		}
		
		#region IEnumerator Members

		/// <summary>
		/// When overridden in a derived class returns true if another element in the collection is available; otherwise returns false.
		/// </summary>
		/// <returns>True if another element in the collection is available, False otherwise.</returns>
		public bool MoveNext()
		{
			// Count is read on every step, so items added during the loop are visited and removed
			// items shorten the run. An empty collection returns false at once.
			if (position < objects.Count - 1) 
			{
				position++;
				return true;
			} 
			else 
			{
				return false;
			}		
		}
		
		/// <summary>
		/// Returns the item at the current position of this enumurator.
		/// </summary>
		public object Current
		{
			get	
			{
				// Reading this before MoveNext, or after the end, passes an out-of-range index to
				// GetItem, which throws.
				return this.objects.GetItem(this.position);
			}
		}

		/// <summary>
		/// Resets the enumurator to the begining of the collection.
		/// </summary>
		public void Reset()
		{	
			this.position = -1;
		}
		#endregion IEnumerator Members

		/// <summary>
		/// Ends the enumeration; the enumerator holds nothing that needs releasing.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion Methods
	}
}
