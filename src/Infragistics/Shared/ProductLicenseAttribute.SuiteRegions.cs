/*
 * Supplies the licensing base attribute with a fixed list of product entries that a component may
 * be licensed under. A static constructor builds the list once from a version literal. It derives
 * two two-digit codes, a current one and one three lower, and appends them to fixed two-digit
 * prefixes. Every instance hands back the same shared array, so the list and its codes never
 * differ between attributes or calls.
 */
using System;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.ExceptionServices;
using System.Windows.Forms;
using Infragistics.Licensing;

namespace Infragistics.Shared
{
	/// <summary>
	/// Attribute used to concrete components OM class declarations with appropriate licensing attributes.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	internal sealed class ProductLicenseAttribute : UltraLicenseBaseAttribute
	{
		/// <summary>
		/// The list of products that we need to be sensitive too.
		/// </summary>
		private static readonly UltraProductInfoBase[] products;

		/// <summary>
		/// Runs once, before the type is first used, so the array below is built a single time and
		/// shared by all instances. If anything here throws, the type fails to initialise and every
		/// later use of the attribute throws TypeInitializationException.
		/// </summary>
		static ProductLicenseAttribute()
		{
			// System.Version parses the literal into major 19, minor 1, build 20191 and revision
			// 150. Only major and minor are used below.
			Version version = new Version("19.1.20191.150");
			// The byte casts fit the major and minor values to what the base entries take. A
			// component above 255 would not fit in a byte; 19 and 1 do.
			byte versionMajor = (byte)version.Major;
			byte versionMinor = (byte)version.Minor;
			// Worked through with this version: 19 * 2 + 1 - 23 + 14 = 30. A step of one in the
			// minor value moves the code by one, and a step of one in the major value moves it by
			// two.
			int currentCode = versionMajor * 2 + versionMinor - 23 + 14;
			// The "00" format pads to at least two digits, so a code of 7 would give "07". A code
			// of 100 or more would give three digits and lengthen every combined key.
			string current = currentCode.ToString("00");
			// Three below the current code: 30 - 3 = 27, formatted as "27".
			int previousCode = currentCode - 3;
			string previous = previousCode.ToString("00");

			// Thirty entries, six per region. For each of three CLR registry paths there is one
			// entry keyed with the previous code and one with the current code, and the two
			// entries for a path share a GUID. Every entry passes true, the WinForms component
			// type and the same major and minor bytes. With the numbers above, the first region's
			// keys read "5227" and "9130".
			products = new UltraProductInfoBase[]
			{
		#region Infragistics Ultimate
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "52" + previous, new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "52" + previous, new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "52" + previous, new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "91" + current, new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "91" + current, new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "91" + current, new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		#endregion 

		#region Infragistics Professional
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "53" + previous, new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "53" + previous, new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "53" + previous, new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "92" + current, new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "92" + current, new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "92" + current, new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		#endregion 

		#region NetAdvantage Select
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "54" + previous, new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "54" + previous, new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "54" + previous, new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "93" + current, new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "93" + current, new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "93" + current, new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		#endregion 

		#region Infragistics Windows Forms
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "28" + previous, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "28" + previous, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "28" + previous, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "48" + current, new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "48" + current, new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "48" + current, new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		#endregion 

		#region NetAdvantage Win Client
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "57" + previous, new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "57" + previous, new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "57" + previous, new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "95" + current, new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "95" + current, new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "95" + current, new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, versionMajor, versionMinor),
		#endregion 

			};
		}

		/// <summary>
		/// Internal, so only this assembly can apply the attribute. The component name goes
		/// straight to the base, and the product list does not depend on it.
		/// </summary>
		internal ProductLicenseAttribute(string componentName) : base(componentName)
		{
		}

		/// <summary>
		/// Called through the base type to learn which products this component is licensed with.
		/// The result is the same for every instance, whatever its component name.
		/// </summary>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			// Returns the shared static array itself, not a copy, so a caller that replaces an
			// element changes the list seen by every later caller.
			return ProductLicenseAttribute.products;
		}

	}
}
