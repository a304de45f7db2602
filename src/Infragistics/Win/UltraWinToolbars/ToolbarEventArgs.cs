/*
 * Argument classes for toolbar, navigation, mini toolbar, ribbon and customize-dialog events. Each
 * keeps its constructor values in private fields behind get-only properties. The two mini toolbar
 * After classes carry no data at all. Every Before class derives from a cancelable base, and so do
 * the two edit-mode After classes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
  public class AfterMiniToolbarHiddenEventArgs : EventArgs
  {
    public AfterMiniToolbarHiddenEventArgs()
    {
    }
  }

  public class AfterMiniToolbarShownEventArgs : EventArgs
  {
    public AfterMiniToolbarShownEventArgs()
    {
    }
  }

  /// <summary>
  /// Reports the item now current and its source. Unlike BeforeNavigationEventArgs, it has no new
  /// item and no cancel.
  /// </summary>
  public class AfterNavigationEventArgs : EventArgs
  {
    private NavigationHistoryItem currentItem;
    private NavigationSource source;

    public AfterNavigationEventArgs(NavigationHistoryItem currentItem, NavigationSource source)
    {
      this.currentItem = currentItem;
      this.source = source;
    }

    public NavigationHistoryItem CurrentItem
    {
      get { return currentItem; }
    }

    public NavigationSource Source
    {
      get { return source; }
    }
  }

  public class AfterToolDragEventArgs : ToolEventArgs
  {
    private ToolDragAction dragAction;

    public AfterToolDragEventArgs(ToolBase tool, ToolDragAction dragAction) : base(tool)
    {
      this.dragAction = dragAction;
    }

    public ToolDragAction DragAction
    {
      get { return dragAction; }
    }
  }

  /// <summary>
  /// Derives from the cancelable tool arguments even though it is an After class, so it has the
  /// same cancel support as the Before tool events.
  /// </summary>
  public class AfterToolExitEditModeEventArgs : CancelableToolEventArgs
  {
    public AfterToolExitEditModeEventArgs(ToolBase editorTool) : base(editorTool)
    {
    }
  }

  public class AfterToolEnterEditModeEventArgs : CancelableToolEventArgs
  {
    public AfterToolEnterEditModeEventArgs(ToolBase editorTool) : base(editorTool)
    {
    }
  }

  public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs
  {
    private System.Windows.Forms.Form customizerForm;
    /// <summary>
    /// Created empty with each instance and never null. The getter returns this same list, not a
    /// copy, so anything added to it stays visible to whoever raised the event.
    /// </summary>
    private List<System.Windows.Forms.Shortcut> excludedShortcuts = new List<System.Windows.Forms.Shortcut>();

    public BeforeDisplayCustomizeDialogEventArgs(System.Windows.Forms.Form customizerForm)
    {
      this.customizerForm = customizerForm;
    }

    public System.Windows.Forms.Form CustomizerForm
    {
      get { return customizerForm; }
    }

    public List<System.Windows.Forms.Shortcut> ExcludedShortcuts
    {
      get { return excludedShortcuts; }
    }
  }

  public class BeforeMiniToolbarShownEventArgs : CancelEventArgs
  {
    private PopupToolBase popupTool;
    private System.Windows.Forms.Control sourceControl;

    public BeforeMiniToolbarShownEventArgs(PopupToolBase popupTool, System.Windows.Forms.Control sourceControl)
    {
      this.popupTool = popupTool;
      this.sourceControl = sourceControl;
    }

    public PopupToolBase PopupTool
    {
      get { return popupTool; }
    }

    public System.Windows.Forms.Control SourceControl
    {
      get { return sourceControl; }
    }
  }

  public class BeforeNavigationEventArgs : CancelEventArgs
  {
    private NavigationHistoryItem newItem;
    private NavigationHistoryItem currentItem;
    private NavigationSource source;

    /// <summary>
    /// The constructor takes the current item before the new one, which is the reverse of the field
    /// order. Callers must follow the constructor's order.
    /// </summary>
    public BeforeNavigationEventArgs(NavigationHistoryItem currentItem, NavigationHistoryItem newItem, NavigationSource source)
    {
      this.currentItem = currentItem;
      this.newItem = newItem;
      this.source = source;
    }

    public NavigationHistoryItem CurrentItem
    {
      get { return currentItem; }
    }

    public NavigationHistoryItem NewItem
    {
      get { return newItem; }
    }

    public NavigationSource Source
    {
      get { return source; }
    }
  }

  public class BeforeRibbonGroupDropDownEventArgs : CancelableRibbonGroupEventArgs
  {
    public BeforeRibbonGroupDropDownEventArgs(RibbonGroup group) : base(group)
    {
    }
  }

  public class BeforeRibbonTabSelectedEventArgs : CancelableRibbonTabEventArgs
  {
    public BeforeRibbonTabSelectedEventArgs(RibbonTab tab) : base(tab)
    {
    }
  }

  public class BeforeRibbonTabDropDownEventArgs : CancelableRibbonTabEventArgs
  {
    public BeforeRibbonTabDropDownEventArgs(RibbonTab tab) : base(tab)
    {
    }
  }

  public class BeforeShortcutKeyProcessedEventArgs : CancelableToolEventArgs
  {
    public BeforeShortcutKeyProcessedEventArgs(ToolBase tool) : base(tool)
    {
    }
  }

  public class BeforeTaskPaneToolSelectedEventArgs : CancelableToolEventArgs
  {
    private UltraTaskPaneToolbar taskPane;

    /// <summary>
    /// toolBeingSelected goes to the base tool arguments, and only the task pane toolbar is kept
    /// here.
    /// </summary>
    public BeforeTaskPaneToolSelectedEventArgs(ToolBase toolBeingSelected, UltraTaskPaneToolbar toolbar) : base(toolBeingSelected)
    {
      taskPane = toolbar;
    }

    public UltraTaskPaneToolbar TaskPaneToolbar
    {
      get { return taskPane; }
    }
  }
}
