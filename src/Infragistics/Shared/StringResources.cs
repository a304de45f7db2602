#pragma warning disable 1591

namespace Infragistics.Shared
{
	using System;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security;
	using System.Security.Permissions;
	using System.Resources;
	using System.Globalization;

	/// <summary>
	/// Loads localized strings and objects from the embedded resources.
	/// </summary>
	internal sealed class StringResources 
	{
		static StringResources loader;

		ResourceManager[] resources;

		private StringResources ()
		{
			// The names are a semicolon-separated list. Each non-empty entry becomes one
			// ResourceManager, searched in list order.
			string resourceNames = "Infragistics.Win.UltraWinExplorerBar.strings";

			string [] resourceNameList = resourceNames.Split (';');
			
			// Entries are counted first so the array holds no null slots for empty entries. Both
			// GetString and GetObject iterate every slot without a null check.
			int validResourceNameCount = 0;
			foreach ( string resourceName in resourceNameList )
			{
				if ( resourceName != null &&
					resourceName.Length > 0 )
					validResourceNameCount++;
			}

			this.resources = new ResourceManager [ validResourceNameCount ];
			
			// Use the assembly that holds this type, not the executing assembly,
			// so that the resources are found when hosted in a designer.
			//
			Assembly empowerCyretix = this.GetType ().Assembly;
			
			// The index advances only for non-empty names, so it stays in step with
			// validResourceNameCount.
			int i = 0;
			foreach ( string resourceName in resourceNameList )
			{
				if ( resourceName != null &&
					resourceName.Length > 0 )
					this.resources [ i++ ] = new ResourceManager ( resourceName, empowerCyretix );
			}
		}

		/// <summary>
		/// Lazily creates the single shared loader with double-checked locking. The outer test
		/// skips the lock once the loader exists. The inner test keeps two threads that both passed
		/// the outer test from building two loaders.
		/// </summary>
		private static StringResources GetLoader ()
		{
			if ( loader == null )
			{
				lock ( typeof ( StringResources ) )
				{
					if ( loader == null )
						loader = new StringResources ();
				}
			}

			return loader;
		}

		/// <summary>
		/// Returns a string based on the value of the specified key in the current resources.
		/// </summary>
		/// <param name="name">The key of the string to retrieve.</param>
		/// <returns>A <see cref="System.String"/> object containing the specified string, or string.Empty if the string couldn't be found.</returns>
		public static string GetString ( string name )
		{
			return StringResources.GetString ( null, name );
		}

		/// <summary>
		/// Returns a string based on the value of the specified key in the current resources.
		/// </summary>
		/// <param name="name">The key of the string to retrieve.</param>
		/// <param name="args">A parameter array containing parameters with which to format the loaded string</param>
		/// <returns>A <see cref="System.String"/> object containing the specified string from the current resources.</returns>
		public static string GetString ( string name, params object [] args )
		{
			return StringResources.GetString ( null, name, args );
		}

		/// <summary>
		/// Returns a string based on the value of the given key for a particular culture.
		/// </summary>
		/// <param name="culture">The culture whose strings will be retrieved</param>
		/// <param name="name">The key of the string to retrieve.</param>
		/// <returns>A <see cref="System.String"/> object containing the specified string from the specified culture.</returns>
		public static string GetString ( CultureInfo culture, string name )
		{
			return StringResources.GetString ( culture, name, null );
		}

		/// <summary>
		/// Returns a string of the given name in the specified culture and which is formatted with the given parameters.
		/// </summary>
		/// <param name="culture">The culture whose strings will be retrieved</param>
		/// <param name="name">The name of the string to retrieve.</param>
		/// <param name="args">A parameter array containing parameters with which to format the loaded string</param>
		/// <returns>A <see cref="System.String"/> object containing the specified string from the specified culture.</returns>
		public static string GetString ( CultureInfo culture, string name, params object [] args )
		{
			return StringResources.GetStringHelper ( true, culture, name, args );
		}

