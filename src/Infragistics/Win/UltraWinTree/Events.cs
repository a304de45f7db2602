using System;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Shared;


namespace Infragistics.Win.UltraWinTree
{
	#region Copy/Cut/Paste event classes

	/// <summary>
	/// Provides data for the <see cref="UltraTree.AfterCopy"/> event.
	/// </summary>
	public class AfterCopyEventArgs : NodesEventArgs
	{
		/// <summary>
		/// Initializes AfterCopyEventArgs object.
		/// </summary>
		public AfterCopyEventArgs( SelectedNodesCollection nodes )
			: base( nodes )
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.AfterCut"/> event.
	/// </summary>
	public class AfterCutEventArgs : NodesEventArgs
	{
		/// <summary>
		/// Initializes AfterCutEventArgs object.
		/// </summary>
		public AfterCutEventArgs( SelectedNodesCollection nodes ) : base ( nodes )
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.AfterPaste"/> event.
	/// </summary>
	public class AfterPasteEventArgs : NodesEventArgs
	{
		private bool selectPastedNodes;

		/// <summary>
		/// Initializes AfterPasteEventArgs object.
		/// </summary>
		public AfterPasteEventArgs( SelectedNodesCollection nodes ) : base( nodes )
		{
		}

		/// <summary>
		/// Determines whether active node and selected nodes should be set to the nodes pasted.
		/// </summary>
		public bool SelectPastedNodes
		{
			get
			{
				return this.selectPastedNodes;
			}
			set
			{
				this.selectPastedNodes = value;
			}
		}
	}

	/// <summary>
	/// Carries the check state to apply. A handler can change NewValue or cancel the change.
	/// </summary>
	public class BeforeCheckEventArgs : CancelableNodeEventArgs
	{
		private CheckState newValue;

		/// <summary>
		/// Initializes <see cref="BeforeCheckEventArgs"/> object.
		/// </summary>
		public BeforeCheckEventArgs( UltraTreeNode treeNode ) : base( treeNode ) 
		{
		}

		/// <summary>
		/// The CheckState that the node's Checked property will be set to
		/// after this event fires if the event is not cancelled.
		/// </summary>
		public CheckState NewValue
		{
			get
			{
				return this.newValue;
			}
			set
			{
				this.newValue = value;
			}
		}
	}

	/// <summary>
	/// A handler may set DisplayPromptMsg to show or skip the delete prompt, or cancel the
	/// deletion.
	/// </summary>
	public class BeforeNodesDeletedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private	UltraTreeNode[]	nodes;
		private	bool			displayPromptMsg;

		public BeforeNodesDeletedEventArgs( UltraTreeNode[] nodes, bool displayPromptMsg ) 
		{
			this.nodes			= nodes;
			this.displayPromptMsg = displayPromptMsg;
		}
		
		/// <summary>
		/// Gets the <see cref="UltraTreeNode"/> array that is to be deleted.
		/// </summary>
		public UltraTreeNode[] Nodes
		{
			get
			{
				return this.nodes;
			}
		}

		/// <summary>
		/// Indicates whether to display a warning before deleting nodes.
		/// </summary>
		public bool DisplayPromptMsg
		{
			get
			{
				return this.displayPromptMsg;
			}
			set
			{
				this.displayPromptMsg = value;
			}
		}

	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeCopy"/> event.
	/// </summary>
	public class BeforeCopyEventArgs : CancelableNodesEventArgs
	{
		/// <summary>
		/// Initializes BeforeCopyEventArgs object.
		/// </summary>
		public BeforeCopyEventArgs( SelectedNodesCollection nodes ) : base( nodes )
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeCut"/> event.
	/// </summary>
	public class BeforeCutEventArgs : CancelableNodesEventArgs
	{
		/// <summary>
		/// Initializes BeforeCutEventArgs object.
		/// </summary>
		public BeforeCutEventArgs( SelectedNodesCollection nodes ) : base( nodes )
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforePaste"/> event.
	/// </summary>
	public class BeforePasteEventArgs : CancelableNodesEventArgs
	{
		private UltraTreeNode	parentNode;
		private	int				index;

