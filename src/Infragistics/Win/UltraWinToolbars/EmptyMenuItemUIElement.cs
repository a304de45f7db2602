/*
 * Draws the placeholder item of an empty menu and reports it to customize mode as belonging to a
 * menu, with the EmptyMenuItem's owner as its owner. The menu item is held only as PrimaryContext,
 * so InitializeElement can bind a reused element to a new item.
 */
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// UI element of the placeholder item in an empty menu.
  /// </summary>
  public class EmptyMenuItemUIElement : UIElement, IProvideToolCustomizeInfo
  {
    private UltraToolbarsManager toolbarsManager;

    internal EmptyMenuItemUIElement(UIElement parent, UltraToolbarsManager toolbarsManager, EmptyMenuItem emptyMenuItem) : base(parent)
    {
      this.toolbarsManager = toolbarsManager;
      PrimaryContext = emptyMenuItem;
    }

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
      base.DrawForeground(ref drawParams);
      // After the normal foreground, an insertion point is drawn when the manager says this
      // element should show one during a drag.
      if (ToolbarsManager.ShouldDisplayInsertionPoint(null, this))
        UltraToolbarsManager.DrawToolDragInsertionPoint(true, ToolbarsManager.DrawInsertionPointAtFarEnd, this, ref drawParams);
    }

    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      MenuItem.ResolveAppearance(ref appearance, ref requestedProps, MenuItem.DrawAsActive);
      // A fixed set of flags is cleared after the item resolves, so later resolution leaves those
      // properties alone.
      requestedProps &= ~(AppearancePropFlags)0x3E00008;
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return toolbarsManager; }
    }

    internal EmptyMenuItem MenuItem
    {
      get { return PrimaryContext as EmptyMenuItem; }
    }

    internal void InitializeElement(EmptyMenuItem emptyMenuItem)
    {
      PrimaryContext = emptyMenuItem;
    }

    bool IProvideToolCustomizeInfo.OwnerIsMenu
    {
      get { return true; }
    }

    bool IProvideToolCustomizeInfo.OwnerIsToolbar
    {
      get { return false; }
    }

    PopupMenuTool IProvideToolCustomizeInfo.OwningMenu
    {
      // Null when the owner is not a PopupMenuTool.
      get { return ((IProvideToolCustomizeInfo)this).Owner as PopupMenuTool; }
    }

    UltraToolbar IProvideToolCustomizeInfo.OwningToolbar
    {
      get { return null; }
    }

    UIElement IProvideToolCustomizeInfo.UIElement
    {
      get { return this; }
    }

    object IProvideToolCustomizeInfo.Owner
    {
      get { return MenuItem.Owner; }
    }
  }
}
