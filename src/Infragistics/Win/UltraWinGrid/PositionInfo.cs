namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where a column header is placed in a group: the group, the level and the visible position on the level.
	/// </summary>
	internal class PositionInfo
	{
		internal UltraGridGroup Group;
		internal short Level;
		internal short VisiblePos;
	}
}
