using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The states of the preview control that its key action mappings require or disallow.
	/// </summary>
	[Flags]
	public enum UltraPrintPreviewControlStates
	{
		None = 0,
		Pages = 0x1,
		HasNextPage = 0x2,
		HasPreviousPage = 0x4,
		ViewingNotFirstPage = 0x8,
		ViewingNotLastPage = 0x10,
		HasNextView = 0x20,
		HasPreviousView = 0x40,
		ViewNotAtBeginning = 0x80,
		ViewNotAtEnd = 0x100,
		MouseActionNone = 0x200,
		MouseActionHand = 0x400,
		MouseActionSnapshot = 0x800,
		MouseActionDynamicZoom = 0x1000,
		MouseActionZoomIn = 0x2000,
		MouseActionZoomOut = 0x4000
	}
}
