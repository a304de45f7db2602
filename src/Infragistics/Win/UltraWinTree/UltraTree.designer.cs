#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Design=System.Windows.Forms.Design;

using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;
using System.Configuration;

using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;



using System.Reflection;

using Infragistics.Win.Touch;
// End Using Directives
#endregion
namespace Infragistics.Win.UltraWinTree
{
	#region UltraTree class
	/// <summary>
	/// Tree control.
	/// </summary>
	/// <remarks>
	/// <p class="body">The UltraTree control displays a hierarchical list of nodes, whose nodes can display cells that
	/// can be activated and edited.</p>
        /// </remarks>
    [ProductLicense("UltraTree")]
    public partial class UltraTree : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, Infragistics.Win.ISelectionManager, System.ComponentModel.ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider, Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo, System.Configuration.IPersistComponentSettings, IValidatorClient, IGestureConsumer
    {
		// Walks the nodes recursively and records each resolved column set once. A design-time
		// placeholder row is walked only for a new column set, as placeholders have placeholders below.
		//
		private void EnsureTreeColumnSetsGeneratedHelper( TreeNodesCollection nodes, ArrayList processedColumnsets )
		{
			foreach ( UltraTreeNode node in nodes )
			{
				UltraTreeColumnSet columnSet = node.DataColumnSetResolved;

				if ( false == processedColumnsets.Contains( columnSet ) )
					processedColumnsets.Add( columnSet );
				else if ( node.listObject == UltraTree.dummyListObject )
					continue;

				this.EnsureTreeColumnSetsGeneratedHelper( node.Nodes, processedColumnsets );
			}
		}

        /// <summary>
        /// Called when the control gets a window handle.  
        /// </summary>
        protected override void OnCreateControl( )
		{
			base.OnCreateControl();

			this.SetDataBindingHelper(this.DataSource, this.DataMember, true);

			this.BoundRootDescendantCount = this.DataSource != null ? 1 : 0;
			
			this.ComponentRole.ClearCachedPropertyValues();

			this.BumpMetricsVersion();
		}							

		/// <summary>
		/// Called when the visibility of the control or of one of its ancestors changes. 
		/// </summary>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// <para class="body">
		/// When the control becomes visible, its child elements are dirtied so that they are regenerated.
		/// </para>
		/// <para class="body">
		/// When overriding the <b>OnVisibleChanged</b> method, do not forget to call the <b>OnVisibleChanged</b> method 
		/// of the base class so that registered delegates receive the event.
		/// </para>
		/// </remarks>
		protected override void OnVisibleChanged( EventArgs e )
		{				
			if ( this.Visible && this.UIElement != null )
				this.UIElement.DirtyChildElements();

			base.OnVisibleChanged( e );
		}


        #region ITreeDesignInfo Members (Privates/None-Hidden)
	
		bool Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo.ForceSpanResizeMode
		{
			get { return this.forceSpanResizeMode; }
			set { this.forceSpanResizeMode = value; }
		}

		bool Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo.PreventColumnOverlap
		{
			get { return this.preventColumnOverlap;}
			set { this.preventColumnOverlap = value; }
		}
	
		event Infragistics.Win.UltraWinTree.Design.DataSourceEventHandler Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo.BeforeDataSourceChanged
		{
			// event handlers
			add		{ EventsOptimized.AddHandler( EVENT_BEFOREDATASOURCECHANGED, value ); }
			remove  { EventsOptimized.RemoveHandler( EVENT_BEFOREDATASOURCECHANGED, value ); }
		}
	
		#endregion
		#region ITreeDesignInfo Members (Others)
	
		
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]        
		public UltraTreeNodeCell ActiveCell
		{
			get
			{
				UltraTreeNode  activeNode	= this.ActiveNode;

				if ( null != activeNode && null != this.activeCellColumn )
					return activeNode.Cells[ this.activeCellColumn ];

				return null;
			}
			set
			{
				if ( null != value )
					this.SetActiveCellHelper( value.Node, value.Column );
				else
					this.SetActiveCellHelper( null, null );
			}
		}

