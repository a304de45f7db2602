using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of <see cref="ComponentStyleSettings"/> objects.
	/// </summary>
	[ TypeConverter( typeof( ExpandableCollectionConverter ) )]
	public class ComponentStyleSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private/Internal members

		private StyleSetSettings owner;
		#endregion //Private/Internal members

		#region Constructors

		/// <summary>
		/// Items are built from the owner's existing component style infos.
		/// </summary>
		internal ComponentStyleSettingsCollection( StyleSetSettings owner ) : base( )
		{
			this.owner = owner;

			// Create Styles from Style Infos
			if ( owner.Info.GetComponentStyleCount() > 0 )
			{
				System.Collections.IDictionaryEnumerator enumerator = this.owner.Info.GetComponentStyleEnumerator();

				// Uses the private Add overload so existing infos are wrapped rather than
				// recreated.
				while ( enumerator.MoveNext() )
					this.Add( (string)enumerator.Key, (ComponentStyleInfo)enumerator.Value );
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
		/// Returns a ComponentStyleSettings instance in the collection by index.
		/// </summary>
		public ComponentStyleSettings this[ int index ]
		{
			get
			{
				return this.GetItem( index ) as ComponentStyleSettings;
			}
		}


		/// <summary>
		/// Returns a ComponentStyleSettings instance in the collection by name.
		/// </summary>
		public ComponentStyleSettings this[ string key ]
		{
			get
			{
				object item = this.GetItem( key );

				return item as ComponentStyleSettings;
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
		/// Adds a new ComponentStyleSettings with the specified name to the collection.
		/// </summary>
		public ComponentStyleSettings Add( string componentName )
		{
			// A component name already present in the owner's info is rejected.
			if ( owner.Info.GetComponentStyle(componentName) != null )
			{
				throw new InvalidOperationException( SR.GetString( "DuplicateApplicationStyleObjectName", "ComponentStyleSettings", componentName ) );
			}

			// The info is created in the owner before the settings object wraps it.
			ComponentStyleInfo info = owner.Info.GetComponentStyle(componentName, true, true);
			return this.Add( componentName, info );
		}


		/// <summary>
		/// Adds a new ComponentStyleSettings to the collection.
		/// </summary>
		private ComponentStyleSettings Add( string componentName, ComponentStyleInfo componentInfo )
		{
			ComponentStyleSettings settings = new ComponentStyleSettings(this.owner, componentName, componentInfo);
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

		#region GetComponentStyle

		/// <summary>
		/// Returns the existing item when found; otherwise creates one only if createIfNull is
		/// true, else null.
		/// </summary>
		public ComponentStyleSettings GetComponentStyle(string name, bool createIfNull)
		{
			int index = this.IndexOf(name);

			if (index >= 0)
				return this[index];

			if (createIfNull)
				return this.Add(name);

			return null;
		}

		#endregion //GetComponentStyle
    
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
		/// <param name="settings">The ComponentStyleSettings instance to be removed from the collection.</param>
		public void Remove( ComponentStyleSettings settings )
		{
			this.Remove( settings.Key );
		}

		/// <summary>
		/// Removes an item from the collection by index.
		/// </summary>
		/// <param name="index">The index of the ComponentStyleSettings to be removed.</param>
		public void RemoveAt( int index )
		{
			// Only the upper bound is checked here.
			if ( index >= this.Count )
			{
				throw new System.ArgumentOutOfRangeException();
			}

			ComponentStyleSettings settings = this[index];

			// Removes the info from the owner before dropping the settings object.
			this.owner.Info.RemoveComponentStyle(settings.Key);

			this.InternalRemoveAt( index );
		}

		#endregion //Remove

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any item in the collection will be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach (ComponentStyleSettings item in this)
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
