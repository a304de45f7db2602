namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What a clone of a group (made while the group is moved or sized) keeps of the group it was cloned from: the
	/// group itself, and the width, width range and visible position being tried.
	/// </summary>
	internal class GroupCloneData
	{
		internal UltraGridGroup clonedFromGroup;
		internal int width;
		internal int minWidth;
		internal int maxWidth;
		internal int visiblePosition;
	}
}
