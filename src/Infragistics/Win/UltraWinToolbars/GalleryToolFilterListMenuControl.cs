/*
 * Supplies the popup control for the gallery filter list and its root UI element. The control
 * creates one GalleryToolFilterListMenuControlUIElement on first request and reuses it afterwards.
 * Both classes reach the PopupGalleryTool through casts: the control casts its MenuAgent to
 * GalleryToolFilterListMenuAgent, and the element casts its PopupControl to
 * GalleryToolFilterListMenuControl.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryToolFilterListMenuControl

    internal sealed class GalleryToolFilterListMenuControl : PopupControlBase
    {
        // Construction
        #region Constructor

        internal GalleryToolFilterListMenuControl(GalleryToolFilterListMenuAgent agent)
            : base(agent)
        {
        }

        #endregion // Constructor

        // Operations
        #region GetControlUIElement

        protected internal override ControlUIElementBase GetControlUIElement()
        {
            // Created once on first request; later calls return the same element.
            if (this.mainElement == null)
                this.mainElement = new GalleryToolFilterListMenuControlUIElement(this);

            return this.mainElement;
        }

        #endregion // GetControlUIElement

        // Properties
        #region Properties

        #region GalleryTool

        internal PopupGalleryTool GalleryTool
        {
            // The cast depends on MenuAgent being the GalleryToolFilterListMenuAgent passed to the
            // constructor.
            get { return ((GalleryToolFilterListMenuAgent)this.MenuAgent).GalleryTool; }
        }

        #endregion // GalleryTool
        #endregion // Properties

        // Member Variables
        #region Member Variables

        private GalleryToolFilterListMenuControlUIElement mainElement;

        #endregion // Member Variables
    }

    #endregion // GalleryToolFilterListMenuControl

    #region GalleryToolFilterListMenuControlUIElement

    public class GalleryToolFilterListMenuControlUIElement : PopupMenuControlUIElement
    {
        // Construction
        #region Constructor

        internal GalleryToolFilterListMenuControlUIElement(GalleryToolFilterListMenuControl popupControl) : base(popupControl)
        {
        }

        #endregion // Constructor

        // Operations
        #region ChildElementArrayCapacity

        protected override int ChildElementArrayCapacity
        {
            // One child slot is reserved for each group filter of the gallery; for example, a
            // gallery with 5 group filters gives a capacity of 5.
            get { return this.GalleryTool.GroupFilters.Count; }
        }

        #endregion // ChildElementArrayCapacity

        // Properties
        #region Properties

        #region GalleryTool

        private PopupGalleryTool GalleryTool
        {
            // The cast depends on PopupControl being the filter-list control this element was
            // constructed with.
            get { return ((GalleryToolFilterListMenuControl)this.PopupControl).GalleryTool; }
        }
        #endregion // GalleryTool

        #endregion // Properties
    }

    #endregion // GalleryToolFilterListMenuControlUIElement
}