		/// <summary>
		/// Initializes BeforePasteEventArgs object.
		/// </summary>
		public BeforePasteEventArgs( SelectedNodesCollection nodes, UltraTreeNode parentNode, int index ) : base( nodes )
		{
			this.parentNode = parentNode;
			this.index = index;
		}

		/// <summary>
		/// Determines the node that the nodes will be pasted to.
		/// </summary>
		public UltraTreeNode ParentNode
		{
			get
			{
				return this.parentNode;
			}
			set
			{
				this.parentNode = value;
			}
		}

		/// <summary>
		/// Determines the index that the nodes will be pasted to.
		/// </summary>
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
	}
		
	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeSelect"/> event.
	/// </summary>
	public class BeforeSelectEventArgs : CancelEventArgs
	{
		private SelectedNodesCollection newSelections;
		private bool includeCollapsedDescendantsOnRangeSelection;

		/// <summary>
		/// Initializes <see cref="BeforeSelectEventArgs"/> object.
		/// </summary>
		public BeforeSelectEventArgs( SelectedNodesCollection newSelections )
		{
			this.newSelections = newSelections;
		}

		/// <summary>
		/// Initializes a new object.
		/// </summary>
		/// <param name="newSelections">The new selections.</param>
		/// <param name="includeCollapsedDescendantsOnRangeSelection"><see cref="IncludeCollapsedDescendantsOnRangeSelection"/> property.</param>
		public BeforeSelectEventArgs( SelectedNodesCollection newSelections, bool includeCollapsedDescendantsOnRangeSelection ) : this( newSelections )
		{
			this.includeCollapsedDescendantsOnRangeSelection = includeCollapsedDescendantsOnRangeSelection;
		}


		/// <summary>
		/// Indicates the nodes that are to be selected.
		/// </summary>
		public SelectedNodesCollection NewSelections
		{
			get
			{
				return this.newSelections;
			}
		}

		/// <summary>
		/// Applicable when performing range selection (selection via Shift+Click, SHIFT+Up Arrow or SHIFT+Down Arrow).
		/// </summary>
		/// <remarks>
		/// <p class="body">When set to True, nodes within the range between previous selection and the new selection
		/// will also be selected including the collapsed ones.</p>
		/// </remarks>
		public bool IncludeCollapsedDescendantsOnRangeSelection
		{
			get
			{
				return this.includeCollapsedDescendantsOnRangeSelection;
			}
			set
			{
				this.includeCollapsedDescendantsOnRangeSelection = value;
			}
		}
	}

	#endregion	// Copy/Cut/Paste event classes

	#region CancelableNodeEventArgs Class

	/// <summary>
	/// Provides data for cancelable events.
	/// </summary>
	public class CancelableNodeEventArgs : CancelEventArgs
	{
		private UltraTreeNode treeNode;


		/// <summary>
		/// Initializes a <see cref="CancelableNodeEventArgs"/> object.
		/// </summary>
		public CancelableNodeEventArgs( UltraTreeNode treeNode )
		{
			this.treeNode = treeNode;
		}

		/// <summary>
		/// Gets the <see cref="UltraTreeNode"/> associated with the event.
		/// </summary>
		public UltraTreeNode TreeNode
		{
			get
			{
				return this.treeNode;
			}
		}

	}

	#endregion CancelableNodeEventArgs Class

	#region CancelableNodesEventArgs Class

	/// <summary>
	/// Provides data for cancelable nodes events.
	/// </summary>
	public class CancelableNodesEventArgs : CancelEventArgs
	{
		private SelectedNodesCollection nodes;

		/// <summary>
		/// Initializes a <see cref="CancelableNodesEventArgs"/> object.
		/// </summary>
		public CancelableNodesEventArgs( SelectedNodesCollection nodes )
		{
			this.nodes = nodes;
		}

		/// <summary>
		/// Gets the <see cref="SelectedNodesCollection"/> associated with the event.
		/// </summary>
		public SelectedNodesCollection Nodes
		{
			get
			{
				return this.nodes;
			}
		}
	}

