using Infragistics.Win.UltraMessageBox;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Notifications;


namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeNode Class
	public partial class UltraTreeNode : KeyedSubObjectBase, ISerializable, ICloneable, IComparable, ISelectableItem, IDeserializationCallback, INotificationBadgeProvider
	{
		#region SetCellValue
		/// <summary>
		/// Sets the cell's value.
		/// </summary>
		public void SetCellValue( UltraTreeNodeColumn column, object value )
		{
			// The old value is read without the editor's in-progress value, so a value currently
			// being typed doesn't count as a change here.
			object oldValue = this.GetCellValueHelper( column, false );
			
			// Setting a value equal to the current one does nothing: no conversion check, no
			// DataError event, no re-sort and no change notification.
			if ( ! object.Equals( oldValue, value ) )
			{
				// Return if the value can't be converted to the column's data type.
				// 
				string errorString = string.Empty;
				// The conversion check only runs while the node belongs to a control; a detached
				// node takes any value without validation.
				if ( null != this.owningControl && null == column.ConvertValueToDataType( this, value, out errorString ) )
				{
					DataErrorEventArgs dateErrArgs = new DataErrorEventArgs( this, column, null, value, errorString, false );
					owningControl.FireEvent( TreeEventIds.DataError, dateErrArgs );
					if ( dateErrArgs.DisplayMessageBox )
					{
						UltraMessageBoxManager.Show( dateErrArgs.ErrorTextResolved, SR.GetString("DataError_MessageBox_Title"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					}
					// On a conversion failure the value is dropped entirely, whether or not a
					// message box was shown.
					return;
				}
				
				if ( this.IsBound( column ) )
				{
					this.SetBoundCellValue( column, value );
				}
				else
				{
					// Remove the pending value associated with this cell because we are
					// now exposing value in the cell values hash.
					//
					if ( null != this.pendingCellValues )
						this.SetPendingCellValue( column, null );

					Hashtable cellValues = this.CellValues;

					// The indexer updates a column's entry, or adds one for a column without it.
					cellValues[column] = value;
				}
            
				// Re-apply the sorting if the column has sorting enabled.
				// 
				SortType sortType = null != owningControl && null != column
					? column.SettingsResolved.SortType : SortType.None;

				// Any value change dirties the sort of every nodes collection tied to the column
				// set, because this node may now be out of order.
				if ( SortType.None != sortType )
					column.ColumnSet.DirtySortForAssociatedNodesCollections( owningControl );
                
				// Invalidate the associated element.
				//
				this.NotifyPropChange( PropertyIds.Value );
			}
		}

		private void SetBoundCellValue( UltraTreeNodeColumn column, object value )
		{
			// Returns quietly for unbound columns, so calling this directly on an unbound column
			// has no effect.
			if ( ! this.IsBound( column ) )
				return;

			PropertyDescriptor pd = this.GetBoundPropertyDescriptor( column );
			
			if ( null == pd )
				return;

			// The list object's edit is begun even if the value turns out to be unchanged, and the
			// cell is still flagged as changed below.
			this.ListObjectBeginEdit ( );

			object oldValue = pd.GetValue( listObject );
			if ( ! object.Equals( oldValue, value ) )
			{
				pd.SetValue( listObject, value );
			}

			// Flag the cell as changed in the changed bound cells hash.
			// 
			Hashtable hash = this.ChangedBoundCellsHash;

			// The indexer flags a column already present, or adds a missing one.
			hash[column] = true;
		}
		#endregion SetCellValue

		#region GetCellValue
		/// <summary>
		/// Returns the value of the specified cell.
		/// </summary>
		public object GetCellValue( UltraTreeNodeColumn column )
		{
			return this.GetCellValueHelper( column, false );
		}

		internal object GetCellValueHelper( UltraTreeNodeColumn column, bool useEditorValueWhenInEditMode )
		{
			if ( null == column )
				throw new ArgumentNullException( );

			// The editor's value is used only when the caller asks for it and this exact cell is
			// both active and in edit mode; a missing embeddable element then yields null rather
			// than falling back to stored values.
			if ( useEditorValueWhenInEditMode && this.IsActive && null != this.owningControl
                && this.owningControl.ActiveCellColumn == column && this.owningControl.IsCellInEditMode )
			{
				EmbeddableUIElementBase elem = this.GetCellEmbeddableElement( column );
				if ( null == elem )
					return null;

				return elem.Editor.Value;
			}
            
            // Changed but uncommitted cell values take precedence.
            //
            Hashtable pendingCellValues = this.PendingCellValues;
            if ( pendingCellValues.ContainsKey( column ) )
            {
                object v = pendingCellValues[ column ];
                // A null pending value counts as no pending value, so it falls through to the
                // bound or stored value; this is also how SetCellValue clears a pending entry.
                if ( null != v )
                    return v;
            }

			PropertyDescriptor pd = this.GetBoundPropertyDescriptor( column );

			if ( null == pd )
			{
				Hashtable cellValues = this.CellValues;
				
				if ( cellValues.ContainsKey( column ) )
					return cellValues[ column ];

				// If the View Style is OutlookExpress, then return the Text of the 
				// node as the value of the expansion indicator column.
				//
				if ( ViewStyle.OutlookExpress == 
					( null != this.owningControl ? this.owningControl.ViewStyleResolved : ViewStyle.Standard ) &&
					this.IsBandNode && column.IsExpansionIndicatorColumn )
					return this.Text;

				return null;
			}

			object list = this.ListObjectResolved;
			
			// With the placeholder list object there is no real data row, so sample data of the
			// property's type is returned so cells still show something.
			if ( list != UltraTree.dummyListObject )
			{
				// Any exception thrown by the bound property getter becomes a null value instead
				// of escaping into painting or text code.
				try
				{
					return pd.GetValue( list );
				}
				catch
				{
					return null;
				}
			}
			else
				return DataBindingUtils.GetSampleDataForType( pd.PropertyType );
		}

		#endregion GetCellValue

		#region GetCellText
		/// <summary>
		/// Returns the text associated with the specified cell.
		/// </summary>
		public string GetCellText( UltraTreeNodeColumn column )
		{
			object value = this.GetCellValue( column );

			// Both null and DBNull are shown as the column's null text, without consulting the
			// editor.
			if ( null == value || value == System.DBNull.Value )
				// Note that nodes don't override the null text.
				return column.SettingsResolved.NullText;

			// Also need to check the settings on the cell.
			//
			UltraTreeNodeCell dataColumnCell = this.Cells.HasCell( column ) ? this.Cells[ column ] : null;
			EmbeddableEditorBase editor = column.SettingsResolved.GetEditor( dataColumnCell );

            object objectOwner = null;			
			// A cell-level settings object, when one exists, is passed as owner context so
			// per-cell settings override the column's.
			if ( null != dataColumnCell )
				objectOwner = dataColumnCell ;
			else
				objectOwner = column;

			string text = editor.DataValueToText( value, column.EditorOwner, objectOwner );

			return text;
		}
		#endregion GetCellText		
		
		#region GetDataColumnFromDisplayColumn
		internal UltraTreeNodeColumn GetDataColumnFromDisplayColumn( UltraTreeNodeColumn displayColumn )
		{
			return this.GetDataColumnFromDisplayColumn( displayColumn, false );
		}

		internal UltraTreeNodeColumn GetDataColumnFromDisplayColumn( UltraTreeNodeColumn displayColumn, bool allowNull )
		{
			// allowNull is never read here; the overload behaves the same whichever value is
			// passed.
			if ( null == displayColumn )
				// Null params are allowed and return no column.
				//
				return null;

			UltraTreeColumnSet displayCollection = this.DisplayColumnSetResolved;
			UltraTreeColumnSet dataCollection = this.DataColumnSetResolved;

			return displayCollection.DataColumnCache.DataColumnFromDisplayColumn( dataCollection, displayColumn );
		}
		#endregion GetDataColumnFromDisplayColumn

		#region GetDisplayColumnFromDataColumn
		internal UltraTreeNodeColumn GetDisplayColumnFromDataColumn( UltraTreeNodeColumn dataColumn )
		{
			if ( dataColumn == null )
				return null;

			UltraTreeColumnSet displayCollection = this.DisplayColumnSetResolved;
			UltraTreeColumnSet dataCollection = this.DataColumnSetResolved;
			
			// When data and display come from the same column set, every data column is its own
			// display column.
			if ( object.ReferenceEquals( displayCollection, dataCollection ) )
				return dataColumn;
			
			VisibleColumnsCollection displayColumns = displayCollection.VisibleColumns;

			// Look at the MapToColumn for an existing match
			//
			string mapToColumn = dataColumn.MapToColumn;
			// Matching order is MapToColumn, then Key, then position. The positional fallback uses
			// all columns, not only the visible ones, so it can return a hidden column.
			if ( null != mapToColumn && mapToColumn.Length > 0 && displayColumns.Exists( mapToColumn ) )
				return displayColumns[ mapToColumn ];

			// Then look for a display column with the same key
			//
			if ( null != dataColumn.Key && dataColumn.Key.Length > 0 && displayColumns.Exists( dataColumn.Key ) )
				return displayColumns[ dataColumn.Key ];

			// Finally fall back to the column at the same position
			//
			if ( dataColumn.Index >= 0 && dataColumn.Index < displayCollection.Columns.Count )
				return displayCollection.Columns[ dataColumn.Index ];

			return null;
		}
		#endregion GetDisplayColumnFromDataColumn

		#region DataColumnSetResolved
		/// <summary>
		/// Returns the <see cref="UltraTreeColumnSet"/> that provides the data for the cell text.
		/// </summary>
		public UltraTreeColumnSet DataColumnSetResolved
		{
			get
			{
				return this.GetColumnSet( NodeColumnRelationship.Data );
			}
		}

		#endregion DataColumnSetResolved

		#region DisplayColumnSetResolved
		/// <summary>
		/// Returns the <see cref="UltraTreeColumnSet"/> that specifies how the cells display the data.
		/// </summary>
		public UltraTreeColumnSet DisplayColumnSetResolved
		{
			get
			{
				return this.GetColumnSet( NodeColumnRelationship.Display );
			}
		}

		#endregion DisplayColumnSetResolved
		
		#region BringCellIntoView
		/// <summary>
		/// Makes sure the cell associated with the specified column is visible
		/// </summary>
		public void BringCellIntoView( UltraTreeNodeColumn column )
		{
			this.BringColumnIntoViewHelper( column, LayoutItemType.Cell );
		}
		#endregion BringCellIntoView

		#region BringLabelIntoView
		/// <summary>
		/// Makes sure the header label associated with the specified column is visible
		/// </summary>
		public void BringLabelIntoView( UltraTreeNodeColumn column )
		{			
			this.BringColumnIntoViewHelper( column, LayoutItemType.Header );
		}		
		#endregion BringHeaderLabelIntoView

		#region BringColumnIntoViewHelper

        /// <summary>
        /// private helper function for bringing the cell or the label into view
        /// </summary>
		internal void BringColumnIntoViewHelper( UltraTreeNodeColumn column, LayoutItemType layoutItemType )
		{
			// we need the control instance to perform internal ops
			// 
			if ( null == this.owningControl )
				return;

			UltraTreeColumnSet displayColumns = this.DisplayColumnSetResolved;
			if ( null == displayColumns || ! displayColumns.Columns.Contains( column ) )
				throw new Exception( SR.GetString( "UltraTreeNode_Exception_BringCellIntoView" ) );
	
			NodeLayoutLabelPosition labelPos = displayColumns.SettingsResolved.LabelPosition;
			NodeLayoutLabelStyle     labelStyle = displayColumns.SettingsResolved.LabelStyle;
            
			if ( LayoutItemType.Header == layoutItemType )
			{
				// If the label position is none or label style is separate, there
				// won't be a header associated with the cell
				//
				if ( labelPos == NodeLayoutLabelPosition.None || labelStyle == NodeLayoutLabelStyle.Separate )
					return;
			}

			if ( LayoutItemType.Cell == layoutItemType 
				// If only the label is shown, there won't be a cell associated with the column
				&& labelPos == NodeLayoutLabelPosition.LabelOnly )
				return;


			// make sure the ui elements are verified before
			// obtaining the metrics information from them
			//
			this.BringIntoViewHelper( false, false );

			// obtain the metrics information
			//
			ColumnSetLayoutManager.LayoutPositionCalculator metrics = new ColumnSetLayoutManager.LayoutPositionCalculator( this );
			Rectangle cellBounds = metrics[ column, layoutItemType ];

			int indent = this.Indentation;

			// Nodes below the root add the control's indent only when root-level indentation is
			// on; the cell bounds from the layout calculator don't include the indent, so it is
			// added before comparing with the scroll position.
			if ( this.Level > 0 )
				indent += this.owningControl.ShouldIndentRootLevel ? this.owningControl.IndentResolved : 0;

			int scrollPos = this.owningControl.ScrollbarControl.HScrollPosition;
			int newLeft = cellBounds.Left + indent;
			int newRight = cellBounds.Right + indent;
			Rectangle viewable = this.owningControl.ViewableArea;
			Size viewableSize = viewable.Size;

			// we know the cell bounds and we know the viewable area and the 
			// scroll position. Now it's time to determine if
			// we need to scroll or not
			//
			if ( newLeft >= scrollPos && 
				newRight < scrollPos + viewableSize.Width ) 
				// cell is in view - return
				return;

			// at this point we know we need to scroll the cell either
			// to the right or the left
			//
			if ( newLeft < scrollPos )
			{
				// cell is to the left
				this.owningControl.ScrollbarControl.HScrollPosition = newLeft;
				return;
			}
			else
			{
				// cell is to the right
				if ( newRight > scrollPos + cellBounds.Width ) 
				{
					// A cell wider than the viewable area can't be shown whole, so its left edge
					// is aligned with the left of the view instead.
					if ( cellBounds.Width > viewableSize.Width )
					{
						this.owningControl.ScrollbarControl.HScrollPosition = newLeft;
					}
					else
					{
						// align the right edge of the cell with the right edge
						// of the viewable area
						int diff = -( viewableSize.Width - cellBounds.Width );
						newLeft += diff;
					
						this.owningControl.ScrollbarControl.HScrollPosition = newLeft;
					}
				}
			}
		}
		#endregion BringColumnIntoViewHelper

		#region ListIndex

		/// <summary>
		/// Returns the index of this node in the bound list of its parent nodes collection, or -1 if it has none.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public int ListIndex
		{
			get
			{
				if ( null == this.ParentNodesCollection || null == this.ParentNodesCollection.BoundNodeList )
					return -1;

				return this.ParentNodesCollection.BoundNodeList.IndexOf( this );
			}
		}

		#endregion ListIndex

		#region ListObject

		/// <summary>
		/// Returns the underlying list object this node is bound to.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public object ListObject
		{
			get
			{
				// Re-fetch the list object if the data list has changed since it was last verified.
				//
				if ( this.IsBound( ) && this.verifiedDataListVersion != this.ParentNodesCollection.dataListVersion )
				{
					int listIndex = this.ListIndex;

					if ( -1 != listIndex )
					{
						this.listObject = this.ParentNodesCollection.DataList[ listIndex ];
						this.verifiedDataListVersion = this.ParentNodesCollection.dataListVersion;
					}
				}

				return this.listObject;
			}
		}

		#endregion ListObject

		#region IsBandNode

		/// <summary>
		/// Indicates whether this node represents a band.
		/// </summary>
		[Browsable(false)]
		public bool IsBandNode
		{
			get { return this.isBandNode; }
		}

		#endregion IsBandNode

		#region BandName

		/// <summary>
		/// Returns the name of the band this node belongs to.
		/// </summary>
		[Browsable(false)]
		public string BandName
		{
			get
			{
				if ( this.IsBandNode )
					return this.propertyDescriptorInfo.GetFirstChapteredPropertyDescriptorName( );

				// Non-band nodes take their band name from the data member of their parent
				// collection, which must not be null here.
				return this.ParentNodesCollection.dataMember;
			}
		}

		#endregion BandName

		#region BoundRootDescendantCount

		internal int BoundRootDescendantCount
		{
			get { return this.boundRootDescendantCount; }
			set
			{
				if ( this.boundRootDescendantCount == value )
					return;

				// Negative counts are clamped to zero so a surplus decrement can't leave the count
				// below zero.
				if ( value < 0 )
				{
					this.boundRootDescendantCount = 0;
					return;
				}

				this.boundRootDescendantCount = value;
			}
		}

		internal void DecrementBoundRootDescendantCount( )
		{
			this.DecrementBoundRootDescendantCount( 1 );
		}

		/// <summary>
		/// Decrements walk up the ancestor chain; only the root node forwards the count to the
		/// control, so each level's count covers all bound descendants beneath it.
		/// </summary>
		internal void DecrementBoundRootDescendantCount( int count )
		{
			if ( 0 == count )
				return;

			this.BoundRootDescendantCount -= count;

			if ( null != this.Parent )
			{
				this.parent.DecrementBoundRootDescendantCount( count );
				return;
			}

			if ( null != this.ParentNodesCollection && null != this.Control )
				this.Control.DecrementBoundRootDescendantCount( count );
		}

		internal void IncrementBoundRootDescendantCount( )
		{
			// Mirrors the decrement: each ancestor and finally the control gain one.
			this.BoundRootDescendantCount++;

			if ( null != this.Parent )
			{
				this.parent.IncrementBoundRootDescendantCount( );
				return;
			}

			if ( null != this.ParentNodesCollection && null != this.Control )
				this.Control.IncrementBoundRootDescendantCount( );
		}

		#endregion BoundRootDescendantCount

		#region GetBoundPropertyDescriptor

		internal PropertyDescriptor GetBoundPropertyDescriptor( UltraTreeNodeColumn column )
		{
			if ( null == column )
				throw new NullReferenceException( "column" );

			string key = column.Key;

			if ( null == this.PropertyDescriptorInfo )
				return null;

			// Non-chaptered properties are preferred, so a key that names both a plain property
			// and a child list resolves to the plain property.
			PropertyDescriptor pd = this.PropertyDescriptorInfo.GetNonChapteredPropertyDescriptor( key );
			if ( null != pd )
				return pd;

			pd = this.PropertyDescriptorInfo.GetChapteredPropertyDescriptor( key );
			if ( null != pd )
				return pd;

			return null;
		}

		#endregion GetBoundPropertyDescriptor

		#region GetDataType

		internal Type GetDataType( UltraTreeNodeColumn column )
		{
			if ( null == column )
				throw new NullReferenceException( "column" );

			// An empty key skips the binding lookup, so the column's own DataType is used.
			if ( column.Key.Length != 0 )
			{
				PropertyDescriptor pd = this.GetBoundPropertyDescriptor( column );
				if ( null != pd )
					return pd.PropertyType;
			}

			return column.DataType;
		}

		#endregion GetDataType

		#region GetNodesWithoutVerification

		internal TreeNodesCollection GetNodesWithoutVerification( )
		{
			// Reads the child collection without creating or verifying it, returning null when it
			// was never created or holds no nodes.
			if ( ! this.HasNodesWithoutVerification )
				return null;

			return this.nodes;
		}

		internal bool HasNodesWithoutVerification
		{
			get
			{
				if ( this.HasNodesCollectionBeenCreated )
					return this.nodes.ListCount > 0;

				return false;
			}
		}

		#endregion GetNodesWithoutVerification

		#region IsBound

		internal bool IsBound( UltraTreeNodeColumn column )
		{
			if ( null == column )
				throw new NullReferenceException( "column" );

			PropertyDescriptor pd = this.GetBoundPropertyDescriptor( column );

			return null != pd;
		}

		private bool IsBoundOrHasBoundDescendant
		{
			get
			{
				if ( null != this.ParentNodesCollection && this.ParentNodesCollection.IsBound )
					return true;

				// A non-zero descendant count marks a bound subtree under an unbound node, which
				// also blocks cut, copy and paste.
				return 0 != this.boundRootDescendantCount;
			}
		}

		#endregion IsBound

		#region ListObjectResolved

		internal object ListObjectResolved
		{
			get
			{
				object list = null;

				// Band nodes have no row of their own and resolve to their parent's list object,
				// or null at the root.
				if ( ! this.isBandNode )
					list = this.ListObject;
				else if ( null != this.parent )
					list = this.parent.ListObject;

				return list;
			}
		}

		#endregion ListObjectResolved

		#region PropertyDescriptorInfo

		internal PropertyDescriptorInfo PropertyDescriptorInfo
		{
			get { return this.propertyDescriptorInfo; }
			set { this.propertyDescriptorInfo = value; }
		}

		#endregion PropertyDescriptorInfo

		#region SparseArrayOwnerData

		internal object SparseArrayOwnerData
		{
			get { return this.sparseArrayOwnerData; }
			set { this.sparseArrayOwnerData = value; }
		}

		#endregion SparseArrayOwnerData

		#region VerifyCanCutCopyOrPaste

		internal void VerifyCanCutCopyOrPaste( )
		{
			if ( this.IsBoundOrHasBoundDescendant )
				throw new InvalidOperationException( SR.GetString( "LE_Exception_54" ) );
		}

		#endregion VerifyCanCutCopyOrPaste

		#region VerifyCanReposition

		private void VerifyCanReposition( TreeNodesCollection originalNodesCollection, TreeNodesCollection newNodesCollection )
		{
			if ( null != originalNodesCollection && originalNodesCollection.IsBound )
				throw new InvalidOperationException( SR.GetString( "LE_Exception_52" ) );

			if ( null != newNodesCollection && newNodesCollection.IsBound )
				throw new InvalidOperationException( SR.GetString( "LE_Exception_53" ) );
		}

		#endregion VerifyCanReposition

		#region InitializeIndex

		internal void InitializeIndex( int index )
		{
			this.index = index;
		}

		#endregion InitializeIndex

		#region CellClickActionResolved

		internal CellClickAction CellClickActionResolved
		{
			get
			{
				// The node's own override takes precedence, then the parent collection's,
				// then the level override and finally the control's override.
				//
				Override nodeOverride = this.HasOverride && this.Override.ShouldSerializeCellClickAction( )
					? this.Override : null;

				// Each level is only considered when no closer one was found and the override
				// explicitly sets CellClickAction, since ShouldSerialize reports a non-default
				// value; with none set the result is SelectNodeOnly.
				Override collectionOverride = null == nodeOverride && this.ParentNodesCollection.HasOverride
					&& this.ParentNodesCollection.Override.ShouldSerializeCellClickAction( )
					? this.ParentNodesCollection.Override : null;

				Override levelOverride = null == collectionOverride && null != this.owningControl
					&& this.owningControl.HasNodeLevelOverride( this.Level )
					&& this.owningControl.NodeLevelOverrides[ this.Level ].ShouldSerializeCellClickAction( )
					? this.owningControl.NodeLevelOverrides[ this.Level ] : null;

				Override controlOverride = null == levelOverride && null != this.owningControl
					&& this.owningControl.Override.ShouldSerializeCellClickAction( )
					? this.owningControl.Override : null;

				if ( null != nodeOverride )
					return nodeOverride.CellClickAction;

				if ( null != collectionOverride )
					return collectionOverride.CellClickAction;

				if ( null != levelOverride )
					return levelOverride.CellClickAction;

				if ( null != controlOverride )
					return controlOverride.CellClickAction;

				return CellClickAction.SelectNodeOnly;
			}
		}

		#endregion CellClickActionResolved

		#region CellPositions

		internal Hashtable CellPositions
		{
			get
			{
				if ( null == this.owningControl )
					return null;

				// The calculator is created lazily and cached for this node; without a control
				// there are no positions.
				if ( null == this.layoutPositionCalculator )
					this.layoutPositionCalculator = new ColumnSetLayoutManager.LayoutPositionCalculator( this );

				return this.layoutPositionCalculator.CellPositions;
			}
		}

		#endregion CellPositions

		#region DisplaysCells

		internal bool DisplaysCells
		{
			get
			{
				if ( ! this.ShowColumnsResolved )
					return false;

				Hashtable cellPositions = this.CellPositions;
				if ( null == cellPositions )
					return false;

				UltraTreeColumnSet displayColumns = this.DisplayColumnSetResolved;
				if ( null == displayColumns )
					return false;

				VisibleColumnsCollection visibleColumns = displayColumns.VisibleColumns;

				// A node displays cells when at least one visible column has a non-empty
				// rectangle; columns with no position entry are ignored.
				for ( int i = 0; i < visibleColumns.Count; i++ )
				{
					UltraTreeNodeColumn column = visibleColumns[ i ];

					if ( cellPositions.Contains( column ) )
					{
						Rectangle rect = (Rectangle)cellPositions[ column ];
						if ( ! rect.IsEmpty )
							return true;
					}
				}

				return false;
			}
		}

		#endregion DisplaysCells

		#region AllowCellEdit

		/// <summary>
		/// Returns or sets whether the cells of this node can be edited.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNode_AllowCellEdit")]
		[LocalizedCategory("LC_Behavior")]
		public AllowCellEdit AllowCellEdit
		{
			get { return this.allowCellEdit; }
			set
			{
				if ( value != this.allowCellEdit )
				{
					this.allowCellEdit = value;
					this.NotifyPropChange( PropertyIds.AllowCellEdit );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="AllowCellEdit"/> property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowCellEdit( )
		{
			return AllowCellEdit.Default != this.allowCellEdit;
		}

		/// <summary>
		/// Resets the <see cref="AllowCellEdit"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowCellEdit( )
		{
			this.AllowCellEdit = AllowCellEdit.Default;
		}

		#endregion AllowCellEdit

		#region CanCellEnterEditMode / IsCellReadOnly / IsCellEnabled

		internal bool CanCellEnterEditMode( UltraTreeNodeColumn column )
		{
			if ( null != column )
				return column.SettingsResolved.CanCellEnterEditMode( this );

			return false;
		}

		internal bool IsCellReadOnly( UltraTreeNodeColumn column )
		{
			if ( null != column )
				return column.SettingsResolved.IsCellReadOnly( this );

			return false;
		}

		internal bool IsCellEnabled( UltraTreeNodeColumn column )
		{
			if ( null != column )
				return column.SettingsResolved.IsCellEnabled( this );

			return false;
		}

		#endregion CanCellEnterEditMode / IsCellReadOnly / IsCellEnabled

		#region GetFirstActivateableNodeInCollection
        internal UltraTreeNode GetFirstActivateableNodeInCollection( bool mustDisplayCells )
        {
            UltraTreeNode retVal = null;

            TreeNodesCollection siblings = this.ParentNodesCollection;

            // Children of a collapsed parent are never activateable; root collections, which have
            // no parent node, are always searched.
            if ( null != siblings && ( null == siblings.ParentNode || siblings.ParentNode.Expanded ) )
            {
                for ( int i = 0; i < siblings.Count; i++ )
                {
                    UltraTreeNode node = siblings[ i ];
                    // With mustDisplayCells, a node also has to show at least one cell and can't
                    // have cell editing explicitly disabled.
                    if ( node.EnabledResolved && node.VisibleResolved && 
                        ( ! mustDisplayCells || ( node.DisplaysCells && AllowCellEdit.Disabled != node.AllowCellEdit ) ) )
                    {
                        retVal = node;
                        break;
                    }
                }
            }

            return retVal;
        }

		#endregion // GetFirstActivateableNode
    
		#region GetLastActivateableNodeInCollection
        internal UltraTreeNode GetLastActivateableNodeInCollection( bool mustDisplayCells )
        {
            UltraTreeNode retVal = null;

            TreeNodesCollection siblings = this.ParentNodesCollection;

            if ( null != siblings && ( null == siblings.ParentNode || siblings.ParentNode.Expanded ) )
            {
                for ( int i = siblings.Count - 1; i >= 0; i-- )
                {
                    UltraTreeNode node = siblings[ i ];
                    if ( node.EnabledResolved && node.VisibleResolved && 
                        ( ! mustDisplayCells || ( node.DisplaysCells && AllowCellEdit.Disabled != node.AllowCellEdit ) ) )
                    {
                        retVal = node;
                        break;
                    }
                }
            }

            return retVal;
        }

		#endregion // GetLastActivateableNode

		#region ActivateCell / BeginCellEdit / EndCellEdit

		/// <summary>
		/// Activates the cell associated with the specified column.
		/// </summary>
		public bool ActivateCell( UltraTreeNodeColumn column )
		{
			if ( null != this.owningControl )
				return this.owningControl.SetActiveCellHelper( this, column );

			return false;
		}

		/// <summary>
		/// Activates the cell associated with the specified column and puts it in edit mode.
		/// </summary>
		public bool BeginCellEdit( UltraTreeNodeColumn column )
		{
			if ( null != this.owningControl )
			{
				bool success = this.ActivateCell( column );

				if ( success )
				{
					// Entering edit mode from inside the enter-edit-mode events is refused to
					// prevent re-entrant recursion.
					if ( this.owningControl.EventManager.InProgress( TreeEventIds.BeforeCellEnterEditMode ) ||
						this.owningControl.EventManager.InProgress( TreeEventIds.AfterCellEnterEditMode ) )
						return false;

					// The control must hold focus before the editor can enter edit mode; failure
					// to focus aborts.
					if ( ! this.owningControl.SetFocus( ) )
						return false;

					EmbeddableUIElementBase elem = this.GetCellEmbeddableElement( this.owningControl.ActiveCellColumn );
					if ( null != elem )
					{
						EmbeddableEditorBase editor = elem.Editor;
						// The active column's element is looked up, but the editor's type check
						// uses the column that was passed in.
						if ( editor.CanEditType( column.DataType ) )
							return editor.EnterEditMode( elem );
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Exits cell edit mode, committing the edited value unless <paramref name="cancel"/> is true.
		/// </summary>
		public bool EndCellEdit( bool cancel )
		{
			if ( null != this.owningControl && this.owningControl.IsCellInEditMode && this.IsActive )
			{
				// Calls made during the exit-edit-mode events are refused to prevent re-entrance.
				if ( this.owningControl.EventManager.InProgress( TreeEventIds.BeforeCellExitEditMode ) ||
					this.owningControl.EventManager.InProgress( TreeEventIds.AfterCellExitEditMode ) )
					return false;

				bool success = true;

				EmbeddableUIElementBase elem = this.GetCellEmbeddableElement( this.owningControl.ActiveCellColumn );
				if ( null != elem )
				{
					EmbeddableEditorBase editor = elem.Editor;
					// The first argument doesn't force the exit, so the editor can refuse, for
					// example on an invalid value; focus then returns to the editor so the user
					// can correct it.
					success = editor.ExitEditMode( false, ! cancel );

					if ( ! success && editor.CanFocus )
						editor.Focus( );
				}

				return success;
			}

			return false;
		}

		#endregion ActivateCell / BeginCellEdit / EndCellEdit

		#region OnCellMouseDown
		internal void OnCellMouseDown( CellMouseDownInfo info )
		{
			// Clicking into the cell already being edited is left to the editor.
			if ( null != this.owningControl && this.owningControl.IsActiveCell( this, info.CellElement.DataColumn ) && this.owningControl.IsCellInEditMode )
				return;

			// Check if the cell is in edit mode and if it is then attempt to end the edit.
			// If we fail, then eat the WM_LBUTTONDOWN message.
			//
			if ( null != this.owningControl && this.owningControl.IsCellInEditMode )
			{
				// Ending the edit may fail on an invalid value; the click is then swallowed so
				// focus stays in the edited cell.
				bool success = this.owningControl.ActiveNode.EndCellEdit( false );
				if ( ! success )
				{
					info.EatMessage = true;
					info.NotifyParentElement = false;
					return;
				}
			}

			UltraTreeNode node = null != info.CellElement ? info.CellElement.Node : null;

			// Bail out if the node has been removed from the control in the meantime.
			// 
			if ( null != node && null == node.Control )
				return;

			// Eat the message if the cell can't be activated.
			// 
			if ( ! info.CellElement.Column.SettingsResolved.CanActivateCell( info.CellElement.Node ) )
			{
				info.EatMessage = true;
				info.NotifyParentElement = false;
				return;
			}

            CellClickAction activationType = this.CellClickActionResolved;

            // In the edit cell case, first set the active cell and then call BeginCellEdit
            // to put it in edit mode.
            //
            switch ( activationType )
            {
                case CellClickAction.ActivateCell:
                case CellClickAction.EditCell:
                case CellClickAction.EditCellSelectText:
                    if ( CellClickAction.ActivateCell == activationType )
                    {
                        // With ActivateCell, Shift or Ctrl clicks are passed on for node selection
                        // instead of activating the cell.
                        if ( ( System.Windows.Forms.Control.ModifierKeys & Keys.Shift ) == Keys.Shift ||
                              ( System.Windows.Forms.Control.ModifierKeys & Keys.Control ) == Keys.Control )
                        {
                            info.EatMessage = false;
                            info.NotifyParentElement = true;
                            return;
                        }
                    }

                    // If the user is right clicking then don't activate the cell.
                    //
                    if ( info.MouseEventArgs.Button == MouseButtons.Left )
                    {
                        UltraTreeNodeColumn dataColumn = info.CellElement.DataColumn;
                        bool success = this.ActivateCell( dataColumn );

                        if ( success )
                        {
                            // If the point is in the button area and the cell is not read-only then
                            // call BeginCellEdit to put the cell in edit mode.
                            //
                            if ( ( info.PointInButtonArea && dataColumn.SettingsResolved.CanCellEnterEditMode( this )
                                    && !dataColumn.SettingsResolved.IsCellReadOnly( this ) ) ||
                                 ( info.PointInEditArea && ( CellClickAction.EditCell == activationType
                                    || CellClickAction.EditCellSelectText == activationType ) ) )
                            {
                                this.BeginCellEdit(dataColumn);

                                // Eat the message such that normal processing after this
                                // click doesn't cause an activation cycle since we just put
                                // the cell in edit mode by calling BeginCellEdit.
                                //
                                info.EatMessage = true;
                                info.NotifyParentElement = false;
                            }
                        }

                        // Eat the message
                        //
                        else
                        {
                            info.EatMessage = true;
                            info.NotifyParentElement = false;
                        }
                    }
                    return;
                case CellClickAction.SelectNodeOnly:
                    info.EatMessage = false;
                    info.NotifyParentElement = true;
                    return;
            }
		}
		#endregion // OnCellMouseDown

        #region GetPreviousVisibleNodeAtSameLevel
        internal UltraTreeNode GetPreviousVisibleNodeAtSameLevel( )
        {
            int visIndex = this.VisibleIndex;
            if ( null == this.owningControl || -1 == visIndex )
                return null;

            ArrayList visNodes = this.owningControl.VisibleNodesArray;
            // Scans backward through the flattened list of visible nodes, so the match may be
            // under a different parent; disabled nodes are skipped.
            for ( int i = visIndex - 1; i >= 0; i-- )
            {
                UltraTreeNode node = visNodes[i] as UltraTreeNode;
                if ( node.EnabledResolved && node.Level == this.Level )
                    return node;
            }

            return null;
        }

        #endregion // GetPreviousVisibleNodeAtSameLevel
        
		#region GetNextVisibleNodeAtSameLevel
        internal UltraTreeNode GetNextVisibleNodeAtSameLevel( )
        {
            int visIndex = this.VisibleIndex;
            if ( null == this.owningControl || -1 == visIndex )
                return null;

            ArrayList visNodes = this.owningControl.VisibleNodesArray;
            int len = visNodes.Count;
            // Forward counterpart of the previous-node scan, with the same cross-parent and
            // enabled rules.
            for ( int i = visIndex + 1; i < len; i++ )
            {
                UltraTreeNode node = visNodes[i] as UltraTreeNode;
                if ( node.EnabledResolved && node.Level == this.Level )
                    return node;
            }

            return null;
        }
		#endregion // GetNextVisibleNodeAtSameLevel

        #region GetCellEmbeddableElement

        internal EmbeddableUIElementBase GetCellEmbeddableElement( UltraTreeNodeColumn dataColumn )
        {
            UltraTreeNodeCellUIElement cellElem = this.GetCellElement( dataColumn );
            if ( null != cellElem )
            {
                EmbeddableUIElementBase embeddableElem =
                    cellElem.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
                return embeddableElem;
            }
            return null;
        }

		#endregion // GetCellEmbeddableElement

        #region GetCellElement
        internal UltraTreeNodeCellUIElement GetCellElement( UltraTreeNodeColumn dataColumn )
        {
            TreeNodeUIElement nodeElem = this.UIElement;
            if ( null != nodeElem )
            {
                // Cell elements are keyed by display column, so the data column is mapped first;
                // with no mapping there is no element.
                UltraTreeNodeColumn displayColumn = this.GetDisplayColumnFromDataColumn( dataColumn );
                if ( null != displayColumn )
                {
                    UltraTreeNodeCellUIElement cellElem =
                        nodeElem.GetDescendant( typeof( UltraTreeNodeCellUIElement ), displayColumn ) as UltraTreeNodeCellUIElement;
                    return cellElem;
                }
            }
            return null;
        }
		#endregion // GetCellElement

        #region Update/CancelUpdate
        /// <summary>
        /// Commits the pending cell values and exits cell edit mode if it is in cell edit mode.
        /// </summary>
        public bool Update( )
        {
            if ( null == this.owningControl )
                return true;

            if ( this.owningControl.IsCellInEditMode )
            {
                // A failed edit exit aborts the update, so no cell values are committed while an
                // invalid editor value remains.
                bool success = this.EndCellEdit( false );
                if ( ! success )
                    return false;
            }

            return this.CommitCellValues( );
        }

        /// <summary>
        /// Exits cell edit mode (if associated node is in cell edit mode) and cancels any changes made to cell values.
        /// </summary>
        public void CancelUpdate( )
        {
            if ( null == this.owningControl )
                return;

            // The edit is ended with a cancel; if that exit fails, pending values
            // are left untouched rather than undone.
            if ( this.owningControl.IsCellInEditMode && !this.EndCellEdit( true ) )
                return;

            this.UndoEdit( true, true );
        }

        #endregion // Update/CancelUpdate
    }

	#endregion UltraTreeNode Class
}
