/*
 * Holds the link location and display text produced by a HYPERLINK call; converting it to text
 * gives the friendly name, not the location.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// The result of a HYPERLINK function call.
    /// </summary>
    internal class HyperlinkResult
    {
        public readonly string FriendlyName;
        public readonly string LinkLocation;

        /// <summary>
        /// Arguments come in location, name order, the reverse of the field declarations.
        /// </summary>
        public HyperlinkResult(string linkLocation, string friendlyName)
        {
            this.FriendlyName = friendlyName;
            this.LinkLocation = linkLocation;
        }

        public override string ToString()
        {
            return this.FriendlyName;
        }
    }
}
