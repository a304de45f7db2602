/*
 * Static hook methods for reporting drag-and-drop, column-drag and lasso-selection events. Each is
 * marked Conditional on DEBUG_OUTPUT_DRAGDROP, so the compiler removes every call, including
 * evaluation of its arguments, unless that symbol is defined where the call is compiled. No method
 * returns a value, and only SetDropTargetColumn has any statements.
 */
using Infragistics.Win.UltraWinListView;
using System.Drawing;
using Infragistics.Shared;
using System.Diagnostics;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region ModuleClassForDragDropDebugOutput

    internal class DragDropDebugOutput
    {
        #region Private Members

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        private static void OutputMouseMessageInfo(MouseMessageInfo msgInfo)
        {
        }
        #endregion //Private Members

        #region SelectionManager

        /// <summary>
        /// Conditional methods must return void, so none of these hooks can pass a value back to
        /// the selection, column or lasso code that calls them.
        /// </summary>
        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void ISelectionManager_OnDragStart(UltraListView ultraListView, ISelectableItem item, System.Drawing.Point mousePosition)
        {
        }

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void ISelectionManager_OnDragMove(MouseMessageInfo msgInfo)
        {
        }

        #endregion //SelectionManager

        #region ColumnManager

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void ColumnManager_StartColumnDrag(Point cursorPosition)
        {
        }

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void ColumnManager_OnColumnDragMove(Point cursorPos)
        {
        }

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void ColumnManager_EndColumnDrag(bool canceled)
        {
        }


        #endregion //ColumnManager

        #region DragDropUtils

        #region SetDropTargetColumn

        /// <summary>
        /// Both keys are read regardless of which argument changed. For example, moving from no
        /// target to column "A" gives origKey "(Null)" and newKey "A".
        /// </summary>
        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void SetDropTargetColumn(UltraListViewColumnBase originalDropTargetColumn, UltraListViewColumnBase newDropTargetColumn)
        {
            // A null column is replaced by the literal "(Null)", so reading a key never
            // dereferences null.
            string origKey = originalDropTargetColumn == null ? "(Null)" : originalDropTargetColumn.Key;
            string newKey = newDropTargetColumn == null ? "(Null)" : newDropTargetColumn.Key;
        }
        #endregion //SetDropTargetColumn

        #region GetDragTip

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void SetDragOrigin(Point dragOrigin)
        {
        }

        #endregion //GetDragTip

        #endregion //DragDropUtils

        #region LassoSelectionManager

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void SetLassoSelectionManagerIsActive(bool isActive)
        {
        }

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void LassoSelectionManager_GetLassoBounds_End(object lassoBounds)
        {
        }

        [Conditional("DEBUG_OUTPUT_DRAGDROP")]
        internal static void LassoSelectionManager_GetLassoBounds_Start(Point dragOrigin, Point cursorPos)
        {
        }

        #endregion //LassoSelectionManager
    }
    #endregion ModuleClassForDragDropDebugOutput
}
