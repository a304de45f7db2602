using System.Security.Permissions;
using System.ComponentModel;

using Infragistics;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime 
{
	/// <summary>
	/// An object that holds UI appearance information for a specific state within a role.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class StateSettings : AppearanceSettings
    {
        #region Private Members

		
			/// <summary>
			/// The state is fixed at construction and only read afterwards; ToString and
			/// CreateAppearance both depend on it.
			/// </summary>
			private RoleState    state;
		
        private StyleSettings owner;
		
			private StateResourceSettingsCollection		resources;
				#endregion // Private Members

        #region Constructor

		
			internal StateSettings( StyleSettings owner, RoleState state, StateInfo stateInfo ) : base(stateInfo)
            {
                this.owner = owner;
                this.state = state;
            }
#endregion // Constructor

        #region Base class overrides

		
        protected sealed override ApplicationStyleLibrary Library
        {
            get
            {
                // Walks StyleSettings to its owner and then to the library; any of those links
                // being null throws here.
                return owner.Owner.Owner;
            }
        }
		

		/// <summary>
		/// Resets the properties of the StateSettings object to their default values.
		/// </summary>
        public override void Reset()
        {
			// Reset base settings
			//
            base.Reset();

			// Reset resources
			//
			if ( this.resources != null )
				this.resources.Clear();
        }


		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
        {
			return this.State.ToString();
        }

		#endregion // Base class overrides

		#region Properties

			#region Info

		internal StateInfo Info
		{
			get { return (StateInfo)base.Info; }
		}

			#endregion // Info

			#region Owner

		/// <summary>
		/// Returns the object that owns this instance of StateSettings.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StyleSettings Owner
		{
			get { return this.owner; }
		}

			#endregion // Owner

			#region Resources

		/// <summary>
		/// Returns the collection of resources that are part of this state
		/// </summary>
		public StateResourceSettingsCollection Resources
		{
			get
			{
				// The collection is built lazily, so Reset and ResetResources must tolerate a null
				// field rather than forcing creation.
				if ( this.resources == null )
				{
					this.resources = new StateResourceSettingsCollection( this );

					// This is done so hierarchy can be restored cleanly
					// when using serialization.
					//
					this.resources.Initialize( );
				}

				return this.resources;
			}
		}

		
		// This function has to exist in order for our property grid designer to have 
		// a reset/default value experience.
		//
		/// <summary>
		/// Returns true if the Resources property has been modified.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeResources( )
		{
			// A state whose collection was never created is treated as unmodified without
			// allocating one.
			return ( this.resources != null && this.resources.ShouldSerialize( ) );
		}
		
		/// <summary>
		/// Removes all resources being used by the state
		/// </summary>
		public void ResetResources( )
		{
			if ( this.resources != null )
				this.resources.Clear( );
		}

			#endregion // Resources

			#region State

		/// <summary>
		/// Returns the state that this object represents.
		/// </summary>
		public RoleState State
		{
			get { return this.state; }
		}

			#endregion // State

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates a new resource.
		/// </summary>
		/// <param name="resourceName">The name of the resource</param>
		/// <param name="properties">The properties that the resource will include</param>
		/// <param name="useResource">True if the state should use the resource.</param>
		/// <returns>A new resource</returns>
		/// <remarks>
		/// <p class="body">
		/// Resources can be used to isolate an appearance within a style. This is useful
		/// for colors that need to be reused within a style or to express complex appearances
		/// that will only be manifested when states like hot track are active.
		/// </p>
		/// <p class="body">
		/// Since resources are explicitly stored, they can be used by multiple states, but
		/// changes to the resource settings will only be reflected by a state's appearance if
		/// the state chooses to use the resource.
		/// </p>
		/// </remarks>
		public ResourceSettings CreateResource( string resourceName, AppearancePropFlags properties, bool useResource )
        {
			this.VerifyNotDisposed( );

            // The resource is registered both in the library info and in the library's runtime
            // collection, so it can be shared by other states.
            ApplicationStyleLibrary library = this.Owner.Owner.Owner;
            StyleLibraryInfo libraryInfo = library.Info;

            ResourceInfo resourceInfo = this.Info.CreateResource( libraryInfo, resourceName, properties, useResource );
            ResourceSettings resourceSettings = library.Resources.AddResource( resourceName, resourceInfo );

            // The state's appearance and its resource list are rebuilt only when the info now
            // lists the resource; otherwise the runtime view would not show it.
            if ( useResource == true )
            {
                this.RefreshAppearanceFromInfo();
                this.Resources.Initialize();
            }

            return resourceSettings;
        }
        
        /// <summary>
        /// Creates an appearance based on the settings of the current state.
        /// </summary>
        /// <param name="includeResources">Specifies whether the resources of the current state should be included</param>
        /// <param name="includeDescendants">Specifies whether the descendants of this state should be included</param>
        /// <param name="includeBasedOnStyleSets">Specifies whether based on style sets should be included</param>
		/// <returns>A new appearance object based on the current state.</returns>
		/// <remarks>
		/// <p class="body">
		/// This method can be used to create an appearance object that is capable of reflecting the settings
		/// of the current state and optionally reflects the appearances of descendents and 'based on' styles.
		/// </p>
		/// </remarks>
		public AppearanceBase CreateAppearance( bool includeResources, bool includeDescendants, bool includeBasedOnStyleSets )
        {
			this.VerifyNotDisposed( );

			// Starts with no merge categories and adds one flag per argument; all false merges
			// only this state's own settings.
			StyleMergeCategories categories = 0;

			if ( includeResources )
				categories |= StyleMergeCategories.Resources;

			if ( includeDescendants )
				categories |= StyleMergeCategories.Descendants;

			if ( includeBasedOnStyleSets )
				categories |= StyleMergeCategories.BasedOnStyleSets;

			// Create a style info object by merging the correct items
			//
			StyleInfo styleInfo = StyleManager.CreateStyleInfo( this.Owner.Key,
																this.Owner.Owner.Info,
																this.State,
																categories );

			// Initialize the appearance based on the role's style info if it has one
			//
            AppearanceBase appearance;
            
            // The merged style info is asked for the same state, so the appearance reflects the
            // requested merge and not the raw state settings.
            StateInfo stateInfo = styleInfo != null ? styleInfo.GetState( this.State ) : null;

            // A fresh appearance is returned on every call; later edits to the state do not flow
            // into earlier results.
            appearance = new Appearance();

            if ( stateInfo != null )
                stateInfo.Initialize( appearance );

            return appearance;
        }

		#endregion // Methods
	}
}