		/// <summary>
		/// Lookup order is: customized string (only when allowCustomizedStrings is true), then the
		/// resource managers in list order, then string.Empty. The result is therefore never null.
		/// </summary>
		private static string GetStringHelper ( bool allowCustomizedStrings, CultureInfo culture, string name, params object [] args )
		{
			// check for customized strings
			//
			string s = null;
			// The Uncustomized overloads pass false here, so attribute captions and descriptions
			// ignore any customization.
			if ( allowCustomizedStrings )
				s = ResourceCustomizerLocator.Customizer.GetCustomizedString ( name );
			
			// if string was not customized, get it from the resources
			//
			if ( s == null )
			{
				StringResources loader = StringResources.GetLoader ();
				// If both the customizer and the resources return null, the key is reported as
				// missing by returning an empty string rather than the key itself.
				if ( loader == null ) return System.String.Empty;
				s = loader.GetString ( name, culture );
				if ( s == null ) s = String.Empty;
			}

			// format only when arguments were passed and the string is long
			// enough to hold a placeholder such as "{0}"
			//
			if ( args != null && 
				args.Length != 0 &&
				s.Length > 2 )
			{
				// A malformed format string or too few args would make Format throw. The exception
				// is swallowed and the unformatted string is returned, so callers never see a
				// FormatException from here.
				try { s = string.Format ( null, s, args ); } catch {}
			}

			return s;
		}
		
		/// <summary>
		/// The first resource manager that returns a non-null value wins. Later managers are
		/// consulted only for keys the earlier ones lack. Returns null when no manager has the key.
		/// </summary>
		private System.String GetString ( System.String name, CultureInfo culture )
		{
			foreach ( ResourceManager resource in this.resources )
			{
				string s = resource.GetString ( name, culture );

				if ( s != null )
					return s;
			}

			return null;
		}
		
		
		/// <summary>
		/// Gets a string from the appropriate resource file. This method circumvents string customization, if any.
		/// </summary>
		/// <param name="name">The name of the string to retrieve.</param>
		/// <returns>The string in the appropriate resource file or in a resource file for the parent culture in case no resource for a specific culture was found.</returns>
		public static string GetUncustomizedString ( string name )
		{
			return StringResources.GetUncustomizedString ( null, name );
		}
		
		
		/// <summary>
		/// Gets a string from the appropriate resource file. This method circumvents string customization, if any.
		/// </summary>
		/// <param name="name">The name of the string to retrieve.</param>
		/// <param name="args">A parameter array containing parameters with which to format the loaded string</param>
		/// <returns>The string in the appropriate resource file or in a resource file for the parent culture in case no resource for a specific culture was found.</returns>
		public static string GetUncustomizedString ( string name, params object [] args )
		{
			return StringResources.GetUncustomizedString ( null, name, args );
		}
		
		/// <summary>
		/// Gets a string from the appropriate resource file. This method circumvents string customization, if any.
		/// </summary>
		/// <param name="culture">The culture whose strings will be retrieved</param>
		/// <param name="name">The name of the string to retrieve.</param>
		/// <returns>A string retrieved from the given resource.</returns>
		public static string GetUncustomizedString ( CultureInfo culture, string name )
		{
			return StringResources.GetUncustomizedString ( culture, name, null );
		}
		
		/// <summary>
		/// Returns the string representing the specified key in the specified resource. This method circumvents string customization, if any. 
		/// </summary>
		/// <param name="culture">The culture whose strings will be retrieved</param>
		/// <param name="name">The key of the string to retrieve.</param>
		/// <param name="args">A parameter array containing parameters with which to format the loaded string</param>
		/// <returns>A string retrieved from the given resource.</returns>
		public static string GetUncustomizedString ( CultureInfo culture, string name, params object [] args )
		{
			return StringResources.GetStringHelper ( false, culture, name, args );
		}

		/// <summary>
		/// Gets an object from the appropriate resource file.
		/// </summary>
		/// <param name="name">The name of the object to retrieve.</param>
		/// <returns>The object in the appropriate resource file or in a resource file for the parent culture in case no resource for a specific culture was found.</returns>
		public static object GetObject ( string name )
		{
			return StringResources.GetObject ( null, name );
		}

		/// <summary>
		/// Gets an object from the appropriate resource file.
		/// </summary>
		/// <param name="culture">The culture whose objects will be retrieved.</param>
		/// <param name="name">The name of the object to retrieve.</param>
		/// <returns>An object retrieved from the given resource.</returns>
		public static object GetObject ( CultureInfo culture, string name )
		{
			StringResources loader = StringResources.GetLoader ();
			if ( loader == null ) return null;
			return loader.GetObject ( name, culture );
		}

