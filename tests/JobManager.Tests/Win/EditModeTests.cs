using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// An editor drawn and put in edit mode over an owner's value: the text, combo, masked and date editors take
    /// the owner's value, and the control container editor edits it in its editing control.
    /// </summary>
    public class EditModeTests
    {
        private class Owner : EmbeddableEditorOwnerBase
        {
            public Control Control;
            public object Value;
            public override Control GetControl(object ownerContext) { return this.Control; }
            public override object GetValue(object ownerContext) { return this.Value; }
            public override Type GetDataType(object ownerContext) { return this.Value == null ? typeof(string) : this.Value.GetType(); }
            public string Mask;
            public override bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
            {
                mask = this.Mask;
                dataMode = MaskMode.Raw;
                displayMode = MaskMode.IncludeLiterals;
                clipMode = MaskMode.Raw;
                return this.Mask != null;
            }
            public string Format;
            public object Min, Max;
            public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
            {
                format = this.Format;
                provider = System.Globalization.CultureInfo.InvariantCulture;
            }
            public override object GetMinValue(object ownerContext) { return this.Min; }
            public override object GetMaxValue(object ownerContext) { return this.Max; }
            public override bool IsNullable(object ownerContext) { return false; }
        }

        private class Host : IUltraControl
        {
            public ISelectionManager SelectionManager { get { return null; } }
            public bool IsFlatMode { get { return false; } }
            public bool SupportThemes { get { return false; } }
            public Cursor DefaultCursor { get { return Cursors.Default; } }
            public void FireMouseEnterElement(UIElementEventArgs e) { }
            public void FireMouseLeaveElement(UIElementEventArgs e) { }
            public IUIElementDrawFilter DrawFilter { get { return null; } }
            public IUIElementCreationFilter CreationFilter { get { return null; } }
            public IUIElementCursorFilter CursorFilter { get { return null; } }
            public ComponentRole ComponentRole { get { return null; } }
        }

        private class ControlElement : ControlUIElementBase
        {
            public ControlElement(Control control) : base(control, new Host(), false) { }
        }

        private static EmbeddableUIElementBase ElementOf(EmbeddableEditorBase editor, Owner owner)
        {
            ControlElement parent = new ControlElement(owner.Control);
            parent.Rect = new Rectangle(0, 0, 200, 100);
            EmbeddableUIElementBase element = editor.GetEmbeddableElement(parent, owner, null, true, true, true, false, null);
            element.Rect = new Rectangle(0, 0, 100, 20);
            parent.ChildElements.Add(element);

            // The element draws before it is edited.
            using (Bitmap bitmap = new Bitmap(200, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
                parent.Draw(graphics, parent.Rect, false, AlphaBlendMode.Standard);
            return element;
        }

        [Fact]
        public void AnEditorTakesTheOwnersValueInEditModeAndTheContainerEditsItInItsControl()
        {
            using (Form form = new Form())
            using (TextBox editingControl = new TextBox())
            {
                form.Show();
                Owner owner = new Owner { Control = form, Value = "abc" };

                EditorWithText text = new EditorWithText();
                Assert.True(text.EnterEditMode(ElementOf(text, owner)));
                Assert.Equal("abc", text.Value);
                Assert.Equal("abc", text.DataValueToText("abc", owner, null));
                Assert.True(text.ExitEditMode(true, true));

                EditorWithCombo combo = new EditorWithCombo();
                Assert.True(combo.EnterEditMode(ElementOf(combo, owner)));
                Assert.Equal("abc", combo.Value);
                Assert.True(combo.ExitEditMode(true, true));

                EditorWithMask masked = new EditorWithMask();
                Owner maskOwner = new Owner { Control = form, Value = "12345", Mask = "###-##" };
                Assert.True(masked.EnterEditMode(ElementOf(masked, maskOwner)));
                Assert.Equal("12345", masked.Value);
                Assert.True(masked.ExitEditMode(true, true));

                DateTimeEditor dates = new DateTimeEditor();
                Owner dateOwner = new Owner { Control = form, Value = new DateTime(2026, 1, 5) };
                Assert.True(dates.EnterEditMode(ElementOf(dates, dateOwner)));
                Assert.Equal(new DateTime(2026, 1, 5), dates.Value);
                Assert.True(dates.ExitEditMode(true, true));

                ControlContainerEditor container = new ControlContainerEditor();
                container.EditingControl = editingControl;
                Assert.True(container.EnterEditMode(ElementOf(container, owner)));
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

                // A number by the owner's format; typed text parsed back to the owner's type; a non-number refused.
                Owner numberOwner = new Owner { Control = form, Value = 3.14159, Format = "0.00" };
                EditorWithText text = new EditorWithText();
                Assert.Equal("3.14", text.DataValueToText(3.14159, numberOwner, null, true));
                Assert.True(text.EnterEditMode(ElementOf(text, numberOwner)));
                text.TextBox.Text = "2.5";
                Assert.True(text.IsValid);
                Assert.Equal(2.5, text.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, numberOwner, null));
                text.TextBox.Text = "abc";
                Assert.False(text.IsValid);
                Assert.True(text.ExitEditMode(true, true));

                // A number above the owner's maximum is refused, one inside its range taken.
                Owner rangeOwner = new Owner { Control = form, Value = 42, Min = 0, Max = 100 };
                EditorWithText range = new EditorWithText();
                Assert.True(range.EnterEditMode(ElementOf(range, rangeOwner)));
                range.TextBox.Text = "420";
                Assert.False(range.IsValid);
                range.TextBox.Text = "42";
                Assert.True(range.IsValid);
                Assert.True(range.ExitEditMode(true, true));

                // A date by its format.
                Owner dateOwner = new Owner { Control = form, Value = new DateTime(2026, 1, 5), Format = "yyyy-MM-dd" };
                Assert.Equal("2026-01-05", new DateTimeEditor().DataValueToText(new DateTime(2026, 1, 5), dateOwner, null, true));
            }
        }
    }
}
