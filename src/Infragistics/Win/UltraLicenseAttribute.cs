/*
 * Class-only attribute that passes a component name to its base and reports a single unlicensed
 * product entry as its licensed-with products.
 */
using System;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;

namespace Infragistics.Win
{
	[global::System.AttributeUsage(global::System.AttributeTargets.Class)]
    internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
    {
        #region Constructor

        internal UltraLicenseAttribute(string componentName)
            : base(componentName)
        { }
        #endregion // Constructor

        #region Base class overrides

            /// <summary>
            /// Created once for the type and shared by every instance of the attribute.
            /// </summary>
            private static UltraProductInfoBase[] products = new UltraProductInfoBase[] { new UnlicensedProductInfo("Ultimate UI for Windows Forms") };

            public override UltraProductInfoBase[] GetLicensedWithProducts()
            {
                // Every call returns this same array object, not a copy.
                return UltraLicenseAttribute.products;
            }

        #endregion // Base class overrides

    }
}
