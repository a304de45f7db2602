using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// The objects a reader or writer is working in, innermost last. Handlers push the object an
	/// element stands for and the handlers of its descendants look it up by type.
	/// </summary>
	internal class ContextStack
	{
		private readonly List<object> _items = new List<object>();

		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// The innermost object, or null when the stack is empty.
		/// </summary>
		public object Current
		{
			get { return _items.Count == 0 ? null : _items[_items.Count - 1]; }
		}

		public void Push(object item)
		{
			_items.Add(item);
		}

		/// <summary>
		/// Removes and returns the innermost object, or null when the stack is empty.
		/// </summary>
		public object Pop()
		{
			if (_items.Count == 0)
				return null;

			object item = _items[_items.Count - 1];
			_items.RemoveAt(_items.Count - 1);
			return item;
		}

		/// <summary>
		/// The innermost object of type <typeparamref name="T"/>, or the default of T when there is none.
		/// </summary>
		public T Get<T>()
		{
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				if (_items[i] is T)
					return (T)_items[i];
			}

			return default(T);
		}

		/// <summary>
		/// The innermost object that <paramref name="match"/> accepts, or null when there is none.
		/// </summary>
		public object Get(System.Func<object, bool> match)
		{
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				if (match(_items[i]))
					return _items[i];
			}

			return null;
		}

		/// <summary>
		/// Removes the innermost occurrence of <paramref name="item"/>.
		/// </summary>
		public void Remove(object item)
		{
			int index = _items.LastIndexOf(item);
			if (index >= 0)
				_items.RemoveAt(index);
		}

		/// <summary>
		/// Pops objects until no more than <paramref name="count"/> are left.
		/// </summary>
		public void PopTo(int count)
		{
			if (_items.Count > count)
				_items.RemoveRange(count, _items.Count - count);
		}

		public void Clear()
		{
			_items.Clear();
		}
	}
}
