using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The kind of an item of the control's context menu.
	/// </summary>
	public enum ContextMenuItemType
	{
		UnknownOrUserDefined,
		AddGroup,
		AddItem,
		RemoveGroup,
		RemoveItem,
		RenameGroup,
		RenameItem,
		OpenInNewWindow,
		SmallImages,
		SmallImagesWithText,
		LargeImages,
		LargeImagesWithText,
		LargeImagesWithTextBelow,
		ShowMoreButtons,
		ShowFewerButtons,
		NavigationPaneOptions,
		AddOrRemoveButtons
	}
}
