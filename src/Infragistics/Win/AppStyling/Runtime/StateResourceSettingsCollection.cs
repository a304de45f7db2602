using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime 
{
	/// <summary>
	/// A collection of StateResourceSettingsCollection objects.
	/// </summary>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	public class StateResourceSettingsCollection : ResourceSettingsCollectionBase
    {
        #region Private Members

		
			// This collection is really a shortcut to the resources on the owning
			// StateSettings object.  Dealing with ResourceSettings object was more
			// convenient because the existing ResourceSettingsCollection object
			// was an existing object-based collection.
			//
			private StateSettings owner;
			#endregion // Private Members

        #region Constructor
        
		
			internal StateResourceSettingsCollection( StateSettings owner ) : base( )
            {
                this.owner = owner;
            }

			#endregion // Constructor

        #region Properties

			#region Library

        private ApplicationStyleLibrary Library
        {
            get
            {
                // The chain is state, style, style set, library; it must match the chain used in
                // StateSettings.Library.
                return this.Owner.Owner.Owner.Owner;
            }
        }

			#endregion // Library

			#region Owner

		internal StateSettings Owner
		{
			get { return this.owner; }
		}

			#endregion // Owner

		#endregion // Properties

        #region Methods

			#region Add

		/// <summary>
		/// Adds the specified resource to the state settings.
		/// </summary>
		/// <param name="name">Name of the resource to add.</param>
		public override ResourceSettings Add( string name )
		{
			// Appending is an Insert at Count, so all additions go through the same checks and
			// info update.
			return this.Insert( this.Count, name );
		}

		/// <summary>
		/// Adds the specified resource to the state settings.
		/// </summary>
		/// <param name="resource">Resource settings to add.</param>
		/// <returns>The index of the newly added resource</returns>
		public int Add( ResourceSettings resource )
		{
			int index = this.Count;

			// LESSEN the number of points where this.List.Add is used
			//
			this.Insert( index, resource );

			return index;
		}

			#endregion // Add

			#region Clear

		/// <summary>
		/// Removes all resources from the current state
		/// </summary>
		public override void Clear( )
		{
			// The state's info keeps resource names only; clearing it leaves the library resources
			// themselves untouched.
			this.Owner.Info.Resources.Clear( );

			this.List.Clear( );
		}

			#endregion // Clear

			#region Initialize

		internal override void Initialize( )
		{
            // Rebuilt from the names stored in the state info, keeping that order.
            this.List.Clear();

			StateInfo stateInfo = this.Owner.Info;

			if ( stateInfo.Resources.Count > 0 )
			{
				ApplicationStyleLibrary library = this.Library;

				int count = stateInfo.Resources.Count;

				for ( int i = 0; i < count; i++ )
				{
					string resKey = stateInfo.Resources[i];

					int index = library.Resources.IndexOf( resKey );

					// Names with no matching library resource are skipped, so the list can be
					// shorter than the info's name list.
					if ( index >= 0 )
					{
						ResourceSettings item = library.Resources[resKey];

						// This is the LESSEN Add
						//
						this.List.Add( item );
					}
				}
			}
		}

			#endregion // Initialize

			#region Insert

		/// <summary>
		/// Inserts the specified resource at the specified location within the state settings.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public ResourceSettings Insert( int index, string name )
		{
			ApplicationStyleLibrary library = this.Library;

			// An unknown name yields null from the library indexer, which the other overload
			// rejects with ArgumentNullException.
			this.Insert( index, library.Resources[name] );

			return this[index];
		}

		/// <summary>
		/// Inserts the specified resource at the specified location within the state settings.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="resource"></param>
		public void Insert( int index, ResourceSettings resource )
		{
			if ( resource == null )
				throw new ArgumentNullException("resource");

			// A resource may appear only once per state.
			if ( this.Contains( resource ) )
				throw new InvalidOperationException( SR.GetString("DuplicateResourceSettings") );

			resource.VerifyNotDisposed( );

			// The name is written to the info before the runtime list, keeping the same index in
			// both.
			this.Owner.Info.Resources.Insert( index, resource.Name );

			this.List.Insert( index, resource );
		}

			#endregion // Insert

			#region MoveDown

		/// <summary>
		/// Moves an item in the collection towards the end of the list.
		/// </summary>
		/// <param name="name">Name of the resource to move.</param>
		/// <remarks>
		/// It is unlikely that anyone would ever use this method as resources are not distinguished by explict ordering in
		/// the collection so there is no visual display which would change.  Also, each state instance has its own distinct
		/// collection of resources.
		/// </remarks>
		public void MoveDown( string name )
		{
			int index = this.IndexOf( name );

			// A missing name gives -1, which passes this test and reaches RemoveAt(-1).
			if ( index < this.Count - 1 )
			{
				ResourceSettings movingLocation = this[index];

				// LESSEN These two calls could be optimized significantly by
				// changing the RemoveAt to not remove the Info but in this
				// instance we need consistency more than we do speed, because
				// 1) this method is not expected to be used much and
				// 2) there is not much performance impact due to a small number of resources (3 - 10).
				//
				this.RemoveAt(index);
				// Removing first shifts later items down by one, so index+1 is one place past the
				// original slot.
				this.Insert( (index+1), movingLocation );
			}
		}

			#endregion // MoveDown

			#region MoveUp

		/// <summary>
		/// Moves an item in the collection towards the beginning of the list.
		/// </summary>
		/// <param name="name">Name of the resource to move.</param>
		/// <remarks>
		/// It is unlikely that anyone would ever use this method as resources are not distinguished by explict ordering in
		/// the collection so there is no visual display which would change.  Also, each state instance has its own distinct
		/// collection of resources.
		/// </remarks>
		public void MoveUp( string name )
		{
			int index = this.IndexOf( name );

			if ( index > 0 )
			{
				ResourceSettings movingLocation = this[index];

				// LESSEN These two calls could be optimized significantly by
				// changing the RemoveAt to not remove the Info but in this
				// instance we need consistency more than we do speed, because
				// 1) this method is not expected to be used much and
				// 2) there is not much performance impact due to a small number of resources (3 - 10).
				//
				this.RemoveAt(index);
				// After removal, index-1 is the slot just before the original one; position 0 is
				// never moved.
				this.Insert( (index-1), movingLocation );
			}
		}

			#endregion // MoveUp

			#region RemoveAt

		/// <summary>
		/// Removes the indicated item from the collection.
		/// </summary>
		/// <param name="index"></param>
		public override void RemoveAt( int index )
		{
			if ( index >= this.Count )
				throw new ArgumentOutOfRangeException( );

			ResourceSettings resSettings = this[index];

			// Removes by name from the info, relying on a name occurring only once in the state.
			this.Owner.Info.Resources.Remove( resSettings.Name );

			this.List.RemoveAt(index);
		}
		#endregion // RemoveAt

        #endregion // Methods
    }
}