		internal bool SetActiveCellHelper( UltraTreeNode newActiveNode, 
											UltraTreeNodeColumn newActiveCellColumn )
		{
			bool dirtyAndRegenerateUIs	= this.IsUpdating;
			bool retVal					= false;
			bool vPosChanged			= false;
			bool hPosChanged			= false;

			ScrollbarControl sc			= this.ScrollbarControl;
			int vScrollPos				= sc.VScrollPosition;
			int hScrollPos				= sc.HScrollPosition; 

			UltraTreeNode oldActiveNode
							= this.activeNode;
			UltraTreeNodeColumn oldActiveCellColumn
							= this.activeCellColumn;

			try			
			{ 
				// Check for no-op
				//
				if ( null == this.activeCellColumn && 
					null == newActiveNode && null == newActiveCellColumn )
					return true;

				// Check for no-op
				//
				if ( this.IsActiveCell( newActiveNode, newActiveCellColumn ) )
					return true;

				// Ensure that the new 'Active' cell column isn't prohibited 
				// by the column's settings.
				//
				if ( null != newActiveCellColumn && 
						false == newActiveCellColumn.SettingsResolved.CanActivateCell( newActiveNode ))
					return false;

				// If there is an active node, fire the deactivate events
				//
				bool neverBeenActive		= ( null == this.activeNode );
			    
				UltraTreeNode curActiveNode
						= this.ActiveNode;

				if ( null != curActiveNode && null != this.activeCellColumn )
				{
					if ( this.IsCellInEditMode )
					{
						bool retValue		= curActiveNode.EndCellEdit( false );

						if ( false == retValue )
							return false;
					}

					//BeforeCellDeactivate
					//
					BeforeCellDeactivateEventArgs e 
								= new BeforeCellDeactivateEventArgs( curActiveNode, 
																	 this.activeCellColumn );
					
					this.FireEvent( TreeEventIds.BeforeCellDeactivate, e );
					
					if ( e.Cancel )
						return false;
								
					retVal					= true;
								
					this.OnCommitCellValue( CellValueCommittedEventType.CellDeactivated );
					
					this.activeCellColumn	= null;
				}

				// Set the new 'Active' node, if there is one.
				//
				bool doSelect				= null != newActiveNode && 
												neverBeenActive;

				if ( curActiveNode != newActiveNode && null != newActiveNode )
				{
					retVal					= true;

					this.SetActiveNode( newActiveNode, 
										true, 
										false, 
										UltraTree.NodeActivationReason.ActiveCell );
							
					if ( newActiveNode.Disposed )
						return false;

					if ( newActiveNode != this.ActiveNode )
						return false;

					// Select the node automatically, except when the ActiveNode
					// is being set to null.
					//
					doSelect				= true;
				}

				if ( doSelect  && 
						SelectType.None != newActiveNode.SelectionTypeResolved )
					this.InternalSelectItem( (ISelectableItem)newActiveNode, 
											 true, 
											 true, 
											 false );

				//Set the new 'Active' cell column.
				//			
				if ( null != newActiveNode && null != newActiveCellColumn &&
					newActiveNode == this.ActiveNode )
				{
					UltraTreeNodeColumn	colToActivate
						= newActiveCellColumn == null ? null : this.ActiveNode.GetDisplayColumnFromDataColumn( newActiveCellColumn );

					// We need the display column...
					//
					if ( null != newActiveCellColumn && null == colToActivate )
						throw new Exception( SR.GetString( "UltraTree_Exception_ActiveCellColumnHasNoDisplayColumn" ) );

					// BeforeCellActivate
					//
					BeforeCellActivateEventArgs e
								= new BeforeCellActivateEventArgs( newActiveNode, 
																	 newActiveCellColumn );
					
					this.FireEvent( TreeEventIds.BeforeCellActivate, e );
									
					if ( !e.Cancel )
					{
						retVal						= true;
						this.activeCellColumn		= newActiveCellColumn;
					
						// When the cell is to be activated, bring the cell's column
						// into view if it is not visible.
						//
						if ( null != colToActivate )
							newActiveNode.BringColumnIntoViewHelper( colToActivate, 
																	 LayoutItemType.Cell );
										
						// After activating the cell, notify the owner
						//
						this.FireEvent( TreeEventIds.AfterCellActivate, new EventArgs() );
				
						if ( this.ContainsFocus && this.ActiveCell != null )
						{
							int index = this.VisibleNodesArray.Count;

							if ( index >= 0 )
							{
								// Notify the accessibility clients.  
								this.AccessibilityNotifyClientsInternal( AccessibleEvents.Focus, index );
							}
						}
					}
				}
					
				vPosChanged						= vScrollPos != sc.VScrollPosition;
				hPosChanged						= hScrollPos != sc.HScrollPosition;

				if ( true == retVal )
				{
					// Raise a property change notification for the ActiveCell
					//
					this.NotifyPropChange( PropertyIds.ActiveCell );

					UIElement el = null;

					if ( vPosChanged || hPosChanged )
						el = this.UIElement;
					else
					if ( null != newActiveNode )
						el = newActiveNode.UIElement;

					if ( null != el )
						el.DirtyChildElements( true );
                    else
                        this.DirtyVisibleNodesManager();
				}

				return true;
			}
			finally
			{
				try
				{
					if ( false == this.hasPainted )
						this.OptimizeElementRegeneration	= false;
					else
						this.OptimizeElementRegeneration
											= ( vPosChanged == false && hPosChanged == false );

					// if the active column is passed in we need to redirty the
					// the elements on both the old (if any) and new active cells
					//
					if ( null != newActiveCellColumn )
					{
						TreeNodeUIElement el			 = null;
						UltraTreeNodeCellUIElement cellEl = null;

						// 
						// do the old active cell first
						//
						if ( null != oldActiveNode && null != oldActiveCellColumn )
						{
							el = oldActiveNode.UIElement;

							cellEl = null == el ? null : el.GetDescendant( typeof( UltraTreeNodeCellUIElement ), 
								oldActiveCellColumn ) as UltraTreeNodeCellUIElement;

							if ( null != el &&
								null != cellEl )
							{
								el.DirtyChildElements( true );
								el.VerifyChildElements( );

								cellEl.DirtyChildElements( true );
								cellEl.VerifyChildElements( );
							}
						}

						//
						// now do the newly activated cell
						//
						if ( null != newActiveNode && null != newActiveCellColumn )
						{
							el = newActiveNode.UIElement;

							cellEl = null == el ? null : el.GetDescendant( typeof( UltraTreeNodeCellUIElement ), 
								newActiveCellColumn ) as UltraTreeNodeCellUIElement;

							if ( null != el &&
								null != cellEl )
							{
								el.DirtyChildElements( true );
								el.VerifyChildElements( );

								cellEl.DirtyChildElements( true );
								cellEl.VerifyChildElements( );
							}
						}

                    this.Invalidate();
					}
				}
				finally
				{
					this.OptimizeElementRegeneration = false;
				}
			}
		}

