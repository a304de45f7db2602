namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// The tool tip of a section element: the title of its node (or of the nearest ancestor with
    /// one), unless the editor showing it has title tool tips turned off.
    /// </summary>
    internal class NodeToolTipItem : IToolTipItem
    {
        // stateless: everything comes from the element, so one instance serves all
        private static NodeToolTipItem instance;

        private static NodeToolTipItem Instance
        {
            get
            {
                if (instance == null)
                    instance = new NodeToolTipItem();
                return instance;
            }
        }

        /// <summary>
        /// Gives <paramref name="elem"/> the title tool tip when its node has a title, else none.
        /// </summary>
        internal static void SetToolTipItem(SectionUIElement elem)
        {
            NodeBase node = elem.Node;
            string title = node != null ? node.TitleResolved : null;

            elem.ToolTipItem = string.IsNullOrEmpty(title) ? null : Instance;
        }

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault)
        {
            SectionUIElement section = element as SectionUIElement;
            NodeBase node = section != null ? section.Node : null;
            if (node == null)
                return toolTipInfoDefault;

            FormattedLinkEmbeddableUIElement embeddableElem = element.GetAncestor(typeof(FormattedLinkEmbeddableUIElement)) as FormattedLinkEmbeddableUIElement;
            if (embeddableElem != null && embeddableElem.LinkEditor != null &&
                embeddableElem.LinkEditor.ShowTitleToolTips == DefaultableBoolean.False)
                return toolTipInfoDefault;

            toolTipInfoDefault.ToolTipText = node.TitleResolved;
            return toolTipInfoDefault;
        }
    }
}
