using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Where a dragged group is dropped relative to the group under the cursor.
	/// </summary>
	public enum GroupDropPosition
	{
		Before,
		After
	}
}