	#endregion	// CancelableNodesEventArgs Class

	#region NodeEventArgs Class

	/// <summary>
	/// Provides data for tree node events.
	/// </summary>
	public class NodeEventArgs : System.EventArgs
	{
		private UltraTreeNode treeNode;

		/// <summary>
		/// Initializes a <see cref="NodeEventArgs"/> object.
		/// </summary>
		public NodeEventArgs( UltraTreeNode treeNode )
		{
			this.treeNode = treeNode;
		}

		/// <summary>
		/// Gets the <see cref="UltraTreeNode"/> associated with the event.
		/// </summary>
		public UltraTreeNode TreeNode
		{
			get
			{
				return this.treeNode;
			}
		}

	}

	#endregion NodeEventArgs Class

	#region NodesEventArgs Class

	/// <summary>
	/// Provides data for nodes events.
	/// </summary>
	public class NodesEventArgs : EventArgs
	{
		private SelectedNodesCollection nodes;

		/// <summary>
		/// Initializes a <see cref="NodesEventArgs"/> object.
		/// </summary>
		public NodesEventArgs( SelectedNodesCollection nodes )
		{
			this.nodes = nodes;
		}

		/// <summary>
		/// Gets the <see cref="SelectedNodesCollection"/> associated with the event.
		/// </summary>
		public SelectedNodesCollection Nodes
		{
			get
			{
				return this.nodes;
			}
		}
	}

	#endregion NodesEventArgs Class

	#region PasteErrorEventArgs Class

	/// <summary>
	/// Raised when a paste fails. DisplayErrorMessage starts as true, so the error message is shown
	/// unless a handler clears it.
	/// </summary>
	public class PasteErrorEventArgs : NodesEventArgs
	{
		private Exception exception;
		private bool displayErrorMessage = true;

		public PasteErrorEventArgs( SelectedNodesCollection nodes, Exception exception ) : base( nodes )
		{
			this.exception = exception;
		}

		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}

		public bool DisplayErrorMessage
		{
			get
			{
				return this.displayErrorMessage;
			}
			set
			{
				this.displayErrorMessage = value;
			}
		}
	}

	#endregion	// PasteErrorEventArgs Class

	#region SelectEventArgs Class

	/// <summary>
	/// Provides data for selection events.
	/// </summary>
	public class SelectEventArgs : System.EventArgs
	{
		private SelectedNodesCollection newSelections;

		public SelectEventArgs( SelectedNodesCollection newSelections )
		{
			this.newSelections = newSelections;
		}

		/// <summary>
		/// Indicates the nodes that will be selected if this event is raised.
		/// </summary>
		public SelectedNodesCollection NewSelections
		{
			get
			{
				return this.newSelections;
			}
		}


	}

	#endregion SelectEventArgs Class

	#region  TreeScrollEventArgs
	/// <summary>
	/// Provides data for tree scroll events.
	/// </summary>
	public class TreeScrollEventArgs : System.EventArgs
	{
		private ScrollBarType		scrollBarType;
		private ScrollEventArgs		scrollEventArgs;

		/// <summary>
		/// Initializes a <see cref="TreeScrollEventArgs"/> object.
		/// </summary>
		public TreeScrollEventArgs( ScrollBarType scrollBarType, ScrollEventArgs scrollEventArgs )
		{
			this.scrollBarType	= scrollBarType;
			this.scrollEventArgs	= scrollEventArgs;
		}

		/// <summary>
		/// Indicates whether a vertical or horizontal scroll bar was scrolled.
		/// </summary>
		public ScrollBarType ScrollBarType
		{
			get
			{
				return this.scrollBarType;
			}
		}

		/// <summary>
		/// A <see cref="ScrollEventArgs"/> that contains the event data.
		/// </summary>
		public ScrollEventArgs ScrollEventArgs
		{
			get
			{
				return this.scrollEventArgs;
			}
		}
	}

	#endregion  // TreeScrollEventArgs
		
	#region ValidateLabelEditEventArgs Class

