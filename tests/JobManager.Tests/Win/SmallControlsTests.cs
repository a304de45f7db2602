using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The small controls: the status bar's panels, the progress bar's label and range, the tool tip manager's formatted tips, the message box.
    /// </summary>
    public class SmallControlsTests
    {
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
                UIElementButtonStyle resolved = button.ButtonStyle;
                Assert.Equal(UIElementButtonStyle.Default, button.Style);

                button.Style = UIElementButtonStyle.WindowsXPCommandButton;
                Assert.Equal(UIElementButtonStyle.WindowsXPCommandButton, button.ButtonStyle);

                button.Style = UIElementButtonStyle.Default;
                Assert.Equal(resolved, button.ButtonStyle);
            }
        }

        [Fact]
        public void TheStatusBarShowsTextPanelsAndAProgressPanelWithItsValue()
        {
            using (Form form = new Form())
            using (UltraStatusBar bar = new UltraStatusBar())
            {
                form.ClientSize = new Size(400, 100);
                UltraStatusPanel caption = new UltraStatusPanel { Text = "Action:", SizingMode = PanelSizingMode.Automatic };
                UltraStatusPanel info = new UltraStatusPanel("Info") { Text = "Copying", SizingMode = PanelSizingMode.Spring, Width = 50 };
                UltraStatusPanel progress = new UltraStatusPanel("Progress") { Style = PanelStyle.Progress, Width = 120 };
                bar.Panels.AddRange(new[] { caption, info, progress });
                progress.ProgressBarInfo.Maximum = 200;
                progress.ProgressBarInfo.Label = "[Value] of [Maximum]";
                bar.Panels["Progress"].ProgressBarInfo.Value = 50;
                form.Controls.Add(bar);
                form.Show();
                using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));

                var panels = new System.Collections.Generic.List<StatusPanelUIElement>();
                foreach (UIElement child in bar.UIElement.ChildElements)
                    panels.Add((StatusPanelUIElement)child);
                Assert.Equal(3, panels.Count);
                Assert.Equal("Action:", Find<StatusPanelTextUIElement>(panels[0]).Text);
                Assert.Equal("Copying", Find<StatusPanelTextUIElement>(panels[1]).Text);
                Assert.Equal("50 of 200", Find<ProgressFillTextUIElement>(panels[2]).Text);
                // The spring panel takes the width the others leave.
                Assert.True(panels[1].Rect.Width > 50);
                Assert.Equal(120, panels[2].Rect.Width);
                Assert.Throws<ArgumentOutOfRangeException>(() => progress.ProgressBarInfo.Value = 201);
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
                Assert.Equal(150, bar.Value);
            }
        }

        [Fact]
        public void AMessageBoxShowsCaptionTextAndButtonsAndReturnsTheButtonPressed()
        {
            string caption = null, text = null;
            int buttons = 0;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    foreach (Control child in form.Controls)
                    {
                        MessageBoxControl box = child as MessageBoxControl;
                        if (box == null || !box.IsHandleCreated)
                            continue;
                        Application.Idle -= idle;
                        caption = form.Text;
                        text = box.MessageBoxInfo.Text;
                        box.Refresh();
                        AccessibleObject accessible = box.AccessibilityObject;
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
                result = UltraMessageBoxManager.Show("Delete the job?", "Job manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
            finally
            {
                Application.Idle -= idle;
            }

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
                UltraToolTipInfo info = new UltraToolTipInfo("<b>Saved</b> three files", ToolTipImage.None, "Result", DefaultableBoolean.True);
                info.ToolTipTextStyle = ToolTipTextStyle.Formatted;
                manager.SetUltraToolTip(button, info);

                manager.ShowToolTip(button);
                Assert.True(manager.IsToolTipVisible(button));
                manager.HideToolTip();
                Assert.False(manager.IsToolTipVisible(button));
            }
        }
    }
}
