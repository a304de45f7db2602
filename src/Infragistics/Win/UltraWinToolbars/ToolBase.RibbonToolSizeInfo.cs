namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase
    {
        protected internal partial class RibbonToolSizeInfo
        {
            /// <summary>
            /// Initializes the sizing of a ribbon tool: a large tool shows a large image with its caption below it, a
            /// normal tool a small image with its caption on the right, an image only tool its small image alone.
            /// </summary>
            internal RibbonToolSizeInfo(RibbonToolSize toolSize)
                : base(toolSize == RibbonToolSize.Large, true, toolSize != RibbonToolSize.ImageOnly,
                       toolSize == RibbonToolSize.Large ? TextPlacement.BelowImage : TextPlacement.RightOfImage)
            {
                this.toolSize = toolSize;
            }
        }
    }
}