		internal bool IsCellInEditMode
		{
			get
			{
				if ( this.HasActiveCell )
				{
					UltraTreeNode activeNode = this.ActiveNode;
					UltraTreeNodeColumn activeCellColumn = this.ActiveCellColumn;
                    EmbeddableUIElementBase element =
                        null == activeNode || null == activeCellColumn ? null
                        : activeNode.GetCellEmbeddableElement( activeCellColumn );

					if ( null != element && element.IsInEditMode)
						return true;
				}

				return false;
			}
		}

		internal bool HasActiveCell
		{
			get
			{
				if ( null != this.activeCellColumn )
					return null != this.ActiveNode;

				return false;
			}
		}

		internal UltraTreeNodeColumn ActiveCellColumn
		{
			get{ return this.activeCellColumn; }
		}

		internal void ClearActiveCellColumn()
		{
			this.activeCellColumn = null;
		}

		internal UltraTreeNodeColumn ActiveCellDisplayColumn
		{
			get
			{
				if ( this.HasActiveCell )
					return this.ActiveNode.GetDisplayColumnFromDataColumn( this.ActiveCellColumn );

				return null;
			}
		}


		internal bool ActiveCellEditValueChanged
		{
			get { return this.activeCellEditValueChanged; }
			set { this.activeCellEditValueChanged = value; }
		}

		/// <summary>
		/// Indicates when the values in edit mode are committed. Typically the values
		/// are committed when the focus is lost. Specifying 'OnActiveCellChange' mode
		/// causes the values to be committed as the active cell is changed.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTree_UpdateMode")]
		[LocalizedCategory("LC_Behavior")]
		public UpdateMode UpdateMode
		{
			get{ return updateMode; }
			set
			{
				if ( value != this.updateMode )
				{
					if ( false == Enum.IsDefined( typeof( UpdateMode ), value ) )
						throw new InvalidEnumArgumentException( "UpdateMode", (int)value, typeof( UpdateMode ) );

					this.updateMode	= value;
					this.NotifyPropChange( PropertyIds.UpdateMode );
				}
			}
		}

		/// <summary>
		/// Determines whether the UpdateMode property should be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeUpdateMode()
		{
			return updateMode != UpdateMode.OnActiveNodeChangeOrLostFocus;
		}

