/*
 * Paints an appearance preview over the image of each item in two list tools, identified by key,
 * whose Tag holds a ResourceSettings, handing the drawing to the shared AppStylistSupport.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// This is an implementation of <see cref="IUIElementDrawFilter"/> used to draw the preview to a Toolbar tool. This filter should be added on the 
    /// CustomStyleToolbarManager which corresponds to the dialog containing the preview tools.
    /// </summary>
    internal class ResourcePreviewDrawFilterForToolbars : IUIElementDrawFilter
    {
        #region Private Members

        private AppStylistSupport appStylistSupport;

        #endregion Private Members

        #region Constuctor
        internal ResourcePreviewDrawFilterForToolbars(AppStylistSupport appStylistSupport)
        {
            this.appStylistSupport = appStylistSupport;
        }
        #endregion Constructor

        #region IUIElementDrawFilter

        /// <summary>
        /// Only image elements are filtered, and only before they draw, so the preview fills the
        /// item's image rectangle rather than its text.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is ImageUIElementBase)
                return DrawPhase.BeforeDrawElement;

            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            ListToolItem listToolItem = drawParams.Element.GetContext(typeof(ListToolItem)) as ListToolItem;
            if (listToolItem == null)
                return false;

            // Items of any other list tool keep their normal image.
            if (listToolItem.ParentCollection.ListTool.Key != "ResourcesList" &&
                listToolItem.ParentCollection.ListTool.Key != "CopyFromList")
                return false;

            ResourceSettings resourceSettings = listToolItem.Tag as ResourceSettings;
            if (resourceSettings == null)
                return false;

            Graphics graphics = drawParams.Graphics;
            Rectangle previewRect = drawParams.Element.Rect;

            this.appStylistSupport.DrawAppearancePreview(resourceSettings.Appearance, graphics, previewRect);

            // Returning true reports the element as handled; every false return above leaves
            // normal drawing untouched.
            return true;
        }
        #endregion IUIElementDrawFilter
    }
}
