using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A collection of ResourceSettings objects.
	/// </summary>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
    public abstract class ResourceSettingsCollectionBase : DisposableObjectCollectionBase
    {
		/// <summary>
		/// Internal constructor keeps subclasses inside this assembly: library-wide and per-state.
		/// </summary>
		internal ResourceSettingsCollectionBase() : base()
		{
		}

		
		/// <summary>
		/// Returns the capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }


		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }


		/// <summary>
		/// Adds a new ResourceSettings object to the collection.
		/// </summary>
		/// <param name="name">The name of the ResourceSettings object</param>
		/// <returns>A new instance of a ResourceSettings object.</returns>
		/// <exception cref="System.ArgumentException">Thrown if a ResourceSettings object with the specified name already exists.</exception>
		public abstract ResourceSettings Add( string name );


		/// <summary>
		/// Removes all the ResourceSettings objects from the collection.
		/// </summary>
		public abstract void Clear( );


		/// <summary>
		/// Returns the string representation of the collection.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
        {
			// The count text comes from the shared resource string used by the other collections.
			return SR.GetString( "CollectionCount", this.Count );
        }


		/// <summary>
		/// Returns the ResourceSettings object that is at the specified location in the collection.
		/// </summary>
		public ResourceSettings this[ int index ]
        {
            get
            {
                return this.List[ index ] as ResourceSettings;
            }
        }


		/// <summary>
		/// Returns the ResourceSettings object with the specified name.
		/// </summary>
		/// <remarks>
		/// If the specified ResourceSettings object can not be found then null will be returned.
		/// </remarks>
		public ResourceSettings this[ string name ]
        {
            get
            {
				// IndexOf returns -1 for an unknown name, so a miss returns null instead of reaching the
				// base list indexer.
				int index = this.IndexOf( name );
				return index >= 0 ? this[ index ] : null;
            }
        }


		/// <summary>
		/// Verifies the existance of the specified ResourceSettings object
		/// </summary>
		/// <param name="name">The name of the object to check</param>
		/// <returns>True if the specified ResourceSettings object exists in the collection.</returns>
		/// <remarks>
		/// Use this method to test for the existence of a specific ResourceSettings object without throwing an exception.
		/// </remarks>
		public bool Exists( string name )
		{
			return ( this.IndexOf( name ) >= 0 );
		}


		/// <summary>
		/// Returns the index of the specified ResourceSettings object.
		/// </summary>
		/// <returns>
		/// The index of the specified ResourceSettings object or negative one(-1) if the object could not be
		/// found.
		/// </returns>
		public int IndexOf( string name )
		{
			int count = this.Count;

			for ( int i = 0; i < count; i++ )
			{
				// Comparison goes through StyleUtilities.AreEqual, so the matching rules for names
				// are the same as those used by ResourceSettings.Name.
				if ( StyleUtilities.AreEqual( name, this[ i ].Name ) )
					return i;
			}

			return  -1;
		}
  

		/// <summary>
		/// Removes the ResourceSettings object that has the specified name from the collection.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown if a ResourceSettings object with the specified name does not exist.</exception>
		/// <param name="name">The name of the object to remove from the collection.</param>
		public void Remove( string name )
		{
			// An unknown name passes -1 to RemoveAt, whose range check only tests the upper bound.
			this.RemoveAt( this.IndexOf( name ) );
		}


		/// <summary>
		/// Removes the specified ResourceSettings object from the collection.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove( ResourceSettings settings )
		{
			this.Remove( settings.Name );
		}


		/// <summary>
		/// Removes the ResourceSettings object that has the specified index from the collection.
		/// </summary>
		/// <param name="index"></param>
		public abstract void RemoveAt( int index );
		internal abstract void Initialize( );
        
		// This function has to exist in order for our property grid designer to have 
		// a reset/default value experience.
		//
		/// <summary>
		/// Returns true if the collection has been modified.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize( )
		{
			// Reports modified whenever it holds any item, which drives the designer's reset and
			// serialization choice.
			return this.Count > 0;
		}
    } 

	/// <summary>
	/// The collection of resources owned by a style library.
	/// </summary>
	public class ResourceSettingsCollection : ResourceSettingsCollectionBase
	{
		private ApplicationStyleLibrary owner;

		internal ResourceSettingsCollection( ApplicationStyleLibrary owner ) : base( )
		{
			this.owner = owner;
		}

		internal ApplicationStyleLibrary Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Adds a new ResourceSettings object to the collection.
		/// </summary>
		/// <param name="name">The name of the ResourceSettings object</param>
		/// <returns>A new instance of a ResourceSettings object.</returns>
		public override ResourceSettings Add( string name )
		{
			// The info entry is created first, so the runtime object always wraps an existing
			// ResourceInfo.
			ResourceInfo resourceInfo = this.Owner.Info.AddResource( name );

			return this.AddResource( name, resourceInfo );
		}

		internal ResourceSettings AddResource( string name, ResourceInfo resource )
		{
			ResourceSettings settings = new ResourceSettings( this.owner, name, resource );

			this.List.Add( settings );

			// The color category is set after the item joins the list, so it can be resolved
			// against the owning library.
			settings.InitializeColorCategory( );

			return settings;
		}

		/// <summary>
		/// Removes all the ResourceSettings objects from the collection.
		/// </summary>
		public override void Clear( )
		{
			// Clears the stored library data before the runtime list, so both end up empty.
			this.Owner.Info.ClearResources( );

			this.List.Clear( );
		}

		internal void Flush( )
		{
			int count = this.Count;

			for ( int i = 0; i < count; i++ )
				this[i].Flush( );
		}

		internal override void Initialize( )
		{
			// Keyed by ResourceInfo, so existing wrappers survive a rebuild and references held by
			// callers stay valid.
			Dictionary<ResourceInfo, ResourceSettings> oldObjects = new Dictionary<ResourceInfo, ResourceSettings>( );

			for ( int k = 0; k < this.Count; k++ )
				oldObjects.Add( this[k].Info, this[k] );

			this.List.Clear( );

			StyleLibraryInfo libraryInfo = this.Owner.Info;

			if ( libraryInfo.ResourceCount > 0 )
			{
				string[] names = libraryInfo.GetResourceNames( );

				foreach ( string name in names )
				{
					ResourceInfo resourceInfo = libraryInfo.GetResource( name );
					// Each info is parsed under its current name before being wrapped or reused.
					resourceInfo.EnsureParsed( name );

					ResourceSettings settings;
					if ( !oldObjects.TryGetValue( resourceInfo, out settings ) )
						settings = this.AddResource( name, resourceInfo );
					else
					{
						oldObjects.Remove( resourceInfo );
						this.List.Add( settings );
					}

					settings.InitializeColorCategory( );
				}
			}

			// Wrappers whose info no longer exists in the library are disposed, not left attached.
			foreach ( ResourceSettings leftover in oldObjects.Values )
				leftover.Dispose( );
		}

		/// <summary>
		/// Removes the ResourceSettings object that has the specified index from the collection.
		/// </summary>
		/// <param name="index"></param>
		public override void RemoveAt( int index )
		{
			if ( index >= this.Count )
				throw new ArgumentOutOfRangeException( );

			ResourceSettings resSettings = this[index];

			// The library is told before the item leaves the list, so it can still reach the item
			// by index.
			this.Owner.OnResourceRemoving( resSettings );

			this.List.RemoveAt( index );
		}
	}
}
