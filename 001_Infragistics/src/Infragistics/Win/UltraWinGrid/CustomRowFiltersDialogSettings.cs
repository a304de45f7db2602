namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.Drawing;

    using Infragistics.Shared;

    /// <summary>
    /// Represents settings for the Custom Row Filters dialog.
    /// </summary>
    public class CustomRowFiltersDialogSettings : SubObjectBase
    {
        #region Private Members

        /// <summary>
        /// Used as the cache key for StyleUtils lookups, and its FilterDropDownButtonImage is the
        /// source of the default icon.
        /// </summary>
        private UltraGridLayout layout;

        // The inbox icon of the Custom Row Filters dialog.
        private System.Drawing.Icon iconDialog;

        // The default value of the icon dialog.
        private System.Drawing.Icon iconDefault;

        // The image used to create the default icon dialog.
        private System.Drawing.Image imageUsedToCreateDefaultIcon;

        // Indicates whether the IconDialog property has been assigned.
        private bool iconDialogAssigned;

        // The image of the add button of the Custom Row Filters dialog.
        private System.Drawing.Image imageAddButton;

        // The default value of the image add button, retrieved from resources.
        private System.Drawing.Image imageAddButtonFromResource;

        // Indicates whether the ImageAddButton property has been assigned.
        private bool imageAddButtonAssigned;

        // The image of the delete button of the Custom Row Filters dialog.
        private System.Drawing.Image imageDeleteButton;

        // The default value of the image delete button, retrieved from resources.
        private System.Drawing.Image imageDeleteButtonFromResource;

        // Indicates whether the ImageDeleteButton property has been assigned.
        private bool imageDeleteButtonAssigned;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructor. Creates an instance of <see cref="CustomRowFiltersDialogSettings"/>.
        /// </summary>
        /// <param name="layout">The layout that owns these settings.</param>
        public CustomRowFiltersDialogSettings(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        #endregion Constructor

        #region Base class overrides

        /// <summary>
        /// Called when the object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Each default resource is disposed only when the cached resolved value was found and
            // is a different object. If the cache still returns the default, it is left alive and
            // only the reference held here is dropped.
            object temp = null;

            // Dispose the default image add button from resource if it is no longer being used.
            if (imageAddButtonFromResource != null)
            {
                // Do not dispose imageAddButtonFromResource if it is being used, but do release the local reference held.
                if (StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogImageAddButton, out temp) && !Object.Equals(temp, imageAddButtonFromResource))
                    imageAddButtonFromResource.Dispose();

                imageAddButtonFromResource = null;
            }
            // Dispose the default image delete button from resource if it is no longer being used.
            if (imageDeleteButtonFromResource != null)
            {
                // Do not dispose imageDeleteButtonFromResource if it is being used, but do release the local reference held.
                if (StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogImageDeleteButton, out temp) && !Object.Equals(temp, imageDeleteButtonFromResource))
                    imageDeleteButtonFromResource.Dispose();

                imageDeleteButtonFromResource = null;
            }
            // Dispose the default icon if it is no longer being used.
            if (iconDefault != null)
            {
                // Do not dispose iconDefault if it is being used, but do release the local reference held.
                if (StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogIcon, out temp) && !Object.Equals(temp, iconDefault))
                    iconDefault.Dispose();

                iconDefault = null;
            }

            iconDialog = null;
            imageUsedToCreateDefaultIcon = null;
            imageAddButton = null;
            imageDeleteButton = null;
            this.layout = null;

            base.OnDispose();
        }

        #endregion Base class overrides

        #region Icon

        /// <summary>
        /// Gets or sets the icon of the CustomRowFilters dialog.
        /// </summary>
        public System.Drawing.Icon IconDialog
        {
            get { return this.IconDialogResolved; }
            set
            {
                // Assigning a value equal to the current default counts as a reset. Nothing is
                // stored, and ShouldSerializeIconDialog returns false.
                iconDialogAssigned = !Object.Equals(value, this.IconDefault);
                iconDialog = iconDialogAssigned ? value : null;

                // Resolved values are cached per layout, so every setter must dirty the cache or
                // the old value keeps being returned.
                StyleUtils.DirtyCachedPropertyVals(this.layout);
            }
        }

        /// <summary>
        /// Resets the IconDialog  property.
        /// </summary>
        public void ResetIconDialog()
        {
            // The Reset methods dirty the cache so that a cached resolved value does not outlive
            // the reset.
            iconDialogAssigned = false;
            iconDialog = null;

            StyleUtils.DirtyCachedPropertyVals(this.layout);
        }

        /// <summary>
        /// Determines if the IconDialog  property changed from its default value.
        /// </summary>
        /// <returns>
        /// True if the property was changed from its default value.
        /// </returns>
        public bool ShouldSerializeIconDialog()
        {
            return iconDialogAssigned;
        }

        /// <summary>
        /// Gets the resolved value of the IconDialog.
        /// </summary>
        public System.Drawing.Icon IconDialogResolved
        {
            get
            {
                // The fallback is passed only when nothing was assigned, so IconDefault, and the
                // bitmap work behind it, is created only in that case.
                return (System.Drawing.Icon)StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogIcon, iconDialog, null, !iconDialogAssigned ? this.IconDefault : null);
            }
        }
        #endregion
        #region ImageAddButton

        /// <summary>
        /// Gets and sets the image for the Add button. 
        /// </summary>
        public System.Drawing.Image ImageAddButton
        {
            get { return this.ImageAddButtonResolved; }
            set
            {
                // Reading ImageAddButtonFromResource here loads the resource image on the first
                // set, even if the default is never shown.
                imageAddButtonAssigned = !Object.Equals(value, this.ImageAddButtonFromResource);
                imageAddButton = imageAddButtonAssigned ? value : null;

                StyleUtils.DirtyCachedPropertyVals(this.layout);
            }
        }

        /// <summary>
        /// Resets the ImageAddButton property.
        /// </summary>
        public void ResetImageAddButton()
        {
            imageAddButtonAssigned = false;
            imageAddButton = null;

            StyleUtils.DirtyCachedPropertyVals(this.layout);
        }

        /// <summary>
        /// Determines if the ImageAddButton property changed from its default value.
        /// </summary>
        /// <returns>
        /// True if the property was changed from its default value.
        /// </returns>
        public bool ShouldSerializeImageAddButton()
        {
            return imageAddButtonAssigned;
        }

        /// <summary>
        /// Gets the resolved value of the ImageAddButton.
        /// </summary>
        public System.Drawing.Image ImageAddButtonResolved
        {
            get
            {
                return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogImageAddButton, imageAddButton, null, !imageAddButtonAssigned ? this.ImageAddButtonFromResource : null);
            }
        }

        #endregion ImageAddButton

        #region ImageDeleteButton

        /// <summary>
        /// Gets and sets the image for the Delete button.
        /// </summary>
        public System.Drawing.Image ImageDeleteButton
        {
            get { return this.ImageDeleteButtonResolved; }
            set
            {
                imageDeleteButtonAssigned = !Object.Equals(value, this.ImageDeleteButtonFromResource);
                imageDeleteButton = imageDeleteButtonAssigned ? value : null;

                StyleUtils.DirtyCachedPropertyVals(this.layout);
            }
        }

        /// <summary>
        /// Resets the ImageDeleteButton property.
        /// </summary>
        public void ResetImageDeleteButton()
        {
            imageDeleteButtonAssigned = false;
            imageDeleteButton = null;

            StyleUtils.DirtyCachedPropertyVals(this.layout);
        }

        /// <summary>
        /// Determines if the ImageDeleteButton property changed from its default value.
        /// </summary>
        /// <returns>
        /// True if the property was changed from its default value.
        /// </returns>
        public bool ShouldSerializeImageDeleteButton()
        {
            return imageDeleteButtonAssigned;
        }

        /// <summary>
        /// Gets the resolved value of the ImageDeleteButton.
        /// </summary>
        public System.Drawing.Image ImageDeleteButtonResolved
        {
            get
            {
                return (System.Drawing.Image)StyleUtils.GetCachedPropertyVal(this.layout, StyleUtils.CustomProperty.CustomRowFiltersDialogImageDeleteButton, imageDeleteButton, null, !imageDeleteButtonAssigned ? this.ImageDeleteButtonFromResource : null);
            }
        }

        #endregion ImageDeleteButton

        #region Helper Properties

        private System.Drawing.Icon IconDefault
        {
            get
            {
                // Do not recreate the same icon.
                System.Drawing.Image desiredImage = this.layout.FilterDropDownButtonImage;
                // The icon is rebuilt only when the layout's filter drop-down image changes. The
                // icon it replaces is not disposed here.
                if (!Object.Equals(imageUsedToCreateDefaultIcon, desiredImage))
                {
                    using (System.Drawing.Bitmap temp = new System.Drawing.Bitmap(desiredImage))
                    {
                        // MakeTransparent with no argument treats the bitmap's lower-left pixel
                        // color as transparent.
                        temp.MakeTransparent();
                        // The Icon wraps an HICON made from the temporary bitmap. The icon stays
                        // usable after the bitmap is disposed by the using block.
                        iconDefault = System.Drawing.Icon.FromHandle(temp.GetHicon());
                        imageUsedToCreateDefaultIcon = desiredImage;
                    }
                }

                return iconDefault;
            }
        }

        private System.Drawing.Image ImageAddButtonFromResource
        {
            get
            {
                // Loaded lazily once and kept until OnDispose, which decides whether the image can
                // be disposed.
                if (imageAddButtonFromResource == null)
                    imageAddButtonFromResource = UltraGridLayout.GetImageFromResourse("Images.CustomRowFiltersDialog_Plus.png");

                return imageAddButtonFromResource;
            }
        }

        private System.Drawing.Image ImageDeleteButtonFromResource
        {
            get
            {
                if (imageDeleteButtonFromResource == null)
                    imageDeleteButtonFromResource = UltraGridLayout.GetImageFromResourse("Images.CustomRowFiltersDialog_Minus.png");

                return imageDeleteButtonFromResource;
            }
        }

        #endregion Helper Properties
    }
}
