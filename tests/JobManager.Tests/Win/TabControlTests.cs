/*
 * Tests the tab collection, the tab manager that lays out and selects tabs, the elements it draws
 * for tabs, a page's painting and the reset of tab settings. Each manager test builds a TabInfo,
 * gives it new TabSettings and a Form as its associated control, then adds tabs. The layout tests
 * also show the form with an UltraScrollBar, whose UIElement is the parent of the tab area. They
 * set the area's Rect before VerifyChildElements(true), and only then does GetUIElement read a
 * tab's element. No state is shared between tests, and each one disposes its form and host when it
 * leaves its using blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The tab control's tabs with their pages, handed to the tab manager that lays them out and selects them. The
    /// control itself is refused by its licence check, so its jobs are tested through its tabs collection, its page
    /// controls and the tab manager.
    /// </summary>
    public class TabControlTests
    {
        [Fact]
        public void TabsHoldTheirPagesAndAreSelectedByKeyAndByClickWithTheSelectionEvents()
        {
            // The collection is made with a null owner, so it stands alone; each tab is given the
            // same string twice, so the key lookups below and the Text check agree on the same
            // names.
            UltraTabsCollection tabs = new UltraTabsCollection(null);
            tabs.AddRange(new[] { new UltraTab("Compare", "Compare"), new UltraTab("CB Settings", "CB Settings"), new UltraTab("CB Config", "CB Config") });
            UltraTabPageControl configPage = new UltraTabPageControl();
            tabs[0].TabPage = new UltraTabPageControl();
            tabs[1].TabPage = new UltraTabPageControl();
            // Only the third tab's page is kept in a variable, so its identity can be checked by
            // reference through the key lookup.
            tabs[2].TabPage = configPage;

            Assert.Equal(new[] { "Compare", "CB Settings", "CB Config" }, new[] { tabs[0].Text, tabs[1].Text, tabs[2].Text });
            Assert.Same(tabs[2], tabs["CB Config"]);
            Assert.Same(configPage, tabs["CB Config"].TabPage);
            // An unknown key throws ArgumentException rather than giving null.
            Assert.Throws<ArgumentException>(() => tabs["Missing"]);

            using (Form form = new Form())
            {
                TabInfo manager = new TabInfo();
                manager.Settings = new TabSettings();
                // The manager's tabs are the same UltraTab objects as the collection's, so the
                // selection results below can be compared by reference with tabs[...].
                manager.AssociatedControl = form;
                foreach (UltraTab tab in tabs)
                    manager.Tabs.Add(tab);

                List<string> events = new List<string>();
                // Each event records the tab's key, so the expected list checks both the order,
                // Changing before Changed, and which tab each event was about.
                manager.SelectedTabItemChanging += (s, e) => events.Add("Changing " + ((UltraTab)e.TabItem).Key);
                manager.SelectedTabItemChanged += (s, e) => events.Add("Changed " + ((UltraTab)e.TabItem).Key);

                // Setting the selected item directly must raise exactly one Changing and one
                // Changed event for the new tab.
                manager.SelectedTabItem = tabs["CB Settings"];
                Assert.Same(tabs["CB Settings"], manager.SelectedTabItem);
                Assert.Equal(new[] { "Changing CB Settings", "Changed CB Settings" }, events);

                // A left mouse down on a tab's element hands the tab to the manager's click handler.
                events.Clear();
                // TabClick is non-public on TabManager, so it is found by reflection and invoked
                // with the tab as its one argument; it must select the tab and raise the same pair
                // of events as setting SelectedTabItem.
                typeof(TabManager).GetMethod("TabClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { tabs["CB Config"] });

                Assert.Same(tabs["CB Config"], manager.SelectedTabItem);
                Assert.Equal(new[] { "Changing CB Config", "Changed CB Config" }, events);
            }
        }

        [Fact]
        public void ATabOfTheTabControlsDefaultStyleIsDrawnWithARaisedBorder()
        {
            using (Form form = new Form())
            using (UltraScrollBar host = new UltraScrollBar())
            {
                form.Controls.Add(host);
                // The form is shown and the host sized before the tab area is made from the host's
                // UIElement.
                form.Show();
                host.Bounds = new System.Drawing.Rectangle(0, 0, 300, 30);

                // The tab control hands its tab manager the PropertyPage style when its own style is left at default.
                TabInfo manager = new TabInfo();
                manager.Settings = new TabSettings { TabStyle = TabStyle.PropertyPage };
                manager.AssociatedControl = form;
                UltraTab tab = new UltraTabsCollection(null).Add("Compare", "Compare");
                manager.Tabs.Add(tab);
                // AvailableSize matches the tab area's Rect set below, 300 by 30, which is the
                // space the one tab is laid out in.
                manager.AvailableSize = new System.Drawing.Size(300, 30);

                // The tab area the manager lays out in its host's element holds an element per tab in view.
                UIElement tabArea = manager.CreateTabAreaUIElement(host.UIElement);
                tabArea.Rect = new System.Drawing.Rectangle(0, 0, 300, 30);
                // The assertion reads the tab's element, which is looked up only after this call
                // has built the area's children.
                tabArea.VerifyChildElements(true);

                // With the PropertyPage style, the element of the single tab must have a Raised
                // border.
                Assert.Equal(UIElementBorderStyle.Raised, manager.GetUIElement(tab).BorderStyle);
            }
        }

        [Fact]
        public void ATabMovedWithNoRelativeTabGoesToTheBeginning()
        {
            using (Form form = new Form())
            {
                TabInfo manager = new TabInfo();
                manager.Settings = new TabSettings();
                manager.AssociatedControl = form;
                UltraTabsCollection tabs = new UltraTabsCollection(null);
                foreach (string key in new[] { "Compare", "CB Settings", "CB Config" })
                    manager.Tabs.Add(tabs.Add(key, key));

                // A null relative tab with Before moves CB Config to index 0, and Compare and CB
                // Settings each shift up by one; MoveTabItem must return true for this move.
                Assert.True(manager.MoveTabItem(tabs["CB Config"], null, RelativePosition.Before));

                // The order is read from the manager's Tabs, and the objects are compared by
                // reference.
                Assert.Equal(new object[] { tabs["CB Config"], tabs["Compare"], tabs["CB Settings"] }, new object[] { manager.Tabs[0], manager.Tabs[1], manager.Tabs[2] });
            }
        }

        // The tab's element, of the state buttons style and of the others, releases its caption's element with itself.
        [Theory]
        [InlineData(TabStyle.Default)]
        [InlineData(TabStyle.StateButtons)]
        public void ADisposedTabElementDisposesItsChildElements(TabStyle style)
        {
            // This uses the same setup as the PropertyPage test, with the style taken from the
            // theory's data, so Default and StateButtons each build their own kind of tab element.
            using (Form form = new Form())
            using (UltraScrollBar host = new UltraScrollBar())
            {
                form.Controls.Add(host);
                form.Show();
                host.Bounds = new System.Drawing.Rectangle(0, 0, 300, 30);

                TabInfo manager = new TabInfo();
                manager.Settings = new TabSettings { TabStyle = style };
                manager.AssociatedControl = form;
                UltraTab tab = new UltraTabsCollection(null).Add("Compare", "Compare");
                manager.Tabs.Add(tab);
                manager.AvailableSize = new System.Drawing.Size(300, 30);
                UIElement tabArea = manager.CreateTabAreaUIElement(host.UIElement);
                tabArea.Rect = new System.Drawing.Rectangle(0, 0, 300, 30);
                tabArea.VerifyChildElements(true);

                UIElement tabElement = manager.GetUIElement(tab);
                // The tab element's first child is taken as its caption. It is read before Dispose
                // so that the reference is still held after the parent is released.
                UIElement caption = tabElement.ChildElements[0];
                tabElement.Dispose();

                Assert.True(caption.Disposed);
            }
        }

        // A Paint handler attached to a page is called when the page repaints.
        [Fact]
        public void APagesPaintHandlerIsCalledWhenThePageRepaints()
        {
            using (Form form = new Form())
            using (UltraTabPageControl page = new UltraTabPageControl())
            {
                form.Controls.Add(page);
                form.Show();
                int painted = 0;
                // The handler only counts Paint calls. Refresh invalidates the page and paints it
                // at once, so exactly one call is expected.
                page.Paint += (s, e) => painted++;

                page.Refresh();

                Assert.Equal(1, painted);
            }
        }

        [Fact]
        public void ResetRestoresTheTabHeightScaleImagesAndMaximumTabWidth()
        {
            // Each value set here differs from what Reset restores: TabHeight goes from 30 to -1,
            // ScaleImages from Always to OnlyWhenNeeded, and MaxTabWidth from 120 to 0.
            TabSettings settings = new TabSettings { TabHeight = 30, ScaleImages = ScaleImage.Always, MaxTabWidth = 120 };

            settings.Reset();

            Assert.Equal(new object[] { -1, ScaleImage.OnlyWhenNeeded, 0 }, new object[] { settings.TabHeight, settings.ScaleImages, settings.MaxTabWidth });
        }
    }
}
