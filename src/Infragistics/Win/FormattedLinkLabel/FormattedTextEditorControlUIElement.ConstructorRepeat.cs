/*
 * Concrete element type that adds no state or behavior of its own beyond its base class.
 */
namespace Infragistics.Win.FormattedLinkLabel
{
    using Infragistics.Win;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;

    public class FormattedTextEditorControlUIElement : FormattedTextEditorControlUIElementBase
    {
        /// <summary>
        /// All initialization happens in the base constructor, which receives the editor control.
        /// </summary>
        public FormattedTextEditorControlUIElement(UltraFormattedTextEditor control) : base(control)
        {
        }
    }
}
