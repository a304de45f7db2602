/*
 * Supplies localized strings and objects from this assembly's string resources, and wraps them in
 * component-model attributes and a licensing attribute. SR keeps one lazily created instance that
 * holds a ResourceManager per resource name. Every static GetString and GetUncustomizedString
 * overload funnels into one helper. That helper asks LocalizationSettings.Customizer first
 * (GetString only), then each resource manager in order, then falls back to an empty string before
 * optional formatting. The Imperative attributes call SR when their text is read: category,
 * description and tab caption use the uncustomized lookup, and display name uses the customizable
 * one.
 */
using System;
using Infragistics.Shared;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.ComponentModel.Design;
using Infragistics.Win.UltraWinEditors;
namespace Infragistics.Shared
{
    #region SR
    // Loads strings and objects from the string resources of this assembly.
    // A customized string takes precedence over the resource string.
    //
    internal sealed class SR
    {
        #region tagData
        
        /// <summary>
        /// Single shared instance, created on first use by GetLoader and then reused for every
        /// lookup.
        /// </summary>
        private static SR loader;
        /// <summary>
        /// One manager per non-empty name in the semicolon-separated list, searched in array order;
        /// the first manager that knows a key wins.
        /// </summary>
        private ResourceManager[] resources;

        private SR( )
        {

            // look for the assemblies to which these strings resource is going to be
            // redirected to
            //
            string[] strArray = "Infragistics.Win.UltraWinEditors.strings".Split(';');
            // Two passes over the split names: the first counts the non-empty ones so the array is
            // sized exactly, and the second fills it. For example, "a;;b" would give two managers
            // and skip the empty segment.
            int count = 0;

            foreach (string redirectToResource in strArray)
            {
                if (redirectToResource != null && redirectToResource.Length > 0)
                    count++;
            }

            resources = new ResourceManager[count];
            // Every manager reads its resources from the assembly that declares SR.
            Assembly cyretix = this.GetType().Assembly;
            int j = 0;
            foreach (string redirectToResource in strArray)
            {
                if (redirectToResource != null && redirectToResource.Length > 0)
                    resources[j++] = new ResourceManager(redirectToResource, cyretix);
            }
        }

        private static SR GetLoader( )
        {
            if (loader == null)
            {
                Type loaderType = typeof(SR);
                
                // The null test is repeated inside the lock so that two threads racing past the
                // outer test still create only one instance. The outer test avoids taking the lock
                // once the instance exists.
                System.Threading.Monitor.Enter( loaderType );
                try
                {
                    if (loader == null)
                    {
                        loader = new SR();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit( loaderType );
                }
            }
            return loader;
        }
        
        
        
        
        public static string GetString(string name)
        {
            return GetString(null, name);
        }
        
        
        
        
        public static string GetString(string name, params object[] args)
        {
            return GetString(null, name, args);
        }
        
        
        public static string GetString(CultureInfo culture, string name)
        {
            return GetString( culture, name, null );
        }
        
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            return SR.GetStringHelper( true, culture, name, args );
        }

        /// <summary>
        /// Resolution order: customized string (when allowed), then the resource managers, then
        /// String.Empty. Formatting runs only when arguments were passed and the text is longer
        /// than two characters. A one-argument call such as GetString(name) reaches here with args
        /// null and returns the raw text.
        /// </summary>
        private static string GetStringHelper( bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args )
        {
            // See if there is a customized string first. If not then look in the 
            // the strings files
            //
            string s = null;
            if ( allowCustomizedStrings )
                s = LocalizationSettings.Customizer.GetCustomizedString( name );
            
            if ( s == null )
            {
                SR loader = GetLoader();


                if ( loader == null )
                    return String.Empty;

                s = loader.GetString( name, culture );

                if ( s == null )
                    s = String.Empty;
            }
            
            // If String.Format throws, for example because the placeholders outnumber the
            // arguments, the exception is swallowed and the unformatted resource text is returned.
            if (args != null && args.Length > 0 && s.Length > 2 ) 
            {
                try 
                {
                    s = String.Format( null, s, args );
                }
                catch
                {
                }
            }
            return s;
        }
        
        /// <summary>
        /// Returns the value of the string resource for the given culture.
        /// </summary>
        private string GetString( string name, CultureInfo culture )
        {
            // Returns the first non-null value found across the managers. A null culture lets
            // ResourceManager use the current UI culture.
            for ( int i = 0, count = this.resources.Length; i < count; i++ )
            {
                ResourceManager rm = this.resources[i];
                string retVal = rm.GetString( name, culture );
                if ( retVal != null )
                    return retVal;
            }
            return null;
        }
        
        
        
