using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of <see cref="SharedObjectSettings"/> objects.
	/// </summary>
	[ TypeConverter( typeof( ExpandableCollectionConverter ) )]
	public class SharedObjectSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private/Internal members

		private StyleSetSettings owner;
		#endregion //Private/Internal members

		#region Constructors

		/// <summary>
		/// Items are built from the owner's existing shared object infos, so the collection mirrors
		/// what the style set already holds.
		/// </summary>
		internal SharedObjectSettingsCollection( StyleSetSettings owner ) : base( )
		{
			this.owner = owner;

			// Create Styles from Style Infos
			if ( owner.Info.GetSharedObjectCount() > 0 )
			{
				// Uses the private Add overload so existing infos are wrapped, not recreated, and
				// the duplicate check in the public Add is skipped.
				System.Collections.IDictionaryEnumerator enumerator = this.owner.Info.GetSharedObjectEnumerator();

				while ( enumerator.MoveNext() )
					this.Add( (string)enumerator.Key, (SharedObjectStyleInfo)enumerator.Value );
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
		/// Returns a SharedObjectSettings instance in the collection by index.
		/// </summary>
		public SharedObjectSettings this[ int index ]
		{
			get
			{
				return this.GetItem( index ) as SharedObjectSettings;
			}
		}


		/// <summary>
		/// Returns a SharedObjectSettings instance in the collection by name.
		/// </summary>
		public SharedObjectSettings this[ string key ]
		{
			get
			{
				object item = this.GetItem( key );

				return item as SharedObjectSettings;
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
		/// Adds a new SharedObjectSettings with the specified name to the collection.
		/// </summary>
		public SharedObjectSettings Add( string sharedObjectName )
		{
			// A name already present in the owner's info is rejected, so each shared object name
			// maps to exactly one settings object.
			if ( owner.Info.GetSharedObject(sharedObjectName) != null )
			{
				throw new InvalidOperationException( SR.GetString( "DuplicateApplicationStyleObjectName", "SharedObjectSettings", sharedObjectName ) );
			}

			// The info is created in the owner before the settings object wraps it, so the two
			// stay paired.
			SharedObjectStyleInfo info = owner.Info.GetSharedObject(sharedObjectName, true, true);

			return this.Add( sharedObjectName, info );
		}


		/// <summary>
		/// Adds a new SharedObjectSettings to the collection.
		/// </summary>
		private SharedObjectSettings Add( string sharedObjectName, SharedObjectStyleInfo info )
		{
			SharedObjectSettings settings = new SharedObjectSettings(this.owner, sharedObjectName, info);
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

		/// <summary>
		/// Writes each item's pending custom property values back to its info before serialization.
		/// </summary>
		internal void Flush()
		{
			int count = this.Count;

			for ( int i = 0; i < count; i++ )
			{
				this[i].Flush();
			}
		}

		#endregion //Flush

		#region GetSharedObject

		/// <summary>
		/// Returns the existing item when the name is found; otherwise creates one only if
		/// createIfNull is true, else null.
		/// </summary>
		public SharedObjectSettings GetSharedObject(string name, bool createIfNull)
		{
			int index = this.IndexOf(name);

			if (index >= 0)
				return this[index];

			if (createIfNull)
				return this.Add(name);

			return null;
		}

		#endregion //GetSharedObject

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
		/// <param name="settings">The SharedObjectSettings instance to be removed from the collection.</param>
		public void Remove( SharedObjectSettings settings )
		{
			this.Remove( settings.Key );
		}

		/// <summary>
		/// Removes an item from the collection by index.
		/// </summary>
		/// <param name="index">The index of the SharedObjectSettings to be removed.</param>
		public void RemoveAt( int index )
		{
			// Only the upper bound is checked here.
			if ( index >= this.Count )
			{
				throw new System.ArgumentOutOfRangeException();
			}

			SharedObjectSettings settings = this[index];

			// The info is removed from the owner first, then the settings object, so both sides
			// stay in step.
			this.owner.Info.RemoveSharedObject(settings.Key);

			this.InternalRemoveAt( index );
		}

		#endregion //Remove

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any item in the collection will be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			// Stops at the first item that needs serializing.
			foreach (SharedObjectSettings item in this)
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
