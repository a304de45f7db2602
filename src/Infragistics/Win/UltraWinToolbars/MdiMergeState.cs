using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The mdi merge state values.
	/// </summary>
	[Flags]
	public enum MdiMergeState
	{
		CreatedInstanceAndRootToHostChildMenu = 1,
		ExistingParentReplacedByMdiChildMenu = 2,
		CreatedInstanceToHostChildTool = 4,
		ReplacedByMdiMerge = 8,
		HiddenByMdiMerge = 16,
		InitialHiddenByMdiMergeSet = 32
	}
}
