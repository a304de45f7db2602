namespace Infragistics.Shared
{
	using System;
	using System.ComponentModel;

    /// <summary>
    /// The localized display name attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false, Inherited=true )]
    internal sealed class MiscLocalizedDisplayNameAttribute : DisplayNameAttribute
	{
        /// <summary>
        /// The loaded.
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
        /// Initializes a new instance of the <see cref="MiscLocalizedDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceName">
        /// The resource name.
        /// </param>
        public MiscLocalizedDisplayNameAttribute( string resourceName )
		{
			// The base DisplayName is not set; the key is kept here and resolved on first read.
			this.resourceName = resourceName;
		}

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
		{
			get
			{
				if (this.loaded == false)
				{
					this.loaded = true;

					// Unlike the other attributes, display names go through GetString and so
					// honour string customizations.
					this.displayName = MiscResourceLoader.GetString( null, this.resourceName );
				}
				return this.displayName;
			}
		}
	}
}
