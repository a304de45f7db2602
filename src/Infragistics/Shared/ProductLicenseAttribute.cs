/*
 * Builds the fixed table of product entries that a class carrying this attribute is licensed with,
 * and hands it to the base licensing attribute through GetLicensedWithProducts. The static
 * constructor runs once per application domain, parses a version literal, derives two two-digit
 * revision codes from its major and minor parts, and fills one shared array. Each entry pairs a
 * product title, a backslash-separated path, a key prefix joined to one of the revision codes, an
 * identifier, a product type and the major and minor bytes. There are five product groups of six
 * entries each, 30 in all: three path variants for the first code, then the same three paths for
 * the second code.
 */
namespace Infragistics.Shared
{
	using System;
	using Infragistics.Shared;

    /// <summary>
    /// The product license attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ProductLicenseAttribute : UltraLicenseBaseAttribute 
	{
        /// <summary>
        /// The products.
        /// </summary>
        private static readonly UltraProductInfoBase[] products;

        /// <summary>
        /// Initializes static members of the <see cref="ProductLicenseAttribute"/> class.
        /// </summary>
        static ProductLicenseAttribute()
		{
			// The version is parsed from a literal, so a malformed string would make Version throw
			// here; an exception in a static constructor leaves the whole type unusable through a
			// TypeInitializationException on every later access.
			Version version = new Version( "19.1.20191.150" );
			// Major and minor are narrowed to bytes because every entry below receives them in
			// that form; with this literal they are 19 and 1.
			byte major = (byte)version.Major;
			byte minor = (byte)version.Minor;
			
			// Each major step moves the code by two and each minor step by one, then the fixed
			// offsets are applied: 19 * 2 + 1 - 23 + 14 gives 30, while 19.2 would give 31 and
			// 20.1 would give 32.
			int revision         = (((major)*2) + (minor)) - 23 + 14;
			// The "00" format pads to at least two digits, so 30 stays "30" and 5 would become
			// "05"; a value of 100 or more would give three digits and make the joined key one
			// character longer.
			string strRevision   = revision.ToString("00");
			
			// The second code is always three below the first: 30 gives 27, so an entry built from
			// the "52" prefix with this code carries "5227", while one built from the "91" prefix
			// with the first code carries "9130".
			int wRevision        = revision - 3;
			// Entries in the first three rows of each group use this padded code, and the last
			// three rows use strRevision, so both codes are accepted for every path variant.
			string strWRevision  = wRevision.ToString("00");

            // Build license structure
            products = new UltraProductInfoBase[]
            {
				// Ultimate
			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x",		"52" + strWRevision,	new Guid("B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x",		"52" + strWRevision,	new Guid("0D4F3CEC-1B84-4990-990B-8A4B8159A8B5"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x",		"52" + strWRevision,	new Guid("FF3F5058-C056-4108-A51A-C46E7473A380"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),

			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x",		"91" + strRevision,		new Guid("B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x",		"91" + strRevision,		new Guid("0D4F3CEC-1B84-4990-990B-8A4B8159A8B5"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
			   new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x",		"91" + strRevision,		new Guid("FF3F5058-C056-4108-A51A-C46E7473A380"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),


				// Professional
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + strWRevision, new Guid("FCF31B8B-A325-4C88-9D25-889697B7902C"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + strWRevision, new Guid("5DEBFEDC-01EA-40c5-8E82-1BC473248E95"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "53" + strWRevision, new Guid("1A49E383-3A27-4f13-BCEB-7D07AA077E01"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),

				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + strRevision, new Guid("FCF31B8B-A325-4C88-9D25-889697B7902C"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + strRevision, new Guid("5DEBFEDC-01EA-40c5-8E82-1BC473248E95"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "92" + strRevision, new Guid("1A49E383-3A27-4f13-BCEB-7D07AA077E01"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),


				// NetAdvantage Select
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + strWRevision, new Guid("65FF9BF3-D092-44AE-8DF9-7538186926DD"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + strWRevision, new Guid("99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + strWRevision, new Guid("0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),

				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + strRevision, new Guid("65FF9BF3-D092-44AE-8DF9-7538186926DD"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + strRevision, new Guid("99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + strRevision, new Guid("0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),

		
				// Windows Forms
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "28" + strWRevision, new Guid("39AE5830-084D-4b09-9C1F-57D29568324A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "28" + strWRevision, new Guid("58C891AB-DD19-447f-A216-ACCC66E89C5D"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "28" + strWRevision, new Guid("BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "48" + strRevision, new Guid("39AE5830-084D-4b09-9C1F-57D29568324A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "48" + strRevision, new Guid("58C891AB-DD19-447f-A216-ACCC66E89C5D"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "48" + strRevision, new Guid("BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				

				// NetAdvantage Win Client
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "57" + strWRevision, new Guid("EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "57" + strWRevision, new Guid("1F5E9CDC-67B7-456c-AF35-9D79D498BA0A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "57" + strWRevision, new Guid("54AF595E-C8B0-4a16-8CA0-B9E936A8231F"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + strRevision, new Guid("EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + strRevision, new Guid("1F5E9CDC-67B7-456c-AF35-9D79D498BA0A"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "95" + strRevision, new Guid("54AF595E-C8B0-4a16-8CA0-B9E936A8231F"), true, Infragistics.Shared.ProductType.WinFormsComponent, major, minor)
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLicenseAttribute"/> class.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        internal ProductLicenseAttribute(string componentName) : base(componentName)
		{
		}

        /// <summary>
        /// The get licensed with products.
        /// </summary>
        /// <returns>
        /// The licensed products.
        /// </returns>
        public override Infragistics.Shared.UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // The same static array is returned on every call and to every instance, not a copy,
            // so anything written into it by a caller would change the list seen by all later
            // license checks.
            return products;
        }
	}
}
