/*
 * Defines a class-level licensing attribute that tells its base which product bundles a component
 * comes with. The static constructor builds one shared array of product entries, and
 * GetLicensedWithProducts hands back that array. The constructor parses a fixed version string and
 * derives two two-digit suffixes from its major and minor parts. Each suffix is joined to fixed
 * two-digit prefixes to form the code strings of the entries. The constructor only forwards the
 * component name to the base attribute.
 */
namespace Infragistics.Shared {
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class LicensedProductsAttribute : UltraLicenseBaseAttribute {
        /// <summary>
        /// One array shared by every instance of the attribute. The static constructor fills it
        /// before any instance or static member is used, so callers never see it null.
        /// </summary>
        private static readonly UltraProductInfoBase[] products;

        /// <summary>
        /// The component name goes only to the base attribute. The product list does not depend on
        /// it, so every component marked with this attribute reports the same bundles.
        /// </summary>
        internal LicensedProductsAttribute(string componentName) : base(componentName) {
        }

        /// <summary>
        /// Returns the shared array itself rather than a copy, so every call gives the same
        /// instance.
        /// </summary>
        public override UltraProductInfoBase[] GetLicensedWithProducts() {
            return products;
        }

        /// <summary>
        /// Runs once, before the first use of the class, and must finish before products can be
        /// read.
        /// </summary>
        static LicensedProductsAttribute() {
            // The version is parsed from a fixed string rather than read from the running
            // assembly, so these values change only when this string is edited.
            System.Version version = new System.Version("19.1.20191.150");
            // The casts to byte keep only the low eight bits. This makes no difference for major
            // 19 and minor 1, but a part above 255 would wrap.
            byte num = (byte) version.Major;
            byte num2 = (byte) version.Minor;
            // With major 19 and minor 1, this gives 19 * 2 + 1 - 23 + 14 = 30. Each step of the
            // minor number raises the result by one, and each step of the major number raises it
            // by two.
            int num3 = (((num * 2) + num2) - 23) + 14;
            // The "00" format pads to at least two digits: 30 becomes "30", and a result of 7
            // would become "07". A result of 100 or more would give three digits.
            string s = num3.ToString("00");
            // Continuing the worked case, 30 - 3 = 27, formatted as "27". So the first bundle's
            // codes become "5227" and "9130".
            int num4 = num3 - 3;
            string str2 = num4.ToString("00");
            // Thirty entries, six for each of five bundles. Within a bundle, three entries pair
            // one prefix with str2, one per CLR2x, CLR3x and CLR4x path, and three more pair a
            // second prefix with s. Both sets reuse the same path and GUID for each CLR level.
            // Every entry passes true, ProductType.WinFormsComponent and the parsed major and
            // minor numbers.
            products = new UltraProductInfoBase[] {
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "52" + str2, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "52" + str2, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "52" + str2, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", "91" + s, new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", "91" + s, new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", "91" + s, new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "53" + str2, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "53" + str2, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "53" + str2, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", "92" + s, new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", "92" + s, new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", "92" + s, new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "54" + str2, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "54" + str2, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "54" + str2, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", "93" + s, new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", "93" + s, new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", "93" + s, new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "28" + str2, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "28" + str2, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "28" + str2, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", "48" + s, new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", "48" + s, new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", "48" + s, new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "57" + str2, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "57" + str2, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "57" + str2, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", "95" + s, new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", "95" + s, new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, num, num2),
                new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", "95" + s, new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, num, num2) };
        }
    }
}
