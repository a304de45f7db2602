/*
 * Defines attributes that resolve their category, description, tab caption or display name through
 * SR when that text is read, a license attribute that returns a fixed table of product entries,
 * and an empty assembly-level marker attribute. The text given to each localized attribute's
 * constructor is used as a resource name, not as display text. The category, description and
 * caption attributes call SR.GetUncustomizedString, so customized strings are skipped. The
 * display-name attribute calls SR.GetString, which asks the customizer first. Description and
 * display name cache their lookup behind a loaded flag, while the caption is looked up again on
 * every read.
 */
using System;

namespace Infragistics.Shared
{
    #region LocalizedCategoryAttribute class
    
	/// <summary>
	///   Attribute for localizing the Category attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    #region LocalizedCategoryAttribute Class
    internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
	    /// <summary>
	    /// Initializes a new instance of the LocalizedCategoryAttribute class.
	    /// </summary>
	    /// <param name="category">The string to localize.</param>
	    public LocalizedCategoryAttribute( string category ) : base(category)
	    {
	    }

	    /// <summary>
	    ///	Converts from the specified value to a displayable format
	    /// </summary>
	    /// <param name="value">The value to convert</param>
	    /// <returns>The localized string.</returns>
	    protected override string GetLocalizedString( string value )
	    {
		    // The category passed to the constructor is the resource name. A null culture lets the
		    // resource manager use the current UI culture. A missing resource comes back as an
		    // empty string rather than null, because SR's helper replaces null with string.Empty.
		    return SR.GetUncustomizedString( null, value );
	    }
    }
    #endregion // LocalizedCategoryAttribute Class
    #endregion

    #region LocalizedDescriptionAttribute Class

    /// <summary>
    ///   Attribute for localizing the Description attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    #region LocalizedDescriptionAttribute Class
    internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
	    /// <summary>
	    /// Initializes a new instance of the LocalizedDescriptionAttribute class.
	    /// </summary>
	    /// <param name="description">The string to localize.</param>
        public LocalizedDescriptionAttribute( string description ) : base(description)
		{
		}
		
        /// <summary>
        /// Set on the first Description read, so the resource lookup and the overwrite of the
        /// stored text happen at most once per attribute instance.
        /// </summary>
        private bool loaded = false;

        /// <summary>
		/// Returns the description stored in this attribute.
		/// </summary>
        public override string Description
	    {
		    get
		    {
                // On the first read, the base value still holds the resource name passed to the
                // constructor. It is replaced below, so every later read returns the looked-up
                // text directly.
                if (!this.loaded)
                {
                    // The flag is set before the lookup runs, so if the lookup throws, later reads
                    // return the stored resource name and do not try the lookup again.
                    this.loaded = true;
                    // Writes through the protected DescriptionValue setter, which overwrites the
                    // resource name. If no resource matches the name, the stored text becomes an
                    // empty string.
                    this.DescriptionValue = SR.GetUncustomizedString(null, base.Description);
                }

                // After the first read, base.Description holds the looked-up text.
                return base.Description;
		    }
	    }
    }
    #endregion // LocalizedDescriptionAttribute Class
    
    #endregion

    #region LocalizedPropertyPageAttribute Class

    /// <summary>
    /// Identifies a tabbed property page whose caption is localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
    #region LocalizedPropertyPageAttribute Class
    internal sealed class LocalizedPropertyPageAttribute : UltraPropertyPageAttribute
    {
	    /// <summary>
	    /// Initializes a new instance of the LocalizedPropertyPageAttribute class.
	    /// </summary>
	    /// <param name="tabCaption">The string to localize.</param>
	    /// <param name="ultraPropControlType">The type this page is designed to configure.</param>
        public LocalizedPropertyPageAttribute( string tabCaption, Type ultraPropControlType ) : base(tabCaption, ultraPropControlType)
		{
		}

		/// <summary>
		/// Initializes a new instance of the LocalizedPropertyPageAttribute class.
		/// </summary>
		/// <param name="tabCaption">The caption on the tab.</param>
		/// <param name="ultraPropControlType">The name of the type this page is designed to configure.</param>
        public LocalizedPropertyPageAttribute( string tabCaption, string ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		/// <summary>
		/// Returns the localized tab caption.
		/// </summary>
		public override string TabCaption
		{
			get
			{
				// No caching here: each read repeats the uncustomized lookup on the caption stored
				// by the base class. The Type and type-name constructors both end up on this path,
				// so the caption is resolved the same way whichever type form was supplied.
				return SR.GetUncustomizedString( null, base.TabCaption );
			}
		}

    }
    #endregion // LocalizedPropertyPageAttribute Class
    #endregion // LocalizedPropertyPageAttribute Class

	#region LocalizedDisplayNameAttribute Class
	/// <summary>
	///   Attribute for loading Display for properties and fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	#region LocalizedDisplayNameAttribute Class
	internal sealed class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
	{
		#region Member Variables

		/// <summary>
		/// Key for the SR lookup. It is kept separately because this class never passes it to the
		/// base DisplayNameAttribute.
		/// </summary>
		private string resourceName;

		/// <summary>
		/// Becomes true on the first DisplayName read and stops the lookup from running again.
		/// </summary>
		private bool loaded;

		/// <summary>
		/// Cached lookup result. It may be an empty string when neither a customized string nor a
		/// resource exists for the name.
		/// </summary>
		private string displayName;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor accepting the resource from which to load the display name.
		/// </summary>
		/// <param name="resourceName">The resource name.</param>
		public LocalizedDisplayNameAttribute(string resourceName)
		{
			// Only the key is stored here. No resource access happens until DisplayName is first
			// read.
			this.resourceName = resourceName;
		}

		#endregion Constructor

		#region Base Overrides

		/// <summary>
		/// Returns the Display name for the member. Typically this would be a localized string.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if (!this.loaded)
				{
					this.loaded = true;
					// A missing resource still yields an empty string, and that empty string is
					// cached like any other result.
					this.displayName = SR.GetString(null, resourceName);	// Use GetString so that we check for customized strings
				}

				// Later reads return this cached value, even if the customizer's strings change
				// after the first read.
				return this.displayName;
			}
		}
		#endregion Base Overrides
	}
    #endregion // LocalizedDisplayNameAttribute Class
    #endregion

    #region ExplorerBarLicenseAttribute Class

    /// <summary>
    /// Identifies the license providers that should be used when licensing a
    /// control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    #region ExplorerBarLicenseAttribute Class
    internal sealed class ExplorerBarLicenseAttribute : UltraLicenseBaseAttribute
    {
        #region Member Variables
        /// <summary>
        /// Shared by all instances. It is built once by the static constructor and handed out by
        /// every GetLicensedWithProducts call.
        /// </summary>
        private static readonly UltraProductInfoBase[] products;
        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Derives two two-digit suffixes from the fixed version string, then builds the product
        /// table from them. The table is built once per application domain, before the attribute
        /// type is first used.
        /// </summary>
        static ExplorerBarLicenseAttribute()
        {
            Version assemblyVersion = new Version("19.1.20191.150");
            // Only the major and minor parts of the version are used. Each is cast to a byte
            // because the product entries take byte arguments.
            byte major = (byte)assemblyVersion.Major;
            byte minor = (byte)assemblyVersion.Minor;

            // With major 19 and minor 1: 19 * 2 + 1 - 23 + 14 = 30.
            int yyVersion = major * 2 + minor - 23 + 14;

            // The "00" format pads to at least two digits, giving "30" here. A result of 7 would
            // give "07".
            string newChar = yyVersion.ToString("00");

            // One less than 30 by three gives 27, formatted below as "27".
            int mmVersion = yyVersion - 3;
            string assemblyVersionString = mmVersion.ToString("00");

            // Five groups of six entries each, 30 entries in all. In each group, the first three
            // entries pair three path strings and GUIDs with a prefix plus the mmVersion suffix.
            // The last three repeat the same paths and GUIDs with a different prefix plus the
            // yyVersion suffix. Every entry passes true, ProductType.WinFormsComponent and the
            // same major and minor bytes.
            products = new UltraProductInfoBase[] {
#region Ultimate Licensing String
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x","52" + assemblyVersionString, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x","52" + assemblyVersionString, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x","52" + assemblyVersionString, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x","91" + newChar, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x","91" + newChar, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x","91" + newChar, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
#endregion // Ultimate Licensing String

#region Professional Licensing String
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x","53" + assemblyVersionString, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x","53" + assemblyVersionString, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x","53" + assemblyVersionString, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x","92" + newChar, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x","92" + newChar, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x","92" + newChar, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
#endregion // Professional Licensing String

#region NetAdvantage Select Licensing String
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x","54" + assemblyVersionString, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x","54" + assemblyVersionString, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x","54" + assemblyVersionString, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x","93" + newChar, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x","93" + newChar, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x","93" + newChar, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
#endregion // NetAdvantage Select Licensing String

#region Windows Forms Licensing String
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x","28" + assemblyVersionString, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x","28" + assemblyVersionString, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x","28" + assemblyVersionString, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x","48" + newChar, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x","48" + newChar, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x","48" + newChar, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
#endregion // Windows Forms Licensing String

#region NetAdvantage Win Client Licensing String
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x","57" + assemblyVersionString, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x","57" + assemblyVersionString, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x","57" + assemblyVersionString, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x","95" + newChar, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x","95" + newChar, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x","95" + newChar, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
#endregion // NetAdvantage Win Client Licensing String
                };
        }

		/// <summary>
		/// The component name goes only to the base class. The product list does not depend on it,
		/// since it comes from the static table.
		/// </summary>
		internal ExplorerBarLicenseAttribute(string componentName) : base(componentName) { }
        #endregion Constructor

        #region GetLicensedWithProducts
        /// <summary>
        /// Returns an array of the products that license this component.
        /// </summary>
        /// <returns>An array of products.</returns>
        public override UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // Returns the shared array itself, so every caller and every instance sees the same
            // array object.
            return products;
        }
        #endregion //GetLicensedWithProducts

    }
    #endregion // ExplorerBarLicenseAttribute Class

    #endregion // ExplorerBarLicenseAttribute Class
}


namespace System.Drawing
{
    #region Design
    /// <summary>
    /// Has no members or data and can only be applied to an assembly, so whether it is present is
    /// the only information it carries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class AssemblyMarkerAttribute : Attribute
    {
        public AssemblyMarkerAttribute()
        {
        }
    }
    #endregion	
}
