using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace JobManager.Tests.Win
{
    /// <summary>
    /// The small controls: the progress bar's label and range, the tool tip manager's formatted tips.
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
