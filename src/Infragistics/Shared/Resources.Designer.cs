namespace Infragistics.Shared {
    [System.AttributeUsage(System.AttributeTargets.Class)]
    internal sealed class ProductLicenseAttribute : UltraLicenseBaseAttribute {
        private static readonly UltraProductInfoBase[] products;
        static ProductLicenseAttribute() {
            System.Version version = new System.Version("19.1.20191.150");
            byte majorVersion = ((byte)(version.Major));
            byte minorVersion = ((byte)(version.Minor));
            int shortVer = majorVersion * 2 + minorVersion - 23 + 14;
            string shortestYear = shortVer.ToString("00");
            int shortPKey = shortVer - 3;
            string shortKeySuffix = shortPKey.ToString("00");
            products = new UltraProductInfoBase[] {
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", ("52" + shortKeySuffix), new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", ("52" + shortKeySuffix), new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", ("52" + shortKeySuffix), new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR2x", ("91" + shortestYear), new System.Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR3x", ("91" + shortestYear), new System.Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Ultimate", "Infragistics\\NetAdvantage\\CLR4x", ("91" + shortestYear), new System.Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", ("53" + shortKeySuffix), new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", ("53" + shortKeySuffix), new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", ("53" + shortKeySuffix), new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR2x", ("92" + shortestYear), new System.Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR3x", ("92" + shortestYear), new System.Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Professional", "Infragistics\\NetAdvantage\\Net\\CLR4x", ("92" + shortestYear), new System.Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", ("54" + shortKeySuffix), new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", ("54" + shortKeySuffix), new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", ("54" + shortKeySuffix), new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR2x", ("93" + shortestYear), new System.Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR3x", ("93" + shortestYear), new System.Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full\\CLR4x", ("93" + shortestYear), new System.Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", ("28" + shortKeySuffix), new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", ("28" + shortKeySuffix), new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", ("28" + shortKeySuffix), new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR2x", ("48" + shortestYear), new System.Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR3x", ("48" + shortestYear), new System.Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms\\CLR4x", ("48" + shortestYear), new System.Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", ("57" + shortKeySuffix), new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", ("57" + shortKeySuffix), new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", ("57" + shortKeySuffix), new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR2x", ("95" + shortestYear), new System.Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR3x", ("95" + shortestYear), new System.Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion), 
                    new UltraProductInfo("NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms\\CLR4x", ("95" + shortestYear), new System.Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.WinFormsComponent, majorVersion, minorVersion)};
        }
        internal ProductLicenseAttribute(string componentName) : 
                base(componentName) {
        }
        public override UltraProductInfoBase[] GetLicensedWithProducts() {
            return products;
        }
    }
}
namespace System.Drawing {
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class AssemblyMarkerAttribute : Attribute {
        public AssemblyMarkerAttribute() {
        }
    }
}