		/// <summary>
		/// Resets UpdateMode to default
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUpdateMode()
		{
			this.UpdateMode = UpdateMode.OnActiveNodeChangeOrLostFocus;
		}


		// Returns the first selectable/enabled node in order.  If the flag is set,
		// ensures that the node will display cells.
		//
		internal UltraTreeNode GetFirstActivateableNodeInTree( bool mustDisplayCells )
		{
			ArrayList visibleNodes		= this.VisibleNodesArray;
			UltraTreeNode returnValue	= null;
		
			for ( int i = 0; i < visibleNodes.Count; i++ )
			{
				UltraTreeNode node		= visibleNodes[i] as UltraTreeNode;

				if ( node.EnabledResolved && node.VisibleResolved )
				{
					if ( false == mustDisplayCells || ( node.DisplaysCells && 
							AllowCellEdit.Disabled != node.AllowCellEdit ) )
					{
						returnValue		= node;
						break;
					}
				}
			}	
				
			return returnValue;
		}

		// Returns the last activateable/enabled node in order.  If the flag is set,
		// ensures that the node will display cells.
		//
		internal UltraTreeNode GetLastActivateableNodeInTree( bool mustDisplayCells  )
		{
			ArrayList visibleNodes		= this.VisibleNodesArray;
			UltraTreeNode returnValue	= null;

			for ( int i = visibleNodes.Count - 1; i >= 0; i-- )
			{
				UltraTreeNode node		= visibleNodes[i] as UltraTreeNode;

                if ( node.EnabledResolved && node.VisibleResolved )
				{
					if ( false == mustDisplayCells ||  (  node.DisplaysCells && 
						AllowCellEdit.Disabled != node.AllowCellEdit ) )
					{
						returnValue		= node;
						break;
					}
				}
			}
				
			return returnValue;
		}

		internal bool IsActiveCell( UltraTreeNode node, 
										   UltraTreeNodeColumn column )
		{
			if ( null != node && node == this.ActiveNode &&
				 null != column )
				return column == this.activeCellColumn;

			return false;
		}

