using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The class that encapsulates the binding information needed to bind an list<see cref="TreeNodesCollection"/> to a data source.
	/// </summary>
	internal class BindingInfo : DisposableObject
	{
		#region Constructors

		/// <summary>
		/// The constructor that is used when creating a childBandName <see cref="TreeNodesCollection"/>.
		/// </summary>
		/// <param name="treeControl">The <see cref="UltraTree"/> the <see cref="TreeNodesCollection"/>s created with this <see cref="BindingInfo"/> instance belong to.</param>
		/// <param name="bindingManager">The <see cref="BindingManagerBase"/> that is used to find the child list of data to create the <see cref="TreeNodesCollection"/> for the node bound to the <paramref name="parentBindingInfo"/> <see cref="BindingManagerBase"/>.</param>
		/// <param name="parentBindingInfo">The <see cref="BindingInfo"/> that has the <paramref name="bindingManager"/> which has the <see cref="BindingManagerBase.Position"/> that is used to find the node for which the sibling <see cref="TreeNodesCollection"/> should be populated with the bound data.</param>
		/// <param name="parentBandName">Used to find the node bound to the <paramref name="parentBindingInfo"/>'s <see cref="BindingManagerBase"/>.</param>
		/// <param name="bandName">The name of the <see cref="UltraTreeColumnSet"/> used to display the data nodes.</param>
		public BindingInfo( UltraTree treeControl, BindingManagerBase bindingManager, BindingInfo parentBindingInfo, string parentBandName, string bandName )
		{
			// A child level needs a parent so it can find the node whose child list it fills.
			if ( parentBindingInfo == null )
				throw new ArgumentNullException( "parentBindingInfo" );

			this.Initialize( treeControl, bindingManager, parentBindingInfo, parentBandName, null, bandName ); 
		}

		/// <summary>
		/// The constructor that is used when creating the root list <see cref="TreeNodesCollection"/>.
		/// </summary>
		/// <param name="treeControl">The <see cref="UltraTree"/> this <see cref="BindingInfo"/> belongs to.</param>
		/// <param name="bindingManager">The <see cref="BindingManagerBase"/> that is used to bind the list of items to the nodes represented by the <paramref name="boundRootNodesCollection"/>.</param>
		/// <param name="boundRootNodesCollection">The root level <see cref="TreeNodesCollection"/> to which to bind the collection fo data items.</param>
		/// <param name="bandName">The name of the <see cref="UltraTreeColumnSet"/> used to display the data nodes.</param>
		public BindingInfo( UltraTree treeControl, BindingManagerBase bindingManager, TreeNodesCollection boundRootNodesCollection, string bandName )
		{
			if ( boundRootNodesCollection == null )
				throw new ArgumentNullException( "boundRootNodesCollection" );

			this.Initialize( treeControl, bindingManager, null, null, boundRootNodesCollection, bandName ); 

		}
		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// The name of the <see cref="UltraTreeColumnSet"/> used to display the data nodes.
		/// </summary>
		public string BandName { get => bandName; }
		/// <summary>
		/// The <see cref="BindingManagerBase"/> that is used to populate a <see cref="TreeNodesCollection"/>.
		/// </summary>
		public BindingManagerBase BindingManager { get => bindingManager; }

		/// <summary>
		/// The parent <see cref="BindingInfo"/> that can be used to find the node that is associated with the parent data item.
		/// </summary>
		public BindingInfo ParentBindingInfo { get => parentBindingInfo; }

		/// <summary>
		/// The <see cref="UltraTree"/> this <see cref="BindingInfo"/> object belongs to.
		/// </summary>
		public UltraTree TreeControl { get => treeControl; }

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Returns the active node from the <see cref="ParentBindingInfo"/>'s <see cref="BindingManagerBase"/> that matches the <paramref name="childBandName"/>.
		/// </summary>
		/// <param name="childBandName">The band key of the child <see cref="BindingInfo"/>'s <see cref="BandName"/>/</param>
		public UltraTreeNode GetActiveNode( string childBandName )
		{
			// If this is the root list of items then return the active node from the
			// root nodes collection
			if ( this.boundRootNodesCollection != null )
			{
				// At the root level the list position maps straight to a node in the bound root
				// collection.
				return this.boundRootNodesCollection.GetNodeFromListIndex( this.bindingManager.Position );
			}

			// Since the BindingInfo determines whether it is dirty based on the 
			// parent node and the passed in key, we need to get the parent node
			// first
			//
			UltraTreeNode parentNode = this.ParentBindingInfo.GetActiveNode( this.parentBandName );
			// With no active parent node there is no child collection, so there is no active
			// child.
			if ( parentNode == null )
				return null;
		
			// Get the nodes collection of the node since it may be a band 
			// nodes collection in which case we need to find the correct
			// band
			//
			TreeNodesCollection nodes = parentNode.Nodes;
			// When a parent has several child bands, its Nodes holds one band node per band, and
			// the data nodes sit one level below the band node for childBandName.
			if ( nodes.IsBandNodesCollection )
			{
				UltraTreeNode childBandNode = nodes.GetChildBandNode( childBandName );
				if ( childBandNode == null )
					return null;

				nodes = childBandNode.Nodes;
			}

			// Position -1, an empty list, is passed on unchanged to GetNodeFromListIndex.
			return nodes.GetNodeFromListIndex( this.bindingManager.Position );
		}

		private UltraTreeColumnSet FindColumnSet()
		{
			ColumnSetsCollection columnSets = this.TreeControl.ColumnSettings.ColumnSets;

			// A null or empty band name matches the first column set that has no key.
			if ( this.bandName == null || this.bandName.Length == 0 )
			{
				// return the first column set without a key
				for (int i = 0; i < columnSets.Count; ++i )
				{
					UltraTreeColumnSet curColSet = columnSets[i];

					if ( curColSet.Key == null || curColSet.Key.Length == 0 )
						return curColSet;
				}
			}
			else
			{
				int index = columnSets.IndexOf( this.bandName );
				if ( index >= 0 )
					return columnSets[ index ];
			}

			return null;
		}

		#endregion Public Methods

		#region Private Methods

		internal TreeNodesCollection GetBoundRootNodesCollection()
		{
			if ( this.boundRootNodesCollection != null )
				return this.boundRootNodesCollection;

			// Walks up the parent chain to the root, and relies on every non-root BindingInfo
			// having a parent, which the constructors enforce.
			return this.parentBindingInfo.GetBoundRootNodesCollection();
		}


		private void Initialize( UltraTree treeControl, BindingManagerBase bindingManager, BindingInfo parentBindingInfo, string parentBandName, TreeNodesCollection boundRootNodesCollection, string bandName )
		{
			if ( treeControl == null )
				throw new ArgumentNullException("treeControl");

			if ( bindingManager == null )
				throw new ArgumentNullException("bindingManager");

			this.bandName = bandName;
			this.treeControl = treeControl;
			this.bindingManager = bindingManager;
			// The binding manager is cast to CurrencyManager without a check, so a PropertyManager
			// passed here throws InvalidCastException.
			this.bindingManager.PositionChanged += new EventHandler( this.bindingManager_PositionChanged );
			( (CurrencyManager)this.bindingManager).ItemChanged += new ItemChangedEventHandler( bindingManager_ItemChanged );

			IBindingList dataList = ((CurrencyManager) this.bindingManager).List as IBindingList;
			// Schema change tracking (ListChanged) is hooked only in design mode, and OnDispose
			// unhooks it under the same condition.
			if ( dataList != null && this.treeControl.IsDesignMode )
			{
				this.InitializePropertyDescriptorInfo();
				dataList.ListChanged += new ListChangedEventHandler( this.dataList_ListChanged );
			}

			this.parentBandName = parentBandName;
			this.parentBindingInfo = parentBindingInfo;
			this.boundRootNodesCollection = boundRootNodesCollection;
		}

		private void InitializePropertyDescriptorInfo()
		{

			// Get the shape prop descriptors
			PropertyDescriptorCollection propDescCollection = this.bindingManager.GetItemProperties();

			this.propertyDescriptorInfo = this.treeControl.PropertyDescriptorManager.GetPropDescWrapper( propDescCollection );

		}
		#endregion Private Methods

		#region Private - Event Handlers
		
		/// <summary>
		/// Moves the tree's ActiveNode to match the list position. The inPositionChanged flag and
		/// the tree's inSetBindingManagerPosition flag stop this from re-entering when setting
		/// ActiveNode moves the position back.
		/// </summary>
		private void bindingManager_PositionChanged( object sender, EventArgs e )
		{
			// only proceed if the bindingManager is the one the TreeControl is using for its bindings.
			if ( this.treeControl.SynchronizeCurrencyManager &&
				! this.inPositionChanged &&
				! this.treeControl.inSetBindingManagerPosition &&
				! this.treeControl.IsDesignMode )
			{
				try
				{
					this.inPositionChanged = true;
					this.treeControl.ActiveNode = this.GetActiveNode( this.bandName );
				}
				finally
				{
					this.inPositionChanged = false;
				}
			}
		}

		private void bindingManager_ItemChanged( object sender, ItemChangedEventArgs e )
		{
			if ( this.boundRootNodesCollection != null )
			{
				// Index -1 means the whole list was reset, so every bound root node is marked
				// dirty.
				if ( e.Index == -1 )
					this.boundRootNodesCollection.SetBoundNodesDirty( true, true );

				this.treeControl.UIElement.DirtyChildElements();
			}

			// When the list is reset, check the binding manager count against the number
			// of child nodes of the active parent node. If they are different then dirty
			// the child node collection.
			//
			if ( e.Index == -1 )
			{
				TreeNodesCollection boundRootNodesCollection = this.GetBoundRootNodesCollection( );
				// Check as to whether the collection exists
				if ( boundRootNodesCollection != null && this.parentBindingInfo != null )
				{	
					UltraTreeNode node = this.parentBindingInfo.GetActiveNode( this.parentBindingInfo.bandName );

					if ( node != null && node.HasNodesCollectionBeenCreated )
					{
						int prevNodesCount = node.Nodes.Count;
						BindingManagerBase childBindingMgr = this.BindingManager;
						if ( childBindingMgr != null )
						{
							// A count mismatch or a negative position means the existing child
							// nodes no longer match the list, so they are rebuilt.
							if ( childBindingMgr.Count != prevNodesCount || childBindingMgr.Position < 0 )
							{
								node.Nodes.SetBoundNodesDirty( true, true );

								this.treeControl.UIElement.DirtyChildElements();
							}
						}
					}
				}
			}
		}

		private void dataList_ListChanged( object sender, ListChangedEventArgs e )
		{
			switch ( e.ListChangedType )
			{
				case ListChangedType.PropertyDescriptorAdded:
					this.dataList_PropertyDescriptorAdded( e );
					break;

				case ListChangedType.PropertyDescriptorChanged:
					this.dataList_PropertyDescriptorChanged( e );
					break;
				case ListChangedType.PropertyDescriptorDeleted:
					this.dataList_PropertyDescriptorDeleted( e );
					break;
			}

		}

		
		/// <summary>
		/// Adds a column for each newly added property whose name is not already in the column set.
		/// Columns are added only when AutoGenerateColumnSets is on.
		/// </summary>
		internal void dataList_PropertyDescriptorAdded( ListChangedEventArgs e )
		{
			if ( this.TreeControl.ColumnSettings != null && this.TreeControl.ColumnSettings.AutoGenerateColumnSets )
			{
				UltraTreeColumnSet columnSet = this.FindColumnSet();
				if ( columnSet != null )
				{
					// save off copy of the original propertyDescriptorInfo
					PropertyDescriptorInfo origInfo = this.propertyDescriptorInfo;

					// get the new info
					this.InitializePropertyDescriptorInfo();

					PropertyDescriptorInfo 
						newInfo = this.propertyDescriptorInfo;

					// New info comes first, so the result holds the descriptors that exist now but
					// did not before.
					PropertyDescriptor[] newPds = PropertyDescriptorInfo.FindDifferentPropertyDescriptors( newInfo, origInfo );

					if ( newPds != null )
					{
						foreach ( PropertyDescriptor pd in newPds )
						{
							if ( ! columnSet.Columns.Exists( pd.Name ) )
							{
								UltraTreeNodeColumn gridColumn = TreeUtils.GenerateColumn( pd );

								// Add the column to the column set 
								columnSet.Columns.Add( gridColumn );
							}
						}
					}
				}
			}
		}

		private void dataList_PropertyDescriptorChanged( ListChangedEventArgs e )
		{
			if ( this.TreeControl.ColumnSettings != null && this.TreeControl.ColumnSettings.AutoGenerateColumnSets )
			{
				UltraTreeColumnSet columnSet = this.FindColumnSet();
				if ( columnSet != null )
				{
					// save off copy of the original propertyDescriptorInfo
					PropertyDescriptorInfo origInfo = this.propertyDescriptorInfo;

					if ( origInfo != null )
					{
						// A renamed property is found by comparing its current Name with the name
						// recorded when the wrapper was built, and the column still keyed by the
						// old name is regenerated.
						foreach ( PropertyDescriptor pd in origInfo.PropertyDescriptorCollection )
						{
							string name = (string)origInfo.OriginalPropNames[ pd ];
							if ( pd.Name != name )
							{
								int index = columnSet.Columns.IndexOf( name );

								// If we find the column name, then just update it and don't bother regenerating all the columns
								if ( index >= 0 )
									TreeUtils.GenerateColumn( pd, columnSet.Columns[index] );
							}
						}
					}

					// The info is reread only after the renames are applied, because the old
					// wrapper holds the original names.
					this.InitializePropertyDescriptorInfo();
					PropertyDescriptorInfo newInfo = this.propertyDescriptorInfo;

					PropertyDescriptor[] dpdChanged = PropertyDescriptorInfo.FindSamePropertyDescriptors( newInfo, origInfo );

					if ( dpdChanged != null )
					{						
						foreach ( PropertyDescriptor pd in dpdChanged )
						{
							// If we find the column name, then just update it and don't bother regenerating all the columns
							int index = columnSet.Columns.IndexOf( pd.Name );
							if ( index >= 0 )
								TreeUtils.GenerateColumn( pd, columnSet.Columns[index] );
						}
					}
				}
			}
		}

		private void dataList_PropertyDescriptorDeleted( ListChangedEventArgs e )
		{
			if ( this.TreeControl.ColumnSettings != null && this.TreeControl.ColumnSettings.AutoGenerateColumnSets )
			{
				UltraTreeColumnSet columnSet = this.FindColumnSet();
				if ( columnSet != null )
				{
					// save off copy of the original propertyDescriptorInfo
					PropertyDescriptorInfo origInfo = this.propertyDescriptorInfo;

					// get the new info
					this.InitializePropertyDescriptorInfo();

					PropertyDescriptorInfo
						newInfo = this.propertyDescriptorInfo;

					// The argument order is the reverse of the Added case, so the result holds the
					// descriptors that were removed.
					PropertyDescriptor[] pdOld = PropertyDescriptorInfo.FindDifferentPropertyDescriptors( origInfo, newInfo );

					if ( pdOld != null )
					{
						foreach ( PropertyDescriptor pd in pdOld )
						{
							int index = columnSet.Columns.IndexOf( pd.Name );
							if ( index >= 0 )
							{
								UltraTreeNodeColumn gridColumn = columnSet.Columns[ index ];
								columnSet.Columns.Remove( gridColumn );
							}
						}
					}
				}
			}
		}

		#endregion Private - Event Handlers

		#region Protected Methods

		/// <summary>
		/// Disposes of the object causing it to be unusable.
		/// </summary>
		/// <seealso cref="DisposableObject.IsDisposed"/>
		protected override void OnDispose( )
		{
			// Unhook from events.
			//
			this.bindingManager.PositionChanged -= new EventHandler( this.bindingManager_PositionChanged );
			((CurrencyManager)this.bindingManager).ItemChanged -= new ItemChangedEventHandler( bindingManager_ItemChanged );

			IBindingList dataList = ((CurrencyManager) this.bindingManager).List as IBindingList;
			if ( dataList != null && this.treeControl.IsDesignMode )
			{
				dataList.ListChanged -= new ListChangedEventHandler( this.dataList_ListChanged );
			}
		}

		#endregion Protected Methods

		#region Private Data Members

		private BindingManagerBase bindingManager;
		private BindingInfo		parentBindingInfo;
		private UltraTree		treeControl;
		private TreeNodesCollection boundRootNodesCollection;
		private string			parentBandName;
		private string			bandName;

		private PropertyDescriptorInfo propertyDescriptorInfo;
		
		bool inPositionChanged;

		#endregion Private Data Members


	}
}