	/// <summary>
	/// Provides data for the <see cref="UltraTree.ValidateLabelEdit"/> event.
	/// </summary>
	public class ValidateLabelEditEventArgs : CancelEventArgs
	{
		private string				labelEditText;
		private string				originalText;
		private UltraTreeNode		node;
		private bool				stayInEditMode;

		public ValidateLabelEditEventArgs( string labelEditText, string originalText, UltraTreeNode node )
		{
			this.labelEditText		= labelEditText;
			this.originalText		= originalText;
			this.node				= node;
		}
		
		/// <summary>
		/// Determines the edited text that will be used if the event is not canceled.
		/// </summary>
		public string LabelEditText
		{
			get 
			{
				return this.labelEditText;
			}
			set 
			{
				this.labelEditText = value;
			}
		}
		
		/// <summary>
		/// Provides the text that did exist before it was edited. Use this for comparison purposes to determine if user edits are the same as the original.
		/// </summary>
		public string OriginalText
		{
			get 
			{
				return this.originalText;
			}
		}

		/// <summary>
		/// Indicates whether the node will stay in edit mode after the validation is done.
		/// </summary>
		public bool StayInEditMode
		{
			get
			{
				return this.stayInEditMode;
			}
			set
			{
				this.stayInEditMode = value;
			}
		}

		/// <summary>
		/// <see cref="UltraTreeNode"/> object being validated.
		/// </summary>
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}		
	}	

	#endregion	// ValidateLabelEditEventArgs Class

	#region AfterNodeLayoutItemResizeEventArgs
	/// <summary>
	/// Provides data for the <see cref="UltraTree.AfterNodeLayoutItemResize"/> event.
	/// </summary>
	public class AfterNodeLayoutItemResizeEventArgs : System.EventArgs
	{
		private UltraTreeNode node;
		private UltraTreeNodeColumn column;
		private bool isAutoResize;

		/// <summary>
		/// Initializes a <see cref="AfterNodeLayoutItemResizeEventArgs"/> object.
		/// </summary>
		/// <param name="node">The node whose layout item size is changing.</param>
		/// <param name="column">The column whose layout item size is changing.</param>
		public AfterNodeLayoutItemResizeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column )
			: this( node, column, false )
		{
		}
		
		/// <summary>
		/// Initializes a <see cref="AfterNodeLayoutItemResizeEventArgs"/> object.
		/// </summary>
		/// <param name="node">The node whose layout item size is changing.</param>
		/// <param name="column">The column whose layout item size is changing.</param>
		/// <param name="isAutoResize">Boolean value that determines whether the resize operation results from autosizing.</param>
		public AfterNodeLayoutItemResizeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, bool isAutoResize )
		{
			if ( column == null )
				throw new ArgumentNullException( "column" );

			this.node = node;
			this.column = column;
			this.isAutoResize = isAutoResize;
		}

		/// <summary>
		/// The column whose layout item size was changed.
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// The cell whose layout item size was changed.
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get
			{
				if ( this.node != null )
					return this.node.Cells[ this.column ];

				return null;
			}
		}

		/// <summary>
		/// Returns true if the layout item of the label area was changed.
		/// </summary>
		/// <seealso cref="IsCell"/>
		public bool IsLabel
		{
			get
			{
				// A null node means the label area was resized, so Cell returns null in that case.
				return this.node == null;
			}
		}

		/// <summary>
		///  Returns true if the layout item of a <see cref="Cell"/> was changed.
		/// </summary>
		public bool IsCell
		{
			get
			{
				return !this.IsLabel;
			}
		}

