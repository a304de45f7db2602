namespace Infragistics.Win.UltraWinToolbars.Design
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// What customizes a toolbars manager while it is in customize mode (the customize dialog, the quick
	/// customizer, the designers): the manager hands it the clicks, drags and context menus of its tools,
	/// toolbars, ribbon tabs and groups, and asks it what to show.
	/// </summary>
	internal interface IToolbarCustomizer : IDisposable
	{
		DialogResult ShowDialog(Form form);
		void CloseToolContextMenus();
		void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt);
		void DisplayToolContextMenu(ToolBase tool, Point pt);
		void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition);
		void DisplayToolbarList(Point screenPt);
		bool IsCustomizeDialogHandle(IntPtr handle);
		bool IsEnabled { get; }
		bool IsPointInCurrentOpenSubForm(Point screenPt);
		bool IsPointOverCustomizer(Point screenPt);
		bool IsPointOverPopupMenu(Point screenPt);
		void OnExistingToolsInserted(ToolsCollectionBase destination);
		void OnApplicationMenuButtonClicked();
		void OnContextualTabGroupClicked(ContextualTabGroup group);
		void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter);
		void OnGalleryGroupClicked(GalleryToolItemGroup group);
		void OnGalleryItemClicked(GalleryToolItem item);
		void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint);
		void OnNewToolAdded(ToolBase tool);
		void OnRibbonGroupClicked(RibbonGroup group);
		void OnTabClicked(RibbonTab tab);
		void OnToolbarClicked(UltraToolbarBase toolbar);
		void OnToolbarsManagerInitialized(UltraToolbarsManager manager);
		object SelectedObject { get; }
		bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement);
		bool ShouldDisplayRibbonAddButtons { get; }
		bool ShouldDisplayToolbarList { get; }
		bool ShouldDisplayDesignerButtons { get; }
		bool ShouldDisplayNewToolPlaceHolder(object toolsOwner);
		void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned);
		void OnExitCustomizeMode();
		void SetCapture(bool capture);
		void DragItemStart(DragItemType itemType);
		void DragItemEnd(DragItemType itemType);
		bool ExpandToolbarsToDisplayAllTools { get; }
		IWin32Window DialogOwner { get; }
		bool AllowToolCustomization { get; }
	}
}
