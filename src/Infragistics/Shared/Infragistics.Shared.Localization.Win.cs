namespace Infragistics.Shared
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// The category attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class WinLocalizedCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WinLocalizedCategoryAttribute"/> class.
        /// </summary>
        /// <param name="category">
        /// The category.
        /// </param>
        public WinLocalizedCategoryAttribute( string category )
            : base( category )
        {
        }

        /// <summary>
        /// Returns the string associated with the category, using the 
        /// <see cref="WinResourceLoader"/> class to retreive the localized resource.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        protected override string GetLocalizedString( string value )
        {
            // Categories use the uncustomized text, so string customizations never change them.
            return WinResourceLoader.GetUncustomizedString( null, value );
        }
    }

    /// <summary>
    /// The description attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class WinLocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Flag indicating whether the loading has been successfully completed or not.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="WinLocalizedDescriptionAttribute"/> class.
        /// </summary>
        /// <param name="description">
        /// The description.
        /// </param>
        public WinLocalizedDescriptionAttribute( string description )
            : base( description )
        {
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
        {
            get
            {
                // The lookup runs once; the localized text then replaces the key in
                // DescriptionValue.
                if ( !this.loaded )
                {
                    // The flag is set before the lookup, so a failed lookup is not retried.
                    this.loaded = true;
                    this.DescriptionValue = WinResourceLoader.GetUncustomizedString( null, base.Description );
                }

                return base.Description;
            }
        }
    }

    /// <summary>
    /// The ultra property page attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    internal sealed class WinLocalizedPropertyPageAttribute : UltraPropertyPageAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WinLocalizedPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">
        /// The tab caption.
        /// </param>
        /// <param name="ultraPropControlType">
        /// The ultra prop control type.
        /// </param>
        public WinLocalizedPropertyPageAttribute( 
            string tabCaption, 
            Type ultraPropControlType )
            : base( tabCaption, ultraPropControlType )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WinLocalizedPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">
        /// The tab caption.
        /// </param>
        /// <param name="ultraPropControlType">
        /// The ultra prop control type.
        /// </param>
        public WinLocalizedPropertyPageAttribute( 
            string tabCaption, 
            string ultraPropControlType )
            : base( tabCaption, ultraPropControlType )
        {
        }

        /// <summary>
        /// Gets the tab caption.
        /// This property queries the base class for the tabCaption and returns
        /// the translated caption string.
        /// </summary>
        public override string TabCaption
        {
            get
            {
                // The translation runs on each read, using the key still held by the base class.
                return WinResourceLoader.GetUncustomizedString( null, base.TabCaption );
            }
        }
    }

    /// <summary>
    /// The display name attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true )]
    internal sealed class WinLocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Flag indicating whether the loading has been successfully completed or not.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// The resource name.
        /// </summary>
        private string resourceName = null;

        /// <summary>
        /// The display name.
        /// </summary>
        private string displayName = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WinLocalizedDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceName">
        /// The resource name.
        /// </param>
        public WinLocalizedDisplayNameAttribute( string resourceName )
        {
            // The key is resolved lazily on the first read of DisplayName.
            this.resourceName = resourceName;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if ( this.loaded == false )
                {
                    this.loaded = true;

                    // Display names honour string customizations, unlike categories and
                    // descriptions.
                    this.displayName = WinResourceLoader.GetString( null, this.resourceName );
                }

                return this.displayName;
            }
        }
    }
}
