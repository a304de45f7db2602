using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	public partial class FormattedString
	{
		#region Properties

		/// <summary>
		/// The object whose text the string is (a chart's text area), told when the string changes; null for none.
		/// </summary>
		internal IFormattedStringOwner Owner { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The fonts of the formatting runs of the string that set a font, in the order of the runs.
		/// </summary>
		internal IEnumerable<FormattedStringFont> GetFormattingRuns()
		{
			FormattedStringElement formatted = this.Element as FormattedStringElement;
			if ( formatted == null || formatted.FormattingRuns == null )
				yield break;

			foreach ( FormattingRunBase run in formatted.FormattingRuns )
			{
				if ( run.HasFont )
					yield return new FormattedStringFont( run.GetFontInternal( null ) );
			}
		}

		#endregion // Methods
	}
}
