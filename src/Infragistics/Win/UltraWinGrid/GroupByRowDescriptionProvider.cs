using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Text provider used by a group by rows description UIElement.
    /// </summary>
	internal class GroupByRowDescriptionProvider : TextProviderBase
	{
		internal GroupByRowDescriptionProvider( UIElement element ) : base( element )
		{
		}
		/// <summary>
		/// Returns the text to display in the element.
		/// </summary>
		/// <param name="textElement">The <see cref="DependentTextUIElement"/> for which the text is being requested.</param>
		/// <returns>The text to display.</returns>
		public override string GetText( DependentTextUIElement textElement )
		{
			// Looks up the group by row from the text element's ancestors; a missing row would
			// fail at the property access below.
			UltraGridGroupByRow row = (UltraGridGroupByRow)textElement.GetContext( typeof( UltraGridGroupByRow ), true);
			
			// Returns an empty string, not null, so the element renders blank when the description
			// is hidden.
			if ( false == row.DescriptionVisible )
				return string.Empty;

			return row.DescriptionWithSummaries;
		}
	}
}