        // ***************** Uncustomized strings *********************************
        //
        public static string GetUncustomizedString(string name)
        {
            // Same lookup as GetString but with the customizer skipped, so only the strings files
            // can supply the text.
            return GetUncustomizedString(null, name);
        }
        
        public static string GetUncustomizedString(string name, params object[] args)
        {
            return GetUncustomizedString(null, name, args);
        }
        
        public static string GetUncustomizedString(CultureInfo culture, string name)
        {
            return GetUncustomizedString( culture, name, null );
        }
        
        public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
        {
            return SR.GetStringHelper( false, culture, name, args );
        }
        

        // Gets a localized object from the strings files
        //
        public static object GetObject(string name)
        {
            // The cast picks the culture overload rather than recursing into this one.
            return GetObject( (System.Globalization.CultureInfo)null, name );
        }
        public static object GetObject(System.Globalization.CultureInfo culture, string name)
        {
            // Objects have no customizer step and, unlike strings, come back as null when no
            // manager has the key.
            SR loader = GetLoader();
            
            if (loader == null)
                return null;
            
            return loader.GetObject(name, culture);
        }

        /// <summary>
        /// Returns the value of the object resource for the given culture.
        /// </summary>
        private object GetObject( string name, CultureInfo culture )
        {
            for ( int i = 0, count = this.resources.Length; i < count; i++ )
            {
                ResourceManager rm = this.resources[i];
                object retVal = rm.GetObject( name, culture );
                if ( retVal != null )
                    return retVal;
            }
            return null;
        }
        #endregion
    }
    #endregion 


    #region ImperativeCategoryAttribute Class
    // Localize the CategoryAttribute. CategoryAttribute class fetches the localized
    // string from the resource associated with the assembly that its assembly is
    // residing in. To customize and localize that string, we created a localized
    // version of the CategoryAttribute which is imperative, meaning that it is
    // completely self contained and uses it's own localizable string
    //
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class ImperativeCategoryAttribute : System.ComponentModel.CategoryAttribute 
    {
        /// <summary>
        /// The category passed here is a resource key, not display text; it is mapped on lookup.
        /// </summary>
        public ImperativeCategoryAttribute( string category ) : base( category )
        {
        }

        /// <summary>
        /// CategoryAttribute calls this to map its stored key to display text. The uncustomized
        /// lookup returns an empty string when no resource matches.
        /// </summary>
        protected override String GetLocalizedString( String value ) 
        {
            return SR.GetUncustomizedString( value );
        }
    }
    #endregion // ImperativeCategoryAttribute Class


    #region ImperativeDescriptionAttribute Class
    // Localize the DescriptionAttribute. DescriptionAttribute class fetches the localized
    // string from the resource associated with the assembly that its assembly is
    // residing in. To customize and localize that string, we created a localized
    // version of the DescriptionAttribute which is imperative, meaning that it is
    // completely self contained and uses it's own localizable string
    //
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    internal sealed class ImperativeDescriptionAttribute : System.ComponentModel.DescriptionAttribute 
    {
        /// <summary>
        /// Guards the one-time replacement of the stored key by its localized text.
        /// </summary>
        private bool loaded;

        public ImperativeDescriptionAttribute( string description ) : base( description )
        {
        }

        public override string Description
        {
            get
            {
                if ( !this.loaded )
                {
                    // The flag is set before the lookup, and DescriptionValue is overwritten with
                    // the result. Later reads therefore return the cached text from
                    // base.Description without another lookup.
                    this.loaded = true;

                    // Initialize the description value with the return value of the base.Description.
                    this.DescriptionValue = SR.GetUncustomizedString( base.Description );        
                }

                return base.Description;
            }
        }
    }
    #endregion // ImperativeDescriptionAttribute Class




    #region ImperativeUltraPropertyPageAttribute Class

    /// <summary>
    /// An UltraPropertyPageAttribute which provides a localized TabCaption string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ImperativeUltraPropertyPageAttribute : UltraPropertyPageAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImperativeUltraPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">Caption of the property page tab.</param>
        /// <param name="ultraPropControlType">Type of the control that can handle the property page.</param>
        public ImperativeUltraPropertyPageAttribute( string tabCaption, Type ultraPropControlType ) : base( tabCaption, ultraPropControlType ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImperativeUltraPropertyPageAttribute"/> class.
        /// </summary>
        /// <param name="tabCaption">Caption of the property page tab.</param>
        /// <param name="ultraPropControlType">Assembly qualified type name of the control that can handle the property page.</param>
        public ImperativeUltraPropertyPageAttribute( string tabCaption, string ultraPropControlType ) : base( tabCaption, ultraPropControlType ) { }

        /// <summary>
        /// Gets the caption of the property page tab.
        /// </summary>
        public override string TabCaption
        {
            get
            {
                // Looked up again on every read; nothing is cached, unlike the description and
                // display name attributes.
                return SR.GetUncustomizedString( base.TabCaption );
            }
        }

    }
    #endregion	// ImperativeUltraPropertyPageAttribute Class

    
    #region ImperativeDisplayNameAttribute Class

