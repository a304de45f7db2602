/*
 * Lays out and handles input for a tool that hosts an embeddable editor. An optional image and
 * caption are placed along the tool's orientation, and the space left over goes to a
 * ToolEditorAreaUIElement that holds the editor itself. Each mouse handler first checks the tool's
 * manager and customize mode, then passes work to the tool: tooltips, activation, click counting
 * or entering edit mode. The editor area child is created once and reused on every later layout,
 * so PositionChildElements can run repeatedly. InitializeElement has to set the tool before other
 * members run, since most of them dereference it.
 */
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// UI element of a tool that hosts an embeddable editor.
  /// </summary>
  public class EditorToolBaseUIElement : UIElement, IProvideToolElementResizeInfo
  {
    /// <summary>
    /// Created on the first layout pass and then kept. OnMouseDown uses its bounds to tell a press
    /// on the editor from a press on the image or caption.
    /// </summary>
    private ToolEditorAreaUIElement editorElement;
    /// <summary>
    /// Set on every mouse down, before any early return. OnClick uses it to ignore clicks that did
    /// not start with the left button.
    /// </summary>
    private bool leftButtonDown;
    private ToolBase tool;

    public EditorToolBaseUIElement(UIElement parent, ToolBase tool) : base(parent)
    {
      InitializeElement(tool);
    }

    /// <summary>
    /// Only the starting capacity. PositionChildElements can add up to three children: the image,
    /// the caption and the editor area.
    /// </summary>
    protected override int ChildElementArrayCapacity
    {
      get { return 2; }
    }

    public override System.Windows.Forms.Cursor Cursor
    {
      get
      {
        if (ToolbarsManager == null)
          return base.Cursor;

        // While this tool is being resized, the cursor shows the resize direction: north-south for
        // a vertical tool, east-west otherwise.
        if (ToolbarsManager.ToolBeingResized == tool)
        {
          if (tool.IsVertical)
            return ToolbarsManager.CustomizeToolResizeCursorNS;

          return ToolbarsManager.CustomizeToolResizeCursorEW;
        }
        return base.Cursor;
      }
    }

    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      object resolveInfo = null;
      // Under the Office2007, Office2010, ScenicRibbon and Office2013 styles, the tool resolves as
      // an unpressed push button. For any other style, or with no manager, resolveInfo stays null.
      bool isRibbonStyle = false;
      UltraToolbarsManager toolbarsManager = ToolbarsManager;
      if (toolbarsManager != null)
      {
        switch (toolbarsManager.StyleResolved)
        {
          case ToolbarStyle.Office2007:
          case ToolbarStyle.Office2010:
          case ToolbarStyle.ScenicRibbon:
          case ToolbarStyle.Office2013:
            isRibbonStyle = true;
            break;
        }
      }

      if (isRibbonStyle)
        resolveInfo = new ToolBase.ResolveAppearanceRibbonButtonInfo(UIElementButtonType.PushButton, default(UIElementButtonState));

      tool.ResolveAppearance(false, ref appearance, ref requestedProps, tool.DrawAsActive, false, resolveInfo);
    }

    protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
    {
      if (ToolbarsManager == null)
        return;

      // In customize mode, the selection rectangle is drawn around this tool unless the tool is
      // currently being resized.
      if (ToolbarsManager.CustomizingTool(tool) && ToolbarsManager.ToolBeingResized != tool)
        ToolbarsManager.DrawToolSelectionRect(this, ref drawParams, tool);

      if (tool != null)
        tool.DrawToolInsertionBar(this, ref drawParams);
    }

    protected internal override void OnClick()
    {
      // ToolClick fires only if all of these hold: the press began with the left button, a manager
      // exists and is not customizing, the tool is enabled, and the tool is neither in edit mode
      // nor able to enter it. Editable tools take a left press as edit-mode entry in OnMouseDown
      // instead.
      if (!leftButtonDown)
        return;
      if (tool == null || ToolbarsManager == null)
        return;
      if (ToolbarsManager.Customizing)
        return;
      if (tool.IsToolInEditMode || tool.CanEnterEditMode)
        return;
      if (!tool.EnabledResolved)
        return;

      // The click count is raised before the click handling runs.
      tool.IncrementClickCount();
      tool.OnToolClick();
    }

    protected internal override void OnDoubleClick(bool adjustableArea)
    {
      // Editor tools that allow it raise ToolDoubleClick and skip the base handling. In every
      // other case, including customize mode, the base handling runs.
      EditorToolBase editorTool = tool as EditorToolBase;
      if (editorTool != null && ToolbarsManager != null && !ToolbarsManager.Customizing && editorTool.CanRaiseToolDoubleClick)
      {
        ToolbarsManager.FireEvent(ToolbarEventIds.ToolDoubleClick, new ToolEventArgs(tool));
        return;
      }
      base.OnDoubleClick(adjustableArea);
    }

    protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
    {
      leftButtonDown = (e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left;
      // With no manager, or in customize mode, this returns true without entering edit mode or
      // calling the base.
      if (ToolbarsManager == null)
        return true;
      if (ToolbarsManager.Customizing)
        return true;

      if (leftButtonDown)
      {
        if (tool != null && tool.CanEnterEditMode)
        {
          // A left press outside the editor area enters edit mode with source ClickOnLabel. That
          // covers the image, the caption, or any press before the area exists. A press inside the
          // area is left to the editor. Left presses always return false without the base call.
          if (editorElement == null || !editorElement.Contains(new System.Drawing.Point(e.X, e.Y)))
            tool.EnterEditMode(EnterEditModeSource.ClickOnLabel, false, true);
        }
        return false;
      }
      return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
    }

    protected internal override void OnMouseEnter()
    {
      if (ToolbarsManager == null)
        return;
      if (ToolbarsManager.Customizing)
        return;
      // While a different tool is being edited, hot tracking stops here unless the manager allows
      // it in edit mode.
      if (ToolbarsManager.ToolBeingEdited != null && ToolbarsManager.ToolBeingEdited != tool && !ToolbarsManager.CanHotTrackWhileInEditMode)
        return;

      tool.DisplayToolTip();
      if (!tool.CanActivate)
        return;

      ToolbarsManager.InternalSetActiveTool(tool, true, false);
      // Activation can be refused, so this checks that the tool really became active before
      // closing any menus.
      if (ToolbarsManager.ActiveTool == null || !ToolbarsManager.ActiveTool.Equals(tool))
        return;

      // Toolbar capture release is turned off only while menus close. The finally block turns it
      // back on even if closing throws.
      ToolbarsManager.AllowToolbarCaptureRelease = false;
      try
      {
        if (tool.OwnerIsToolbarInternal)
        {
          // On a toolbar, an open quick customize menu is closed. Otherwise the toolbar closes its
          // open submenu tools, with this tool passed in.
          if (tool.OwningToolbarInternal.QuickCustomizeTool != null && tool.OwningToolbarInternal.QuickCustomizeTool.IsOpen)
            tool.OwningToolbarInternal.QuickCustomizeTool.MenuAgent.CloseDropDown(true);
          else
            tool.OwningToolbarInternal.CloseOpenSubmenuTools(tool, true);
        }
      }
      finally
      {
        ToolbarsManager.AllowToolbarCaptureRelease = true;
      }

      base.OnMouseEnter();
    }

    protected internal override void OnMouseHover()
    {
      // Turns on immediate tooltip mode, which OnMouseLeave turns off again. A tooltip shows here
      // only when no tool is active.
      ToolbarsManager.ImmediateToolTipDisplayMode = true;
      if (ToolbarsManager.ActiveTool == null)
        tool.DisplayToolTip();
    }

    protected internal override void OnMouseLeave()
    {
      if (ToolbarsManager == null || ToolbarsManager.Customizing)
        return;

      // Active drawing, the tooltip and immediate mode are cleared even for a disabled tool or
      // during an edit. In those two cases the base leave handling and deactivation are skipped.
      tool.ForceDrawAsActive = false;
      tool.HideToolTip();
      ToolbarsManager.ImmediateToolTipDisplayMode = false;
      if (!tool.EnabledResolved || ToolbarsManager.ToolBeingEdited != null)
        return;

      base.OnMouseLeave();
      if (tool.EnabledResolved)
      {
        // Deactivation applies when the active tool is either this tool or its underlying tool.
        if (ToolbarsManager.ActiveTool == tool || ToolbarsManager.ActiveTool == tool.UnderlyingTool)
          tool.DeactivateToolUnlessOwnerHasCapture();
      }
    }

    protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
      if (ToolbarsManager == null)
        return;
      if (ToolbarsManager.Customizing)
        return;

      tool.DisplayToolTip();
      base.OnMouseMove(e);
    }

    public override bool PointInAdjustableArea(System.Drawing.Point point)
    {
      // Resize grips sit on the top and bottom edges of a vertical tool and on the left and right
      // edges otherwise, matching CanResizeHeight and CanResizeWidth.
      if (tool.IsVertical)
        return UltraToolbarsManager.PointInToolResizeArea(ToolResizeEdges.Top | ToolResizeEdges.Bottom, Rect, point);

      return UltraToolbarsManager.PointInToolResizeArea(ToolResizeEdges.Left | ToolResizeEdges.Right, Rect, point);
    }

    public override UIRole UIRole
    {
      get
      {
        ToolBase ownerTool = tool;
        if (ownerTool != null)
        {
          // Tools on ribbon groups and on toolbars use different roles. Without a tool there is no
          // role.
          if (ownerTool.OwnerIsRibbonGroup)
            return ownerTool.UIRoleOnRibbonGroups;

          return ownerTool.UIRoleOnToolbars;
        }
        return null;
      }
    }

    protected override bool WantsMouseHoverNotification
    {
      get
      {
        // Hover is wanted only outside customize mode and, when a tool is set, only if that tool
        // has no popup tool.
        if (ToolbarsManager == null || ToolbarsManager.Customizing)
          return false;

        if (tool != null)
          return tool.PopupTool == null;

        return true;
      }
    }

    protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
    {
      get { return Tool; }
    }

    protected override void PositionChildElements()
    {
      System.Drawing.Rectangle workRect = RectInsideBorders;
      ToolBase ownerTool = tool;
      // The work area loses one pixel at the top and one at the bottom unless the tool is on a
      // ribbon group and serializes a button group.
      if (!ownerTool.HasInstanceProps || !ownerTool.OwnerIsRibbonGroup || !ownerTool.InstanceProps.ShouldSerializeButtonGroup())
        workRect.Inflate(0, -1);

      // The old children are set aside and the collection is reset. Image and caption elements are
      // pulled back out of the old list for reuse, and anything not added again is dropped.
      UIElementsCollection oldElements = ChildElements;
      childElementsCollection = null;

      bool displaysImage = ownerTool.InstanceDisplaysImage;
      bool displaysText = ownerTool.InstanceDisplaysText;
      if (displaysImage | displaysText)
      {
        AppearanceData appearance = default(AppearanceData);
        // Only font and image properties are resolved, which is enough to choose the image and
        // measure the caption.
        AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
        ownerTool.ResolveAppearance(false, ref appearance, ref requestedProps, ownerTool.DrawAsActive, ownerTool.IsPressed);
        UltraToolbarsManager toolbarsManager = ownerTool.ToolbarsManager;

        if (displaysImage)
        {
          System.Drawing.Image image = appearance.GetImage(ownerTool.ImageList);
          // The tool's default image is used only when no caption will be shown in its place.
          if (image == null && !displaysText)
            image = ownerTool.DefaultImage;

          if (image != null)
          {
            ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement((System.Collections.ArrayList)oldElements, typeof(EditorToolImageUIElement), true);
            if (imageElement == null)
              imageElement = new EditorToolImageUIElement(this, image);
            else
              imageElement.Image = image;

            System.Drawing.Size padding = new System.Drawing.Size(2, 2);
            bool isOfficeXP = toolbarsManager.StyleResolved == ToolbarStyle.OfficeXP;
            System.Drawing.Size imageSizeResolved = ownerTool.ImageSizeResolved;
            ScaleImage scaleImage = toolbarsManager.ShouldScaleImage(image.Size, imageSizeResolved) ? ScaleImage.OnlyWhenNeeded : ScaleImage.Never;
            System.Drawing.Size imageSize = ImageAndTextUIElement.CalculateImageSize(image, scaleImage, imageSizeResolved, isOfficeXP);
            imageElement.ColorMaps = ownerTool.GetColorRemapTable(appearance.Image, true, false);

            System.Drawing.Rectangle imageRect = workRect;
            // Horizontal example: workRect X=0, W=100 with a 16-pixel image gives the image X=2 (3
            // on a ribbon group) and W=16. The work area then starts at 20 (21) with width
            // 100-(16+4)=80 (79). Vertical tools place the image at the top and start the work
            // area 4 pixels below it.
            if (!ownerTool.IsVertical)
            {
              imageRect.X += padding.Width;
              if (ownerTool.OwnerIsRibbonGroup)
                imageRect.X += 1;
              imageRect.Width = imageSize.Width;
              imageRect.Y += padding.Height;
              imageRect.Height -= padding.Height * 2;
              workRect.X = imageRect.Right + padding.Width;
              workRect.Width -= imageRect.Width + padding.Width * 2;
              if (ownerTool.OwnerIsRibbonGroup)
                workRect.Width -= 1;
            }
            else
            {
              imageRect.Y += padding.Height;
              imageRect.Height = imageSize.Height;
              imageRect.X += padding.Width;
              imageRect.Width -= padding.Width * 2;
              workRect.Y = imageRect.Bottom + padding.Height * 2;
              workRect.Height -= imageRect.Height + padding.Height * 2;
            }
            imageElement.Rect = imageRect;
            ChildElements.Add(imageElement);
          }
        }

        if (displaysText)
        {
          string caption = ownerTool.CaptionResolved;
          // A null or empty caption adds no text element.
          if (caption != null && caption.Length > 0)
          {
            TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement((System.Collections.ArrayList)oldElements, typeof(TextUIElement), true);
            if (textElement == null)
            {
              textElement = new TextUIElement(this, caption);
              // Typographic formatting is set only when the element is created. A reused element
              // keeps the setting it already has.
              textElement.ShouldUseTypographicFormatString = ownerTool.OwnerIsRibbonGroup;
            }
            else
            {
              textElement.Text = caption;
            }
            textElement.HotkeyPrefix = ownerTool.HotkeyPrefix;
            textElement.MultiLine = true;

            System.Drawing.Rectangle textRect = workRect;
            System.Drawing.Size textSize = ownerTool.MeasureString(ref appearance, null, caption);
            // The caption takes its measured width plus a 2-pixel gap. A vertical tool uses that
            // measured width as the text height.
            if (!ownerTool.IsVertical)
            {
              textRect.Width = textSize.Width;
              workRect.X = textRect.Right + 2;
              workRect.Width -= textRect.Width + 2;
            }
            else
            {
              textRect.Height = textSize.Width;
              workRect.Y = textRect.Bottom + 2;
              workRect.Height -= textRect.Height + 2;
            }
            textElement.Vertical = tool.IsVertical;
            textElement.Rect = textRect;
            ChildElements.Add(textElement);
          }
        }
      }

      if (editorElement == null)
        editorElement = new ToolEditorAreaUIElement(this, tool);

      // On a ribbon group with a caption, the editor area's left edge moves right when the tool is
      // narrower than the element. The tool width is the resolved width if positive, else the
      // logical size. Example: element width 200, tool width 150 moves workRect 50 right and trims
      // 50 from its width.
      if (ownerTool.OwnerIsRibbonGroup && ownerTool.InstanceDisplaysText && !string.IsNullOrEmpty(ownerTool.CaptionResolved))
      {
        System.Drawing.Size logicalSize = ownerTool.CalculateLogicalSizeOfToolInstance();
        int toolWidth = logicalSize.Width;
        int widthResolved = ownerTool.CalculateWidthResolved(false);
        if (widthResolved > 0)
          toolWidth = widthResolved;

        if (toolWidth < Rect.Width)
        {
          int offset = Rect.Width - toolWidth;
          workRect.X += offset;
          workRect.Width -= offset;
        }
      }

      // The editor area is always added last and takes whatever remains of the work rectangle.
      editorElement.Rect = workRect;
      ChildElements.Add(editorElement);
    }

    public ToolBase Tool
    {
      get { return tool; }
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return tool.ToolbarsManager; }
    }

    /// <summary>
    /// Sets both PrimaryContext and the tool field. The constructor calls it, and the element can
    /// be bound again to another tool later.
    /// </summary>
    internal void InitializeElement(ToolBase tool)
    {
      PrimaryContext = tool;
      this.tool = tool;
    }

    /// <summary>
    /// Only one dimension can be resized: height for a vertical tool, width otherwise.
    /// </summary>
    bool IProvideToolElementResizeInfo.CanResizeHeight
    {
      get { return tool.IsVertical; }
    }

    bool IProvideToolElementResizeInfo.CanResizeWidth
    {
      get { return !tool.IsVertical; }
    }

    /// <summary>
    /// A separate type so that the type lookup in PositionChildElements finds only this element's
    /// own image child.
    /// </summary>
    internal class EditorToolImageUIElement : ImageUIElement
    {
      internal EditorToolImageUIElement(UIElement parent, System.Drawing.Image image) : base(parent, image)
      {
      }
    }
  }
}
