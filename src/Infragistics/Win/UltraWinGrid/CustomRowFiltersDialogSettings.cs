using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinGrid;

using Infragistics.Win.UltraWinGrid.Design;

namespace Infragistics.Win.UltraWinGrid
{
	#region CustomRowFiltersDialogSettings Class

	/// <summary>
	/// Provides properties related to customfilters dialog.
	/// </summary>
	public class CustomRowFiltersDialogSettings : SubObjectBase
	{
		#region Private Variables

		/// <summary>
		/// Each image or icon has three parts: a user value, a lazily built default, and an
		/// Assigned flag that drives serialization and resolution.
		/// </summary>
		private Icon iconDialog;
		private Icon iconDefault;
		private Image imageUsedToCreateDefaultIcon;
		private bool iconDialogAssigned = false;

		private Image imageAddButton;
		private Image imageAddButtonFromResource;
		private bool imageAddButtonAssigned = false;

		private Image imageDeleteButton;
		private Image imageDeleteButtonFromResource;
		private bool imageDeleteButtonAssigned = false;

		private UltraGridLayout layout;

		#endregion // Private Variables

		#region Constructor
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layout"></param>
		public CustomRowFiltersDialogSettings( UltraGridLayout layout )
		{
			// The layout is needed for style cache lookups and for the filter drop-down image the
			// default icon is built from.
			this.layout = layout;
		} 

		#endregion // Constructor

		#region Base Class Overrides

		#region OnDispose

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			object val = null;

			// disposed images from resources that are created
			//
			if ( this.imageAddButtonFromResource != null )
			{
				// A built default is disposed only when the style cache holds a different value,
				// so an image the cache still hands out is not released.
				if ( StyleUtils.GetCachedPropertyVal( this.layout,
					StyleUtils.CustomProperty.CustomRowFiltersDialogImageAddButton,
					out val ) && !object.Equals( val, this.imageAddButtonFromResource ) )
				{
					this.imageAddButtonFromResource.Dispose( );
				}

				this.imageAddButtonFromResource = null;
			}

			if ( this.imageDeleteButtonFromResource != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout,
					StyleUtils.CustomProperty.CustomRowFiltersDialogImageDeleteButton,
					out val ) && !object.Equals( val, this.imageDeleteButtonFromResource ) )
				{
					this.imageDeleteButtonFromResource.Dispose( );
				}

