/*
 * Checks that several controls' settings objects keep their state, mostly by passing each one
 * through SaveAndLoad (a binary formatter round trip in memory) and comparing the loaded copy with
 * what was set. Objects whose constructors are not public are created by reflection and then used
 * like any other object. The navigation bar tests build a small tree of locations and read it back
 * by key, index, parent and full path. Other tests check what Reset leaves behind and what
 * ShouldSerialize reports afterwards.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The Misc controls: the navigation bar's path, through the locations it holds, the tile panel's tile collection,
    /// and the validator's settings saved and loaded (the controls themselves are refused by their licence check).
    /// </summary>
    public class MiscControlsTests
    {
        /// <summary>
        /// Writes the value with a BinaryFormatter into a MemoryStream and reads a new object back
        /// from the same stream. SmallControlsTests also calls it. If the value cannot be
        /// serialized, Serialize throws and the calling test fails.
        /// </summary>
        internal static T SaveAndLoad<T>(T value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // Serialize leaves the stream positioned at its end, and Deserialize reads from
                // the current position, so the stream must be rewound first.
                stream.Position = 0;
                // The cast expects the loaded object to have the same type T that was saved.
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void ANotificationsSystemSoundIsSavedAndLoadedByItsName()
        {
            // The sound is set by its string name, and that name is checked both on the live
            // object and on the copy loaded after the round trip.
            NotificationSettings settings = new NotificationSettings { SoundAsString = "Hand" };

            Assert.Equal("Hand", settings.SoundAsString);
            Assert.Equal("Hand", SaveAndLoad(settings).SoundAsString);
        }

        [Fact]
        public void AValidationGroupKeepsItsKeyWhenSavedAndLoaded()
        {
            Assert.Equal("Required", SaveAndLoad(new ValidationGroup("Required")).Key);
        }

        [Fact]
        public void ALocationOfAPathIsFoundByKeyAndGivesItsPath()
        {
            // The tree is Desktop, then C: and D: under it, then Jobs, 4711 and JobTemp under C:.
            // The first argument of Add is the key used for lookups by index below, and the
            // optional second argument is the text the full path shows.
            UltraNavigationBarLocation desktop = new UltraNavigationBarLocation("Desktop");
            UltraNavigationBarLocation drive = desktop.Locations.Add("C", "C:");
            desktop.Locations.Add("D", "D:");
            UltraNavigationBarLocation jobs = drive.Locations.Add("Jobs");
            jobs.Locations.Add("4711").Locations.Add("JobTemp");

            // Each string indexer looks up a direct child by key, so this chain walks the tree one
            // level at a time.
            UltraNavigationBarLocation temp = desktop.Locations["C"].Locations["Jobs"].Locations["4711"].Locations["JobTemp"];
            // Count covers direct children only, so it is 2 (the two drives) even though deeper
            // locations exist.
            Assert.Equal(2, desktop.Locations.Count);
            // JobTemp's parent is 4711, and 4711's parent is Jobs, so two steps up reach the same
            // object that Add returned.
            Assert.Same(jobs, temp.Parent.Parent);
            Assert.Equal(@"Desktop\C:\Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.AllAncestors));

            // A location whose text is not in the path ends the path below it.
            drive.IncludeTextInFullPath = false;
            // EditMode leaves out the drive and everything above it, so the path starts at Jobs.
            // AllAncestors on the next line still lists every ancestor, Desktop included.
            Assert.Equal(@"Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.EditMode));
            Assert.Equal(@"Desktop\C:\Jobs\4711\JobTemp", temp.GetFullPath(FullPathFormat.AllAncestors));
        }

        [Fact]
        public void LocationsAreSortedByText()
        {
            UltraNavigationBarLocation desktop = new UltraNavigationBarLocation("Desktop");
            desktop.Locations.Add("D", "D:");
            desktop.Locations.Add("C", "C:");

            // Sorts in place by text, so C: comes before D: even though D was added first.
            desktop.Locations.Sort(System.Windows.Forms.SortOrder.Ascending);

            Assert.Equal(new[] { "C:", "D:" }, new[] { desktop.Locations[0].Text, desktop.Locations[1].Text });
            // Index follows the sorted order, so D, which was added first, now sits at 1.
            Assert.Equal(1, desktop.Locations["D"].Index);
        }

        // An appearance set where one was read before still reports its changes as the settings' own.
        [Fact]
        public void AnAppearanceSetInPlaceOfOneReadBeforeReportsItsChanges()
        {
            UltraNavigationBarLocationSettings settings = new UltraNavigationBarLocation("Desktop").Settings;
            // Reading Appearance gives a non-null object, so the assignment below replaces an
            // existing appearance rather than filling an empty slot.
            Assert.NotNull(settings.Appearance);
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            settings.Appearance = appearance;
            int changes = 0;
            // The handler is attached after the assignment, so only the colour change below is
            // counted.
            settings.SubObjectPropChanged += change => changes++;

            appearance.BackColor = System.Drawing.Color.Red;
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ATileCollectionKeepsItsTagThroughSaveAndLoad()
        {
            // The one-argument constructor used here is non-public, so Activator is given
            // NonPublic binding flags and passed null as the single argument.
            TileCollection tiles = (TileCollection)System.Activator.CreateInstance(typeof(TileCollection),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { null }, null);
            tiles.Tag = "Job 4711";

            Assert.Equal("Job 4711", SaveAndLoad(tiles).Tag);
        }

        [Fact]
        public void AZoomResetWithARaisedMinimumBringsTheZoomFactorBackToOne()
        {
            // The true argument lets Activator use a non-public parameterless constructor.
            ZoomProperties zoom = (ZoomProperties)System.Activator.CreateInstance(typeof(ZoomProperties), true);
            zoom.MinZoomFactor = 4f;
            // Raising the minimum to 4 pulls the zoom factor up to 4 as well.
            Assert.Equal(4f, zoom.ZoomFactor);

            zoom.Reset();
            Assert.Equal(1f, zoom.MinZoomFactor);
            Assert.Equal(1f, zoom.ZoomFactor);
            // After Reset both values are back at 1, so nothing differs from the defaults and
            // ShouldSerialize is false.
            Assert.False(zoom.ShouldSerialize());
        }

        [Fact]
        public void AListViewsTilesKeepTheirNullTextWhenSavedAndLoaded()
        {
            UltraListViewTilesSettings tiles = new UltraListViewTilesSettings { NullText = "(none)" };

            // Setting NullText makes the settings differ from their defaults, so ShouldSerialize
            // is already true before the round trip.
            Assert.True(tiles.ShouldSerialize());
            Assert.Equal("(none)", SaveAndLoad(tiles).NullText);
        }

        [Fact]
        public void AListViewsDetailsHideTheirHeadersApartFromTheSortIndicatorsAndResetTheHeadersBorder()
        {
            UltraListViewDetailsSettings details = new UltraListViewDetailsSettings { ColumnHeadersVisible = false, ColumnHeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted };

            // Hiding the column headers leaves ColumnsShowSortIndicators true.
            Assert.True(details.ColumnsShowSortIndicators);
            Assert.False(SaveAndLoad(details).ColumnHeadersVisible);

            // Reset restores both the visible headers and the Default border style that was
            // changed to Dotted.
            details.Reset();
            Assert.True(details.ColumnHeadersVisible);
            Assert.Equal(Infragistics.Win.UIElementBorderStyle.Default, details.ColumnHeaderBorderStyle);
        }
    }
}
