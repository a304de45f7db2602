using System;
using Infragistics.Win.UltraWinTree;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Bit flags: a node's state is the OR of several members, so each value must stay a distinct
    /// power of two. Adding a member means taking the next free bit above 0x20000000.
    /// </summary>
    [Flags()]
    public enum UltraTreeState
    {
        /// <summary>
        /// For tree internal use.
        /// </summary>
        InEdit = 0x0001,

        /// <summary>
        /// Whether a checkbox is displayed to the left of the node's text.
        /// </summary>
        IsCheckbox = 0x0002,

        /// <summary>
        /// Whether the node is the first node on a given level.
        /// </summary>
        NodeFirst = 0x0004,

        /// <summary>
        /// Whether the node is the last node on a given level.
        /// </summary>
        NodeLast = 0x0008,

        /// <summary>
        /// Whether a node is a child node of another node.
        /// </summary>
        NodeChild = 0x0010,

        /// <summary>
        /// Whether the node is expandable.
        /// </summary>
        NodeExpandable = 0x0020,

        /// <summary>
        /// Whether the node is currently expanded.
        /// </summary>
        NodeExpanded = 0x0040,

        /// <summary>
        /// Whether the node is not expandable.
        /// </summary>
        NodeNotExpandable = 0x0080,

        /// <summary>
        /// Whether the node has child nodes.
        /// </summary>
        NodeHasChildren = 0x0100,

        /// <summary>
        /// The state for a node shown with an option button instead of the checkbox flagged by
        /// IsCheckbox. It has its own bit, so both flags can be tested separately.
        /// </summary>
        IsOptionButton = 0x0200,

        /// <summary>
        /// Initiates or enables a cell cut operation.
        /// </summary>
        AllowCut = 0x0400,

        /// <summary>
        /// Initiates or enables a cell copy operation.
        /// </summary>
        AllowCopy = 0x0800,

        /// <summary>
        /// Initiates or enables a cell paste operation.
        /// </summary>
        AllowPaste = 0x1000,

        /// <summary>
        /// Indicates an active cell within the tree.
        /// </summary>
        ActiveCell = 0x2000,

        /// <summary>
        /// Indicates whether the active cell currently is in edit mode.
        /// </summary>
        CellInEditMode = 0x4000,

        /// <summary>
        /// Indicates the first cell within the control is the active cell.
        /// </summary>
        FirstCellActive = 0x8000,

        /// <summary>
        /// Indicates the last cell within the control is the active cell.
        /// </summary>
        LastCellActive = 0x10000,

        /// <summary>
        /// Indicates that the row has changes that have not been committed to the data source yet.
        /// </summary>
        HasNodeChangesPending = 0x20000,

        /// <summary>
        /// Indicates whether the previous node is displaying its cells or not.
        /// </summary>
        PreviousNodeDisplaysCells = 0x40000,

        /// <summary>
        /// Indicates whether the next node is displaying its cells or not.
        /// </summary>
        NextNodeDisplaysCells = 0x80000,

        /// <summary>
        /// The four logical-row and logical-column flags are independent bits. An active cell in a
        /// one-cell tree can carry all four at once.
        /// </summary>
        ActiveCellIsOnLastLogicalRow = 0x100000,
        ActiveCellIsOnFirstLogicalRow = 0x200000,
        ActiveCellIsInFirstLogicalColumn = 0x400000,
        ActiveCellIsInLastLogicalColumn = 0x800000,
        FirstNodeActive = 0x1000000,
        LastNodeActive = 0x2000000,

        /// <summary>
        /// Both Tab navigation bits may be set together. Code that tests one must not assume the
        /// other is clear.
        /// </summary>
        TabKeyNavigatesToNextCell = 0x4000000,
        TabKeyNavigatesToNextControl = 0x8000000,

        ActiveNodeDisplaysCells = 0x10000000,

        /// <summary>
        /// The highest bit in use here. The enum is a 32-bit int, so only 0x40000000 remains free
        /// before the sign bit.
        /// </summary>
        NoFocusRect = 0x20000000,
    }


    /// <summary>
    /// Ordinal values step by one and are not flags, so modes cannot be combined. The odd values
    /// are the "or lost focus" variants of the even ones.
    /// </summary>
    public enum UpdateMode
    {
        OnActiveNodeChange = 0,
        OnActiveNodeChangeOrLostFocus = 1,
        OnActiveCellChange = 2,
        OnActiveCellChangeOrLostFocus = 3
    }


    public delegate void ValidateLabelEditEventHandler(object sender, ValidateLabelEditEventArgs e);


    /// <summary>
    /// Default is 0, so an unset field of this type reads as Default rather than Standard.
    /// </summary>
    public enum ViewStyle
    {
        Default = 0,
        Standard = 1,
        OutlookExpress = 2,
        Grid = 3,
        FreeForm = 4
    }

}

namespace Infragistics.Win.UltraWinTree.Design
{
    public delegate void DataSourceEventHandler(object sender, DataSourceEventArgs e);


    /// <summary>
    /// Design-time contract for the tree. BeforeDataSourceChanged is raised before the data source
    /// is replaced, so handlers still see the old source.
    /// </summary>
    public interface ITreeDesignInfo
    {
        bool ForceSpanResizeMode { get; set; }

        bool PreventColumnOverlap { get; set; }

        event DataSourceEventHandler BeforeDataSourceChanged;
    }
}

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
    /// Value 3 is not the OR of 1 and 2 by declaration. It equals it numerically only because the
    /// values 1, 2 and 3 happen to line up, and no Flags attribute is set.
    /// </summary>
    public enum AutoSize
    {
        None = 0,
        SizeColumnsToContent = 1,
        SizeNodesToContent = 2,
        SizeColumnsAndNodesToContent = 3
    }


    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);


    public delegate void InitializeTreeEventHandler(object sender, InitializeTreeEventArgs e);
}
