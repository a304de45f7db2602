/*
 * Tests small controls by working on their element trees directly. Each test builds a control,
 * usually on a shown form, forces a layout by drawing to a bitmap or calling VerifyChildElements,
 * and then uses Find to pick out the element it asserts on. Protected mouse and key handlers are
 * reached through small subclasses or through Raise, which calls a handler by name using
 * reflection. Editors are hosted inside a scroll bar control through owner classes that supply the
 * control and a fixed value. The serialization checks reuse MiscControlsTests.SaveAndLoad.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraColorPalette;
using Infragistics.Win.UltraColorPalette.UIElements;
using Infragistics.Win.UltraImageEditor;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The small controls: the status bar's panels, the progress bar's label and range, the tool tip manager's formatted tips,
    /// the formatted link label's links, the message box, the colour palette's wells, the colour picker's drop down and the image editor's shapes.
    /// </summary>
    public class SmallControlsTests
    {
        /// <summary>
        /// Searches depth first, in pre-order, for the first element of type T; the starting
        /// element itself counts. A null ChildElements collection is skipped, and null is returned
        /// when nothing matches. The result depends on the tree already being laid out, so tests
        /// draw the control or call VerifyChildElements before calling it.
        /// </summary>
        private static T Find<T>(UIElement element) where T : UIElement
        {
            if (element is T)
                return (T)element;
            if (element.ChildElements != null)
                foreach (UIElement child in element.ChildElements)
                {
                    T found = Find<T>(child);
                    if (found != null)
                        return found;
                }
            return null;
        }

        // The toolbars' designer buttons (the ribbon's new group button, the dock area's designer buttons) set their style.
        [Fact]
        public void AnImageAndTextButtonDrawsInTheStyleItsOwnerSets()
        {
            using (UltraStatusBar bar = new UltraStatusBar())
            {
                ImageAndTextButtonExUIElement button = new ImageAndTextButtonExUIElement(bar.UIElement);
                // Holds the style the button resolves to while it has no style of its own, for
                // comparison once the style is set back to Default.
                UIElementButtonStyle resolved = button.ButtonStyle;
                Assert.Equal(UIElementButtonStyle.Default, button.Style);

                button.Style = UIElementButtonStyle.WindowsXPCommandButton;
                // An explicit Style is what ButtonStyle then resolves to.
                Assert.Equal(UIElementButtonStyle.WindowsXPCommandButton, button.ButtonStyle);

                button.Style = UIElementButtonStyle.Default;
                // Setting Default again makes ButtonStyle fall back to the value it resolved to at
                // first.
                Assert.Equal(resolved, button.ButtonStyle);
            }
        }

        [Fact]
        public void TheStatusBarShowsTextPanelsAndAProgressPanelWithItsValue()
        {
            using (Form form = new Form())
            using (UltraStatusBar bar = new UltraStatusBar())
            {
                // The form's width bounds the bar's width, and the spring panel's width depends on
                // it.
                form.ClientSize = new Size(400, 100);
                UltraStatusPanel caption = new UltraStatusPanel { Text = "Action:", SizingMode = PanelSizingMode.Automatic };
                // A Spring panel takes the width the other panels leave. Its set Width of 50 is
                // what the assertion below expects it to exceed.
                UltraStatusPanel info = new UltraStatusPanel("Info") { Text = "Copying", SizingMode = PanelSizingMode.Spring, Width = 50 };
                UltraStatusPanel progress = new UltraStatusPanel("Progress") { Style = PanelStyle.Progress, Width = 120 };
                bar.Panels.AddRange(new[] { caption, info, progress });
                progress.ProgressBarInfo.Maximum = 200;
                // [Value] and [Maximum] are placeholders in the fill text. With value 50 and
                // maximum 200, the label reads 50 of 200.
                progress.ProgressBarInfo.Label = "[Value] of [Maximum]";
                // This goes through the collection's key indexer and reaches the same panel object
                // as progress.
                bar.Panels["Progress"].ProgressBarInfo.Value = 50;
                form.Controls.Add(bar);
                // Showing the form and drawing the bar to a bitmap makes it lay out its panel
                // elements, which the assertions below read.
                form.Show();
                using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));

                // Only the direct StatusPanelUIElement children are collected, in the order the
                // panels were added.
                var panels = new System.Collections.Generic.List<StatusPanelUIElement>();
                foreach (UIElement child in bar.UIElement.ChildElements)
                    if (child is StatusPanelUIElement)
                        panels.Add((StatusPanelUIElement)child);
                Assert.Equal(3, panels.Count);
                Assert.Equal("Action:", Find<StatusPanelTextUIElement>(panels[0]).Text);
                Assert.Equal("Copying", Find<StatusPanelTextUIElement>(panels[1]).Text);
                Assert.Equal("50 of 200", Find<ProgressFillTextUIElement>(panels[2]).Text);
                // The spring panel takes the width the others leave.
                Assert.True(panels[1].Rect.Width > 50);
                // The progress panel is not a Spring panel, so it keeps its set width of 120.
                Assert.Equal(120, panels[2].Rect.Width);
                // 201 is above Maximum (200), so setting it throws.
                Assert.Throws<ArgumentOutOfRangeException>(() => progress.ProgressBarInfo.Value = 201);
            }
        }

        // The bar's mouse, as a user's press reaches it.
        private class PressedStatusBar : UltraStatusBar
        {
            /// <summary>
            /// Calls the protected OnMouseDown as if the left button had been pressed once at the
            /// given point, in client coordinates.
            /// </summary>
            public void Press(Point point)
            {
                this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
            }
        }

        [Fact]
        public void TheStatusBarsSizeGripShowsOnASizableFormAndAPressOnItAsksBeforeSizingTheForm()
        {
            using (Form form = new Form())
            using (PressedStatusBar bar = new PressedStatusBar())
            {
                form.ClientSize = new Size(400, 100);
                bar.Panels.Add(new UltraStatusPanel { Text = "Ready", SizingMode = PanelSizingMode.Spring });
                form.Controls.Add(bar);
                form.Show();
                using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));

                // Rebuilds the child elements now, so the grip element exists before Find looks
                // for it.
                bar.UIElement.VerifyChildElements(true);
                SizeGripUIElement grip = Find<SizeGripUIElement>(bar.UIElement);
                Assert.NotNull(grip);
                // The grip's right edge lines up with the right edge of the area inside the bar's
                // borders.
                Assert.Equal(bar.UIElement.RectInsideBorders.Right, grip.Rect.Right);
                Assert.Equal(Cursors.SizeNWSE, grip.Cursor);
                Assert.Equal(AccessibleRole.Grip, grip.AccessibilityInstance.Role);

                // A handler that cancels keeps the form's size.
                int asked = 0;
                bar.BeforeDragSizeGrip += (sender, e) => { asked++; e.Cancel = true; };
                // Presses the centre of the grip. For example, a grip with Left 384 and Width 16
                // is pressed at x 392.
                bar.Press(new Point(grip.Rect.Left + grip.Rect.Width / 2, grip.Rect.Top + grip.Rect.Height / 2));
                Assert.Equal(1, asked);
                // The handler ran once and cancelled the drag, so the form's client size stays 400
                // by 100.
                Assert.Equal(new Size(400, 100), form.ClientSize);

                // A fixed form has nothing the grip could size.
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                // Default lets the bar decide for itself whether to show the grip, now that the
                // form's border is fixed.
                bar.SizeGripVisible = DefaultableBoolean.Default;
                bar.UIElement.VerifyChildElements(true);
                Assert.Null(Find<SizeGripUIElement>(bar.UIElement));
            }
        }

        [Fact]
        public void TheStatusBarShowsTheStatusTextItsFormsManagerGivesInPlaceOfItsPanels()
        {
            using (UltraStatusBar bar = new UltraStatusBar())
            {
                bar.Panels.Add(new UltraStatusPanel { Text = "Ready" });
                // AutoSense and StatusText are set through the IStatusBar interface that the bar
                // implements.
                IStatusBar statusBar = bar;
                statusBar.AutoSense = false;
                statusBar.StatusText = "Opens a job";
                bar.UIElement.VerifyChildElements(true);
                // With AutoSense off and a status text set, the bar shows only that text: there is
                // no panel element, just one text element.
                Assert.Null(Find<StatusPanelUIElement>(bar.UIElement));
                Assert.Equal("Opens a job", Find<StatusPanelTextUIElement>(bar.UIElement).Text);

                // Off the tools the panels show again.
                statusBar.AutoSense = true;
                // The layout is verified again so that the element tree reflects the AutoSense
                // change.
                bar.UIElement.VerifyChildElements(true);
                // The inner Find returns the first panel element, and the outer Find reads that
                // panel's text.
                Assert.Equal("Ready", Find<StatusPanelTextUIElement>(Find<StatusPanelUIElement>(bar.UIElement)).Text);
            }
        }

        [Fact]
        public void AProgressBarShowsItsValueBetweenMinimumAndMaximumInItsLabel()
        {
            using (Form form = new Form())
            using (UltraProgressBar bar = new UltraProgressBar { Minimum = 100, Maximum = 300, Value = 150, Label = "[Value] of [Maximum]: [Percent]%" })
            {
                bar.Size = new Size(200, 24);
                form.Controls.Add(bar);
                form.Show();
                using (Bitmap bitmap = new Bitmap(200, 24))
                    bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 24));

                ProgressFillTextUIElement label = Find<ProgressFillTextUIElement>(bar.UIElement);
                Assert.NotNull(label);
                Assert.Equal("150 of 300: 25%", label.Text);

                Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = 301);
                // The set that threw left the value at 150.
                Assert.Equal(150, bar.Value);
            }
        }

        [Fact]
        public void AMessageBoxShowsCaptionTextAndButtonsAndReturnsTheButtonPressed()
        {
            // These are filled in by the Idle handler while the modal box runs, and read after
            // Show returns.
            string caption = null, text = null;
            int buttons = 0;
            // The handler is declared before it is assigned so the lambda can unhook itself by
            // name.
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Looks through the direct controls of every open form for a message box control
                // whose handle exists. Until one is found, the handler returns and waits for a
                // later Idle event.
                foreach (Form form in Application.OpenForms)
                    foreach (Control child in form.Controls)
                    {
                        MessageBoxControl box = child as MessageBoxControl;
                        if (box == null || !box.IsHandleCreated)
                            continue;
                        // Unhooks before doing anything else, so later Idle events neither count
                        // the buttons again nor press a second time.
                        Application.Idle -= idle;
                        caption = form.Text;
                        text = box.MessageBoxInfo.Text;
                        // The box is painted before its accessible children are read.
                        box.Refresh();
                        AccessibleObject accessible = box.AccessibilityObject;
                        // Counts the accessible children whose role is PushButton; YesNo gives
                        // two.
                        for (int i = 0; i < accessible.GetChildCount(); i++)
                            if (accessible.GetChild(i).Role == AccessibleRole.PushButton)
                                buttons++;
                        // The default button (the second, No) is pressed.
                        box.AccessibilityObject.DoDefaultAction();
                        return;
                    }
            };
            Application.Idle += idle;
            DialogResult result;
            try
            {
                // Show blocks in a modal loop. The Idle events raised during that loop are what
                // let the handler find the box and close it.
                result = UltraMessageBoxManager.Show("Delete the job?", "Job manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                // Unhooks again in case Show returned before the handler found the box, so no
                // handler outlives the test.
                Application.Idle -= idle;
            }

            // The default action presses the default button, Button2, which for YesNo is No.
            Assert.Equal(DialogResult.No, result);
            Assert.Equal("Job manager", caption);
            Assert.Equal("Delete the job?", text);
            Assert.Equal(2, buttons);
        }

        [Fact]
        public void TheToolTipManagerShowsAControlsFormattedTip()
        {
            using (Form form = new Form())
            using (Button button = new Button())
            using (UltraToolTipManager manager = new UltraToolTipManager())
            {
                form.Controls.Add(button);
                form.Show();
                // The text contains markup, which is read as formatted text once the style below
                // is set.
                UltraToolTipInfo info = new UltraToolTipInfo("<b>Saved</b> three files", ToolTipImage.None, "Result", DefaultableBoolean.True);
                info.ToolTipTextStyle = ToolTipTextStyle.Formatted;
                manager.SetUltraToolTip(button, info);

                manager.ShowToolTip(button);
                // ShowToolTip shows the tip at once, and HideToolTip below hides it again.
                Assert.True(manager.IsToolTipVisible(button));
                manager.HideToolTip();
                Assert.False(manager.IsToolTipVisible(button));
            }
        }

        /// <summary>
        /// An editor owner that hosts an editor in the given control and always supplies the same
        /// string value with one anchor in it, so a formatted editor shows a single link.
        /// </summary>
        private class LinkOwner : Infragistics.Win.UltraWinEditors.DefaultEditorOwner
        {
            public Control Control;
            public LinkOwner() : base(new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings { DataType = typeof(string) }) { }
            public override Control GetControl(object ownerContext) { return this.Control; }
            public override object GetValue(object ownerContext) { return "Results of <a href=\"http://localhost/job/4711\">job 4711</a> are in."; }
        }

        // The label control is refused by its licence; its editor, read-only as the label makes it, shows the formatted text and
        // raises its link's click.
        [Fact]
        public void TheFormattedLinkLabelsEditorShowsFormattedTextAndALinkRaisesItsClick()
        {
            using (Form form = new Form())
            using (Infragistics.Win.UltraWinScrollBar.UltraScrollBar host = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar())
            {
                host.Bounds = new Rectangle(0, 0, 300, 20);
                form.Controls.Add(host);
                form.Show();
                FormattedLinkEditor editor = new FormattedLinkEditor(false);
                Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs clicked = null;
                // Records the click arguments and clears OpenLink on them.
                editor.LinkClicked += (sender, e) => { clicked = e; e.OpenLink = false; };
                // Gets the element that displays the owner's value, placed in the host's element
                // tree.
                EmbeddableUIElementBase element = editor.GetEmbeddableElement(host.UIElement, new LinkOwner { Control = host }, null, true, true, true, false, null);
                element.Rect = new Rectangle(0, 0, 300, 20);
                // Drawing the host and then the element lays out the text runs that are read
                // below.
                using (Bitmap bitmap = new Bitmap(300, 20))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    host.UIElement.Draw(graphics, host.ClientRectangle, false, AlphaBlendMode.Standard);
                    element.Draw(graphics, element.Rect, false, AlphaBlendMode.Standard);
                }

                // The text runs, in order, give the plain text.
                FormattedTextUIElement formatted = (FormattedTextUIElement)element.GetDescendant(typeof(FormattedTextUIElement));
                string text = string.Empty;
                TextSectionUIElement link = null;
                // Every child of the formatted element is taken to be a text run. The run whose
                // text is exactly 4711 is kept as the target of the press.
                foreach (TextSectionUIElement run in formatted.ChildElements)
                {
                    text += run.Text;
                    if (run.Text == "4711")
                        link = run;
                }
                Assert.Equal("Results of job 4711 are in.", text);

                // The press, the release and the click come at the link, where the pointer stands.
                Point point = new Point(link.Rect.X + link.Rect.Width / 2, link.Rect.Y + link.Rect.Height / 2);
                // PointToScreen converts the client point, so the system pointer stands over the
                // same spot as the event.
                Cursor.Position = host.PointToScreen(point);
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0);
                // Raise matches handlers by name and parameter count, so this picks the
                // OnMouseDown overload that takes the event, false and null.
                Raise(formatted, "OnMouseDown", press, false, null);
                Raise(formatted, "OnMouseUp", press);
                // OnMouseUp is called with one argument and OnClick with none, in the order a real
                // click sends them.
                Raise(formatted, "OnClick");
                Assert.NotNull(clicked);
                // LinkRef is the anchor's href, and LinkText is the anchor's visible text.
                Assert.Equal("http://localhost/job/4711", clicked.LinkRef);
                Assert.Equal("job 4711", clicked.LinkText);
            }
        }

        // A visited link of no reference is saved with the others and loaded again.
        [Fact]
        public void VisitedLinksWithALinkOfNoReferenceAreSavedAndLoaded()
        {
            VisitedLinksCollection links = new VisitedLinksCollection();
            links.Add("http://localhost/job/4711");
            // A null entry is added alongside a normal one.
            links.Add(null);
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // The collection writes itself with SaveAsBinary, and after rewinding, a fresh
                // collection reads it back with LoadFromBinary.
                links.SaveAsBinary(stream);
                stream.Position = 0;
                VisitedLinksCollection loaded = new VisitedLinksCollection();
                loaded.LoadFromBinary(stream);
                Assert.True(loaded.Contains("http://localhost/job/4711"));
                // Both the normal entry and the null entry survive the round trip.
                Assert.True(loaded.Contains(null));
            }
        }

        // An edit after an undo leaves nothing to redo, so a redo does not bring the undone state back over the edit.
        [Fact]
        public void AnEditAfterAnUndoInTheFormattedEditorLeavesNothingToRedo()
        {
            using (Form form = new Form())
            using (Infragistics.Win.UltraWinScrollBar.UltraScrollBar host = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar())
            {
                host.Bounds = new Rectangle(0, 0, 300, 20);
                form.Controls.Add(host);
                form.Show();
                // This editor is built with true, and the assertion below shows that EnterEditMode
                // then succeeds.
                FormattedLinkEditor editor = new FormattedLinkEditor(true);
                EmbeddableUIElementBase element = editor.GetEmbeddableElement(host.UIElement, new LinkOwner { Control = host }, null, true, true, true, false, null);
                element.Rect = new Rectangle(0, 0, 300, 20);
                Assert.True(editor.EnterEditMode(element));

                editor.EditInfo.SelectAll();
                Assert.True(editor.PerformAction(FormattedLinkEditorAction.Delete, false, false));
                // Selecting all and deleting empties the text, which GetText(true) reads back.
                Assert.Equal(string.Empty, editor.GetText(true));
                Assert.True(editor.PerformAction(FormattedLinkEditorAction.Undo, false, false));
                // Undo restores the full sentence.
                Assert.Equal("Results of job 4711 are in.", editor.GetText(true));

                editor.PerformAction(FormattedLinkEditorAction.DocumentEnd, false, false);
                // At the end of the document, Backspace removes the final full stop. This is a new
                // edit made after the undo.
                Assert.True(editor.PerformAction(FormattedLinkEditorAction.Backspace, false, false));
                editor.PerformAction(FormattedLinkEditorAction.Redo, false, false);
                // The redo's result is ignored. The text still lacks the full stop, so the redo
                // did not bring the deleted state back.
                Assert.Equal("Results of job 4711 are in", editor.GetText(true));
            }
        }

        /// <summary>
        /// An owner that reports printing and returns the element stored in it as the editor
        /// element, so measuring goes down the printing path.
        /// </summary>
        private class PrintingLinkOwner : LinkOwner
        {
            public EmbeddableUIElementBase Element;
            public override EmbeddableUIElementBase GetEditorElement(object ownerContext) { return this.Element; }
            public override bool IsPrinting(object ownerContext) { return true; }
        }

        // A part that runs to the end of the text (a selection at the end of a run) starts where the text before it ends
        // and ends where the whole text ends (measured by GDI+, as a print is).
        [Fact]
        public void APartAtTheEndOfATextIsMeasuredFromWhereTheTextBeforeItEndsToTheEnd()
        {
            using (Form form = new Form())
            using (Infragistics.Win.UltraWinScrollBar.UltraScrollBar host = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar())
            using (Bitmap bitmap = new Bitmap(300, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                host.Bounds = new Rectangle(0, 0, 300, 20);
                form.Controls.Add(host);
                form.Show();
                PrintingLinkOwner printing = new PrintingLinkOwner { Control = host };
                // The element is built for the printing owner and stored back into it, so
                // GetEditorElement returns this same element.
                EmbeddableUIElementBase element = printing.Element = new FormattedLinkEditor(false).GetEmbeddableElement(host.UIElement, printing, null, true, true, true, false, null);
                element.Rect = new Rectangle(0, 0, 300, 20);
                element.Draw(graphics, element.Rect, false, AlphaBlendMode.Standard);
                FormattedTextUIElement formatted = (FormattedTextUIElement)element.GetDescendant(typeof(FormattedTextUIElement));
                const System.Reflection.BindingFlags internals = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                // LinkLabelOwner and PositionElementsCache are internal and reached by reflection.
                // The cache is built from that owner and the bitmap's graphics, and disposed when
                // the block ends.
                object owner = typeof(FormattedTextUIElement).GetProperty("LinkLabelOwner", internals).GetValue(formatted, null);
                Type cacheType = typeof(FormattedTextUIElement).Assembly.GetType("Infragistics.Win.FormattedLinkLabel.PositionElementsCache");
                using (IDisposable cache = (IDisposable)Activator.CreateInstance(cacheType, owner, graphics))
                {
                    // Measures a slice of the text Results of job, given a start index and a
                    // length, in the font created above.
                    Func<int, int, Rectangle> measurePart = (index, length) =>
                        (Rectangle)cacheType.GetMethod("MeasurePart", internals).Invoke(cache, new object[] { "Results of job", index, length, font });

                    // Results of job has 14 characters. The first 11 are Results of followed by a
                    // space, and the last 3 are job, so the tail starts at index 11.
                    Rectangle whole = measurePart(0, 14), head = measurePart(0, 11), tail = measurePart(11, 3);
                    // One pixel either way allows for rounding: the tail should start where the
                    // head ends and end where the whole text ends.
                    Assert.InRange(tail.X, head.Right - 1, head.Right + 1);
                    Assert.InRange(tail.Right, whole.Right - 1, whole.Right + 1);
                }
            }
        }

        // Elements and controls react to the mouse through their own handlers, called here as the mouse reaches them
        // (the palette info that lays out the palette's parts is refused by its licence, so a well is made as the grid
        // makes it and its handlers are called).
        private static void Raise(object target, string handler, params object[] args)
        {
            // Searches public and non-public instance methods, inherited ones included, and calls
            // the first whose name and parameter count match. Parameter types are not compared, so
            // two overloads with the same count are told apart only by which one GetMethods
            // returns first.
            foreach (System.Reflection.MethodInfo method in target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                if (method.Name == handler && method.GetParameters().Length == args.Length)
                {
                    method.Invoke(target, args);
                    return;
                }
            // If no method matches both the name and the count, a MissingMethodException naming
            // the target's type is thrown.
            throw new MissingMethodException(target.GetType().Name, handler);
        }

        [Fact]
        public void TheColorPaletteShowsAWellsColorAndPicksItWithItsEvents()
        {
            using (UltraColorPalette palette = new UltraColorPalette())
            {
                Color changedTo = Color.Empty;
                ColorWellEventArgs doubleClicked = null;
                // ColorChanged records the palette's colour at the moment the event is raised.
                palette.ColorChanged += (sender, e) => changedTo = palette.Color;
                palette.ColorWellDoubleClick += (sender, e) => doubleClicked = e;

                Color orange = Color.FromArgb(255, 128, 0);
                // The well is built directly for orange at column 3, row 1, the position that the
                // double-click reports later.
                ColorWellUIElement well = new ColorWellUIElement(palette.UIElement, orange, new Point(3, 1));
                AppearanceData appearance = new AppearanceData();
                // The flags name the properties asked for, and ResolveAppearance fills them into
                // appearance.
                AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;
                well.ResolveAppearance(ref appearance, ref flags);
                Assert.Equal(orange, appearance.BackColor);
                // The border is darker than the fill, judged by brightness.
                Assert.True(appearance.BorderColor.GetBrightness() < orange.GetBrightness());

                // A left-button release on the well picks its colour and raises ColorChanged.
                Raise(well, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(orange, palette.Color);
                Assert.Equal(orange, changedTo);

                // The OnDoubleClick overload used takes a single bool.
                Raise(well, "OnDoubleClick", false);
                Assert.Equal(orange, doubleClicked.Color);
                Assert.Equal(3, doubleClicked.ColumnIndex);
                Assert.Equal(1, doubleClicked.RowIndex);
            }
        }

        /// <summary>
        /// An owner like LinkOwner, but with a Color data type and a fixed value of red.
        /// </summary>
        private class ColorOwner : Infragistics.Win.UltraWinEditors.DefaultEditorOwner
        {
            public Control Control;
            public ColorOwner() : base(new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings { DataType = typeof(Color) }) { }
            public override Control GetControl(object ownerContext) { return this.Control; }
            public override object GetValue(object ownerContext) { return Color.Red; }
        }

        [Fact]
        public void TheColorPickerShowsItsColorAndGivesTheColorPickedInItsDropDown()
        {
            using (Form form = new Form())
            using (Infragistics.Win.UltraWinScrollBar.UltraScrollBar host = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar())
            {
                host.Bounds = new Rectangle(0, 0, 200, 20);
                form.Controls.Add(host);
                form.Show();
                ColorPickerEditor picker = new ColorPickerEditor { Style = Infragistics.Win.UltraWinEditors.ColorPickerEditorStyle.VisualStudio };
                EmbeddableUIElementBase element = picker.GetEmbeddableElement(host.UIElement, new ColorOwner { Control = host }, null, true, true, true, false, null);
                element.Rect = new Rectangle(0, 0, 150, 20);
                // Builds the element's children, so the colour box exists for Find.
                element.VerifyChildElements();
                AppearanceData swatch = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.BackColor;
                // The picker's swatch box resolves its back colour to the owner's red.
                Find<ColorBoxUIElement>(element).ResolveAppearance(ref swatch, ref flags);
                Assert.Equal(Color.Red, swatch.BackColor);

                // Edit mode is entered before the drop down opens. The open drop-down control is
                // then fetched for the host and driven by key presses.
                Assert.True(picker.EnterEditMode(element));
                Assert.True(picker.DropDown());
                IColorPickerChildControl box = (IColorPickerChildControl)DropDownManager.GetCurrentDropDownControl(host);
                // The box opens on the red bucket; the next bucket to the right is yellow.
                Assert.True(box.ProcessKey(Keys.Right));
                // Enter picks the selected bucket and closes the drop down, and the value becomes
                // yellow (255, 255, 0).
                Assert.True(box.ProcessKey(Keys.Enter));
                Assert.False(picker.IsDroppedDown);
                Assert.Equal(Color.FromArgb(255, 255, 0), (Color)picker.Value);
                // the palette style's colour palette lays itself out by its palette info, which the licence refuses
                picker.Style = Infragistics.Win.UltraWinEditors.ColorPickerEditorStyle.ColorPalette;
                // With the ColorPalette style, DropDown throws a LicenseException.
                Assert.Throws<System.ComponentModel.LicenseException>(() => picker.DropDown());
                picker.ExitEditMode(true, true);
            }
        }
        [Fact]
        public void TheImageEditorDrawsARectangleWithOutlineAndFillOnItsImage()
        {
            using (UltraImageEditor editor = new UltraImageEditor())
            using (Bitmap white = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(white))
                    g.Clear(Color.White);
                // An 8 by 8 image shown in an 80 by 80 control gives each pixel 10 by 10 control
                // units, so control point x falls on pixel x / 10.
                editor.Size = new Size(80, 80);
                editor.Image = white;
                editor.EditMode = ImageEditMode.DrawFilledRectangleWithOutline;
                editor.DrawingForeColor = Color.Red;
                editor.DrawingBackColor = Color.Blue;
                int changes = 0;
                // Counts image changes, so the test can check that a whole drag counts as one.
                editor.ImageChanged += (sender, e) => changes++;

                // Each pixel shows as a square of 10: the drag goes from pixel (1, 1) to pixel (5, 4).
                Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 15, 15, 0));
                // The move and the release at (55, 45) fall on pixel (5, 4), the opposite corner
                // from the press.
                Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 55, 45, 0));
                Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 55, 45, 0));

                // The whole drag counts as a single image change.
                Assert.Equal(1, changes);
                using (Bitmap image = editor.Image)
                {
                    // The outline is red at the corners and along the top edge, the fill at (3, 2)
                    // is blue, and (6, 5) and (0, 0), outside the rectangle, stay white.
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(1, 1).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(3, 1).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(5, 4).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(3, 2).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(6, 5).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(0, 0).ToArgb());
                }
            }
        }

        [Fact]
        public void TheImageEditorMovesASelectionAndDrawsATextIntoItsImage()
        {
            using (UltraImageEditor editor = new UltraImageEditor())
            using (Bitmap white = new Bitmap(32, 24))
            {
                using (Graphics g = Graphics.FromImage(white))
                {
                    g.Clear(Color.White);
                    // A red 2 by 2 block at (1, 1) is the content that gets selected and moved.
                    g.FillRectangle(Brushes.Red, 1, 1, 2, 2);
                }
                // A 32 by 24 image in a 320 by 240 control again gives 10 control units per pixel.
                editor.Size = new Size(320, 240);
                editor.Image = white;
                editor.EditMode = ImageEditMode.SelectRectangle;
                int changes = 0;
                editor.ImageChanged += (sender, e) => changes++;

                // Each pixel shows as a square of 10: the red pixels (1, 1) to (2, 2) are selected, then dragged by (4, 3).
                Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 15, 15, 0));
                Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 25, 25, 0));
                Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 25, 0));
                // Dragging from (15, 15) to (25, 25) covers pixels (1, 1) to (2, 2), a 2 by 2
                // selection.
                Assert.Equal(new Rectangle(1, 1, 2, 2), editor.SelectionRectangle);
                // Selecting alone changes no pixels.
                Assert.Equal(0, changes);
                Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 15, 15, 0));
                // Pressing inside the selection and dragging 40 by 30 control units moves it by 4
                // by 3 pixels, so (1, 1) becomes (5, 4).
                Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 55, 45, 0));
                Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 55, 45, 0));
                Assert.Equal(new Rectangle(5, 4, 2, 2), editor.SelectionRectangle);
                // The move counts as one change.
                Assert.Equal(1, changes);
                using (Bitmap image = editor.Image)
                {
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(5, 4).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(6, 5).ToArgb());
                    // The place the selection left becomes fully transparent, with alpha 0, rather
                    // than white.
                    Assert.Equal(0, image.GetPixel(1, 1).A);
                    // (3, 3) was never red, so it stays white.
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(3, 3).ToArgb());
                }

                // The text tool types at the pixel clicked, (10, 8), in the fore colour.
                editor.EditMode = ImageEditMode.DrawText;
                // Changing the edit mode drops the selection.
                Assert.Equal(Rectangle.Empty, editor.SelectionRectangle);
                editor.DrawingForeColor = Color.Blue;
                // 105 / 10 and 85 / 10, rounded down, give pixel (10, 8).
                Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 105, 85, 0));
                Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 105, 85, 0));
                Raise(editor, "OnKeyPress", new KeyPressEventArgs('T'));
                // After one typed character, the selection rectangle bounds the drawn text.
                Rectangle text = editor.SelectionRectangle;
                Assert.Equal(new Point(10, 8), text.Location);
                Assert.False(text.IsEmpty);
                using (Bitmap image = editor.Image)
                {
                    int blue = 0;
                    // Every blue pixel must lie inside the text rectangle, and there must be more
                    // than three of them, so the character was actually drawn.
                    for (int x = 0; x < 32; x++)
                        for (int y = 0; y < 24; y++)
                        {
                            int argb = image.GetPixel(x, y).ToArgb();
                            if (argb == Color.Blue.ToArgb())
                                Assert.True(text.Contains(x, y), x + ", " + y + " is blue");
                            if (argb == Color.Blue.ToArgb())
                                blue++;
                        }
                    Assert.True(blue > 3, blue + " blue pixels");
                    // Typing left the moved red block untouched.
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(5, 4).ToArgb());
                }
            }
        }

        // Undo takes back a move with the selection it made, redo does it again; Delete takes the selected pixels away (the
        // image under them stays); the text tool's backspace takes the last character out of the image.
        [Fact]
        public void TheImageEditorUndoesAMovedSelectionAndDeletesSelectedPixelsAndTypedText()
        {
            using (UltraImageEditor editor = new UltraImageEditor())
            using (Bitmap white = new Bitmap(32, 24))
            {
                using (Graphics g = Graphics.FromImage(white))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Red, 1, 1, 2, 2);
                }
                editor.Size = new Size(320, 240);
                editor.Image = white;
                editor.EditMode = ImageEditMode.SelectRectangle;
                // Performs one press, move and release, from one control point to another.
                Action<int, int, int, int> drag = (x1, y1, x2, y2) =>
                {
                    Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
                    Raise(editor, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
                    Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
                };
                drag(15, 15, 25, 25);
                // The same selection and move as in the previous test: pixels (1, 1) to (2, 2) are
                // selected and then moved to (5, 4).
                drag(15, 15, 55, 45);

                editor.Undo();
                // Undo removes the selection together with the move: (1, 1) is red again and (5,
                // 4) is white.
                Assert.Equal(Rectangle.Empty, editor.SelectionRectangle);
                Assert.Equal(Color.Red.ToArgb(), editor.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), editor.GetPixel(5, 4).ToArgb());
                editor.Redo();
                // Redo puts back both the moved pixels and the selection at (5, 4).
                Assert.Equal(new Rectangle(5, 4, 2, 2), editor.SelectionRectangle);
                Assert.Equal(Color.Red.ToArgb(), editor.GetPixel(5, 4).ToArgb());

                // Delete empties the selection and turns (5, 4) back to white, while (1, 1) stays
                // transparent from the move.
                Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(Rectangle.Empty, editor.SelectionRectangle);
                Assert.Equal(Color.White.ToArgb(), editor.GetPixel(5, 4).ToArgb());
                Assert.Equal(0, editor.GetPixel(1, 1).A);

                editor.EditMode = ImageEditMode.DrawText;
                Raise(editor, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 105, 85, 0));
                Raise(editor, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 105, 85, 0));
                // Counts pure black pixels in the whole image. The fore colour is never set in
                // this test, and the assertions expect the text in black.
                Func<int> inked = () =>
                {
                    int black = 0;
                    for (int x = 0; x < 32; x++)
                        for (int y = 0; y < 24; y++)
                            black += editor.GetPixel(x, y).ToArgb() == Color.Black.ToArgb() ? 1 : 0;
                    return black;
                };
                Raise(editor, "OnKeyPress", new KeyPressEventArgs('T'));
                Assert.True(inked() > 3);
                // A backspace after the single character leaves no text: the selection is empty
                // and no black pixels remain.
                Raise(editor, "OnKeyPress", new KeyPressEventArgs('\b'));
                Assert.Equal(Rectangle.Empty, editor.SelectionRectangle);
                Assert.Equal(0, inked());
            }
        }

        [Fact]
        public void AProgressBarEditorRendersAnObjectColumnButNoOtherReferenceType()
        {
            ProgressBarEditor editor = new ProgressBarEditor();

            // Any object type can be rendered, but a reference type such as Form cannot.
            Assert.True(editor.CanRenderType(typeof(object)));
            Assert.False(editor.CanRenderType(typeof(Form)));
        }

        // A grab remembers the colour it starts from: Escape on a later grab puts back that grab's colour.
        [Fact]
        public void EscapeOnASecondColorGrabPutsBackTheColorFromBeforeThatGrab()
        {
            using (UltraColorPalette palette = new UltraColorPalette())
            {
                // The first grab starts from red. The colour set between the press and the release
                // stands for the picked colour, blue, which the release keeps.
                palette.Color = Color.Red;
                ColorGrabberUIElement grabber = new ColorGrabberUIElement(palette.UIElement);
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

                Raise(grabber, "OnMouseDown", press, false, null);
                palette.Color = Color.Blue;
                Raise(grabber, "OnMouseUp", press);

                Raise(grabber, "OnMouseDown", press, false, null);
                palette.Color = Color.Green;
                // The second grab starts from blue. The assertions read CancelCaptureOnEscape and
                // then expect blue, the colour from before the second grab, not red from before
                // the first.
                Assert.True(grabber.CancelCaptureOnEscape);
                Assert.Equal(Color.Blue.ToArgb(), palette.Color.ToArgb());
            }
        }

        private class WheelColorSelector : ColorSelector
        {
            /// <summary>
            /// Sends a wheel event with the given delta at client point (5, 5) through the
            /// protected OnMouseWheel.
            /// </summary>
            public void Wheel(int delta)
            {
                this.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 5, 5, delta));
            }
        }

        [Fact]
        public void TheColorSelectorScrollsItsColorsWithTheMouseWheelAwayFromItsParentsCorner()
        {
            using (Form form = new Form { ClientSize = new Size(300, 400) })
            {
                // The selector is placed away from the form's top-left corner, at (20, 200).
                WheelColorSelector selector = new WheelColorSelector { Location = new Point(20, 200), Size = new Size(150, 100) };
                form.Controls.Add(selector);
                form.Show();
                Color first = selector.GetColorFromPoint(5, 5);

                // One notch down (-120) scrolls the colours, so the colour at (5, 5) changes.
                selector.Wheel(-120);
                Assert.NotEqual(first, selector.GetColorFromPoint(5, 5));
            }
        }

        // A palette's columns saved and loaded report a change of one column once, as before the save.
        [Fact]
        public void ALoadedPaletteColumnsCollectionReportsAColumnsChangeOnce()
        {
            // The collection is created through a non-public constructor that is passed 4 and
            // null.
            GridPaletteColumnsCollection columns = (GridPaletteColumnsCollection)Activator.CreateInstance(typeof(GridPaletteColumnsCollection),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { 4, null }, null);
            // One column is added before the round trip, so loaded[0] exists.
            columns.Add();
            GridPaletteColumnsCollection loaded = MiscControlsTests.SaveAndLoad(columns);
            int changes = 0;
            // The handler is attached only to the loaded copy, so the count covers changes
            // reported after the load.
            loaded.SubObjectPropChanged += propChange => changes++;

            loaded[0].SpacingAfter = 3;
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ResettingAControlsToolTipResetsItsFormattedTextAndStyle()
        {
            using (Button button = new Button())
            using (UltraToolTipManager manager = new UltraToolTipManager())
            {
                UltraToolTipInfo info = new UltraToolTipInfo();
                info.ToolTipTextFormatted = "<b>Saved</b> three files";
                info.ToolTipTextStyle = ToolTipTextStyle.Formatted;
                manager.SetUltraToolTip(button, info);

                // After the reset, the tip info no longer differs from its defaults, even though
                // formatted text and a style had been set.
                manager.ResetUltraToolTip(button);
                Assert.False(manager.GetUltraToolTip(button).ShouldSerialize());
            }
        }

        // A palette's text box element takes back the editor's element of its last layout, set up for this layout's owner
        // and context (as a colour component's text box does for its own component).
        [Fact]
        public void AnEditorsElementTakenBackFromTheLastLayoutServesTheOwnerAndContextOfThisLayout()
        {
            using (UltraColorPalette palette = new UltraColorPalette())
            {
                // The box is created directly on the palette's element. The red and green owners
                // differ only as separate objects.
                EditorContainerUIElement box = new EditorContainerUIElement(palette.UIElement);
                EditorWithText editor = new EditorWithText();
                ColorOwner red = new ColorOwner { Control = palette }, green = new ColorOwner { Control = palette };
                // GetEmbeddableElement is non-public and takes the editor, the owner, the owner
                // context and the elements of the last layout.
                System.Reflection.MethodInfo get = typeof(EditorContainerUIElement).GetMethod("GetEmbeddableElement",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                UIElementsCollection last = new UIElementsCollection();
                // The first call gets an empty last layout, and the element it returns becomes the
                // only entry of last.
                last.Add((EmbeddableUIElementBase)get.Invoke(box, new object[] { editor, red, "Red", new UIElementsCollection() }));

                // The second call passes last along with the green owner and context. The element
                // returned must report those, whichever element it is.
                EmbeddableUIElementBase element = (EmbeddableUIElementBase)get.Invoke(box, new object[] { editor, green, "Green", last });
                Assert.Same(green, element.Owner);
                Assert.Equal("Green", element.OwnerContext);
            }
        }

        // A palette row saved and loaded keeps its style and single-button text and colour.
        [Fact]
        public void ALoadedPaletteRowKeepsItsStyleAndSingleButtonTextAndColor()
        {
            // A row with a single green colour is switched to the single colour button style, with
            // its own text and colour.
            GridPaletteRow row = new GridPaletteRow(new[] { Color.Green });
            row.Style = GridPaletteRowStyle.SingleColorButton;
            row.SingleRowButtonText = "More colours";
            row.SingleRowButtonColor = Color.Blue;

            GridPaletteRow loaded = MiscControlsTests.SaveAndLoad(row);
            Assert.Equal(GridPaletteRowStyle.SingleColorButton, loaded.Style);
            Assert.Equal("More colours", loaded.SingleRowButtonText);
            // Colours are compared by ARGB value.
            Assert.Equal(Color.Blue.ToArgb(), loaded.SingleRowButtonColor.ToArgb());
        }
    }
}
