using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// This is an implementation of <see cref="IUIElementDrawFilter"/> used to draw the preview to a Tree node ('Resource') in the Resource Used By
    /// dialog.
    /// </summary>
    internal class ResourcePreviewDrawFilterForTrees : IUIElementDrawFilter
    {
        #region Private Members

        private AppStylistSupport appStylistSupport;

        #endregion Private Members

        #region Constuctor
        internal ResourcePreviewDrawFilterForTrees(AppStylistSupport appStylistSupport)
        {
            this.appStylistSupport = appStylistSupport;
        }
        #endregion Constructor

        #region IUIElementDrawFilter

        /// <summary>
        /// Only image elements are filtered, so the preview replaces the node's image area while
        /// the text and the rest of the node draw as usual.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is ImageUIElement)
                return DrawPhase.BeforeDrawElement;

            return DrawPhase.None;
        }

        /// <summary>
        /// Returning true in BeforeDrawElement paints the preview in place of the default image.
        /// Returning false lets the element draw normally, which happens for nodes without
        /// ResourceSettings in their Tag.
        /// </summary>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            // If the element does not belong to a tree node, return.
            UltraTreeNode node = drawParams.Element.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;
            if (node == null)
                return false;

            // If the node does not have a valid Tag, return.
            ResourceSettings resourceSettings = node.Tag as ResourceSettings;
            if (resourceSettings == null)
                return false;

            Graphics graphics = drawParams.Graphics;
            Rectangle previewRect = drawParams.Element.Rect;

            // The element's own rectangle bounds the preview, so its size follows the image area
            // the tree lays out.
            this.appStylistSupport.DrawAppearancePreview(resourceSettings.Appearance, graphics, previewRect);
            return true;
        }
        #endregion IUIElementDrawFilter
    }
}
