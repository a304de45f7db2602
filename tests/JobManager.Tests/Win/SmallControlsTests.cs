using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The small controls: the progress bar's label and range, the tool tip manager's formatted tips, the message box.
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
