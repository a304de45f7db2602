using System.ComponentModel;
using JobManager.CmdTools.CB_SettingsManager.PropertyControl;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The script editor of a CheckBox setting (CB_SettingsManager/PropertyControl, CB_VBA_Editor_NEW): it lays out
    /// its tree of open documents and its toolbars manager, both refused by the licence check.
    /// </summary>
    public class CBVbaEditorTests
    {
        [Fact]
        public void TheEditorIsRefusedAtItsTreeOfOpenDocuments()
        {
            LicenseException refused = Assert.Throws<LicenseException>(() => new CB_VBA_Editor_NEW());
            Assert.Equal("Infragistics.Win.UltraWinTree.UltraTree", refused.LicensedType.FullName);
        }
    }
}
