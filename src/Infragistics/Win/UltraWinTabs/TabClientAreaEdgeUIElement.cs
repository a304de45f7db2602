namespace Infragistics.Win.UltraWinTabs
{
    using System;
    using System.Text;
    using Infragistics.Win;
    using Shared;

    /// <summary>
    /// A specialized uielement that is placed on top of the tab client area
    /// to handle displaying the border when the tabs are within a Window or
    /// Tool style window.
    /// </summary>
    public class TabClientAreaEdgeUIElement : UIElement
    {
        private TabManager tabManager;

        /// <summary>
        /// Initializes a new <see cref="TabClientAreaEdgeUIElement"/>
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="tabManager"></param>
        public TabClientAreaEdgeUIElement(TabGroupUIElement parent, TabManager tabManager)
            : base(parent)
        {
            this.Reset(tabManager);
        }

        /// <summary>
        /// Returns the appearance used when drawing the element.
        /// </summary>
        /// <param name="appearance">An AppearanceData object for the element that should have 
        /// all members with unresolved values set.</param>
        /// <param name="requestedProps">The requested properties for the resolution. The method 
        /// should remove any properties that are set on the return appearance. This way, any 
        /// additional elements in the drawing process know which Appearance properties need 
        /// to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Client area appearance comes from the manager's tab provider, so this edge matches
            // the page area it covers. The base then resolves the rest.
            if (this.tabManager != null)
            {
                this.tabManager.TabProvider.ResolveClientAreaAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Updates the internal state based on the specified <paramref name="tabManager"/>.
        /// </summary>
        /// <param name="tabManager"></param>
        public void Reset(TabManager tabManager)
        {
            // Null is rejected, so a constructed element always holds a manager.
            if (tabManager == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_186"));

            this.tabManager = tabManager;
        }
    }
}
