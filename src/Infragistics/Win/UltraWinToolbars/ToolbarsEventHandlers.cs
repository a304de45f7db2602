namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Handles the after mini toolbar hidden event.</summary>
	public delegate void AfterMiniToolbarHiddenEventHandler(object sender, AfterMiniToolbarHiddenEventArgs e);

	/// <summary>Handles the after mini toolbar shown event.</summary>
	public delegate void AfterMiniToolbarShownEventHandler(object sender, AfterMiniToolbarShownEventArgs e);

	/// <summary>Handles the after navigation event.</summary>
	public delegate void AfterNavigationEventHandler(object sender, AfterNavigationEventArgs e);

	/// <summary>Handles the after ribbon customization dialog closed event.</summary>
	public delegate void AfterRibbonCustomizationDialogClosedEventHandler(object sender, AfterRibbonCustomizationDialogClosedEventArgs e);

	/// <summary>Handles the after tool drag event.</summary>
	public delegate void AfterToolDragEventHandler(object sender, AfterToolDragEventArgs e);

	/// <summary>Handles the after tool enter edit mode event.</summary>
	public delegate void AfterToolEnterEditModeEventHandler(object sender, AfterToolEnterEditModeEventArgs e);

	/// <summary>Handles the after tool exit edit mode event.</summary>
	public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);

	/// <summary>Handles the before application menu2010 closed event.</summary>
	public delegate void BeforeApplicationMenu2010ClosedEventHandler(object sender, BeforeApplicationMenu2010ClosedEventArgs e);

	/// <summary>Handles the before application menu2010 displayed event.</summary>
	public delegate void BeforeApplicationMenu2010DisplayedEventHandler(object sender, BeforeApplicationMenu2010DisplayedEventArgs e);

	/// <summary>Handles the before display customize dialog event.</summary>
	public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

	/// <summary>Handles the before mini toolbar shown event.</summary>
	public delegate void BeforeMiniToolbarShownEventHandler(object sender, BeforeMiniToolbarShownEventArgs e);

	/// <summary>Handles the before navigation event.</summary>
	public delegate void BeforeNavigationEventHandler(object sender, BeforeNavigationEventArgs e);

	/// <summary>Handles the before ribbon customization dialog displayed event.</summary>
	public delegate void BeforeRibbonCustomizationDialogDisplayedEventHandler(object sender, BeforeRibbonCustomizationDialogDisplayedEventArgs e);

	/// <summary>Handles the before ribbon group drop down event.</summary>
	public delegate void BeforeRibbonGroupDropDownEventHandler(object sender, BeforeRibbonGroupDropDownEventArgs e);

	/// <summary>Handles the before ribbon tab drop down event.</summary>
	public delegate void BeforeRibbonTabDropDownEventHandler(object sender, BeforeRibbonTabDropDownEventArgs e);

	/// <summary>Handles the before ribbon tab selected event.</summary>
	public delegate void BeforeRibbonTabSelectedEventHandler(object sender, BeforeRibbonTabSelectedEventArgs e);

	/// <summary>Handles the before shortcut key processed event.</summary>
	public delegate void BeforeShortcutKeyProcessedEventHandler(object sender, BeforeShortcutKeyProcessedEventArgs e);

	/// <summary>Handles the before task pane tool selected event.</summary>
	public delegate void BeforeTaskPaneToolSelectedEventHandler(object sender, BeforeTaskPaneToolSelectedEventArgs e);

	/// <summary>Handles the before tool dropdown event.</summary>
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

	/// <summary>Handles the before tool enter edit mode event.</summary>
	public delegate void BeforeToolEnterEditModeEventHandler(object sender, BeforeToolEnterEditModeEventArgs e);

	/// <summary>Handles the before tool exit edit mode event.</summary>
	public delegate void BeforeToolExitEditModeEventHandler(object sender, BeforeToolExitEditModeEventArgs e);

	/// <summary>Handles the before toolbar list dropdown event.</summary>
	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

	/// <summary>Handles the cancelable tool event.</summary>
	public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);

	/// <summary>Handles the cancelable toolbar event.</summary>
	public delegate void CancelableToolbarEventHandler(object sender, CancelableToolbarEventArgs e);

	/// <summary>Handles the gallery tool filter change event.</summary>
	public delegate void GalleryToolFilterChangeEventHandler(object sender, GalleryToolFilterChangeEventArgs e);

	/// <summary>Handles the gallery tool item event.</summary>
	public delegate void GalleryToolItemEventHandler(object sender, GalleryToolItemEventArgs e);

	/// <summary>Handles the quick access toolbar modified event.</summary>
	public delegate void QuickAccessToolbarModifiedEventHandler(object sender, QuickAccessToolbarModifiedEventArgs e);

	/// <summary>Handles the ribbon group event.</summary>
	public delegate void RibbonGroupEventHandler(object sender, RibbonGroupEventArgs e);

	/// <summary>Handles the ribbon tab event.</summary>
	public delegate void RibbonTabEventHandler(object sender, RibbonTabEventArgs e);

	/// <summary>Handles the task pane tool resize event.</summary>
	public delegate void TaskPaneToolResizeEventHandler(object sender, TaskPaneToolResizeEventArgs e);

	/// <summary>Handles the task pane toolbar event.</summary>
	public delegate void TaskPaneToolbarEventHandler(object sender, TaskPaneToolbarEventArgs e);

	/// <summary>Handles the tearaway toolbar created event.</summary>
	public delegate void TearawayToolbarCreatedEventHandler(object sender, TearawayToolbarCreatedEventArgs e);

	/// <summary>Handles the tool click event.</summary>
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	/// <summary>Handles the tool dropdown event.</summary>
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

	/// <summary>Handles the tool edit error event.</summary>
	public delegate void ToolEditErrorEventHandler(object sender, ToolEditErrorEventArgs e);

	/// <summary>Handles the tool event.</summary>
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);

	/// <summary>Handles the tool key event.</summary>
	public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);

	/// <summary>Handles the tool key press event.</summary>
	public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);

	/// <summary>Handles the toolbar event.</summary>
	public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);

	/// <summary>Handles the toolbar modified event.</summary>
	public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);
}
