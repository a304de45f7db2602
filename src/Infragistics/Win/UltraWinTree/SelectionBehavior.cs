using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether a selection reaches across node collections.
	/// </summary>
	public enum SelectionBehavior
	{
		Default,
		ExtendedAcrossCollections,
		ExtendedAutoDragAcrossCollections,
		UseOverride
	}
}
