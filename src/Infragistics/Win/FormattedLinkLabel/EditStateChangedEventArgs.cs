#region Using Directives

using System;

#endregion //Using Directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region EditStateChangedEventArgs

	/// <summary>
	/// Defines the event arguments for the EditCanUndoChanged and EditCanRedoChanged events.
	/// </summary>
	public class EditStateChangedEventArgs : EventArgs
	{
	}

	#endregion // EditStateChangedEventArgs
}
