/*
 * Stands in for the contents of a menu that has no tools. The item reports itself as disabled,
 * unable to activate, and without text or image, and it ignores clicks and drop-down requests. Its
 * identity is the owner object given to the constructor, which IsSameMenuItem compares and
 * EmptyMenuItemUIElement reports to customize mode. In an application menu, its appearance comes
 * from the left or right tool area. Otherwise it comes from the manager's popup appearance, and on
 * the backstage the back color and gradient are forced off. Its size is built from menu metrics so
 * the placeholder keeps one image-high row.
 */
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// Placeholder item shown in a menu that has no tools.
  /// </summary>
  internal class EmptyMenuItem : MenuItemBase
  {
    /// <summary>
    /// The object this placeholder stands for. IsSameMenuItem compares it with Equals.
    /// </summary>
    private object owner;

    public EmptyMenuItem(object owner)
    {
      this.owner = owner;
    }

    protected internal override bool CanActivate
    {
      get { return false; }
    }

    protected internal override bool DisplayImage
    {
      get { return false; }
    }

    protected internal override bool DisplayText
    {
      get { return false; }
    }

    protected internal override bool DrawAsActive
    {
      get { return false; }
    }

    protected internal override bool DrawAsPressed
    {
      get { return false; }
    }

    protected internal override bool DrawStateUsingCheckmark
    {
      get { return false; }
    }

    protected internal override void DropDown(System.Windows.Forms.Control owningControl, System.Drawing.Point point, System.Drawing.Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
    {
    }

    protected internal override bool Enabled
    {
      get { return false; }
    }

    protected internal override void OnClick()
    {
    }

    protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
    {
      // A previous element is reused and only bound to this item. It has to be an
      // EmptyMenuItemUIElement, the type GetMenuUIElementType reports.
      if (previousElement == null)
        return new EmptyMenuItemUIElement(parentElement, ToolbarsManager, this);

      ((EmptyMenuItemUIElement)previousElement).InitializeElement(this);
      return previousElement;
    }

    protected internal override System.Type GetMenuUIElementType()
    {
      return typeof(EmptyMenuItemUIElement);
    }

    protected internal override bool IsFirstInGroup
    {
      get { return false; }
    }

    internal override bool IsSameMenuItem(MenuItemBase menuItem)
    {
      EmptyMenuItem emptyItem = menuItem as EmptyMenuItem;
      // Two placeholders match when their owners are equal. Any other item type never matches.
      if (emptyItem != null)
        return emptyItem.owner.Equals(owner);

      return false;
    }

    protected internal override bool RecentlyUsed
    {
      get { return true; }
    }

    protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
    {
      bool resolvedByApplicationMenu = false;
      ApplicationMenuAgent applicationMenuAgent = MenuAgent as ApplicationMenuAgent;
      if (applicationMenuAgent != null)
      {
        // The left or right tool area resolves the appearance depending on which column's item
        // list holds this item. The manager's popup resolution is then skipped.
        if (applicationMenuAgent.GetMenuItems(this) == applicationMenuAgent.MenuItemsLeft)
          applicationMenuAgent.ApplicationMenu.ToolAreaLeft.ResolveAppearance(UIRole, ref appearance, ref requestedProps);
        else
          applicationMenuAgent.ApplicationMenu.ToolAreaRight.ResolveAppearance(UIRole, ref appearance, ref requestedProps);

        resolvedByApplicationMenu = true;
      }

      MenuAgentBase menuAgent = MenuAgent;
      PopupToolAgentBase popupAgent = menuAgent as PopupToolAgentBase;
      // On the backstage, a back color or gradient that is still unset becomes transparent or
      // none. It is also removed from requestedProps so later resolution cannot replace it.
      if (menuAgent is BackStageMenuAgent || popupAgent != null && popupAgent.IsOnBackStage)
      {
        if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
        {
          appearance.BackColor = System.Drawing.Color.Transparent;
          requestedProps &= ~AppearancePropFlags.BackColor;
        }
        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
        {
          appearance.BackGradientStyle = GradientStyle.None;
          requestedProps &= ~AppearancePropFlags.BackGradientStyle;
        }
      }

      if (!resolvedByApplicationMenu && ToolbarsManager != null)
        ToolbarsManager.ResolvePopupAppearance(MenuAgent.TearawayTool, UIRole, ref appearance, ref requestedProps);
    }

    protected internal override string ShortcutText
    {
      get { return string.Empty; }
    }

    protected internal override System.Drawing.Size Size
    {
      get
      {
        // Width is the text padding, plus the image and its padding when images show, plus 2
        // pixels for non-Office2000 styles or the raised border widths otherwise. Example: padding
        // 4, 16-pixel image, image paddings 2 and 2 gives 4+16+4+2=26. Height is the image height
        // plus top/bottom padding and border on both sides.
        System.Drawing.Size size = new System.Drawing.Size(0, 0);
        System.Drawing.Size imageSize = MenuAgent.GetImageSize(this);
        size.Width = MenuAgent.Metrics.MenuitemTextPaddingLeft;
        if (MenuAgent.ShouldShowImages(this))
          size.Width += imageSize.Width + (MenuAgent.Metrics.MenuitemImagePaddingLeft + MenuAgent.Metrics.MenuitemImagePaddingRight);

        if (ToolbarsManager.IsNonOffice2000Style)
        {
          size.Width += 2;
        }
        else
        {
          UIElementBorderWidths borderWidths = ToolbarsManager.CalculateBorderWidths(UIElementBorderStyle.Raised);
          size.Width += borderWidths.Left + borderWidths.Right;
        }

        size.Height += imageSize.Height + 2 * MenuAgent.Metrics.MenuitemPaddingTopBottom + 2 * MenuAgent.Metrics.MenuItemBorderThickness;
        return size;
      }
    }

    protected internal override string Text
    {
      get { return string.Empty; }
    }

    protected internal override System.Drawing.Size GetTextAreaSize(int widthConstraint)
    {
      return System.Drawing.Size.Empty;
    }

    public override UIRole UIRole
    {
      get
      {
        UltraToolbarsManager toolbarsManager = ToolbarsManager;
        if (toolbarsManager != null)
          return StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.MenuItem);

        return null;
      }
    }

    internal object Owner
    {
      get { return owner; }
    }
  }
}
