using System;
using System.Text;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Root of every navigation bar path; it always reports itself as visible and selected, and it
    /// cannot be hidden.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraNavigationBarRootLocation : UltraNavigationBarLocation
	{
		#region Private Variables

		// The location manager associated with this location element.
		private UltraNavigationBar navigationBar;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraNavigationBarRootLocation"/> object
		/// </summary>
		internal UltraNavigationBarRootLocation(UltraNavigationBar navigationBar)
		{
			// The owning bar is stored here, not obtained from a parent, because the root has no
			// parent location to ask.
			this.InitNavigationBar(navigationBar);
		}

		/// <summary>
		/// Called to initialize the navigationBar for this location.
		/// </summary>
		internal void InitNavigationBar(UltraNavigationBar navigationBar)
		{
			// Kept separate from the constructor so the bar reference can be assigned again after
			// construction.
			this.navigationBar = navigationBar;
		}

		#endregion Constructor	
    
		#region UltraNavigationBarLocation Overrides

        #region IsRootLocation

        internal override bool IsRootLocation
        {
            get
            {
                // Code that walks a path can stop here; no other location type is shown returning
                // true.
                return true;
            }
        }

        #endregion IsRootLocation

        #region IsSelected
        
        /// <summary>
		/// Gets a value indicating whether the location is currently selected within the associated UltraNavigationBar.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsSelected
		{
			get
			{
				// The root location is always selected.
				return true;
			}
		}

		#endregion IsSelected	

		#region Key

		/// <summary>
		/// Gets or sets the key for the location.
		/// </summary>
		/// <remarks>
		/// <p class="body">The key must be unique to all other locations managed by the <see cref="UltraNavigationBar"/>. This property 
		/// is not relevant for the root location.</p>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override string Key
		{
			get
			{
				// Exposed as a property but does not affect the root location.
				return base.Key;
			}
			set
			{
				// Exposed as a property but does not affect the root location.
				base.Key = value;
			}
		}

		#endregion Key	

		#region Visible

		/// <summary>
		/// Gets the visible state of the location.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool Visible
		{
			// The getter ignores any stored state, so setting true is a no-op and the value read
			// back is always true.
			get { return true; }

			// Only false is rejected, so designer or reset code that writes true does not throw.
			set 
			{
				// This does not apply to the root location. Just ignore a value of 'true'
				//
				if ( !value )
                    throw new Exception( SR.GetString("UltraNavigationBarLocation_Exception_CannotHideRootLocation") );
			}
		}

		#endregion Visible	

		#region CanStartWithNetworkPrefix

		/// <summary>
		/// Only the root accepts a path that begins with a network prefix; children inherit the
		/// base rule.
		/// </summary>
		internal override bool CanStartWithNetworkPrefix { get { return true; } }

		#endregion //CanStartWithNetworkPrefix

		#endregion UltraNavigationBarLocation Overrides	

		#region Base Class Overrides

		#region GetNavigationBar

		internal override UltraNavigationBar GetNavigationBar()
		{
			// Source of the bar for every root-level lookup; this is null only if a null bar was
			// passed at init.
			return this.navigationBar;
		}

		#endregion

		#endregion Base Class Overrides
	}
}
