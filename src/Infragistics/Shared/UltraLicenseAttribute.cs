/*
 * Supplies the product table that the base license attribute checks a decorated component against.
 * The table is built once in the static constructor, and GetLicensedWithProducts hands the same
 * array back to every caller. Each entry pairs a product name and registry path with a
 * four-character code, a GUID, and the major and minor version. Each code joins a fixed two-digit
 * prefix to a two-digit suffix computed from the assembly version, so changing that version string
 * changes every code.
 */
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	using System.Collections;


	/// <summary>
	/// The UltraLicenseAttribute class is an attribute that decorates components to participate in Infragistics' licensing
	/// schema. This attribute class determines whether or
	/// not the component in question is listed under a particular license and if so, returns the properties for said license.
	/// </summary>
	[
	AttributeUsage( AttributeTargets.Class )
	]
	internal sealed class UltraLicenseAttribute : Infragistics.Shared.UltraLicenseBaseAttribute
	{
		/// <summary>
		/// Shared by every instance of the attribute. Readonly keeps the reference from being
		/// reassigned, but whoever holds the array can still replace its elements.
		/// </summary>
		static readonly UltraProductInfoBase[ ] products;
                
		/// <summary>
		/// The runtime runs this once, before the first use of the type, so the table is complete
		/// before any GetLicensedWithProducts call.
		/// </summary>
		static UltraLicenseAttribute( )
		{	

			// Only Major and Minor are read from this version; the build and revision parts play
			// no role. Both are narrowed to Byte, which holds them as long as each stays below 256
			// (here 19 and 1).
			System.Version ver = new System.Version( "19.1.20191.150" );
			Byte version_major = (Byte)ver.Major;
			Byte version_minor = (Byte)ver.Minor;

			// Worked through with 19 and 1: 19 * 2 + 1 - 23 + 14 = 30, and the "00" format gives
			// "30". The format pads a single digit, so 5 would give "05", but a value of 100 or
			// more would give three digits and a longer code.
			int Version_code = version_major * 2 + version_minor - 23 + 14;
			String V_91_to_120 = Version_code.ToString("00");

			// The second suffix is three less: 30 - 3 = 27, giving "27". With these values the
			// codes come out as, for example, "52" + "27" = "5227" and "91" + "30" = "9130".
			int Version_11_code = Version_code - 3;
			String V_53 = Version_11_code.ToString("00");

			// Thirty entries: five product names, each listed for two code families across three
			// registry paths ending in CLR2x, CLR3x and CLR4x. For each name the "27" suffix group
			// comes first and the "30" group second. Within one product name, the same path always
			// carries the same GUID in both families, so only the code differs between those
			// pairs. Every entry passes true, the WinFormsComponent product type and the same
			// major and minor values.
			products = new UltraProductInfoBase[ ]
			{
				new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR2x",
										"52" + V_53,
										new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, version_major, version_minor),
             new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR3x",
										"52" + V_53,
										new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                                 new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR4x",
										"52" + V_53,
										new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, version_major, version_minor),

			    new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR2x",
										"91" + V_91_to_120,
										new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, version_major, version_minor),
			    new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR3x",
										"91" + V_91_to_120,
										new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                               new UltraProductInfo(	"Infragistics Ultimate", 
										"Infragistics\\NetAdvantage\\CLR4x",
										"91" + V_91_to_120,
										new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, version_major, version_minor),

							new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR2x",
										"53" + V_53,
										new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, version_major, version_minor),

							new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR3x",
										"53" + V_53,
										new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                            new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR4x",
										"53" + V_53,
										new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, version_major, version_minor),

			    new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR2x",
										"92" + V_91_to_120,
										new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, version_major, version_minor),
			    new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR3x",
										"92" + V_91_to_120,
										new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                               new UltraProductInfo(	"Infragistics Professional", 
										"Infragistics\\NetAdvantage\\Net\\CLR4x",
										"92" + V_91_to_120,
										new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, version_major, version_minor),

				new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR2x",
										"54" + V_53,
										new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, version_major, version_minor),
				new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR3x",
										"54" + V_53,
										new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR4x",
										"54" + V_53,
										new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, version_major, version_minor),

				new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR2x",
										"93" + V_91_to_120,
										new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, version_major, version_minor),
				new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR3x",
										"93" + V_91_to_120,
										new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, version_major, version_minor),
                new UltraProductInfo(	"NetAdvantage Select", 
										"Infragistics\\NetAdvantage\\Net\\Full\\CLR4x",
										"93" + V_91_to_120,
										new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, version_major, version_minor),

				new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x",
										"28" + V_53,
										 new Guid( "{39AE5830-084D-4b09-9C1F-57D29568324A}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
				new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x",
										"28" + V_53,
										 new Guid( "{58C891AB-DD19-447f-A216-ACCC66E89C5D}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
                new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x",
										"28" + V_53,
										 new Guid( "{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),

				new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x",
										"48" + V_91_to_120,
										 new Guid( "{39AE5830-084D-4b09-9C1F-57D29568324A}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
				new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x",
										"48" + V_91_to_120,
										 new Guid( "{58C891AB-DD19-447f-A216-ACCC66E89C5D}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
                new UltraProductInfo(	"Infragistics Windows Forms", 
										"Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x",
										"48" + V_91_to_120,
										 new Guid( "{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),

				new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x",
										"57" + V_53,
										 new Guid( "{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
				new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x",
										"57" + V_53,
										 new Guid( "{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
                new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x",
										"57" + V_53,
										 new Guid( "{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),

				new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x",
										"95" + V_91_to_120,
										 new Guid( "{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
				new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x",
										"95" + V_91_to_120,
										 new Guid( "{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
                new UltraProductInfo(	"NetAdvantage Win Client", 
										"Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x",
										"95" + V_91_to_120,
										 new Guid( "{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}" ), true, ProductType.WinFormsComponent, version_major, version_minor ),
			};
		}		

		
		/// <summary>
		/// Constructor - creates a new license attribute object 
		/// </summary>
		/// <param name="componentName">The name of the component. This value is caseInsensitively compared to the control name stored in the registry. 
		/// If it matches, then the component is assumed to be a part of the license.</param>
		internal UltraLicenseAttribute( string componentName )
			: base( componentName )
		{

		}


		/// <summary>
		/// A list of products for which you want the UltraLicense class to look in your product registry to ensure that one of these component's 
		/// keys exist. If one of these keys exist as well as a key under an associated license node it will make use of the properties.
		/// </summary>
		/// <returns>IList containing key/value pairs where value is one of the UltraLicenseProperties object.</returns>
		public override UltraProductInfoBase[ ] GetLicensedWithProducts( )
		{

			// The same array instance is returned on every call, not a copy, so any change a
			// caller makes to it is seen by all later callers.
			return products;

		}

	}

}
