/*
 * Hosts the tool's embeddable editor element and sizes it to fill this area's whole rectangle. On
 * each layout, the previous editor element is handed back to the editor so it can be reused. Back
 * color drawing is skipped.
 */
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// Area of an editor tool that holds the embeddable editor element.
  /// </summary>
  public class ToolEditorAreaUIElement : UIElement
  {
    private EmbeddableUIElementBase editorElement;
    private ToolBase tool;

    public ToolEditorAreaUIElement(UIElement parent, ToolBase tool) : base(parent)
    {
      this.tool = tool;
    }

    protected override void DrawBackColor(ref UIElementDrawParams drawParams)
    {
    }

    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
      base.InitAppearance(ref appearance, ref requestedProps);
      // A fixed flag is removed after base resolution so it is not resolved for this area.
      requestedProps &= ~(AppearancePropFlags)0x10000;
    }

    protected override void PositionChildElements()
    {
      ChildElements.Clear();
      // Passing the previous element as the last argument lets the editor hand it back. The result
      // replaces the field before it is sized and added.
      editorElement = Tool.Editor.GetEmbeddableElement(this, ToolbarsManager.EmbeddableEditorOwner, this, true, true, true, editorElement);
      editorElement.Rect = Rect;
      ChildElements.Add(editorElement);
    }

    public override UIRole UIRole
    {
      get { return Tool.UIRoleForEditArea; }
    }

    public ToolBase Tool
    {
      get { return tool; }
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return Tool.ToolbarsManager; }
    }
  }
}
