using System;
using System.Collections;
using System.Drawing;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Cell navigator object that makes it easy to enumerate cells in an UltraTreeNode.
	/// </summary>
	
	internal class CellNavigator
	{
		/// <summary>
		/// Default Constructor.  The base node is provided as a constructor argument.
		/// </summary>
		/// <param name="node">Base UltraTreeNode that this navigator operates against.</param>
		
		internal CellNavigator( UltraTreeNode node )
		{
			// The control is read from the node before the check, so a null node fails with
			// NullReferenceException, not the ArgumentNullException below.
			this.node = node;
            this.treeControl = node.Control;

            if (this.treeControl == null)
            {
                throw new ArgumentNullException("CellNavigator instance created with null UltraTree - no can do");
            }
		}
	
		/// <summary>
		/// The next cell after the Active cell in the base node.
		/// </summary>
		
		public LightweightCell NextCell
		{
			get
			{
				// Each property builds a fresh manager, so the cell list reflects column
				// visibility and activation settings at the moment of the call.
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.Next );
				if ( navigator.IsEmpty )
					return null;
				// Process sorts by row then column, so index + 1 is the next cell in reading
				// order.
				navigator.Process();

				int activeCellIndex = navigator.ActiveCellIndex;
				// ActiveCellIndex is -1 when the active cell is not in this node's list, for
				// example when it belongs to another node or cannot be activated; there is then
				// nothing to step from.
				if ( activeCellIndex < navigator.IndexOfFirst )
					return null;

				if ( activeCellIndex < navigator.IndexOfLast )
				{
					return navigator[ activeCellIndex + 1 ] as LightweightCell;
				}
				else
				{
					// Past the last cell of this node, navigation continues in the next visible
					// node, starting from its first cell in sorted order.
					UltraTreeNode nextNode = this.node.GetNextVisibleNode( false );
					if ( nextNode != null )
					{
						// Reinitializing reuses the same list; Initialize clears it before adding
						// the new node's cells.
						navigator.Initialize( nextNode, NavigationDirection.First );
						navigator.Process();

						if ( !navigator.IsEmpty )
							return navigator[ 0 ] as LightweightCell;
						else
							return null;
					}
					else
						return null;
				}
			}
		}

		/// <summary>
		/// The cell that precedes the Active cell in the base node.
		/// </summary>
		
		public LightweightCell PreviousCell
		{
			get
			{
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.Previous );
				if ( navigator.IsEmpty )
					return null;
				// Previous sorts in reverse reading order, so index + 1 is the cell before the
				// active one.
				navigator.Process();
				
				int activeCellIndex = navigator.ActiveCellIndex;
				if ( activeCellIndex < navigator.IndexOfFirst )
					return null;

				if ( activeCellIndex < navigator.IndexOfLast )
				{
					return navigator[ activeCellIndex + 1 ] as LightweightCell;
				}
				else
				{
					UltraTreeNode prevNode = this.node.GetPrevVisibleNode( false );
					if ( prevNode != null )
					{
						// The Last direction reduces the list to one cell, so element 0 is
						// the chosen cell of the previous node.
						navigator.Initialize( prevNode, NavigationDirection.Last );
						navigator.Process();

						if ( !navigator.IsEmpty )
							return navigator[ 0 ] as LightweightCell;
						else
							return null;
					}
					else
						return null;
				}
			}
		}

		/// <summary>
		/// The first cell in the base node.
		/// </summary>
		
		public LightweightCell FirstCellInNode
		{
			get
			{
				// With First direction the comparer always returns 0, so element 0 keeps the order
				// of the visible columns collection.
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.First );
				if ( navigator.IsEmpty )
					return null;

				navigator.Process();

				if ( !navigator.IsEmpty )
					return navigator[ 0 ] as LightweightCell;
				else
					return null;
			}
		}

		/// <summary>
		/// The last cell in the base node.
		/// </summary>
	
		public LightweightCell LastCellInNode
		{
			get
			{
				// The Last direction sorts and then trims the list to one cell, which is returned
				// as element 0.
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.Last );
				if ( navigator.IsEmpty )
					return null;

				navigator.Process();

				if ( !navigator.IsEmpty )
					return navigator[ 0 ] as LightweightCell;
				else
					return null;
			}
		}

		/// <summary>
		/// True if the Active cell in the control is the first cell in the base node.
		/// </summary>
		
		public bool IsFirstCellInNodeActive
		{
			get
			{
				if ( this.treeControl.HasActiveCell )
				{
					UltraTreeNode currentNode = this.treeControl.ActiveNode;
					UltraTreeNodeColumn currentColumn = this.treeControl.ActiveCellColumn;
					// FirstCellInNode is null when the node has no activatable cells; this
					// dereference then throws.
					LightweightCell currentCell = this.FirstCellInNode;

					return ( ( currentCell.DataColumn == currentColumn ) &&
						( currentCell.Node == currentNode ) );
				}
				else
					return false;
			}
		}

		/// <summary>
		/// True if the Active cell in the control is the last cell in the base node.
		/// </summary>
		
				
		public bool IsLastCellInNodeActive
		{
			get
			{
				if ( this.treeControl.HasActiveCell )
				{
					UltraTreeNode currentNode = this.treeControl.ActiveNode;
					UltraTreeNodeColumn currentColumn = this.treeControl.ActiveCellColumn;
					// LastCellInNode is null when the node has no activatable cells; this
					// dereference then throws.
					LightweightCell currentCell = this.LastCellInNode;

					return ( ( currentCell.DataColumn == currentColumn ) &&
						( currentCell.Node == currentNode ) );
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Indicates the position of the active cell's data column within the DisplayColumnSet.
		/// </summary>
		
		public CellPosition ActiveCellPosition
		{
			get
			{
				// Flags combine: a node with a single activatable cell is both first and last, in
				// column and in row.
				CellPosition position = CellPosition.Undefined;
				if ( this.treeControl.HasActiveCell )
				{
					UltraTreeNode currentNode = this.treeControl.ActiveNode;
					UltraTreeNodeColumn currentColumn = this.treeControl.ActiveCellColumn;
					
					// determine if this is a first or last column
					CellNavigationManager nextNavigator = new CellNavigationManager( currentNode, NavigationDirection.Next );
					// Uses the active node, not the base node, so the result describes where the
					// active cell sits in its own node.
					nextNavigator.Process();
					int index = nextNavigator.ActiveCellIndex;
					// When the active cell is not found the index is -1, so no column flag is set.
					if ( index == nextNavigator.IndexOfFirst )
						position |= CellPosition.InFirstLogicalColumn;
					if ( index == nextNavigator.IndexOfLast )
						position |= CellPosition.InLastLogicalColumn;

					// determine if this is a first or last row
					nextNavigator.Initialize( currentNode, NavigationDirection.Below );
					// The Below pass drops cells that do not overlap the active cell horizontally,
					// so first and last here refer to the active cell's column only.
					nextNavigator.Process();
					index = nextNavigator.ActiveCellIndex;
					if ( index == nextNavigator.IndexOfFirst )
						position |= CellPosition.OnFirstLogicalRow;
					if ( index == nextNavigator.IndexOfLast )
						position |= CellPosition.OnLastLogicalRow;

				}
				return position;
			}
		}

		/// <summary>
		/// The cell above the Active cell.
		/// </summary>
	
		public LightweightCell AboveCell
		{
			get
			{
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.Above );
				if ( navigator.IsEmpty )
					return null;
				navigator.Process();

				int activeCellIndex = navigator.ActiveCellIndex;
				// -1 means no active cell or no match in this node; with no active cell Process
				// has already cleared the list.
				if ( activeCellIndex < navigator.IndexOfFirst )
					return null;

				// return the LightweightCell that is the cell above the active cell
				if ( activeCellIndex < navigator.IndexOfLast )
				{
					return navigator[ activeCellIndex + 1 ] as LightweightCell;
				}
				else
				{
					UltraTreeNode nextNode = null;

					// Only nodes at the same level are searched, and empty ones are skipped until
					// a node with an overlapping cell is found.
					nextNode = this.node.GetPreviousVisibleNodeAtSameLevel();

					while ( nextNode != null )
					{
						navigator.Initialize( nextNode, NavigationDirection.Above );
						navigator.Process();

						if ( !navigator.IsEmpty ) 
							return navigator[ 0 ] as LightweightCell;

						nextNode = nextNode.GetPreviousVisibleNodeAtSameLevel();
					}
					// Null when every earlier node at this level has no overlapping cell.
					return null;		// couldn't find one above this node
				}
			}
		}

		/// <summary>
		/// The cell below the Active cell.
		/// </summary>
		
		public LightweightCell BelowCell
		{
			get
			{
				CellNavigationManager navigator = new CellNavigationManager( this.node, NavigationDirection.Below );
				if ( navigator.IsEmpty )
					return null;

				navigator.Process();

				int activeCellIndex = navigator.ActiveCellIndex;
				if ( activeCellIndex < navigator.IndexOfFirst )
					return null;

				if ( activeCellIndex < navigator.IndexOfLast )
				{
					return navigator[ activeCellIndex + 1 ] as LightweightCell;
				}
				else
				{
					UltraTreeNode nextNode = null;

					// Only nodes at the same level are searched, walking forward past nodes with
					// no overlapping cell.
					nextNode = this.node.GetNextVisibleNodeAtSameLevel();

					while ( nextNode != null )
					{
						navigator.Initialize( nextNode, NavigationDirection.Below );
						navigator.Process();

						if ( !navigator.IsEmpty ) 
							return navigator[ 0 ] as LightweightCell;

						nextNode = nextNode.GetNextVisibleNodeAtSameLevel();
					}

					return null;
				}
			}
		}


		#region Member Variables

		private UltraTreeNode			node;
		private UltraTree				treeControl;

		#endregion Member Variables
	}

	/// <summary>
	/// LightweightCell is a lightweight version of the TreeNodeCell object.
	/// </summary>
	
	internal class LightweightCell : IComparable
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		/// <param name="node">Node that contains this cell.</param>
		/// <param name="displayColumn">Display Column for this cell.</param>
		/// <param name="dataColumn">Data Column for this cell.</param>
		
		internal LightweightCell( UltraTreeNode node, UltraTreeNodeColumn displayColumn, UltraTreeNodeColumn dataColumn )
		{
			this.node			= node;
			this.displayColumn	= displayColumn;
			this.dataColumn		= dataColumn;
		}
		
		/// <summary>
		/// The node that contains this cell.
		/// </summary>
		
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}
		
		/// <summary>
		/// The display column for this cell.
		/// </summary>
		
		public UltraTreeNodeColumn DisplayColumn
		{
			get
			{
				return this.displayColumn;
			}
		}
		
		/// <summary>
		/// The data column for this cell.
		/// </summary>
		
		public UltraTreeNodeColumn DataColumn
		{
			get
			{
				return this.dataColumn;
			}
		}
		
		#region CompareTo

		int IComparable.CompareTo( object obj ) 
		{
			// Bounds are not used here; cells are ranked only by display column index, and a
			// non-cell argument compares as equal.
			LightweightCell obj2 = obj as LightweightCell;

			if( obj2 == this )
				return 0;

			if( obj2 != null )
				return this.DisplayColumn.Index.CompareTo( obj2.DisplayColumn.Index );

			return 0;
		}

		#endregion CompareTo	
	
	
		#region ToString

		/// <summary>
		/// Returns the default string representation of this object.
		/// </summary>
		/// <returns>String representation of this object.</returns>
	
		public override string ToString()
		{
			// Calls base explicitly, so the result is the type name rather than any cell content.
			return base.ToString( );
		}
		#endregion // ToString

		#region Member Variables

		private UltraTreeNode			node;
		private UltraTreeNodeColumn		displayColumn;
		private UltraTreeNodeColumn		dataColumn;
		
		#endregion Member Variables
	}
	
	/// <summary>
	/// Navigation manager object that figures out all of the navigable cells in the base node.
	/// This list of cells is sorted in the appropriate direction for navigation and made
	/// available for consumption by the CellNavigator object.  This object is much more
	/// lightweight than the TreeNodeCellsCollection object, because all of the "navigable"
	/// cells are cached.  This way, if the user presses "CTRL+Right", we can calculate/cache
	/// all of the navigable cells quickly, based on the ColumnSet, AllowActivation settings
	/// in the Tree/Node/Column, and Solo settings for visible columns in each row, and then get
	/// the one right of the active.
	/// </summary>
	
	internal class CellNavigationManager : ArrayList, IComparer
	{
		private UltraTreeNode			node;
		private UltraTree				treeControl;
		private NavigationDirection		navigationDirection;
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		/// <param name="node">Base node that this manager will work against.</param>
		/// <param name="navigationDirection">Direction that we're navigating.  We
		/// don't want to navigate "below" if there aren't any rows below this node.
		/// Similarly, we don't want to navigate to the "next" cell if we're already in the
		/// last column.  The NavigationDirection is computed by the code that
		/// calls this object.</param>
		
		internal CellNavigationManager( UltraTreeNode node, NavigationDirection navigationDirection ) 
			: base( 0 )
		{
			// Capacity 0; Initialize fills the list right away.
			this.Initialize( node, navigationDirection );
		}
		
		/// <summary>
		/// Initializer method for the object.
		/// </summary>
		/// <param name="node">Node that this instance is working against.</param>
		/// <param name="navigationDirection">Direction to navigate.</param>
	
		internal void Initialize( UltraTreeNode node, NavigationDirection navigationDirection )
		{
			if ( node == null )
				throw new ArgumentNullException( "node" );

			if ( node.Control == null )
				throw new ArgumentNullException( "node.Control" );

			this.node = node;
			this.treeControl = this.node.Control;
			this.navigationDirection = navigationDirection;

			// Clearing allows one manager to be reinitialized for another node without carrying
			// cells over.
			this.Clear();

			UltraTreeColumnSet columnSet = this.node.DisplayColumnSetResolved;
			if ( columnSet != null )
			{
				VisibleColumnsCollection columns = columnSet.VisibleColumns;
				for ( int i = 0; i < columns.Count; i++ )
				{
					UltraTreeNodeColumn column = columns[ i ];

					// Only cells the resolved settings allow to be activated are added, so hidden
					// or non-activatable columns are never navigation targets.
					if ( column.SettingsResolved.CanActivateCell( this.node ) )
					{
						// The data column is resolved from the display column so later checks can
						// match it against the control's ActiveCellColumn.
						this.Add( new LightweightCell( this.node, column, this.node.GetDataColumnFromDisplayColumn( column ) ) );
					}
				}
			}
		}		
	
		/// <summary>
		/// Internal method that processes the navigator by sorting, filtering or clearing
		/// the cached lightweight cells based on the direction of navigation chosen.
		/// </summary>
		
		internal void Process()
		{
			switch ( this.navigationDirection )
			{
				case NavigationDirection.First:
				case NavigationDirection.Next:
				{
					// Add all of the cells to the list - don't do any filtering, but sort the
					// columns in order (-1,-1), (-1,0), (-1,1), (0,-1), (0,0) etc.
					//
					this.Sort( this );
				}
					break;
				case NavigationDirection.Below:
				case NavigationDirection.Above:
				{
					if ( this.treeControl.HasActiveCell )
					{
						// Add the cells to the list - filter out cells to the right and left, and
						// then sort them
						//
						UltraTreeNode node = this.treeControl.ActiveNode;
						UltraTreeNodeColumn dataColumn = this.treeControl.ActiveCellColumn;
						UltraTreeNodeColumn displayColumn = this.treeControl.ActiveCellDisplayColumn;
						Hashtable cellPositions = node.CellPositions;
						// Missing positions leave an empty rectangle; shrinking by one pixel keeps
						// cells that only share an edge from counting as overlapping.
						Rectangle activeCellBounds = ( cellPositions.Contains( displayColumn ) ) ? ( Rectangle ) cellPositions[ displayColumn ] : Rectangle.Empty;
						if ( !activeCellBounds.IsEmpty )
							activeCellBounds.Inflate( -1, -1 );

						// Removal is deferred to a second pass so the loop index stays valid while
						// scanning.
						int navigatorCount = this.Count;
						ArrayList columnsToRemove = new ArrayList( navigatorCount );
						for ( int i = 0; i < navigatorCount; i++ )
						{
							LightweightCell cell = this[ i ] as LightweightCell;
							if ( cell != null && cellPositions.Contains( cell.DisplayColumn ) )
							{
								// The active cell itself is never removed, so ActiveCellIndex can
								// still find it after filtering.
								if ( cell.DataColumn != dataColumn || cell.Node != node )
								{
									// If the two cells overlap, keep them, otherwise take them out
									//
									Rectangle bounds = ( Rectangle ) cellPositions[ cell.DisplayColumn ];
									if ( !bounds.IsEmpty )
										bounds.Inflate( -1, -1 );

									// Cells on the active row of the active node are removed, as
									// are cells with no horizontal overlap; for example an active
									// cell inflated to 10..49 drops a cell spanning 50..80.
									if ( ( cell.Node == node && bounds.Top == activeCellBounds.Top ) ||
										( bounds.Left >= activeCellBounds.Right || bounds.Right < activeCellBounds.Left ) )
									{
										columnsToRemove.Add( cell );
									}
								}
							}
						}
						for ( int i = 0; i < columnsToRemove.Count; i++ )
						{
							LightweightCell cell = columnsToRemove[ i ] as LightweightCell;
							this.Remove( cell );
						}

						this.Sort( this );
					}
					else
						this.Clear();
					break;
				}
				case NavigationDirection.Last:
				case NavigationDirection.Previous:
				{
					this.Sort( this );
					// Sorted in reverse reading order; for Last only the first element, the last
					// cell in reading order, is kept.
					if ( this.navigationDirection == NavigationDirection.Last && this.Count > 1 )
						this.RemoveRange( 1, this.Count - 1 );
					break;
				}
			}
		}
		
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			int result = 0;
			try
			{
				// First returns 0 for every pair, which leaves the initial column order untouched
				// apart from whatever reordering the sort algorithm itself does.
				if ( this.navigationDirection == NavigationDirection.First )
					return 0;

				if ( x == y )
					return 0;

				Hashtable cellPositions = this.node.CellPositions;
				LightweightCell x2 = x as LightweightCell;
				LightweightCell y2 = y as LightweightCell;
				// A display column with no recorded position gets Rectangle.Empty, which sorts as
				// top 0, left 0.
				Rectangle xBounds = cellPositions.Contains( x2.DisplayColumn ) ? ( Rectangle ) cellPositions[ x2.DisplayColumn ] : Rectangle.Empty;
				Rectangle yBounds = cellPositions.Contains( y2.DisplayColumn ) ? ( Rectangle ) cellPositions[ y2.DisplayColumn ] : Rectangle.Empty;
				switch ( this.navigationDirection )
				{
					case NavigationDirection.Next:
					case NavigationDirection.First:
						// Sort in order (-1,-1), (-1,0), (-1,1), (0,-1), (0,0) etc, etc.
						if ( xBounds.Top == yBounds.Top )
						{
							// Same top and left falls back to list position so the order stays
							// strict and ties never compare equal.
							if ( xBounds.Left > yBounds.Left )
								result = 1;
							else if ( xBounds.Left < yBounds.Left )
								result = -1;
							else if ( this.IndexOf( x2 ) > this.IndexOf( y2 ) )
								result = 1;
							else
								result = -1;
						}
						else
						if ( xBounds.Top > yBounds.Top )
							result = 1;
						else
							result = -1;
						break;
					case NavigationDirection.Previous:
					case NavigationDirection.Last:
						// inverse of result for above case
						if ( xBounds.Top == yBounds.Top )
						{
							if ( xBounds.Left < yBounds.Left )
								result = 1;
							else if ( xBounds.Left > yBounds.Left )
								result = -1;
							else if ( this.IndexOf( x2 ) < this.IndexOf( y2 ) )
								result = 1;
							else
								result = -1;
						}
						else
						if ( xBounds.Top < yBounds.Top )
							result = 1;
						else
							result = -1;
						break;
					case NavigationDirection.Below:
						// Returns -1 for equal tops too, so the comparer is not consistent; any
						// exception thrown during the sort is swallowed by the catch below.
						if ( xBounds.Top >= yBounds.Top )
						{
							result = -1;
						}
						else
						{
							result = 1;
						}
						break;
					case NavigationDirection.Above:
						if ( xBounds.Top <= yBounds.Top )
						{
							result = -1;
						}
						else
						{
							result = 1;
						}
						break;
				}
			}
			catch
			{
				// Any failure, such as a null cast argument, makes the pair compare as equal
				// rather than interrupting the sort.
				return 0;
			}
			return result;
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// The index of the ActiveCell in the CellNavigator - returns -1 if some error has happened, so that the
		/// cell can be recovered from.
		/// </summary>
		
		public int ActiveCellIndex
		{
			get
			{
				UltraTreeNode currentNode		= treeControl.ActiveNode;
				UltraTreeNodeColumn dataColumn	= treeControl.ActiveCellColumn;
				// The control reports the data column; the list is keyed by display column, so it
				// is mapped back first.
				UltraTreeNodeColumn displayColumn = ( currentNode != null ) ? currentNode.GetDisplayColumnFromDataColumn( dataColumn ) : null;
				LightweightCell currentCell		= ( displayColumn != null && currentNode != null ) ? this[ currentNode, displayColumn ] : null;
				// -1 when nothing is active or the active cell was filtered out or belongs to
				// another node.
				return ( currentCell != null ) ? this.IndexOf( currentCell ) : -1;
			}
		}
		
		/// <summary>
		/// True if the CellNavigator instance is empty (there are not navigatable cells)
		/// </summary>
		
		public bool IsEmpty
		{
			get
			{
				return this.Count == 0;
			}
		}
		
		/// <summary>
		/// The index of the last element in the navigator.
		/// </summary>
		
		public int IndexOfLast
		{
			get
			{
				// -1 when empty, so IndexOfFirst is greater than IndexOfLast.
				return this.Count - 1;
			}
		}
		
		/// <summary>
		/// The index of the first element in the navigator.
		/// </summary>
		
		public int IndexOfFirst
		{
			get
			{
				return 0;
			}
		}
        
		/// <summary>
		/// Returns a lightweight cell object by searching the collection of lightweight cells for 
		/// a node/display column pair.
		/// </summary>
		
		public LightweightCell this[ UltraTreeNode node, UltraTreeNodeColumn displayColumn ]
		{
			get
			{
				if ( node == null || displayColumn == null ) 
					return null;

				// Linear scan; lists hold at most one entry per visible column.
				for ( int i = 0; i < this.Count; i++ )
				{
					LightweightCell cell = this[ i ] as LightweightCell;
					if ( cell != null )
						if ( cell.Node == node && cell.DisplayColumn == displayColumn )
							return cell;
				}
				
				return null;
			}
		}
		
		#endregion Properties
	}
}
