/*
 * Placeholder on a toolbar with no tools, giving customize mode a target that reports the toolbar
 * as its owner. The manager and the toolbar it reports come from the nearest ToolbarUIElement
 * ancestor, and both are null when there is none. The stored owningToolbar only sets the insertion
 * point's orientation.
 */
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// Placeholder element shown on a toolbar that has no tools.
  /// </summary>
  public class EmptyToolbarToolUIElement : UIElement, IProvideToolCustomizeInfo
  {
    private UltraToolbarBase owningToolbar;

    internal EmptyToolbarToolUIElement(UIElement parent, UltraToolbarBase owningToolbar) : base(parent)
    {
      this.owningToolbar = owningToolbar;
    }

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
      base.DrawForeground(ref drawParams);
      // The orientation comes from the stored toolbar: the first argument is true when that
      // toolbar is not vertical.
      if (ToolbarsManager.ShouldDisplayInsertionPoint(null, this))
        UltraToolbarsManager.DrawToolDragInsertionPoint(!owningToolbar.IsVertical, ToolbarsManager.DrawInsertionPointAtFarEnd, this, ref drawParams);
    }

    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      // The background is forced transparent and removed from requestedProps so the base call
      // cannot change it.
      appearance.BackColor = System.Drawing.Color.Transparent;
      requestedProps &= ~AppearancePropFlags.BackColor;
      base.InitAppearance(ref appearance, ref requestedProps);
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get
      {
        ToolbarUIElement toolbarElement = GetAncestor(typeof(ToolbarUIElement)) as ToolbarUIElement;
        if (toolbarElement != null)
          return toolbarElement.ToolbarsManager;

        return null;
      }
    }

    internal UltraToolbarBase Toolbar
    {
      get
      {
        ToolbarUIElement toolbarElement = GetAncestor(typeof(ToolbarUIElement)) as ToolbarUIElement;
        if (toolbarElement != null)
          return toolbarElement.ToolbarInternal;

        return null;
      }
    }

    internal void InitializeElement(UltraToolbarBase owningToolbar)
    {
      this.owningToolbar = owningToolbar;
    }

    bool IProvideToolCustomizeInfo.OwnerIsMenu
    {
      get { return false; }
    }

    bool IProvideToolCustomizeInfo.OwnerIsToolbar
    {
      get { return true; }
    }

    PopupMenuTool IProvideToolCustomizeInfo.OwningMenu
    {
      get { return null; }
    }

    UltraToolbar IProvideToolCustomizeInfo.OwningToolbar
    {
      // Null when the ancestor's toolbar is not an UltraToolbar.
      get { return Toolbar as UltraToolbar; }
    }

    UIElement IProvideToolCustomizeInfo.UIElement
    {
      get { return this; }
    }

    object IProvideToolCustomizeInfo.Owner
    {
      get { return Toolbar; }
    }
  }
}
