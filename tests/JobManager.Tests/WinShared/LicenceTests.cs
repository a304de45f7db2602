/*
 * Checks which components the library's licence check accepts. One test reads the licence of a
 * component that is created successfully. The theory tries to create each listed type and expects
 * the constructor to fail with a LicenseException that names the licensed type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraDataGridView;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using JobManager.CmdTools.CB_SettingsManager.PropertyControl;
using VALSALOR.PlmJobManager.UIControls;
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
                // The licence is read through the IUltraLicensedComponent interface, and it
                // reports the component's name and a Licensed status.
                UltraLicense license = ((IUltraLicensedComponent)provider).License;

                Assert.NotNull(license);
                Assert.Equal("UltraTouchProvider", license.ComponentName);
                Assert.Equal(LicenseStatus.Licensed, license.ProductInfo.Status);
            }
        }

        // These components' lists name the registered products, and none is registered: the component is not created,
        // nor a column or form that creates one; the licensed type is the one whose check refuses (the created
        // component's base, or the component a column or form creates).
        [Theory]
        [InlineData(typeof(UltraControlContainerEditor), null)]
        [InlineData(typeof(UltraTree), null)]
        [InlineData(typeof(UltraListView), null)]
        [InlineData(typeof(UltraButton), null)]
        [InlineData(typeof(UltraDropDownButton), null)]
        [InlineData(typeof(UltraLabel), null)]
        [InlineData(typeof(UltraPanel), null)]
        [InlineData(typeof(UltraGroupBox), null)]
        [InlineData(typeof(UltraExpandableGroupBox), typeof(UltraGroupBox))]
        [InlineData(typeof(UltraSplitter), null)]
        [InlineData(typeof(UltraValidator), null)]
        [InlineData(typeof(UltraDesktopAlert), null)]
        [InlineData(typeof(UltraTilePanel), null)]
        [InlineData(typeof(UltraTile), null)]
        [InlineData(typeof(UltraNavigationBar), null)]
        [InlineData(typeof(UltraGrid), null)]
        [InlineData(typeof(UltraCombo), null)]
        [InlineData(typeof(UltraDropDown), null)]
        [InlineData(typeof(UltraGridComboColumn), typeof(UltraCombo))]
        [InlineData(typeof(CB_VBA_Editor_NEW), typeof(UltraTree))]
        [InlineData(typeof(UltraGridCustomControl), typeof(UltraGrid))]
        [InlineData(typeof(UltraExplorerBar), null)]
        [InlineData(typeof(UltraToolbarsManager), null)]
        [InlineData(typeof(UltraFormManager), null)]
        [InlineData(typeof(UltraTabControl), null)]
        [InlineData(typeof(UltraFormattedLinkLabel), typeof(UltraFormattedTextEditorBase))]
        public void AComponentWhoseListRefusesItIsNotCreated(Type created, Type licensed)
        {
            // Activator.CreateInstance wraps an exception thrown by a constructor in a
            // TargetInvocationException, so the LicenseException is found as its inner exception.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(created));

            LicenseException refused = Assert.IsType<LicenseException>(thrown.InnerException);
            // A null licensed value means the created type itself is refused. For example,
            // UltraTree refuses itself, while UltraGridComboColumn is refused by the UltraCombo it
            // creates.
            Assert.Equal(licensed ?? created, refused.LicensedType);
        }
    }
}
