using System;
using Infragistics.Shared;


namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A collection of ColorCategories
	/// </summary>
	public class ColorCategoryCollection : DisposableObjectCollectionBase
    {
		ApplicationStyleLibrary owner;
		internal ColorCategoryCollection( ApplicationStyleLibrary owner ) : base()
		{
			this.owner = owner;
		}

		#region Base class overrides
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
			get { return false; }
		}
  		
		/// <summary>
		/// Returns the string representation of the collection.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return SR.GetString( "CollectionCount", this.Count );
		}

		#endregion // Base class overrides
		#region Properties

		
		/// <summary>
		/// Returns the ColorCategory object that is at the specified location in the collection.
		/// </summary>
		public ColorCategory this[ int index ]
		{
			get { return (ColorCategory)this.List[index]; }
		}

		/// <summary>
		/// Returns the ColorCategory object with the specified name.
		/// </summary>
		/// <remarks>
		/// If the specified ColorCategory object can not be found then null will be returned.
		/// </remarks>
		public ColorCategory this[ string name ]
		{
			get
			{
				int index = this.IndexOf( name );

				if ( index < 0 )
					return null;

				return this[index];
			}
		}

		#endregion //Properties

		#region Methods
			#region Add

		/// <summary>
		/// Adds a new ColorCategory object to the collection.
		/// </summary>
		/// <param name="name">The name of the ColorCategory object</param>
		/// <returns>A new instance of a ColorCategory object.</returns>
		/// <exception cref="System.ArgumentException">Thrown if a ColorCategory object with the specified name already exists.</exception>
		public ColorCategory Add( string name )
		{
			return this.Insert( this.Count, name );
		}
		#endregion // Add
			#region Clear

		/// <summary>
		/// Removes all the ColorCategory objects from the collection.
		/// </summary>
        public void Clear()
		{
			// Each entry is detached and removed from the library info before one refresh and the
			// list clear; Count stays fixed while looping.
			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].Collection = null;
				this.Owner.Info.RemoveColorCategory( this[i].Name );
			}

			// Refreshed before the list is cleared, so the library still sees the old entries.
			this.owner.RefreshColorCategories( );

			this.List.Clear();
		}
		#endregion // Clear
            #region Exists
		/// <summary>
		/// Verifies the existance of the specified ColorCategory
		/// </summary>
		/// <param name="name">The name of the object to check</param>
		/// <returns>True if the specified ColorCategory objects exists in the collection.</returns>
		/// <remarks>
		/// Use this method to test for the existence of a specific ColorCategory object without throwing an exception.
		/// </remarks>
		public bool Exists( string name )
		{
			return ( this.IndexOf( name ) != -1 );
		}
		#endregion // Exists
		#region GetColorCategory
		internal ColorCategory GetColorCategory( string infoColorCategory)
		{
			// Reserved names map to the shared static instances; null, empty and unknown names all
			// fall back to Default.
			if ( infoColorCategory == "{None}" )
				return ColorCategory.None;

			if ( infoColorCategory == null || infoColorCategory.Length == 0 || infoColorCategory == "{Default}" )
				return ColorCategory.Default;

			int index = this.IndexOf( infoColorCategory );
			if ( index >= 0 )
				return this[index];
			else
				return ColorCategory.Default;
		}
		#endregion // GetColorCategory
			#region IndexOf

		/// <summary>
		/// Returns the index of the specified ColorCategory.
		/// </summary>
		/// <returns>
		/// The index of the specified ColorCategory or negative one(-1) if the object could not be
		/// found.
		/// </returns>
		public int IndexOf( string name )
		{
			int count = this.List.Count;

			for ( int i = 0; i < count; i++ )
			{
				ColorCategory color = this[i];
				// Plain string equality, so names are case sensitive, unlike resource names.
				if ( color.Name == name )
					return i;
			}

			return -1;
		}
		#endregion // IndexOf
            #region Initialize
		internal void Initialize()
		{
			// Keyed by name so existing category objects are reused across a rebuild.
			System.Collections.Generic.Dictionary<string,ColorCategory> oldObjects = new System.Collections.Generic.Dictionary<string,ColorCategory>();

			for (int k = 0; k < this.Count; k++)
				oldObjects.Add(this[k].Name, this[k]);

			this.List.Clear();

            StyleLibraryInfo libraryInfo = this.Owner.Info;
            int count = libraryInfo.ColorCategoryCount;

			if (count > 0)
			{
				string[] names = libraryInfo.GetColorCategoryNames();

				foreach (string name in names)
				{
					ColorCategory category;
					if (!oldObjects.TryGetValue(name, out category))
						this.List.Add(new ColorCategory(this, name));
					else
					{
						oldObjects.Remove(name);
						this.List.Add(category);
					}
				}
			}

		// Categories no longer present in the library info are disposed.
		foreach (ColorCategory tmp in oldObjects.Values)
			tmp.Dispose();
		}
			#endregion // Initialize
			#region Insert
		/// <summary>
		/// Inserts a new color category at the specified position.
		/// </summary>
		/// <param name="name">The name of the color category. The names are case sensitive.</param>
		/// <param name="index">The position in the collection at which to insert the color category.</param>
		public ColorCategory Insert( int index, string name )
		{
			// Duplicate names are rejected before the library info is changed.
			int existingIndex = this.IndexOf( name );
			if (existingIndex != -1)
				throw new System.ArgumentException(SR.GetString("DuplicateApplicationStyleObjectName", "ColorCategory", name));
			
			// The info entry is added before construction; the constructor sets Name while the
			// name field is null, so it only validates and does not rename.
			this.Owner.Info.AddColorCategory( name );
  
            ColorCategory instance = new ColorCategory( this, name );

			this.List.Insert( index, instance );

			return instance;
		
		}
		#endregion // Insert
			#region MoveDown

		/// <summary>
		/// Moves an item in the collection towards the end of the list.
		/// </summary>
		/// <param name="name">Name of the color category to move.</param>
		/// <remarks>
		/// It is unlikely that anyone would ever use this method as resources are not distinguished by explict ordering in
		/// the collection so there is no visual display which would change.
		/// </remarks>
		public void MoveDown( string name )
		{
			int index = this.IndexOf( name );

			// An unknown name gives -1, which passes this test.
			if ( index < this.Count - 1 )
			{
				ColorCategory movingLocation = this[index];

				// LESSEN As with other collections, this really isn't optimal...should be using a 
				// multiple-link list
				//
				this.List.RemoveAt(index);
				this.List.Insert( (index+1), movingLocation );
			}
		}
        
			#endregion // MoveDown
			#region MoveUp

		/// <summary>
		/// Moves an item in the collection towards the beginning of the list.
		/// </summary>
		/// <param name="name">Name of the color category to move.</param>
		/// <remarks>
		/// It is unlikely that anyone would ever use this method as resources are not distinguished by explict ordering in
		/// the collection so there is no visual display which would change.
		/// </remarks>
		public void MoveUp( string name )
		{
			int index = this.IndexOf( name );

			if ( index > 0 )
			{
				ColorCategory movingLocation = this[index];

				// LESSEN As with other collections, this really isn't optimal...should be using a 
				// multiple-link list
				//
				this.List.RemoveAt(index);
				this.List.Insert( (index-1), movingLocation );
			}
		}
			#endregion // MoveUp
			#region Remove

		/// <summary>
		/// Removes the specified ColorCategory object from the collection.
		/// </summary>
		/// <param name="colorCategory"></param>
		public void Remove( ColorCategory colorCategory )
		{
			// Resolves through an IndexOf overload taking the object, which is not the name lookup
			// above.
			int index = this.IndexOf( colorCategory );

			if ( index >= 0 )
				this.RemoveAt( index );
		}

		/// <summary>
		/// Removes the ColorCategory object that has the specified name from the collection.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown if a ColorCategory object with the specified name does not exist.</exception>
		/// <param name="name">The name of the object to remove from the collection.</param>
		public void Remove( string name )
		{
			int index = this.IndexOf( name );

			if ( index >= 0 )
				this.RemoveAt( index );
		}
			#endregion // Remove
			#region RemoveAt
		/// <summary>
		/// Removes the ColorCategory object that has the specified index from the collection.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
			ColorCategory entry = this[index];
			
			// The list entry goes first; the library info entry and the refresh follow.
			this.List.RemoveAt(index);
			
			// Detaching means a later rename of this object throws instead of changing the
			// library.
			entry.Collection = null;

			this.Owner.Info.RemoveColorCategory( entry.Name );

			this.Owner.RefreshColorCategories( );
		}
		#endregion // RemoveAt
		#endregion // Methods

		#region Owner
		internal ApplicationStyleLibrary Owner 
		{
			get { return this.owner; }
		} 
		#endregion // Owner

	}
}
