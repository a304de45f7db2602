using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The styling runtime's style library: loaded from an .isl file and given to the style manager, whose roles then
    /// resolve the library's appearances for a control.
    /// </summary>
    public class AppStylingTests
    {
        // A library name of the tests' own, so the default style library other tests resolve against stays as it is.
        private const string LibraryName = "JobManagerTests";

        private static string TestDataPath(string fileName, [CallerFilePath] string sourceFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(sourceFile), fileName);
        }

        [Fact]
        public void AStyleLibraryFileGivesItsRoleAppearancesToAControl()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            library.Load(TestDataPath("StyleLibrary.isl"));
            Assert.Equal("JobManager", library.DefaultStyleSet);
            Assert.Equal(Color.DarkSlateBlue, library.StyleSets["JobManager"].RoleStyles["ScrollBarTrack"].States[RoleState.Normal].Appearance.BackColor);

            library.UpdateStyleManager(LibraryName);
            using (UltraScrollBar scrollBar = new UltraScrollBar())
            using (UltraControlRole role = new UltraControlRole(scrollBar, "UltraScrollBar"))
            {
                role.StyleLibraryName = LibraryName;
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requested = AppearancePropFlags.BackColor;
                role.GetRole("ScrollBarTrack").ResolveAppearance(ref appearance, ref requested, RoleState.Normal);
                Assert.Equal(Color.DarkSlateBlue.ToArgb(), appearance.BackColor.ToArgb());
            }
        }

        [Fact]
        public void AFileThatIsNoStyleLibraryIsRefusedAndTheLoadedLibraryStays()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            library.Load(TestDataPath("StyleLibrary.isl"));

            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".isl");
            File.WriteAllText(path, "<?xml version=\"1.0\"?><workbook><sheet/></workbook>");
            try
            {
                Assert.Throws<InvalidOperationException>(() => library.Load(path));
            }
            finally
            {
                File.Delete(path);
            }
            Assert.Equal(1, library.StyleSets.Count);
            Assert.Equal("JobManager", library.DefaultStyleSet);
        }
    }
}
