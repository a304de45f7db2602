using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of <see cref="StyleSettings"/> objects.
	/// </summary>
	[ TypeConverter( typeof( ExpandableCollectionConverter ) )]
	public class StyleSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private/Internal members

		private StyleSetSettings owner;
		#endregion //Private/Internal members

		#region Constructors

		/// <summary>
		/// Items are built from the owner's existing role style infos.
		/// </summary>
		internal StyleSettingsCollection( StyleSetSettings owner ) : base( )
		{
			this.owner = owner;

			// Create Styles from Style Infos
			if ( owner.Info.GetStyleCount() > 0 )
			{
				System.Collections.IDictionaryEnumerator enumerator = this.owner.Info.GetStyleEnumerator();

				// Uses the private Add overload so existing infos are wrapped rather than
				// recreated.
				while ( enumerator.MoveNext() )
					this.Add( (string)enumerator.Key, (StyleInfo)enumerator.Value );
			}
		}

		#endregion //Constructors

		#region Base Class Overrides

		#region AllowEmptyKeys

		/// <summary>
		/// Returns a boolean value which determines whether empty strings are allowed as keys in the keyed collection.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get
			{
				return false;
			}
		}

		#endregion // AllowEmptyKeys

		#region InitialCapacity

		/// <summary>
		/// Gets the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 3; }
		}

		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Gets a boolean indicating whether any add or remove operations are allowed.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		#endregion // IsReadOnly

		#region ToString
		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		public override string ToString()
		{
			return SR.GetString( "CollectionCount", this.Count );
		}
		#endregion ToString

		#endregion

		#region Indexer

		/// <summary>
		/// Returns a StyleSettings instance in the collection by index.
		/// </summary>
		public StyleSettings this[ int index ]
		{
			get
			{
				return this.GetItem( index ) as StyleSettings;
			}
		}


		/// <summary>
		/// Returns a StyleSettings instance in the collection by name.
		/// </summary>
		public StyleSettings this[ string key ]
		{
			get
			{
				object item = this.GetItem( key );

				return item as StyleSettings;
			}
		}

		#endregion //Indexer

		#region Implementation

		#region Internal Members

		internal StyleSetSettings Owner
		{
			get { return this.owner; }

		}


		#endregion //Internal Members

		#region Private Members

		#region Add

		/// <summary>
		/// Adds a new StyleSettings for the specified role to the collection.
		/// </summary>
		public StyleSettings Add( string roleName )
		{
			// A role name already present in the owner's info is rejected.
			if ( owner.Info.GetStyle( roleName ) != null )
			{
				throw new InvalidOperationException( SR.GetString( "DuplicateApplicationStyleObjectName", "StyleSettings", roleName ) );
			}

			// The info is created in the owner before the settings object wraps it.
			StyleInfo roleInfo = owner.Info.GetStyle( roleName, true, true );

			return this.Add( roleName, roleInfo );
		}


		/// <summary>
		/// Adds a new StyleSettings to the collection.
		/// </summary>
		private StyleSettings Add( string name, StyleInfo roleInfo )
		{
			StyleSettings settings = new StyleSettings(this.owner, name, roleInfo);
			this.InternalAdd( settings );

			return settings;
		}

		#endregion //Add

		#region Clear

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			int i;

			// Removes from the end so earlier indices stay valid while items are dropped.
			for ( i = this.Count - 1; i >= 0; i-- )
			{
				this.RemoveAt( i );
			}
		}

		#endregion //Clear

		#region Flush

		internal void Flush()
		{
			int count = this.Count;

			for ( int i = 0; i < count; i++ )
			{
				this[i].Flush();
			}
		}

		#endregion //Flush

		#region GetStyle

		/// <summary>
		/// Returns the existing item when found; otherwise creates one only if createIfNull is
		/// true, else null.
		/// </summary>
		public StyleSettings GetStyle(string name, bool createIfNull)
		{
			int index = this.IndexOf(name);

			if (index >= 0)
				return this[index];

			if (createIfNull)
				return this.Add(name);

			return null;
		}

		#endregion //GetStyle

		#region Remove

		/// <summary>
		/// Removes an item from the collection by key.
		/// </summary>
		/// <param name="key">The string key of the item to remove.</param>
		public void Remove( string key )
		{
			// A key that is not found gives an index of -1, which RemoveAt does not reject.
			int index = this.IndexOf( key );

			this.RemoveAt( index );
		}

		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="settings">The StyleSettings instance to be removed from the collection.</param>
		public void Remove( StyleSettings settings )
		{
			this.Remove( settings.Key );
		}

		/// <summary>
		/// Removes an item from the collection by index.
		/// </summary>
		/// <param name="index">The index of the StyleSettings to be removed.</param>
		public void RemoveAt( int index )
		{
			// Only the upper bound is checked here.
			if ( index >= this.Count )
			{
				throw new System.ArgumentOutOfRangeException();
			}

			StyleSettings settings = this[index];

			// Removes the info from the owner before dropping the settings object.
			this.owner.Info.RemoveStyle(settings.Key);

			this.InternalRemoveAt( index );
		}

		#endregion //Remove

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any item in the collection will be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach (StyleSettings item in this)
			{
				if (item.ShouldSerialize())
					return true;
			}

			return false;
		}

		#endregion //ShouldSerialize

		#endregion //Private Members

		#endregion //Implementation
	}
}