		/// <summary>
		/// Same first-match rule as the string lookup. A null result means no manager holds the key
		/// for this culture or its parents.
		/// </summary>
		private object GetObject ( System.String name, CultureInfo culture )
		{
			foreach ( ResourceManager resource in this.resources )
			{
				// falls back to the parent cultures if no culture-specific resource is found
				object o = resource.GetObject ( name, culture );

				if ( o != null )
					return o;
			}

			return null;
		}
	}

	/// <summary>
	/// A localizable <see cref="System.ComponentModel.CategoryAttribute"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Creates a new CategoryAttribute
		/// </summary>
		/// <param name="category">The category for this attribute</param>
		public LocalizedCategoryAttribute ( string category ) : base ( category )
		{
		}

		
		/// <summary>
		/// Gets the uncustomized string
		/// </summary>
		/// <param name="value">The string to localize</param>
		protected override System.String GetLocalizedString ( System.String value )
		{
			// The category passed to the constructor is treated as a resource key.
			// CategoryAttribute calls this once and caches the result. An unknown key therefore
			// yields an empty category, not the key text.
			return StringResources.GetUncustomizedString(null, value);
		}
	}

	/// <summary>
	/// A localizable <see cref="System.ComponentModel.DescriptionAttribute"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedDescriptionAttribute2 : System.ComponentModel.DescriptionAttribute
	{
		/// <summary>
		/// Guards the one-time replacement of DescriptionValue. Without it, every read would look
		/// up the already-translated text again as a key.
		/// </summary>
		bool loaded = false;

		/// <summary>
		/// Creates a new DescriptionAttribute
		/// </summary>
		/// <param name="description">Description string</param>
		public LocalizedDescriptionAttribute2 ( string description ) : base ( description )
		{
		}

		/// <summary>
		/// Gets the description set for this attribute
		/// </summary>
		public override string Description
		{
			get
			{
				if ( !this.loaded )
				{
					// The flag is set before the lookup, so a failing lookup is not retried on
					// later reads. Concurrent first reads may both perform the lookup, which is
					// harmless because both write the same value.
					this.loaded = true;
					// The constructor argument is the resource key. After this line
					// base.Description holds the localized text, or an empty string when the key
					// is missing.
					this.DescriptionValue = StringResources.GetUncustomizedString(null, base.Description);
				}

				return base.Description;
			}
		}
	}

	/// <summary>
	/// Property page attribute with a localizable tab caption.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class PropertyPageTabAttribute : UltraPropertyPageAttribute
	{
		#region Constructor
		
		/// <summary>
		/// Constructor for a PropertyPage inside an UltraPropertyGrid.
		/// </summary>
		/// <param name="tabCaption">Caption of this Tab</param>
		/// <param name="ultraPropControlType">Type of the control that implements the property page UI.</param>
		public PropertyPageTabAttribute ( System.String tabCaption, System.Type ultraPropControlType ) : base ( tabCaption, ultraPropControlType )
		{
		}

		/// <summary>
		/// Constructor for a PropertyPage inside an UltraPropertyGrid.
		/// </summary>
		/// <param name="tabCaption">Caption of this Tab</param>
		/// <param name="ultraPropControlType">Name of the type of the control that implements the property page UI.</param>
		public PropertyPageTabAttribute ( System.String tabCaption, System.String ultraPropControlType ) : base ( tabCaption, ultraPropControlType )
		{
		}

		#endregion // Constructor
		
		#region TabCaption

		/// <summary>
		/// Tab caption.
		/// </summary>
		public override System.String TabCaption
		{
			// The caption is looked up again on every read and is not cached. The base caption
			// acts as the resource key.
			get { return StringResources.GetUncustomizedString(null, base.TabCaption);  }
		}

		#endregion // TabCaption
	}

	/// <summary> 
	/// A <see cref="System.ComponentModel.DisplayNameAttribute"/> whose display name
	/// is loaded from the resources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property|AttributeTargets.Field, AllowMultiple=false, Inherited=true)]
	internal sealed class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
	{
		/// <summary>
		/// Creates a new DisplayNameAttribute
		/// </summary>
		/// <param name="resourceName">Key of the resource string</param>
		public LocalizedDisplayNameAttribute ( string resourceName ) : base()
		{
			// The key is kept instead of being passed to base(), so the base DisplayNameValue
			// stays empty and the override below supplies the value.
			this.resourceName = resourceName;
		}


		private bool	loaded;
		private string	resourceName;
		private string	displayName;

		/// <summary>
		/// Gets the display name for a property or an event.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if ( !this.loaded )
				{
					// Unlike the other attributes, this one uses the customizable lookup, so
					// string customization applies to display names.
					displayName	=	StringResources.GetString(null, resourceName);
					loaded	=	true;
				}

				return displayName;
			}
		}
	}

	/// <summary>
	/// License attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class ProductLicenseAttribute : UltraLicenseBaseAttribute
	{
		/// <summary>
		/// Built once in the static constructor. Every instance returns the same array from
		/// GetLicensedWithProducts.
		/// </summary>
		private static readonly UltraProductInfoBase[] products;
		
		
		/// <summary>
		/// Static initializer
		/// </summary>
		static ProductLicenseAttribute()
		{
			// Major and minor are taken from this version and passed to every product entry below.
			System.Version ver = new System.Version("19.1.20191.150");
			
			byte major = (byte) ver.Major;
			byte minor = (byte) ver.Minor;
			int infragisticsUltimateGuid = ((major * 2 + minor) - 23) + 14;
			  
			string infragisticsUltimateGuidStr	= infragisticsUltimateGuid.ToString("00"); 
			
			int infragisticsProfessionalGuid = infragisticsUltimateGuid - 3;

			string infragisticsProfessionalGuidStr	= infragisticsProfessionalGuid.ToString("00"); 
			

			products = new UltraProductInfoBase[] 
			{
				// Ultimate
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR2x", "52" + infragisticsProfessionalGuidStr, new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR3x", "52" + infragisticsProfessionalGuidStr, new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR4x", "52" + infragisticsProfessionalGuidStr, new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR2x", "91" + infragisticsUltimateGuidStr, new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR3x", "91" + infragisticsUltimateGuidStr, new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Ultimate", 	@"Infragistics\NetAdvantage\CLR4x", "91" + infragisticsUltimateGuidStr, new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
														   								
				// Professional Edition							   								
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR2x", "53" + infragisticsProfessionalGuidStr, new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR3x", "53" + infragisticsProfessionalGuidStr, new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR4x", "53" + infragisticsProfessionalGuidStr, new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR2x", "92" + infragisticsUltimateGuidStr, new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR3x", "92" + infragisticsUltimateGuidStr, new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional",  @"Infragistics\NetAdvantage\Net\CLR4x", "92" + infragisticsUltimateGuidStr, new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),

				// Select
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + infragisticsProfessionalGuidStr, new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + infragisticsProfessionalGuidStr, new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + infragisticsProfessionalGuidStr, new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + infragisticsUltimateGuidStr, new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + infragisticsUltimateGuidStr, new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + infragisticsUltimateGuidStr, new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),

				// Windows Forms
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "28" + infragisticsProfessionalGuidStr, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "28" + infragisticsProfessionalGuidStr, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "28" + infragisticsProfessionalGuidStr, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "48" + infragisticsUltimateGuidStr, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "48" + infragisticsUltimateGuidStr, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "48" + infragisticsUltimateGuidStr, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),

				// Win Client
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "57" + infragisticsProfessionalGuidStr, new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "57" + infragisticsProfessionalGuidStr, new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "57" + infragisticsProfessionalGuidStr, new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + infragisticsUltimateGuidStr, new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + infragisticsUltimateGuidStr, new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "95" + infragisticsUltimateGuidStr, new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
			};
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="componentName">display name of the component</param>
		internal ProductLicenseAttribute(string componentName) : base(componentName) 
		{
		}
		

		/// <summary>
		/// Gets an array of the licensed products
		/// </summary>
		/// <returns>An array of <see cref="Infragistics.Shared.UltraProductInfo"/> structures.</returns>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return products;
		}
	}
}

namespace System.Drawing
{
	/// <summary>
	/// The class has no members and takes part only by being applied at assembly level.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	internal class AssemblyScopeAttribute : Attribute
	{
		public AssemblyScopeAttribute()
		{
		}
	}
}

#pragma warning restore 1591
