using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The direction of a value conversion between an editor, its owner and its display.
	/// </summary>
	public enum ConversionDirection
	{
		OwnerToEditor,
		EditorToOwner,
		EditorToDisplay,
		DisplayToEditor
	}
}
