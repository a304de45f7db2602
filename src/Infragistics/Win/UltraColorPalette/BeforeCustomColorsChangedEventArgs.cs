using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Event arguments for the <b><see cref="UltraColorPalette.BeforeCustomColorsChanged"/></b> event
    /// that provides information about custom color change.
	/// </summary>
	/// <seealso cref="UltraColorPalette.AfterCustomColorsChanged"/>
	/// <seealso cref="UltraColorPalette.BeforeCustomColorsChanged"/>
	public class BeforeCustomColorsChangedEventArgs : CancelEventArgs
    {
        /// <summary>
        /// These values are read-only; a handler can only veto the change through Cancel, not alter
        /// the color or index.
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
        public BeforeCustomColorsChangedEventArgs(CustomColorsChangeType changeType, System.Drawing.Color color, int index)
        {
            // The index is stored without any range check against the custom colors.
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
        /// Type of event that will be fired.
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
