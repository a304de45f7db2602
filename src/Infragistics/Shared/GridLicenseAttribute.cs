/*
 * Declares the licensing attribute for the grid component and builds the list of product entries
 * it may be licensed with. A static constructor runs once per application domain. It derives two
 * two-digit key suffixes from a fixed version string and creates thirty entries. Each product name
 * appears with three runtime folder paths, and each path gets one entry keyed with the suite
 * suffix and one keyed with the vsVersion suffix. GetLicensedWithProducts hands out that one
 * array. The constructor is internal, so only code in the same assembly can apply the attribute
 * with a component name.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Shared
{
	/// <summary>
	/// License attribute used to specify the licensing information for all assemblies distributed as apart of the Infragistics Ultimate.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
    internal sealed class GridLicenseAttribute : UltraLicenseBaseAttribute
	{
        /// <summary>
        /// Built once in the static constructor; the same array instance is returned to every
        /// caller of GetLicensedWithProducts.
        /// </summary>
        private static readonly Infragistics.Shared.UltraProductInfoBase[] products;
		/// <summary>
		/// Runs before the first use of the type, so the array is filled before any instance can be
		/// asked for it.
		/// </summary>
		static GridLicenseAttribute()
		{
			// The version is a literal, not read from the assembly, so the keys below change only
			// when this string is edited.
			Version version = new Version("19.1.20191.150");

			// Only major and minor feed the keys; build and revision are ignored. The byte casts
			// keep the low eight bits, which leaves values up to 255 unchanged.
			byte major = (byte)version.Major;
			byte minor = (byte)version.Minor;

			// Worked through for 19.1: 19 * 2 + 1 - 23 + 14 = 30.
			int productKey = major * 2 + minor - 23 + 14;

            // The "00" format pads to at least two digits: 30 gives "30", a key of 5 would give
            // "05", and a key of 100 or more gives three digits.
            string vsVersion = productKey.ToString("00");

			// Three below the version key, so for 19.1 this is 27, formatted "27".
			string suiteKey = (productKey - 3).ToString("00");

            // Entries come in groups of six per product name. Three folder paths are each paired
            // with a two-digit prefix plus suiteKey, then the same three paths with another prefix
            // plus vsVersion. Both entries for a path share one GUID. For 19.1 the first entry's
            // key is "52" + "27" = "5227" and the fourth's is "91" + "30" = "9130". Every entry
            // passes true, the WinForms component type and the same major and minor.
            products = new UltraProductInfoBase[] {
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "52" + suiteKey, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "52" + suiteKey, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "52" + suiteKey, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "91" + vsVersion, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "91" + vsVersion, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "91" + vsVersion, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + suiteKey, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + suiteKey, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "53" + suiteKey, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + vsVersion, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + vsVersion, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "92" + vsVersion, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + suiteKey, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + suiteKey, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + suiteKey, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + vsVersion, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + vsVersion, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + vsVersion, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "28" + suiteKey, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "28" + suiteKey, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "28" + suiteKey, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "48" + vsVersion, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "48" + vsVersion, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "48" + vsVersion, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "57" + suiteKey, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "57" + suiteKey, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "57" + suiteKey, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + vsVersion, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + vsVersion, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
													 new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "95" + vsVersion, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor)
                                                 };
		}
        
        // Made the constructor internal because we don't want the it to be usable outside the Ultimate assemblies.
        // 
        internal GridLicenseAttribute(string componentName)
			: base( componentName )
		{
		}

		/// <summary>
		/// Returns the set of products with which this component may be installed.
		/// </summary>
		/// <returns>The product information for this component.</returns>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			// Returns the shared static array itself, so every instance of the attribute reports
			// the same product list.
			return GridLicenseAttribute.products;
		}
	}

}
