namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>Handles the ActiveGroupChanged event of the explorer bar.</summary>
	public delegate void ActiveGroupChangedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the ActiveGroupChanging event of the explorer bar.</summary>
	public delegate void ActiveGroupChangingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the ActiveItemChanged event of the explorer bar.</summary>
	public delegate void ActiveItemChangedEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ActiveItemChanging event of the explorer bar.</summary>
	public delegate void ActiveItemChangingEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the ContextMenuInitializing event of the explorer bar.</summary>
	public delegate void ContextMenuInitializingEventHandler(object sender, CancelableContextMenuInitializingEventArgs e);

	/// <summary>Handles the GroupAdded event of the explorer bar.</summary>
	public delegate void GroupAddedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupAdding event of the explorer bar.</summary>
	public delegate void GroupAddingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the GroupClick event of the explorer bar.</summary>
	public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupCollapsed event of the explorer bar.</summary>
	public delegate void GroupCollapsedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupCollapsing event of the explorer bar.</summary>
	public delegate void GroupCollapsingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the GroupDragOver event of the explorer bar.</summary>
	public delegate void GroupDragOverEventHandler(object sender, GroupDragOverEventArgs e);

	/// <summary>Handles the GroupDragging event of the explorer bar.</summary>
	public delegate void GroupDraggingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the GroupDropped event of the explorer bar.</summary>
	public delegate void GroupDroppedEventHandler(object sender, GroupDroppedEventArgs e);

	/// <summary>Handles the GroupEnteredEditMode event of the explorer bar.</summary>
	public delegate void GroupEnteredEditModeEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupEnteringEditMode event of the explorer bar.</summary>
	public delegate void GroupEnteringEditModeEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the GroupExitedEditMode event of the explorer bar.</summary>
	public delegate void GroupExitedEditModeEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupExitingEditMode event of the explorer bar.</summary>
	public delegate void GroupExitingEditModeEventHandler(object sender, CancelableGroupExitingEditModeEventArgs e);

	/// <summary>Handles the GroupExpanded event of the explorer bar.</summary>
	public delegate void GroupExpandedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupExpanding event of the explorer bar.</summary>
	public delegate void GroupExpandingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the GroupRemoved event of the explorer bar.</summary>
	public delegate void GroupRemovedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the GroupRemoving event of the explorer bar.</summary>
	public delegate void GroupRemovingEventHandler(object sender, CancelableGroupEventArgs e);

	/// <summary>Handles the ItemAdded event of the explorer bar.</summary>
	public delegate void ItemAddedEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemAdding event of the explorer bar.</summary>
	public delegate void ItemAddingEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the ItemCheckStateChanged event of the explorer bar.</summary>
	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemCheckStateChanging event of the explorer bar.</summary>
	public delegate void ItemCheckStateChangingEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the ItemClick event of the explorer bar.</summary>
	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemDoubleClick event of the explorer bar.</summary>
	public delegate void ItemDoubleClickEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemDragOver event of the explorer bar.</summary>
	public delegate void ItemDragOverEventHandler(object sender, ItemDragOverEventArgs e);

	/// <summary>Handles the ItemDragging event of the explorer bar.</summary>
	public delegate void ItemDraggingEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the ItemDropped event of the explorer bar.</summary>
	public delegate void ItemDroppedEventHandler(object sender, ItemDroppedEventArgs e);

	/// <summary>Handles the ItemEnteredEditMode event of the explorer bar.</summary>
	public delegate void ItemEnteredEditModeEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemEnteringEditMode event of the explorer bar.</summary>
	public delegate void ItemEnteringEditModeEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the ItemExitedEditMode event of the explorer bar.</summary>
	public delegate void ItemExitedEditModeEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemExitingEditMode event of the explorer bar.</summary>
	public delegate void ItemExitingEditModeEventHandler(object sender, CancelableItemExitingEditModeEventArgs e);

	/// <summary>Handles the ItemRemoved event of the explorer bar.</summary>
	public delegate void ItemRemovedEventHandler(object sender, ItemEventArgs e);

	/// <summary>Handles the ItemRemoving event of the explorer bar.</summary>
	public delegate void ItemRemovingEventHandler(object sender, CancelableItemEventArgs e);

	/// <summary>Handles the NavigationContextMenuInitializing event of the explorer bar.</summary>
	public delegate void NavigationContextMenuInitializingEventHandler(object sender, CancelableNavigationContextMenuInitializingEventArgs e);

	/// <summary>Handles the NavigationOptionsDialogDisplaying event of the explorer bar.</summary>
	public delegate void NavigationOptionsDialogDisplayingEventHandler(object sender, CancelableNavigationOptionsDialogDisplayingEventArgs e);

	/// <summary>Handles the NavigationPaneCollapsing event of the explorer bar.</summary>
	public delegate void NavigationPaneCollapsingEventHandler(object sender, NavigationPaneCollapsingEventArgs e);

	/// <summary>Handles the NavigationPaneExpanding event of the explorer bar.</summary>
	public delegate void NavigationPaneExpandingEventHandler(object sender, NavigationPaneExpandingEventArgs e);

	/// <summary>Handles the NavigationPaneFlyoutClosed event of the explorer bar.</summary>
	public delegate void NavigationPaneFlyoutClosedEventHandler(object sender, NavigationPaneFlyoutClosedEventArgs e);

	/// <summary>Handles the NavigationPaneFlyoutDisplaying event of the explorer bar.</summary>
	public delegate void NavigationPaneFlyoutDisplayingEventHandler(object sender, NavigationPaneFlyoutDisplayingEventArgs e);

	/// <summary>Handles the OpenInNewWindow event of the explorer bar.</summary>
	public delegate void OpenInNewWindowEventHandler(object sender, OpenInNewWindowEventArgs e);

	/// <summary>Handles the SelectedGroupChanged event of the explorer bar.</summary>
	public delegate void SelectedGroupChangedEventHandler(object sender, GroupEventArgs e);

	/// <summary>Handles the SelectedGroupChanging event of the explorer bar.</summary>
	public delegate void SelectedGroupChangingEventHandler(object sender, CancelableGroupEventArgs e);
}
