namespace Infragistics.Shared
{
	using System;
	using System.ComponentModel;

    /// <summary>
    /// The localized category attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class MiscLocalizedCategoryAttribute : CategoryAttribute 
	{

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscLocalizedCategoryAttribute"/> class.
        /// </summary>
        /// <param name="category">
        /// The category.
        /// </param>
        public MiscLocalizedCategoryAttribute( string category ) : base( category )
		{
		}

        /// <summary>
        ///  Returns the string associated with the category, using the 
        ///  <see cref="MiscResourceLoader"/> class to retreive the localized resource.
        /// </summary>
        /// <param name="value">The string to look up.</param>
        /// <returns>If found in the resource file, the corresponding text, else an empty string.</returns>
        protected override string GetLocalizedString( string value )
		{
			// Categories use the uncustomized text, so string customizations never change designer
			// category names.
			return MiscResourceLoader.GetUncustomizedString( null, value );
		}
	}

    /// <summary>
    /// The localized description attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    internal sealed class MiscLocalizedDescriptionAttribute : DescriptionAttribute
	{
        /// <summary>
        /// The loaded.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscLocalizedDescriptionAttribute"/> class.
        /// </summary>
        /// <param name="description">
        /// The description.
        /// </param>
        public MiscLocalizedDescriptionAttribute( string description ) : base( description )
		{
		}

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
		{
			get
			{
				// The lookup runs once; after that the localized text is held in DescriptionValue
				// and returned as is.
				if (!loaded)
				{
					// The flag is set before the lookup, so a failing lookup is not retried on the
					// next read.
					loaded = true;
					// base.Description still holds the resource key here, which is replaced by the
					// localized text.
					this.DescriptionValue = MiscResourceLoader.GetUncustomizedString(null, base.Description);
				}
				return base.Description;
			}
		}
	}

    /// <summary>
    /// The localized property page attribute.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
    internal sealed class MiscLocalizedPropertyPageAttribute : UltraPropertyPageAttribute 
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="MiscLocalizedPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">
        /// The tab caption.
        /// </param>
        /// <param name="ultraPropControlType">
        /// The ultra prop control type.
        /// </param>
        public MiscLocalizedPropertyPageAttribute(
			string tabCaption,
			Type ultraPropControlType )
			: base( tabCaption, ultraPropControlType )
		{
		}
		
        /// <summary>
        /// Initializes a new instance of the <see cref="MiscLocalizedPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">
        /// The tab caption.
        /// </param>
        /// <param name="ultraPropControlType">
        /// The ultra prop control type.
        /// </param>
        public MiscLocalizedPropertyPageAttribute(
			string tabCaption,
			string ultraPropControlType )
			: base( tabCaption, ultraPropControlType )
		{
		}
		
        /// <summary>
        /// Gets the tab caption.
        /// </summary>
        public override string TabCaption
		{
			get
			{
				// The caption is looked up on every read; base.TabCaption stays the resource key,
				// so it is never translated twice.
				return MiscResourceLoader.GetUncustomizedString( null, base.TabCaption );
			}
		}
	}
}
