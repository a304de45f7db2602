using System;
using Microsoft.VisualBasic;

namespace Infragistics.Win.UltraWinGrid
{
    #region class EditButtonSpaceHolderUIElement

    /// <summary>
    /// A subclass of UIElement that is placed in the 3D border area of a CellUIElement when a cell has a button or edit button. It's responsibilty is to
    /// not show through the UIElements behind it. This is imporatant because the button overhangs the border area, and occassionally the button
    /// doesn't want to climb over anything becuase it might not fit all the way on to the cell.
    /// </summary>
    public class EditButtonSpaceHolderUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// EditButtonSpaceHolderUIElement constructor.
        /// </summary>
        /// <param name="parent">The parent UIElement for the element that is being constructed.</param>
        public EditButtonSpaceHolderUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region InitAppearance

        /// <summary>
        /// Overridden. Sets up the appearance of the Button or Edit Button.
        /// </summary>
        /// <param name="appearance">The AppearanceData struct which will be initialized with the Button or Edit Button's appearance.</param>
        /// <param name="requestedProps">Flags specifying which AppearanceData properties need to be set.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The appearance is taken from the enclosing cell so the space holder paints in the
            // cell's own colors; under any other parent it leaves the appearance untouched.
            CellUIElementBase cellUIElement = this.parentElement as CellUIElementBase;
            if (cellUIElement != null)
                cellUIElement.InternalInitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance
    }

    #endregion class EditButtonSpaceHolderUIElement

}
