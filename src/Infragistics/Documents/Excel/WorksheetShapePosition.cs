/*
 * Snapshot of a shape's anchor, holding its top-left and bottom-right corner cells together with
 * the corner positions the shape reports. The constructor fills it from a shape through
 * Initialize, which can be called again later to refresh the same object in place from that
 * shape's current anchor values.
 */
using Infragistics.Documents.Excel;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
    internal class WorksheetShapePosition
    {
        #region Member Variables

        internal PointF TopLeftPosition;
        internal PointF BottomRightPosition;
        internal WorksheetCellAddress TopLeftCell;
        internal WorksheetCellAddress BottomRightCell;

        #endregion //Member Variables

        #region Constructor

        internal WorksheetShapePosition(WorksheetShape shape)
        {
            this.Initialize(shape);
        }

        #endregion //Constructor

        #region Methods

        #region Instance Methods

        internal void Initialize(WorksheetShape shape)
        {
            this.TopLeftCell = shape.TopLeftCornerCellInternal;
            this.TopLeftPosition = shape.TopLeftCornerPosition;
            this.BottomRightCell = shape.BottomRightCornerCellInternal;
            this.BottomRightPosition = shape.BottomRightCornerPosition;
        }

        #endregion //Instance Methods

        #endregion //Methods
    }
}
