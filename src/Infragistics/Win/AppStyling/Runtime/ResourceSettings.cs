using System;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime 
{
	/// <summary>
	/// Settings for resources
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ResourceSettings : AppearanceSettings
    {
        #region Private Members

        private string                          name;
        private ApplicationStyleLibrary         library;

        #endregion // Private Members

        #region Constructor

		
			/// <summary>
			/// The library is fixed at construction; a resource never moves to another library.
			/// </summary>
			internal ResourceSettings( ApplicationStyleLibrary owner, string name, ResourceInfo resourceInfo ) : base( resourceInfo )
        {
            this.library	= owner;
            this.name		= name;

        }

        #endregion // Constructor

        #region Base class overrides
		
		
        protected sealed override ApplicationStyleLibrary Library
        {
            get
            {
                return library;
            }
        }

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.Name;
		}

		#endregion // Base class overrides

        #region Properties
		
		
		
			internal ResourceInfo Info
			{
				get { return (ResourceInfo)base.Info; }
			}
		
        /// <summary>
        /// Returns/sets the name of the resource
        /// </summary>
        public string Name
        {
            get { return name; }
            set 
            { 
				this.VerifyNotDisposed( );

                if ( StyleUtilities.AreEqual( this.name, value ) == false ) 
				{
					// The library is notified while the old name is still stored, so it can find
					// the old entry and update the states that use it.
					this.library.OnResourceRenaming(this, value);
                    this.name = value;
				}
            }
        }
        #endregion // Properties

        #region Methods
		/// <summary>
		/// Copy the appearance to the clipboard
		/// </summary>
		public void CopyToClipboard( )
		{
			// Pending runtime edits are written to the info before the info is copied.
			this.Flush( );

			this.Info.CopyToClipboard( );
		}

		/// <summary>
		/// Initializes the newly created object from an existing one
		/// </summary>
		/// <param name="resource">The ResourceSettings object to use to initialize from.</param>
		public void InitializeFrom( ResourceSettings resource )
		{
			if ( resource == null )
				throw new ArgumentNullException( "resource" );

			this.VerifyNotDisposed( );
			resource.VerifyNotDisposed( );

			// Copies every render and cursor property from the source info, then reloads this
			// object's runtime appearance from the new info.
			this.Info.InitializeFrom( resource.Info, AppearancePropFlags.AllRenderAndCursor );
			this.InitializeColorCategory( );
			this.RefreshAppearanceFromInfo( );
		}

		/// <summary>
		/// internal method to expose rename setting to this object.
		/// </summary>
		/// <param name="name"></param>
		internal void SetName( string name )
		{
			// Sets the field without notifying the library, unlike the Name setter.
			this.name = name;
		}
        #endregion // Methods
    }
}
