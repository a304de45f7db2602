namespace Infragistics.Win.Design
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The drop-down of the <see cref="AlphaLevelEditor"/>: a track bar over the alpha levels
    /// 0 to 255 that reports each level the user picks.
    /// </summary>
    public class AlphaLevelEditorForm : Form
    {
        /// <summary>
        /// Handles the choice of an alpha level.
        /// </summary>
        public delegate void OnAlphaLevelChangedEventHandler(object sender, AlphaLevelChangedEventArgs e);

        /// <summary>
        /// The alpha level the user picked.
        /// </summary>
        public class AlphaLevelChangedEventArgs : EventArgs
        {
            private readonly short alphaLevel;

            public AlphaLevelChangedEventArgs(short alphaLevel)
            {
                this.alphaLevel = alphaLevel;
            }

            public short AlphaLevel
            {
                get { return this.alphaLevel; }
            }
        }

        /// <summary>
        /// Raised when the user picks an alpha level.
        /// </summary>
        public event OnAlphaLevelChangedEventHandler OnAlphaLevelChanged;

        private readonly TrackBar trackBar;
        private readonly Label valueLabel;

        /// <summary>
        /// Creates the drop-down showing <paramref name="alphaLevel"/>; a level outside 0 to 255 shows as 255.
        /// </summary>
        public AlphaLevelEditorForm(short alphaLevel)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Size = new Size(200, 56);

            this.trackBar = new TrackBar();
            this.trackBar.Minimum = 0;
            this.trackBar.Maximum = 255;
            this.trackBar.TickFrequency = 16;
            this.trackBar.LargeChange = 16;
            this.trackBar.Value = alphaLevel >= 0 && alphaLevel <= 255 ? alphaLevel : 255;
            this.trackBar.Dock = DockStyle.Top;
            this.trackBar.ValueChanged += new EventHandler(this.OnTrackBarValueChanged);

            this.valueLabel = new Label();
            this.valueLabel.Dock = DockStyle.Bottom;
            this.valueLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.valueLabel.Text = this.trackBar.Value.ToString();

            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.trackBar);
        }

        private void OnTrackBarValueChanged(object sender, EventArgs e)
        {
            short level = (short)this.trackBar.Value;
            this.valueLabel.Text = level.ToString();

            if (this.OnAlphaLevelChanged != null)
                this.OnAlphaLevelChanged(this, new AlphaLevelChangedEventArgs(level));
        }
    }
}
