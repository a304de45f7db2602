#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree.Design;
using Infragistics.Shared.Serialization;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	#region TreeNodesCollection Class

	/// <summary>
	/// Represents the collection of <see cref="UltraTreeNode"/> objects that serves as the basic container for tree nodes.
	/// </summary>
	[Serializable()]
	[ListBindable(false)]
    public class TreeNodesCollection : KeyedSubObjectsCollectionBase, 
		IList, ICollection, IEnumerable, ISerializable, IComparer, IDeserializationCallback
	{
		#region Data Members

        private TreeNodesCollection.NodesCollectionUiaProviderStub nodesCollectionUiaProviderStub;

		private UltraTree		owningControl;
		private UltraTreeNode	parentNode;
		private Override		overrideObj;
		private int				initialCapacity					= 5;
		private int				checkedOptionButtonIndex		= -1;

		// Tracks the sort version of the owning control so that the collection is only
		// re-sorted when the control's sort version changes.
		//
		private int				sortVersion						= int.MinValue;

		// Index of the column set that was last resolved for this collection.
		//
		private int				lastColumnSetIndex				= -1;

		internal string dataMember			= string.Empty;

		private object dataSource;

		/// <summary>
		/// This is the binding info object that contains reference counted BindingManagerBase object.
		/// It only exists on root nodes (that where the DataSource or DataMember are set on) and 
		/// child band nodes of root nodes.
		/// </summary>
		private BindingInfo bindingInfo = null;

		/// <summary>
		/// boundNodesDirty indicates whether the nodes collection needs to be populated
		/// with the nodes based on the bound data. When the data is populated, this
		/// flag is cleared.
		/// </summary>
		private bool boundNodesDirty = true;

		/// <summary>
		/// This is a flag when confirms whether we are in the code that does syncrhonization
		/// of the tree nodes collection with the data binding list.
		/// </summary>
		private bool inVerifyBoundNodes = false;

		private IList dataList;
		private PropertyDescriptorInfo propertyDescriptorInfo;
		private NodeSparseArray boundNodeList;
		private UltraTreeColumnSet lastParentColumnSet = null;

		// Last known value of the ListColumnsVersion of the parent column set. Changes to it
		// cause the value columns to show/hide so the bound nodes need to be repopulated.
		//
		private int lastListColumnVersion = 0;

		// Last known value of the ColumnStructureVersion of the control. The bound nodes
		// may have to be repopulated when it changes.
		//
		private int lastColumnStructureVersion = 0;

		/// <summary>
		/// In-scope BindingInfoManager object for the child band nodes. This is only
		/// relevant off the binding root.
		/// </summary>
		private BindingInfoManager bindingInfoManager;
		private bool isBandNodesCollection;

		/// <summary>
		/// Cached nodes matched off the chapter names. The cached band nodes will be compared based off
		/// their chapter names. When we are repopulating the bound nodes, we need to preserve
		/// the nodes as much as possible if the nodes still match what the required nodes are.
		/// For example when sorting is applied we don't want to recreate the nodes unless nodes are 
		/// added or removed.
		/// </summary>
		private Dictionary<object,UltraTreeNode> cachedNodes = null;

		private int columnSortVersion = 0;
		
		internal int dataListVersion = 0;

		private HashSet<UltraTreeNode> synchronizedCheckedNodes;
		private HashSet<UltraTreeNode> synchronizedUncheckedNodes;
		private HashSet<UltraTreeNode> synchronizedIndeterminateNodes;

		private bool isDataSourceDisposing;

		#endregion // Data Members

		#region Constructors

		internal TreeNodesCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		internal TreeNodesCollection( UltraTree owningControl, UltraTreeNode parentNode )
		{
			this.owningControl = owningControl;
			this.parentNode = parentNode;

			// The root nodes collection starts with a larger capacity.
			//
			if ( null != owningControl && null == this.parentNode )
				this.initialCapacity = 50;
		}

		internal TreeNodesCollection( UltraTree owningControl, UltraTreeNode parentNode, string[] keys )
		{
			this.owningControl = owningControl;
			this.parentNode = parentNode;

			for ( int i = 0; i < keys.Length; i++ )
				this.Add( keys[i] );
		}

		#endregion // Constructors

        #region Private Methods

        internal TreeNodesCollection.NodesCollectionUiaProviderStub GetUiaProviderStub()
        {
            return this.GetUiaProviderStub(true);
        }

        internal TreeNodesCollection.NodesCollectionUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
        {
            if (this.nodesCollectionUiaProviderStub == null && createIfNeeded)
            {
                this.nodesCollectionUiaProviderStub = new TreeNodesCollection.NodesCollectionUiaProviderStub(this);
            }

            return this.nodesCollectionUiaProviderStub;
        }

        #endregion Private Methods

		#region Sorting

		internal void ApplySort( )
		{
			if ( null == this.Control )
				return;

			SortType sort = this.SortResolved;
			// Only an explicit ascending or descending setting sorts. The visible rows are then
			// marked for rebuilding.
			if ( sort == SortType.Ascending || sort == SortType.Descending )
			{
				this.Sort( );

				if ( null != this.Control )
					this.Control.VisibleNodesManager.MarkDirty( true, true );
			}
		}

		internal void Sort( )
		{
			this.Sort( true );
		}

		internal void Sort( bool checkVersion )
		{
			this.Sort( checkVersion, true );
		}

		internal void SortByColumns( bool checkVersion )
		{
			this.Sort( checkVersion, false );
		}

		internal void Sort( bool checkVersion, bool checkSortResolved )
		{
			if ( checkSortResolved && this.SortResolved == SortType.None )
				return;

			// Without an owning control, the collection's own version is used, so with
			// checkVersion set the comparison is equal and nothing is sorted.
			int controlSortVersion = null == this.owningControl ? this.sortVersion : this.owningControl.SortVersion;

			bool needsSort = checkVersion ? this.sortVersion != controlSortVersion : true;

			if ( needsSort )
			{
				this.sortVersion = controlSortVersion;

				bool preventSorting = null == this.owningControl ? false : this.owningControl.preventSorting;

				if ( !preventSorting && this.Count > 1 )
					Utilities.SortMerge( this.List, new TreeNodesCollection.TreeNodesCollectionComparer( this ) );
			}
		}

		internal void DirtySortVersion( )
		{
			// Bumping alone could land on the control's current version and make the next check
			// skip the sort. For example, local 6 and control 7: incrementing gives 7, so the
			// local version is forced to 8.
			this.sortVersion++;

			UltraTree control = this.Control;
			int controlSortVersion = null == control ? 0 : control.SortVersion;

			// Make sure the versions differ so the next verification sorts the collection.
			//
			if ( this.sortVersion == controlSortVersion )
				this.sortVersion = controlSortVersion + 1;
		}

		#endregion // Sorting

        private void DecrementBoundRootDescendantCount()
		{
			if ( null != this.parentNode )
				this.parentNode.DecrementBoundRootDescendantCount( );
			else if ( null != this.Control )
				this.Control.DecrementBoundRootDescendantCount( );
		}

		private void IncrementBoundRootDescendantCount( )
		{
			if ( null != this.parentNode )
				this.parentNode.IncrementBoundRootDescendantCount( );
			else if ( null != this.Control )
				this.Control.IncrementBoundRootDescendantCount( );
		}

		// Row expansion indicators are dirtied based on the data list version. This way we don't
		// have to reverify expansion indicators in cases where we don't need to.
		// 
		private void BumpDataListVersion( )
		{
			// The version wraps to 0 instead of overflowing. Consumers only compare it for
			// inequality.
			if ( this.dataListVersion < int.MaxValue )
				this.dataListVersion++;
			else
				this.dataListVersion = 0;
		}

		internal void CacheBoundNodes( bool recursive )
		{
			NodeEnumerator itor = this.GetEnumerator( );
			while ( itor.MoveNext( ) )
			{
				UltraTreeNode node = itor.Current;
				
				// Band nodes are keyed by band name, and bound rows by their comparison object. An
				// unbound collection stops at the first node, since none of its nodes can be
				// cached.
				if ( this.IsBandNodesCollection )
					this.CachedNodes[node.BandName] = node;
				else if( this.IsBound )
				{
					if ( null != node.listObject )
					{
						object critObj = TreeUtils.GetObjectForRowComparision( node.listObject );
						this.CachedNodes[critObj] = node;
					}
				}
				else
					break;

				if ( recursive && node.HasNodesCollectionBeenCreated )
					node.Nodes.CacheBoundNodes( true );
			}
		}

		/// <summary>
		/// Gets the in-scope cached nodes.
		/// </summary>
		internal Dictionary<object,UltraTreeNode> CachedNodes
		{
			get
			{
				if ( null == this.cachedNodes )
					this.cachedNodes = new Dictionary<object,UltraTreeNode>( );

				return this.cachedNodes;
			}
		}

		internal void ResetCachedNodes( )
		{
			this.cachedNodes = null;
		}

		internal IList DataList
		{
			get
			{
				return this.dataList;
			}
		}

		[Conditional( "DEBUG_OUTPUT_BINDING_INFO" )]
		private void DebugOutputBandNodeCreated( UltraTreeNode node, bool cached )
		{
			Debug.WriteLine( "" );
			string cachedStr = !cached ? string.Empty : "(Cached)";
			Debug.WriteLine( "Band node created: " + cachedStr + " " + node.Text + " Owner: " + node.ParentNodesCollection.ParentNode );
			Debug.WriteLine( "    ParentNode: " + node.Parent );
		}

		[Conditional( "DEBUG_OUTPUT_BINDING_INFO" )]
		private void DebugOutputBoundNodeCreated( UltraTreeNode node, bool cached )
		{
			string cachedStr = !cached ? string.Empty : "(Cached)";
			Debug.WriteLine( "Bound node created: " + cachedStr + " " + node.Text + " Owner: " + node.ParentNodesCollection.ParentNode );
			Debug.WriteLine( "    ParentNode: " + node.Parent );
			Debug.WriteLine( "    listObject: " + node.listObject );
			Debug.WriteLine( "" );
		}

		[Conditional( "DEBUG_OUTPUT_BINDING_INFO" )]
		private void DebugOutputDummyNodeCreated( UltraTreeNode node )
		{
			Debug.WriteLine( "Dummy node created: " + node.Text );
			Debug.WriteLine( "    Owner: " + node.ParentNodesCollection.ParentNode );
			Debug.WriteLine( "    ParentNode: " + node.Parent );
			Debug.WriteLine( "    listObject: " + node.listObject );
		}

		[Conditional( "DEBUG_OUTPUT_BINDING_INFO" )]
		private void DebugVerifyBoundNodes( )
		{
			Debug.WriteLine( "VerifyBoundNodes: " + this.ParentNode );
		}

		[Conditional( "DEBUG_OUTPUT_BINDING_INFO" )]
		private void DebugListChanged( ListChangedType lct, int oldIndex, int newIndex )
		{
			Debug.WriteLine( "ListChanged( " + lct + " , " + oldIndex + " , " + newIndex + " )" );
			Debug.WriteLine( "    this.ParentNode: " + this.ParentNode + " DataMember: " + this.dataMember );
		}

		internal UltraTreeNode GetChildBandNode( string bandName )
		{
			if ( !this.isBandNodesCollection )
				return null;

			foreach ( UltraTreeNode node in this )
			{
				if ( node.BandName == bandName )
					return node;
			}

			return null;
		}

		private System.Windows.Forms.BindingManagerBase GetBindingManager( object dataSource, string dataMember )
		{
			return this.GetBindingManager( dataSource, dataMember, false );
		}

		private System.Windows.Forms.BindingManagerBase GetBindingManager( 
			object dataSource, string dataMember, bool createNewBindingContext )
		{
			System.Windows.Forms.BindingContext bindingContext = null;
			
			if ( !createNewBindingContext )
			{
				if ( null == this.Control )
					return null;

				bindingContext = this.Control.BindingContext;
			}
			else
				bindingContext = new System.Windows.Forms.BindingContext( );
			
			if ( null == bindingContext )
				return null;

			System.Windows.Forms.BindingManagerBase bindingManager = null;

			if ( null != dataSource )
			{
				try
				{
					// Lookup failures are expected for data members that do not resolve, and they
					// produce a null manager.
					bindingManager = DataBindingUtils.GetCurrencyManager( bindingContext, dataSource, dataMember );
				}
				catch ( Exception )
				{
					// Swallow exceptions because it is common for the dataMember to be incorrect.
					//
				}
			}

			return bindingManager;
		}

		private IList GetBoundList( )
		{
			if ( this.IsBoundRoot )
			{
				BindingManagerBase bmb = null;
				bmb = this.GetBindingManager( this.dataSource, this.dataMember );
				CurrencyManager cmb = bmb as CurrencyManager;
				return cmb.List;
			}

			if ( this.IsChildOfBoundRootBandNode )
			{
				BindingManagerBase parentBMB = null;
				parentBMB = this.GetBindingManager( this.parentNode.ParentNodesCollection.DataSource, 
					this.parentNode.PropertyDescriptorInfo.GetFirstChapteredPropertyDescriptorName(
						this.GetParentDataColumnSet( ) ), false );
				CurrencyManager parentCMB = parentBMB as CurrencyManager;
				return parentCMB.List;
			}

			if ( this.IsBandNodesCollection )
				return null;

			// Get the data member from the parent
			//
			PropertyDescriptorCollection col = this.GetParentPropertyDescriptorInfo( ).PropertyDescriptorCollection;

			// If more than one property is being chaptered then for band nodes we still
			// need to bind to the first property.
			string chapteredPropertyName = this.GetParentPropertyDescriptorInfo( ).GetFirstChapteredPropertyDescriptorName( GetParentDataColumnSet() );
			
			if( null == chapteredPropertyName )
				return null;

			PropertyDescriptor propertyDesc = col[chapteredPropertyName];

			// Get the list object from the parent.
			//
			Object listObject = this.GetParentListObject( );

			if ( listObject == UltraTree.dummyListObject )
				return null;

			try
			{
				return propertyDesc.GetValue( listObject ) as IList;
			}
			catch ( Exception )
			{
				return null;
			}
		}

		private UltraTreeNode GetBoundActiveNode( )
		{
			// At a binding root, the binding manager's position maps straight to a node. Deeper
			// down, the position counts only when the parent row is itself the active one.
			if ( this.IsBoundRoot || this.IsChildOfBoundRootBandNode )
				return this.GetNodeFromListIndex( this.bindingInfo.BindingManager.Position );

			UltraTreeNode parentNode = this.parentNode;

			// If we are in a band node, get the next parent which is not a band node.
			//
			if ( parentNode.isBandNode )
				parentNode = parentNode.Parent;

			UltraTreeNode boundParentNode = parentNode.ParentNodesCollection.GetBoundActiveNode( );

			if ( boundParentNode == parentNode )
				return this.GetNodeFromListIndex( this.bindingInfo.BindingManager.Position );

			return null;
		}

		private System.ComponentModel.PropertyDescriptorCollection GetItemProperties( Object listObject )
		{
			ArrayList arrayList = new ArrayList( );
			arrayList.Add( listObject );

			// A throwaway BindingContext over a one-item list is used to read a single object's
			// properties without touching the control's binding context.
			System.Windows.Forms.BindingManagerBase bmb = this.GetBindingManager( arrayList, null, true );

			return DataBindingUtils.GetItemProperties( bmb, new DataBindingUtils.ValuePropertyDescriptorCreator( this.GetItemPropertiesCreator ) );
		}

		private PropertyDescriptor GetItemPropertiesCreator( Type type, string name )
		{
			return new ValuePropertyDescriptor( type, this, name );
		}

		private string GetFullDataMember( )
		{
			if ( this.IsBoundRoot || this.IsChildOfBoundRootBandNode )
				return this.dataMember;

			UltraTreeNode parentNode = this.parentNode;
			
			if ( null == parentNode.Control )
				return this.dataMember;

			string fullDataMember = string.Empty;

			// If we are in a band node, get the next parent which is not a band node.
			//
			if ( !parentNode.isBandNode )
			{
				fullDataMember = parentNode.ParentNodesCollection.GetFullDataMember( );

				if ( null != fullDataMember && fullDataMember.Trim( ).Length > 0 )
					return parentNode.ParentNodesCollection.GetFullDataMember( ) + "." + this.dataMember;
				else
					return this.dataMember;
			}
			else
			{
				parentNode = parentNode.Parent;

				if ( null == parentNode )
					fullDataMember = this.Control.DataMember;
				else
					fullDataMember = parentNode.ParentNodesCollection.GetFullDataMember( );

				if ( null != fullDataMember && fullDataMember.Trim( ).Length > 0 )
					return parentNode.ParentNodesCollection.GetFullDataMember( ) + "." + this.dataMember;
				else
					return this.dataMember;
			}
		}

		private BindingInfo GetParentBindingInfo( )
		{
			if ( this.IsBoundRoot )
				return null;

			UltraTreeNode parentNode = this.parentNode;
			
			if ( null == parentNode )
				return null;

			if ( !parentNode.isBandNode || this.IsChildOfBoundRootBandNode )
				return parentNode.ParentNodesCollection.BindingInfo;

			parentNode = parentNode.Parent;
			
			if ( null == parentNode )
				return null;

			return parentNode.ParentNodesCollection.BindingInfo;
		}

		private object GetParentListObject( )
		{
			if ( this.DataSource == null )
			{
				UltraTreeNode parentNode = this.ParentNode;

				// Return null if the root nodes collection doesn't have a parent.
				// 
				if ( parentNode == null )
					return null;

				return parentNode.ListObjectResolved;
			}
			else
				return this.DataSource;
		}

		private UltraTreeColumnSet GetParentDataColumnSet( )
		{
			if ( this.IsBoundRoot || this.IsChildOfBoundRootBandNode )
				return null;

			UltraTreeNode parentNode = this.parentNode;
			
			if ( null == parentNode )
				return null;

			if ( !parentNode.isBandNode )
				return parentNode.DataColumnSetResolved;

			parentNode = parentNode.Parent;

			if ( null == parentNode )
				return null;

			return parentNode.DataColumnSetResolved;
		}

		private PropertyDescriptorInfo GetParentPropertyDescriptorInfo( )
		{
			if ( this.DataSource == null )
			{
				UltraTreeNode parentNode = ParentNode;
			
				if( null == parentNode )
					return null;

				return parentNode.PropertyDescriptorInfo;
			}
			else
				return this.propertyDescriptorInfo;
		}

		/// <summary>
		/// Gets the bound node at the specified index of the bound list.
		/// </summary>
		internal UltraTreeNode GetNodeFromListIndex( int listIndex )
		{
			if ( null == this.boundNodeList )
				return null;

			// Verification can drop the bound node list, so it is checked again afterwards.
			this.VerifyBoundNodes( );

			if ( null == this.boundNodeList )
				return null;
            
			// Check for dummy indecies.
			//
			if ( listIndex < 0 || listIndex >= this.boundNodeList.Count )
				return null;

			UltraTreeNode node = (UltraTreeNode)this.boundNodeList[listIndex];

			return node;
		}

		/// <summary>
		/// Gets the root versioned data nodes collection.
		/// </summary>
		internal TreeNodesCollection GetRootDataNodesCollection( )
		{
			if ( this.IsBoundRoot )
				return this;

			if ( null != this.ParentNode && null != this.ParentNode.ParentNodesCollection )
				return this.ParentNode.ParentNodesCollection.GetRootDataNodesCollection( );

			return null;
		}

		/// <summary>
		/// This is a convenience property that returns a boolean indicating whether this
		/// nodes collection is data bound.
		/// </summary>
		internal bool IsBound
		{
			get
			{
				// Reading IsBound may populate the nodes. Band node collections always count as
				// bound.
				this.VerifyBoundNodes( );

				if ( this.IsBandNodesCollection )
					return true;

				return null != this.bindingInfo;
			}
		}

		/// <summary>
		/// Returns true of the data nodes collection is a binding root. It can either be the root nodes collection
		/// or a child band of a root nodes collection.
		/// </summary>
		internal bool IsBoundRoot
		{
			get
			{
				return null != this.DataSource;
			}
		}

		internal bool IsChildOfBoundRootBandNode
		{
			get
			{
				if ( null != this.parentNode && this.parentNode.isBandNode && null != this.parentNode.ParentNodesCollection )
					return null != this.parentNode.ParentNodesCollection.DataSource;

				return false;
			}
		}

		private void InitializeBindingManager( )
		{
			if ( null != this.dataSource )
			{
				this.InitializeBindingManager( this.dataSource, this.dataMember );
				return;
			}

			PropertyDescriptorInfo propertyWrapper = this.GetParentPropertyDescriptorInfo( );

			// A non-root collection binds to the first chaptered property of its parent. The full
			// dotted path is resolved against the root data source.
			this.dataMember = propertyWrapper.GetFirstChapteredPropertyDescriptorName( this.GetParentDataColumnSet( ) );
			string fullDataMember = this.GetFullDataMember( );

			TreeNodesCollection rootCollection = this.GetRootDataNodesCollection( );
			object rootDataSource = null == rootCollection ? this.dataSource : rootCollection.DataSource;

			this.InitializeBindingManager( rootDataSource, fullDataMember );
		}

		private void InitializeBindingManager( object dataSource, string dataMember )
		{
			// The existing binding is released before a new one is looked up, so a failed lookup
			// leaves the collection unbound.
			this.ResetBindingManager( false );

			TreeNodesCollection rootCollection = this.GetRootDataNodesCollection( );

			if ( null == rootCollection )
				return;

			System.Windows.Forms.BindingManagerBase bindingManager = this.GetBindingManager( dataSource, dataMember );

			if ( null == bindingManager )
				return;

			// Binding infos are shared per binding manager through the root's manager. Collections
			// that resolve to the same list reuse one BindingInfo.
			BindingInfo bindingInfo = rootCollection.BindingInfoManager.GetBindingInfo( bindingManager );

			if ( null == bindingInfo )
			{
				// A root BindingInfo is tied to this collection. A child one is chained to the
				// parent's BindingInfo and band name.
				if ( this.IsBoundRoot )
					bindingInfo = new BindingInfo( this.Control, bindingManager, this, this.dataMember );
				else
					bindingInfo = new BindingInfo( this.Control, bindingManager, this.GetParentBindingInfo( ), parentNode.BandName, this.dataMember );

				rootCollection.BindingInfoManager.Add( bindingManager, bindingInfo );
			}

			this.bindingInfo = bindingInfo;

			this.InitializePropertyDescriptorInfo( );
		}

		private void InitializeDataList( )
		{
			this.ResetDataList( false );

			this.dataList = this.GetBoundList( );

			if ( null == this.dataList )
				return;

			IBindingList bindingList = this.dataList as IBindingList;

			if ( null == bindingList )
				return;

			// Only IBindingList sources raise change notifications. A plain IList is read once and
			// not followed afterwards.
			bindingList.ListChanged += new ListChangedEventHandler( this.dataList_ListChanged );
		}

		private void InitializePropertyDescriptorInfo( )
		{
			PropertyDescriptorCollection col = null;

			if ( null != this.bindingInfo && null != this.bindingInfo.BindingManager )
				col = DataBindingUtils.GetItemProperties( bindingInfo.BindingManager, new DataBindingUtils.ValuePropertyDescriptorCreator( this.GetItemPropertiesCreator ) );
			else
				return;

			this.propertyDescriptorInfo = this.Control.PropertyDescriptorManager.GetPropDescWrapper( col );
		}

		private void PopulateBandNodes( string[] chapteredColumnNames )
		{
			// The dirty flag is cleared first, because ClearHelper and the indexers below would
			// otherwise re-enter population.
			this.boundNodesDirty = false;

			// Recycle the existing nodes instead of recreating them.
			//
			this.CacheBoundNodes( false );
			this.ClearHelper( false );

			// We must have been removed from the control, don't add any child nodes.
			//
			if( null == this.Control ) 
				return;

			PropertyDescriptorCollection col = null;

			// Band nodes take their properties from the parent node's data when this collection
			// has no data source of its own.
			if ( null == this.dataSource )
				col = this.parentNode.PropertyDescriptorInfo.PropertyDescriptorCollection;
			else
				col = this.propertyDescriptorInfo.PropertyDescriptorCollection;

			this.ResetBoundNodeList( );

			this.isBandNodesCollection = true;

			BeforeDataNodesCollectionPopulatedEventArgs beforeDataPopulatedArgs
				= new BeforeDataNodesCollectionPopulatedEventArgs( this );
			this.Control.FireEvent( TreeEventIds.BeforeDataNodesCollectionPopulated, 
				beforeDataPopulatedArgs );

			UltraTreeColumnSet columnSet = this.GetParentDataColumnSet( );
			
			this.InitializeDataList( );

			// See if the column set contains any columns that are chaptered.
			//
			if ( null != columnSet )
			{
				ArrayList chapteredColumns = new ArrayList();

				// Enumerate all the columns
				foreach( UltraTreeNodeColumn column in columnSet.Columns )
				{
					// We only want chaptered columns that are visible
					//
					if(column.IsChaptered &&
						column.Visible)
					{
						foreach( String propertyDescName in chapteredColumnNames )
						{
							if(String.Compare(propertyDescName, column.Key) == 0)
							{
								chapteredColumns.Add(propertyDescName);
								break;
							}
						}
					}
				}

				// There are no chaptered columns
				//
				if( chapteredColumns.Count == 0 )
					return;

				chapteredColumnNames = new String[chapteredColumns.Count];
				
				chapteredColumns.CopyTo( chapteredColumnNames );
			}

			// Create a band node for each chaptered column name.
			//
            foreach (String propertyDescName in chapteredColumnNames)
            {
                UltraTreeNode bandNode = null;

                // Keep track of whether we used a cached node or not.
                // 
                bool isBandNodeAlreadyCreated = false;
                if (null != this.cachedNodes)
                {
                    if (this.cachedNodes.TryGetValue(propertyDescName, out bandNode))
                        isBandNodeAlreadyCreated = true;
                }
                if (null == bandNode)
                    bandNode = new UltraTreeNode(this.owningControl, this.parentNode, null, propertyDescName);

                // A reused cached band node is marked and rebound just like a new one. The event
                // reports which case applied.
                bandNode.isBandNode = true;
                
                PropertyDescriptor propertyDesc = col.Find( propertyDescName, true );
                PropertyDescriptorInfo descriptorInfo = Control.PropertyDescriptorManager.GetPropDescWrapper( propertyDesc );

                bandNode.listObject = null;

                // Set the property info
                //
                bandNode.PropertyDescriptorInfo = descriptorInfo;

                // Add the node
                //
                this.BoundNodeList.Add( bandNode );

                this.InsertNodeHelper( this.List.Count, bandNode, false );

                if (bandNode.HasNodesCollectionBeenCreated)
                {
                    bandNode.Nodes.SetBoundNodesDirty(true, true);
                }

                InitializeDataNodeEventArgs e = new InitializeDataNodeEventArgs(bandNode, isBandNodeAlreadyCreated);
                this.Control.FireEvent(TreeEventIds.InitializeDataNode, e);
            }

            AfterDataNodesCollectionPopulatedEventArgs afterDataPopulatedArgs
				= new AfterDataNodesCollectionPopulatedEventArgs( this );
			this.Control.FireEvent( TreeEventIds.AfterDataNodesCollectionPopulated, 
				afterDataPopulatedArgs );
		}

		/// <summary>
		/// Populates the data nodes collection based off the binding list.
		/// </summary>
		private void PopulateBoundNodes( )
		{
			// Existing nodes are cached by row identity before clearing, so rows that are still
			// present keep their node objects.
			this.CacheBoundNodes( false );
			this.ClearHelper( false );

			if ( null == this.Control )
				return;

			this.isBandNodesCollection = false;
			
			if ( !this.IsBound )
				return;

			System.Windows.Forms.BindingManagerBase bindingManager = this.bindingInfo.BindingManager;

			PropertyDescriptorCollection col = DataBindingUtils.GetItemProperties( bindingInfo.BindingManager, new DataBindingUtils.ValuePropertyDescriptorCreator( this.GetItemPropertiesCreator ) );
			PropertyDescriptorInfo propWrapper = Control.PropertyDescriptorManager.GetPropDescWrapper( col );

			this.VerifyAutoGeneratedColumnSet( propWrapper );

			BeforeDataNodesCollectionPopulatedEventArgs beforeDataPopulatedArgs
				= new BeforeDataNodesCollectionPopulatedEventArgs( this );
			this.Control.FireEvent( TreeEventIds.BeforeDataNodesCollectionPopulated, 
				beforeDataPopulatedArgs );

			UltraTreeColumnSet columnSet = this.GetColumnSetResolved( true );

			// An empty list, no list, or a parent that is itself a placeholder row produces no
			// real nodes. At design time two placeholder nodes are shown instead.
			if ( null == this.dataList || 0 == this.dataList.Count ||
				null != this.ParentNode && this.ParentNode.listObject == UltraTree.dummyListObject )
			{
				// Show dummy nodes at design time.
				//
				if ( null != this.Control && this.Control.IsDesignMode )
				{
					for ( int i = 0; i < 2; i++ )
					{
						UltraTreeNode node = new UltraTreeNode( this.owningControl, this.parentNode );
						node.listObject = UltraTree.dummyListObject;
						node.PropertyDescriptorInfo = propWrapper;
						this.InsertNodeHelper( this.List.Count, node, false );
					}
				}

				return;
			}

			// We can either get ITypedList or IBindingList
			//
			bool hasTypedListInterface = null != this.dataList as System.ComponentModel.ITypedList;

            for (int i = 0; i < this.dataList.Count; i++)
            {
                Object listObject = this.dataList[i];
                UltraTreeNode node = null;

                // Reuse cached nodes where possible. Remove found or non-found nodes off the 
                // cached nodes collection.
                // 
                bool isNodeAlreadyCreated = false;
                if (null != this.cachedNodes)
                {
                    object critObj = TreeUtils.GetObjectForRowComparision(listObject);
                    bool found = this.cachedNodes.TryGetValue(critObj, out node);
                    // The cache entry is set to null whether it was found or not. Two list objects
                    // that compare equal therefore cannot both reuse the same cached node; the
                    // second one gets a new node.
                    this.cachedNodes[critObj] = null;
                    if (found)
                        isNodeAlreadyCreated = true;
                }

                if (null == node)
                {
                    node = new UltraTreeNode(this.owningControl, this.parentNode);
                }

                node.listObject = listObject;
                node.RefreshMetrics();

                // Without ITypedList, the properties are read from each row separately, so rows of
                // different shapes each get their own descriptors.
                if ( !hasTypedListInterface )
                {
                    // Create a new property wrapper
                    PropertyDescriptorCollection propertyDescs = GetItemProperties(listObject);
                    propWrapper = Control.PropertyDescriptorManager.GetPropDescWrapper(propertyDescs);
                }

                // Set the property info
                //
                node.PropertyDescriptorInfo = propWrapper;

                // Synchronize the bound nodes collection.
                //
                this.BoundNodeList.Add( node );

                this.InsertNodeHelper( this.List.Count, node, false );

                // A reused node's children are marked dirty so they rebind to the node's new list
                // object.
                if (node.HasNodesCollectionBeenCreated)
                {
                    node.Nodes.SetBoundNodesDirty(true, true);
                }

                InitializeDataNodeEventArgs e = new InitializeDataNodeEventArgs(node, isNodeAlreadyCreated);
                this.Control.FireEvent(TreeEventIds.InitializeDataNode, e);
            }

			UltraTreeColumnSet updatedColumnSet = this.ColumnSetResolved;
			// When the resolved column set sorts by columns, the column sort version is bumped so
			// the new nodes are sorted on next access.
			if ( null != updatedColumnSet && updatedColumnSet.HasSortedColumns && null != this.owningControl )
			{
				this.DirtyColumnSortVersion();
			}

			AfterDataNodesCollectionPopulatedEventArgs afterDataPopulatedArgs
				= new AfterDataNodesCollectionPopulatedEventArgs( this );
			this.Control.FireEvent( TreeEventIds.AfterDataNodesCollectionPopulated, 
				afterDataPopulatedArgs );
		}

		internal void RefreshShowBandNode( )
		{
			foreach ( UltraTreeNode node in this )
			{
				if ( node.HasNodesCollectionBeenCreated && node.BoundRootDescendantCount > 0 )
					node.Nodes.RefreshShowBandNode( );
			}

			if ( this.IsBoundRoot )
				this.ResetDataBinding( );
		}

		private void ResetDataBinding( )
		{
			// Cache the child nodes so they can be reused when the nodes are repopulated.
			//
			this.SetBoundNodesDirty( false, true );
			// Nodes are cached across the whole subtree before clearing, so unchanged rows get
			// their old nodes and expansion state back.
			this.CacheBoundNodes( true );

			this.ResetBindingManager( true );
			this.ResetDataList( true );

			// Clearing also resets the expanded state of the nodes.
			// 
			this.ClearHelper( false );

			this.SetBoundNodesDirty( true, true );

			if ( null != this.Control )
			{
				this.Control.EnsureTreeColumnSetsGenerated( false );
				this.Control.DirtyTreeElement( );
			}
		}

		internal void ResetBindingManager( bool recursive )
		{
			if ( recursive )
			{
				foreach ( UltraTreeNode node in this.List )
				{
					if ( node.HasNodesCollectionBeenCreated )
						node.Nodes.ResetBindingManager( true );
				}
			}

			if ( null != this.bindingInfoManager )
			{
				// Binding infos are released together with their manager, so the binding managers
				// are freed.
				this.bindingInfoManager.Dispose( );
				this.bindingInfoManager = null;
			}
			
			this.bindingInfo = null;
			this.propertyDescriptorInfo = null;

			if ( null != this.Control )
				this.Control.ResetPropertyDescriptorManager( );
		}

		/// <summary>
		/// Sets the boundNodeList member variable to null.
		/// </summary>
		internal void ResetBoundNodeList( )
		{
			this.ResetBoundNodeList( false );
		}

		/// <summary>
		/// Sets the boundNodeList member variable to null.
		/// </summary>
		internal void ResetBoundNodeList( bool recursive )
		{
			if ( recursive )
			{
				foreach ( UltraTreeNode node in this.List )
				{
					if ( node.HasNodesCollectionBeenCreated )
						node.Nodes.ResetBoundNodeList( true );
				}
			}

			this.boundNodeList = null;
		}

		internal void ResetDataList( bool recursive )
		{
			if ( recursive )
			{
				foreach ( UltraTreeNode node in this.List )
				{
					if ( node.HasNodesCollectionBeenCreated )
						node.Nodes.ResetDataList( true );
				}
			}

			IBindingList bindingList = this.dataList as IBindingList;

			// The handler is removed from the same list it was added to, before the reference is
			// dropped.
			if ( null != bindingList )
				bindingList.ListChanged -= new ListChangedEventHandler( this.dataList_ListChanged );

			// Also clear out the bound node list.
			// 
			this.ResetBoundNodeList( );

			this.dataList = null;
		}

		/// <summary>
		/// Marks a node collection to synchronize with the binding list. 
		/// </summary>
		internal void SetBoundNodesDirty( bool dirty, bool recursive )
		{
			if ( recursive )
			{
				foreach ( UltraTreeNode node in this.List )
				{
					if ( node.HasNodesCollectionBeenCreated )
						node.Nodes.SetBoundNodesDirty( dirty, true );
				}
			}
			
			this.boundNodesDirty = dirty;
			this.isBandNodesCollection = false;
		}
	
		internal void SetDataBindingHelper( object dataSource, string dataMember, bool forceUpdate )
		{
			// Only the binding root may change the binding. A collection bound through its parent
			// throws.
			if ( this.IsBound && !this.IsBoundRoot )
				throw new InvalidOperationException( SR.GetString( "LE_Exception_55" ) );
				
			// The new source counts as changed when it is non-null and differs from the current
			// one, or when it is null and the current one is not. Setting null over null, or the
			// same object again, leaves dataSourceChanged false.
			bool dataSourceChanged = null == dataSource || dataSource.Equals( this.dataSource ) 
				? ( null != this.dataSource && !this.dataSource.Equals( dataSource ) ) : true;

			// Clear the user set DataMember when it no longer applies to the new data source.
			// 
			if ( Utilities.IsDataMemberChangeRequired( this.Control, dataSource, dataMember ) )
				this.dataMember = string.Empty;			

			bool dataMemberChanged = dataMember != this.DataMember;

			if ( ! forceUpdate && ! dataSourceChanged && ! dataMemberChanged )
				return;

			if ( ! forceUpdate && null != this.Control && ! this.Control.Initializing )
			{
				DataSourceEventArgs args = new DataSourceEventArgs( dataSource, dataMember );
				this.Control.OnBeforeDataSourceChanged( args );
			}

			this.boundNodesDirty = true;

			if ( dataSourceChanged )
			{
				if ( this.dataSource is IComponent )
					( (IComponent)this.dataSource ).Disposed -= new EventHandler( DataSource_Dispose );

				this.dataSource = dataSource;

				if ( this.dataSource is IComponent )
					( (IComponent)this.dataSource ).Disposed += new EventHandler( DataSource_Dispose );
			}
			
			if ( dataMemberChanged )
				this.dataMember = dataMember;

			// We don't want to run any dirtying code if we are still initializing. Instead we
			// always verify the bound nodes in EndInit.
			//
			if ( this.Control.Initializing )
				return;

			if ( dataSourceChanged )
			{
				// A newly set source counts toward the bound-root descendants of the ancestors.
				// Clearing the source removes that count and tears down the binding.
				if ( null != this.DataSource )
				{
					this.IncrementBoundRootDescendantCount( );
				}
				else 
				{
                    this.DecrementBoundRootDescendantCount();
                    this.ResetDataBinding();
				}
			}

			if ( null == this.parentNode && null != this.Control && this.Control.IsDesignMode )
				System.ComponentModel.TypeDescriptor.Refresh( this.Control ); 

			if ( dataSourceChanged )
				this.NotifyPropChange( PropertyIds.DataSource );

			if ( dataMemberChanged )
				this.NotifyPropChange( PropertyIds.DataMember );

			this.VerifyBoundNodes( );
			this.Control.EnsureTreeColumnSetsGenerated( false );
		}

		internal void SetBindingManagerPosition( UltraTreeNode newActiveNode )
		{
			if ( null == this.Control || null == this.bindingInfo || null == this.bindingInfo.BindingManager )
				return;

			if ( !this.Control.SynchronizeCurrencyManager )
				return;

			// The previous flag value is saved and restored in finally. Nested calls up the parent
			// chain therefore leave the flag set until the outermost call returns, and it is reset
			// even if setting Position throws.
			bool wasInSetBindingManagerPosition = this.Control.inSetBindingManagerPosition;
			this.Control.inSetBindingManagerPosition = true;
            try
            {
                if (this.IsBoundRoot || this.IsChildOfBoundRootBandNode)
                {
                    // IndexOf returns -1 for a node that is not in the bound list, and that value
                    // is passed on to the binding manager's Position.
                    this.bindingInfo.BindingManager.Position = this.BoundNodeList.IndexOf(newActiveNode);
                }
                else
                {
                    UltraTreeNode parentNode = this.ParentNode;
                    if (this.ParentNode.isBandNode)
                        parentNode = parentNode.Parent;

                    // The parent row's binding manager is positioned first, so that this
                    // collection's binding manager refers to the child list of the right parent
                    // row before its own position is set.
                    parentNode.ParentNodesCollection.SetBindingManagerPosition(parentNode);
                    this.bindingInfo.BindingManager.Position = this.BoundNodeList.IndexOf(newActiveNode);
                }
            }
            finally
            {
                this.Control.inSetBindingManagerPosition = wasInSetBindingManagerPosition;
            }
		}

		/// <summary>
		/// Helper function that determines whether the band nodes should be generated
		/// off the columns.
		/// </summary>
		/// <returns>True if bands nodes should be generated off the columns.</returns>
		private bool ShouldChildrenBeBandNodes( PropertyDescriptorInfo propsWrapper )
		{
			ShowBandNodes showBandNodes = this.Control.ShowBandNodes;

			// Are we binding off a datasource or off a parent node?
			//
			if ( ! this.IsBoundRoot )
			{
				// Children of a band node are always data nodes. Otherwise band nodes appear when
				// ShowBandNodes is Always, or when more than one chaptered property is visible.
				if(this.parentNode.isBandNode)
					return false;

				if( showBandNodes == ShowBandNodes.Always )
					return true;

				return propsWrapper.GetChapteredPropertyDescriptorNames( this.GetParentDataColumnSet() ).Length > 1;
			}
			else
			{
				// At the root, band nodes are used only when every property is chaptered.
				return !TreeUtils.HasNonChapteredColumns( propsWrapper.PropertyDescriptorCollection );
			}
		}

		/// <summary>
		/// Helper function that analizes a column set to see if it holds enough information
		/// to display the nodes. If not we generate one based on the property descriptors
		/// information.
		/// </summary>
		private void VerifyAutoGeneratedColumnSet( PropertyDescriptorInfo propWrapper )
		{
			// Check whether this particular collection has a column set of its own, not
			// the root column set.
			//
			UltraTreeColumnSet columnSet = this.GetColumnSetResolved( false );
			
			// A column set is generated only when this collection has no column set of its own,
			// ignoring the root one. Its key is the data member, so later lookups find it.
			if( this.Control.ColumnSettings.AutoGenerateColumnSets && null == columnSet )
			{
				UltraTreeColumnSet newColumnSet = TreeUtils.GenerateColumnSet( propWrapper.PropertyDescriptorCollection );

				// Set the key to the data member
				//
				newColumnSet.Key = this.dataMember;
				
				this.Control.ColumnSettings.ColumnSets.Add( newColumnSet );

				ColumnSetGeneratedEventArgs e = new ColumnSetGeneratedEventArgs( newColumnSet );
				this.Control.FireEvent( TreeEventIds.ColumnSetGenerated, e );
			}
		}

		internal void VerifyBoundNodes( )
		{
			// Avoid infinite recursion that can occur due to code that needs to access the bound nodes.
			//
			if ( this.inVerifyBoundNodes )
				return;

			if ( null == this.Control || this.Control.Initializing )
				return;

			UltraTreeColumnSet parentDataColSet = null;

			if( !this.boundNodesDirty )
			{
				// When the collection is not dirty, a repopulation is triggered only by a new
				// control column structure version, and then only if the parent data column set
				// was swapped or its list column version moved.
				if ( this.lastColumnStructureVersion == this.Control.ColumnStructureVersion )
					return;

				this.lastColumnStructureVersion = this.Control.ColumnStructureVersion;

				parentDataColSet = this.GetParentDataColumnSet();

				if ( this.lastParentColumnSet != parentDataColSet )
				{
					this.boundNodesDirty = true;

					this.lastParentColumnSet = parentDataColSet;

					if ( null != parentDataColSet )
						this.lastListColumnVersion = parentDataColSet.ListColumnsVersion;
					else
						this.lastListColumnVersion = 0; 
				}
				else if ( null == parentDataColSet )
				{
					this.lastListColumnVersion = 0; 
				}
				else if ( parentDataColSet.ListColumnsVersion != this.lastListColumnVersion )
				{
					// The list column version has changed so dirty the bound nodes.
					//
					this.boundNodesDirty = true;

					this.lastListColumnVersion = parentDataColSet.ListColumnsVersion;
				}

				if ( !this.boundNodesDirty )
					return;
			}

			UltraTree tempControl = this.Control;
			bool preventPropChangeNotification = this.Control.preventPropChangeNotification;

			try
			{
				// The reentrancy flag must be set before anything below reads Count, an indexer or
				// IsBound. Each of those calls VerifyBoundNodes again.
				this.inVerifyBoundNodes = true;
				this.Control.InternalDesignerChangeNotificationsDisabled = true;

				// At design time populate the nodes without property change notifications.
				// 
				if ( this.Control.IsDesignMode )
					this.Control.preventPropChangeNotification = true;

				// Initialize the binding manager
				//
				if ( null != this.DataSource )
					this.InitializeBindingManager( );

				PropertyDescriptorInfo propsWrapper = this.GetParentPropertyDescriptorInfo( );
				// A band child collection may have no parent descriptors. In that case nothing is
				// populated, and the finally block still clears the flags.
				if( null == propsWrapper ) // can be null for band child collections.
					return;

				string[] chapteredColumnNames = propsWrapper.GetChapteredPropertyDescriptorNames();

				bool shouldNodesBeBandNodes = this.ShouldChildrenBeBandNodes( propsWrapper );

				if ( shouldNodesBeBandNodes )
				{
					this.PopulateBandNodes( chapteredColumnNames );
				}
				else // need to populate the data nodes
				{
					parentDataColSet = this.GetParentDataColumnSet();

					this.lastParentColumnSet = parentDataColSet;

                    if ( null != parentDataColSet )
                    {
                        this.lastListColumnVersion = parentDataColSet.ListColumnsVersion;

                        // If there is no way to determine the chapter value off the visible columns of
                        // the column set, do not bind.
                        //
                        chapteredColumnNames = propsWrapper.GetChapteredPropertyDescriptorNames(parentDataColSet);
                        string role = chapteredColumnNames.Length == 0 ? 
                            null : chapteredColumnNames[0];
                        int index = parentDataColSet.Columns.IndexOf(role);
                        // The data nodes are cleared when the first chaptered property has no
                        // visible chaptered column in the parent's column set.
                        if(!(index >= 0))
                        {
                            this.ClearHelper(false);
                            return;
                        }

                        UltraTreeNodeColumn column = parentDataColSet.Columns[index];

                        if (!column.IsChaptered || !column.Visible)
                        {
                            this.ClearHelper(false);
                            return;
                        }
                    }
					else
					{
						this.lastListColumnVersion = 0; 
					}

					this.InitializeDataList( );

					if ( null == this.dataSource )
						this.InitializeBindingManager( );

					// Populate the node.
					//
					this.PopulateBoundNodes( );
				}
            }
            finally
            {
                // This always runs, even on the early returns above. It drops the reuse cache,
                // clears the dirty and reentrancy flags, and restores the designer and
                // property-change settings. The settings are restored on the saved control,
                // because this.Control may have changed during population.
                this.ResetCachedNodes();
                this.boundNodesDirty = false;
                this.inVerifyBoundNodes = false;
                tempControl.InternalDesignerChangeNotificationsDisabled = false;

                if (tempControl.IsDesignMode)
                    tempControl.preventPropChangeNotification = preventPropChangeNotification;
            }
        }

		internal bool IsVerifyBoundNodesInProgress
		{
			get
			{
				return this.inVerifyBoundNodes;
			}
		}

		private void VerifyCanAdd( )
		{
			// Synchronize the list if the data source is set
			//
			this.VerifyBoundNodes();
			
			// Cannot add to a collection if it is sync'ed to a data source
			//
			if( this.IsBound )
				throw new InvalidOperationException(SR.GetString("LE_Exception_50"));
		}

		private void VerifyCanClear( )
		{
			this.VerifyBoundNodes();

			if( this.IsBound )
				throw new InvalidOperationException(SR.GetString("LE_Exception_49"));
		}

		private void VerifyCanRemove( )
		{
			this.VerifyBoundNodes();

			if( this.IsBound )
				throw new InvalidOperationException(SR.GetString("LE_Exception_51"));
		}

		private void dataList_ListChanged( object sender, ListChangedEventArgs e )
		{
			ListChangedType lct = e.ListChangedType;

			switch ( lct )
			{
				case ListChangedType.Reset:
					this.dataList_Reset( e );
					break;
				case ListChangedType.ItemAdded:
					this.dataList_ItemAdded( e );
					break;
				case ListChangedType.ItemDeleted:
					this.dataList_ItemDeleted( e );
					break;
				case ListChangedType.ItemMoved:
					this.dataList_ItemMoved( e );
					break;
				case ListChangedType.ItemChanged:
					this.dataList_ItemChanged( e );
					break;
				case ListChangedType.PropertyDescriptorAdded:
					this.dataList_PropertyDescriptorAdded( e );
					break;
				case ListChangedType.PropertyDescriptorDeleted:
					this.dataList_PropertyDescriptorDeleted( e );
					break;
				case ListChangedType.PropertyDescriptorChanged:
					this.dataList_PropertyDescriptorChanged( e );
					break;
				default:
					break;
			}
		}

		private void dataList_ItemAdded( ListChangedEventArgs e )
		{
			if ( this.boundNodesDirty )
				return;

			// If the node list already has as many nodes as the data list, the notification
			// is really a change of an existing item.
			//
			if ( ( null == this.boundNodeList ? 0 : this.boundNodeList.Count ) >= ( null == this.dataList ? 0 : this.dataList.Count ) )
			{
				this.dataList_ItemChanged( e );
				return;
			}

			// A missing binding is set up before the new row's descriptors are read from the
			// binding manager.
			if ( !this.IsBound )
				this.InitializeBindingManager( );

			// Populate the new node
			Object newObj = this.dataList[e.NewIndex];

			UltraTreeNode node = new UltraTreeNode( this.owningControl, this.parentNode );
			node.listObject = newObj;

			this.BumpDataListVersion( );

            PropertyDescriptorCollection cols = null;

			if ( this.dataList is System.ComponentModel.ITypedList )
				cols = DataBindingUtils.GetItemProperties( bindingInfo.BindingManager, new DataBindingUtils.ValuePropertyDescriptorCreator( this.GetItemPropertiesCreator ) );
			else
				cols = this.GetItemProperties(newObj);
			
			// Create a new property wrapper
			PropertyDescriptorInfo propWrapper = Control.PropertyDescriptorManager.GetPropDescWrapper(cols);
			// Set the property info
			//
			node.PropertyDescriptorInfo = propWrapper;

			// The bound list follows the data list position. With sorting on, the display position
			// is left to the next sort.
			this.BoundNodeList.Insert( e.NewIndex, node );

			// In case of sorted nodes, simply add the node to the end because it is going to be sorted either way.
			// 
			if ( this.IsSorted )
				this.InsertNodeHelper( this.List.Count, node, false );
			else
				this.InsertNodeHelper( e.NewIndex, node, false );

			if (null != this.Control )
			{
				InitializeDataNodeEventArgs eventArgs = new InitializeDataNodeEventArgs( node, false );
				this.Control.FireEvent( TreeEventIds.InitializeDataNode, eventArgs );
			}
		}

		private void dataList_ItemChanged( ListChangedEventArgs e )
		{
			if ( this.boundNodesDirty )
				return;

			UltraTreeNode node = GetNodeFromListIndex( e.NewIndex );

			if ( null == node )
				return;

			// The data list version changes only when a different object now occupies the slot. An
			// in-place edit only dirties the node's size and element.
			if(this.dataList[e.NewIndex] != node.ListObject)
			{
				this.BumpDataListVersion( );
			}

			// Just dirty this node
			//
			node.RecalcSize = true;

			if (null != this.Control )
			{
				InitializeDataNodeEventArgs eventArgs = new InitializeDataNodeEventArgs( node, true );
				this.Control.FireEvent( TreeEventIds.InitializeDataNode, eventArgs );
			}

			// Dirty the associated element.
			// 
			UIElement nodeElem = node.UIElement;
			if ( null == nodeElem )
				return;

			UIElement clientAreaElem = nodeElem.GetAncestor( typeof( NodeClientAreaUIElement ) );
			if ( null == clientAreaElem )
				return;

			clientAreaElem.DirtyChildElements( );
		}

		private void dataList_ItemDeleted( ListChangedEventArgs e )
		{
			if ( this.boundNodesDirty )
				return;

			// A deletion is acted on only while the bound node list is longer than the data list.
			// This way a second notification for the same row, once the counts match, removes
			// nothing more.
			if ( ( null == this.boundNodeList ? 0 : this.boundNodeList.Count ) <= ( null == this.dataList ? 0 : this.dataList.Count ) )
				return;

			UltraTreeNode node = GetNodeFromListIndex( e.NewIndex );

			if ( null == node )
				return;

			// Remove the node from the bound list and the nodes collection and dispose of it.
			//
			BoundNodeList.Remove( node );

			// verifyBound is false because bound collections refuse normal removal.
			this.Remove( node, false );

			node.Dispose( );

			this.BumpDataListVersion( );
		}

		private void dataList_ItemMoved( ListChangedEventArgs e )
		{
			if ( this.boundNodesDirty )
				return;

			int oldIndex = e.OldIndex;
			int newIndex = e.NewIndex;

			int boundNodeListCount;
			if ( null != this.boundNodeList )
				boundNodeListCount = this.boundNodeList.Count;
			else
				boundNodeListCount = 0;

			// Both indices must fall inside the bound node list. The entry is moved only when the
			// node still reports the old list index. Out-of-range indices with mismatched counts
			// fall back to a full reset.
			if ( oldIndex >= 0 && oldIndex < boundNodeListCount && newIndex >= 0 && newIndex < boundNodeListCount )
			{
				UltraTreeNode node = (UltraTreeNode)this.boundNodeList[oldIndex];

				// Only update if the indecies match
				//
				if ( null == node || node.ListIndex == oldIndex )
				{
					// The entry is removed first and then inserted, so newIndex refers to
					// positions after the removal. Moving 1 to 3 in [a,b,c,d] gives [a,c,d,b].
					this.boundNodeList.RemoveAt(oldIndex);
					this.boundNodeList.Insert( newIndex, node );
				}

				return;
			}
			else if ( null != this.boundNodeList && null != this.dataList && boundNodeListCount != this.dataList.Count )
			{
				this.dataList_Reset( e );
			}
		}

		private void dataList_PropertyDescriptorAdded( ListChangedEventArgs e )
		{
			if ( null != this.Control && null != this.Control.ColumnSettings && this.Control.ColumnSettings.AutoGenerateColumnSets && ! this.IsBandNodesCollection )
			{
				UltraTreeColumnSet columnSet = this.GetColumnSetResolved( false );

				// If the column set is null, then when the bound nodes are regenerated below, the column 
				// set will be created based off the property descriptors.
				// 
				if ( null != columnSet )
				{
					PropertyDescriptorInfo oldPropertyDescriptorInfo = this.propertyDescriptorInfo;

					this.InitializePropertyDescriptorInfo( );

					PropertyDescriptorInfo currentPropertyDescriptorInfo = this.propertyDescriptorInfo;

					// Property descriptors that are new since the last snapshot become added
					// columns, unless a column with that name already exists.
					PropertyDescriptor[] diffPropDescs = PropertyDescriptorInfo.FindDifferentPropertyDescriptors( currentPropertyDescriptorInfo, oldPropertyDescriptorInfo );

					if ( null != diffPropDescs )
					{
						foreach ( PropertyDescriptor pd in diffPropDescs )
						{
							if ( !columnSet.Columns.Exists( pd.Name ) )
							{
								UltraTreeNodeColumn newColumn = TreeUtils.GenerateColumn( pd );

								columnSet.Columns.Add( newColumn );
							}
						}
					}
				}
			}

			if ( ! this.IsBandNodesCollection )
				this.ResetDataBinding( );
		}

		private void dataList_PropertyDescriptorChanged( ListChangedEventArgs e )
		{
			if ( null != this.Control && null != this.Control.ColumnSettings && this.Control.ColumnSettings.AutoGenerateColumnSets && ! this.IsBandNodesCollection )
			{
				UltraTreeColumnSet columnSet = this.GetColumnSetResolved( false );

				// If the column set is null, then when the bound nodes are regenerated below, the column 
				// set will be created based off the property descriptors.
				// 
				if ( null != columnSet )
				{
					PropertyDescriptorInfo oldPropertyDescriptorInfo = this.propertyDescriptorInfo;

					if ( null != oldPropertyDescriptorInfo )
					{
						// Renamed properties (property descriptors that have different name).
						//
						foreach ( PropertyDescriptor oldPD in oldPropertyDescriptorInfo.PropertyDescriptorCollection )
						{
							string originalPropName = (string)( oldPropertyDescriptorInfo.OriginalPropNames[ oldPD ] );

							// A renamed property is found by its original name, and that column is
							// regenerated from the new descriptor.
							if ( oldPD.Name != originalPropName )
							{
								int columnIdx = columnSet.Columns.IndexOf( originalPropName );
								if ( columnIdx >= 0 )
								{
									TreeUtils.GenerateColumn( oldPD, columnSet.Columns[ columnIdx ] );
								}
							}
						}
					}

					// Update the current property descriptor info object.
					//
					this.InitializePropertyDescriptorInfo( );

					PropertyDescriptorInfo newPropertyDescriptorInfo = this.propertyDescriptorInfo;

					PropertyDescriptor[] samePropDescs = PropertyDescriptorInfo.FindSamePropertyDescriptors( newPropertyDescriptorInfo, oldPropertyDescriptorInfo );

					if ( null != samePropDescs )
					{
						foreach ( PropertyDescriptor pd in samePropDescs )
						{
							int columnIdx = columnSet.Columns.IndexOf( pd.Name );
							if ( columnIdx >= 0 )
							{
								TreeUtils.GenerateColumn( pd, columnSet.Columns[ columnIdx ] );
							}
						}
					}
				}
			}
			
			this.ResetDataBinding( );
		}

		private void dataList_PropertyDescriptorDeleted( ListChangedEventArgs e )
		{
			if ( null != this.Control && null != this.Control.ColumnSettings && this.Control.ColumnSettings.AutoGenerateColumnSets && ! this.IsBandNodesCollection )
			{
				UltraTreeColumnSet columnSet = this.GetColumnSetResolved( false );

				// If the column set is null, then when the bound nodes are regenerated below, the column 
				// set will be created based off the property descriptors.
				// 
				if ( null != columnSet )
				{
					PropertyDescriptorInfo oldPropertyDescriptorInfo = this.propertyDescriptorInfo;

					this.InitializePropertyDescriptorInfo( );

					PropertyDescriptorInfo currentPropertyDescriptorInfo = this.propertyDescriptorInfo;
					
					// The argument order is the reverse of the add case: this yields properties
					// that were present before and are gone now. Their columns are removed.
					PropertyDescriptor[] diffPropDescs = PropertyDescriptorInfo.FindDifferentPropertyDescriptors( oldPropertyDescriptorInfo, currentPropertyDescriptorInfo );

					if ( null != diffPropDescs )
					{
						foreach ( PropertyDescriptor pd in diffPropDescs )
						{
							int index = columnSet.Columns.IndexOf( pd.Name );

							if ( index >= 0 )
							{
								UltraTreeNodeColumn columnToRemove =  columnSet.Columns[index];
																	   
								// Update the column set by removing the removed descriptor
								//
								columnSet.Columns.Remove( columnToRemove );
							}
						}
					}
				}
			}

			this.ResetDataBinding( );		
		}

        private void dataList_Reset(ListChangedEventArgs e)
        {
            this.ResetDataBinding();
        }

		#region IList Implementation

		object IList.this[int index]
		{
			get
			{
				this.VerifyBoundNodes( );
				this.VerifySortVersion( );

				return base.GetItem( index );
			}
			set
			{
				UltraTreeNode node = this.GetNodeFromObject( value );
				// The old node is removed before the new one is inserted, so the index refers to
				// the list without the old entry.
				this.RemoveAt( index );
				this.InsertNodeHelper( index, node, true );
			}
		}

		/// <summary>
		/// Indicates whether the collection has a fixed size.
		/// </summary>
		[LocalizedDescription( "LD_TreeNodesCollection_P_IsFixedSize" )]
		[LocalizedCategory( "LC_Data" )]
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Adds a node to the collection.
		/// </summary>
		public int Add( object value )
		{
			if ( !( value is UltraTreeNode ) )
				throw new ArgumentException( SR.GetString( "LER_Exception_2", new object[] { typeof( UltraTreeNode ).ToString( ) } ) );

			this.VerifyCanAdd( );

			// The collection adopts the parent node's control when the two differ, so that nodes
			// added here attach to the same control as their parent.
			if ( null != this.ParentNode && this.owningControl != this.ParentNode.Control )
				this.owningControl = this.ParentNode.Control;

			UltraTreeNode node = this.GetNodeFromObject( value );

			int index = this.AddNodeHelper( node, true, false );

			// AddNodeHelper already set the parent. It is set again after the node is in the list.
			if ( null != node )
				node.SetParent( this.parentNode );

			return index;
		}

		/// <summary>
		/// Adds a node to the collection.
		/// </summary>
		public int Add( UltraTreeNode node )
		{
			return this.Add( (object)node );
		}

		void IList.Remove( object value )
		{
			this.Remove( this.GetNodeFromObject( value ) );
		}

		/// <summary>
		/// Removes the node at the specified index.
		/// </summary>
		public void RemoveAt( int index )
		{
			// This reads through the indexer, which verifies bound nodes and the sort, so the
			// index refers to the sorted order.
			this.Remove( this[index] );
		}

		private UltraTreeNode GetNodeFromObject( object value )
		{
			UltraTreeNode node = value as UltraTreeNode;

			if ( null == node )
				throw new ArgumentException( SR.GetString( "LE_V3_Exception_43" ) );

			if ( null == node.Control )
				node.InitControl( this.owningControl );

			return node;
		}

		/// <summary>
		/// Inserts a node at the specified index.
		/// </summary>
		public void Insert( int index, object value )
		{
			this.VerifyCanAdd( );

			this.InsertNodeHelper( index, this.GetNodeFromObject( value ), true );
		}

		#endregion // IList Implementation

		internal void InitControl( UltraTree control )
		{
			if ( null != this.overrideObj )
				this.Override.InitControl( control );

			this.owningControl = control;

			foreach ( UltraTreeNode node in this )
			{
				node.InitControl( control );

				if ( null == this.parentNode )
				{
					this.initialCapacity = Math.Max( this.initialCapacity, 50 );
					this.SetLevelAndVerifyDescendantLevels( node );
				}
			}
		}

		/// <summary>
		/// Returns the node at the specified index.
		/// </summary>
		public UltraTreeNode this[int index]
		{
			get
			{
				this.VerifyBoundNodes( );
				this.VerifySortVersion( );

				return (UltraTreeNode)base.GetItem( index );
			}
			set
			{
				UltraTreeNode node = this.GetNodeFromObject( value );
				this.RemoveAt( index );
				this.InsertNodeHelper( index, node, true );
			}
		}

		/// <summary>
		/// Returns the node with the specified key.
		/// </summary>
		public UltraTreeNode this[string key]
		{
			get
			{
				this.VerifyBoundNodes( );
				this.VerifySortVersion( );

				return (UltraTreeNode)base.GetItem( key );
			}
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string ToString( )
		{
			return "";
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		/// <summary>
		/// Returns the tree control that owns this collection.
		/// </summary>
		[LocalizedDescription( "LD_TreeNodesCollection_P_Control" )]
		[LocalizedCategory( "LC_Data" )]
		public UltraTree Control
		{
			get
			{
				return this.owningControl;
			}
		}

		/// <summary>
		/// Adds a new node to the collection and activates it.
		/// </summary>
		public UltraTreeNode Add( )
		{
			this.VerifyCanAdd( );

			UltraTreeNode node = this.InternalAdd( );

			UltraTree control = this.Control;
			if ( null != control && !control.IsCellInEditMode )
				control.SetActiveNode( node, false );

			return node;
		}

		internal UltraTreeNode InternalAdd( )
		{
			UltraTreeNode node = new UltraTreeNode( this.owningControl, this.parentNode );

			this.AddNodeHelper( node, true, true );

			return node;
		}

		/// <summary>
		/// Adds a new node with the specified key to the collection.
		/// </summary>
		public UltraTreeNode Add( string key )
		{
			UltraTreeNode node = this.Add( key, key );

			return node;
		}

		/// <summary>
		/// Adds a new node with the specified key and text to the collection.
		/// </summary>
		public UltraTreeNode Add( string key, string text )
		{
			this.VerifyCanAdd( );

			this.ValidateKeyDoesNotExist( key );

			UltraTreeNode node = new UltraTreeNode( this.owningControl, this.parentNode, key, text );

			this.AddNodeHelper( node, true, true );

			return node;
		}

		internal int AddNodeHelper( UltraTreeNode node, bool notify, bool internallyCreatedNode )
		{
			node.SetParent( this.parentNode );

			if ( !internallyCreatedNode )
			{
				// A node with a key must be unique in the control. A node without a key that is
				// already in this collection is not added twice; its existing index is returned
				// instead.
				if ( node.Key.Length > 0 )
					this.ValidateKeyDoesNotExist( node.Key );
				else if ( this.Contains( node ) )
					return this.IndexOf( node );

				// Child keys are checked recursively too, so adding a subtree cannot bring in a
				// key that is already used elsewhere in the control.
				if ( node.HasNodes )
					this.ValidateChildKeysDontExist( node.Nodes );
			}

			if ( this.InsertSorted( node ) )
				return node.Index;

			return this.AddNodeToCollection( node, notify );
		}

		private int AddNodeToCollection( UltraTreeNode node, bool notify )
		{
			node.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			int index = this.InternalAdd( node );

			if ( notify )
				this.NotifyPropChange( PropertyIds.Nodes );

			// Any addition invalidates the column-based order. The next verification re-sorts.
			this.DirtyColumnSortVersion( );

			return index;
		}

		internal static void ValidateChildKeysDontExist( TreeNodesCollection nodes, UltraTree tree )
		{
			if ( null == nodes )
				return;

			foreach ( UltraTreeNode node in nodes )
			{
				tree.ValidateKeyDoesNotExist( node.Key );
				ValidateChildKeysDontExist( node.Nodes, tree );
			}
		}

		internal void ValidateChildKeysDontExist( TreeNodesCollection nodes )
		{
			if ( null == nodes )
				return;

			foreach ( UltraTreeNode node in nodes )
			{
				this.ValidateKeyDoesNotExist( node.Key );

				if ( node.HasNodes )
					this.ValidateChildKeysDontExist( node.Nodes );
			}
		}

		/// <summary>
		/// Inserts a new node at the specified index.
		/// </summary>
		public UltraTreeNode Insert( int index )
		{
			return this.Insert( index, "", "" );
		}

		/// <summary>
		/// Inserts a new node with the specified key at the specified index.
		/// </summary>
		public UltraTreeNode Insert( int index, string key )
		{
			return this.Insert( index, key, key );
		}

		/// <summary>
		/// Inserts a new node with the specified key and text at the specified index.
		/// </summary>
		public UltraTreeNode Insert( int index, string key, string text )
		{
			this.VerifyCanAdd( );

			UltraTreeNode node;

			if ( null != key && key.Length > 0 )
			{
				this.ValidateKeyDoesNotExist( key );
				node = new UltraTreeNode( this.owningControl, this.parentNode, key, null );
			}
			else
				node = new UltraTreeNode( this.owningControl, this.parentNode );

			if ( null != text && text.Length > 0 )
				node.Text = text;

			this.InsertNodeHelper( index, node, true );

			return node;
		}

		private void InsertNodeHelper( int index, UltraTreeNode node, bool notify )
		{
			node.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.InternalInsert( index, node );

			if ( notify )
				this.NotifyPropChange( PropertyIds.Nodes );
		}

		/// <summary>
		/// Removes all nodes from the collection.
		/// </summary>
		public void Clear( )
		{
			this.ClearHelper( true );
		}

		private void ClearHelper( bool validateBound )
		{
			UltraTree control = this.Control;

			// End any edit in progress.
			//
			if ( null != control )
			{
				UltraTreeNode activeNode = control.ActiveNode;

				// In cell edit mode an active node is assumed; the edit is ended without
				// committing (false) before the nodes go away.
				if ( control.IsCellInEditMode )
					activeNode.EndCellEdit( false );
				else if ( null != activeNode && activeNode.IsEditing )
					activeNode.EndEdit( false );
			}

			// Edits are ended even when the collection is empty. Only the removal work below is
			// skipped.
			if ( this.List.Count == 0 )
				return;

			if ( validateBound )
				this.VerifyCanClear( );

			if ( null != this.Control )
				this.Control.ResetNextNodeIndex( );

			if ( null != this.Control )
				this.Control.ClearActiveCellColumn( );

			if ( null != this.Control && this.Control.Nodes == this )
				this.Control.TreeNodeKeys.Clear( );

			if ( null != this.Control )
			{
				// Handlers are detached while the nodes are still in the list. For a child
				// collection, their keys are removed from the control. For the root collection,
				// the whole key table was cleared just above.
				for ( int i = 0; i < this.Count; i++ )
				{
					this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					if ( this.Control.Nodes != this )
						this.Control.RemoveNodeKey( this[i], true );
				}
			}

			// Remove the nodes of this collection from the selection.
			//
			if ( null != this.Control && this.Control.SelectedNodes.Count > 0 )
			{
				if ( this.Control.Nodes == this )
					this.Control.SelectedNodes.Clear( );
				else
				{
					// The selection is copied first because it is rebuilt from the nodes that do
					// not belong to this collection. A new selection is applied only if at least
					// one selected node was dropped.
					int count = this.Control.SelectedNodes.Count;
					UltraTreeNode[] selectedNodes = new UltraTreeNode[count];
					this.Control.SelectedNodes.CopyTo( selectedNodes, 0 );

					SelectedNodesCollection newSelection = new SelectedNodesCollection( true );
					bool selectionChanged = false;

					for ( int i = 0; i < count; i++ )
					{
						UltraTreeNode node = selectedNodes[i];

						if ( this.Contains( node ) )
							selectionChanged = true;
						else
							newSelection.InternalAdd( node );
					}

					if ( selectionChanged )
						this.Control.SelectNewSelection( newSelection );
				}
			}

			this.synchronizedCheckedNodes = null;
			this.synchronizedUncheckedNodes = null;
			this.synchronizedIndeterminateNodes = null;

			// The nodes are detached from this parent and the control before the list is cleared,
			// while they can still be enumerated.
			foreach ( UltraTreeNode node in this )
			{
				node.ResetParent( );
				node.ResetControl( );
			}

			this.InternalClear( );

			// Clearing the root collection leaves no top node.
			if ( null != this.Control && this.Control.Nodes == this )
				this.Control.TopNode = null;

			if ( null != this.Control )
				this.Control.VisibleNodesManager.MarkDirty( true, true );

			if ( null != this.Control && null == this.ParentNode )
				this.Control.UIElement.DirtyChildElements( );

			// No option button can stay checked in an empty collection.
			this.checkedOptionButtonIndex = -1;

			this.NotifyPropChange( PropertyIds.Nodes );
		}

		/// <summary>
		/// Removes the specified node from the collection.
		/// </summary>
		public void Remove( UltraTreeNode value )
		{
			this.Remove( value, true );
		}

		internal void Remove( UltraTreeNode value, bool verifyBound )
		{
			if ( null == value )
				return;

			UltraTree control = this.Control;

			// End any edit in progress on the node.
			//
			if ( null != control && value.IsActive )
			{
				UltraTreeNodeColumn activeCellColumn = control.ActiveCellColumn;

				// The cell edit is ended only if the active cell lies on this node. Otherwise a
				// node-level text edit is ended. Neither change is committed.
				if ( null != activeCellColumn && control.IsActiveCell( value, activeCellColumn ) && control.IsCellInEditMode )
					value.EndCellEdit( false );
				else if ( value.IsEditing )
					value.EndEdit( false );
			}

			if ( verifyBound )
				this.VerifyCanRemove( );

			value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( null != this.parentNode )
				this.parentNode.DecrementBoundRootDescendantCount( value.BoundRootDescendantCount );

			UltraTree nodeControl = value.Control;

			if ( null != nodeControl && value == nodeControl.ActiveNode )
			{
				// A replacement active node is chosen before the list removal, while the deleted
				// node still has neighbours to measure from.
				UltraTreeNode newActiveNode = nodeControl.GetNewActiveNodeAfterDeletion( value, false );

				if ( null != newActiveNode )
					nodeControl.ActiveNode = newActiveNode;

				nodeControl.ClearActiveCellColumn( );
			}

			this.InternalRemove( value );

			if ( null != nodeControl )
			{
				ScrollbarControl scrollbarControl = nodeControl.ScrollbarControl;
				scrollbarControl.SetVScrollbarDirty( true );

				// The scrollbar is marked dirty right away, but recalculation is deferred while
				// the control is updating.
				if ( !nodeControl.IsUpdating )
					scrollbarControl.RecalcVScroll( );

				// The key is removed again only if the control still lists it, so a node without a
				// key is skipped.
				if ( !string.IsNullOrEmpty( value.Key ) && nodeControl.TreeNodeKeys.Contains( value.Key ) )
					nodeControl.RemoveNodeKey( value, true );
			}

			this.NotifyPropChange( PropertyIds.Nodes, null );
		}

		/// <summary>
		/// Returns a type safe enumerator.
		/// </summary>
		public NodeEnumerator GetEnumerator( )
		{
			this.VerifySortVersion( );

			return new NodeEnumerator( this );
		}

		/// <summary>
		/// Indicates whether the collection is read-only.
		/// </summary>
		[LocalizedDescription( "LD_TreeNodesCollection_P_IsReadOnly" )]
		[LocalizedCategory( "LC_Data" )]
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		internal void CloneFrom( TreeNodesCollection treeNodesClone )
		{
			// Existing nodes are cleared only if present. Clones are added without notifications,
			// and the checked option index is copied as is.
			if ( this.Count > 0 )
				this.Clear( );

			this.Tag = treeNodesClone.Tag;

			if ( treeNodesClone.Count == 0 )
				return;

			for ( int i = 0; i < treeNodesClone.Count; i++ )
			{
				UltraTreeNode node = (UltraTreeNode)treeNodesClone[i].Clone( );
				this.AddNodeToCollection( node, false );
			}

			if ( treeNodesClone.HasOverride )
				this.Override.CloneFrom( treeNodesClone.Override );

			this.checkedOptionButtonIndex = treeNodesClone.checkedOptionButtonIndex;
		}

		internal void InternalSetOwningControl( UltraTree owningControl, UltraTreeNode treeNode )
		{
			UltraTree oldControl = this.owningControl;

			if ( null != this.overrideObj )
				this.Override.InitControl( owningControl );

			this.owningControl = owningControl;
			this.parentNode = treeNode;

			// GetNodeWithoutVerification reads the raw list, so that changing the owner does not
			// trigger a bound repopulation or a sort halfway through.
			for ( int i = 0; i < this.ListCount; i++ )
				this.GetNodeWithoutVerification( i ).InternalSetOwningControl( owningControl, treeNode );

			// When the control changes, the data binding has to be reestablished.
			//
			if ( this.owningControl != oldControl )
			{
				if ( this.dataSource is IComponent )
					( (IComponent)this.dataSource ).Disposed -= new EventHandler( DataSource_Dispose );

				this.ResetBindingManager( false );
				this.ResetDataList( false );
				this.boundNodesDirty = true;
			}
		}

		internal int InternalAdd( UltraTreeNode node )
		{
			// A node already attached to a different control is rejected. A node with no control
			// yet is accepted and attached here.
			if ( null != node.Control && node.Control != this.Control )
				throw new Exception( SR.GetString( "LER_Exception_CantAddNodeThatBelongsToDifferentControl" ) );

			if ( null != this.Control )
				this.Control.AddNodeKey( node, true );

			this.SetLevelAndVerifyDescendantLevels( node );

			int index = this.List.Add( node );

			node.OnReAddedToCollection( this );
			node.InitializeIndex( index );

			if ( null != this.Control )
			{
				this.Control.VisibleNodesManager.MarkDirty( true, true );

				if ( null != this.Control.UIElement )
					this.Control.UIElement.DirtyChildElements( true );
			}

			UltraTreeNode parentNode = this.ParentNode;

			node.GetNodeStyleResolved( true );

			// The parent's check box is re-evaluated only when both the parent and the new child
			// use synchronized check boxes. Listeners receive the nodes whose state changed.
			if ( null != parentNode && parentNode.IsSynchronizedCheckBox && node.IsSynchronizedCheckBox )
			{
				HashSet<UltraTreeNode> affectedNodes = new HashSet<UltraTreeNode>( );
				node.VerifyParentNodeCheckBoxSynchronization( affectedNodes );
				this.FireAfterCheckSynchronization( affectedNodes );
			}

			return index;
		}

		internal void InternalInsert( int index, UltraTreeNode node )
		{
			if ( null != node.Control && node.Control != this.Control )
				throw new Exception( SR.GetString( "LER_Exception_CantAddNodeThatBelongsToDifferentControl" ) );

			// The second argument is false for bound collections. It controls how the key is
			// registered for nodes created from data.
			if ( null != this.Control )
				this.Control.AddNodeKey( node, !this.IsBound );

			node.SetParent( this.parentNode );
			// The parent and owning control are set before levels are computed, because
			// SetLevelAndVerifyDescendantLevels reads node.Parent.
			node.InternalSetOwningControl( this.Control, this.parentNode );

			this.SetLevelAndVerifyDescendantLevels( node );

			base.InternalInsert( index, node );

			node.InitializeIndex( index );

			if ( null != this.Control )
			{
				this.Control.VisibleNodesManager.MarkDirty( true, true );

				if ( null != this.Control.UIElement )
					this.Control.UIElement.DirtyChildElements( true );
			}
		}

		internal void InternalRemove( UltraTreeNode node )
		{
			// The index is captured before removal. After the base removal, the node's Index no
			// longer reflects its old slot, and the option-button adjustment below needs that
			// slot.
			int index = node.Index;

			// Only a node whose ParentNodesCollection is this collection may be removed here.
			if ( node.ParentNodesCollection != this )
				throw new Exception( SR.GetString( "LE_Exception_TreeNodesCollection_CannotRemoveNodeFromOtherCollection" ) );

			if ( null != this.Control )
				this.Control.RemoveNodeKey( node, true );

			base.InternalRemove( node );

			// If the removed node was the top node, move the top node to the next visible node.
			//
			if ( null != this.Control && node == this.Control.TopNode )
			{
				UltraTreeNode nextVisibleNode = node.GetNextVisibleNode( true );

				if ( null != nextVisibleNode )
				{
					this.Control.TopNode = nextVisibleNode;

					// When a root node that was the top node is replaced by the first visible
					// node, the vertical scroll is reset to 0. This keeps the scroll position
					// aligned with the first row.
					if ( null == node.Parent && this.Control.VisibleNodesArray.Count > 0 
						&& nextVisibleNode == this.Control.VisibleNodesArray[0] 
						&& this.Control.IsVerticalScrollShown )
					{
						this.Control.ScrollbarControl.VerticalScroll.Value = 0;
					}
				}
			}

			UltraTree control = this.Control;

			if ( null != control )
			{
				// Remove the node from the selection.
				//
				if ( control.SelectedNodes.Contains( node ) )
				{
					SelectedNodesCollection selectedNodes = control.SelectedNodes;
					SelectedNodesCollection newSelection = new SelectedNodesCollection( true );

					for ( int i = 0; i < selectedNodes.Count; i++ )
					{
						UltraTreeNode selectedNode = selectedNodes[i];

						if ( selectedNode != node )
							newSelection.InternalAdd( selectedNode );
					}

					control.SelectNewSelection( newSelection );
				}

				// Once the root collection is empty, no active node can remain.
				if ( control.Nodes.Count == 0 )
					control.ActiveNode = null;
			}

			// This keeps the checked option button index pointing at the same node after a
			// removal. If index 3 is checked and node 1 is removed, it becomes 2. If node 3 itself
			// is removed, nothing is checked any more (-1). Removing a node after it leaves the
			// index unchanged.
			if ( this.checkedOptionButtonIndex == index )
				this.checkedOptionButtonIndex = -1;
			else if ( this.checkedOptionButtonIndex != -1 && this.checkedOptionButtonIndex > index )
				this.checkedOptionButtonIndex--;

			// The removed node leaves the synchronized sets before the parent is re-verified.
			// Otherwise the parent would still count it.
			this.UpdateSynchronizedNodeCheckStateOnRemove( node );

			HashSet<UltraTreeNode> affectedNodes = new HashSet<UltraTreeNode>( );
			node.VerifyParentNodeCheckBoxSynchronization( affectedNodes );
			this.FireAfterCheckSynchronization( affectedNodes );

			if ( null != this.owningControl )
			{
				this.owningControl.VisibleNodesManager.Remove( node );
				this.owningControl.UIElement.DirtyChildElements( true );
			}

			// A removed subtree stops following its data. Its binding managers and list change
			// handlers are released recursively.
			if ( node.HasNodesCollectionBeenCreated )
			{
				node.Nodes.SetBoundNodesDirty( false, true );
				node.Nodes.ResetBindingManager( true );
				node.Nodes.ResetDataList( true );
			}

			// The control and parent are reset last. Every step above still needs node.Control and
			// node.Parent.
			node.ResetControl( );
			node.ResetParent( );
		}

		internal UltraTreeNode GetNextVisibleNode( int nodeNumber )
		{
			for ( int i = nodeNumber; i < this.Count; i++ )
			{
				if ( this[i].VisibleResolved )
					return this[i];
			}

			if ( null != this.parentNode )
			{
				if ( null == this.parentNode.Parent )
					return this.Control.Nodes.GetNextVisibleNode( this.parentNode.Index + 1 );

				return this.parentNode.Parent.Nodes.GetNextVisibleNode( this.parentNode.Index + 1 );
			}

			return null;
		}

		internal UltraTreeNode LastVisibleNode
		{
			get
			{
				for ( int i = this.Count - 1; i >= 0; i-- )
				{
					if ( this[i].VisibleResolved )
						return this[i];
				}

				return null;
			}
		}

		/// <summary>
		/// Returns the node that owns this collection, or null for the root collection.
		/// </summary>
		public UltraTreeNode ParentNode
		{
			get
			{
				return this.parentNode;
			}
		}

		internal int CheckedOptionButtonIndex
		{
			get
			{
				return this.checkedOptionButtonIndex;
			}
			set
			{
				if ( value != this.checkedOptionButtonIndex )
				{
					// The previously checked button is unchecked before the new one is checked. -1
					// means none is checked.
					if ( this.checkedOptionButtonIndex != -1 )
						this[this.checkedOptionButtonIndex].InternalSetCheckedState( CheckState.Unchecked );

					this.checkedOptionButtonIndex = value;

					if ( this.checkedOptionButtonIndex > -1 )
						this[this.checkedOptionButtonIndex].InternalSetCheckedState( CheckState.Checked );
				}
			}
		}

		internal void ValidateKeyDoesNotExist( string key )
		{
			if ( null != key && key.Length > 0 && null != this.Control )
				this.Control.ValidateKeyDoesNotExist( key );
		}

		/// <summary>
		/// Adds an array of nodes to the collection.
		/// </summary>
		public void AddRange( UltraTreeNode[] nodes )
		{
			// A null array is rejected before any node is added. A null element throws at its own
			// index, leaving the nodes before it already added.
			if ( null == nodes )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_18" ) );

			this.VerifyCanAdd( );

			// This aligns the owning control with the parent node's control, as in Add(object).
			if ( null != this.ParentNode && this.owningControl != this.ParentNode.Control )
				this.owningControl = this.ParentNode.Control;

			for ( int i = 0; i < nodes.Length; i++ )
			{
				if ( null == nodes[i] )
					throw new ArgumentException( SR.GetString( "LER_Exception_1", new object[] { i.ToString( ) } ) );

				// Nodes that were not attached to a control yet are attached to this collection's
				// control before the key checks.
				if ( null == nodes[i].Control )
					nodes[i].InitControl( this.owningControl );

				this.AddNodeHelper( nodes[i], false, false );
			}

			// One notification is raised for the whole range, not one per node.
			this.NotifyPropChange( PropertyIds.Nodes );
		}

		internal void PasteNodes( int index, object[] nodes )
		{
			if ( null == nodes )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_18" ) );

			for ( int i = 0; i < nodes.Length; i++ )
			{
				// Every element is type-checked before anything is inserted, so a bad element
				// leaves the collection unchanged.
				if ( !( nodes[i] is UltraTreeNode ) )
					throw new ArgumentException( SR.GetString( "LER_Exception_1", new object[] { i.ToString( ) } ) );
			}

			// Pasted nodes that are descendants of another pasted node are dropped. They come
			// along inside their ancestor, and inserting them separately would place them twice.
			this.VerifyPastedNodes( ref nodes );

			for ( int i = 0; i < nodes.Length; i++ )
			{
				UltraTreeNode node = nodes[i] as UltraTreeNode;

				// The pasted nodes keep their relative order, starting at index and moving one
				// slot further for each node kept.
				this.InsertNodeHelper( index + i, node, false );
				node.InternalSetOwningControl( this.owningControl, this.parentNode );
			}

			this.NotifyPropChange( PropertyIds.Nodes );
		}

		// Removes the nodes that are descendants of other pasted nodes.
		//
		private void VerifyPastedNodes( ref object[] nodeArray )
		{
			if ( null == nodeArray )
				return;

			int count = nodeArray.Length;
			// This is used as a set. Its capacity is the number of pasted nodes, the most that can
			// be marked.
			Hashtable descendants = new Hashtable( count );

			for ( int i = 0; i < count; i++ )
			{
				UltraTreeNode node = nodeArray[i] as UltraTreeNode;

				if ( node.HasNodes )
				{
					for ( int j = 0; j < count; j++ )
					{
						UltraTreeNode otherNode = nodeArray[j] as UltraTreeNode;

						// HasDescendant also returns true for the node itself, which is why the
						// self comparison is excluded here.
						if ( otherNode != node && this.HasDescendant( node, otherNode ) && !descendants.Contains( otherNode ) )
							descendants.Add( otherNode, otherNode );
					}
				}
			}

			List<UltraTreeNode> nodesToPaste = new List<UltraTreeNode>( count );

			for ( int i = 0; i < count; i++ )
			{
				UltraTreeNode node = nodeArray[i] as UltraTreeNode;

				if ( !descendants.Contains( node ) )
					nodesToPaste.Add( node );
			}

			nodeArray = nodesToPaste.ToArray( );
		}

		private bool HasDescendant( UltraTreeNode parentNode, UltraTreeNode searchNode )
		{
			// Recursion is depth first through the whole subtree, so the cost grows with the size
			// of the subtree for each candidate.
			if ( searchNode == parentNode )
				return true;

			if ( parentNode.HasNodes )
			{
				TreeNodesCollection nodes = parentNode.Nodes;
				int count = nodes.Count;

				for ( int i = 0; i < count; i++ )
				{
					UltraTreeNode node = nodes[i];

					if ( this.HasDescendant( node, searchNode ) )
						return true;
				}
			}

			return false;
		}

		public override int Count
		{ 
			get
			{
				// Reading Count may populate bound nodes and re-sort the collection. ListCount
				// reads the raw list without either step.
				return this.GetCount( true );
			}
		}

		internal int ListCount
		{ 
			get
			{
				return this.List.Count;
			}
		}

		internal int GetCount( bool verifySortVersion )
		{
			this.VerifyBoundNodes();

			if ( verifySortVersion )
				this.VerifySortVersion();

			return base.Count;
		}

		protected override void OnDispose()
		{
			// Reset the data list and binding managers.
			// 
			this.ResetBindingManager( true );
			this.ResetDataList( true );

			base.OnDispose();
		}

		internal void VerifyNodesCollection( )
		{
			this.VerifyBoundNodes();

			this.VerifySortVersion();
		}

		internal UltraTreeNode GetNodeWithoutVerification(int index)
		{
			return (UltraTreeNode)(this.List[index]);
		}

		/// <summary>
		/// Indicates whether the child nodes should be sorted.
		/// </summary>
		private bool IsSorted
		{
			get
			{
				// If the column set is sorted
				//
				UltraTreeColumnSet columnSet = this.ColumnSetResolved;
				if ( null != columnSet && columnSet.HasSortedColumns )
					return true;

				// If the style is standard then check to see if is sorted.
				//
				if ( null != owningControl && owningControl.ViewStyleResolved == ViewStyle.Standard 
					&& this.SortResolved != SortType.None )
				{
					return true;
				}

				return false;
			}
		}

		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the TreeNodeCollection
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if ( null != this.synchronizedCheckedNodes )
				this.synchronizedCheckedNodes = null;
			if ( null != this.synchronizedUncheckedNodes )
				this.synchronizedUncheckedNodes = null;
			if ( null != this.synchronizedIndeterminateNodes )
				this.synchronizedIndeterminateNodes = null;
		}

		#endregion // Dispose

		#region Check Box Synchronization

		private bool isInParentNodesStyleResolvedChanged;

		internal CheckState? GetResolvedSynchronizedCheckState( )
		{
			if ( this.Count == 0 )
				return null;

			// A count of synchronized children is compared against each state set. For example, 3
			// synchronized children all checked give Checked. 2 checked and 1 unchecked give
			// Indeterminate. An empty collection yields null rather than a state.
			if ( this.SynchronizedCheckedNodes.Count == this.SynchronizedChildNodeCount )
				return CheckState.Checked;
			else if ( this.SynchronizedUncheckedNodes.Count == this.SynchronizedChildNodeCount )
				return CheckState.Unchecked;
			else
				return CheckState.Indeterminate;
		}

		internal void ParentNodesStyleResolvedChanged( bool verifyCheckBoxSynchronization = false )
		{
			// The guard stops a re-entrant call while the sets are being rebuilt. The rebuild
			// reads node state that can raise this notification again.
			if ( this.isInParentNodesStyleResolvedChanged )
				return;

			this.isInParentNodesStyleResolvedChanged = true;
			try
			{
				// The three sets are discarded and rebuilt from the current child states. They are
				// refilled only when the parent itself uses a synchronized check box; otherwise
				// they stay empty.
				this.synchronizedCheckedNodes = null;
				this.synchronizedUncheckedNodes = null;
				this.synchronizedIndeterminateNodes = null;

				UltraTreeNode parentNode = this.ParentNode;

				if ( null != parentNode && parentNode.IsSynchronizedCheckBox )
				{
					foreach ( UltraTreeNode node in this )
					{
						if ( node.IsSynchronizedCheckBox )
						{
							switch ( node.CheckedState )
							{
								case CheckState.Unchecked:
									this.SynchronizedUncheckedNodes.Add( node );
									break;
								case CheckState.Checked:
									this.SynchronizedCheckedNodes.Add( node );
									break;
								case CheckState.Indeterminate:
									this.SynchronizedIndeterminateNodes.Add( node );
									break;
							}
						}
					}
						
					if ( verifyCheckBoxSynchronization )
					{
						HashSet<UltraTreeNode> affectedNodes = new HashSet<UltraTreeNode>( );
						parentNode.VerifyCheckBoxSynchronization( affectedNodes );
						this.FireAfterCheckSynchronization( affectedNodes );
					}
				}
			}
			finally
			{
				this.isInParentNodesStyleResolvedChanged = false;
			}
		}

		private int SynchronizedChildNodeCount
		{
			get
			{
				// Only children whose check boxes are synchronized are counted. Other children do
				// not affect the parent's resolved state.
				return this.SynchronizedCheckedNodes.Count + this.SynchronizedUncheckedNodes.Count
					+ this.SynchronizedIndeterminateNodes.Count;
			}
		}

		private HashSet<UltraTreeNode> SynchronizedCheckedNodes
		{
			get
			{
				if ( null == this.synchronizedCheckedNodes )
					this.synchronizedCheckedNodes = new HashSet<UltraTreeNode>( );

				return this.synchronizedCheckedNodes;
			}
		}

		private HashSet<UltraTreeNode> SynchronizedUncheckedNodes
		{
			get
			{
				if ( null == this.synchronizedUncheckedNodes )
					this.synchronizedUncheckedNodes = new HashSet<UltraTreeNode>( );

				return this.synchronizedUncheckedNodes;
			}
		}

		private HashSet<UltraTreeNode> SynchronizedIndeterminateNodes
		{
			get
			{
				if ( null == this.synchronizedIndeterminateNodes )
					this.synchronizedIndeterminateNodes = new HashSet<UltraTreeNode>( );

				return this.synchronizedIndeterminateNodes;
			}
		}

		internal void UpdateSynchronizedNodeCheckStateOnRemove( UltraTreeNode node )
		{
			CheckState originalCheckedState = node.CheckedState;
			switch ( originalCheckedState )
			{
				case CheckState.Unchecked:
					this.SynchronizedUncheckedNodes.Remove( node );
					break;
				case CheckState.Checked:
					this.SynchronizedCheckedNodes.Remove( node );
					break;
				case CheckState.Indeterminate:
					this.SynchronizedIndeterminateNodes.Remove( node );
					break;
			}
		}

		internal void UpdateSynchronizedNodeCheckState( UltraTreeNode node, CheckState originalCheckedState )
		{
			switch ( originalCheckedState )
			{
				// The node must be removed from the set of its previous state before it is added
				// to the set of its new one. This way a node sits in exactly one set when the
				// states differ.
				case CheckState.Unchecked:
					this.SynchronizedUncheckedNodes.Remove( node );
					break;
				case CheckState.Checked:
					this.SynchronizedCheckedNodes.Remove( node );
					break;
				case CheckState.Indeterminate:
					this.SynchronizedIndeterminateNodes.Remove( node );
					break;
			}

			CheckState newCheckedState = node.CheckedState;
			switch ( newCheckedState )
			{
				case CheckState.Unchecked:
					this.SynchronizedUncheckedNodes.Add( node );
					break;
				case CheckState.Checked:
					this.SynchronizedCheckedNodes.Add( node );
					break;
				case CheckState.Indeterminate:
					this.SynchronizedIndeterminateNodes.Add( node );
					break;
			}
		}

		private void FireAfterCheckSynchronization( HashSet<UltraTreeNode> affectedNodes )
		{
			UltraTree control = this.Control;
			if ( null != control )
				this.Control.FireAfterCheckSynchronization( affectedNodes );
		}

		internal void ChildNodesStyleResolvedChanged( UltraTreeNode node )
		{
			// The current state is added after any entry in the unchecked set is removed. Because
			// HashSet.Add ignores duplicates, adding a node already present is harmless.
			if ( node.IsSynchronizedCheckBox )
				this.UpdateSynchronizedNodeCheckState( node, CheckState.Unchecked );
			else
				this.UpdateSynchronizedNodeCheckStateOnRemove( node );

			HashSet<UltraTreeNode> affectedNodes = new HashSet<UltraTreeNode>( );
			affectedNodes.Add( node );

			UltraTreeNode parentNode = node.Parent;
			if ( null != parentNode && parentNode.IsSynchronizedCheckBox )
				parentNode.VerifyCheckBoxSynchronization( affectedNodes );

			this.FireAfterCheckSynchronization( affectedNodes );
		}

		#endregion // Check Box Synchronization

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

        internal class NodesCollectionUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            internal NodesCollectionUiaProviderStub(TreeNodesCollection nodes)
                : base(nodes)
            {
            }

            public TreeNodesCollection Nodes
            {
                get { return this.Context as TreeNodesCollection; }
            }

            #region Private Methods

            private UltraTreeNode GetRelatedVisibleNode(UltraTreeNode startingNode, bool forward)
            {
                UltraTreeNode node = null;

                // Starting at -1 going forward, or at Count going backward, makes the first step
                // land on index 0 or on the last index.
                int index = startingNode != null ? startingNode.Index : (forward ? -1 : this.Nodes.Count);
                int increment = forward ? 1 : -1;

                int currentIndex = index + increment;

                // Hidden nodes are skipped. If the walk leaves the range, node still holds the
                // last node visited, even if that node is hidden.
                while(currentIndex >= 0 && currentIndex < this.Nodes.Count)
                {
                    node = this.Nodes[currentIndex];

                    if (node.VisibleResolved)
                        break;

                    currentIndex += increment;
                }

                if (node != null)
                    return node;

                return null;
            }

            #endregion Private Methods

            #region Base Overrides

            public override bool IsDelegatingProvider { get { return true; } }

            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                return Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return ControlType.List;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // An empty collection has no children to expose. Otherwise the first or last
                // visible node's provider is returned.
                if (this.Nodes.Count == 0)
                    return null;

                UltraTreeNode firstNode = this.GetRelatedVisibleNode(null, true);

                if (firstNode != null)
                    return firstNode.GetUiaProviderStub().Provider;

                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                if (this.Nodes.Count == 0)
                    return null;

                UltraTreeNode lastNode = this.GetRelatedVisibleNode(null, false);

                if (lastNode != null)
                    return lastNode.GetUiaProviderStub().Provider;

                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraTree tree = this.Nodes.Control;
                if (tree == null)
                    return null;

                return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)tree.UIAutomationProvider;
            }

            protected override bool GetIsEnabled() { return true; }

            protected override bool GetIsKeyboardFocusable() { return true; }

            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return this.Nodes.Control;
            }

            public override IRawElementProviderFragment GetParent()
            {
                UltraTreeNode parentNode = this.Nodes.ParentNode;

                // The root collection reports the tree's automation provider as its parent. A
                // child collection reports its parent node's provider.
                if (parentNode == null)
                {
                    UltraTree tree = this.Nodes.Control;
                    if (tree == null)
                        return null;

                    return tree.UIAutomationProvider;
                }

                return parentNode.GetUiaProviderStub().Provider;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                // Navigation between sibling node providers is done here, skipping hidden nodes.
                // Other stub types fall back to the base implementation.
                if (childStub is UltraTreeNode.NodeUiaProviderStub)
                {
                    UltraTreeNode startingNode = (childStub as UltraTreeNode.NodeUiaProviderStub).Node;
                    UltraTreeNode nextNode = this.GetRelatedVisibleNode(startingNode, forward);

                    if (nextNode != null)
                    {
                        return nextNode.GetUiaProviderStub().Provider;
                    }

                    return null;
                }

                return base.NavigateChildren(childStub, forward);
            }

            #endregion Base Overrides
        }

		#region TreeNodesCollectionComparer Class

		internal class TreeNodesCollectionComparer : IComparer
		{
			#region Private Variables

			private TreeNodesCollection owningCollection;
			private UltraTreeColumnSet columnSet;
			private IComparer sortComparer;
			private SortType sort = SortType.None;

			#endregion // Private Variables

			#region Constructor

			internal TreeNodesCollectionComparer( TreeNodesCollection owningCollection )
			{
				if ( null == owningCollection )
					throw new System.ArgumentNullException( "owningCollection" );

				this.owningCollection = owningCollection;
				// The column set, comparer and direction are captured once. A single sort pass
				// then compares consistently, even if settings change during it.
				this.columnSet = this.owningCollection.ColumnSetResolved;
				this.sortComparer = this.owningCollection.SortComparerResolved;
				this.sort = this.owningCollection.SortResolved;
			}

			#endregion // Constructor

			#region IComparer Members

			int System.Collections.IComparer.Compare( object x, object y )
			{
				return TreeNodesCollection.TreeNodesCollectionComparer.CompareHelper( x, y, this.columnSet, this.sortComparer, this.sort );
			}

			#endregion

			internal static int CompareHelper( object x, object y, UltraTreeColumnSet columnSet, IComparer sortComparer, SortType sort )
			{
				// If there is a valid column set then sort by the sorted columns.
				//
				if ( null != columnSet && columnSet.HasColumns  )
				{
					UltraTreeNode node1 = x as UltraTreeNode;
					UltraTreeNode node2 = y as UltraTreeNode;

					if ( node1 == node2 )
						return 0;

					SortedColumnsCollection sortedColumns = columnSet.SortedColumns;

					int ret = 0;
					for ( int i = 0; i < sortedColumns.Count; i++ )
					{
						UltraTreeNodeColumn column = sortedColumns[i];

						UltraTreeNodeColumn dataColumn1 = node1.GetDataColumnFromDisplayColumn( column );
						UltraTreeNodeColumn dataColumn2 = node2.GetDataColumnFromDisplayColumn( column );

						if ( null != column.SortComparer )
						{
							UltraTreeNodeCell cell1 = node1.Cells[dataColumn1];
							UltraTreeNodeCell cell2 = node2.Cells[dataColumn2];

							ret = column.SortComparer.Compare( cell1, cell2 );
						}
						else
						{
							object item1 = node1.GetCellValue( dataColumn1 );
							object item2 = node2.GetCellValue( dataColumn2 );

							// Compare values of different types by their text.
							//
							if ( null != item1 && null != item2 && item1.GetType( ) != item2.GetType( ) )
							{
								UltraTreeNodeCell cell1 = node1.HasCells && node1.Cells.HasCell( dataColumn1 ) ? node1.Cells[dataColumn1] : null;
								UltraTreeNodeCell cell2 = node2.HasCells && node2.Cells.HasCell( dataColumn2 ) ? node2.Cells[dataColumn2] : null;
								
								EmbeddableEditorBase editor1 = dataColumn1.SettingsResolved.GetEditor( cell1 );
								EmbeddableEditorBase editor2 = dataColumn2.SettingsResolved.GetEditor( cell2 );

								item1 = editor1.DataValueToText( item1, dataColumn1.EditorOwner, dataColumn1 );
								item2 = editor2.DataValueToText( item2, dataColumn2.EditorOwner, dataColumn2 );
							}

							// The objects implement IComparable so call CompareTo.
							//
							if ( item1 is IComparable )
								ret = ( (IComparable)item1 ).CompareTo( item2 );
							else
								ret = TreeNodesCollection.DefaultCompare( item1, item2 );
						}

						if ( ret != 0 )
						{
							if ( column.SettingsResolved.SortType == SortType.Descending )
								ret *= -1;

							return ret;
						}
					}

					// If the nodes are equal then return based off on their index otherwise
					// the sorting would not be stable.
					// 
					if ( 0 == ret )
						ret = node1.Index >= node2.Index ? 1 : -1;

					return ret;
				}
				else // No columns, just return the result of comparing these two nodes.
				{
					// Use the SortComparer if there is one, otherwise compare the nodes.
					//
					int ret = 0;
					IComparer comparer = sortComparer;
					if ( null != comparer )
					{
						ret = comparer.Compare( x, y );					
					}
					else
					{
						UltraTreeNode node1 = x as UltraTreeNode;
						UltraTreeNode node2 = y as UltraTreeNode;

						ret = ( (System.IComparable)node1 ).CompareTo( node2 );
					}
					
					// Without columns, the direction comes from the collection's resolved sort,
					// and the result is negated for descending.
					if (sort == Infragistics.Win.UltraWinTree.SortType.Descending )
						return -ret;
					
					return ret;
				}
			}
		}

		#endregion // TreeNodesCollectionComparer Class

		#region ISerializable Related Code

		protected TreeNodesCollection( SerializationInfo info, StreamingContext context )
		{
			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext())
			{
				SerializationEntry entry = e.Current;

				// Entries are told apart by type. Every entry holding an UltraTreeNode or a
				// subclass is added as a node in the order the enumerator returns them, whatever
				// its name.
				if ( typeof( UltraTreeNode ) == entry.ObjectType || entry.ObjectType.IsSubclassOf( typeof( UltraTreeNode ) ) )
				{
					UltraTreeNode val = (UltraTreeNode)Utils.DeserializeProperty( entry, typeof( UltraTreeNode ), null );
					if ( null != val )
						this.InternalAdd( val );
				}
				else switch( entry.Name )
				{
					case "Count":
						// The stored count only raises the capacity, never lowers it below the
						// current initial capacity.
						initialCapacity = Math.Max( initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
						break;

					case TagSerializationName:
						DeserializeTag( entry );
						break;

					case "Override":
						this.overrideObj = (Override)Utils.DeserializeProperty( entry, typeof( Override ), this.Override );
						break;

					case "CheckedOptionButtonIndex":
						this.checkedOptionButtonIndex = (int)Utils.DeserializeProperty( entry,
							typeof( int ), CheckedOptionButtonIndex );
						break;
				}
			}
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Nodes are written under their index as the name ("0", "1", ...). The loop reads
			// through the indexer, so bound and sort verification runs before writing.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString( ), this[ i ] );

			this.SerializeTag( info );

			if ( ShouldSerializeOverride() )
				Utils.SerializeProperty( info, "Override", this.Override );

			// -1 means no option button is checked and is not written. The constructor default
			// then applies on load.
			if ( this.checkedOptionButtonIndex != -1 )
				Utils.SerializeProperty( info, "CheckedOptionButtonIndex", checkedOptionButtonIndex );
		}

		#endregion // ISerializable Related Code

		#region Private Methods

		private int CompareNodeAtIndex( UltraTreeNode node, System.Collections.IComparer compare, int index )
		{
			if ( null != compare )
				return compare.Compare( node, this[index] );
			
			int result = ( (IComparable)node ).CompareTo( this[index] );

			if ( SortResolved == SortType.Descending )
				result *= -1;
			
			return result;
		}

		private void InsertSortedHelper( UltraTreeNode node, System.Collections.IComparer compare )
		{
			if ( Count == 0 )
			{
				this.AddNodeToCollection( node, true );
				return;
			}

			int result;

			if ( Count == 1 )
			{
				result = CompareNodeAtIndex( node, compare, 0 );

				// if the item is to be added at the end then use the add function
				// to improve performance
				
				if ( 0 == result || result > 0 )
					this.AddNodeToCollection( node, true );
				else
					this.InsertNodeHelper( 0, node, true );

				return;
			}

			if ( CompareNodeAtIndex( node, compare, 0 ) < 0 )
			{
				this.InsertNodeHelper( 0, node, true );
				return;
			}

			if ( CompareNodeAtIndex( node, compare, this.Count - 1 ) >= 0 )
			{
				this.AddNodeToCollection( node, true );
				return;
			}

			if ( Count == 2 )
			{
				this.InsertNodeHelper( 1, node, true );
				return;
			}

			int low		= 0;
			int high	= this.Count - 1;
			int mid		= ( low + high ) / 2;

			int range	= 0;
			
			bool found = false;

			while ( !found )
			{
				// first check the nodes immediately in front & behind the current index

				if ( CompareNodeAtIndex( node, compare, mid ) > 0 &&
					CompareNodeAtIndex( node, compare, mid + 1 ) < 0 ||
					CompareNodeAtIndex( node, compare, mid ) < 0 &&
					CompareNodeAtIndex( node, compare, mid + 1 ) > 0 )
				{
					this.InsertNodeHelper( mid + 1, node, true );
					return;
				}
				
				if ( CompareNodeAtIndex( node, compare, mid ) > 0 &&
					CompareNodeAtIndex( node, compare, mid - 1 ) < 0 ||
					CompareNodeAtIndex( node, compare, mid ) < 0 &&
					CompareNodeAtIndex( node, compare, mid - 1 ) > 0 )
				{
					this.InsertNodeHelper( mid, node, true );
					return;
				}
				
				// Equal keys are inserted at mid, ahead of the existing equal node.
				if ( CompareNodeAtIndex( node, compare, mid ) == 0 )
				{
					this.InsertNodeHelper( mid, node, true );
					return;
				}

				if ( CompareNodeAtIndex( node, compare, mid ) > 0 )
					low = mid;
				else
					high = mid;

				range = ( high - low ) / 2;

				mid = low + range;

				// Bisection stops once low and high meet.
				if ( low == high )
					found = true;
			}
		}

		// Nodes are not inserted in sorted order; they are sorted when verified.
		// 
		internal bool InsertSorted( UltraTreeNode node )
		{
			// Always false, so AddNodeHelper appends, and ordering is left to VerifySortVersion.
			return false;
		}

		#endregion // Private Methods

		#region ResetForceSuppresionOfExpansionIndicator

		/// <summary>
		/// Called to reset the expansion indicator cache.
		/// </summary>
		internal void ResetForceSuppresionOfExpansionIndicator( )
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].ResetForceSuppresionOfExpansionIndicator( );
		}

		/// <summary>
		/// Called to reset the expansion indicator cache.
		/// </summary>
		internal void ResetForceSuppresionOfExpansionIndicator( int level )
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].ResetForceSuppresionOfExpansionIndicator( level );
		}
		#endregion // ResetForceSuppresionOfExpansionIndicator
		
		#region Properties

		#region Override

		/// <summary>
		/// Returns the Override object for this TreeNodesCollection. Use the Override object to
		/// control the look and behaviors of tree nodes and tree node cells that belong to this
		/// collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Override object allows you to set properties for tree nodes and 
		/// tree node cells on a per node collection or per binding field basis. Only one Override
		/// object will exist for a particular TreeNodesCollection. Properties set in the Override
		/// object apply to nodes in this TreeNodesCollection but not any descendant node 
		/// collections.</p>
		/// <p class="body">If you want to set a property that applies to all descendants of the 
		/// TreeNodesCollection's nodes, refer to the NodeLevelOverride property of the UltraTree 
		/// object or to the documentation topic on Customizing node Appearances.</p>
		/// <p class="body">In the Ultra Windows Tree, three object types implement the Override 
		/// object interface to give you very precise control over the appearance and behavior 
		/// of tree nodes. These objects are the Override, NodeLevelOverride, and the 
		/// UltraTreeNode. Each of the objects examine the hierarchy of the tree; however, 
		/// settings for the Override at a given level override the NodeLevelOverride that 
		/// apply to the same level.</p>
		/// <p class="body">The Override object is examined first when a property is requested. 
		/// If the Override object has the property set (other than ShouldSerialize...), the value 
		/// is used to display the property. If the property has not been set (the 
		/// ShouldSerialize... method would return false), the NodeLevelOverride for that tree depth 
		/// is examined. If the NodeLevelOverride has the property set, the value is used to display
		/// the property. Otherwise the appropriate UltraTreeNode object property is accessed; its 
		/// value is used to display the property.</p>
		/// <p class="body">Only the top level Nodes collection (that is, the one owned by the 
		/// UltraTree) will apply the values assigned to the NodeLevelOverride and Override 
		/// objects. The Nodes collection of a node with a parent will return the value assigned to
		/// the UltraTreeNode object based upon the results of the look up described above.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription( "LD_TreeNodesCollection_P_Override" )]
		[LocalizedCategory( "LC_Data" )]
		public Override Override
		{
			get
			{
				// The override is created lazily and subscribed on creation, so HasOverride stays
				// false until someone reads this property.
				if ( overrideObj == null )
				{
					overrideObj = new Override( this.Control );
					overrideObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return overrideObj;
			}
			set
			{
				// Only set the override if this is a different object
				//
				if( value != this.overrideObj )
				{
					// The handler moves from the old override to the new one. The new override is
					// attached to this collection's control.
					if ( null != this.overrideObj )
						this.overrideObj.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.overrideObj = value;

					if ( null != this.overrideObj )
					{
						this.overrideObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.overrideObj.InitControl( this.Control );
					}

					this.NotifyPropChange( PropertyIds.Override );
				}
			}
		}

		/// <summary>
		/// Determines whether an Override object has been created and is accessible
		/// within this instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">If an Override object is not available, you may create one by initializing 
		/// the Override property. For example: myTreeNodesCollection.Override = New Override</p>
		/// <p class="note"><b>Note: </b>HasOverride is a read-only property.</p>
		/// </remarks>
		[ Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription( "LD_TreeNodesCollection_P_HasOverride" )]
		[LocalizedCategory( "LC_Data" )]
		public bool HasOverride
		{
			get
			{
				return this.overrideObj != null ? true : false;
			}
		}

		/// <summary>
		/// Method that determines whether the Override property needs to be serialized 
		/// </summary>
		/// <returns>True if should be serialized; otherwise false</returns>
		protected bool ShouldSerializeOverride( )
		{
			return this.HasOverride ? this.overrideObj.ShouldSerialize( ) : false;
		}

		/// <summary>
		/// Resets the Override object to its default state.
		/// </summary>
		/// <remarks>
		/// <p class="body">If an Override object is not available, you may create one via the 
		/// <see cref="Override" />  property or the overloaded Add method of the class object that 
		/// owns the TreeNodesCollection. This method is typically used when extending the 
		/// TreeNodesCollection class.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetOverride() 
		{
			if (this.HasOverride)
				this.overrideObj.Reset();
		}

		#endregion // Override

		internal void ResetControl()
		{
			this.owningControl = null;
		}
		
		#region SortResolved

		/// <summary>
		/// Returns the resolved Sort setting.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription( "LD_TreeNodesCollection_P_SortResolved" )]
		[LocalizedCategory( "LC_Data" )]
		public SortType SortResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeSort( ) )
					return this.overrideObj.Sort;

				// The level-specific sort is taken from the first node's level, so an empty
				// collection skips straight to the control's setting.
				if ( null != this.Control && this.Count > 0 
					&& this.Control.HasNodeLevelOverride( this[0].Level ) 
					&& this.Control.NodeLevelOverrides[this[0].Level].ShouldSerializeSort( ) )
					return this.Control.NodeLevelOverrides[this[0].Level].Sort;

				if ( null != this.Control )
					return this.Control.SortResolved;

				return SortType.None;
			}
		}

		#endregion // SortResolved

		#region SortComparerResolved

		/// <summary>
		/// Returns the resolved SortComparer setting.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription( "LD_TreeNodesCollection_P_SortComparerResolved" )]
		[LocalizedCategory( "LC_Data" )]
		public System.Collections.IComparer SortComparerResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeSortComparer( ) )
					return this.overrideObj.SortComparer;

				if ( null != this.Control && this.Count > 0 
					&& this.Control.HasNodeLevelOverride( this[0].Level ) 
					&& this.Control.NodeLevelOverrides[this[0].Level].ShouldSerializeSortComparer( ) )
				{
					return this.Control.NodeLevelOverrides[this[0].Level].SortComparer;
				}
				
				if ( null != this.Control )
					return this.Control.SortComparerResolved;

				return null;
			}
		}

		#endregion // SortComparerResolved

		#endregion // Properties

		#region IComparer Members

		int IComparer.Compare( object x, object y )
		{
			return TreeNodesCollectionComparer.CompareHelper( x, y, this.ColumnSetResolved, this.SortComparerResolved, this.SortResolved );
		}

		#endregion

		internal static int DefaultCompare( object x, object y )
		{
			// Null and DBNull count as equal to each other and sort before any other value.
			if ( null == x || x == System.DBNull.Value )
			{
				if ( null == y || y == System.DBNull.Value )
					return 0;
				else
					return -1;
			}
			else
			{
				if ( null == y || System.DBNull.Value == y )
					return 1;
				else
				{
					// Any IComparable value is handed to its own CompareTo. The type-specific
					// branches below apply only to values that do not implement it.
					if ( x is System.IComparable )
						return ( (System.IComparable)x ).CompareTo( y );

					int retVal = 0;
					Type type = x.GetType( );

					if ( type == typeof( string ) )
						retVal = String.Compare( (string)x, (string)y, false, System.Globalization.CultureInfo.CurrentCulture );
					else if ( type == typeof( char ) )
					{
						if ( (Char)x < (Char)y )
							retVal = -1;
						else if ( (Char)x > (Char)y )
							retVal = 1;
					}
					else if ( type == typeof( int ) )
					{
						if ( (Int32)x < (Int32)y )
							retVal = -1;
						else if ( (Int32)x > (Int32)y )
							retVal = 1;
					}
					else if ( type == typeof( uint ) )
					{
						if ( (UInt32)x < (UInt32)y )
							retVal = -1;
						else if ( (UInt32)x > (UInt32)y )
							retVal = 1;
					}
					else if ( type == typeof( long ) )
					{
						if ( (Int64)x < (Int64)y )
							retVal = -1;
						else if ( (Int64)x > (Int64)y )
							retVal = 1;
					}
					else if ( type == typeof( ulong ) )
					{
						if ( (UInt64)x < (UInt64)y )
							retVal = -1;
						else if ( (UInt64)x > (UInt64)y )
							retVal = 1;
					}
					else if ( type == typeof( short ) )
					{
						if ( (Int16)x < (Int16)y )
							retVal = -1;
						else if ( (Int16)x > (Int16)y )
							retVal = 1;
					}
					else if ( type == typeof( ushort ) )
					{
						if ( (UInt16)x < (UInt16)y )
							retVal = -1;
						else if ( (UInt16)x > (UInt16)y )
							retVal = 1;
					}
					else if ( type == typeof( double ) )
					{
						if ( (Double)x < (Double)y )
							retVal = -1;
						else if ( (Double)x > (Double)y )
							retVal = 1;
					}
					else if ( type == typeof( float ) )
					{
						if ( (Single)x < (Single)y )
							retVal = -1;
						else if ( (Single)x > (Single)y )
							retVal = 1;
					}
					else if ( type == typeof( decimal ) )
					{
						if ( (Decimal)x < (Decimal)y )
							retVal = -1;
						else if ( (Decimal)x > (Decimal)y )
							retVal = 1;
					}
					else if ( type == typeof( DateTime ) )
					{
						if ( (DateTime)x < (DateTime)y )
							retVal = -1;
						else if ( (DateTime)x > (DateTime)y )
							retVal = 1;
					}
					else if ( type == typeof( DayOfWeek ) )
					{
						if ( (DayOfWeek)x < (DayOfWeek)y )
							retVal = -1;
						else if ( (DayOfWeek)x > (DayOfWeek)y )
							retVal = 1;
					}
					else if ( type == typeof( byte ) )
					{
						if ( (Byte)x < (Byte)y )
							retVal = -1;
						else if ( (Byte)x > (Byte)y )
							retVal = 1;
					}
					else if ( type == typeof( sbyte ) )
					{
						if ( (SByte)x < (SByte)y )
							retVal = -1;
						else if ( (SByte)x > (SByte)y )
							retVal = 1;
					}
					else if ( type == typeof( System.Drawing.Color ) )
					{
						// Colors are ordered by their packed ARGB integer, so alpha is the most
						// significant part.
						int xColor = ( (System.Drawing.Color)x ).ToArgb( );
						int yColor = ( (System.Drawing.Color)y ).ToArgb( );

						if ( xColor < yColor )
							retVal = -1;
						else if ( xColor > yColor )
							retVal = 1;
					}
					else
					{
						// An unknown type is ordered by the culture-aware text of ToString.
						System.String xStr = x.ToString( );
						System.String yStr = y.ToString( );

						retVal = String.Compare( xStr, yStr, false, System.Globalization.CultureInfo.CurrentCulture );
					}

					return retVal;
				}
			}
		}

		#region IDeserializationCallback Members

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Hook up the SubPropertyChange notifications after they are deserialized.
			//
			NodeEnumerator enumerator = this.GetEnumerator( );
			while ( enumerator.MoveNext( ) )
			{
				UltraTreeNode node = enumerator.Current;
				// The property change handlers are subscribed here, after deserialization, because
				// the deserializing constructor adds the nodes through InternalAdd without
				// subscribing them.
				node.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if ( null != this.overrideObj )
				this.overrideObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion

		internal void SetLevelAndVerifyDescendantLevels( UltraTreeNode node )
		{
			UltraTreeNode parentNode = node.Parent;

			// The node's own parent takes precedence over the collection's parent node. Without
			// either, the node is a root at level 0, and each descendant gets its parent's level
			// plus 1.
			if( null != parentNode ) 
				node.SetLevel( parentNode.Level + 1 );
			else if ( null != this.ParentNode ) 
				node.SetLevel( this.ParentNode.Level + 1 );
			else 
				node.SetLevel( 0 );

			// The unverified accessors avoid populating bound children or sorting just to assign
			// levels.
			if ( node.HasNodesWithoutVerification )
			{
				TreeNodesCollection nodes = node.GetNodesWithoutVerification( );
				for ( int i = 0; i < nodes.ListCount; i++ )
					SetLevelAndVerifyDescendantLevels( nodes.GetNodeWithoutVerification( i ) );
			}
		}

        internal void AddRangeInternal(System.Collections.ICollection nodes)
        {
            this.List.AddRange(nodes);
        }

		internal bool ShouldSerialize( )
		{
			// Bound nodes are rebuilt from data, so a bound collection never saves its nodes.
			if ( this.IsBound )
				return false;

			return this.Count > 0 || this.ShouldSerializeOverride( ) || this.ShouldSerializeTag( );
		}

		public UltraTreeColumnSet ColumnSetResolved
		{
			get
			{
				return this.GetColumnSetResolved( true );
			}
		}

		internal UltraTreeColumnSet GetColumnSetResolved( bool includeRootColumnSet )
		{
			UltraTree grid = this.Control;
			// The level of the nodes in this collection is one more than the parent's, or 0 for
			// the root.
			int nodeLevel = null == this.ParentNode ? 0 : this.ParentNode.Level + 1;
			
			Override collOverride = this.HasOverride ? this.Override : null;

			Override levelOverride = null == grid || ! grid.HasNodeLevelOverride( nodeLevel ) ? null : grid.NodeLevelOverrides[ nodeLevel ];

			Override treeOverride = null == grid || ! grid.HasOverride ? null : grid.Override;

			// If the collection has an override with a column set, use that one
			//
			if ( collOverride != null												&& 
				collOverride.HasColumnSet )
			{
				if ( collOverride.ColumnSet.HasColumns && collOverride.ColumnSet.Columns.Count > 0 )
					return collOverride.ColumnSet;
			}

			// next try to get at it from the override for the level
			//
			if ( levelOverride != null												&& 
				levelOverride.HasColumnSet )
			{
				if ( levelOverride.ColumnSet.HasColumns && levelOverride.ColumnSet.Columns.Count > 0 )
					return levelOverride.ColumnSet;
			}

			// next try to get at it from the tree
			//
			if ( treeOverride != null												&& 
				treeOverride.HasColumnSet )
			{
				if ( treeOverride.ColumnSet.HasColumns && treeOverride.ColumnSet.Columns.Count > 0 )
					return treeOverride.ColumnSet;
			}
			
			// If this collection is bound then try to get the column set
			// that matches the data member being used
			// 
			if ( null != grid && this.IsBound )
			{
				ColumnSetsCollection columnSets = grid.ColumnSettings.ColumnSets;

				// Because && binds tighter than ||, this is true for a null DataMember, or for an
				// empty DataMember on a collection that does not hold band nodes.
				bool useFirstNonNamedColumnSet = null == this.DataMember || 0 == this.DataMember.Length && !this.IsBandNodesCollection;

				// As a look up optimization, reuse the last column set if it still matches.
				//
				if ( this.lastColumnSetIndex >= 0 && this.lastColumnSetIndex < columnSets.Count )
				{
					UltraTreeColumnSet colSet = columnSets[ this.lastColumnSetIndex ];
				
					bool colTreeNameIsNothing = colSet.Key == null || colSet.Key.Length == 0;

					if ( useFirstNonNamedColumnSet && colTreeNameIsNothing )
						return colSet;
					else if ( ! useFirstNonNamedColumnSet && !colTreeNameIsNothing && colSet.Key.Length == this.DataMember.Length 
						&& ( this.InternStrings ? ( (IKeyedSubObjectEx)colSet ).KeyLowercaseInterned == (object)string.Intern( this.DataMember.ToLower( System.Globalization.CultureInfo.CurrentCulture ) ) 
							: String.Compare( colSet.Key, this.DataMember, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 ) )
					{
						return colSet;
					}
				} 
				
				// If we should use the first non-named column set then iterate through the column
				// sets.
				// 
				if ( useFirstNonNamedColumnSet )
				{
					for ( int i = 0, count = columnSets.Count; i < count; i++ )
					{
						UltraTreeColumnSet columnSet = columnSets[i];
				
						bool colTreeNameIsNothing = columnSet.Key == null || columnSet.Key.Length == 0;

						// The first column set with an empty key is used for unnamed data, and its
						// position is cached. -1 records that none exists.
						if ( colTreeNameIsNothing )
						{
							this.lastColumnSetIndex = i;
						
							return columnSet;
						}
					}

					this.lastColumnSetIndex = -1;
				} 
				else
				{
					// Use the column set whose key matches the data member.
					//
					this.lastColumnSetIndex = columnSets.IndexOf( this.DataMember );

					if ( this.lastColumnSetIndex >= 0 )
						return columnSets[ this.lastColumnSetIndex ];
				}
			}
			
			if ( includeRootColumnSet && null != grid )
				return grid.ColumnSettings.RootColumnSet;

			return null;
		}

		// Initializes the data binding members without causing any notifications.
		// 
		internal void InitDataBindingMembers( object dataSource, string dataMember )
		{
			this.dataSource = dataSource;
			this.dataMember = dataMember;
		}

		#region Column SortVersion

		internal void DirtyColumnSortVersion( )
		{
			// This wraps like the data list version. Only inequality with the sorted columns'
			// SortVersion matters.
			if ( this.columnSortVersion < int.MaxValue )
				this.columnSortVersion++;
			else
				this.columnSortVersion = 0;
		}
		
		// Updates the columnSortVersion to be the same as the SortedColumns's version.
		//
		internal void UnDirtyColumnSortVersion( )
		{
			UltraTreeColumnSet columnSet = this.ColumnSetResolved;
        
			if ( null != columnSet )
				this.columnSortVersion = columnSet.SortedColumns.SortVersion;
		}

		internal int ColumnSortVersion
		{
			get
			{
				return this.columnSortVersion;
			}
		}

		private void VerifySortVersion( )
		{
			UltraTreeColumnSet columnSet = this.ColumnSetResolved;

			// If the child nodes should be sorted based on the column set then
			// verify the sort version.
			//
			if ( null != columnSet && columnSet.HasSortedColumns && this.columnSortVersion != columnSet.SortedColumns.SortVersion )
			{
				// First update the columnSortVersion member so that we don't get into
				// infinite recursion.
				//
				this.columnSortVersion = columnSet.SortedColumns.SortVersion;

				if ( columnSet.HasSortedColumns )
				{
					this.SortByColumns( false );
                    
					if ( null != this.owningControl )
						this.Control.VisibleNodesManager.MarkDirty( true, true );
				}
			}
			else if ( null != this.owningControl && ViewStyle.Standard == this.owningControl.ViewStyleResolved )
			{
				// If the style is standard, then sort when the sort version changes
				//
                int sortVerTemp;
                // Sorting in the Standard view style is driven by the control's SortVersion. The
                // collection re-sorts only when the two differ.
                if (this.owningControl == null)
                    sortVerTemp = this.sortVersion;
                else
                    sortVerTemp = this.owningControl.SortVersion;

                if (this.sortVersion != sortVerTemp)
                {
                    this.sortVersion = sortVerTemp;
                    this.Sort(false);

                    if (null != this.owningControl)
                        this.Control.VisibleNodesManager.MarkDirty(true, false);
                }
			}
		}

		#endregion // Column SortVersion

		#region DataSource

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		internal object DataSource
		{
			get
			{
				return this.dataSource;
			}
			set
			{
				// Assigning the same source does nothing. The current data member is kept.
				if ( value != this.dataSource )
					this.SetDataBinding( value, this.dataMember );
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		internal bool ShouldSerializeDataSource( )
		{
			return this.dataSource != null;
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		internal void ResetDataSource( )
		{
			this.DataSource = null;
		}

		#endregion // DataSource

		#region DataMember

		internal string DataMember
		{
			get
			{
				return this.dataMember;
			}
			set
			{
				if ( value != this.dataMember )
				{
					// SetDataBindingHelper already notifies for a data member change, so a second
					// notification follows here.
					this.SetDataBinding( this.DataSource, value );

					this.NotifyPropChange( PropertyIds.DataMember );
				}
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		internal bool ShouldSerializeDataMember( )
		{
			return this.dataMember != null && this.dataMember.Length > 0;
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		internal void ResetDataMember( )
		{
			this.DataMember = string.Empty;
		}

		#endregion // DataMember

		/// <summary>
		/// Indicates whether this is the parent band node for bound band nodes collection.
		/// </summary>
		public bool IsBandNodesCollection
		{
			get
			{
				return this.isBandNodesCollection;
			}
		}

		#region Misc

		/// <summary>
		/// Sets the data binding for the component.
		/// </summary>
		/// <remarks><p class="body">The UltraTreeNodesCollection class can be bound to an object that implements the IList interface, to an IBindingList (which is the preferred interface type), or to an ITypedList. This interface is implemented by the class CurrencyManager, like System.Windows.Forms.CurrencyManager class used for binding tree nodes to a dataset, or to an IBindingList like the TypedDescriptorAdatper class.</p></remarks>
		/// <param name="dataSource">The dataSource object to bind to.</param>
		/// <param name="dataMember">The member of the list specified in the dataSource parameter, if the dataSource is an ITypedList, otherwise null.</param>
		public void SetDataBinding( object dataSource, string dataMember )
		{
			this.SetDataBindingHelper( dataSource, dataMember, false );
		}

		// Called when the data source gets disposed; clears the data binding.
		// 
		private void DataSource_Dispose( object sender, EventArgs e )
		{
			try
			{
				this.isDataSourceDisposing = true;
				// The flag lets code reached from here tell a disposal-driven unbind apart from a
				// normal one. It is reset even if unbinding throws.
				this.SetDataBinding( null, null );
			}
			finally
			{
				this.isDataSourceDisposing = false;
			}
		}

		internal bool IsDataSourceDisposing
		{
			get
			{
				return this.isDataSourceDisposing;
			}
		}

		/// <summary>
		/// Returns the BindingInfo object for this TreeNodeCollection.
		/// </summary>
		internal BindingInfo BindingInfo
		{
			get
			{
				return this.bindingInfo;
			}
		}

		/// <summary>
		/// Returns the BindingInfoManager for this TreeNodeCollection.
		/// </summary>
		internal BindingInfoManager BindingInfoManager
		{
			get
			{
				// Only the binding root owns a BindingInfoManager. Child collections reach theirs
				// through GetRootDataNodesCollection.
				if ( !this.IsBoundRoot )
					throw new System.InvalidOperationException( "BindingInfoManager can only be accessed on a bound root" );

				if ( null == this.bindingInfoManager )
					this.bindingInfoManager = new BindingInfoManager( );

				return this.bindingInfoManager;
			}
		}

		/// <summary>
		/// Resolved version of the boundNodeList.
		/// </summary>
		internal NodeSparseArray BoundNodeList
		{
			get
			{
				if ( null == this.boundNodeList )
					this.boundNodeList = new NodeSparseArray( );

				return this.boundNodeList;
			}
		}

		#endregion // Misc
	}

	#endregion // TreeNodesCollection Class
}