		internal void InternalOnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );
		}

		internal void InternalOnKeyUp( KeyEventArgs e )
		{
			base.OnKeyUp( e );
		}
		
		internal void InternalOnKeyPress( KeyPressEventArgs e )
		{
			base.OnKeyPress( e );
		}

		internal bool PerformActionNextCell( )
		{
			UltraTreeNode activeNode	= this.ActiveNode;

			// Exit edit mode for the current cell.
			//
			if ( null != activeNode	&& this.IsCellInEditMode )
			{
				bool retValue			= activeNode.EndCellEdit( false );

				if ( false == retValue )
					return retValue;
			}

			CellNavigator navigator		= new CellNavigator( activeNode );
			LightweightCell nextCell	= navigator.NextCell;

			if ( null != nextCell )
				return nextCell.Node.ActivateCell( nextCell.DataColumn );

			return false;
		}

		internal bool PerformActionPreviousCell( )
		{
			UltraTreeNode activeNode	= this.ActiveNode;

			// Exit edit mode for the current cell.
			//
			if ( null != activeNode	&& this.IsCellInEditMode )
			{
				bool retValue			= activeNode.EndCellEdit( false );

				if ( false == retValue )
					return retValue;
			}

			CellNavigator navigator		= new CellNavigator( activeNode );
			LightweightCell nextCell	= navigator.PreviousCell;

			if ( null != nextCell )
				return nextCell.Node.ActivateCell( nextCell.DataColumn );

			return false;
		}
		
		internal bool OnCommitCellValue( CellValueCommittedEventType eventType )
		{
			try
			{
				UpdateMode mode			= this.UpdateMode;
				bool commitNodeValues			= false;
				bool commitCellValue			= false;

				switch ( eventType )
				{
					case CellValueCommittedEventType.CellLostFocus:

						// if we are in OnActiveCellChangeOrLostFocus commit the value
						//
						if ( UpdateMode.OnActiveCellChange == mode ||
							 UpdateMode.OnActiveCellChangeOrLostFocus == mode )
						{
							commitCellValue		= true;
						}
						break;

					case CellValueCommittedEventType.NodeLostFocus:

						// if we are in OnActiveNodeChangeOrLostFocus commit the value
						//
						if ( UpdateMode.OnActiveNodeChange == mode ||
							 UpdateMode.OnActiveNodeChangeOrLostFocus == mode )
						{
							commitNodeValues	= true;
						}
						break;

					case CellValueCommittedEventType.Update:

						// Commit the node's cell values on update.
						//
						if ( UpdateMode.OnActiveNodeChangeOrLostFocus ==  mode )
						{
							commitNodeValues	= true;
						}
						// Or commit just the active cell value on update.
						//
						else if ( UpdateMode.OnActiveCellChangeOrLostFocus == mode )
						{
							commitCellValue		= true;
						}
						break;
				}

				if ( false == commitCellValue && false == commitNodeValues )
					return true;

				UltraTreeNode node			= this.ActiveNode;

				if ( null != node )
				{
					bool retVal			    = false;
					
					if ( commitNodeValues )
						retVal				= node.CommitCellValues();
					else if ( commitCellValue )
					{
						UltraTreeNodeColumn col = this.ActiveCellColumn;
					
						if ( null != col )
							retVal			= node.CommitCellValue( col );
					}
					
					return retVal;
				}
			}
			catch 
			{ 
				return false; 
			}
         

			return false;
		}

		internal bool VerifyEditModeExited( )
		{
			if ( false == this.IsCellInEditMode )
				return true;

			return this.ActiveNode.EndCellEdit( false );
		}

		internal bool SetFocus( )
		{
			if ( this.ContainsFocus )
				return true;

			return TreeUtils.FocusControl( this );
		}

		/// <summary>
		/// Creates a new AccessibleObject instance for the specified cell.
		/// </summary>
		/// <param name="cell">The <see cref="UltraTreeNodeCell"/> whose accessible object is needed.</param>
		/// <returns>The accessible object instance.</returns>
		/// <remarks>
		/// <para class="body">Control developers can override this method and return their own accessibility object instances.</para>
		/// </remarks>
		protected internal virtual System.Windows.Forms.AccessibleObject CreateCellAccessibilityInstance(UltraTreeNodeCell cell)
		{   
			return new UltraTreeNodeCell.CellAccessibleObject( cell ).AccessibleObject;
		}

        /// <summary>
        /// Creates a new AccessibleObject instance for the specified header.
        /// </summary>
        /// <param name="headerUIElement">The <see cref="UltraTreeNodeColumnHeaderUIElement"/> whose accessible object is needed.</param>
        /// <returns>The accessible object instance.</returns>
        /// <remarks>
        /// <para class="body">Control developers can override this method and return their own accessibility object instances.</para>
        /// </remarks>
        protected internal virtual System.Windows.Forms.AccessibleObject CreateHeaderAccessibilityInstance( UltraTreeNodeColumnHeaderUIElement headerUIElement )
        {   
            return new UltraTreeNodeColumnHeaderUIElement.HeaderAccessibleObject( headerUIElement ).AccessibleObject;
        }
		internal void VerifyCanCutCopyOrPaste( UltraTreeNode parentNode )
		{
			if ( null != parentNode )
				parentNode.VerifyCanCutCopyOrPaste( );
			else
			{
                if ( null != this.DataSource )
					throw new InvalidOperationException(SR.GetString("LE_Exception_54"));
			}

		}

		/// <summary>
		/// Creates a new ComponentRole instance.
		/// </summary>
		/// <returns>A new ComponentRole object.</returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraTreeRole( this );
		}

        internal void OnApplicationStyleChanged( )
        {
            this.BumpMetricsVersion( true );

            this.DirtyBorderStyleNodeVersion( );

            this.RefreshExpansionIndicators( ); 
        }
	
		internal void SynchBackColor( )
		{
			if ( this.HasAppearance && false == this.initializing )
				this.BackColor = this.Appearance.BackColor;
			else
				this.BackColor = Color.Empty;
		}

		internal int SortVersion
		{
			get { return this.sortVersion; }
		}

		internal bool OptimizeElementRegeneration
		{
			get { return this.optimizeElementRegeneration; }
			set { this.optimizeElementRegeneration = value; }
		}

		internal bool CanSelectAcrossCollections
		{
			get 
			{ 
				SelectionBehavior selectionBehavior = this.SelectionBehavior;

				return selectionBehavior == SelectionBehavior.ExtendedAcrossCollections
					|| selectionBehavior == SelectionBehavior.ExtendedAutoDragAcrossCollections;
			}
		}

		/// <summary>
		/// Determines how the UltraTree selects multiple nodes when extended selection is enabled, i.e. when SelectType is <see cref="Infragistics.Win.UltraWinTree.SelectType.Extended"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting the property to <b>UseOverride</b> clears the selected nodes.</p>
		/// </remarks>
		[LocalizedDescription("LD_Ultratree_P_SelectionBehavior")]
		[LocalizedCategory("LC_Behavior")]
		public SelectionBehavior SelectionBehavior
		{
			get{ return this.selectionBehavior; }			
			set
			{
				if ( value != this.selectionBehavior )
				{
					if ( false == Enum.IsDefined( typeof( SelectionBehavior ), value ) )
						throw new InvalidEnumArgumentException( "SelectionBehavior", (int)value, typeof( SelectionBehavior ) );

					this.selectionBehavior = value;

					if ( SelectionBehavior.UseOverride == this.selectionBehavior )
						this.SelectedNodes.Clear( );

					this.NotifyPropChange( PropertyIds.SelectionBehavior );
				}
			}
		}

		/// <summary>
		/// Determines whether the SelectionBehavior property should be persisted.
		/// </summary>
		protected bool ShouldSerializeSelectionBehavior() 
		{
			return this.SelectionBehavior != SelectionBehavior.UseOverride;
		}

		/// <summary>
		/// Resets SelectionBehavior to default
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectionBehavior()
		{
			this.SelectionBehavior = SelectionBehavior.UseOverride;
		}		

		/// <summary>
		/// Determines whether to include collapsed descendant nodes when selecting a range of nodes.
		/// </summary>
		[LocalizedDescription("LD_Ultratree_P_IncludeCollapsedDescendantsOnRangeSelection")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean IncludeCollapsedDescendantsOnRangeSelection
		{
			get { return this.includeCollapsedDescendantsOnRangeSelection; }
			set
			{
				if ( value != this.includeCollapsedDescendantsOnRangeSelection )
				{
					if ( false == Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException( "IncludeCollapsedDescendantsOnRangeSelection", (int)value, typeof( DefaultableBoolean ) );

					this.includeCollapsedDescendantsOnRangeSelection = value;
					this.NotifyPropChange( PropertyIds.IncludeCollapsedDescendantsOnRangeSelection );
				}
			}
		}

		/// <summary>
		/// Determines whether the IncludeCollapsedDescendantsOnRangeSelection property should be persisted.
		/// </summary>
		protected bool ShouldSerializeIncludeCollapsedDescendantsOnRangeSelection()
		{
			return this.IncludeCollapsedDescendantsOnRangeSelection != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets IncludeCollapsedDescendantsOnRangeSelection to its default.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetIncludeCollapsedDescendantsOnRangeSelection()
		{
			this.IncludeCollapsedDescendantsOnRangeSelection = DefaultableBoolean.Default;
		}

		internal int CanBeSelectedVersion
		{
			get { return this.canBeSelectedVersion; }
		}

		private void BumpCanBeSelectedVersion( )
		{
			this.canBeSelectedVersion++;

			if ( 0 == this.canBeSelectedVersion )
				this.canBeSelectedVersion = int.MinValue;
		}

		private void DirtyCanBeSelectedVersion( PropChangeInfo propChangeInfo )
		{
			// Determine whether the CanBeSelectedVersion needs to be bumped.
			//
			if ( null != propChangeInfo &&
				 propChangeInfo.PropId is PropertyIds )
			{
				bool bump		= false;
				PropertyIds id	= (PropertyIds)propChangeInfo.PropId;

				switch ( id )
				{
					case PropertyIds.Enabled:

						// We are only concerned with the UltraTreeNode being disabled.
						//
						if ( propChangeInfo.Source is UltraTreeNode )
							bump = true;
						break;

					case PropertyIds.SelectType:
					case PropertyIds.SelectionBehavior:

						bump = true;
						break;
				}

				if ( bump )
					this.BumpCanBeSelectedVersion( );
			}
		}

		// Builds the expansionIndicatorUIElementList on demand.
		// 
		private void BuildExpansionIndicatorUIElementList( )
		{
			this.expansionIndicatorUIElementList = new System.Collections.Generic.List<ExpansionIndicatorUIElement>( 
				this.VisibleNodesArray.Count );

			foreach ( UltraTreeNode node in this.VisibleNodesArray )
			{
				if ( null != node.UIElement )
				{
					ExpansionIndicatorUIElement expIndEl = node.UIElement.GetDescendant( 
						typeof( ExpansionIndicatorUIElement ) ) as ExpansionIndicatorUIElement;

					if ( null != expIndEl && ! this.expansionIndicatorUIElementList.Contains( expIndEl ) )
						this.expansionIndicatorUIElementList.Add( expIndEl );
				}
			}
		}

		private void ClearBitmapCache()
		{
			for (int i = 0; i < 4; i++)
			{
				if (this.cachedBitmaps[i] != null)
				{
					this.cachedBitmaps[i].Dispose();
					this.cachedBitmaps[i] = null;
				}

				if (this.cachedBitmapStreams[i] != null)
				{
					this.cachedBitmapStreams[i].Close();
					this.cachedBitmapStreams[i] = null;
				}
			}
		}

		private Image GetCachedBitmap(CachedBitmapIndex index)
		{
			if (this.cachedBitmaps[(int)index] == null)
			{
				string filename;

				switch (index)
				{
					case CachedBitmapIndex.WindowsVistaExpansionIndicatorCollapsed:
						filename = "Images.WindowsVistaExpansionIndicatorCollapsed.png";
						break;
					case CachedBitmapIndex.WindowsVistaExpansionIndicatorCollapsedHotTracked:
						filename = "Images.WindowsVistaExpansionIndicatorCollapsedHotTracked.png";
						break;
					case CachedBitmapIndex.WindowsVistaExpansionIndicatorExpanded:
						filename = "Images.WindowsVistaExpansionIndicatorExpanded.png";
						break;
					case CachedBitmapIndex.WindowsVistaExpansionIndicatorExpandedHotTracked:
						filename = "Images.WindowsVistaExpansionIndicatorExpandedHotTracked.png";
						break;
					default:
						Debug.Assert(false, "Invalid bitmap index");
						return null;
				}
				Type thisType = typeof(UltraTree);
				this.cachedBitmapStreams[(int)index] = thisType.Module.Assembly.GetManifestResourceStream(thisType, filename);
				System.IO.Stream st = this.cachedBitmapStreams[(int)index];

				if ( null != st )
				{
					this.cachedBitmaps[ ( int )index ] = Image.FromStream( st );
				}
			}

			return this.cachedBitmaps[(int)index];
		}

		private void InvalidateExpansionIndicators()
		{
			if (this.expansionIndicatorUIElementList != null)
			{
                foreach ( ExpansionIndicatorUIElement element in this.expansionIndicatorUIElementList )
                {
					element.Invalidate();
				}
			}
		}

		private void RefreshExpansionIndicators()
		{
			switch (this.HideExpansionIndicatorsResolved)
			{
				case HideExpansionIndicators.Default:
					this.expansionIndicatorAlphaTarget = 255;
					break;
				case HideExpansionIndicators.Never:
					this.expansionIndicatorAlphaTarget = 255;
					break;
				case HideExpansionIndicators.OnLostFocus:
					this.expansionIndicatorAlphaTarget = this.Focused   ? (short)255 : (short)0;
					break;
				case HideExpansionIndicators.OnMouseLeave:
					this.expansionIndicatorAlphaTarget = this.IsMouseOverControl ? (short)255 : (short)0;
					break;
				case HideExpansionIndicators.OnLostFocusAndNotMouseOver:
					this.expansionIndicatorAlphaTarget = this.IsMouseOverControl || this.Focused ? (short)255 : (short)0;
					break;
				default:
					Debug.Assert(false, "Unrecognized HideExpansionIndicator value!");
					this.expansionIndicatorAlphaTarget = 255;
					break;
			}

			this.StartExpansionIndicatorAlphaAnimationTimer();
			this.Invalidate();
		}

		private void StartExpansionIndicatorAlphaAnimationTimer()
		{
			this.StopExpansionIndicatorAlphaAnimationTimer();

			// If the current alpha level is already the right level, bail out
			if (this.expansionIndicatorAlpha == this.expansionIndicatorAlphaTarget )
				return;

			this.BuildExpansionIndicatorUIElementList( );

			this.ExpansionIndicatorAnimationTimer.Start();
		}

		private void StopExpansionIndicatorAlphaAnimationTimer()
		{
			if (this.expansionIndicatorAnimationTimer != null)
				this.expansionIndicatorAnimationTimer.Stop();

			if (this.expansionIndicatorUIElementList != null)
				this.expansionIndicatorUIElementList = null;
		}
		
		internal void StartHorizontalScrollAnimationTimer( int horizontalScrollPositionTarget )
		{
			if ( horizontalScrollPositionTarget < this.ScrollbarControl.HorizontalScroll.Minimum )
				horizontalScrollPositionTarget = this.ScrollbarControl.HorizontalScroll.Minimum;

			if ( horizontalScrollPositionTarget > this.ScrollbarControl.HorizontalScroll.Maximum )
				horizontalScrollPositionTarget = this.ScrollbarControl.HorizontalScroll.Maximum;

			if ( this.horizontalScrollPositionTarget == horizontalScrollPositionTarget )
				return;
			
			this.horizontalScrollPositionTarget = horizontalScrollPositionTarget;
			
			if ( this.ScrollbarControl.HScrollPosition == this.horizontalScrollPositionTarget )
				this.horizontalScrollPositionTarget = int.MinValue;

			if ( this.horizontalScrollPositionTarget == int.MinValue )
				return;

			this.HorizontalScrollAnimationTimer.Start();
		}

		private void StopHorizontalScrollAnimationTimer()
		{
			if ( null != this.horizontalScrollAnimationTimer )
			{
				this.horizontalScrollAnimationTimer.Stop( );

				this.horizontalScrollPositionTarget = int.MinValue;
			}
		}

		//	Records the node that was clicked and waits a bit for the mouse up
		//	before considering it a single click.
		internal void StartMouseTimer( UltraTreeNode node )
		{
			if (this.timerNode != null)
			{
				UltraTreeNode otherNode = this.timerNode.Target as UltraTreeNode;
				if (otherNode != null)
					otherNode.StopMouseTimer();
			}
			
			this.timerNode = new WeakReference( node );

            this.MouseDownTimer.Tick += new EventHandler( node.Mouseup_Timer );
            this.MouseDownTimer.Interval = 400;
            this.MouseDownTimer.Start ();
		}

		internal void StopMouseTimer( UltraTreeNode node )
		{
			if (this.timerNode != null &&
				node != null &&
				object.ReferenceEquals(node, this.timerNode.Target))
			{
				this.timerNode = null;

                Timer t	= this.MouseDownTimer;
				t.Stop();
				t.Tick -= new EventHandler( node.Mouseup_Timer );
			}
		}

		/// <summary>
		/// Determines whether a horizontal scrollbar will appear in the control.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_AutoScrollHorizontal")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AutoScrollHorizontal
		{
			get
			{ 
				return this.autoScrollHorizontal; 
			}
			set
			{ 
				if ( this.autoScrollHorizontal != value )
				{
					if ( false == Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException( "AutoScrollHorizontal", (int)value, typeof( DefaultableBoolean ) );

					this.autoScrollHorizontal = value; 

					this.NotifyPropChange( PropertyIds.AutoScrollHorizontal );
				}
			}
		}

        /// <summary>
        /// Determines if the <see cref="AutoScrollHorizontal"/> property should be serialized
        /// (persisted) to code.
        /// </summary>
        /// <returns>True if the property value is not the default.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeAutoScrollHorizontal()
        {
            return (this.AutoScrollHorizontal != DefaultableBoolean.Default);
        }

        /// <summary>
        /// Resets the <see cref="AutoScrollHorizontal"/> property to its default setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoScrollHorizontal()
        {
            this.AutoScrollHorizontal = DefaultableBoolean.Default;
        }

		/// <summary>
		/// Gets/sets the display style of the control.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <see cref="P:Infragistics.Win.UltraWinTree.UltraTree.DisplayStyle"/> property of the UltraTree control allows for the 
		/// changing of the appearance of the UltraTree at the control-level.
		/// The various options supported by the UltraTree control for this property are
		/// <see cref="T:Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle"/>.
		/// </para>
		/// </remarks>
		[LocalizedDescription( "LD_UltraTree_P_DisplayStyle" )]
		[LocalizedCategory( "LC_Appearance" )]
		public UltraTreeDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}
			set
			{
				if ( value != this.displayStyle )
				{
					if ( false == Enum.IsDefined( typeof( UltraTreeDisplayStyle ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( UltraTreeDisplayStyle ) );

					this.displayStyle = value;

					this.BumpMetricsVersion( );

					if ( ScrollBounds.Default == this.ScrollBounds )
						this.VisibleNodesManager.IsDirty = true;

					this.DirtyBorderStyleNodeVersion( );

					this.NotifyPropChange( PropertyIds.DisplayStyle );
				}
			}
		}

		#endregion
	}

	#endregion
}