    /// <summary>
    /// A DisplayNameAttribute which provides a localized display name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    internal sealed class ImperativeDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImperativeDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceName">Resource name of the display name.</param>
        public ImperativeDisplayNameAttribute(string resourceName) 
        { 
            // The base is built with its default name, so DisplayName must be overridden to
            // surface the localized value.
            this.resourceName = resourceName; 
        }

        /// <summary>
        /// Gets the localized display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (!this.loaded)
                {
                    this.loaded = true;
                    // Uses the customizable lookup, so a customized string replaces the resource
                    // text here, unlike the other attributes in this file.
                    this.displayName = SR.GetString(this.resourceName);
                    
                }

                return (this.displayName);
            }
        }

        bool loaded = false;
        string resourceName;
        string displayName;
    }
    #endregion	// ImperativeDisplayNameAttribute Class



    #region ImperativeLicense

    /// <summary>
    /// An UltraLicenseAttribute but with the product names specified here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ImperativeLicense : UltraLicenseBaseAttribute
    {
		internal ImperativeLicense(string componentName)
			: base( componentName ) { }

		/// <summary>
		/// Filled once by the static constructor and shared by every instance.
		/// </summary>
		private static readonly UltraProductInfoBase[] products = null;

		static ImperativeLicense()
		{
			System.Version version = new System.Version("19.1.20191.150");
			byte maj = (byte)version.Major;
			byte min = (byte)version.Minor;
			// Derives two two-digit codes from the version. For 19.1, i = 19*2 + 1 - 23 + 14 = 30
			// and i1 = 27. The "00" format gives "30" and "27", which are appended to the
			// two-digit prefixes below.
			int i = maj * 2 + min - 23 + 14;
			int i1 = i - 3;
			string ss = i.ToString("00");
			string ss1 = i1.ToString("00");
			// Each entry pairs one of the two derived codes with a registry path and GUID. The
			// same GUID appears once with ss1 and once with ss.
			products = new UltraProductInfoBase[] {
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "52" + ss1, new System.Guid( "{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "52" + ss1, new System.Guid( "{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "52" + ss1, new System.Guid( "{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "91" + ss, new System.Guid( "{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "91" + ss, new System.Guid( "{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "91" + ss, new System.Guid( "{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + ss1, new System.Guid( "{FCF31B8B-A325-4C88-9D25-889697B7902C}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + ss1, new System.Guid( "{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "53" + ss1, new System.Guid( "{1A49E383-3A27-4f13-BCEB-7D07AA077E01}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + ss, new System.Guid( "{FCF31B8B-A325-4C88-9D25-889697B7902C}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + ss, new System.Guid( "{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "92" + ss, new System.Guid( "{1A49E383-3A27-4f13-BCEB-7D07AA077E01}" ), true, ProductType.WinFormsComponent, maj, min),            
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + ss1, new System.Guid( "{65FF9BF3-D092-44AE-8DF9-7538186926DD}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + ss1, new System.Guid( "{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + ss1, new System.Guid( "{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + ss, new System.Guid( "{65FF9BF3-D092-44AE-8DF9-7538186926DD}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + ss, new System.Guid( "{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + ss, new System.Guid( "{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "28" + ss1, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "28" + ss1, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "28" + ss1, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "48" + ss, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "48" + ss, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "48" + ss, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "57" + ss1, new System.Guid( "{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "57" + ss1, new System.Guid( "{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "57" + ss1, new System.Guid( "{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + ss, new System.Guid( "{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + ss, new System.Guid( "{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}" ), true, ProductType.WinFormsComponent, maj, min),
				   new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "95" + ss, new System.Guid( "{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}" ), true, ProductType.WinFormsComponent, maj, min)
			};
		}

		/// <summary>
		/// Returns the shared static array itself, so every caller sees the same instance.
		/// </summary>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return products;
		}
    }
    #endregion
}

namespace System.Drawing
{
    #region ImperativeSatelliteAssemblyAttribute Class

    /// <summary>
    /// Marker attribute applied at assembly level; it carries no data and has no behavior.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    internal class ImperativeSatelliteAssemblyAttribute : System.Attribute
    {
        // The constructor is called when the attribute is set.
        public ImperativeSatelliteAssemblyAttribute() : base()
        {}
    }
    #endregion // ImperativeSatelliteAssemblyAttribute Class
}
