namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The element a layout pass creates the nodes' elements in. The node elements it held before
    /// the pass are taken out and handed back to the nodes that made them (so an element is reused
    /// from pass to pass); those no node asked for again are disposed at the end. Other children
    /// (the edit caret, which its owner adds again after the pass) are only taken out.
    /// </summary>
    internal class ContainerElemInfo
    {
        private UIElement containerElem;
        private List<UIElement> oldElems;

        internal ContainerElemInfo(UIElement containerElem)
        {
            this.containerElem = containerElem;

            UIElementsCollection children = containerElem.ChildElements;
            if (children.Count > 0)
            {
                this.oldElems = new List<UIElement>(children.Count);
                for (int i = 0; i < children.Count; i++)
                {
                    if (children[i] is SectionUIElement)
                        this.oldElems.Add(children[i]);
                }
                children.Clear();
            }
        }

        internal UIElement ContainerElem
        {
            get { return this.containerElem; }
        }

        /// <summary>
        /// Takes out of the old elements the one of type <paramref name="type"/> made for
        /// <paramref name="node"/>, or null.
        /// </summary>
        internal UIElement ExtractOldElem(Type type, NodeBase node)
        {
            if (this.oldElems == null)
                return null;

            for (int i = 0; i < this.oldElems.Count; i++)
            {
                UIElement elem = this.oldElems[i];
                SectionUIElement section = elem as SectionUIElement;
                if (elem.GetType() == type && section != null && section.Node == node)
                {
                    this.oldElems.RemoveAt(i);
                    return elem;
                }
            }

            return null;
        }

        /// <summary>
        /// The section element of <paramref name="node"/>: the old one reused, or a new one.
        /// </summary>
        internal SectionUIElement CreateSectionElement(NodeBase node)
        {
            SectionUIElement elem = (SectionUIElement)this.ExtractOldElem(typeof(SectionUIElement), node);
            if (elem == null)
                elem = new SectionUIElement(this.containerElem);

            elem.Initialize(node);
            return elem;
        }

        /// <summary>
        /// The block element holding the elements of <paramref name="node"/>: the old one reused,
        /// or a new one.
        /// </summary>
        internal BlockUIElement CreateBlockElement(NodeBase node)
        {
            BlockUIElement elem = (BlockUIElement)this.ExtractOldElem(typeof(BlockUIElement), node);
            if (elem == null)
                elem = new BlockUIElement(this.containerElem);

            elem.Initialize(node);
            return elem;
        }

        /// <summary>
        /// Disposes the old elements no node took back.
        /// </summary>
        internal void DisposeUnusedElems()
        {
            if (this.oldElems == null)
                return;

            foreach (UIElement elem in this.oldElems)
                elem.Dispose();

            this.oldElems = null;
        }
    }
}
