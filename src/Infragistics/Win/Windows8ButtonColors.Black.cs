/*
 * Fixes button face, border and text colors for the normal, hot and pressed states once, when the
 * class is first initialized. Each high-contrast-dependent field reads
 * SystemInformation.HighContrast at that moment, so a later change to the system setting is not
 * reflected.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    internal static class Windows8ButtonColors
    {
        internal static readonly Color ButtonFace = (HighContrast) ? Color.Black : Color.FromArgb(0xed, 0xed, 0xed);
        internal static readonly Color ButtonFaceHot = (HighContrast) ? SystemColors.Highlight : Color.FromArgb(0xe5, 0xf1, 0xfc);
        internal static readonly Color ButtonFacePressed = (HighContrast) ? Color.Black : Color.FromArgb(0xcf, 0xe6, 0xfc);

        internal static readonly Color ButtonBorder = (HighContrast) ? Color.White : Color.FromArgb(0xac, 0xac, 0xac);
        internal static readonly Color ButtonBorderHot = (HighContrast) ? Color.White : Color.FromArgb(0x7e, 0xb4, 0xea);
        internal static readonly Color ButtonBorderPressed = (HighContrast) ? Color.White : Color.FromArgb(0x56, 0x9d, 0xe5);

        internal static readonly Color ButtonForeColor = HighContrast ? Color.White : Color.Black;
        internal static readonly Color ButtonForeColorHot = Color.Black;
        /// <summary>
        /// Static initializers run in textual order, so ButtonForeColor is already assigned here.
        /// Moving this line above it would copy Color.Empty instead.
        /// </summary>
        internal static readonly Color ButtonForeColorPressed = ButtonForeColor;
        internal static readonly Color ButtonForeColorInactive = Color.FromArgb(128, 128, 128);

        private static bool HighContrast
        {
            get { return SystemInformation.HighContrast; }
        }
    }
}
