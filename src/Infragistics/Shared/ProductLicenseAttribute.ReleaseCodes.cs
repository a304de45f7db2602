/*
 * Builds one fixed table of products that license a component and hands that same table to every
 * attribute instance. The static constructor reads only the major and minor numbers from a version
 * string and derives two two-digit release codes from them: a current code and a previous code
 * three lower. Each entry joins a suite name, a backslash-separated path, a code made of a
 * two-digit prefix plus one of the release codes, and a Guid. Every entry also passes true,
 * ProductType.WinFormsComponent and the same major and minor bytes. GetLicensedWithProducts
 * returns the table unchanged.
 */
using System;

namespace Infragistics.Shared
{
    /// <summary>
    /// Lists the product suites that license the component the attribute is applied to
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ProductLicenseAttribute : UltraLicenseBaseAttribute
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every instance, whatever its
        /// component name.
        /// </summary>
        private static readonly UltraProductInfoBase[] products;

        /// <summary>
        /// Runs once, before the type is first used, so the table exists before any
        /// GetLicensedWithProducts call.
        /// </summary>
        static ProductLicenseAttribute()
        {
            // The build and revision parts are parsed but never read; only Major and Minor feed
            // the codes.
            Version version = new Version("19.1.20191.150");
            // The byte casts keep only the low eight bits, so a major of 256 or more would wrap;
            // 19 and 1 fit unchanged.
            byte major = (byte)version.Major;
            byte minor = (byte)version.Minor;
            // Worked through: 19 * 2 + 1 - 23 + 14 = 30. Each step in minor adds 1 and each step
            // in major adds 2.
            int currentRelease = major * 2 + minor - 23 + 14;
            // The "00" format pads to at least two digits, so 5 becomes "05"; 100 or more gives
            // three digits, and a negative value keeps its minus sign.
            string currentCode = currentRelease.ToString("00");
            // With a current release of 30 this is 27, giving the code "27".
            int previousRelease = currentRelease - 3;
            string previousCode = previousRelease.ToString("00");

            // Each suite appears six times: the CLR2x, CLR3x and CLR4x paths with its
            // previous-code prefix, then the same three paths with its current-code prefix. A path
            // keeps the same Guid under both codes, so only the code string differs between the
            // pairs. With the version above, the first Ultimate entry gets "5227" and its current
            // counterpart gets "9130".
            products = new UltraProductInfoBase[]
            {
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "52" + previousCode, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBC" + "BAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "52" + previousCode, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "52" + previousCode, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "91" + currentCode, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBC" + "BAA8A7A9}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "91" + currentCode, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "91" + currentCode, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "53" + previousCode, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "53" + previousCode, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "53" + previousCode, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "92" + currentCode, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "92" + currentCode, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "92" + currentCode, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "54" + previousCode, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "54" + previousCode, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "54" + previousCode, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "93" + currentCode, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "93" + currentCode, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "93" + currentCode, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "28" + previousCode, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "28" + previousCode, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "28" + previousCode, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "48" + currentCode, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "48" + currentCode, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "48" + currentCode, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "57" + previousCode, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-C" + "B3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "57" + previousCode, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "57" + previousCode, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "95" + currentCode, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-C" + "B3A9501AFDD}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "95" + currentCode, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, major, minor),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "95" + currentCode, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, major, minor)
            };
        }

        /// <summary>
        /// The name goes only to the base class; the product table does not depend on it, so every
        /// component gets the same list.
        /// </summary>
        internal ProductLicenseAttribute(string componentName)
            : base(componentName)
        {
        }

        /// <summary>
        /// Returns the products that license the component
        /// </summary>
        /// <returns>Array of product information objects</returns>
        public override UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // The shared array itself is returned, so writing to an element changes the list seen
            // by all later callers.
            return products;
        }
    }
}
