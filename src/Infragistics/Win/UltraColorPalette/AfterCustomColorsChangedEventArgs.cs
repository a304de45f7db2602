using System;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Event arguments for the <b><see cref="UltraColorPalette.AfterCustomColorsChanged"/></b> event
    /// that provides information about custom color change.
	/// </summary>
	/// <seealso cref="UltraColorPalette.AfterCustomColorsChanged"/>
	/// <seealso cref="UltraColorPalette.BeforeCustomColorsChanged"/>
    public class AfterCustomColorsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// All three fields are set once in the constructor and exposed read-only, so handlers see
        /// the change exactly as it was reported.
        /// </summary>
        private System.Drawing.Color color;
        private CustomColorsChangeType changeType;
        private int index;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="changeType"><see cref="CustomColorsChangeType"/> enum value representing why the event was raised.</param>
        /// <param name="color">in which the event ocurred</param>
        /// <param name="index">of custom color.</param>
        public AfterCustomColorsChangedEventArgs(CustomColorsChangeType changeType, System.Drawing.Color color, int index)
        {
            // The index is stored as given and not checked against the custom colors collection,
            // so handlers should not assume it is in range.
            this.changeType = changeType;
            this.color = color;
            this.index = index;
        }

        /// <summary>
        /// <para>Custom color</para>
        /// </summary>
        public System.Drawing.Color Color
        {
            get { return this.color; }
        }

        /// <summary>
        /// Type of event that was fired.
        /// </summary>
        public CustomColorsChangeType ChangeType
        {
            get { return this.changeType; }
        }

        /// <summary>
        /// Index of a custom color.
        /// </summary>
        public int Index
        {
            get { return this.index; }
        }
    }
}
