namespace Infragistics.Documents.Excel
{
	// Interim like Worksheet.StyleThickness.cs: the row of the interim cell store keeps no thick border flags and no
	// height (those come with WorksheetRow.Join.cs, where DirtyThicknesses marks them to be worked out again), so a
	// style's border change has nothing to mark here. This part leaves the build when WorksheetRow.Join.cs joins.
	public partial class WorksheetRow
	{
		internal void DirtyThicknesses( bool verifyNow, bool resetHeightCache )
		{
		}
	}
}
