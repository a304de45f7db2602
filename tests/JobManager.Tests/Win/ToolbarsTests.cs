/*
 * Tests single toolbar tools and tool collections built by hand. It covers lookups by key, checked
 * and combo values, gallery filters and appearances saved and loaded through
 * MiscControlsTests.SaveAndLoad, and copies made by the tools' non-public copy and clone methods.
 * Several tests reach internal types, constructors and members by reflection. They create an MDI
 * menu bar and a ribbon with a null owner, and caption button appearances from an empty
 * serialization info. Change notification is checked by counting SubObjectPropChanged calls after
 * one property is set. No test shares state with another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The toolbars manager's tools. The manager itself is refused by its licence check, so its jobs are tested
    /// through the tools and the tool collections it would hold.
    /// </summary>
    public class ToolbarsTests
    {
        [Fact]
        public void AMenuHoldsItsToolsByKeyAndAMissingKeyGivesTheCollectionsError()
        {
            PopupMenuTool file = new PopupMenuTool("File");
            ButtonTool open = new ButtonTool("Open");
            // The caption keeps its ampersand as given, and the assertion below compares that raw
            // string.
            open.SharedProps.Caption = "&Open";
            file.Tools.Add(open);
            // Tools of different classes can sit in one collection, and the key lookup below gives
            // back the tool as its own type.
            file.Tools.Add(new StateButtonTool("ReadOnly"));

            Assert.Equal(2, file.Tools.Count);
            Assert.True(file.Tools.Exists("ReadOnly"));
            Assert.Equal("&Open", file.Tools["Open"].SharedProps.Caption);
            Assert.IsType<StateButtonTool>(file.Tools["ReadOnly"]);
            // A key that is not in the collection throws ArgumentException, while Exists gives a
            // bool without throwing.
            Assert.Throws<ArgumentException>(() => file.Tools["Print"]);
        }

        [Fact]
        public void AStateButtonKeepsItsCheckedStateAndAComboBoxToolGivesTheValuePicked()
        {
            StateButtonTool readOnly = new StateButtonTool("ReadOnly");
            readOnly.Checked = true;
            Assert.True(readOnly.Checked);
            readOnly.Checked = false;
            Assert.False(readOnly.Checked);

            ComboBoxTool units = new ComboBoxTool("Units");
            units.ValueList.ValueListItems.Add("mm", "Millimetre");
            units.ValueList.ValueListItems.Add("in", "Inch");
            // SelectedIndex 1 picks the second item added, so its data value "in" becomes the
            // tool's Value rather than its display text Inch.
            units.SelectedIndex = 1;
            Assert.Equal("in", units.Value);
        }

        [Fact]
        public void AGroupFiltersKeysOutsideAGalleryComeBackFromItsSavedLayout()
        {
            GalleryToolItemGroupFilter warm = new GalleryToolItemGroupFilter("Warm", new[] { "Red", "Orange" });
            // The filter is stored and restored through the shared SaveAndLoad helper, with no
            // gallery tool holding it.
            GalleryToolItemGroupFilter loaded = MiscControlsTests.SaveAndLoad(warm);

            // GetKeys is non-public, so it is reached by reflection; the loaded keys must come
            // back in their original order, Red then Orange.
            MethodInfo getKeys = typeof(GalleryToolItemGroupKeysCollection).GetMethod("GetKeys", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(new[] { "Red", "Orange" }, (string[])getKeys.Invoke(loaded.Groups, null));
        }

        [Fact]
        public void AComboBoxToolOfDropDownStyleKeepsTextTypedOutsideItsList()
        {
            ComboBoxTool units = new ComboBoxTool("Units");
            // In DropDown style the text need not match a list item: Furlong is not one, yet it
            // becomes the Value.
            units.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            units.ValueList.ValueListItems.Add("mm", "Millimetre");
            units.Text = "Furlong";
            Assert.Equal("Furlong", units.Value);
        }

        [Fact]
        public void AGalleryToolResetsItsItemsBeforeTheyWereEverRead()
        {
            PopupGalleryTool styles = new PopupGalleryTool("Styles");
            // ResetItems is called on a new tool before Items has ever been read, and the
            // collection must then be empty.
            styles.ResetItems();
            Assert.Equal(0, styles.Items.Count);
        }

        [Fact]
        public void AGalleryToolTakesTheSettingsOfAGalleryWhoseItemsWereNeverRead()
        {
            PopupGalleryTool source = new PopupGalleryTool("Styles");
            source.MaxDropDownColumns = 3;
            PopupGalleryTool copy = new PopupGalleryTool("Styles2");
            // CopyToolSettings is non-public on ToolBase and is invoked on the copy with the
            // source as its argument. The source's Items are never read, yet its
            // MaxDropDownColumns of 3 must carry over.
            typeof(ToolBase).GetMethod("CopyToolSettings", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(copy, new object[] { source });
            Assert.Equal(3, copy.MaxDropDownColumns);
        }

        [Fact]
        public void AChangedSettingOfTheMdiParentMenuBarIsReportedByTheBar()
        {
            // The menu bar type is internal, so it is found by name in the toolbars assembly and
            // built through its non-public constructor with a single null argument.
            Type barType = typeof(ToolBase).Assembly.GetType("Infragistics.Win.UltraWinToolbars.MdiParentMainMenuBar");
            UltraToolbarBase bar = (UltraToolbarBase)Activator.CreateInstance(barType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            ToolbarSettingsBase settings = (ToolbarSettingsBase)barType.GetProperty("SettingsInternal", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar, null);
            int reported = 0;
            // One change to the bar's settings must raise SubObjectPropChanged on the bar exactly
            // once.
            bar.SubObjectPropChanged += propChange => reported++;
            settings.PaddingTop = 5;
            Assert.Equal(1, reported);
        }

        [Fact]
        public void TheRibbonCaptionAreaHasNoFirstOrLastChildWithoutContextualTabGroups()
        {
            // The ribbon is built with a null owner, so it has no contextual tab groups, and
            // navigating to the first or last child of its caption area must give null.
            Ribbon ribbon = (Ribbon)Activator.CreateInstance(typeof(Ribbon), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null }, null);
            Ribbon.RibbonCaptionAreaAccessibleObject captionArea = new Ribbon.RibbonCaptionAreaAccessibleObject(ribbon);
            Assert.Null(captionArea.Navigate(AccessibleNavigation.FirstChild));
            Assert.Null(captionArea.Navigate(AccessibleNavigation.LastChild));
        }

        [Fact]
        public void AToolsHotTrackedPressedAppearanceIsSavedAndLoaded()
        {
            ButtonTool open = new ButtonTool("Open");
            // Only the hot-tracked pressed appearance is given a colour; after the save and load
            // it must still be present and red.
            open.SharedProps.AppearancesSmall.HotTrackPressedAppearance.BackColor = Color.Red;

            ToolAppearances loaded = MiscControlsTests.SaveAndLoad(open.SharedProps.AppearancesSmall);
            Assert.True(loaded.HasHotTrackPressedAppearance);
            Assert.Equal(Color.Red, loaded.HotTrackPressedAppearance.BackColor);
        }

        [Fact]
        public void ACompleteCopyOfATaskPaneToolKeepsItsTaskPaneSettings()
        {
            TaskPaneTool pane = new TaskPaneTool("Find");
            pane.HeaderCaption = "Find and replace";
            pane.ResizeMode = TaskPaneToolResizeMode.AutoSizeBothDimensions;
            // CloneTool is non-public on ToolBase. The clone must carry the task pane's own
            // caption and resize mode, which are settings of TaskPaneTool itself.
            TaskPaneTool copy = (TaskPaneTool)typeof(ToolBase).GetMethod("CloneTool", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pane, null);
            Assert.Equal("Find and replace", copy.HeaderCaption);
            Assert.Equal(TaskPaneToolResizeMode.AutoSizeBothDimensions, copy.ResizeMode);
        }

        // An appearance set where one was read before still reports its changes as the caption button's own.
        [Fact]
        public void ACaptionButtonAppearanceSetInPlaceOfOneReadBeforeReportsItsChanges()
        {
            // The appearances are built through their deserialization constructor, with an empty
            // SerializationInfo and a default StreamingContext.
            CaptionButtonAppearances buttons = (CaptionButtonAppearances)Activator.CreateInstance(typeof(CaptionButtonAppearances), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { new SerializationInfo(typeof(CaptionButtonAppearances), new FormatterConverter()), new StreamingContext() }, null);
            // Appearance is read once here, before a new one is assigned in its place.
            Assert.NotNull(buttons.Appearance);
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            buttons.Appearance = appearance;
            int changes = 0;
            // The handler is attached after the assignment, so only the later BackColor change is
            // counted, and it must be counted once.
            buttons.SubObjectPropChanged += change => changes++;

            appearance.BackColor = Color.Red;
            Assert.Equal(1, changes);
        }
    }
}
