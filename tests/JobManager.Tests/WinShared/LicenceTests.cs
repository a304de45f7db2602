using System;
using System.ComponentModel;
using System.Reflection;
using Infragistics.Shared;
using Xunit;

namespace JobManager.Tests.WinShared
{
    public class LicenceTests
    {
        // A list holding the library's product that carries no key, as the Win components' licence attribute does.
        [AttributeUsage(AttributeTargets.Class)]
        private sealed class UnlicensedProductListAttribute : UltraLicenseBaseAttribute
        {
            public UnlicensedProductListAttribute(string componentName) : base(componentName) { }

            public override UltraProductInfoBase[] GetLicensedWithProducts()
            {
                return new UltraProductInfoBase[] { new UnlicensedProductInfo("Ultimate UI for Windows Forms") };
            }
        }

        // The registered-products table of the library's own ProductLicenseAttribute.
        [AttributeUsage(AttributeTargets.Class)]
        private sealed class RegisteredProductListAttribute : UltraLicenseBaseAttribute
        {
            public RegisteredProductListAttribute(string componentName) : base(componentName) { }

            public override UltraProductInfoBase[] GetLicensedWithProducts()
            {
                Type type = typeof(UltraLicenseProvider).Assembly.GetType("Infragistics.Shared.ProductLicenseAttribute", true);
                UltraLicenseBaseAttribute attribute = (UltraLicenseBaseAttribute)Activator.CreateInstance(
                    type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this.ComponentName }, null);
                return attribute.GetLicensedWithProducts();
            }
        }

        [LicenseProvider(typeof(UltraLicenseProvider))]
        [UnlicensedProductList("PassingComponent")]
        private sealed class PassingComponent : Component
        {
            public readonly UltraLicense License;
            public PassingComponent() { this.License = LicenseManager.Validate(typeof(PassingComponent), this) as UltraLicense; }
        }

        [LicenseProvider(typeof(UltraLicenseProvider))]
        [RegisteredProductList("RefusedComponent")]
        private sealed class RefusedComponent : Component
        {
            public RefusedComponent() { LicenseManager.Validate(typeof(RefusedComponent), this); }
        }

        [LicenseProvider(typeof(UltraLicenseProvider))]
        private sealed class ComponentWithoutList : Component
        {
            public ComponentWithoutList() { LicenseManager.Validate(typeof(ComponentWithoutList), this); }
        }

        [Fact]
        public void AComponentWhoseListPassesGetsItsLicence()
        {
            PassingComponent component = new PassingComponent();

            Assert.NotNull(component.License);
            Assert.Equal("PassingComponent", component.License.ComponentName);
            Assert.Equal(LicenseStatus.Licensed, component.License.ProductInfo.Status);
        }

        [Fact]
        public void AComponentWhoseListRefusesItIsNotCreated()
        {
            Assert.Throws<LicenseException>(() => new RefusedComponent());
        }

        [Fact]
        public void AComponentWithoutAListIsNotCreated()
        {
            Assert.Throws<LicenseException>(() => new ComponentWithoutList());
        }
    }
}
