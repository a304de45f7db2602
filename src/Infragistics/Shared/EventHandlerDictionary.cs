using System;
using System.Collections;
using System.Collections.Specialized;

namespace Infragistics.Shared
{
	/// <summary>
	/// Represents a collection of associated keys of type <see cref="Object"/> and values of type <see cref="Delegate"/>.  Keys can not be null.
	/// </summary>
	public sealed class EventHandlerDictionary : DisposableObject
	{		
		#region Private Members

		// Instead of using Hashtable, use HybridDictionary. HybridDictionary
		// uses ListDictionary till the threshold which we set the our initialCapacity passed to the HybridDictionary
		// constructor (default is 5). ListDictionary has less overhead than Hashtable when the number of
		// items in the collection is small. This will potentially help in reducing working set.
		//
		private HybridDictionary list;

		/// <summary>
		/// This sets the HybridDictionary size hint. It is used only when the list is first
		/// created.
		/// </summary>
		private int initialSize = 5;					
		#endregion Private Members		

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EventHandlerDictionary"/> class.
		/// </summary>
		public EventHandlerDictionary()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EventHandlerDictionary"/> class.
		/// </summary>
		/// <param name="initialSize">Specifies how many elements the dictionary should be initially be able to hold.</param>
		public EventHandlerDictionary(int initialSize)
		{
			this.initialSize = initialSize;
		} 
		#endregion Constructors

		#region Methods

		/// <summary>
		/// Adds the specified event handler to the associated value with the specified key.
		/// </summary>
		/// <param name="key">An <see cref="Object"/> that represents the key to add the handler to.</param>
		/// <param name="value">The event handler being added.</param>
		public void AddHandler(object key, System.Delegate value)
		{
			// A missing key reads as null, so the first handler is stored as it is and later
			// handlers are combined into a multicast delegate.
			Delegate d = (Delegate)this.List[key];
			if (d == null) 
			{
				this.List[key] = value;
			} 
			else 
			{
				this.List[key] = Delegate.Combine(d, value);
			}
		}

		/// <summary>
		/// Adds a range of handlers to this dictionary.
		/// </summary>
		/// <param name="source">The source <see cref="EventHandlerDictionary"/> to copy from.</param>
		public void AddHandlers(EventHandlerDictionary source)
		{			
			if (source.list != null)
			{
				IDictionaryEnumerator enumerator = source.list.GetEnumerator();

				while (enumerator.MoveNext())
				{	
					// Add throws ArgumentException if a key already exists here. This copies
					// delegates over and does not combine them with existing ones.
					this.List.Add(enumerator.Key, enumerator.Value);					
				}
			}
		}

		/// <summary>
		/// Removes the specified event handler from the list of event handlers for the
		/// specified key.
		/// </summary>
		/// <param name="key">An <see cref="Object"/> that represents the key to remove the value from.</param>
		/// <param name="value">The <see cref="Delegate"/> being removed.</param>
		public void RemoveHandler(object key, Delegate value)
		{
			Delegate d = (Delegate)this.List[key];
			if (d != null) 
			{
				// When the last handler is removed, Delegate.Remove returns null. The key stays in
				// the dictionary with a null value.
				this.List[key] = Delegate.Remove(d, value);
			}
		}
		#endregion Methods

		#region Properties

		/// <summary>
		/// Sets or gets a value associated with the specified key.
		/// </summary>
		public Delegate this[object key] 
		{
			get 
			{
				return ((Delegate)this.List[key]);
			}
			set 
			{
				// Setting a delegate replaces every handler for the key. Setting null leaves the
				// key mapped to null.
				this.List[key] = value;
			}
		}

		/// <summary>
		/// Gets the underlying list.
		/// </summary>		
		private HybridDictionary List 
		{
			get 
			{
				if (list == null)
					list = new HybridDictionary(this.initialSize);

				return list;
			}
		}
		#endregion Properties

		#region Base Class Overrrides


		/// <summary>
		/// Clears the stored handlers when the object is disposed.
		/// </summary>
		protected override void OnDispose() 
		{
			if (this.list != null) 
			{
				// After disposal, any later read through List creates a fresh, empty dictionary.
				this.list.Clear();

				// Just to be safe, we should set the list field to null after clearing it because
				// method calls invoked from Clear may use it.
				// 
				this.list = null;
			}
		} 
		#endregion Base Class Overrrides
	}
}
