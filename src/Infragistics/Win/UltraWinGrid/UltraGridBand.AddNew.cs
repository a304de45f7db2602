using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
public partial class UltraGridBand :
    Infragistics.Shared.KeyedSubObjectBase,
    ISelectionStrategyProvider,
    System.Runtime.Serialization.ISerializable,
    Infragistics.Win.Layout.ILayoutGroup
{
	internal UltraGridRow InternalAddNew( )
	{
		UltraGrid grid = this.layout.Grid as UltraGrid;
		if ( null == grid )
			return null;
		
		UltraGridRow activeRow = grid.ActiveRow;
		UltraGridRow row = null;

		// If the ActiveRow is an unmodified AddRow invoke the logic in EnterEditMode
		// that puts the cell into edit mode or adds a new row.
		//
		if ( null != activeRow &&
			activeRow.IsUnModifiedAddRowFromTemplate &&
			this == activeRow.Band )
		{
			UltraGridCell activeCell = grid.ActiveCell;
			if ( null != activeCell && activeCell.Row != activeRow )
				activeCell = null;

			if ( null == activeCell || ! activeCell.IsInEditMode )
			{
				if ( null != activeCell && activeCell.CanEnterEditMode && activeCell.CanBeModified )
					activeCell.EnterEditMode( false );
				else
					activeRow.EnterFirstCellInEditMode( );
			}

			return activeRow;
		}
		
		try
		{
			UltraGridLayout layout = this.Layout;

			// If we fail to exit edit mode, we should not continue.
			//
			if ( layout != null && !layout.ExitEditModeHelper( true, true ) )
				throw new InvalidOperationException( Shared.SR.GetString("LE_InvalidOperationException_4") );

			row = this.AddNew( false );

			if ( null != row && null == grid.ActiveCell 
				&& this.Layout.ActiveRow == row )
				row.EnterFirstCellInEditMode( );
		}
		catch (Exception ex)
		{
			DataErrorInfo data	= new DataErrorInfo(ex, null, null, null, DataErrorSource.RowAdd,  
				Shared.SR.GetString("DataErrorRowAddMessage", ex.Message));	

			grid.InternalHandleDataError( data );
		}

		// The new row is returned after a successful add, otherwise null.
		return row;
	}

	/// <summary>
	/// Adds a new row to the band. Returns null if the new row cannot be created.
	/// </summary>
	public UltraGridRow AddNew( )
	{
		return this.AddNew( true );
	}

	/// <summary>
	/// When calledFromAddNew is true, as from the public AddNew, a failed update of the active row
	/// does not stop the add. In OnUpdate mode the active row is not updated here at all.
	/// </summary>
	internal UltraGridRow AddNew( bool calledFromAddNew )
	{
		// If the active row is modified, then update it first.
		//
		UltraGridRow activeRow = this.Layout.ActiveRow;
		UltraGrid dataGrid = this.Layout.Grid as UltraGrid;

		if ( null != activeRow )
		{
			if ( null == dataGrid || UpdateMode.OnUpdate != dataGrid.UpdateMode )
			{
				if ( ! activeRow.Update( ) && ! calledFromAddNew )
					return null;
			}
		}

		#region Retrieve AddNew Context

		UltraGridGroupByRow groupByRow;

		bool contextFound = this.GetAddNewContext( out groupByRow );

		if ( ! contextFound )
			throw new InvalidOperationException( Shared.SR.GetString("LER_Exception_328") );

		if ( this.HasGroupBySortColumns )
		{
			if ( groupByRow == null )
				throw new InvalidOperationException( Shared.SR.GetString("LER_Exception_329") );
		}

		#endregion // Retrieve AddNew Context

		RowsCollection rows = this.GetCurrentParentRowsForAddNew( );

		UltraGridRow row = null;

		// Bands whose rows show a template add row add through that template. Other bands add
		// directly to the data list.
		if ( rows != null && rows.TemplateRowLocationDefault != TemplateAddRowLocation.None )
		{
			rows.AddTemplateAddRowToDataListHelper( true, out row );
		}
		else
		{
			row = this.AddNewHelper( rows );
		}
		
		return row;
	}

	internal UltraGridRow AddNewHelper( RowsCollection rows )
	{
		UltraGridLayout layout = this.layout;
		UltraGrid grid = layout.Grid as UltraGrid;

		if ( null == grid )
            throw new NotSupportedException( Shared.SR.GetString("LER_EXCEPTION_314" ) );

        if ( null != rows && rows.IsGroupByRows )
            throw new NotSupportedException( "Can't add a row to group-by rows collection." );

        if ( rows == null )
        {
            // Get the current parent row via the position of the binding manager.
            rows = GetCurrentParentRowsForAddNew( );

            // With no rows given, the rows collection is found from the row at the band binding
            // manager's current position, which may lie in a different parent collection.
            UltraGridRow row = rows == null ? null : rows.GetRowWithListIndex( this.BindingManager.Position );
            rows = row == null ? null : row.ParentCollection;
        }

		UltraGridGroupByRow groupByRow = null;
		bool contextFound = false;
		System.Collections.IList dataList = null;

		if ( null != rows )
		{
			groupByRow = rows.ParentRow as UltraGridGroupByRow;

			dataList = rows.ResolvedDataList;

			contextFound = dataList != null;
		}

		if ( ! contextFound )
            throw new InvalidOperationException( Shared.SR.GetString("LER_Exception_328" ) );

		if (!this.AllowAdd(dataList))
			throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_6"));

		if ( this.HasGroupBySortColumns )
		{
			if ( groupByRow == null )
				throw new InvalidOperationException( Shared.SR.GetString("LER_Exception_329") );
		}

		// Returns null rather than throwing when the collection has already reached its maximum
		// row count.
		if ( null != rows && ! rows.ContainsLessThanMaxRows )
			return null;

		// Make sure the parent row is expanded
		//
		if ( rows.ParentRow != null )
		{
			// The new row must be visible under its parent. If an ancestor or the parent refuses
			// to expand, for example because an event cancels it, no row is added.
			if ( ! rows.ParentRow.ExpandAncestors() )
				return null;

			rows.ParentRow.Expanded = true;

			// Setting Expanded can be vetoed, so it is read back.
			if ( ! rows.ParentRow.Expanded )
				return null;
		}

		BeforeRowInsertEventArgs e = new BeforeRowInsertEventArgs( this, rows.ParentRow );

		// Handlers can cancel the insert through BeforeRowInsert. In that case null is returned
		// and the data list is never touched.
		grid.FireEvent( GridEventIds.BeforeRowInsert, e );

		if ( e.Cancel )
			return null;

		UltraGridRow newRow = null;

		try
		{
			// set a flag so we can intercept the ListChanged event
			this.inAddNew = true;
			this.addedRow = null;

			if ( dataList is System.ComponentModel.IBindingList )
			{
				bool inAddingTemplateAddRowAtBegin = rows.inAddingTemplateAddRow;
				rows.inAddingTemplateAddRow = false;

				int rowsCountAtBegin = 0;
				try
				{
					RowsCollection rowsAtBegin = rows.TopLevelRowsCollection;

					// If we are inside an edit mode for a parent row, then we 
					// need to end it first.
					//
					if ( rowsAtBegin != null && rowsAtBegin.ParentRow != null )
						rowsAtBegin.ParentRow.EndEdit( );

					System.Windows.Forms.BindingManagerBase bm = this.ParentBand == null ? null : this.ParentBand.BindingManager;
					if ( bm != null )
						bm.EndCurrentEdit( );

					if ( null != bm )
					{
						UltraGridRow addRow = rows.TopLevelRowsCollection.ParentRow;
						if ( null != addRow && addRow.InternalIsAddRow && addRow.AreAllAncestorsCurrentRows
							&& null != addRow.ParentCollection 
							&& addRow.ParentCollection.Count > 1 )
						{
							// To force the parent binding manager to commit the pending add row,
							// the position is moved to a neighbouring row and then restored. The
							// row before is used, or the row after when the add row is first
							// (ListIndex 3 gives 2, ListIndex 0 gives 1). ParentCollection.Count >
							// 1 guarantees such a neighbour exists.
							int position = addRow.ListIndex - 1;
							if ( position < 0 )
								position = addRow.ListIndex + 1;

							int origPos = bm.Position;

							// Ignore the position change so the view doesn't get rebuilt.
							// 
							bool origIgnoreDataSourePositionChange = this.layout.IgnoreDataSourePositionChange;
							// While the position is moved away and back, the layout must ignore
							// position changes. Otherwise each move would rebuild the view. The
							// original flag is restored in the inner finally, so it is reset even
							// if restoring the position throws.
							this.layout.IgnoreDataSourePositionChange = true;
							try
							{
								bm.Position = position;
							}
							catch ( Exception )
							{
								// There could be an exception thrown if the new position is invalid.
							}
							finally
							{
								try
								{
									bm.Position = origPos;
								}
								finally
								{
									this.layout.IgnoreDataSourePositionChange = origIgnoreDataSourePositionChange;
								}
							}
						}
					}
				}
				catch ( Exception ex )
				{
					throw new InvalidOperationException( Shared.SR.GetString( "LER_Exception_330", ex.Message ) );
				}
				finally
				{
					// This runs in finally, so the inAddingTemplateAddRow flag is always restored,
					// even when ending the parent edits throws and is rethrown as
					// InvalidOperationException.
					rowsCountAtBegin = rows.Count;
					rows.inAddingTemplateAddRow = inAddingTemplateAddRowAtBegin;
				}

				// If any of our ancestors aren't current, adding a new row through the
				// binding manager will screw things up
				//
				if ( this.BindingManager != null && ( rows.ParentRow == null || rows.ParentRow.AreAllAncestorsCurrentRows ) )
				{
					this.BindingManager.AddNew( );

					// Make the added row current on the binding manager.
					// 
					try
					{
						// addedRow is filled only while inAddNew is set, by code that intercepts
						// the ListChanged event. If it is still null here, the row is found later
						// as the last row.
						if ( null != this.addedRow && null != this.BindingManager 
							&& this.BindingManager.Position != this.addedRow.ListIndex )
						{
							this.BindingManager.Position = this.addedRow.ListIndex;
						}
					}
					catch ( Exception )
					{
						// Catch the exception because we don't want to mask the real exception if
						// there's one thrown by the binding manager.
					}
				}
				else
				{
					// Dirty the rows and refetch the resolved data-list to ensure
					// that we get an updated list
					//
					rows.DirtyDataList();

					dataList = rows.ResolvedDataList;

					if ( dataList is System.ComponentModel.IBindingList )
						((IBindingList)dataList).AddNew();
					else
						return null;
				}
			}
			else if (1 == Columns.BoundColumnsCount)
			{
				UltraGridColumn column = Columns[0];
				if (column.PropertyDescriptor is ValuePropertyDescriptor && DataBindingUtils.IsKnownType(column.PropertyDescriptor.PropertyType))
				{
					object obj = CreateObjectOfKnownType(column.PropertyDescriptor.PropertyType);
					dataList.Add(obj);
					rows.DirtyRows();

					// Set the BindingManager's Position to be the new row.
					try
					{
						// The new item sits at the end of the list, so Count - 1 is its index. A
						// list that now holds 5 items gives position 4.
						if (null != this.BindingManager && this.BindingManager.Position != dataList.Count - 1)
							this.BindingManager.Position = dataList.Count - 1;
					}
					catch (Exception)
					{
						// Catch the exception because we don't want to mask the real exception if
						// there's one thrown by the binding manager.
					}
				}
				else
					throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_7"));
			}
			else
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_7"));

			if ( rows.IsRowsDirty )
				rows.SyncRows();
		}
		finally
		{
            // addedRow is read before it is cleared in finally. On failure the exception still
            // propagates, and the inAddNew and addedRow flags are always reset.
            newRow = this.addedRow;

			this.inAddNew = false;
			this.addedRow = null;
		}

		// When no ListChanged event gave the row, the last row in the collection is taken to be
		// the new one.
		if ( newRow == null )
			newRow = rows.GetRowWithListIndex( rows.Count - 1 );

		if ( null != newRow )
		{
			// Set the active row to the newly added row.
			// 
			if ( null != grid )
			{
				// When the grid follows the currency manager, the position change made above
				// already activates the row. The temporary active row is set only when it does
				// not.
				if ( !grid.SyncWithCurrencyManager || null == this.BindingManager )
					grid.SetTempActiveRow( newRow, false );
			}
            
			// Set SetDataChanged so that we will attempt to 
			// save it.
			//
			newRow.SetDataChanged( true );

            // Ensure the row is scrolled into view
			//
			RowScrollRegion rsr = layout.ActiveRowScrollRegion;

			if ( null == rsr && layout.RowScrollRegions.Count > 0 )
				rsr = layout.RowScrollRegions[0];

			if (rsr != null)
			{
				// The temporary active row is assigned before the visible rows are rebuilt, so
				// scrolling sees the new row as active.
				if ( null != grid )
					grid.EnsureTempActiveRowAssigned( );

				rsr.RegenerateVisibleRows( );

				rsr.ScrollRowIntoView( newRow );
			}
		}

        if (newRow != null)
        {
            RowEventArgs e2 = new RowEventArgs(newRow);
            grid.FireEvent(GridEventIds.AfterRowInsert, e2);
        }
		
		return newRow;
	}

	internal System.Windows.Forms.BindingManagerBase BindingManager
	{
		get{return this.bindingManager;}
	}

	internal string DataMember
	{
		get{return this.dataMember;}
	}

    /// <summary>
    /// The key comes from the parent column's property name for child bands. Otherwise it comes
    /// from the BindingSource data member, then the ITypedList list name, then the list type name,
    /// and finally the data member string. Calc references are removed under the old key and added
    /// again under the new one, so the order around base.Key matters.
    /// </summary>
    private void InitBandKey( )
    {
        string key = null;
		if ( null != this.parentColumn )
			key = this.parentColumn.PropertyDescriptor.Name;
        else if ( this.bindingManager is System.Windows.Forms.CurrencyManager
			&& ((System.Windows.Forms.CurrencyManager)this.bindingManager).List != null )
		{
			System.Windows.Forms.CurrencyManager cm = (System.Windows.Forms.CurrencyManager)this.bindingManager;

			if ( cm.List is System.ComponentModel.ITypedList )
			{
				System.Windows.Forms.BindingSource bindingSource = cm.List as System.Windows.Forms.BindingSource;

				// Use the data member of a binding source as the key.
				if (bindingSource != null)
				{
					key = bindingSource.DataMember;
				}
				
				if ( null == key || 0 == key.Length )
				{
					key = ((System.ComponentModel.ITypedList)cm.List).GetListName( null );
				}
			}
			else
				key = cm.List.GetType().Name;
		}
        else
            key = this.dataMember;

        // Remove the calc references before the key is changed.
        this.RemoveCalcReferences();

		base.Key = key;

		// When the band key is changed, the reference data cached in the
		// columns needs to be reset.
		//
		ColumnEnumerator columnsEnumerator = null;
		try
		{
            columnsEnumerator = this.Columns.GetEnumerator();

			while (columnsEnumerator.MoveNext())
			{
                UltraGridColumn ugc = columnsEnumerator.Current;

                ugc.BumpCalcReferenceParserInstanceVersion( );                
            }
		}
		finally
		{
			System.IDisposable columnsEnumeratorAsDisposable = columnsEnumerator;
			if (columnsEnumeratorAsDisposable != null)
				columnsEnumeratorAsDisposable.Dispose();
		}

        // Add the calc references with the new key.
        this.AddCalcReferences();
    }

	internal void InitListManager(System.Windows.Forms.BindingManagerBase bindingManager, string dataMember, UltraGridBand[] oldBands)
	{
		this.UnWireDataSource( );
		this.dataMember = dataMember;
		this.bindingManager = bindingManager;
    
        // Calculate band key before the call to InitColumns so 
        // calc references are processed with the proper key.
        // 
        this.InitBandKey( );

		this.InitColumns( oldBands );

		// We should hook into list irrespective of whether the columns were recreated.
		//
		this.hookIntoList = true;

		if ( this == this.Layout.Bands[0] )	
			this.Layout.Rows.BindToList();

		// When only the data structure is extracted, the data source is not wired. The binding
		// manager is cleared so the band does not act as if it were bound.
		if (this.Layout != null && this.Layout.ExtractDataStructureOnly)
		{
			// if we don't wire the data source, clear the binding manager so the
			// grid returns to the correct mode behavior.
			this.bindingManager = null;
			return;
		}

		this.WireDataSource();
	}

	private static void EnsureBindingManagerLoaded( UltraGridColumn chapteredColumn, UltraGridBand band )
	{
		if ( null != chapteredColumn
			// We can get a null PropertyDescriptor.
			//
			&& null != chapteredColumn.PropertyDescriptor )
		{
			string dataMember;
			System.Windows.Forms.BindingManagerBase childBandBindingManager = chapteredColumn.CreateChildBandBindingManagerHelper( out dataMember );
			if ( null != childBandBindingManager )
			{
				chapteredColumn.InitPropertyDescriptor( chapteredColumn.PropertyDescriptor, null );
			}
		}
	}

	private void EnsureChildBandsLoaded( )
	{
		UltraGridLayout layout = this.Layout;
		// Missing binding managers are created only for chaptered columns within the enforced
		// maximum band depth. A band at level MaxBandDepthEnforced - 1 gets no children.
		if ( this.GetChildBandCount( ) < Columns.ChapteredColumnsCount && null != layout && 
			this.HierarchicalLevel < layout.MaxBandDepthEnforced - 1 )
		{
			for ( int i = 0, count = this.Columns.Count; i < count; i++ )
			{
				UltraGridColumn column = this.columns[i];

				if ( column.IsChaptered )
				{
					UltraGridBand bb = GridUtils.GetBandAssociatedWithChapteredColumn( column );
					if ( null == bb || null == bb.bindingManager )
						UltraGridBand.EnsureBindingManagerLoaded( column, bb );
				}
			}
		}
		else if ( null != this.Layout && null != this.Layout.SortedBands )
		{
			BandsCollection sortedBands = this.Layout.SortedBands;
			for ( int i = 0, count = sortedBands.Count; i < count; i++ )
			{
				UltraGridBand bb = sortedBands[i];

				if ( null != bb && null == bb.bindingManager )
					UltraGridBand.EnsureBindingManagerLoaded( bb.ParentColumn, bb );
			}
		}
	}

	internal bool IsBoundToIBindingList
	{
		get
		{
			return null != this.BindingList;
		}
	}

	internal static object CreateObjectOfKnownType( System.Type type )
	{
		return Infragistics.Win.DataBindingUtils.CreateObjectOfKnownType( type );
	}

	internal System.ComponentModel.PropertyDescriptorCollection GetItemPropertiesHelper( )
	{
        if (this.bindingManager != null)
		{
            return Infragistics.Win.DataBindingUtils.GetItemProperties( this.bindingManager,
                new DataBindingUtils.ValuePropertyDescriptorCreator(this.GetItemPropertiesCreator) );
		}
		else if ( null != this.ParentColumn )
		{
			UltraGridBand parentBand = this;
			System.ComponentModel.ITypedList parentTypedList = null;
			System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>	grids = new System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>( );

			// Walks up until an ancestor list is an ITypedList, collecting the parent column
			// descriptors on the way. Reversed, they form the accessor path from that list down to
			// this band, which ITypedList.GetItemProperties expects root-first.
			while ( null != parentBand )
			{
				parentTypedList = parentBand.List as System.ComponentModel.ITypedList;

				if ( null != parentTypedList )
					break;

				System.ComponentModel.PropertyDescriptor pd = null == parentBand.ParentColumn ? null : parentBand.ParentColumn.PropertyDescriptor;
				if ( null == pd )
					break;

				grids.Add( pd );

				parentBand = parentBand.ParentBand;
			}

			grids.Reverse( );

			System.ComponentModel.PropertyDescriptor[] pds = grids.ToArray( );

			if ( null != parentTypedList && pds.Length > 0 )
				return parentTypedList.GetItemProperties( pds );

			System.ComponentModel.PropertyDescriptor pdes = this.ParentColumn.PropertyDescriptor;

			// check for IEnumerable<> that can be instantiated as a ValuePropertyDescriptor
			System.Type tempEnumeratedType;
			// A child collection that is an IEnumerable of a known type gets a single column named
			// "Value". Other element types expose their public properties.
			if ( null != pdes && DataBindingUtils.ImplementsGenericIEnumerable( pdes.PropertyType, out tempEnumeratedType ) )
			{
				if ( Infragistics.Win.DataBindingUtils.IsKnownType( tempEnumeratedType ) )
					return new System.ComponentModel.PropertyDescriptorCollection( new System.ComponentModel.PropertyDescriptor[]{this.GetItemPropertiesCreator( tempEnumeratedType, "Value" )} );
				else
				{
					System.ComponentModel.PropertyDescriptorCollection itemPropDescs 
						= System.ComponentModel.TypeDescriptor.GetProperties( tempEnumeratedType );
					if ( null != itemPropDescs && itemPropDescs.Count > 0 )
						return itemPropDescs;
				}
			}
		}

		return null;
	}

	private System.ComponentModel.PropertyDescriptor GetItemPropertiesCreator( System.Type type, string name )
	{
		return new ValuePropertyDescriptor( type, this, name );
	}

	// Returns a boolean specifying whether the columns were recreated or not.
	//
    internal bool InitColumns( UltraGridBand[] oldBands )
	{
		// We need to keep track of how many bound columns
		// we had before we recreate them
		//
		int oldBoundColumnsCount = 0;

		if ( columns != null )
			oldBoundColumnsCount = columns.BoundColumnsCount;

		// get the new property descriptors
		//
		System.ComponentModel.PropertyDescriptorCollection properties = this.GetItemPropertiesHelper();

		if ( properties == null || properties.Count <= 0 )
		{
			// if there are no properties just return if we had no prior columns
			if ( oldBoundColumnsCount == 0 )
			{
				return false;
			}
		}

		// Cache off the reference to the old col collection
		//
		ColumnsCollection oldColumns = this.columns;

		// Clear out the existing collection because we may have to
		// recreate it
		//
		if ( this.columns != null )
		{
			this.columns.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			this.columns = null;
		}

		bool countChanged = false;

		System.Collections.Generic.List<UltraGridColumn> boundColumns = null;

		if ( oldColumns != null )
		{
			boundColumns = new System.Collections.Generic.List<UltraGridColumn>( oldBoundColumnsCount );

			// Create an array of current bound columns
			//
			ColumnEnumerator it = oldColumns.GetEnumerator();

			try
			{	
				while ( it.MoveNext() )
				{
					if ( it.Current.IsBound )
						boundColumns.Add( it.Current );
				}				
			}
			finally
			{
				System.IDisposable disposableIterator = it;

				if ( disposableIterator != null )
					disposableIterator.Dispose();
			}

			if ( properties == null )
				countChanged = true;
			else
				countChanged = properties.Count != oldBoundColumnsCount;

			if ( !countChanged )
			{
				int count = oldBoundColumnsCount;

				for ( int i = 0; i < count; i++ )
				{
					UltraGridColumn column = boundColumns[i];

                    // Bound columns are compared by position: old bound column i must carry the
                    // same name as new property i, otherwise the whole set is rebuilt. The
                    // comparison is case-sensitive and uses the current culture.
                    string key = column.PropertyDescriptor == null ? column.Key : column.PropertyDescriptor.Name;

					if ( string.Compare( key, properties[i].Name, false, System.Globalization.CultureInfo.CurrentCulture ) != 0 )
					{
						countChanged = true;
						break;
					}
				}
			}

			if ( !countChanged )
			{
				// We didn't have anything to recreate
				//
				this.columns = oldColumns;

				this.columns.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				for ( int i = 0; i < oldBoundColumnsCount; i++ )
					boundColumns[i].InitPropertyDescriptor( properties[i], oldBands );

				this.layout.RowScrollRegions.DirtyAllVisibleRows( );

				this.layout.Rows.DirtyRows( );

				this.hookIntoList = true;

				this.layout.Rows.BindToList( );

				return false;
			}
		}

		if ( properties != null )
		{
			System.Collections.IEnumerator it = properties.GetEnumerator( );
            try
            {
			    while ( it.MoveNext() )
			    {
				    System.ComponentModel.PropertyDescriptor descriptor = (System.ComponentModel.PropertyDescriptor)it.Current;
				    UltraGridColumn column = null;

				    // Existing columns are reused by name, so their settings survive a rebuild.
				    // Only new names create new columns, and these are hidden when
				    // NewColumnLoadStyle is Hide.
				    if ( oldColumns != null )
				    {
					    // Look for an existing column with this
					    // key for the new property descriptor
					    //
					    for ( int i = 0; i < oldColumns.Count; i++ )
					    {
						    UltraGridColumn testColumn = oldColumns[i];

						    string key = testColumn.PropertyDescriptor == null ? testColumn.Key : testColumn.PropertyDescriptor.Name;

						    if ( string.Compare( key, descriptor.Name, false, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
						    {
							    column = testColumn;
							    break;
						    }
					    }
				    }

				    // if a column was not found create a new one
                    //
				    if( null == column )
				    {
					    column = new UltraGridColumn( this );

					    if ( null != this.Layout && 
						    NewColumnLoadStyle.Hide == this.Layout.NewColumnLoadStyleInEffect )
					    {
						    column.Hidden = true;
					    }
				    }

				    column.InitPropertyDescriptor( descriptor, oldBands );

				    this.Columns.InternalAdd( column );
                }
			}
            finally
            {
				System.IDisposable disposableIterator = it as System.IDisposable;

				if ( disposableIterator != null )
					disposableIterator.Dispose();
            }
		}

		if ( null != oldColumns )
		{
			// Remove the bands of chaptered columns that are gone.
			UltraGridBand cb;
			UltraGridLayout l = this.Layout;
			if (l != null)
			{
				// Child bands whose chaptered column no longer exists are removed from the layout.
				for (int i = 0; i < oldColumns.Count; i++ )
				{
					UltraGridColumn col = oldColumns[i];
					if ( col != null && col.IsChaptered && !Columns.Contains( col ) )
					{
						cb = l.Bands.GetChildBand( col );
						if(cb != null)
							l.Bands.InternalRemove(cb);
					}
				}
			}

			int colCount = oldColumns.Count;

			// Check to see if any unbound columns remain and if so 
			// add them back to the new columns collection
			//
			for ( int i = oldBoundColumnsCount; i < colCount; i++ )
			{
				UltraGridColumn	col = oldColumns[i];

				// Don't re-add a column with the same key as a bound column.
				//
				if ( !this.Columns.Exists( col.Key ) )
					this.Columns.InternalAdd( col );
			}
		}

		this.orderedColumnsDirty = true;

		this.BumpColumnsVersion( );

		if ( countChanged && this.HasSortedColumns )
			this.SortedColumns.VerifyColumns( );

        this.layout.RowScrollRegions.DirtyAllVisibleRows( );

        if ( layout.IsRowsCollectionAllocated )
			this.layout.Rows.DirtyRows( );

        this.hookIntoList = true;

        // Use the IsRowsCollectionAllocated property because
        // layout.Rows would allocate the rows.
        //
        if ( layout.IsRowsCollectionAllocated )
        {
			this.layout.Rows.DirtyRows( );

            this.layout.Rows.BindToList();
        }

		layout.ColScrollRegions.DirtyMetrics();

		this.DirtyRowLayoutCachedInfo();

        // Return true because the columns were recreated.
        //
        return true;
    }

	/// <summary>
	/// Called when a column has been added, removed or changed.
	/// </summary>
	/// <param name="e">Arguments containing information about the changed column.</param>
    internal void ColumnAddedRemovedChangedHandler( System.ComponentModel.ListChangedEventArgs e )
    {
		System.ComponentModel.PropertyDescriptorCollection newProperties = this.GetItemPropertiesHelper( );

		// Re-init the band key since it can change if the list changed.
		// 
		this.InitBandKey( );

		bool dirtyGrid = false;

        // reset the interned keys
        //
        for ( int i = 0; i < this.Columns.Count; i++ ) 
        {
            this.Columns[i].InternalResetInternedKey();
        }

		if ( newProperties != null )
		{
			for ( int i = 0; i < newProperties.Count; i++ )
			{
				System.ComponentModel.PropertyDescriptor descriptor = newProperties[i];

				// Matching by index is allowed only for PropertyDescriptorChanged, where a
				// property may have been renamed in place.
				bool allowIndexMatching = e.ListChangedType == ListChangedType.PropertyDescriptorChanged;
				UltraGridColumn column = this.Columns.FindMatchingColumn( descriptor, allowIndexMatching );

				if ( null == column )
				{
					column = new UltraGridColumn( this );

                    if ( null != this.Layout && 
						NewColumnLoadStyle.Hide == this.Layout.NewColumnLoadStyleInEffect )
                    {
                        column.Hidden = true;
                    }

    				column.InitPropertyDescriptor( descriptor, null );

					// Insert the new column at the spot that matches the PropertyDescriptor in 
					// the list.
					// 
					this.Columns.InternalInsert( i > columns.BoundColumnsCount ? columns.BoundColumnsCount : i, column );

					dirtyGrid = true;
				}
				else
				{
					// ideally should only call this if the property descriptor has changed
                    //
					column.InitPropertyDescriptor( descriptor, null );

					dirtyGrid = true;
				}
			}
		}

		// remove any bound columns that are gone
		// we decrement i when we remove a column and want to check the new
		// column we just shifted down into this slot
        //
		for ( int i = 0; i < this.Columns.Count; i++ )
		{
			UltraGridColumn column = this.Columns[i];

			if ( column.IsBound )
			{
				System.ComponentModel.PropertyDescriptor descriptor =  
					null == newProperties ? null : newProperties.Find(column.Key, true);

				if ( null == descriptor )
				{
					// If the column is chaptered then we should get rid of the associated
					// band as well.
					//
					if ( column.IsChaptered )
					{
						// A removed chaptered column takes its child band with it, and the count
						// of scrollable rows changes.
						UltraGridBand chapterBand = null == this.Layout || null == this.Layout.Bands ? null : this.Layout.Bands.FindBand( column );
						if ( null != chapterBand )
						{
							this.Layout.Bands.InternalRemove( chapterBand );
							this.Layout.BumpScrollableRowCountVersion( );
						}
					}

					this.Columns.InternalRemoveColumn( column );

					// decrement the counter so we reevaluate this slot
					//
					i--;

					dirtyGrid = true;
				}
			}
		}

		// Update the ordered columns collection if a column changes
		//
		this.orderedColumnsDirty = true;

		this.BumpColumnsVersion( );

		if ( dirtyGrid )
		{
			if ( this.HasSortedColumns )
				this.SortedColumns.VerifyColumns( );

			// If RowEditTemplate exists, then notify it of column changes.
			// 
			if ( null != this.RowEditTemplate )
				this.RowEditTemplate.OnBandColumnsChanged( );
		}

        // If we had columns missing and or new ones our visible mask that is
        // dependant on the current rows collection is no longer valid so
        // dirty it
        //
        layout.SynchronizedColListsDirty = true;

		this.layout.RowScrollRegions.DirtyAllVisibleRows();
		this.layout.ColScrollRegions.DirtyMetrics( );

		this.DirtyRowLayoutCachedInfo( );
    }

	internal int ColumnsVersion
	{
		get
		{
			return this.columnsVersion;
		}
	}

	/// <summary>
	/// Increments the version of the columns and dirties the caches
	/// that depend on the column order.
	/// </summary>
	internal void BumpColumnsVersion( )
	{
		this.columnsVersion++;
		this.orderedColumnsDirty = true;

		// Tab ordered columns depends on header positions. So dirty that as well.
		// 
		this.DirtyTabOrderedColumns( );

        this.ClearDrawCache();
    }

	#region Columns

	/// <summary>
	/// A collection of <see cref="UltraGridColumn">UltraGridColumns</see> that define the columns that appear in this band.
	/// </summary>
    /// <remarks>
    ///<p class="body">The <b>Columns</b> collection contains <see cref="UltraGridColumn"/> objects that define the properties of the columns in the grid that are members of this band.</p>
    /// </remarks>
	[System.ComponentModel.Editor(typeof(ColumnUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[ LocalizedDescription("LD_UltraGridBand_P_Columns") ]
	[ LocalizedCategory( "LC_Collection" ) ]
	public ColumnsCollection Columns 
	{
		get
		{
			if ( null == this.columns )
			{
				this.columns = new ColumnsCollection( this );

				this.columns.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			return this.columns;
		}
	}

	internal bool HasColumnsBeenAllocated
	{
		get{ return null != this.columns; }
	}

	/// <summary>
	/// Used by the CodeDom serializer to determine if the <see cref="Columns"/> collection should be serialized.
	/// </summary>
	/// <returns>True if the Columns collection should be serialized.</returns>
	protected bool ShouldSerializeColumns()
	{
		if (this.columns != null)
		{
			// With AlwaysSerializeBandsAndColumns set, any non-empty collection is serialized,
			// even when no column differs from its defaults.
			if (this.columns.Count > 0 && this.Layout != null && this.Layout.AlwaysSerializeBandsAndColumns)
				return true;

			foreach (UltraGridColumn column in this.columns)
			{
				if (column.ShouldSerialize())
					return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Resets the <see cref="Columns"/> property to its default value.
    /// </summary>
    public void ResetColumns()
    {
	    if (this.columns != null)
	    {
		    // Unbound columns are removed. Bound columns are only reset, because they come from
		    // the data source.
		    this.columns.ClearUnbound();

		    foreach (UltraGridColumn column in this.columns)
		    {
			    column.Reset();

			    // force the positions to get reinitialized
			    if ( column.IsHeaderAllocated )
			    {
				    column.Header.InternalResetVisiblePos();
				    this.orderedColumnsDirty = true;
			    }
		    }
	    }
    }

	#endregion Columns


	#region Groups

	/// <summary>
	/// A collection of <see cref="UltraGridGroup">UltraGridGroups</see> that represent the column groups in the grid.
	/// </summary>
    /// <remarks>
    ///<p class="body">A <b>GroupsCollection</b> provides a collection of column groups in the grid. The collection contains objects of type <see cref="UltraGridGroup"/>.</p>
    /// </remarks>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[ LocalizedDescription("LD_UltraGridBand_P_Groups") ]
	[ LocalizedCategory( "LC_Collection" ) ]
	public GroupsCollection Groups 
	{
		get
		{
			if ( null == this.groups )
			{
				this.groups = new GroupsCollection( this );

				this.groups.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			return this.groups;
		}
	}

	/// <summary>
	/// Used by the CodeDom serializer to determine if the <see cref="Groups"/> collection should be serialized.
	/// </summary>
	/// <returns>True if the Groups collection should be serialized.</returns>
	protected bool ShouldSerializeGroups()
	{
		return ( null != this.groups && this.groups.Count > 0 );
	}

	#endregion Groups

	#region SortedColumns

	/// <summary>
	/// Used by the CodeDom serializer to determine if the <see cref="SortedColumns"/> collection should be serialized.
	/// </summary>
	/// <returns>True if the SortedColumns collection should be serialized.</returns>
	protected bool ShouldSerializeSortedColumns()
	{
		// Column IDs that have been serialized but not yet resolved still count as content, so
		// they are not lost on saving.
		return ( null != this.sortedColumns && ( this.sortedColumns.Count > 0 || this.sortedColumns.HasSerializedColumnIDs ) );
	}

	#endregion // SortedColumns

	#region Override

    /// <summary>
    /// Resets the <see cref="Groups"/> property to its default value.
    /// </summary>
    public void ResetGroups() 
    {
	    if ( null != this.groups )
		    this.groups.Clear( );
    }

	/// <summary>
	/// Returns or sets an object used to override the layout's settings for this band.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[ LocalizedDescription("LD_UltraGridBand_P_Override") ]
	[ LocalizedCategory( "LC_Behavior" ) ]
	public UltraGridOverride Override 
	{
		get
		{
			if ( null == this.overrideObj )
			{
				this.overrideObj = new UltraGridOverride( this.layout );

				this.overrideObj.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			return this.overrideObj;
		}

		set
		{
			if ( value != this.overrideObj )
			{
				if ( null != this.overrideObj )
					this.overrideObj.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				this.overrideObj = value;

				if ( null != this.overrideObj )
					this.overrideObj.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				this.NotifyPropChange( PropertyIds.Override, null );
			}
		}
	}

	/// <summary>
	/// Returns true if the band has an <see cref="Override"/> object.
	/// </summary>
	[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
	public bool HasOverride
	{
		get { return null != this.overrideObj; }
	}

	/// <summary>
	/// Returns true if the band has a <see cref="CardSettings"/> object.
	/// </summary>
	[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
	public bool HasCardSettings
	{
		get { return null != this.cardSettings; }
	}

	/// <summary>
	/// Used by the CodeDom serializer to determine if the <see cref="Override"/> collection should be serialized.
	/// </summary>
	/// <returns>True if the Override collection should be serialized.</returns>
	protected bool ShouldSerializeOverride()
	{
		return this.HasOverride ? this.overrideObj.ShouldSerialize() : false;
	}

    /// <summary>
    /// Resets the <see cref="Override"/> property to its default value.
    /// </summary>
    public void ResetOverride() 
    {
	    if ( this.HasOverride )
		    this.overrideObj.Reset();
    }

	#endregion

	#region CardSettings

	/// <summary>
	/// Returns an object that holds the card view settings of this band.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[ LocalizedDescription("LD_UltraGridBand_P_CardSettings") ]
	[ LocalizedCategory( "LC_Behavior" ) ]
	public UltraGridCardSettings CardSettings 
	{
		get
		{
			if ( null == this.cardSettings )
			{
				this.cardSettings = new UltraGridCardSettings( this );

				this.cardSettings.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			return this.cardSettings;
		}
	}

	internal Infragistics.Win.UltraWinGrid.CardScrollbars CardScrollbarsResolved
	{
		get
		{
			// We don't need any card scrollbars when printing/exporting.
			//
			UltraGridLayout gridLayout = this.Layout;
			// Print and export layouts never show card scrollbars. Without card settings, the
			// default is Horizontal.
			if (gridLayout != null && (gridLayout.IsPrintLayout || gridLayout.IsExportLayout))
				return CardScrollbars.None;

			if (this.cardSettings == null)
				return Infragistics.Win.UltraWinGrid.CardScrollbars.Horizontal;

			return this.cardSettings.CardScrollbars;
		}
	}

	internal int CardAreaHorizontalScrollbarHeightResolved
	{
		get
		{
			int cardAreaHScrollBarHeight = null == layout ? ScaledSystemInformation.GetHorizontalScrollBarHeight(null) : layout.HorizontalScrollBarHeightResolved;

			if (CardScrollbars.Horizontal != this.CardScrollbarsResolved)
				return 0;

			return cardAreaHScrollBarHeight;
		}
	}

	/// <summary>
	/// Used by the CodeDom serializer to determine if the <see cref="CardSettings"/> collection should be serialized.
	/// </summary>
	/// <returns>True if the CardSettings collection should be serialized.</returns>
	protected bool ShouldSerializeCardSettings()
	{
		return this.HasCardSettings ? this.cardSettings.ShouldSerialize() : false;
	}

    /// <summary>
    /// Resets the <see cref="CardSettings"/> property to its default value.
    /// </summary>
    public void ResetCardSettings() 
    {
	    if ( this.HasCardSettings )
		    this.cardSettings.Reset();
    }

	#endregion
	
	#region AddButtonCaption

	internal string AddButtonCaptionResolved
	{
		get
		{
			// The caption is chosen from the explicit caption, then the band header caption, then
			// the band key, then the first visible header. An empty string is returned only when
			// none of these is found.
			String ret = this.addButtonCaption;

			if ( null != ret && ret.Length > 0 )
				return ret;

			if ( null != this.Header.Caption && this.Header.Caption.Length > 0 )
				return this.header.Caption;

			if ( null != this.Key && this.Key.Length > 0 )
				return this.Key;

			HeaderBase header = this.OrderedHeaders.FirstVisibleHeader;

			// also allow for falling through to regular
			// column headers
			//
			if ( null != header )
				return header.Caption;

			return string.Empty;
		}
	}

	#endregion AddButtonCaption

	#region HasAlternateAppearances

	internal bool HasAlternateAppearances
	{
		get
		{
			return ( null != this.overrideObj && this.overrideObj.HasRowAlternateAppearance ) ||
				( this.layout.HasOverride && this.layout.Override.HasRowAlternateAppearance );
		}
	}
	#endregion HasAlternateAppearances

    #region AllowAddNew

    /// <summary>
    /// Determines whether a new row can be added by the end-user.
    /// </summary>
    internal AllowAddNew AllowAddNewResolved
    {
        get
        {
            // AddNew should fail if DataSource is not set.
            if ( !( this.Layout.Grid is UltraGrid ) || null == this.Layout.Grid.DataSource )
                return AllowAddNew.No;

            if (this.HasOverride && overrideObj.ShouldSerializeAllowAddNew())
            {
                return this.overrideObj.AllowAddNew;
            }
            return this.layout.AllowAddNewDefault;
        }
    }

    #endregion //AllowAddNew
}
}