				this.imageDeleteButtonFromResource = null;
			}


			// dispose the values created in iconDefault property
			if ( this.iconDefault != null )
			{
				if ( StyleUtils.GetCachedPropertyVal( this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogIcon, out val )
					&& !object.Equals( val, this.iconDefault ) )
				{
					this.iconDefault.Dispose( );
				}

				this.iconDefault = null;
			}

			// do not dispose the user assigned value 
			//
			this.iconDialog = null;

			// null
			//
			this.imageUsedToCreateDefaultIcon = null;
			
			this.imageAddButton = null;
			this.imageDeleteButton = null;

			this.layout = null;

			base.OnDispose( );
		}

		#endregion // OnDispose

		#endregion // Base Class Overrides

		#region Public Properties

		#region IconDialog

		/// <summary>
		/// Gets or sets a <see cref="System.Drawing.Icon"/> that is displayed
		/// on the title bar of the Custom Filters dialog.
		/// </summary>
		public Icon IconDialog
		{
			get { return this.IconDialogResolved; }
			set
			{
				// Assigning a value equal to the default counts as not assigned, so it is neither
				// stored nor serialized.
				this.iconDialogAssigned = false == object.Equals( value, this.IconDefault );
				this.iconDialog = this.iconDialogAssigned ? value : null;
				// Style values are cached per layout; marking them dirty makes the resolved getter
				// see the new value.
				StyleUtils.DirtyCachedPropertyVals(this.layout);
			}
		}

		#endregion // IconDialog

		#region ResetIconDialog

		/// <summary>
		/// Resets IconDialog property to its default value.
		/// </summary>
		public void ResetIconDialog( ) 
		{
			// Like the setter, Reset dirties the style cache, so a cached resolved value does not
			// outlive the reset.
			this.iconDialogAssigned = false;
			this.iconDialog = null;
			StyleUtils.DirtyCachedPropertyVals(this.layout);
		}

		#endregion // ResetIconDialog

		#region ShouldSerializeIconDialog

		/// <summary>
		/// Returns true if IconDialog has been assigned.
		/// </summary>
		/// <returns>Returns true if IconDialog has been assigned.</returns>
		public bool ShouldSerializeIconDialog( )
		{
			return this.iconDialogAssigned;
		}

		#endregion // ShouldSerializeIconDialog

		#region IconDialogResolved

		/// <summary>
		/// Gets the resolved IconDialog property. If this property has been specifically assigned
		/// a value, returns that otherwise cascades up the style hierarchy and returns a non-null value.
		/// </summary>
		public Icon IconDialogResolved 
		{
			get 
			{
				// The default icon is offered as a fallback only while nothing is assigned; an
				// assigned value, or a style setting, wins first.
				return (Icon)StyleUtils.GetCachedPropertyVal( this.layout, 
					StyleUtils.CustomProperty.CustomRowFiltersDialogIcon, 
					this.iconDialog, 
					null, // the other default value is a constant, so we can pass null here.
					this.iconDialogAssigned ? null : this.IconDefault );
			}
		}

		#endregion // IconDialogResolved

		#region ImageAddButton

		/// <summary>
		/// Gets or sets the image to display for the 'Add' button.
		/// </summary>
		public Image ImageAddButton 
		{
			get { return this.ImageAddButtonResolved; }
			set 
			{
				// Comparing with the resource image builds that image on first use if it is not
				// yet loaded.
				this.imageAddButtonAssigned = false == object.Equals( value, this.ImageAddButtonFromResource );
				this.imageAddButton = this.imageAddButtonAssigned ? value : null;
				StyleUtils.DirtyCachedPropertyVals(this.layout);
			}
		}

		#endregion // ImageAddButton

		#region ResetImageAddButton

		/// <summary>
		/// Resets ImageAddButton property to its default value.
		/// </summary>
		public void ResetImageAddButton( ) 
		{
			this.imageAddButtonAssigned = false;
			this.imageAddButton = null;
			StyleUtils.DirtyCachedPropertyVals(this.layout);
		}

		#endregion // ResetImageAddButton

		#region ShouldSerializeImageAddButton

		/// <summary>
		/// Returns true if ImageAddButton has been assigned.
		/// </summary>
		/// <returns>Returns true if ImageAddButton has been assigned.</returns>
		public bool ShouldSerializeImageAddButton( )
		{
			return this.imageAddButtonAssigned;
		}

		#endregion // ShouldSerializeImageAddButton

		#region ImageAddButtonResolved

		/// <summary>
		/// Gets the resolved ImageAddButton property. If this property has been specifically assigned
		/// a value, returns that otherwise cascades up the style hierarchy and returns a non-null value.
		/// </summary>
		public Image ImageAddButtonResolved 
		{
			get 
			{
				return (Image)StyleUtils.GetCachedPropertyVal(this.layout, 
					StyleUtils.CustomProperty.CustomRowFiltersDialogImageAddButton,
					this.imageAddButton,
					null, // the other default value is a constant, so we can pass null here.
					this.imageAddButtonAssigned ? null : this.ImageAddButtonFromResource );
			}
		}

		#endregion // ImageAddButtonResolved

		#region ImageDeleteButton

		/// <summary>
		/// Gets or sets the image to display for the 'Delete' button.
		/// </summary>
		public Image ImageDeleteButton 
		{
			get { return this.ImageDeleteButtonResolved; }
			set { 
				this.imageDeleteButtonAssigned = false == object.Equals( value, this.ImageDeleteButtonFromResource );
				this.imageDeleteButton = this.imageDeleteButtonAssigned ? value : null;
				StyleUtils.DirtyCachedPropertyVals(this.layout);
			}
		}

		#endregion // ImageDeleteButton

		#region ResetImageDeleteButton

		/// <summary>
		/// Resets ImageDeleteButton property to its default value.
		/// </summary>
		public void ResetImageDeleteButton( ) 
		{
			this.imageDeleteButtonAssigned = false;
			this.imageDeleteButton = null;
			StyleUtils.DirtyCachedPropertyVals(this.layout);
		}

		#endregion // ResetImageDeleteButton

		#region ShouldSerializeImageDeleteButton

		/// <summary>
		/// Returns true if ImageDeleteButton has been assigned.
		/// </summary>
		/// <returns>Returns true if ImageDeleteButton has been assigned.</returns>
		public bool ShouldSerializeImageDeleteButton( )
		{
			return this.imageDeleteButtonAssigned;
		}

		#endregion // ShouldSerializeImageDeleteButton

		#region ImageDeleteButtonResolved

		/// <summary>
		/// Gets the resolved ImageDeleteButton property. If this property has been specifically assigned
		/// a value, returns that otherwise cascades up the style hierarchy and returns a non-null value.
		/// </summary>
		public Image ImageDeleteButtonResolved 
		{
			get 
			{
				return (Image)StyleUtils.GetCachedPropertyVal(this.layout, 
					StyleUtils.CustomProperty.CustomRowFiltersDialogImageDeleteButton,
					this.imageDeleteButton,
					null, // the other default value is a constant, so we can pass null here.
					this.imageDeleteButtonAssigned ? null : this.ImageDeleteButtonFromResource );
			}
		}

		#endregion // ImageDeleteButtonResolved

		#endregion // Public Properties

		#region Private Properties

		#region IconDefault

		/// <summary>
		/// Returns the default icon. The default icon is created by converting the
		/// layout's filter drop down button image into an Icon object. 
		/// </summary>
		private Icon IconDefault 
		{
			get 
			{
				Image image = this.layout.FilterDropDownButtonImage;

				// The icon is rebuilt only when the layout's drop-down image changes; the same
				// image reuses the cached icon.
				if ( false == object.Equals( this.imageUsedToCreateDefaultIcon, image ) )
				{
					// To support transparent regions in the specified image, we have
					// to make the bitmap transparent first.
					using ( Bitmap bitmap = new Bitmap( image ) )
					{
						// MakeTransparent with no argument uses the bitmap's lower-left pixel
						// colour as the transparent colour.
						bitmap.MakeTransparent( );
						// Icon.FromHandle does not take ownership of the HICON, and a replaced
						// iconDefault is overwritten without being disposed.
						this.iconDefault = Icon.FromHandle( bitmap.GetHicon( ) );

						this.imageUsedToCreateDefaultIcon = image;
					}
				}

				return this.iconDefault;
			}
		}
		#endregion // IconDefault

		#region ImageAddButtonFromResource

		/// <summary>
		/// Returns an image from the resource for the 'Add' button.
		/// </summary>
		private Image ImageAddButtonFromResource 
		{
			get 
			{
				if ( null == this.imageAddButtonFromResource )
				{
					// Loaded once and cached; OnDispose releases it unless the style cache still
					// returns it.
					this.imageAddButtonFromResource = UltraGridLayout.GetImageFromResourse( "Images.CustomRowFiltersDialog_Plus.png" );
				}
					
				return this.imageAddButtonFromResource;
			}
		}

		private Image ImageDeleteButtonFromResource
		{
			get 
			{
				if ( null == this.imageDeleteButtonFromResource )
				{
					this.imageDeleteButtonFromResource = UltraGridLayout.GetImageFromResourse( "Images.CustomRowFiltersDialog_Minus.png" );
				}
					
				return this.imageDeleteButtonFromResource;
			}
		}

		#endregion // ImageDeleteButtonFromResource

		#endregion // Private Properties
    }
    #endregion CustomRowFiltersDialogSettings Class
}
