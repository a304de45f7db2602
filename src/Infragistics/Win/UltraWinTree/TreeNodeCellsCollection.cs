#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using Infragistics.Shared;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Automation.Provider;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation;
using Infragistics.Win.Layout;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	#region TreeNodeCellsCollection Class

	/// <summary>
	/// Represents a collection of table cells.
	/// </summary>
	[ Serializable() ]
	[ ListBindable( false ) ]
	public class TreeNodeCellsCollection : KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
	{
		#region Private Members

		// the UltraTreeNode this collection is for
		//
		private UltraTreeNode node;
	
		/// <summary>
		/// Used only when no node is supplied or while deserializing; the node constructor keeps
		/// this default of 5.
		/// </summary>
		private int initialCapacity = 5;

		// The ColumnsCollectionVersion from the column set the last time we synchronized the writable list.
		//
		private int columnsCollectionVersion;

		// UIA Provider stub
		//
		private TreeNodeCellsCollectionUiaProviderStub treeNodeCellsCollectionUiaProviderStub;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor called from unassociated UltraTreeNode.CreateCellsCollection()
		/// Without associated columns collection and tree node,
        /// throws NullReferenceException exception when adding columns.
		/// </summary>
		/// <param name="initialCapacity">Initial capacity of the collection.</param>
		internal TreeNodeCellsCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal TreeNodeCellsCollection(UltraTreeNode node)
		{
			this.node = node;
		}

		/// <summary>
		/// Deserialization Constructor.
		/// </summary>
		/// <param name="info">Serialization data.</param>
		/// <param name="context">Stream context.</param>
		protected TreeNodeCellsCollection(SerializationInfo info, StreamingContext context)
		{
			// Cell entries are recognized by value type rather than name, because they are stored
			// under their numeric index names.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			while(siEnum.MoveNext())
			{
                SerializationEntry entry = siEnum.Current;
                
                if ( entry.Value is UltraTreeNodeCell )
				{
					UltraTreeNodeCell cell = (UltraTreeNodeCell)Utils.DeserializeProperty( entry, typeof( UltraTreeNodeCell ), null );
					if (cell != null)
					{
						this.InternalAdd( cell );
					}
					continue;
				}
                
                switch (entry.Name)
				{
					case "Count":
						// Count only raises the capacity, never lowers it below the current value.
						this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
						break;
					default:
                        if ( entry.Name == TagSerializationName )
                            this.DeserializeTag( info, TagSerializationName );
                        break;
				}
            }
		}
		#endregion // Constructor

		#region ISerializable Members

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Reading Count first synchronizes with the columns, so the number written matches the
			// cells written after it.
			Utils.SerializeProperty( info, "Count", this.Count );

			for (int i = 0; i < this.Count; i++)
			{
				// Writing through the indexer creates any missing cell, so every slot is
				// serialized as a real cell.
				Utils.SerializeProperty(info, i.ToString(), this[i]);
			}

			this.SerializeTag( info );
		}
		#endregion ISerializable Mmbers

		#region Properties

			#region Public Properties

		/// <summary>
		/// Indexer (C#, read-only)
		/// </summary>
		/// <param name="key">Represents the key of the item to be located and returned from the collection.</param>
		public UltraTreeNodeCell this[string key]
		{
			get
			{
				// First, make sure we are in synch.
				//
				this.SynchronizeWithColumnsCollection();
    
				// An unknown key resolves to a null column and throws here.
				UltraTreeNodeColumn column	= this.node.DataColumns[ key ];
				return this.GetCell( column.Index);
			}
		}

		/// <summary>
		/// Indexer (C#, read-only)
		/// </summary>
		/// <param name="index"><i>Optional</i>. Indicates the index of the item to return.</param>
		public UltraTreeNodeCell this[int index]
		{
			get
			{
				// First, make sure we are in synch.
				//
				this.SynchronizeWithColumnsCollection();

				return this.GetCell(index);
			}
		}

		/// <summary>
		/// Indexer (C#, read-only)
		/// </summary>
        /// <param name="column">Column of the cell being returned.</param>
        public UltraTreeNodeCell this[ UltraTreeNodeColumn column ]
		{
			get
			{
				// First, make sure we are in synch.
				//
				this.SynchronizeWithColumnsCollection();

				return this.GetCell( column.Index);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this collection has a fixed number of items and does not allow new items to be added to the end.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the UltraTreeNode that contains this collection.
		/// </summary>
		public UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// Returns the UltraTree that is associated with this object.
		/// </summary>
		public UltraTree Control
		{
			get
			{
				if (this.node == null)
					return null;
				return this.node.Control;
			}
		}
    
			#endregion // Public Properties

			#region Base Class Overrides

			#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

			#endregion // InitialCapacity

			#region IsReadOnly

		/// <summary>
		/// Indicates whether the Collection is Read-Only (Overridden).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool IsReadOnly
		{
			get
			{
				// Read-only to outside callers; cells are created only through internal helpers
				// and synchronization.
				return true;
			}
		}
    
			#endregion // IsReadOnly

			#endregion // Base Class Overrides

		#endregion Properties

		#region Methods

		#region Public Methods

		#region ToString

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Empty;
		}
    
		#endregion // ToString
            
        #region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can iterate through the items in the collection.
		/// </summary>
		/// <returns></returns>
		public UltraTreeNodeCellEnumerator GetEnumerator()
		{
			return new UltraTreeNodeCellEnumerator(this);
		}

		#endregion //GetEnumerator

			#region Base Class Overrrides
			
			#region Count

		/// <summary>
		/// Returns the number of items in the collection (0 if none).
		/// </summary>
		public override int Count
		{
			get
			{
				// First, make sure we are in synch.
				//
				this.SynchronizeWithColumnsCollection();
				// Cells are made lazily, so this counts slots, one per data column, not created
				// cells.
				return base.Count;
			}
		}
			#endregion // Count
			
		/// <summary>
		/// Returns true if the collection contains an item with the specified key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public override bool Exists(string key)
		{
			this.SynchronizeWithColumnsCollection();
			return base.Exists(key);
		}


			#endregion // Base Class Overrrides
		#endregion // Public Methods

		#region Internal Methods

		internal int AddHelper(UltraTreeNodeColumn column, bool notify)
		{
			UltraTreeNodeCell c = new UltraTreeNodeCell(this.Node, column);

			// The handler is attached before the add so property changes of the new cell reach
			// this collection from the start.
			c.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// return new index (relies on this being the last column)
			int index = this.InternalAdd(c);

			// Initialized after the add, so the cell already occupies its slot when its node and
			// column are set.
			c.InitNodeAndColumn(this.node, column);

			// since we are only supposed to make bound columns display by
			// default unless one is added, we need to notify here if we are
			// supposed to
			// 
			if (notify)
				this.NotifyPropChange(PropertyIds.Cells);

			return index;		
		}

		private void InsertHelper(int index, UltraTreeNodeCell cell, bool notify)
		{
			cell.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			InternalInsert(index, cell);

			if ( notify )
				NotifyPropChange(PropertyIds.ColumnSets);
		}

		private void RemoveHelper(UltraTreeNodeCell cell, bool notify)
		{
			cell.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			InternalRemove(cell);

			if ( notify )
				NotifyPropChange(PropertyIds.ColumnSets);
		}


		internal bool ShouldSerialize()
		{
			// An empty collection is still written when it carries a tag.
			return 0 < this.Count || this.ShouldSerializeTag();
		}

		/// <summary>
		/// Adds elements to the collection or purges elements from the collection to match the 
		/// current set of columns available in the collection.
		/// </summary>
		internal void SynchronizeWithColumnsCollection()
		{
			// A collection with no node, as from the capacity constructor, is never synchronized.
			if (this.node == null)
				return;
            
			TreeColumnsCollection columnsCollection = node.DataColumns;

			#region Do some error checking...

			if (columnsCollection == null)
			{
				List.Clear();
				return;
			}

			Infragistics.Win.UltraWinTree.UltraTreeColumnSet columnSet = columnsCollection.ColumnSet;
			// The version stamp lets repeated calls from every indexer and Count return at once
			// when columns have not changed.
			int newColumnsCollectionVersion	= columnSet.ColumnsCollectionVersion;

			// If the version did not change then we don't need to synchronize.
			//
			if ( this.columnsCollectionVersion == newColumnsCollectionVersion )
				return;

			// The version is stored before the list is adjusted, so a failure part way would not
			// be retried until columns change again.
			this.columnsCollectionVersion = newColumnsCollectionVersion;

			#endregion // Do some error checking...

			// Get the number of columns.
			//
			int count						= columnsCollection.Count;
            
			ArrayList writableList			= this.List;

			#region Do some optimization for cases...

				#region ...where there are no columns

			// Clears after the version is saved, so a later call with the same version leaves the
			// list empty.
			if ( 0 == columnsCollection.Count )
			{
				writableList.Clear();
				return;
			}

				#endregion // ...where there are no columns

			#endregion // Do some optimization for cases...

			// Loop through the index and make sure the item at that row
			// corresponds to the correct column.  There are three cases:
			// 1) correct column: don't need to do anything
			// 2) null: we should do this every time a new column has
			//    been added because we won't know about the column unless
			//    referenced directly or a call toOunt is made
			// 3) mismatch: user has called add clear or some other
			//    method that changed the columns, so remove this item
			//    because it is no longer valid
			//
			for( int i = 0; i < writableList.Count; ++i )
			{
				// Get the column for the current row.
				//
				if ( writableList[ i ] != null)
				{
					UltraTreeNodeCell cell = writableList[ i ] as UltraTreeNodeCell;

					// Get the index for that column.
					//
					UltraTreeNodeColumn column		= cell.Column;
					// The goal is slot i holding the cell of the column with Index i; null slots
					// are placeholders filled later by GetCell.
					int indexOfColumn				= column.Index;

					// we cannot synchronize with a column that has not been added to the column collection
					// so simply remove the cell from our collection
					//
					if (indexOfColumn < 0)
					{
						this.InternalRemove( i );
							
						// reset the index and go back a notch
						//
						i--;
					}
				    else if (indexOfColumn < i)
                    {
                        this.InternalRemove( i - 1 );
                        // Removes the element before this one and steps back two, so the next pass
                        // reexamines the slot before the shifted cell.
                        i -= 2;
                    }
					// Check to make sure the index is in range.
					//
					else if ( indexOfColumn > i )
					{
						// If the index is out of range the user must have inserted a
						// row into the rows collection to arrive into this situation, so
						// insert an empty row in the collection to get the indices back
						// in range.
						//
						writableList.Insert( i, null );
					}
				}
			}

			// If the columns count is smaller than the row count, then
			// remove the extra rows.
			//
			if ( count < writableList.Count )
			{
                // Trims slots beyond the column count; e.g. 6 slots and 4 columns drop slots 4 and
                // 5.
                writableList.RemoveRange( count, 
                    writableList.Count - count );
			}
			else
			// If the columns count is greater than the row count,
			// add empty rows until the rows count is the same.
			//
			if ( count > writableList.Count )
			{
				while( count > writableList.Count )
				{
					// Pads with nulls so every column index is a valid slot.
					writableList.Add( null );
				}
			}
		}
        
        private UltraTreeNodeCell GetCell(int index)
		{
            ArrayList writableList = List;

            // Callers must synchronize first; an index outside the slot range throws from the
            // list.
            UltraTreeNodeCell cell = writableList[ index ] as UltraTreeNodeCell;

            if (cell != null)
                return cell;

			// Don't go through the add route because we don't want the prop change notification.
			//
			cell = new UltraTreeNodeCell(this.node, this.node.DataColumns[index]);

            cell.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		 
			// Set the row into the collection.
			//
            writableList[ index ] = cell;

            return cell;
		}
		#endregion // Internal Methods

		/// <summary>
		/// Determines if a particular column has a corresponding cell.
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		internal bool HasCell(UltraTreeNodeColumn column)
		{
			if (column == null)
				throw new ArgumentNullException("column");
			
			this.SynchronizeWithColumnsCollection();

			// A column not in this node's columns, or beyond the slot count, has no cell rather
			// than throwing.
			if ((column.Index < 0) || (column.Index >= this.List.Count))
				return false;

            UltraTreeNodeCell cell = this.List[ column.Index ] as UltraTreeNodeCell;

            // True only for cells already created; null placeholders count as having no cell.
            return cell != null;
		}

		#endregion Methods

		#region Base Class Overrides
		
		/// <summary>
		/// cell property change notification
		/// </summary>
		/// <param name="propChangeInfo">Object containing property change information.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Cell changes are forwarded under the Columns id, carrying the original change info.
			this.NotifyPropChange( PropertyIds.Columns, propChangeInfo );
		}
		#region GetItem		
		/// <summary>
		/// Returns the UltraTreeNodeCell at the specified index
		/// </summary>
		/// <param name="index">Index of the cell to return.</param>
		/// <returns>UltraTreeNodeCell</returns>
		public override object GetItem( int index )
		{
			// First, make sure we are in synch.
			//
			this.SynchronizeWithColumnsCollection();
            
            return this.GetCell(index);
		}
		#endregion GetItem

		#endregion Base Class Overrides

		#region IDeserializationCallback Members

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			this.OnDeserialization();
		}

		/// <summary>
		/// Called when deserialization of the object graph is complete.
		/// </summary>
		protected virtual void OnDeserialization()
		{
		}


		#endregion

		internal void InitNode( UltraTreeNode node )
		{
			this.node = node;
		}

		#region UIA Provider-related methods and types

		#region TreeNodeCellsCollectionUiaProviderStub class

		internal class TreeNodeCellsCollectionUiaProviderStub : FragmentUIAProviderStub
		{
			#region Constructor

			internal TreeNodeCellsCollectionUiaProviderStub( TreeNodeCellsCollection cells ) : base( cells )
			{
			}

			#endregion // Constructor

			#region Properties

			private UltraTreeNode Node
			{
				get
				{
					return this.Cells.Node;
				}
			}
            
            public TreeNodeCellsCollection Cells
            {
                get
                {
                    return this.Context as TreeNodeCellsCollection;
                }
            }

			#endregion // Properties

			#region Methods

			private IRawElementProviderFragment GetFirstChildRowLayout( )
			{
				FragmentUIAProviderStub childStub = this.GetRelatedLayoutItemUiaProviderStub( null, true );
				return childStub != null ? childStub.Provider : null;
			}

			private IRawElementProviderFragment GetLastChildRowLayout(  )
			{
				FragmentUIAProviderStub childStub = this.GetRelatedLayoutItemUiaProviderStub( null, false );
				return childStub != null ? childStub.Provider : null;
			}
			
			private FragmentUIAProviderStub GetHeaderUiaProviderStub( UltraTreeNodeColumn ultraTreeNodeColumn, bool createIfNeeded )
			{
				return this.Node.GetHeaderUiaProviderStub(ultraTreeNodeColumn, createIfNeeded );
			}

			private ILayoutItem GetLayoutItem( FragmentUIAProviderStub layoutItemUiaProviderStub  )
			{
				UltraTreeNodeCell.CellUiaProviderStub cellUiaProviderStub = layoutItemUiaProviderStub as UltraTreeNodeCell.CellUiaProviderStub;
				if ( null != cellUiaProviderStub )
					return cellUiaProviderStub.GetLayoutItem( );

				UltraTreeNodeCell.CellHeaderUiaProviderStub cellHeaderUiaProviderStub = layoutItemUiaProviderStub as UltraTreeNodeCell.CellHeaderUiaProviderStub;
				if ( null != cellHeaderUiaProviderStub )
					return cellHeaderUiaProviderStub.GetLayoutItem( );

				return null;
			}
			
			internal FragmentUIAProviderStub GetLayoutItemUiaProviderStub( ILayoutItem layoutItem )
			{
				return this.GetLayoutItemUiaProviderStub( layoutItem, true );
			}

			internal FragmentUIAProviderStub GetLayoutItemUiaProviderStub( ILayoutItem layoutItem, bool createIfNeeded )
			{
				CellLayoutItem cellLayoutItem = layoutItem as CellLayoutItem;
				if ( null != cellLayoutItem )
				{
					// Goes through the node's Cells indexer, which synchronizes and creates the
					// cell on demand.
					UltraTreeNodeCell uWCell = this.Node.Cells[ cellLayoutItem.OwningColumn ];
					if ( null != uWCell )
					{
						return uWCell.GetUiaProviderStub( );
					}
				}

				HeaderLayoutItem headerLayoutItem = layoutItem as HeaderLayoutItem;
				if ( null != headerLayoutItem )
					return GetHeaderUiaProviderStub(headerLayoutItem.OwningColumn, createIfNeeded );

				return null;
			}
			
			private FragmentUIAProviderStub GetRelatedLayoutItemUiaProviderStub( FragmentUIAProviderStub layoutItemUiaProviderStub, bool forward )
			{
				UltraTreeNode node = this.Node;

				ColumnSetLayoutManager colSetLayout = node.DisplayColumnSetResolved.LayoutManager;

				GridBagLayoutManager gridBagManager = colSetLayout.NodeLayoutManager;

				if ( null == gridBagManager || 0 == gridBagManager.LayoutItems.Count )
				{
					return null;
				}

				// startIndex is one step past the end in the search direction, acting as the
				// loop's stop value.
				int startIndex = forward ? gridBagManager.LayoutItems.Count : -1;
				int incIndex = forward ? 1 : -1;
				int layoutItemIndex;
				int index;

				if ( null != layoutItemUiaProviderStub )
				{
					ILayoutItem layoutItem = this.GetLayoutItem( layoutItemUiaProviderStub );
					layoutItemIndex = gridBagManager.LayoutItems.IndexOf( layoutItem );
					if ( layoutItemIndex < 0 ) return null;
				}
				else
					layoutItemIndex = forward ? -1 : gridBagManager.LayoutItems.Count;

				// start looking from this rowLayoutItemIndex
				index = layoutItemIndex + incIndex;

				for ( int i = index; i != startIndex; i += incIndex )
				{
					ILayoutItem layoutItem = gridBagManager.LayoutItems[i];
					// Hidden layout items are skipped so accessibility navigation matches what is
					// drawn.
					if ( false == layoutItem.IsVisible )continue;
					// Uses the overload that creates stubs as needed; createIfNeeded applies only
					// to headers through the other overload.
					return this.GetLayoutItemUiaProviderStub( layoutItem );
				}
				
				return null;
			}
            
			private IRawElementProviderFragment NavigateChildrenRowLayout( FragmentUIAProviderStub childStub, bool forward )
			{
				FragmentUIAProviderStub cellStub = childStub;
				ILayoutItem layoutItem = this.GetLayoutItem( cellStub );

				if ( null != layoutItem )
				{
					FragmentUIAProviderStub relatedStub = this.GetRelatedLayoutItemUiaProviderStub( cellStub, forward );
					return null == relatedStub ? null : relatedStub.Provider;
				}

				return null;
			}
            
			#endregion //Methods

			#region FragmentUIAProviderStub Overrides

			public override bool IsDelegatingProvider { get { return true; } }

			public override Rectangle GetBoundingRectangle()
			{
				// Reports empty bounds because the stub delegates to the cell and header providers
				// rather than covering an area itself.
				return Rectangle.Empty;
			}

			public override ControlType GetControlType( )
			{
				return ControlType.List;
			}

			public override IRawElementProviderFragment GetFirstChild( )
			{
				return GetFirstChildRowLayout( );
			}

			public override IRawElementProviderFragment GetLastChild( )
			{
				return GetLastChildRowLayout( );
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot( )
			{
				UltraTree tree = this.Cells.Control;
				
				return ( null == tree ) ? null : tree.UIAutomationProvider as IRawElementProviderFragmentRoot;
			}

			protected override bool GetIsEnabled( )
			{
				return true;
			}
            
			protected override bool GetIsKeyboardFocusable( )
			{
				return true;
			}

			protected override Control GetMarshallingControl( )
			{
				return this.Cells.Control;
			}

			public override IRawElementProviderFragment GetParent( )
			{
                UltraTreeNode row = this.Node;
                UltraTreeNode.NodeUiaProviderStub stub = row.GetUiaProviderStub();

                return stub.Provider;
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return NavigateChildrenRowLayout( childStub, forward );
			}


			#endregion //FragmentUIAProviderStub Overrides
		}

		#endregion // TreeNodeCellsCollectionUiaProviderStub class

		internal TreeNodeCellsCollectionUiaProviderStub GetUiaProviderStub()
		{
			return this.GetUiaProviderStub( true );
		}

		internal TreeNodeCellsCollectionUiaProviderStub GetUiaProviderStub( bool createIfNeeded )
		{
			// Non-short-circuit & evaluates both sides; the stub is created once and then reused.
			if ( null == this.treeNodeCellsCollectionUiaProviderStub & createIfNeeded )
				this.treeNodeCellsCollectionUiaProviderStub = new TreeNodeCellsCollectionUiaProviderStub( this );

			return this.treeNodeCellsCollectionUiaProviderStub; 
		}

		#endregion //UIA Provider-related methods and types
        
		#region UltraTreeNodeCellEnumerator Class

		/// <summary>
		/// Strongly-typed UltraTreeNodeCells object enumerator.
		/// </summary>
		public class UltraTreeNodeCellEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="cells">UltraTreeNodeCells object to enumerate.</param>
			internal UltraTreeNodeCellEnumerator( TreeNodeCellsCollection cells ): base( cells )
			{
			}

			/// <summary>
			/// Returns current UltraTreeNodeCell object.
			/// </summary>
			public UltraTreeNodeCell Current
			{
				get
				{
					return (UltraTreeNodeCell)((IEnumerator)this).Current;
				}
			}
		}
		#endregion // UltraTreeNodeCellEnumerator Class
	}
	#endregion // TreeNodeCellsCollection Class
}
