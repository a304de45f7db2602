using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A cache of at most a given number of entries. When a new key would pass that number, the entry read least often
	/// is dropped first. Reading a key that is not held gives the default of the value type; adding a key that is held
	/// replaces its value.
	/// </summary>
	internal class LfuCache<TKey, TValue>
	{
		private readonly int capacity;
		private readonly Dictionary<TKey, Entry> entries;

		/// <param name="capacity">The most entries the cache holds.</param>
		/// <param name="comparer">The comparer of the keys, or null for the default one.</param>
		public LfuCache( int capacity, IEqualityComparer<TKey> comparer )
		{
			this.capacity = capacity;
			this.entries = new Dictionary<TKey, Entry>( comparer );
		}

		public TValue this[ TKey key ]
		{
			get
			{
				Entry entry;
				if ( this.entries.TryGetValue( key, out entry ) == false )
					return default( TValue );

				entry.Reads++;
				return entry.Value;
			}
		}

		public void Add( TKey key, TValue value )
		{
			Entry entry;
			if ( this.entries.TryGetValue( key, out entry ) )
			{
				entry.Value = value;
				return;
			}

			if ( this.entries.Count >= this.capacity )
				this.RemoveLeastRead();

			this.entries.Add( key, new Entry( value ) );
		}

		private void RemoveLeastRead()
		{
			bool found = false;
			KeyValuePair<TKey, Entry> leastRead = default( KeyValuePair<TKey, Entry> );
			foreach ( KeyValuePair<TKey, Entry> pair in this.entries )
			{
				if ( found == false || pair.Value.Reads < leastRead.Value.Reads )
				{
					leastRead = pair;
					found = true;
				}
			}

			if ( found )
				this.entries.Remove( leastRead.Key );
		}

		private sealed class Entry
		{
			public TValue Value;
			public int Reads;

			public Entry( TValue value )
			{
				this.Value = value;
			}
		}
	}
}
