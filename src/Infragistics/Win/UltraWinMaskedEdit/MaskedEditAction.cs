using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The actions the masked editor performs for its keys and commands (EditInfo.PerformAction).
	/// </summary>
	public enum MaskedEditAction
	{
		CopyAction,
		CutAction,
		DecrementKeyAction,
		Delete,
		DeletePrev,
		EndAction,
		HomeAction,
		LeftKeyAction,
		MoveFocusBackward,
		MoveFocusForward,
		NextSectionAction,
		PasteAction,
		PreviousSectionAction,
		RightKeyAction,
		SelectAll,
		SetPivot,
		ToggleImeMode,
		UpKeyAction
	}
}
