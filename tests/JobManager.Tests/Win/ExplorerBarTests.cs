/*
 * Exercises explorer bar groups and items without the control. The tests cover building groups and
 * items by key, expanding and collapsing, saving and loading a group's appearances and an item's
 * settings, and cloning a group's margins. They also check change notification for an item
 * inserted through the non-generic IList.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinExplorerBar;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The explorer bar's groups and items. The control itself is refused by its licence check, so its jobs are
    /// tested through the groups, items and their collections it would hold.
    /// </summary>
    public class ExplorerBarTests
    {
        [Fact]
        public void GroupsHoldTheirItemsByKeyAndExpandAndCollapse()
        {
            UltraExplorerBarGroupsCollection groups = new UltraExplorerBarGroupsCollection(null);
            // Add takes the key first and the display text second, so lookups by key use "Jobs" or
            // "Run" while Text holds the longer string.
            UltraExplorerBarGroup jobs = groups.Add("Jobs", "Jobs");
            jobs.Items.Add("Run", "Run job");
            jobs.Items.Add("Stop", "Stop job");
            UltraExplorerBarGroup files = groups.Add("Files", "Files");
            files.Items.Add("Open", "Open file");

            Assert.Equal(2, groups.Count);
            Assert.Same(files, groups["Files"]);
            // Items keep the order they were added in, and each points back to the group that
            // holds it.
            Assert.Equal(new[] { "Run", "Stop" }, new[] { jobs.Items[0].Key, jobs.Items[1].Key });
            Assert.Equal("Run job", jobs.Items["Run"].Text);
            Assert.Same(jobs, jobs.Items["Stop"].Group);

            jobs.Expanded = false;
            Assert.False(jobs.Expanded);
            jobs.Expanded = true;
            Assert.True(jobs.Expanded);
        }

        [Fact]
        public void AGroupsHotTrackAppearanceIsSavedAndLoaded()
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup("Jobs");
            group.Settings.AppearancesSmall.HotTrackAppearance.ForeColor = Color.Red;

            // Only the small appearances object is saved and loaded here, not the whole group.
            UltraExplorerBarGroupAppearances loaded = MiscControlsTests.SaveAndLoad(group.Settings.AppearancesSmall);

            Assert.Equal(Color.Red, loaded.HotTrackAppearance.ForeColor);
        }

        [Fact]
        public void AnItemsSeparatorStyleIsSavedAndLoaded()
        {
            UltraExplorerBarItem item = new UltraExplorerBarItem("Line");
            item.Settings.SeparatorStyle = SeparatorStyle.Vertical;

            Assert.Equal(SeparatorStyle.Vertical, MiscControlsTests.SaveAndLoad(item.Settings).SeparatorStyle);
        }

        [Fact]
        public void AClonedGroupHasItsOwnItemAreaMargins()
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup("Jobs");
            group.Settings.ItemAreaOuterMargins.Left = 5;

            // Changing the copy's margin to 9 must leave the original at 5, so the copy must hold
            // its own margins rather than share the original's.
            UltraExplorerBarGroup copy = group.Clone();
            copy.Settings.ItemAreaOuterMargins.Left = 9;

            Assert.Equal(5, group.Settings.ItemAreaOuterMargins.Left);
        }

        [Fact]
        public void AnItemInsertedThroughIListReportsItsChangesToTheCollection()
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroupsCollection(null).Add("Jobs");
            UltraExplorerBarItem item = new UltraExplorerBarItem("Run");
            ((IList)group.Items).Insert(0, item);
            int changes = 0;
            // The handler is attached only after the insert, so any change counted comes from
            // setting Text. This shows an item inserted through IList is hooked up for
            // notifications just like one added by key.
            group.Items.SubObjectPropChanged += change => changes++;

            item.Text = "Run job";

            Assert.Same(item, group.Items["Run"]);
            Assert.True(changes > 0);
        }
    }
}
