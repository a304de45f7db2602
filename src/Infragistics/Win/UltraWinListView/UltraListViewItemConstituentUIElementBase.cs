using System;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Abstract class for elements that represent <see cref="UltraListViewItem">UltraListViewItem</see>'s or their constituent parts.
    /// </summary>
    public abstract class UltraListViewItemConstituentUIElementBase : UIElement
    {
        #region Member Variables

        private bool isMouseOver = false;

        // Cached Item and ListView references.
        // 
        private UltraListViewItem item;
        private UltraListView listView;

        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Constructor. Calls the base class constructor.
        /// </summary>
        /// <param name="parent">The parent of this element</param>
        public UltraListViewItemConstituentUIElementBase( UIElement parent ) : base( parent )
        {
            // Construction requires an UltraListViewItemUIElement ancestor; without one it throws,
            // so Item and the mouse handlers can rely on it.
            UltraListViewItemUIElement itemElement = this.GetAncestor( typeof( UltraListViewItemUIElement ) ) as UltraListViewItemUIElement;

            if ( itemElement == null )
                throw new ArgumentNullException( "Invalid parent element specified in UltraListViewItemConstituentUIElementBase constructor." );
        }
        #endregion //Constructor

        #region Initialize

        /// <summary>
        /// Initializes the item constituent ui elements with the UltraListViewItem instance.
        /// </summary>
        /// <param name="item">Listview item.</param>
        public virtual void Initialize( UltraListViewItem item )
        {
            // Passing null clears the cached item, so the next Item read looks it up again from
            // the ancestor.
            this.item = item;
        }

        #endregion // Initialize
		
		#region Base class overrides

		#region Item

        /// <summary>
        /// Returns the ultralistview item that the element represents directly or indirectly. Will return null if the UI element does not represent a UltraListViewItem.
        /// </summary>
        public UltraListViewItem Item
        {
            get 
            {
                if ( item == null )
                {
                    UltraListViewItemUIElement itemElem = this.GetAncestor( typeof( UltraListViewItemUIElement ) ) as UltraListViewItemUIElement;
                    // The item is fetched lazily from the ancestor item element and cached after
                    // the first non-null result.
                    item = itemElem.Item;
                }

                return item;
            }
        }
        #endregion //Item

        #region ListView

        /// <summary>
        /// Returns a reference to the UltraListView to which this element belongs. This property will return null if there is not UltraListView in this element's ancestry.
        /// </summary>
        public UltraListView ListView
        {
            get 
            {
                if ( listView == null )
                    listView = this.Control as UltraListView;

                return listView;
            }
        }
        #endregion //ListView

        #region SelectableItem
		/// <summary>
		/// Returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> that this element represents.
		/// </summary>
		/// <remarks>
		/// <para>This property returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> object that this element 
		/// represents. Returning a non-null value from this property will cause the SelectableItemHasFocus property to be set on this element 
		/// when that item has focus.</para>
		/// <seealso cref="Infragistics.Shared.ISelectableItem"/>
		/// </remarks>
        public override ISelectableItem SelectableItem
        {
            get { return this.Item; }
        }
        #endregion //SelectableItem

        #region ShouldDrawImageBackground

        /// <summary>
        /// Protected property used to determine if the UIElement's image background should be drawn
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property is usually used to determine if the area the object represents should be drawn
        /// transparently that is using <see cref="AppearancePropFlags.ImageBackground">ImageBackground</see> appearance property.
        /// The property is used by the framework but can be overridden by derived classes in order to change the default
        /// behavior.
        /// </para>
        /// </remarks>
        protected internal virtual bool ShouldDrawImageBackground
        {
            get { return false; }
        }
        #endregion //ShouldDrawImageBackground

        #region DrawImageBackground

        /// <summary>
        /// Draws the background image if ShouldDrawImageBackground returns true.
        /// </summary>
        /// <param name="drawParams">Draw params</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if ( this.ShouldDrawImageBackground )
				base.DrawImageBackground( ref drawParams );
        }
        #endregion //DrawImageBackground 
        
        #region OnMouseEnter
        /// <summary>
        /// Called when the mouse has hovered over the element 
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

            isMouseOver = true;

            // Redraw the item frame when the mouse enters the element.
            //
            UltraListViewItemUIElement element = this.GetAncestor( typeof( UltraListViewItemUIElement ) ) as UltraListViewItemUIElement;
            element.OnMouseEnterOrLeave();
        }
        #endregion //OnMouseEnter
			
		#region OnMouseLeave
        /// <summary>
        /// Called when the mouse has left the element 
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // The flag is cleared before the base call and before the item element redraws.
            isMouseOver = false;

            base.OnMouseLeave();

            // Redraw the item frame when the mouse moves off of the element.
            //
            UltraListViewItemUIElement element = this.GetAncestor( typeof( UltraListViewItemUIElement ) ) as UltraListViewItemUIElement;
            element.OnMouseEnterOrLeave();
        }
        #endregion //OnMouseLeave
		#endregion // Base class overrides

        #region Internal Properties

        internal bool IsMouseOver
        {
            get { return isMouseOver; }
        }

        #endregion //Internal Properties
	}
}
