/*
 * Tests the library's embeddable editors outside any grid. A scroll bar on a shown form hosts each
 * editor's element, and a small owner subclass supplies the value, control, mask, format, range
 * and checked-list settings. Each test enters edit mode on that element and drives it by setting
 * text, raising the owner's key events or sending mouse messages. It then reads the editor's
 * value, validity or drawn pixels and exits edit mode. Later tests use reflection to reach
 * non-public drop-down, message-filter and handle members, and check scroll bar layout and
 * time-zone data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The library's controls and editors drawn, and an editor put in edit mode over an owner's value: the text,
    /// combo, masked and date editors take the owner's value, and the control container editor edits it in its
    /// editing control. The editors are drawn in a scroll bar's control element.
    /// </summary>
    public class EditModeTests
    {
        // The library's default owner with the control and the value, which it leaves to the owner that uses it (a value
        // that must be given).
        private class Owner : DefaultEditorOwner
        {
            /// <summary>
            /// Public fields the tests set after construction; the overrides below return them
            /// unchanged for every owner context.
            /// </summary>
            public Control Control;
            public object Value;
            public EditorCheckedListSettings CheckedList;
            public Owner(DefaultEditorOwnerSettings settings) : base(settings) { }
            public override Control GetControl(object ownerContext) { return this.Control; }
            public override object GetValue(object ownerContext) { return this.Value; }
            public override EditorCheckedListSettings GetCheckedListSettings(object ownerContext) { return this.CheckedList; }
            /// <summary>
            /// Answers false for every context, whatever the value.
            /// </summary>
            public override bool IsNullable(object ownerContext) { return false; }
        }

        /// <summary>
        /// Only the mask differs between callers, and null means no mask. IncludeLiterals keeps the
        /// mask's literal characters in displayed text, so "###-##" shows 98765 as "987-65".
        /// </summary>
        private static Owner OwnerOf(Control control, object value, string mask = null)
        {
            DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
            settings.MaskInput = mask;
            settings.MaskDisplayMode = MaskMode.IncludeLiterals;
            return new Owner(settings) { Control = control, Value = value };
        }

        /// <summary>
        /// DataType is taken from the value's runtime type, so value cannot be null. The invariant
        /// culture fixes '.' as the decimal separator, so "0.00" formats 3.14159 as "3.14" on any
        /// machine.
        /// </summary>
        private static Owner FormattedOwnerOf(Control control, object value, string format, object min, object max)
        {
            DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
            settings.DataType = value.GetType();
            settings.Format = format;
            settings.FormatProvider = System.Globalization.CultureInfo.InvariantCulture;
            settings.MinValue = min;
            settings.MaxValue = max;
            return new Owner(settings) { Control = control, Value = value };
        }

        private static Bitmap Draw(UIElement element)
        {
            // The caller owns the returned bitmap and must dispose it. Anything the element draws
            // outside 200×40 is clipped.
            Bitmap bitmap = new Bitmap(200, 40);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                element.Draw(graphics, element.Rect, false, AlphaBlendMode.Standard);
            return bitmap;
        }

        private static EmbeddableUIElementBase ElementOf(EmbeddableEditorBase editor, Owner owner, UltraScrollBar host)
        {
            // The element is parented to the scroll bar's main element and placed at the origin at
            // 150×20. Callers needing another size, as the track bar test does, reset Rect
            // afterwards.
            EmbeddableUIElementBase element = editor.GetEmbeddableElement(host.UIElement, owner, null, true, true, true, false, null);
            element.Rect = new Rectangle(0, 0, 150, 20);

            // The element draws before it is edited.
            Draw(element).Dispose();
            return element;
        }

        private static bool HasPixel(Bitmap bitmap, Rectangle rect, Color color)
        {
            // Compares by ToArgb, so a system colour matches any pixel with the same ARGB. The
            // search returns at the first hit and gives false for an empty rect; rect must lie
            // inside the bitmap for GetPixel.
            for (int x = rect.Left; x < rect.Right; x++)
                for (int y = rect.Top; y < rect.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        private static void AddDisplayChars(UIElement element, List<DisplayCharUIElement> chars)
        {
            // Descends into every child, display characters included, so characters nested at any
            // depth are found, in tree order rather than screen order.
            foreach (UIElement child in element.ChildElements)
            {
                if (child is DisplayCharUIElement)
                    chars.Add((DisplayCharUIElement)child);
                AddDisplayChars(child, chars);
            }
        }

        private static UltraScrollBar ScrollBarOn(Form form)
        {
            // A horizontal 200×20 bar with Value 40 and Maximum 100. Showing the form here means
            // every test using this helper runs with a visible form and created handles.
            UltraScrollBar scrollBar = new UltraScrollBar();
            scrollBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
            scrollBar.Bounds = new Rectangle(0, 0, 200, 20);
            scrollBar.Maximum = 100;
            scrollBar.Value = 40;
            form.Controls.Add(scrollBar);
            form.Show();
            return scrollBar;
        }

        [Fact]
        public void AScrollBarDrawsItsButtonsAndArrowsAndAnEditorItsBackAndText()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                using (Bitmap bitmap = new Bitmap(200, 20))
                {
                    Rectangle bar = new Rectangle(0, 0, 200, 20);
                    scrollBar.DrawToBitmap(bitmap, bar);
                    // Both colours must appear somewhere in the bar, for the faces and for the
                    // arrow glyphs.
                    Assert.True(HasPixel(bitmap, bar, SystemColors.Control));
                    Assert.True(HasPixel(bitmap, bar, SystemColors.ControlText));
                }

                ValueList parts = new ValueList();
                parts.ValueListItems.Add(9301, "9301 Housing");
                parts.ValueListItems.Add(9302, "9302 Cover");
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.ValueList = parts;
                EditorWithCombo combo = new EditorWithCombo();
                // ElementOf draws the combo's element once; this second drawing is the one whose
                // pixels are checked.
                using (Bitmap bitmap = Draw(ElementOf(combo, new Owner(settings) { Control = scrollBar, Value = 9302 }, scrollBar)))
                {
                    // A region inside the 150×20 element, from (2, 2) to (122, 18), which must
                    // contain both the window background and the window text colours.
                    Rectangle text = new Rectangle(2, 2, 120, 16);
                    Assert.True(HasPixel(bitmap, text, SystemColors.Window));
                    Assert.True(HasPixel(bitmap, text, SystemColors.WindowText));
                }
            }
        }

        [Fact]
        public void AMaskedEditorInEditModeShowsItsValuesText()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                EditorWithMask masked = new EditorWithMask();
                EmbeddableUIElementBase element = ElementOf(masked, OwnerOf(scrollBar, 98765, "###-##"), scrollBar);
                Assert.True(masked.EnterEditMode(element));
                // Drawing after EnterEditMode builds the character elements that are collected
                // below.
                Draw(element).Dispose();

                // The characters the element draws, from left to right.
                List<DisplayCharUIElement> chars = new List<DisplayCharUIElement>();
                AddDisplayChars(element, chars);
                // Sorting by X gives the order on screen. Shown with literals, 98765 reads
                // "987-65", while Value stays the int 98765 without the dash.
                chars.Sort((a, b) => a.Rect.X.CompareTo(b.Rect.X));
                StringBuilder shown = new StringBuilder();
                foreach (DisplayCharUIElement charElement in chars)
                    shown.Append(charElement.DisplayChar.Char);
                Assert.Equal("987-65", shown.ToString());
                Assert.Equal(98765, masked.Value);
                Assert.True(masked.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void AMaskedEditorShowsAValueByTheOwnersMask()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                EditorWithMask masked = new EditorWithMask();
                Assert.Equal("987-65", masked.DataValueToText(98765, OwnerOf(scrollBar, 98765, "###-##"), null));
                Assert.Equal("AB-12", masked.DataValueToText("AB12", OwnerOf(scrollBar, "AB12", ">AA-##"), null));
            }
        }

        [Fact]
        public void AMaskedEditorTakesTheKeysItsOwnerHandsOnAndRefusesACharacterItsMaskRefuses()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                Owner owner = OwnerOf(scrollBar, "12345", "###-##");
                EditorWithMask masked = new EditorWithMask();
                Assert.True(masked.EnterEditMode(ElementOf(masked, owner, scrollBar)));

                // End then Back clears the last digit place of "123-45". The x is refused for that
                // place, so IsValid is false while it stays empty. The 9 then fills it, and Value
                // is the string "12349" because the owner's value was a string.
                owner.RaiseKeyDown(new KeyEventArgs(Keys.End));
                owner.RaiseKeyDown(new KeyEventArgs(Keys.Back));
                owner.RaiseKeyPress(new KeyPressEventArgs('x'));
                Assert.False(masked.IsValid);
                owner.RaiseKeyPress(new KeyPressEventArgs('9'));
                Assert.Equal("12349", masked.Value);
                Assert.True(masked.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void AMaskedEditorWrapsASpinPastItsSectionsLimitAndTabsToTheNextSectionAsItsSettingsSay()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                Owner owner = OwnerOf(scrollBar, "9912", "nn-nn");
                EditorWithMask masked = new EditorWithMask();
                // With WrapCurrentSection, a spin past a section's limit wraps within that section
                // instead of stopping. With NextSection, Tab moves to the following section
                // instead of leaving the editor.
                masked.SpinWrapBehavior = SpinWrapBehavior.WrapCurrentSection;
                masked.TabNavigation = MaskedEditTabNavigation.NextSection;
                Assert.True(masked.EnterEditMode(ElementOf(masked, owner, scrollBar)));

                owner.RaiseKeyDown(new KeyEventArgs(Keys.Home));
                // Home puts the caret in the first section, 99, so Up passes its limit and wraps
                // round; Value then reads "012".
                owner.RaiseKeyDown(new KeyEventArgs(Keys.Up));
                Assert.Equal("012", masked.Value);
                owner.RaiseKeyDown(new KeyEventArgs(Keys.Tab));
                // Tab moves into the second section of "nn-nn", the last one, so the
                // LastEditSection flag is set. The and-mask tests that one flag regardless of the
                // other state bits.
                Assert.Equal(MaskedEditState.LastEditSection, masked.CurrentState & MaskedEditState.LastEditSection);
                Assert.True(masked.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void AnEditorTakesTheOwnersValueInEditModeAndTheContainerEditsItInItsControl()
        {
            using (Form form = new Form())
            using (TextBox editingControl = new TextBox())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                // One owner holding "abc" with no mask serves the text, combo and container
                // editors in turn. Each exits edit mode before the next enters on a fresh element.
                Owner owner = OwnerOf(scrollBar, "abc");

                EditorWithText text = new EditorWithText();
                Assert.True(text.EnterEditMode(ElementOf(text, owner, scrollBar)));
                Assert.Equal("abc", text.Value);
                Assert.Equal("abc", text.DataValueToText("abc", owner, null));
                text.SelectAll();
                Assert.Equal("abc", text.SelectedText);
                text.SelectionStart = 1;
                text.SelectionLength = 1;
                // Replacing the one-character selection at index 1 turns "abc" into "axc", and
                // Value follows the text before exit.
                text.SelectedText = "x";
                Assert.Equal("axc", text.Value);
                Assert.True(text.ExitEditMode(true, true));

                EditorWithCombo combo = new EditorWithCombo();
                Assert.True(combo.EnterEditMode(ElementOf(combo, owner, scrollBar)));
                Assert.Equal("abc", combo.Value);
                Assert.True(combo.ExitEditMode(true, true));

                EditorWithMask masked = new EditorWithMask();
                Assert.True(masked.EnterEditMode(ElementOf(masked, OwnerOf(scrollBar, "12345", "###-##"), scrollBar)));
                Assert.Equal("12345", masked.Value);
                Assert.True(masked.ExitEditMode(true, true));

                DateTimeEditor dates = new DateTimeEditor();
                // The owner sets no mask, and the date editor takes the DateTime itself as its
                // value.
                Assert.True(dates.EnterEditMode(ElementOf(dates, OwnerOf(scrollBar, new DateTime(2026, 1, 5)), scrollBar)));
                Assert.Equal(new DateTime(2026, 1, 5), dates.Value);
                Assert.True(dates.ExitEditMode(true, true));

                ControlContainerEditor container = new ControlContainerEditor();
                // The container edits through the given TextBox: the owner's text is loaded into
                // it, and a change made in the TextBox is read back as Value.
                container.EditingControl = editingControl;
                Assert.True(container.EnterEditMode(ElementOf(container, owner, scrollBar)));
                Assert.Equal("abc", editingControl.Text);
                Assert.True(editingControl.Visible);
                editingControl.Text = "xyz";
                Assert.Equal("xyz", container.Value);
                Assert.True(container.ExitEditMode(true, true));
                Assert.False(container.IsInEditMode);
            }
        }

        [Fact]
        public void EditorsShowTheValueByFormatParseTypedTextAndRefuseWhatTheyRefuse()
        {
            using (Form form = new Form())
            {
                form.Show();

                UltraScrollBar host = ScrollBarOn(form);

                // A number by the owner's format; typed text parsed back to the owner's type; a non-number refused.
                Owner numberOwner = FormattedOwnerOf(host, 3.14159, "0.00", null, null);
                EditorWithText text = new EditorWithText();
                // The owner's "0.00" format and invariant culture turn 3.14159 into "3.14".
                Assert.Equal("3.14", text.DataValueToText(3.14159, numberOwner, null, true));
                Assert.True(text.EnterEditMode(ElementOf(text, numberOwner, host)));
                text.TextBox.Text = "2.5";
                Assert.True(text.IsValid);
                // Editor-to-owner conversion parses "2.5" to the owner's DataType, double, so the
                // result equals 2.5 as a double, not a string. "abc" cannot parse, so IsValid
                // turns false.
                Assert.Equal(2.5, text.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, numberOwner, null));
                text.TextBox.Text = "abc";
                Assert.False(text.IsValid);
                Assert.True(text.ExitEditMode(true, true));

                // A number above the owner's maximum is refused, one inside its range taken.
                Owner rangeOwner = FormattedOwnerOf(host, 42, null, 0, 100);
                EditorWithText range = new EditorWithText();
                Assert.True(range.EnterEditMode(ElementOf(range, rangeOwner, host)));
                range.TextBox.Text = "420";
                Assert.False(range.IsValid);
                range.TextBox.Text = "42";
                Assert.True(range.IsValid);
                Assert.True(range.ExitEditMode(true, true));

                // A date by its format.
                Owner dateOwner = FormattedOwnerOf(host, new DateTime(2026, 1, 5), "yyyy-MM-dd", null, null);
                // yyyy-MM-dd under the invariant culture writes 5 January 2026 as "2026-01-05".
                Assert.Equal("2026-01-05", new DateTimeEditor().DataValueToText(new DateTime(2026, 1, 5), dateOwner, null, true));
            }
        }

        [Fact]
        public void ATimeZoneEditorShowsAZoneByItsNameTakesATypedNameAndRefusesANameOfNoZone()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                TimeZoneEditor zones = new TimeZoneEditor();
                // The editor's own value list holds the zones, each item's DataValue a
                // TimeZoneInfo. At least two items are needed to compare the first with the last.
                ValueListItemsCollection items = zones.InternalValueList.ValueListItems;
                Assert.True(items.Count > 1);
                Infragistics.Win.TimeZoneInfo first = (Infragistics.Win.TimeZoneInfo)items[0].DataValue;
                Infragistics.Win.TimeZoneInfo last = (Infragistics.Win.TimeZoneInfo)items[items.Count - 1].DataValue;

                // The list runs from the westernmost zone (the registry's bias, UTC = local + bias, is largest).
                Assert.True(first.UtcOffset >= last.UtcOffset);

                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.DataType = typeof(Infragistics.Win.TimeZoneInfo);
                Owner owner = new Owner(settings) { Control = host, Value = first };
                // Outside edit mode, a zone's text is its DisplayName.
                Assert.Equal(first.DisplayName, zones.DataValueToText(first, owner, null));

                Assert.True(zones.EnterEditMode(ElementOf(zones, owner, host)));
                Assert.Equal(first.DisplayName, zones.TextBox.Text);
                // Typing a zone's display name selects that very item's object, so Assert.Same
                // checks identity. A name that matches no item makes the editor invalid.
                zones.TextBox.Text = last.DisplayName;
                Assert.True(zones.IsValid);
                Assert.Same(last, zones.Value);
                zones.TextBox.Text = "Atlantis Standard Time";
                Assert.False(zones.IsValid);
                Assert.True(zones.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void ATrackBarEditorShowsTheValueByItsThumbAndTextTakesTypedTextAndKeysAndRefusesAValuePastItsRange()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                // An int value of 3 with a range of 0 to 20.
                Owner owner = FormattedOwnerOf(host, 3, null, 0, 20);
                TrackBarEditor trackBar = new TrackBarEditor();
                EmbeddableUIElementBase element = ElementOf(trackBar, owner, host);
                // ElementOf drew the element at 20 high; it is made 40 high here before edit mode
                // to give the track and thumb room.
                element.Rect = new Rectangle(0, 0, 150, 40);
                Assert.True(trackBar.EnterEditMode(element));

                // The thumb's centre stands at the value's point of the track, three twentieths along it.
                element.VerifyChildElements();
                Rectangle area = ((TrackBarEmbeddableUIElement)element).EffectiveTrackArea;
                UIElement thumb = element.GetDescendant(typeof(TrackBarThumbUIElement));
                // With a track area 101 wide, value 3 of 20 lands at X + round(100 × 3 / 20) = X +
                // 15. The thumb's centre is its left plus half its width, integer-divided.
                Assert.Equal(area.X + (int)Math.Round((area.Width - 1) * 3 / 20.0), thumb.Rect.X + thumb.Rect.Width / 2);

                // The thumb's accessible object shows the value as text and takes typed text.
                AccessibleObject slider = trackBar.CreateAccessibilityInstance(host.AccessibilityObject, owner, null);
                AccessibleObject text = null;
                // Keeps the last child whose role is Indicator; that child carries the value as
                // text.
                for (int i = 0; i < slider.GetChildCount(); i++)
                    if (slider.GetChild(i).Role == AccessibleRole.Indicator)
                        text = slider.GetChild(i);
                Assert.Equal("3", text.Value);
                text.Value = "7";
                Assert.Equal(7, trackBar.Value);
                // The owner's raised Right key steps the value by one, from 7 to 8.
                owner.RaiseKeyDown(new KeyEventArgs(Keys.Right));
                Assert.Equal(8, trackBar.Value);
                // 25 is past the maximum of 20, so setting the text throws and the value stays 8.
                Assert.Throws<ArgumentOutOfRangeException>(() => { text.Value = "25"; });
                Assert.Equal(8, trackBar.Value);
                Assert.True(trackBar.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void AComboOfCheckedItemsShowsTheCheckedValuesAsTextTakesTheirNamesAndChecksAnItem()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                ValueList parts = new ValueList();
                parts.CheckBoxStyle = CheckStyle.CheckBox;
                parts.ValueListItems.Add(1, "Bolt");
                parts.ValueListItems.Add(2, "Nut");
                parts.ValueListItems.Add(3, "Washer");
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.ValueList = parts;
                EditorCheckedListSettings checkedList = new EditorCheckedListSettings();
                checkedList.EditorValueSource = EditorWithComboValueSource.CheckedItems;
                checkedList.ListSeparator = ", ";

                // The owner's names are taken as the checked values; a name of no item is left out.
                Owner owner = new Owner(settings) { Control = host, Value = "Bolt, Gear, Washer", CheckedList = checkedList };
                EditorWithCombo combo = new EditorWithCombo();
                Assert.True(combo.EnterEditMode(ElementOf(combo, owner, host)));
                // The casts make xUnit compare the sequences element by element.
                Assert.Equal(new object[] { 1, 3 }, (System.Collections.IEnumerable)parts.Value);
                // GetCheckState takes an index here: index 1 is Nut (data 2), the only item the
                // owner did not name, so it reads Unchecked.
                Assert.Equal(CheckState.Unchecked, parts.GetCheckState(1));
                Assert.Equal("Bolt, Washer", combo.TextBox.Text);

                // Checking an item gives the editor its value and text.
                parts.SetCheckState(1, CheckState.Checked);
                // With Nut checked, the values are 1, 2 and 3 in list order, and the text joins
                // their names with the separator.
                Assert.Equal(new object[] { 1, 2, 3 }, (System.Collections.IEnumerable)combo.Value);
                Assert.Equal("Bolt, Nut, Washer", combo.TextBox.Text);
                Assert.True(combo.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void ATrackBarControlShowsItsValueTakesTheEditorsStepAndRefusesAValuePastItsMaximum()
        {
            using (Form form = new Form())
            using (UltraTrackBar trackBar = new UltraTrackBar())
            {
                // Value 1 with a MaxValue of 4 places the thumb a quarter along the track.
                trackBar.Bounds = new Rectangle(0, 0, 200, 45);
                trackBar.MaxValue = 4;
                trackBar.Value = 1;
                form.Controls.Add(trackBar);
                form.Show();

                // The control keeps its editor in edit mode with the control's value, its thumb a quarter along the track.
                UIElement main = ((IUltraControlElement)trackBar).MainUIElement;
                main.VerifyChildElements(true);
                TrackBarEmbeddableUIElement element = (TrackBarEmbeddableUIElement)main.GetDescendant(typeof(TrackBarEmbeddableUIElement));
                UIElement thumb = element.GetDescendant(typeof(TrackBarThumbUIElement));
                Assert.True(trackBar.TrackBarEditor.IsInEditMode);
                // The thumb's centre is at X + round((Width − 1) × 1 / 4), the same formula as the
                // editor test with one quarter instead of three twentieths.
                Assert.Equal(element.EffectiveTrackArea.X + (int)Math.Round((element.EffectiveTrackArea.Width - 1) / 4.0), thumb.Rect.X + thumb.Rect.Width / 2);

                int changes = 0;
                // Counts ValueChanged, so one step must raise it exactly once.
                trackBar.ValueChanged += delegate { changes++; };
                // A step of the editor (the action of the Right key) reaches the control's value.
                trackBar.TrackBarEditor.PerformAction(TrackBarAction.SmallIncrement);
                Assert.Equal(2, trackBar.Value);
                Assert.Equal(1, changes);
                // 5 is past MaxValue 4, so the setter throws and the value stays 2.
                Assert.Throws<ArgumentOutOfRangeException>(() => { trackBar.Value = 5; });
                Assert.Equal(2, trackBar.Value);
            }
        }

        [Fact]
        public void ATimeSpanEditorShowsASpanInDaysTakesATypedNumberOfDaysAndRefusesText()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.DataType = typeof(TimeSpan);
                Owner owner = new Owner(settings) { Control = host, Value = TimeSpan.FromHours(36) };
                TimeSpanEditor spans = new TimeSpanEditor();
                // The editor shows spans in days: 36 hours is 1.5 days, and a typed 2.25 days
                // converts back to 54 hours. Text that is not a number, such as "soon", is
                // invalid.
                Assert.Equal("1.5", spans.DataValueToText(TimeSpan.FromHours(36), owner, null));

                Assert.True(spans.EnterEditMode(ElementOf(spans, owner, host)));
                spans.TextBox.Text = "2.25";
                Assert.True(spans.IsValid);
                Assert.Equal(TimeSpan.FromHours(54), spans.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, owner, null));
                spans.TextBox.Text = "soon";
                Assert.False(spans.IsValid);
                Assert.True(spans.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void ACheckEditorShowsABoolByItsCheckStateTakesTextAndLeavesUnknownTextIndeterminate()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.DataType = typeof(bool);
                Owner owner = new Owner(settings) { Control = host, Value = true };
                CheckEditor check = new CheckEditor();
                // Before edit mode, the owner's bool true is read as Checked.
                Assert.Equal(CheckState.Checked, check.GetOwnerCheckState(owner, null));

                Assert.True(check.EnterEditMode(ElementOf(check, owner, host)));
                Assert.Equal(CheckState.Checked, check.CheckState);
                // The string "False" is read as the bool false, so the state is Unchecked and
                // Value is false as a bool.
                check.Value = "False";
                Assert.Equal(CheckState.Unchecked, check.CheckState);
                Assert.Equal(false, check.Value);
                // Text that cannot be read as a bool gives Indeterminate rather than an error.
                Assert.Equal(CheckState.Indeterminate, check.GetOwnerCheckState("maybe", owner, null));
                Assert.True(check.ExitEditMode(true, true));
            }
        }

        // An owner whose appearance names its image by the index in its image list.
        private class ImageListOwner : Owner
        {
            public ImageList Images;
            public ImageListOwner(DefaultEditorOwnerSettings settings) : base(settings) { }
            public override ImageList GetImageList(object ownerContext) { return this.Images; }
            /// <summary>
            /// Handles only the Image request. It sets the image to index 0 of the owner's list and
            /// clears the Image flag from the requested set, leaving the other requested properties
            /// untouched.
            /// </summary>
            public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
            {
                if ((requestedProps & AppearancePropFlags.Image) != 0)
                {
                    appearance.Image = 0;
                    requestedProps &= ~AppearancePropFlags.Image;
                }
                return true;
            }
        }

        [Fact]
        public void ACheckEditorDrawnAsAButtonShowsTheImageItsOwnerNamesInItsImageList()
        {
            using (Form form = new Form())
            using (ImageList images = new ImageList())
            {
                UltraScrollBar host = ScrollBarOn(form);
                // One blank 16×16 image at index 0, the index that ResolveAppearance names.
                images.Images.Add(new Bitmap(16, 16));
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.DataType = typeof(bool);
                ImageListOwner owner = new ImageListOwner(settings) { Control = host, Value = true, Images = images };
                CheckEditor check = new CheckEditor();
                check.Style = EditCheckStyle.Button;

                EmbeddableUIElementBase element = ElementOf(check, owner, host);
                // ElementOf has already built and drawn the element, so the button child exists
                // without edit mode. Its Image comes from index 0 of the owner's list.
                CheckEditorImageAndTextButtonUIElement button = (CheckEditorImageAndTextButtonUIElement)element.GetDescendant(typeof(CheckEditorImageAndTextButtonUIElement));
                Assert.NotNull(button.Image);
            }
        }

        [Fact]
        public void AnOptionSetEditorTakesTheOwnersItemAndAnotherAndSelectsNoneForAValueOfNoItem()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                ValueList parts = new ValueList();
                parts.ValueListItems.Add(1, "Bolt");
                parts.ValueListItems.Add(2, "Nut");
                parts.ValueListItems.Add(3, "Washer");
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.ValueList = parts;
                settings.DataType = typeof(int);
                Owner owner = new Owner(settings) { Control = host, Value = 2 };
                OptionSetEditor options = new OptionSetEditor();

                EmbeddableUIElementBase element = ElementOf(options, owner, host);
                Assert.True(options.EnterEditMode(element));
                Assert.Equal(2, options.Value);

                // Drawn in edit mode, the element hands the editor the list's selection.
                Draw(element).Dispose();
                // 3 is an item's data value and is taken; 9 matches no item, so Value becomes null
                // rather than 9.
                options.Value = 3;
                Assert.Equal(3, options.Value);
                options.Value = 9;
                Assert.Null(options.Value);
                Assert.True(options.ExitEditMode(true, true));
            }
        }

        // A mouse message as the platform hands it to the control's window.
        private static void Send(Control control, int msg, Point point)
        {
            // lParam packs the client point with Y in the high word and X in the low word. wParam
            // is 1 only for 0x201, marking the left button as held during the press. Invoking the
            // protected WndProc by reflection delivers the message straight to the control,
            // bypassing the queue.
            Message message = Message.Create(control.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)((point.Y << 16) | point.X));
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { message });
        }

        [Fact]
        public void AComboDropsItsListUnderItselfAndAClickOnAnItemPicksIt()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                ValueList parts = new ValueList();
                parts.ValueListItems.Add(9301, "9301 Housing");
                parts.ValueListItems.Add(9302, "9302 Cover");
                DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
                settings.ValueList = parts;
                EditorWithCombo combo = new EditorWithCombo();
                EmbeddableUIElementBase element = ElementOf(combo, new Owner(settings) { Control = host, Value = 9302 }, host);
                // The editor's screen rectangle is taken before dropping down, so the list's
                // position can be compared with it.
                Rectangle editor = host.RectangleToScreen(element.Rect);
                Assert.True(combo.EnterEditMode(element));

                // Each time the list drops, it holds the mouse while the press on the drop-down button lasts; the release
                // reaches it at the editor's point (as Mono hands it on) and leaves it open, and so does its close-up timer
                // (the editor's form holds the focus). It fills its drop-down under the editor, and a click on an item
                // picks the item and closes the list.
                foreach (int value in new[] { 9301, 9302 })
                {
                    Assert.True(combo.DropDown());
                    Control list = DropDownManager.GetCurrentDropDownControl(host);
                    object before = combo.Value;
                    list.Capture = true;
                    Send(list, 0x202, new Point(140, 10));
                    // Calls the list's close-up timer handler directly, as a single tick with no
                    // sender.
                    list.GetType().GetMethod("OnAutoCloseUpTimerTick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
                    Assert.True(DropDownManager.IsDroppedDown(host));
                    Assert.Equal(before, combo.Value);
                    Assert.True(list.Visible && list.FindForm().Visible);
                    // The list fills its drop-down form's client area, and its top-left sits at
                    // the editor's bottom-left corner on screen.
                    Assert.Equal(list.FindForm().ClientSize, list.Size);
                    Rectangle dropped = list.RectangleToScreen(list.ClientRectangle);
                    Assert.Equal(new Point(editor.Left, editor.Bottom), dropped.Location);

                    // The two items are treated as equal halves of the list's height: 9301 is
                    // clicked at y = 5, and 9302 at y = height / 2 + 5. Move, press and release
                    // are sent in that order to make the click.
                    Point item = new Point(10, (value - 9301) * list.Height / 2 + 5);
                    Send(list, 0x200, item);
                    Send(list, 0x201, item);
                    Send(list, 0x202, item);
                    Assert.False(DropDownManager.IsDroppedDown(host));
                    Assert.Equal(value, combo.Value);
                }
                Assert.True(combo.ExitEditMode(true, true));
            }
        }

        [Fact]
        public void ADateEditorDropsItsCalendarUnderItselfAndAClickElsewhereClosesIt()
        {
            using (Form form = new Form())
            {
                UltraScrollBar host = ScrollBarOn(form);
                DateTimeEditor dates = new DateTimeEditor();
                EmbeddableUIElementBase element = ElementOf(dates, OwnerOf(host, new DateTime(2026, 12, 13)), host);
                Assert.True(dates.EnterEditMode(element));

                // A drop-down open on the editor's control gives way to the calendar.
                using (Control other = new Control())
                {
                    // First opens an unrelated 50×20 drop-down on the same host at the form's
                    // top-left; DropDown must still return true and replace it with the calendar.
                    DropDownManager.DropDown(host, other, null, null, Rectangle.Empty, new Size(50, 20), form.PointToScreen(Point.Empty), false);
                    Assert.True(dates.DropDown());
                }
                MonthCalendar calendar = (MonthCalendar)DropDownManager.GetCurrentDropDownControl(host);
                Assert.True(calendar.Visible && calendar.FindForm().Visible);
                // The calendar's top meets the editor's bottom on screen, and its selection starts
                // at the owner's date.
                Assert.Equal(host.RectangleToScreen(element.Rect).Bottom, calendar.RectangleToScreen(calendar.ClientRectangle).Top);
                Assert.Equal(new DateTime(2026, 12, 13), calendar.SelectionStart);

                // A press on the form away from the editor and its calendar reaches the drop-down manager's filter first.
                Cursor.Position = form.PointToScreen(new Point(5, 60));
                // GetManager is non-public, so the host's drop-down manager is fetched by
                // reflection and given the press as an IMessageFilter.
                IMessageFilter manager = (IMessageFilter)typeof(DropDownManager).GetMethod("GetManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { host });
                // The message carries no point (lParam zero), so the cursor is moved first to
                // where the press happens.
                Message press = Message.Create(form.Handle, 0x201, (IntPtr)1, IntPtr.Zero);
                manager.PreFilterMessage(ref press);
                Assert.False(DropDownManager.IsDroppedDown(host));
                Assert.True(dates.ExitEditMode(true, true));
            }
        }

        private static int WidthOf(UltraScrollBar scrollBar, Type type)
        {
            // Lays the main element out at the control's current client size, dirtying its
            // children first so they are rebuilt. Returns the width of the first descendant of the
            // given type.
            scrollBar.UIElement.Rect = scrollBar.ClientRectangle;
            scrollBar.UIElement.DirtyChildElements();
            scrollBar.UIElement.VerifyChildElements(true);
            return scrollBar.UIElement.GetDescendant(type).Rect.Width;
        }

        [Fact]
        public void AScrollBarJustTooShortForItsJumpButtonsDropsThemAndKeepsItsArrowsWidth()
        {
            using (Form form = new Form())
            {
                UltraScrollBar scrollBar = ScrollBarOn(form);
                scrollBar.ScrollBarInfo.ScrollBarLook.ShowMinMaxButtons = DefaultableBoolean.True;
                int arrow = WidthOf(scrollBar, typeof(ScrollArrowUIElement));

                // One pixel short of four arrow widths, so arrows 17 wide would give a bar 67
                // wide. The arrows must keep their width after the layout.
                scrollBar.Width = 4 * arrow - 1;
                Assert.Equal(arrow, WidthOf(scrollBar, typeof(ScrollArrowUIElement)));
            }
        }

        [Fact]
        public void AScrollBarWhoseRangeFitsOnePageIsAtZeroPercent()
        {
            // A range of 0 to 9 holds ten values and LargeChange is 10, so one page covers the
            // whole range.
            using (UltraScrollBar scrollBar = new UltraScrollBar { Minimum = 0, Maximum = 9, LargeChange = 10 })
                Assert.Equal(0d, scrollBar.ScrollBarInfo.GetScrollPercent());
        }

        // The window that answers UI Automation for a control follows the control to the handle it recreates.
        [Fact]
        public void AnAutomationWindowTakesTheHandleItsControlRecreates()
        {
            using (UltraScrollBar scrollBar = new UltraScrollBar())
            {
                // The provider window type is not public, so it is found by its full name and
                // built with the scroll bar as its only argument.
                Type windowType = typeof(UltraControlBase).Assembly.GetType("Infragistics.Win.UIAutomation.UiaProviderWindow");
                NativeWindow window = (NativeWindow)Activator.CreateInstance(windowType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new object[] { scrollBar }, null);
                IntPtr first = scrollBar.Handle;
                Assert.Equal(first, window.Handle);

                // RecreateHandle is protected, so reflection forces a new handle; the window must
                // then report that new handle.
                typeof(Control).GetMethod("RecreateHandle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(scrollBar, null);

                Assert.NotEqual(first, scrollBar.Handle);
                Assert.Equal(scrollBar.Handle, window.Handle);
            }
        }

        // A zone's Now is the current UTC time turned by that zone's offset, not the machine's own time.
        [Fact]
        public void ATimeZonesNowIsTheCurrentTimeInThatZone()
        {
            // Local minus UTC: one hour east of Greenwich gives +1 hour.
            TimeSpan machineOffset = DateTime.Now - DateTime.UtcNow;
            Infragistics.Win.TimeZoneInfo zone = null;
            foreach (ValueListItem item in new TimeZoneEditor().InternalValueList.ValueListItems)
            {
                Infragistics.Win.TimeZoneInfo other = (Infragistics.Win.TimeZoneInfo)item.DataValue;
                // Sums rather than subtracts because UtcOffset has the opposite sign. A machine at
                // +1 hour and a zone whose UtcOffset is −1 hour sum to 0 and are skipped as the
                // same time. The last zone at least an hour away and not in daylight saving now is
                // kept.
                if (Math.Abs((machineOffset + other.UtcOffset).TotalHours) >= 1 && !other.IsDaylightSavingTime(DateTime.UtcNow))
                    zone = other;
            }

            // Now must lie within a minute of UtcNow − UtcOffset; a UtcOffset of 5 hours gives UTC
            // minus 5 hours.
            Assert.True(Math.Abs((zone.Now - (DateTime.UtcNow - zone.UtcOffset)).TotalMinutes) < 1);
        }
    }
}
