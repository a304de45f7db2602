using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The key tips shown for one key tip container, kept by the <see cref="KeyTipManager"/>.
	/// </summary>
	internal class KeyTipCollection : IEnumerable
	{
		private KeyTipManager manager;
		private List<KeyTip> keyTips = new List<KeyTip>();

		internal KeyTipCollection( KeyTipManager manager )
		{
			this.manager = manager;
		}

		internal int Count
		{
			get { return this.keyTips.Count; }
		}

		internal KeyTip this[ int index ]
		{
			get { return this.keyTips[ index ]; }
		}

		internal void Add( KeyTip keyTip )
		{
			this.keyTips.Add( keyTip );
		}

		internal void RemoveAt( int index )
		{
			this.keyTips.RemoveAt( index );
		}

		/// <summary>
		/// A collection holding the same key tips.
		/// </summary>
		internal KeyTipCollection Clone()
		{
			KeyTipCollection clone = new KeyTipCollection( this.manager );
			clone.keyTips.AddRange( this.keyTips );
			return clone;
		}

		/// <summary>
		/// Orders the key tips by their values, so equal values and a value and the values it starts are next to
		/// each other.
		/// </summary>
		internal void Sort()
		{
			this.keyTips.Sort( delegate( KeyTip x, KeyTip y ) { return string.CompareOrdinal( x.Value, y.Value ); } );
		}

		/// <summary>
		/// The key tip of the provider, or null.
		/// </summary>
		internal KeyTip Search( IKeyTipProvider provider )
		{
			if ( provider == null )
				return null;

			foreach ( KeyTip keyTip in this.keyTips )
			{
				if ( keyTip.Provider == provider || keyTip.Provider.Equals( provider ) )
					return keyTip;
			}

			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return this.keyTips.GetEnumerator();
		}
	}
}
