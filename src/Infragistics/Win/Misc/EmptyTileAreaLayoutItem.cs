using System;
using System.Drawing;

namespace Infragistics.Win.Misc
{
    using Infragistics.Win.Layout;	

	/// <summary>
	/// An element that defines an empty tile area. This element is internal. It is used
    /// with the layout manager to determine the layout.
    /// </summary>
    internal class EmptyTileAreaLayoutItem : ILayoutItem
    {
        /// <summary>
        /// Marks a drop slot apart from a plain empty slot. The layout members below return the
        /// same values either way.
        /// </summary>
        private bool isDropArea = false;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public EmptyTileAreaLayoutItem() : this(false)
        { }

        /// <summary>
        /// Constructor with a Boolean parameter. True if this is a drop area. False if it is an empty tile area.
        /// </summary>
        public EmptyTileAreaLayoutItem(bool isDropArea)
        {
            this.isDropArea = isDropArea;
        }

        /// <summary>
        /// Returns the item visibility.
        /// </summary>
        #region IsVisible

        public bool IsVisible
        {
            get
            {
                // Always visible, so the layout manager always places this item in its cell.
                return true;
            }
        }
        #endregion  //IsVisible

        /// <summary>
        /// Returns the MinimumSize for the item.
        /// </summary>
        #region MinimumSize

        public Size MinimumSize
        {
            get
            {
                // The item has no minimum or preferred size of its own, so the size it gets is
                // decided by the layout.
                return Size.Empty;
            }
        }
        #endregion  //MinimumSize

        /// <summary>
        /// Returns the preferred size of the item.
        /// </summary>
        #region PreferredSize

        public Size PreferredSize
        {
            get
            {
                return Size.Empty;
            }
        }
        #endregion  //PreferredSize

        /// <summary>
        /// Returns the boolean indicating whether the item being positioned is a DropArea
        /// </summary>
        public bool IsDropArea
        {
            get { return this.isDropArea; }
        }
    }
}
