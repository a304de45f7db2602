namespace Infragistics.Documents.Excel
{
	internal partial class WorkbookBuiltInStyle
	{
		/// <summary>
		/// The Normal style is made with the workbook and stays when the styles of a loaded file replace the others.
		/// </summary>
		internal override bool IsAutomatic
		{
			get { return this.IsNormalStyle; }
		}

		/// <summary>
		/// Whether the style is one of the built-in styles of the .xls format (Normal, the row and column outline levels,
		/// Comma, Currency, Percent, Comma [0], Currency [0], Hyperlink and Followed Hyperlink), which a STYLE record
		/// names by its type; other styles are written by name.
		/// </summary>
		internal bool IsBuiltInStyleIn2003
		{
			get { return BuiltInStyleType.Normal <= this.Type && this.Type <= BuiltInStyleType.FollowedHyperlink; }
		}
	}
}
