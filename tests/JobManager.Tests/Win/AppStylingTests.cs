/*
 * Tests the Infragistics app styling runtime. An ApplicationStyleLibrary is loaded from an .isl
 * file or an XML stream and registered with the static style manager under a library name. Control
 * roles, appearances and copies of the library then resolve styles from it. Further tests check
 * that a refused load keeps earlier content, that a loop of basedOn links is cut, that the runtime
 * editor is refused by licensing, that the role selection tip lists roles on an STA thread, and
 * that StyleChanged tolerates a handler removing itself. Because the style manager is static, each
 * test registers under a suffix of its own.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The styling runtime's style library: loaded from an .isl file and given to the style manager, whose roles then
    /// resolve the library's appearances for a control; the role selection UI lists a control's roles.
    /// </summary>
    public class AppStylingTests
    {
        // A library name of the tests' own, so the default style library other tests resolve against stays as it is.
        private const string LibraryName = "JobManagerTests";

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so test data beside the
        /// source is found without being copied to the output. It works only where the source tree
        /// is present.
        /// </summary>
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
            // This reads the colour straight from the library's object model, before anything
            // reaches the style manager.
            Assert.Equal(Color.DarkSlateBlue, library.StyleSets["JobManager"].RoleStyles["ScrollBarTrack"].States[RoleState.Normal].Appearance.BackColor);

            // The loaded library is registered with the style manager under this name. Roles whose
            // StyleLibraryName matches resolve from it.
            library.UpdateStyleManager(LibraryName);
            using (UltraScrollBar scrollBar = new UltraScrollBar())
            using (UltraControlRole role = new UltraControlRole(scrollBar, "UltraScrollBar"))
            {
                // Without this setting the role would resolve from the default library, not the
                // one just registered.
                role.StyleLibraryName = LibraryName;
                AppearanceData appearance = new AppearanceData();
                // The flags name the properties to resolve and are passed by ref.
                AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;
                role.GetRole("ScrollBarTrack").ResolveAppearance(ref appearance, ref requested, RoleState.Normal);
                Assert.Equal(Color.DarkSlateBlue.ToArgb(), appearance.BackColor.ToArgb());
                // A colour of a named colour group takes the value of its colour table.
                Assert.Equal(Office2003ColorTable.Colors.ExplorerBarBorderColor.ToArgb(), appearance.BorderColor.ToArgb());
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
                // The XML is well formed but has no style library structure, so Load throws.
                Assert.Throws<InvalidOperationException>(() => library.Load(path));
            }
            finally
            {
                File.Delete(path);
            }
            // The earlier load's content remains: still one style set, with the same default.
            Assert.Equal(1, library.StyleSets.Count);
            Assert.Equal("JobManager", library.DefaultStyleSet);
        }

        [Fact]
        public void AStatesOwnAppearanceIsTakenAfterAnEarlierStateOfTheRole()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            // An inline library with two states for the same role, Normal listed before
            // HotTracked.
            library.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                "<styleLibrary><styleSets defaultStyleSet=\"JobManager\"><styleSet name=\"JobManager\"><styles><style role=\"ScrollBarTrack\"><states>" +
                "<state name=\"Normal\" backColor=\"DarkSlateBlue\" /><state name=\"HotTracked\" backColor=\"Orange\" />" +
                "</states></style></styles></styleSet></styleSets></styleLibrary>")));
            StateSettings hotTracked = library.StyleSets["JobManager"].RoleStyles["ScrollBarTrack"].States[RoleState.HotTracked];
            // HotTracked must give its own Orange, not the DarkSlateBlue of Normal, which is
            // listed before it.
            Assert.Equal(Color.Orange.ToArgb(), hotTracked.CreateAppearance(false, false, false).BackColor.ToArgb());
        }

        [Fact]
        public void AStyleSetBasedOnALoopOfOtherSetsLoadsAndTheLoopIsCut()
        {
            // A is based on B, and B and C are based on each other: a chain from A never comes back to A.
            string xml = "<styleLibrary><styleSets><styleSet name=\"A\" basedOn=\"B\" /><styleSet name=\"B\" basedOn=\"C\" />" +
                "<styleSet name=\"C\" basedOn=\"B\" /></styleSets></styleLibrary>";
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            Exception refused = null;
            // The loads run on a background thread with a 30-second Join. A load that spins in the
            // loop fails the test instead of hanging the run, and the background flag lets the
            // process exit anyway.
            Thread thread = new Thread(() =>
            {
                // With false, the loop is accepted and cut. With true, a second library refuses
                // the same XML with InvalidOperationException. The asserts show that the cut link
                // is B's: A→B and C→B stay, and B's BasedOn becomes null.
                library.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)), false);
                refused = Record.Exception(() => new ApplicationStyleLibrary().Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)), true));
            }) { IsBackground = true };
            thread.Start();

            Assert.True(thread.Join(TimeSpan.FromSeconds(30)), "the load did not end");
            Assert.IsType<InvalidOperationException>(refused);
            Assert.Equal("B", library.StyleSets["A"].BasedOn);
            Assert.Null(library.StyleSets["B"].BasedOn);
            Assert.Equal("B", library.StyleSets["C"].BasedOn);
        }

        [Fact]
        public void ATargetComponentRemovedInACopyFromTheStyleManagerStaysInTheStyleManager()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            library.StyleSets.Add("Blue").AddTargetComponent("JobList");
            // The "Targets" suffix keeps this test's registration apart from the others.
            library.UpdateStyleManager(LibraryName + "Targets");

            ApplicationStyleLibrary copy = new ApplicationStyleLibrary();
            copy.LoadFromStyleManager(LibraryName + "Targets");
            // The change is made only on the copy, which no longer targets JobList.
            copy.StyleSets["Blue"].RemoveTargetComponent("JobList");
            Assert.Null(copy.GetTargetStyleSet("JobList"));

            // Nothing was pushed back: the style manager's library still targets the component.
            ApplicationStyleLibrary again = new ApplicationStyleLibrary();
            again.LoadFromStyleManager(LibraryName + "Targets");
            // The ?. operator turns a missing target into null, so Equal fails cleanly instead of
            // throwing a NullReferenceException.
            Assert.Equal("Blue", again.GetTargetStyleSet("JobList")?.Key);
        }

        [Fact]
        public void ACopiedResourceTakesTheColourCategoryOfItsSource()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            ColorCategory blue = library.ColorCategories.Add("Blue");
            ResourceSettings source = library.Resources.Add("Source");
            source.ColorCategory = blue;
            ResourceSettings copy = library.Resources.Add("Copy");
            // Assert.Same shows that InitializeFrom takes the very same category object, not an
            // equal copy.
            copy.InitializeFrom(source);
            Assert.Same(blue, copy.ColorCategory);
        }

        [Fact]
        public void AStyleResourceWithoutAValueLeavesTheAppearanceItsOwn()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            library.Resources.Add("Header").Appearance.BackColor = Color.Orange;
            library.UpdateStyleManager(LibraryName + "Resource");

            // The appearance is tied to the resource by library and resource name, and resolves
            // its values through the style manager.
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance { StyleLibraryName = LibraryName + "Resource", StyleResourceName = "Header" };
            Assert.Equal(Color.Orange.ToArgb(), appearance.BackColor.ToArgb());
            // The resource sets no background origin and no font name: the appearance keeps what it has without one.
            Assert.Equal(new Infragistics.Win.Appearance().ImageBackgroundOrigin, appearance.ImageBackgroundOrigin);
            // A font name the resource never sets stays null instead of being filled in.
            Assert.Null(appearance.FontData.Name);
        }

        [Fact]
        public void TheRuntimeStyleLibraryEditorIsRefusedByTheLicenceRule()
        {
            // AppStylistRuntime passes; the editor it shows (MainForm, with its style set drop down) does not
            using (AppStylistRuntime runtime = new AppStylistRuntime())
            {
                runtime.StyleLibraryName = LibraryName;
                Assert.Null(runtime.CurrentFileName);
                // The exception names UltraGroupBox as the licensed type that was refused.
                var refused = Assert.Throws<System.ComponentModel.LicenseException>(() => runtime.ShowRuntimeApplicationStylingEditor(null, "Style library"));
                Assert.Equal(typeof(Infragistics.Win.Misc.UltraGroupBox), refused.LicensedType);
                // CurrentFileName is still null, so nothing was loaded or saved before the
                // refusal.
                Assert.Null(runtime.CurrentFileName);
            }
        }

        [Fact]
        public void WhileRoleSelectionIsOnATipListsTheRolesOfTheElementUnderTheMouse()
        {
            // A thread of its own runs the messages of this form alone (not those of windows other tests left).
            string tip = null;
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { tip = RoleTipOverAProgressBar(); }
                catch (Exception e) { error = e; }
            });
            // WinForms controls need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The Join has no timeout; RoleTipOverAProgressBar stops waiting by itself after 30
            // seconds.
            thread.Join();

            Assert.Null(error);
            Assert.NotNull(tip);
            // The tip text holds tab-separated lines naming the control and the role under the
            // mouse.
            Assert.Contains("C\tUltraProgressBar", tip);
            Assert.Contains("1\tProgressBarFill", tip);
        }

        private static string RoleTipOverAProgressBar()
        {
            bool asked = false;
            // The handler allows the selection UI and records that it was asked, which the wait
            // loop below checks.
            QueryDisplayRoleUIEventHandler allow = (sender, e) => { e.CanDisplaySelectionUI = true; asked = true; };
            RoleSelectionUI.QueryDisplayRoleUI += allow;
            // Role selection is static and global, so the finally block turns it off and removes
            // the handler again.
            RoleSelectionUI.Enabled = true;
            try
            {
                using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(300, 200) })
                using (UltraProgressBar bar = new UltraProgressBar { Dock = DockStyle.Top, Height = 40, Value = 40 })
                {
                    form.Controls.Add(bar);
                    form.Show();
                    // Painted first, as a window is before a user points at it: the bar lays its elements out when it paints.
                    form.Refresh();
                    // Moves the real cursor 10 pixels in and 20 pixels down, the vertical middle
                    // of the 40-pixel bar.
                    Cursor.Position = bar.PointToScreen(new Point(10, 20));
                    // The filter takes the mouse message up once the mouse rests (on its timer's tick), then shows the tip.
                    DateTime end = DateTime.Now.AddSeconds(30);
                    string tip = null;
                    // Pumps messages until the handler has been asked and a tip is found, or until
                    // 30 seconds pass. The tip is found through the AccessibleName of any open
                    // form that mentions the control.
                    while ((!asked || tip == null) && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        tip = Application.OpenForms.Cast<Form>().Select(f => f.AccessibleName).FirstOrDefault(name => name != null && name.Contains("UltraProgressBar"));
                    }

                    return tip;
                }
            }
            finally
            {
                RoleSelectionUI.Enabled = false;
                RoleSelectionUI.QueryDisplayRoleUI -= allow;
            }
        }

        [Fact]
        public void AStyleChangedHandlerThatRemovesItselfLeavesTheNextHandlerToRun()
        {
            ApplicationStyleLibrary library = new ApplicationStyleLibrary();
            library.Load(TestDataPath("StyleLibrary.isl"));
            int calls = 0;
            StyleChangedEventHandler once = null;
            // The handler removes itself while the event is being raised. The counter added after
            // it must still run exactly once.
            once = (sender, e) => StyleManager.StyleChanged -= once;
            StyleChangedEventHandler counter = (sender, e) => calls++;
            StyleManager.StyleChanged += once;
            StyleManager.StyleChanged += counter;
            try
            {
                // This raises StyleChanged, running once and then counter.
                library.UpdateStyleManager(LibraryName);
            }
            finally
            {
                // Removing a handler that has already removed itself is harmless, so both removals
                // are safe to repeat here.
                StyleManager.StyleChanged -= once;
                StyleManager.StyleChanged -= counter;
            }

            Assert.Equal(1, calls);
        }
    }
}
