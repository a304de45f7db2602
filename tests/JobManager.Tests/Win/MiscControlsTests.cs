using System;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The Misc controls. Each of them is refused by its licence check, so the jobs of the buttons, label, panels,
    /// group boxes, splitter, validator, desktop alert and tile panel are reachable only through the refused
    /// controls; the navigation bar's path is tested through the locations it holds.
    /// </summary>
    public class MiscControlsTests
    {
        [Fact]
        public void TheMiscControlsAreRefusedByTheLicenceRule()
        {
            Assert.Throws<LicenseException>(() => new UltraButton());
            Assert.Throws<LicenseException>(() => new UltraDropDownButton());
            Assert.Throws<LicenseException>(() => new UltraLabel());
            Assert.Throws<LicenseException>(() => new UltraPanel());
            Assert.Throws<LicenseException>(() => new UltraGroupBox());
            Assert.Throws<LicenseException>(() => new UltraExpandableGroupBox());
            Assert.Throws<LicenseException>(() => new UltraSplitter());
            Assert.Throws<LicenseException>(() => new UltraValidator());
            Assert.Throws<LicenseException>(() => new UltraDesktopAlert());
            Assert.Throws<LicenseException>(() => new UltraTilePanel());
            Assert.Throws<LicenseException>(() => new UltraTile());
        }

        [Fact]
        public void ALocationOfAPathIsFoundByKeyAndGivesItsPathWhileTheNavigationBarIsRefused()
        {
            Assert.Throws<LicenseException>(() => new UltraNavigationBar());

            UltraNavigationBarLocation desktop = new UltraNavigationBarLocation("Desktop");
            UltraNavigationBarLocation drive = desktop.Locations.Add("C", "C:");
            desktop.Locations.Add("D", "D:");
            UltraNavigationBarLocation jobs = drive.Locations.Add("Jobs");
            jobs.Locations.Add("4711").Locations.Add("JobTemp");

            UltraNavigationBarLocation temp = desktop.Locations["C"].Locations["Jobs"].Locations["4711"].Locations["JobTemp"];
            Assert.Equal(2, desktop.Locations.Count);
            Assert.Same(jobs, temp.Parent.Parent);
            Assert.Equal(@"Desktop\C:\Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.AllAncestors));

            // A location whose text is not in the path ends the path below it.
            drive.IncludeTextInFullPath = false;
            Assert.Equal(@"Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.EditMode));
            Assert.Equal(@"Desktop\C:\Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.AllAncestors));
        }
    }
}