		/// <summary>
		/// Returns true if the resize operation results from autosizing.
		/// </summary>
		public bool IsAutoResize
		{
			get
			{
				return this.isAutoResize;
			}
		}
	}
	#endregion	// AfterNodeLayoutItemResizeEventArgs
	
	#region AfterSortChangeEventArgs Class

	/// <summary>
	/// OriginalSortedColumns returns the collection passed in, which is the sort state before the
	/// change.
	/// </summary>
	public class AfterSortChangeEventArgs : System.EventArgs
	{
		private	SortedColumnsCollection sortedColumns;

		public AfterSortChangeEventArgs( SortedColumnsCollection sortedColumns  )
		{
			this.sortedColumns = sortedColumns;
		}

		public SortedColumnsCollection OriginalSortedColumns
		{
			get
			{
				return this.sortedColumns;
			}
		}
	}

	#endregion AfterSortChangeEventArgs Class
		
	#region BeforeNodeLayoutItemResizeEventArgs

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeNodeLayoutItemResize"/> event.
	/// </summary>
	public class BeforeNodeLayoutItemResizeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraTreeNode node;		
		private UltraTreeNodeColumn column;	
		private bool isAutoResize;

		/// <summary>
		/// Initializes a <see cref="BeforeNodeLayoutItemResizeEventArgs"/> object.
		/// </summary>
		/// <param name="node">The node whose layout item size is changing.</param>
		/// <param name="column">The column whose layout item size is changing.</param>
		/// <param name="originalSize">Layout item size prior to the event.</param>
		/// <param name="newSize">New size of the layout item.</param>
		public BeforeNodeLayoutItemResizeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, System.Drawing.Size originalSize, System.Drawing.Size newSize )
			: this( node, column, originalSize, newSize, false )
		{
		}


		/// <summary>
		/// These initializers run before the constructor body, which then overwrites both sizes.
		/// </summary>
		private System.Drawing.Size originalSize = System.Drawing.Size.Empty;
		private System.Drawing.Size newSize = System.Drawing.Size.Empty;
		
		/// <summary>
		/// Initializes a <see cref="BeforeNodeLayoutItemResizeEventArgs"/> object.
		/// </summary>
		/// <param name="node">The node whose layout item size is changing.</param>
		/// <param name="column">The column whose layout item size is changing.</param>
		/// <param name="originalSize">Layout item size prior to the event.</param>
		/// <param name="newSize">New size of the layout item.</param>
		/// <param name="isAutoResize">Boolean value that determines whether the resize operation results from autosizing.</param>
		public BeforeNodeLayoutItemResizeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column, System.Drawing.Size originalSize, System.Drawing.Size newSize, bool isAutoResize )
		{
			if ( column == null )
				throw new ArgumentNullException( );

			this.node = node;
			this.column = column;
			this.newSize = newSize;
			this.originalSize = originalSize;
			this.isAutoResize = isAutoResize;
        }

		/// <summary>
		/// The column whose layout item size is changing.
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraTreeNode"/> whose layout item size is changing.
		/// </summary>
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraTreeNodeCell"/> whose layout item size is provided.
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get
			{
				if ( this.node == null )
					return null;

				return this.node.Cells[ this.column ];

			}
		}

		/// <summary>
		/// Returns true if the label area was resized.
		/// </summary>
		/// <seealso cref="IsCell"/>
		public bool IsLabel
		{
			get
			{
				return !this.IsCell;
			}
		}

		/// <summary>
		/// Returns true if a cell was resized.
		/// </summary>
		/// <seealso cref="IsLabel"/>
		public bool IsCell
		{
			get
			{
				return this.node != null;
			}
		}

		/// <summary>
		/// Size of the layout item prior to resizing.
		/// </summary>
		public System.Drawing.Size OriginalSize
		{
			get
			{
				return this.originalSize;
			}
		}

		/// <summary>
		/// Gets/sets the new size of the layout item. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to modify the size set on the layout item.</p>
		/// </remarks>
		public System.Drawing.Size NewSize
		{
			get
			{
				return this.newSize;
			}
			set
			{
				// Negative width or height is rejected, while zero is allowed.
				if ( value.Width < 0 || value.Height < 0 )
					throw new ArgumentOutOfRangeException( "NewSize" );
				
				this.newSize = value;
			}
		}

		/// <summary>
		/// Returns true if the resize operation results from autosizing.
		/// </summary>
		public bool IsAutoResize
		{
			get
			{
				return this.isAutoResize;
			}
		}

	}
	#endregion	// BeforeNodeLayoutItemResizeEventArgs

	#region BeforeSortChangeEventArgs Class

	public class BeforeSortChangeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private	SortedColumnsCollection sortedColumns;

		public BeforeSortChangeEventArgs( SortedColumnsCollection sortedColumns )
		{
			this.sortedColumns = sortedColumns;
		}

		public SortedColumnsCollection SortedColumns
		{
			get
			{
				return this.sortedColumns;
			}
		}
	}

	#endregion BeforeSortChangeEventArgs Class
		
	#region InitializeDataNodeEventArgs Class

	/// <summary>
	/// Provides data for the <see cref="UltraTree.InitializeDataNode"/> event.
	/// </summary>
	public class InitializeDataNodeEventArgs : System.EventArgs
	{
		private UltraTreeNode node;
		private bool reinitialize;

		internal InitializeDataNodeEventArgs( UltraTreeNode node, bool reinitialize )
		{
			this.node			= node;
			this.reinitialize	= reinitialize;
		}

		/// <summary>
		/// Node is assumed to be non-null here, so a null node throws NullReferenceException.
		/// </summary>
		public bool IsPrinting 
		{
			get
			{
				UltraTree tree = node.Control;

				if ( tree == null )
					return false;

				return tree.IsPrint;
			}
		}

		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// True when an existing data node is being initialized again instead of for the first
		/// time.
		/// </summary>
		public bool Reinitialize
		{
			get
			{
				return this.reinitialize;
			}
		}

	}

	#endregion InitializeDataNodeEventArgs Class

	#region DataNodesCollectionPopulatedEventArgs Class

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeDataNodesCollectionPopulated"/>
	/// and <see cref="UltraTree.AfterDataNodesCollectionPopulated"/> events.
	/// </summary>
	public class DataNodesCollectionPopulatedEventArgs : System.EventArgs
	{
		private TreeNodesCollection nodesCollection;

		/// <summary>
		/// Initializes a new <see cref="DataNodesCollectionPopulatedEventArgs"/>.
		/// </summary>
		/// <param name="nodesCollection">The <see cref="TreeNodesCollection"/> that will be or was populated.</param>
		public DataNodesCollectionPopulatedEventArgs( TreeNodesCollection nodesCollection )
		{
			this.nodesCollection = nodesCollection;
		}

		/// <summary>
		/// Returns true if the <see cref="UltraTree"/> is currently being printed.
		/// </summary>
		public bool IsPrinting 
		{
			get
			{
				UltraTree tree = nodesCollection.Control;

				if ( tree == null )
					return false;

				return tree.IsPrint;
			}
		}

		/// <summary>
		/// Returns a reference to the <see cref="TreeNodesCollection"/> that will be or was just populated.
		/// </summary>
		public TreeNodesCollection Nodes
		{
			get
			{
				return this.nodesCollection;
			}
		}

	}
	

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeDataNodesCollectionPopulated"/> event.
	/// </summary>
	public class BeforeDataNodesCollectionPopulatedEventArgs : DataNodesCollectionPopulatedEventArgs
	{
		/// <summary>
		/// Initializes a new <see cref="BeforeDataNodesCollectionPopulatedEventArgs"/>.
		/// </summary>
		/// <param name="nodesCollection">The <see cref="TreeNodesCollection"/> that will be populated.</param>
		public BeforeDataNodesCollectionPopulatedEventArgs( TreeNodesCollection nodesCollection ) : base( nodesCollection )
		{
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraTree.AfterDataNodesCollectionPopulated"/> event.
	/// </summary>
	public class AfterDataNodesCollectionPopulatedEventArgs : DataNodesCollectionPopulatedEventArgs
	{
		/// <summary>
		/// Initializes a new <see cref="AfterDataNodesCollectionPopulatedEventArgs"/>.
		/// </summary>
		/// <param name="nodesCollection">The <see cref="TreeNodesCollection"/> that was populated.</param>
		public AfterDataNodesCollectionPopulatedEventArgs( TreeNodesCollection nodesCollection ) : base( nodesCollection )
		{
		}
	}

	#endregion DataNodesCollectionPopulatedEventArgs Class
		
	#region ColumnSetGeneratedEventArgs Class

	/// <summary>
	/// Provides data for the <see cref="UltraTree.ColumnSetGenerated"/> event.
	/// </summary>
	public class ColumnSetGeneratedEventArgs : System.EventArgs
	{
		public ColumnSetGeneratedEventArgs( UltraTreeColumnSet columnSet )
		{
			this.columnSet = columnSet;
		}

		private UltraTreeColumnSet columnSet;

		public UltraTreeColumnSet ColumnSet
		{
			get
			{
				return this.columnSet;
			}
		}

	}

	#endregion ColumnSetGeneratedEventArgs Class
		
	#region BeforeColumnMovedEventArgs Class

	/// <summary>
	/// <p class="body">Provides data for the <see cref="UltraTree.BeforeColumnMoved"/> event.</p>
	/// <p class="features"><b>Added(v4.3) </b>the class that was introduced as part of Column Chooser functionality.</p>
	/// </summary>
	public class BeforeColumnMovedEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Initializes <see cref="BeforeColumnMovedEventArgs"/> object.
		/// </summary>
		public BeforeColumnMovedEventArgs( UltraTreeNodeColumn column )
		{
			if ( column == null )
				throw new ArgumentNullException( );

			this.column = column;
		}

		private UltraTreeNodeColumn column;

		/// <summary>
		/// Returns the instance of the <b>UltraTreeNodeColumn</b> which is being moved.
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}
	}

	#endregion BeforeColumnMovedEventArgs Class
		
	#region AfterColumnMovedEventArgs Class

	/// <summary>
	/// <p class="body">Provides data for the <see cref="UltraTree.AfterColumnMoved"/> event.</p>
	/// <p class="features"><b>Added(v4.3) </b>the class that was introduced as part of Column Chooser functionality.</p>
	/// </summary>
	public class AfterColumnMovedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Initializes <see cref="AfterColumnMovedEventArgs"/> object.
		/// </summary>
		public AfterColumnMovedEventArgs( UltraTreeNodeColumn column )
		{
			if ( column == null )
				throw new ArgumentNullException( );

			this.column = column;
		}

		private UltraTreeNodeColumn column;

		/// <summary>
		/// Returns the <b>UltraTreeNodeColumn</b> which was moved.
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

	}

	#endregion AfterColumnMovedEventArgs Class

	#region BeforeNodeLayoutItemSpanResizeEventArgs

	/// <summary>
	/// Provides data for the <see cref="UltraTree.BeforeNodeLayoutItemSpanResize"/> event.
	/// </summary>
	public class BeforeNodeLayoutItemSpanResizeEventArgs : System.ComponentModel.CancelEventArgs
	{
		private UltraTreeNode node;		
		private UltraTreeNodeColumn column;	
		
		/// <summary>
		/// Initializes a <see cref="BeforeNodeLayoutItemSpanResizeEventArgs"/> object.
		/// </summary>
		/// <param name="node">The node whose layout item size is changing.</param>
		/// <param name="column">The column whose layout item size is changing.</param>
		public BeforeNodeLayoutItemSpanResizeEventArgs( UltraTreeNode node, UltraTreeNodeColumn column )
		{
			if ( column == null )
				throw new ArgumentNullException( );

			this.node = node;
			this.column = column;
		}

		/// <summary>
		/// The column whose layout item size is changing.
		/// </summary>
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.column;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraTreeNode"/> whose layout item size is changing.
		/// </summary>
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraTreeNodeCell"/> whose layout item size is provided.
		/// </summary>
		public UltraTreeNodeCell Cell
		{
			get
			{
				if ( this.node == null )
					return null;

				return this.node.Cells[ this.column ];
			}
		}

		/// <summary>
		/// Returns true if the label area was resized.
		/// </summary>
		/// <seealso cref="IsCell"/>
		public bool IsLabel
		{
			get
			{
				return !this.IsCell;
			}
		}

		/// <summary>
		/// Returns true if a cell was resized.
		/// </summary>
		/// <seealso cref="IsLabel"/>
		public bool IsCell
		{
			get
			{
				return this.node != null;
			}
		}
	}
	#endregion	// BeforeNodeLayoutItemSpanResizeEventArgs


}
