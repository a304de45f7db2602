using System;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// Event arguments for the <see cref="UltraColorPalette">UltraColorPalette</see>
    /// <see cref="UltraColorPalette.ColorChanged">ColorChanged</see> event.
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorChangedEventArgs">ColorChangedEventArgs</see>.
        /// </summary>
        public ColorChangedEventArgs()
        {
        }
    }
}
