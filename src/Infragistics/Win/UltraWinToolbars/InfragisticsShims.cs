/*
 * Supplies the behaviour of special items in toolbar popups. SpecialCommandMenuItemBase is a menu
 * item that reports itself enabled, never opens a submenu and measures only its text.
 * SpecialCommandMenuItemUIElement draws such an item, activates it on hover and runs it on a left
 * click. It reads the item from PrimaryContext and reaches the menu agent and toolbars manager
 * through its control, which it casts to PopupControlBase. SpecialPopupToolUIElement is a button
 * for a popup tool: a left mouse down opens or closes the dropdown, and mouse enter and leave
 * update the manager's active tool whenever the manager is not customizing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars {
  /// <summary>
  /// Base for menu items that run a command instead of opening a submenu. Enabled, CanActivate and
  /// RecentlyUsed always return true. There is no image, image list or shortcut text, and DropDown
  /// does nothing, so IsOpen and IsPopup stay false.
  /// </summary>
  internal abstract class SpecialCommandMenuItemBase : MenuItemBase {
    /// <summary>
    /// Set by Activate and cleared by Deactivate. DrawAsActive returns it, so the item paints as
    /// highlighted only between those two calls.
    /// </summary>
    private bool activated;

    internal SpecialCommandMenuItemBase() {
    }

    protected internal override void Activate() {
      base.Activate();
      // Enabled is always true here, so this check matters only when a subclass overrides Enabled.
      if (Enabled) {
        activated = true;
        // When the item becomes active, the menu agent is asked to close its open submenu tools,
        // with null as the tool argument.
        MenuAgent.CloseOpenSubmenuTools(null, true);
      }
    }

    protected internal override bool CanActivate {
      get { return true; }
    }

    protected internal override void Deactivate() {
      base.Deactivate();
      activated = false;
    }

    protected internal override bool DisplayImage {
      get { return false; }
    }

    protected internal override bool DrawAsActive {
      get { return activated; }
    }

    protected internal override void DropDown(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown) {
    }

    protected internal override bool Enabled {
      get { return true; }
    }

    /// <summary>
    /// Requests only FontData and uses the current active state, so the measured font matches the
    /// one used for painting.
    /// </summary>
    protected internal override Size GetTextSize() {
      AppearanceData appearance = default(AppearanceData);
      AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
      ResolveAppearance(ref appearance, ref requestedProps, DrawAsActive);
      return GetTextSize(ref appearance);
    }

    /// <summary>
    /// Measures the item's current Text with the given appearance; null is passed as
    /// MeasureString's second argument.
    /// </summary>
    protected internal override Size GetTextSize(ref AppearanceData appearance) {
      string text = Text;
      return MeasureString(ref appearance, null, text);
    }

    protected internal override ImageList ImageList {
      get { return null; }
    }

    protected internal override bool IsOpen {
      get { return false; }
    }

    protected internal override bool IsPopup {
      get { return false; }
    }

    protected internal override bool RecentlyUsed {
      get { return true; }
    }

    /// <summary>
    /// Sets alignment before delegating to the manager. Text is forced to left alignment when
    /// images or the add/remove check column are shown, and vertical alignment is always middle.
    /// Each value set here is removed from requestedProps, so ResolvePopupItemAppearance works only
    /// on the flags still requested. Example: TextHAlign|TextVAlign|FontData with images shown
    /// leaves only FontData for the final call.
    /// </summary>
    protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive) {
      if (MenuAgent.ShouldShowImages(this) || MenuAgent.ShouldShowAddRemoveCheckColumn(this)) {
        if ((requestedProps & AppearancePropFlags.TextHAlign) != 0) {
          appearance.TextHAlign = HAlign.Left;
          requestedProps &= ~AppearancePropFlags.TextHAlign;
        }
      }
      if ((requestedProps & AppearancePropFlags.TextVAlign) != 0) {
        appearance.TextVAlign = VAlign.Middle;
        requestedProps &= ~AppearancePropFlags.TextVAlign;
      }
      ToolbarsManager.ResolvePopupItemAppearance(MenuAgent.TearawayTool, UIRole, ref appearance, ref requestedProps, DrawAsActive, this);
    }

    protected internal override string ShortcutText {
      get { return string.Empty; }
    }
  }

  /// <summary>
  /// Draws one menu item as a single TextUIElement child. The text is inset one pixel and moved
  /// right past the image column when there is one.
  /// </summary>
  public class SpecialCommandMenuItemUIElement : UIElement {
    private TextUIElement textElement;
    /// <summary>
    /// Set on every mouse down. OnClick runs the menu item only when the press included the left
    /// button.
    /// </summary>
    private bool leftButtonDown;

    internal SpecialCommandMenuItemUIElement(UIElement parent, MenuItemBase menuItem) : base(parent) {
      PrimaryContext = menuItem;
    }

    /// <summary>
    /// Returns null when PrimaryContext is not a MenuItemBase, which also makes IsAccessibleElement
    /// false.
    /// </summary>
    public override AccessibleObject AccessibilityInstance {
      get {
        if (MenuItem == null) {
          return null;
        }
        return MenuItem.AccessibilityObject;
      }
    }

    /// <summary>
    /// All four sides only while the item draws as active in a non-Office2000 style. Otherwise 0,
    /// meaning no sides; BorderStyle follows the same rule.
    /// </summary>
    public override Border3DSide BorderSides {
      get {
        if (MenuItem.DrawAsActive && ToolbarsManager.IsNonOffice2000Style) {
          return Border3DSide.All;
        }
        return 0;
      }
    }

    public override UIElementBorderStyle BorderStyle {
      get {
        if (MenuItem.DrawAsActive) {
          if (ToolbarsManager.IsNonOffice2000Style) {
            return UIElementBorderStyle.Solid;
          }
          return UIElementBorderStyle.None;
        }
        return UIElementBorderStyle.None;
      }
    }

    /// <summary>
    /// While the item is active, only the base back color is drawn. Otherwise the icon area strip
    /// is painted on top, bounded by the enclosing menu item area.
    /// </summary>
    protected override void DrawBackColor(ref UIElementDrawParams drawParams) {
      base.DrawBackColor(ref drawParams);
      if (!MenuItem.DrawAsActive) {
        ToolbarsManagerUtilities.DrawIconAreaBackColor(ref drawParams, false, drawParams.InvalidRect, OwningMenuItemAreaRectInsideBorders, MenuAgent, MenuItem);
      }
    }

    protected override void DrawImageBackground(ref UIElementDrawParams drawParams) {
      base.DrawImageBackground(ref drawParams);
      if (!MenuItem.DrawAsActive) {
        ToolbarsManagerUtilities.DrawIconAreaImageBackground(ref drawParams, false, MenuItem.Enabled, drawParams.InvalidRect, OwningMenuItemAreaRectInsideBorders, MenuAgent, MenuItem);
      }
    }

    /// <summary>
    /// For an item whose tool is a QuickCustomizeTool, a request for an UltraToolbar context
    /// returns that tool's Toolbar. All other requests go to the base lookup.
    /// </summary>
    public override object GetContext(Type type, bool checkParentElementContexts) {
      if (type == typeof(UltraToolbar) && MenuItem.Tool is QuickCustomizeTool) {
        return ((QuickCustomizeTool)MenuItem.Tool).Toolbar;
      }
      return base.GetContext(type, checkParentElementContexts);
    }

    /// <summary>
    /// The item resolves first. The bits in the fixed mask are then removed from requestedProps, so
    /// later resolution no longer treats those properties as requested.
    /// </summary>
    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) {
      MenuItem.ResolveAppearance(ref appearance, ref requestedProps, MenuItem.DrawAsActive);
      requestedProps &= ~(AppearancePropFlags)0x3E00008;
    }

    public override bool IsAccessibleElement {
      get { return AccessibilityInstance != null; }
    }

    /// <summary>
    /// All popups are closed before the item's OnClick runs, and only when the preceding mouse down
    /// used the left button.
    /// </summary>
    protected internal override void OnClick() {
      base.OnClick();
      if (leftButtonDown) {
        ToolbarsManager.PopupManager.CloseAllPopups(true);
        MenuItem.OnClick();
      }
    }

    /// <summary>
    /// Records which button was pressed and returns false, so this element does not take the mouse
    /// capture.
    /// </summary>
    protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) {
      leftButtonDown = (e.Button & MouseButtons.Left) == MouseButtons.Left;
      return false;
    }

    /// <summary>
    /// Activates the item on hover. Dirtying the children and invalidating the parent makes the new
    /// highlight repaint.
    /// </summary>
    protected internal override void OnMouseEnter() {
      base.OnMouseEnter();
      MenuItem.Activate();
      DirtyChildElements();
      Parent.Invalidate();
    }

    protected internal override void OnMouseLeave() {
      base.OnMouseLeave();
      // The item is deactivated on leave only while the menu agent is open; otherwise it keeps its
      // active state.
      if (MenuAgent.IsOpen) {
        MenuItem.Deactivate();
        DirtyChildElements();
      }
    }

    internal MenuItemBase MenuItem {
      get { return PrimaryContext as MenuItemBase; }
    }

    internal MenuAgentBase MenuAgent {
      get { return PopupControl.MenuAgent; }
    }

    /// <summary>
    /// Throws InvalidCastException if the hosting control is not a PopupControlBase. MenuAgent and
    /// ToolbarsManager depend on this cast.
    /// </summary>
    internal PopupControlBase PopupControl {
      get { return (PopupControlBase)Control; }
    }

    /// <summary>
    /// Created once and reused. Each read copies Text and HotkeyPrefix from the current item, so
    /// after InitializeElement switches items the next layout shows the new text.
    /// </summary>
    internal TextUIElement TextElement {
      get {
        if (textElement == null) {
          textElement = new TextUIElement(this, MenuItem.Text);
        } else {
          textElement.Text = MenuItem.Text;
        }
        textElement.HotkeyPrefix = MenuItem.HotkeyPrefix;
        return textElement;
      }
    }

    internal UltraToolbarsManager ToolbarsManager {
      get { return PopupControl.ToolbarsManager; }
    }

    /// <summary>
    /// Falls back to this element's own Rect when it has no MenuItemAreaUIElement ancestor.
    /// </summary>
    private Rectangle OwningMenuItemAreaRectInsideBorders {
      get {
        MenuItemAreaUIElement menuItemArea = (MenuItemAreaUIElement)GetAncestor(typeof(MenuItemAreaUIElement));
        if (menuItemArea == null) {
          return Rect;
        }
        return menuItemArea.RectInsideBorders;
      }
    }

    internal void InitializeElement(MenuItemBase menuItem) {
      PrimaryContext = menuItem;
    }

    /// <summary>
    /// Example with images shown: Rect at X 0, width 100; image width 16; text padding 4; image
    /// paddings 2 and 2. The offset is 16+4-1+2+2 = 23, so the text sits at X 24 with width 75.
    /// Clearing and re-adding keeps exactly one child.
    /// </summary>
    protected override void PositionChildElements() {
      Rectangle textRect = Rect;
      textRect.Inflate(-1, -1);
      ChildElements.Clear();
      int offset = 0;
      if (MenuAgent.ShouldShowImages(MenuItem) || MenuAgent.ShouldShowAddRemoveCheckColumn(MenuItem)) {
        Rectangle imageRect = MenuItem.GetImageRect(this);
        offset = imageRect.Width + MenuAgent.Metrics.MenuitemTextPaddingLeft - 1;
        if (MenuAgent.ShouldShowImages(MenuItem)) {
          offset += MenuAgent.Metrics.MenuitemImagePaddingLeft + MenuAgent.Metrics.MenuitemImagePaddingRight;
        }
      }
      textRect.X += offset;
      textRect.Width -= offset;
      TextElement.Rect = textRect;
      ChildElements.Add(TextElement);
    }
  }

  /// <summary>
  /// Button element for a popup tool. Initialize stores the tool and sets PrimaryContext, and most
  /// members return null or false when there is no tool.
  /// </summary>
  public abstract class SpecialPopupToolUIElement : UIElement {
    private PopupToolBase tool;

    internal SpecialPopupToolUIElement(UIElement parent, PopupToolBase tool) : base(parent) {
      Initialize(tool);
    }

    /// <summary>
    /// False with no manager or while a tool is being edited. True when no owner holds the capture.
    /// When an owner holds it, true only if the tool lies within that owner.
    /// </summary>
    internal virtual bool ActiveBorders {
      get {
        UltraToolbarsManager manager = ToolbarsManager;
        if (manager != null && manager.ToolBeingEdited == null) {
          if (manager.ToolOwnerWithCapture != null) {
            if (tool != null) {
              return tool.IsWithinOwner(manager.ToolOwnerWithCapture);
            }
            return false;
          }
          return true;
        }
        return false;
      }
    }

    public override UIElementBorderStyle BorderStyle {
      get {
        UltraToolbarsManager manager = ToolbarsManager;
        if (manager != null && manager.StyleResolved == ToolbarStyle.ScenicRibbon && Utilities.IsHighContrast) {
          return UIElementBorderStyle.Solid;
        }
        return base.BorderStyle;
      }
    }

    /// <summary>
    /// Open or opening gives MouseOver|StateButtonDown. Otherwise, drawing as active gives
    /// MouseOver. Otherwise, or with no tool, the state is 0.
    /// </summary>
    private UIElementButtonState ButtonState {
      get {
        UIElementButtonState state = 0;
        if (tool != null) {
          if (tool.IsOpen || tool.IsOpening) {
            state |= UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown;
          } else if (tool.DrawAsActive) {
            state |= UIElementButtonState.MouseOver;
          }
        }
        return state;
      }
    }

    private UIElementButtonStyle ButtonStyle {
      get { return Tool.ButtonStyle; }
    }

    private UIElementButtonType ButtonType {
      get { return UIElementButtonType.Toggle; }
    }

    /// <summary>
    /// False unless ButtonStyle is one of the four listed values and high contrast is off. Because
    /// every non-zero ButtonState includes MouseOver, the final test is true exactly when the tool
    /// is active, open or opening.
    /// </summary>
    private bool ShouldDrawRoundedBorders {
      get {
        ToolBase currentTool = Tool;
        if (currentTool == null) {
          return false;
        }
        int buttonStyle = (int)Tool.ButtonStyle;
        if (buttonStyle != 17 && buttonStyle != 19 && buttonStyle != 21 && buttonStyle != 23) {
          return false;
        }
        if (Utilities.IsHighContrast) {
          return false;
        }
        UIElementButtonState state = ButtonState;
        if (tool.DrawAsActive && (state & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown || (state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver || Utilities.IsHighContrast) {
          return true;
        }
        return false;
      }
    }

    internal PopupToolBase Tool {
      get { return tool; }
    }

    public UltraToolbarsManager ToolbarsManager {
      get {
        if (tool == null) {
          return null;
        }
        return tool.ToolbarsManager;
      }
    }

    internal void Initialize(PopupToolBase tool) {
      this.tool = tool;
      PrimaryContext = tool;
    }

    /// <summary>
    /// Clips to the rounded shape in the same cases where Region returns the rounded border region.
    /// </summary>
    protected override bool ClipSelf {
      get { return ShouldDrawRoundedBorders; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetNonClientHitTestCode(Point point) {
      return 1;
    }

    /// <summary>
    /// A left press on an enabled tool while not customizing toggles the dropdown. It returns true
    /// even when the control has no handle and nothing opens, so the base handler is skipped. The
    /// dropdown opens below the element's screen rectangle and honours the manager's right-aligned
    /// menu setting.
    /// </summary>
    protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement) {
      if (e.Button == MouseButtons.Left && tool != null && tool.EnabledResolved) {
        UltraToolbarsManager manager = ToolbarsManager;
        if (manager != null && !manager.Customizing) {
          if (tool.IsOpen) {
            tool.CloseDropDown();
          } else {
            ControlUIElementBase controlElement = ControlElement;
            Control control = controlElement == null ? null : controlElement.Control;
            if (control != null && control.IsHandleCreated) {
              Rectangle exclusionRect = control.RectangleToScreen(Rect);
              Point dropDownPoint = tool.GetDropDownPoint(exclusionRect);
              tool.DropDown(control, dropDownPoint, exclusionRect, DropDownPosition.BelowExclusionRect, false, true, tool.ToolbarsManager.RightAlignedMenusResolved, true, null);
              Invalidate();
            }
          }
          return true;
        }
      }
      return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
    }

    /// <summary>
    /// Turns on immediate tooltip display only for this call, and turns it back off only if it was
    /// off before.
    /// </summary>
    protected internal override void OnMouseHover() {
      if (Tool != null && Tool.ShouldDisplayToolTip) {
        bool immediateMode = ToolbarsManager.ImmediateToolTipDisplayMode;
        if (!immediateMode) {
          ToolbarsManager.ImmediateToolTipDisplayMode = true;
        }
        Tool.DisplayToolTip();
        if (!immediateMode) {
          ToolbarsManager.ImmediateToolTipDisplayMode = false;
        }
      }
    }

    /// <summary>
    /// ForceDrawAsActive is cleared even while customizing. The other steps run only when not
    /// customizing and, for the active-tool reset, only when ActiveBorders allows.
    /// </summary>
    protected internal override void OnMouseLeave() {
      Tool.ForceDrawAsActive = false;
      UltraToolbarsManager manager = ToolbarsManager;
      if (manager != null && !manager.Customizing) {
        Tool.HideToolTip();
        if (ActiveBorders) {
          if (manager.ActiveTool == tool) {
            manager.InternalSetActiveTool(tool, false, false);
          }
          Invalidate();
        }
      }
      base.OnMouseLeave();
    }

    /// <summary>
    /// In edit mode the tool is made active with the third argument false and there is no repaint.
    /// Otherwise, when ActiveBorders allows, it is made active with true, repainted, and open
    /// submenus are closed.
    /// </summary>
    protected internal override void OnMouseEnter() {
      UltraToolbarsManager manager = ToolbarsManager;
      if (manager != null && !manager.Customizing) {
        if (manager.IsInEditMode) {
          manager.InternalSetActiveTool(tool, true, false);
        } else if (ActiveBorders) {
          manager.InternalSetActiveTool(tool, true, true);
          Invalidate();
          if (manager.ActiveTool == null || manager.ActiveTool == tool) {
            // Kept false while the submenus close and restored in the finally block, even if
            // closing throws.
            ToolbarsManager.AllowToolbarCaptureRelease = false;
            try {
              if (Tool.OwnerIsToolbarInternal) {
                // If the owning toolbar's quick customize tool is open, its dropdown is closed
                // unless that tool is the one being entered. Otherwise the toolbar closes its open
                // submenu tools, with this tool passed in.
                QuickCustomizeTool quickCustomizeTool = Tool.OwningToolbarInternal.QuickCustomizeTool as QuickCustomizeTool;
                if (quickCustomizeTool != null && quickCustomizeTool.IsOpen) {
                  if (Tool != quickCustomizeTool) {
                    quickCustomizeTool.MenuAgent.CloseDropDown(true);
                  }
                } else {
                  Tool.OwningToolbarInternal.CloseOpenSubmenuTools(Tool, true);
                }
              }
            } finally {
              ToolbarsManager.AllowToolbarCaptureRelease = true;
            }
          }
        }
      }
      base.OnMouseEnter();
    }

    protected internal override void OnMouseMove(MouseEventArgs e) {
      UltraToolbarsManager manager = ToolbarsManager;
      if (manager != null && !manager.Customizing) {
        Tool.DisplayToolTip();
      }
      base.OnMouseMove(e);
    }

    /// <summary>
    /// For the three ribbon-like styles, rounded borders are drawn only when
    /// ShouldDrawRoundedBorders is true, and the base borders are skipped. In high contrast, Scenic
    /// and Office2010 fall through to the base borders; Office2007 never does.
    /// </summary>
    protected override void DrawBorders(ref UIElementDrawParams drawParams) {
      switch (ButtonStyle) {
        case UIElementButtonStyle.Office2007RibbonButton:
          if (ShouldDrawRoundedBorders) {
            DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, ButtonState, Tool.EnabledResolved, Corners.All);
          }
          return;
        case UIElementButtonStyle.ScenicRibbonButton:
          if (!Utilities.IsHighContrast) {
            if (ShouldDrawRoundedBorders) {
              DrawUtility.DrawScenicRibbonButtonBorders(ref drawParams, ButtonState, Corners.All);
            }
            return;
          }
          break;
        case UIElementButtonStyle.Office2010Button:
          if (!Utilities.IsHighContrast) {
            if (ShouldDrawRoundedBorders) {
              DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, ButtonState, Tool.EnabledResolved, Corners.All);
            }
            return;
          }
          break;
      }
      base.DrawBorders(ref drawParams);
    }

    /// <summary>
    /// Ribbon button info, made of the Toggle type and the current ButtonState, is passed only for
    /// the four listed resolved style values. The tool resolves appearance first, then base
    /// InitAppearance handles whatever is still requested. With no manager, only the base runs.
    /// </summary>
    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps) {
      UltraToolbarsManager manager = ToolbarsManager;
      if (manager != null) {
        bool useRibbonButtonInfo = false;
        UltraToolbarsManager styleManager = ToolbarsManager;
        if (styleManager != null) {
          int style = (int)styleManager.StyleResolved;
          useRibbonButtonInfo = style == 5 || style == 7 || style == 8 || style == 9;
        }
        object ribbonButtonInfo;
        if (useRibbonButtonInfo) {
          ribbonButtonInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo(ButtonType, ButtonState);
        } else {
          ribbonButtonInfo = null;
        }
        Tool.ResolveAppearance(false, ref appearance, ref requestedProps, Tool.DrawAsActive, Tool.IsPressed, ribbonButtonInfo);
      }
      base.InitAppearance(ref appearance, ref requestedProps);
    }

    public override Region Region {
      get {
        if (ShouldDrawRoundedBorders) {
          return DrawUtility.CreateBorderRegion(Rect, UIElementBorderStyle.Rounded1, Corners.All);
        }
        return base.Region;
      }
    }

    /// <summary>
    /// Tools hosted on a ribbon group use their ribbon group role; all other tools use their
    /// toolbar role. With no tool the role is null.
    /// </summary>
    public override UIRole UIRole {
      get {
        ToolBase currentTool = Tool;
        if (currentTool != null) {
          if (currentTool.OwnerIsRibbonGroup) {
            return currentTool.UIRoleOnRibbonGroups;
          }
          return currentTool.UIRoleOnToolbars;
        }
        return null;
      }
    }

    protected override bool WantsMouseHoverNotification {
      get {
        if (ToolbarsManager != null) {
          return !ToolbarsManager.Customizing;
        }
        return false;
      }
    }
  }
}
