using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinEditors;
using Xunit;

namespace JobManager.Tests.WinShared
{
    public class LicenceTests
    {
        // UltraTouchProvider's licence attribute lists the library's product that carries no key.
        [Fact]
        public void AComponentWhoseListPassesGetsItsLicence()
        {
            using (UltraTouchProvider provider = new UltraTouchProvider())
            {
                UltraLicense license = ((IUltraLicensedComponent)provider).License;

                Assert.NotNull(license);
                Assert.Equal("UltraTouchProvider", license.ComponentName);
                Assert.Equal(LicenseStatus.Licensed, license.ProductInfo.Status);
            }
        }

        // UltraControlContainerEditor's lists the registered products, and none is registered.
        [Fact]
        public void AComponentWhoseListRefusesItIsNotCreated()
        {
            Assert.Throws<LicenseException>(() => new UltraControlContainerEditor());
        }
    }
}
