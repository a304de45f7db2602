using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Configuration;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinTree.Design;
using Infragistics.Win.UltraWinTree.Serialization;



namespace Infragistics.Win.UltraWinTree 
{
	using UT = Infragistics.Win.UltraWinTree;



    /// <summary>
    /// A Microsoft Windows Forms control that implements the functionality of the Win 32 Tree Control
	/// , but rendered in an Office XP/Outlook/Explorer style. The UltraTree can display any number of levels on a hierarchy
    /// of nodes
    /// </summary>
	public partial class UltraTree : UltraControlBase,
		Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, System.ComponentModel.ISupportInitialize,
		IScrollableControl, ISilentTextBoxOwner, IImageListProvider, ITreeDesignInfo, System.Configuration.IPersistComponentSettings, IValidatorClient,
	Infragistics.Win.Touch.IGestureConsumer
	{

	

		/// <summary>
		/// Resolves the unified client area appearance.
		/// </summary>
		/// <param name="appData">reference to appearance object</param>
		/// <param name="requestedProps">requested flags</param>
		/// <param name="includeDefaults">whether or not to supply default values</param>
		internal void ResolveClientAreaAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool includeDefaults)
		{
            // ComponentRole is null when no application style is in effect; in that case only the
            // control's own appearance is used.
            UltraTreeRole role = this.ComponentRole as UltraTreeRole;

			Infragistics.Win.AppStyling.ResolutionOrderInfo order;
			if (null == role)
				order = new Infragistics.Win.AppStyling.ResolutionOrderInfo(Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly);
			else
				order = role.GetResolutionOrderInfo();

			Infragistics.Win.AppStyling.UIRole uiRole =
				null == role
				? null
				: role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeControlArea));

			Infragistics.Win.AppStyling.RoleState itemState = Infragistics.Win.AppStyling.RoleState.Normal;
			
			
			// The style may be merged either before or after the control appearance. MergeData
			// only fills properties still requested, so whichever source runs first takes
			// precedence.
			if (order.UseStyleBefore)
				ApplicationStylingUtilities.ResolveAppearance(uiRole, itemState, ref appData, ref requestedProps);

			if (order.UseControlInfo && this.HasAppearance)
				this.appearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);

			if (order.UseStyleAfter)
				ApplicationStylingUtilities.ResolveAppearance(uiRole, itemState, ref appData, ref requestedProps);

			
			// Each default below is applied only if the property is still requested and nothing
			// above has set it, and its flag is then cleared so callers see it as resolved.
			if (false == includeDefaults)
				return;

            AppearancePropFlags flag = 0;

            // get the default if necessary
            //
            flag = AppearancePropFlags.BackColor;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.BackColor = SystemColors.Window;
                requestedProps &= ~flag;
            }

            flag = AppearancePropFlags.ForeColor;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.ForeColor = SystemColors.WindowText;
                requestedProps &= ~flag;
            }

            flag = AppearancePropFlags.BorderColor;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                // Border colour falls back to the control's stored defaultBorderColor rather than
                // a system colour.
                appData.BorderColor = UltraTree.defaultBorderColor;
                requestedProps &= ~flag;
            }

            // w3798 new border3d props
            //
            flag = AppearancePropFlags.BorderColor3DBase;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~flag;
            }


            flag = AppearancePropFlags.TextHAlign;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.TextHAlign = HAlign.Left;
                requestedProps &= ~flag;
            }

            flag = AppearancePropFlags.TextVAlign;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.TextVAlign = VAlign.Middle;
                requestedProps &= ~flag;
            }

            flag = AppearancePropFlags.ImageHAlign;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.ImageHAlign = HAlign.Left;
                requestedProps &= ~flag;
            }

            flag = AppearancePropFlags.ImageVAlign;

            if ((requestedProps & flag) == flag && !appData.HasPropertyBeenSet(flag))
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps &= ~flag;
            }
		}

        #region Appearances Collection

        /// <summary>
        /// Returns true of the Appearance Collection is not Null and has one or more Appearances.
        /// </summary>
        /// <remarks>
        /// <p class="body">Called by code generator to determine if the Appearance Collection property (<see cref="UltraTree.Appearances" />) should be serialized in the InitializeComponent method.</p>
        /// </remarks>
        /// <returns>Boolean indicating whether or not the collection has one or more Appearances in it.</returns>
        /// <seealso cref="UltraTree.Appearances"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearances()
		{
			// A null collection and an empty collection are treated alike: nothing to serialize.
			if ( null != this.appearances )
				if ( this.appearances.Count > 0 )
					return true;

			return false;
		}

		/// <summary>
		/// Resets the Appearance collection by clearing out the collection
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearances()
		{
			if ( null != this.appearances )
				this.appearances.Clear();
		}
        #endregion #Appearances Collection

		#region Nodes Collection

		/// <summary>
		/// The Nodes Collection is the top level collection of nodes in the UltraTree. 
		/// </summary>
		/// <seealso cref="TreeNodesCollection"/>
		/// <seealso cref="HierarchicalBindingProperties"/>
		[LocalizedDescription("LD_UltraTree_P_Nodes")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(TreeNodeEditor), typeof(UITypeEditor))]
		public TreeNodesCollection Nodes
		{
			get 
			{
				if ( null == this.nodes )
				{
					this.nodes = new TreeNodesCollection( this, null );
					this.nodes.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.nodes;
			}

			set
			{
				if( this.nodes == value )
					return;
				

				TreeNodesCollection workingNodes = null;
				// A collection still owned by another tree is deep-cloned through a serialization
				// binder, so the two trees never share node instances.
				if (null != value && null != value.Control && value.Control != this)
				{
					// We need to force the use of a serialization binder in this case.
					//
					workingNodes = DisposableObject.CloneSerializableObject(value, new Infragistics.Win.UltraWinTree.Serialization.Binder()) as TreeNodesCollection;
				}
				else 
					workingNodes = value;

				// The handler is moved from the old collection to the new one so that the tree
				// hears changes from only the current collection.
				if ( null != this.nodes )
					this.nodes.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

				this.nodes = workingNodes;

				if ( null != this.nodes )
				{
					this.nodes.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					// InitControl re-points the assigned collection at this tree, which matters
					// when value was not cloned.
					this.nodes.InitControl( this );
				}

				this.NotifyPropChange( PropertyIds.Nodes );
			}
		}

		/// <summary>
		/// Returns true if the Nodes Collection has nodes in the collection.
		/// </summary>
		/// <remarks>Called by code gen to determine if the Nodes Collection property should be serialized in the InitializeComponent method.</remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeNodes()
		{
			if ( this.nodes != null )
				return this.nodes.ShouldSerialize();

			return false;
		}
		/// <summary>
		/// Clears the Nodes Collection of the UltraTree, effectively causing the UltraTree to have zero Nodes in it's Nodes Collection.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNodes()
		{
			if ( this.nodes != null )
			{
				this.nodes.Clear();

				if ( this.element != null )
					this.element.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.Nodes );
			}
		}

		/// <summary>
		/// This method would return the index that should be assigned to a newly created node and increments it by 1.
		/// </summary>
		internal  int GetNextNodeIndexAndIncrement( ) 
		{
			// Post-increment: the caller receives the current value and the counter advances, so
			// consecutive calls yield 0, 1, 2 and so on from the start value.
			return this.nextNodeIndex++;
		}

		#endregion Nodes Collection


		#region ActiveNode

		/// <summary>
		/// Returns or sets the node that is currently selected.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeNode ActiveNode
		{
			get 
			{
				// With no explicit active node, the first root node is reported as active, but the
				// field stays null.
				if ( this.activeNode == null && this.Nodes.Count > 0 )
					return this.Nodes[0];

				// A node that has been moved to another tree or detached no longer counts as
				// active here.
				if ( null != this.activeNode && this.activeNode.Control != this )
					this.activeNode = null;

				return this.activeNode;
			}

			set
			{
				// SetActiveNode returns true when activation was refused or cancelled; the
				// prop-change notification is sent only on the false path.
				if ( false == this.SetActiveNode( value ) )
					this.NotifyPropChange( PropertyIds.ActiveNode );

			}
		}
		/// <summary>
		/// The return value is true when the request was cancelled or blocked, and false when the
		/// node became active or nothing needed doing.
		/// </summary>
		internal bool SetActiveNode( UltraTreeNode node )
		{
			return this.SetActiveNode( node, true );
		}

		internal bool SetActiveNode( UltraTreeNode node, bool bringIntoView )
		{
			return this.SetActiveNode( node, bringIntoView, true );
		}

		// Overload that takes in adjustHorizontalPosition which determines whether the
		// node's horizontal position gets adjusted when the node is activated.
		// 
		internal bool SetActiveNode( UltraTreeNode node, bool bringIntoView, bool adjustHorizontalPosition )
		{
			return this.SetActiveNode(node, bringIntoView, adjustHorizontalPosition, NodeActivationReason.Undefined);
		}

		// The reason the node is being activated is used to make sure the cell value is not
		// committed while the node is being activated for its active cell.
		//
		internal bool SetActiveNode(UltraTreeNode node, bool bringIntoView, bool adjustHorizontalPosition, UltraTree.NodeActivationReason reason)
		{
			// Nodes from another tree are rejected outright; null is allowed and clears the active
			// node.
			if ( null != node && node.Control != this )
				throw new ArgumentException( Shared.SR.GetString("LER_Exception_InvalidActiveNode") );

			// If the node is DisplayDisabled get out of here.			
			if ( null != node && false == node.EnabledResolved )
			{
				return false;
			}

			// Re-activating the current node is a no-op, so no Before/After events fire.
			if ( this.activeNode == node )
				return false;

			// If edit mode is on for a cell and user changes the active node via code,
			// make sure that we exit the edit mode without any problems. Basically close
			// the editor embedded in the cell.
			//			
			if (reason != NodeActivationReason.ActiveCell)
			{
				UltraTreeNodeCell activeCell = this.ActiveCell;
				if (null != activeCell && activeCell.Node.HasCellChanges)
					this.OnCommitCellValue(CellValueCommittedEventType.CellDeactivated);
			}

			if ( this.IsCellInEditMode )
			{
				// If the editor refuses to exit edit mode, activation is abandoned before
				// BeforeActivate fires.
				if ( false == this.SetActiveCellHelper( null, null ) )
				{
					return true;
				}
			}
   
			CancelableNodeEventArgs e = new CancelableNodeEventArgs( node );
			this.FireEvent( TreeEventIds.BeforeActivate, e );

			if ( true == e.Cancel )			
			{
				return true;
			}

			if ( this.activeNode != null && this.activeNode.IsEditing )
				this.activeNode.EndEdit( false );

			// The property getter is used here, so with no prior active node this may be the first
			// root node rather than null.
			UltraTreeNode oldActiveNode = this.ActiveNode;

			bool commitVal = this.OnCommitCellValue( CellValueCommittedEventType.NodeDeactivated );

			// A failed commit of the old node's cell value blocks the change, and the active node
			// stays as it was.
			if ( false == commitVal )
			{
				return true;
			}

			// Bail out if the new node has been disposed.
			//
			if (node != null && node.Disposed)
			{
				return true;
			}

			// From here on the new node is active even if later steps return early.
			this.activeNode = node;

			if ( null != this.activeNode )
			{
				// Since the node being activated will bring it into view in case its not, when the 
				// TopNode is scrolled (for example by up down arrow keys), reset the positions of 
				// child cell elements bound to the data source. This is so that the child cells get
				// populated correctly.
				//
				this.activeNode.ResetPendingCellValues( );

				// If all properly bound cells are disposed off, then get rid of the list of the data list changed 
				// cells to avoid accumulation of unnecessary cells.
				// 
				this.activeNode.ResetChangedBoundCellsHash();

				if ( null != this.activeNode )
				{
					// Nodes that show columns keep their horizontal scroll position when they
					// become active.
					bool adjustHorizontalPositionOnActivation = ! this.activeNode.ShowColumnsResolved;
					adjustHorizontalPositionOnActivation = adjustHorizontalPositionOnActivation && adjustHorizontalPosition;

					// BringIntoViewHelper adjusts the horizontal scroll position
					// as per the active row scrolling behavior.
					// 
					// --------------------------------------------------------------------------------
					if ( bringIntoView )
						this.activeNode.BringIntoViewHelper( false, adjustHorizontalPositionOnActivation );
					// --------------------------------------------------------------------------------
				}
			}

			if ( null != this.activeCellColumn && this.activeNode != oldActiveNode )
				this.SetActiveCellHelper( this.activeNode, null );

			// Only nodes with an active-node appearance need a size recalculation, since their
			// layout can differ between the active and inactive states.
			if ( ( null != oldActiveNode && oldActiveNode.HasActiveNodeAppearance ) || 
				 ( null != activeNode && activeNode.HasActiveNodeAppearance ) )
			{
				if ( null != this.activeNode && this.activeNode.HasActiveNodeAppearance )
					this.activeNode.RecalcSize = true;

				if ( null != oldActiveNode && oldActiveNode.HasActiveNodeAppearance )
					oldActiveNode.RecalcSize = true;

				this.element.DirtyChildElements( true );
			}

			if ( this.ContainsFocus && this.activeNode != null )
			{
				int visibleIdex = this.activeNode.VisibleIndex;

				if ( visibleIdex >= 0 )
					this.AccessibilityNotifyClientsInternal( AccessibleEvents.Focus , visibleIdex );
			}

			// If user uses mouse click to change the selected rows collection, we should update the
			// BindingManagerBase position.
			//
			if( this.activeNode != null )
			{
				// Returning here skips the element refresh and the AfterActivate event, yet the
				// node is already active.
				if ( null == activeNode.ParentNodesCollection )
					return false;

				activeNode.ParentNodesCollection.SetBindingManagerPosition( this.activeNode );
			}

			// Dirty the UIElements of both the old and the new active node if any
			//
			if ( null != oldActiveNode )
			{
				UIElement uiElement = oldActiveNode.UIElement;

				if ( null != uiElement )
				{
					uiElement.DirtyChildElements( true );
					uiElement.VerifyChildElements();
				}
			}

			if ( null != this.activeNode )
			{
				UIElement uiElement = this.activeNode.UIElement;

				if ( null != uiElement )
				{
					uiElement.DirtyChildElements( true );
					uiElement.VerifyChildElements();
				}
			}
   
			NodeEventArgs e2 = new NodeEventArgs( node );
			this.FireEvent( TreeEventIds.AfterActivate, e2 );

			return false;
		}


		#endregion ActiveNode

		#region ScrollNodeIntoView

		internal void ScrollNodeIntoView( UltraTreeNode node, bool includeHorizontal )
		{
			if ( null == node )
				return;

			node.BringIntoViewHelper(  false, includeHorizontal );

			// The ActiveCell and the TopNode are not necessarily in synch, 
			// so we need to update the VScrollPosition.
			//
			this.ScrollbarControl.VScrollPosition = null != this.TopNode ? this.TopNode.VisibleIndex : 0;			
		}

		#endregion // ScrollNodeIntoView

		#region HotTrackingNode

        /// <summary>
        /// Returns or sets the node that is currently hot tracked.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraTreeNode HotTrackingNode
        {
            get
            {
                return this.hotTrackingNode;
            }

            set
            {
                this.SetHotTrackingNode(value);
            }
        }

        internal bool SetHotTrackingNode(UltraTreeNode node)
        {
            if (node != null && node.Control != this)
                throw new ArgumentException(Shared.SR.GetString("LER_Exception_InvalidHotTrackingNode"));

            // only fire the event if the hot tracking node has changed
            //
            if (hotTrackingNode == node)
                return false;

            UltraTreeNode oldHotTrackingNode = this.hotTrackingNode;
            this.hotTrackingNode = node;

            // Hot-tracking appearance can change a node's size, so both the old and the new node
            // may need a recalculation.
            bool recalcNewHotTrackingNode = (null != node && node.HasHotTrackingNodeAppearance);
            bool recalcOldHotTrackingNode = (null != oldHotTrackingNode && oldHotTrackingNode.HasHotTrackingNodeAppearance);

            // If node doesn't have hot tracking appearance, but displays editor buttons only on hot tracking, then
            // we still need to recalc the node's sizes. In HotTracking mode of editor buttons, button sizes are 
            // guaranteed to be 0 by default. But they take up the space in there if there is an appearace and the
            // image dimensions dictate otherwise.
            if (!recalcOldHotTrackingNode && null != oldHotTrackingNode && null != oldHotTrackingNode.EditorResolved)
            {
                ShowEditorButtons showEditorButtons = oldHotTrackingNode.ShowEditorButtonsResolved;
                if (showEditorButtons == ShowEditorButtons.HotTracked || showEditorButtons == ShowEditorButtons.ActiveAndHotTracked)
                    recalcOldHotTrackingNode = true;
            }
            if (!recalcNewHotTrackingNode && null != this.hotTrackingNode && null != this.hotTrackingNode.EditorResolved)
            {
                ShowEditorButtons showEditorButtons = this.hotTrackingNode.ShowEditorButtonsResolved;
                if (showEditorButtons == ShowEditorButtons.HotTracked || showEditorButtons == ShowEditorButtons.ActiveAndHotTracked)
                    recalcNewHotTrackingNode = true;
            }

            // dirty the element and call Invalidate if we need to
            //
            if (recalcNewHotTrackingNode || recalcOldHotTrackingNode)
            {
                if (recalcNewHotTrackingNode)
                    this.hotTrackingNode.RecalcSize = true;

                if (recalcOldHotTrackingNode)
                    oldHotTrackingNode.RecalcSize = true;

                this.element.DirtyChildElements(true);
            }

            // The control is repainted on every actual change, even when no size recalculation was
            // needed.
            this.Invalidate();

            return false;
        }

        #endregion HotTrackingNode

        #region HideSelection

        /// <summary>
		/// Returns a boolean which indicates whether 'Shold Serialize' the property or not.
		/// </summary>
		/// <returns>Returns a boolean indicating whether to serialize this property.</returns>
		/// <remarks>Called by code gen to determine if the 'HideSelection' property should be serialized in the InitializeComponent method.</remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeHideSelection()
		{
			// HideSelection defaults to true, so it is serialized only when false.
			return ( !this.hideSelection );
		}
		/// <summary>
		/// Resets the HideSelection property to its default value of True.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHideSelection()
		{
			this.HideSelection = true;		
		}


		#endregion HideSelection

		#region ImageList

		/// <summary>
		/// Returns a Boolean value that determines whether the ImageList property should be serialized.
		/// </summary>
		/// <remarks>This method is called by Code Generator to determine whether the ImageList property should be serialized in the InitializeComponent method.</remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeImageList()
		{
			return ( null != this.imageList );
		}
		/// <summary>
		/// Resets the ImageList property to its default value which is null.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageList()
		{
			this.ImageList = null;		
		}


		#endregion ImageList

		#region CloneFrom

		internal void CloneFrom( UT.UltraTree ultraTree )
		{
			if ( null == ultraTree )
				throw new ArgumentException( Shared.SR.GetString("LE_V3_Exception_44") );

			// An empty source clears this tree instead of calling CloneFrom with no nodes.
			if ( 0 == ultraTree.Nodes.Count )
				this.Nodes.Clear( );
			else
				this.Nodes.CloneFrom( ultraTree.Nodes );

			this.AllowDrop = ultraTree.AllowDrop;
			this.AlphaBlendMode = ultraTree.AlphaBlendMode;
			this.Appearance = ultraTree.Appearance;
			this.BackgroundImage = ultraTree.BackgroundImage;
			this.BindingContext = ultraTree.BindingContext;
			this.Font = ultraTree.Font;
			this.Indent = ultraTree.Indent;
			// The node index counter is copied so that nodes created later do not reuse indexes
			// already in the cloned nodes.
			this.nextNodeIndex = ultraTree.nextNodeIndex;
			this.NodeConnectorStyle = ultraTree.nodeConnectorStyle;
			this.NodeConnectorColor = ultraTree.nodeConnectorColor;
			this.ExpansionIndicatorColor = ultraTree.expansionIndicatorColor;
			this.PathSeparator = ultraTree.PathSeparator;
		}

		#endregion // CloneFrom

		#region Override

		/// <summary>
		/// Returns the Override tag class which encapsulates all override level properties of the UltraTree.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraTree_P_Override")]
        [LocalizedCategory("LC_Appearance")]
		public Override Override
		{
			get
			{
				if ( null == this.overrideObj )
				{
					this.overrideObj = new Override( this );
					this.overrideObj.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
 
				return this.overrideObj;
			}
			set
			{
				if ( value != this.overrideObj )
				{
					if ( null != this.overrideObj )
						this.overrideObj.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
 
					this.overrideObj = value;
 
					if ( null != this.overrideObj )
					{
						this.overrideObj.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

						this.overrideObj.InitControl( this );
					}

					this.NotifyPropChange( PropertyIds.Override );
				}

			}


		}


		/// <summary>
		/// Determines whether the Override is serialized at design time
		/// </summary>
		[ Browsable ( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasOverride
        {
			get
            {
                return null != this.overrideObj;
            }
        }

		/// <summary>
		/// Returns true if any properties of the override are non-default. Used by the property browser
		/// to determine whether to show the plus sign next to the property.
		/// </summary>
		protected bool ShouldSerializeOverride()					
		{
			if ( this.HasOverride )
				return this.overrideObj.ShouldSerialize();

			return false;
		}
 
		/// <summary>
		/// Resets the Override to default state.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetOverride()				
		{
			if ( this.HasOverride )
			{
				this.overrideObj.Reset();
 
				this.NotifyPropChange( PropertyIds.Override );
			}
		}

		
		#endregion Override

		#region ItemHeightResolved
 
		[ Browsable ( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal int ItemHeightResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeItemHeight() )
					return this.overrideObj.ItemHeight;
				
				// -1 means no item height is set on the override.
				return -1;
			}
		}
		#endregion ItemHeightResolved

		#region BorderStyleNodeResolved

		/// <summary>
		/// Returns the UIElementBorderStyle enum value which would be used to draw border for the nodes.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UIElementBorderStyle BorderStyleNodeResolved
		{
			get
			{
				// For internal purposes, the BorderStyleNode has to be resolved into values
				// that we support for the drawing of them. We can't use values like Fixed3D and FixedSingle
				// for this property as they don't fit our needs.
				//
				return this.GetResolvedBorderStyleNode( true, null );
			}
		}

        // Resolves the node border style, taking into account whether the node shows columns,
        // so that a different border can be used after the node's column layout has changed.
        //
        internal UIElementBorderStyle GetResolvedBorderStyleNode(bool useUltimateDefault, System.Nullable<bool> showColumns)
        {
            // Only an explicitly set override value counts; otherwise Default is carried forward.
            UIElementBorderStyle borderStyleNode = this.HasOverride && this.Override.ShouldSerializeBorderStyleNode() ?
                this.Override.BorderStyleNode :
                UIElementBorderStyle.Default;

            if (UIElementBorderStyle.Default == borderStyleNode && useUltimateDefault)
            {
                // The ultimate default depends on whether we are showing columns or not.
                //
                if (showColumns.HasValue && showColumns.Value == true || 
                    DisplayStyleResolved != UltraTreeDisplayStyle.WindowsVista || ViewStyleResolved != Infragistics.Win.UltraWinTree.ViewStyle.Standard)
                    
                    borderStyleNode = UIElementBorderStyle.Solid;
                else
                    borderStyleNode = UIElementBorderStyle.SolidSoftInside;
            }

            return borderStyleNode;
        }

        #endregion BorderStyleNodeResolved

        #region ITreeSelectionManager

        internal ISelectionManager GetSelectionManagerInternal()
		{
			return this.GetSelectionManager( );
		}
		#region ActivateItem
 
		bool ISelectionManager.ActivateItem(
			ISelectableItem item )
		{
			UltraTreeNode node = item as UltraTreeNode;

			if ( null != node )
			{
				// Items belonging to another tree are refused (true means not activated).
				if (node.Control != this)
					return true;
				// Internal flag which we can use in mouseup to ignore the next
				// activation operation. This is used in the case when we are trying to
				// close edit mode when node changes.
				//
				if ( this.cancelNextActivation )
				{
					this.cancelNextActivation = false;
					return true;
				}

				// If the pivotItem is null, that means the selection is being
				// started and we should set the pivotItem to the activeNode if any.
				if ( null == this.pivotItem && null != this.ActiveNode )
					((ISelectionManager)this).SetPivotItem( this.ActiveNode, false );
            
                return SetActiveNode(node, true, this.AutoScrollHorizontalResolved);
			}

			return false;
		}
		#endregion ActivateItem
 
		#region ClearInitialSelection
		void ISelectionManager.ClearInitialSelection()
		{
			initialSelection = null;
		}
		#endregion ClearInitialSelection
 
		#region DoDragScrollVertical
		void ISelectionManager.DoDragScrollVertical( int timerInterval )
		{
			System.Drawing.Point mouseLoc ;

			if (ContinueScrolling( out mouseLoc ))
				this.DoDragScroll(mouseLoc, timerInterval);
		}

		private bool ContinueScrolling( out System.Drawing.Point mouseLoc )
		{
			mouseLoc = new System.Drawing.Point( 0, 0 ) ;

			if ( this.AllVisibleNodesAreInView )
				return false ;

			// Drag scrolling continues only while the left button is still held down.
			if ( ( Control.MouseButtons & MouseButtons.Left ) != MouseButtons.Left )
				return false;

			mouseLoc = this.PointToClient( Cursor.Position );

			return true ;
		}

		internal void DoDragScroll( System.Drawing.Point MouseLoc, int nTimerInterval )
		{
			// Check where the mouse is and set the direction of the scroll
			//
			ScrollEventType dir = ScrollEventType.SmallDecrement;

			Rectangle vArea = Utilities.GetRectangleForZoomFactor( this.ViewableArea,  this.ZoomFactor, false );

			// Inside the viewable area no scroll is done; above it scrolls up, below it scrolls
			// down.
			if ( MouseLoc.Y < vArea.Top )
				dir = ScrollEventType.SmallDecrement;
			else if ( MouseLoc.Y > vArea.Bottom )
				dir = ScrollEventType.SmallIncrement;
			else 
				return;

			// Determine the node to start scrolling from.
			//
			int startNodeIndex = 0;

			// Increment/Decrement the start index depending on the scroll direction
			if ( dir == ScrollEventType.SmallIncrement )
			{
				// The target index is clamped to 0..Count-1 of the visible nodes.
				startNodeIndex = TopNode.VisibleIndex + 1;
				if ( startNodeIndex > VisibleNodesArray.Count - 1)
					startNodeIndex = VisibleNodesArray.Count - 1;
			}
			else if ( dir == ScrollEventType.SmallDecrement )
			{
				startNodeIndex = TopNode.VisibleIndex - 1;
				if ( startNodeIndex < 0 )
					startNodeIndex = 0;
			}

			// Do the scroll
			ScrollEventArgs se = new ScrollEventArgs( dir, startNodeIndex );

			// Call the scroll method directly.
			this.ScrollbarControl.OnVerticalScroll(null, se );
		}
		#endregion DoDragScrollVertical
 
		#region EnterSnakingMode
		void ISelectionManager.EnterSnakingMode( 
			ISelectableItem item )
		{
		}
		#endregion EnterSnakingMode

		#region DoesDragNeedScrollHorizontal

		bool ISelectionManager.DoesDragNeedScrollHorizontal( System.Drawing.Point MouseLoc, ref int nTimerInterval )
		{
			if ( null != this.selectedColumn )
			{
				Rectangle clientRect = this.ViewableArea;
				Rectangle vArea = Utilities.GetRectangleForZoomFactor( clientRect, this.ZoomFactor, false );

				if ( MouseLoc.X < vArea.Left || MouseLoc.X > vArea.Right )
				{
					Size scrollSize = this.VisibleNodesManager.ScrollSize;
					if ( scrollSize.Width > clientRect.Width )
					{
						// distance is the number of pixels beyond the nearer edge, measured
						// against the unzoomed rectangle.
						int distance = MouseLoc.X >= clientRect.Left ? 
							MouseLoc.X - clientRect.Right :
							clientRect.Left - MouseLoc.X;

						nTimerInterval = UltraTree.GetDragScrollTimerIntervalHorz( distance );
												
						return true;
					}
				}
			}

            return false;
		}

		void ISelectionManager.DoDragScrollHorizontal( int timerInterval )
		{
			Point mouseLoc = this.PointToClient( Control.MousePosition );
			Rectangle clientRect = this.ViewableArea;
			Rectangle vArea = Utilities.GetRectangleForZoomFactor( clientRect, this.ZoomFactor, false );

			// Each tick moves the horizontal scroll by 16 pixels toward the side the mouse is on.
			this.ScrollbarControl.HScrollPosition = 
				this.ScrollbarControl.HScrollPosition + ( mouseLoc.X < vArea.Left ? -1 : 1 ) * 16;
		}

		#endregion // DoesDragNeedScrollHorizontal

		#region DoesDragNeedScrollVertical
		bool ISelectionManager.DoesDragNeedScrollVertical(
			Point MouseLoc,
			ref int nTimerInterval )
		{
			if ( 0 == this.Nodes.Count )
				return false;

			// Use ViewableArea instead of ClientRectangle.
			// 
			Rectangle viewableArea = this.ViewableArea;

			Rectangle vArea = Utilities.GetRectangleForZoomFactor( viewableArea, this.ZoomFactor, false );

			int top = vArea.Top;

			int bottom		= vArea.Bottom;

			if ( MouseLoc.Y >= top && MouseLoc.Y <= bottom )
				return false;

			// No scrolling is reported once the top node is already at the end in the direction of
			// the drag.
			if ( (MouseLoc.Y > bottom) && 
				(TopNode.VisibleIndex == VisibleNodesArray.Count - 1))
				return false;

			if ( MouseLoc.Y < top && TopNode.VisibleIndex == 0 )
				return false;

			int nDistanceFromOrigin = 0;

			if ( MouseLoc.Y < top )
				nDistanceFromOrigin = top - MouseLoc.Y;
			else if ( bottom < MouseLoc.Y )
				nDistanceFromOrigin = MouseLoc.Y - bottom;

			nTimerInterval = this.GetVerticalDragScrollTimerInterval( nDistanceFromOrigin );
	
			return true;
		}

		/// <summary>
		/// Gets the timer interval for the vertical drag scroll operation if mouse is outside the tree borders.
		/// </summary>
		/// <param name="distanceFromOrigin">Distance from the closest tree border. Can be negative in case
		/// the topmost border is closest.</param>
		private int GetVerticalDragScrollTimerInterval( int distanceFromOrigin )
		{
			// The scroll gets faster the further the mouse is dragged outside the tree.
			//
			int scrollSpeedLimit = KEYBOARD_SEARCH_INTERVAL;
			int avgDragSpeed = 5;

			Rectangle vArea = Utilities.GetRectangleForZoomFactor( this.ViewableArea, this.ZoomFactor, false );
			int viewHeight = vArea.Height;
			// Only 40% of the viewable height is used as the distance scale, so the interval
			// reaches its fastest value once the mouse is that far outside the tree.
			viewHeight = (int)( viewHeight * 0.40f );

			/* Algorithm uses the formula:
			 * TimeInterval = scrollSpeedLimit / e ^ (Ln (scrollSpeedLimit / avgDragSpeed) / viewHeight * distanceFromOrigin)
			 * 
			 * Which uses the average speed to scale an exponential e ^ -x curve.
			 */

			// the speed range for the drag scroll; this number represents the amount that
			// the drag scroll will be decreased.
			double scrollRange = Math.Log(scrollSpeedLimit / avgDragSpeed );

			// Dividing by zero is possible when the viewable area is under three pixels tall; the
			// resulting infinity makes the interval 0, which the floor below raises to 1.
			double proportion = distanceFromOrigin / (double)viewHeight;			
			proportion = Math.Abs( proportion * scrollRange );

			// apply the scroll range to the scroll limit. The proportion will scale 
			// the limit so it gradually approaches 0.
			int returnVal = (int)( scrollSpeedLimit / Math.Pow( Math.E, proportion ) );

			// keep it at least a minimum of 1 so it doesn't get too fast
			if ( returnVal < 1 )
				returnVal = 1;

			// The result is always at least 1 and at most scrollSpeedLimit, because the proportion
			// is made non-negative with Math.Abs.
			return returnVal;
		}
		#endregion DoesDragNeedScrollVertical

		#region OnMouseUp
		void ISelectionManager.OnMouseUp( 
			ref MouseMessageInfo msginfo )
		{
			// First check if there are any column headers under the mouse
			//
			UltraTreeNodeColumn column = null;
        
			UIElement element = this.UIElement.ElementFromPoint( new Point( msginfo.X, msginfo.Y ) );
			if ( null != element )
			{
				UltraTreeNodeColumnHeaderUIElement headerElement = element.GetAncestor( typeof( UltraTreeNodeColumnHeaderUIElement ) ) as UltraTreeNodeColumnHeaderUIElement;
				if ( null != headerElement )
					column = headerElement.Column;
			}

			// If we captured a header initially and it is still under the mouse
			// then process the click
			//
			if ( null != this.selectedColumn &&
				msginfo.Buttons == MouseButtons.Left &&
				null != column &&
				this.selectedColumn.Equals( column ) )
			{
				if ( this.selectedColumn.SettingsResolved.AllowSorting )
				{
					Keys multiSortModifierKey = ColumnSettings.MultiSortModifierKey;

					// Holding the multi-sort modifier adds this column to the existing sort;
					// otherwise the sort is replaced.
					bool replaceSort = (Control.ModifierKeys & multiSortModifierKey ) != multiSortModifierKey;

					// Each click toggles the direction; any state other than Ascending becomes
					// Ascending.
					SortType newSortType = selectedColumn.SettingsResolved.SortType == SortType.Ascending ? SortType.Descending : SortType.Ascending;

					selectedColumn.ColumnSet.Sort( selectedColumn, newSortType, this, replaceSort );
				}

				this.selectedColumn = null;
			}
			else
			{
				// Clear the dragInProgress flag
				//
				this.dragInProgress = false;

				// set the mouse timer
				// Node returned by GetNodeFromPoint could be null.
				//
				UltraTreeNode node = this.GetNodeFromPoint( msginfo.X, msginfo.Y );
				if ( null != node )
					node.StartMouseTimer( );
			}
		}
		#endregion OnMouseUp
 
		#region GetControl
		Control ISelectionManager.GetControl( )
		{
			return this;
		}
		#endregion GetControl
 
		#region GetPivotItem
		ISelectableItem ISelectionManager.GetPivotItem(
			ISelectableItem item )
		{
			return this.pivotItem;
		}
		#endregion GetPivotItem
 
		#region GetSelectionStrategy
		ISelectionStrategy ISelectionManager.GetSelectionStrategy( 
			ISelectableItem item )
		{
            // When UltraTree is in designer, we must use the SelectionStrategySingle to avoid infinite
            // recursion in the SetSelectionHelper method of that class.
            if (this.DesignMode)
                return new SelectionStrategySingle(this.GetSelectionManager());

			ISelectionStrategy strategy = null;

			// A user-supplied filter overrides the default strategy choice for any item.
			if ( null != this.SelectionStrategyFilter )
				strategy = this.SelectionStrategyFilter.GetSelectionStrategy( item );

			if ( null != strategy )
				return strategy;

			// always return the single selection strategy for columns since 
			// they are always selected
			//
			UltraTreeNodeColumn column = item as UltraTreeNodeColumn;

			if ( null != column )
				return this.GetSelectionStrategy( SelectType.Single );
			
			UltraTreeNode node = item as UltraTreeNode;

			// Items that are neither columns nor nodes get null, since strategy is still null
			// here.
			if ( null == node )
				return strategy;

			SelectType selectionType = node.SelectionTypeResolved;

			return this.GetSelectionStrategy( selectionType );
		}

		private SelectionStrategyBase GetSelectionStrategy( SelectType selectionType )
		{
			if ( null == this.selectionStrategies )
				this.selectionStrategies = new SelectionStrategyBase[5];

			// Always set the selection type to single if it has value of 0 (SelectType.Default).
			selectionType = SelectType.Default == selectionType ? SelectType.Single : selectionType;

			// Based on the selection setting, return the corresponding selection strategy. Use the selectionStrategies
			// array as a cached array to store the selection strategy objects.
			//
			int idx = 0;

			ISelectionManager selManager = this.GetSelectionManagerInternal( );

			switch ( selectionType )
			{
				case SelectType.Default:
				case SelectType.Single:
					idx = 0;

					if ( null == this.selectionStrategies[ idx ] )
						this.selectionStrategies[ idx ] = new SelectionStrategySingle( selManager );
					break;
				case SelectType.Extended:
					idx = 2;

					if ( null == this.selectionStrategies[ idx ] )
						this.selectionStrategies[ idx ] = new SelectionStrategyExtended( selManager );
					break;
				case SelectType.SingleAutoDrag:
					idx = 1;

					if ( null == this.selectionStrategies[ idx ] )
						this.selectionStrategies[ idx ] = new SelectionStrategySingleAutoDrag( selManager );
					
					break;
				case SelectType.ExtendedAutoDrag:
					idx = 3;

					if ( null == this.selectionStrategies[ idx ] )
						this.selectionStrategies[ idx ] = new SelectionStrategyExtendedAutoDrag( selManager );
					break;
				case SelectType.None:
					idx = 4;

					if ( null == this.selectionStrategies[ idx ] )
						this.selectionStrategies[ idx ] = new SelectionStrategyNone( selManager );
					
					break;
				default:
					// Unrecognised values fall back to the single-selection strategy.
					return this.GetSelectionStrategy( SelectType.Single );
			}

			return this.selectionStrategies[ idx ];
		}
		#endregion GetSelectionStrategy
 
		#region IsItemSelectableWithCurrentSelection
		bool ISelectionManager.IsItemSelectableWithCurrentSelection( 
			ISelectableItem item )
		{
			// If pivot item is null, then it means that there are no selected items
			// so the item can be selected
			//
			if ( null == this.pivotItem )
				return true;

			// If the list of selected nodes is empty, the pivot Item must be reset. The
			// pivot item is set once, the first time that an item is selected. Thereafter
			// when an item is deslect, the pivotitem is not reset (this could otherwise
			// cause a null reference since there is no fail safe to reset the pivot item after
			// an initial selection of an item).
			if ( this.selectedNodes == null || this.selectedNodes.Count == 0 )
			{
				// The pivot is cleared here because nothing else resets it once the selection
				// becomes empty.
				this.pivotItem = null;
				return true;
			}

			UltraTreeNode node = item as UltraTreeNode;

			if ( null == node )
				return false;
			
			// if the item is selectable, it must occur in the same parent node
			// list as the pivot node list
			if ( node.Parent == this.pivotItem.Parent )
				return true;

			return this.CanSelectAcrossCollections;
		}
		#endregion IsItemSelectableWithCurrentSelection
 
		#region IsMaxSelectedItemsExceeded
		bool ISelectionManager.IsMaxSelectedItemsExceeded( 
			ISelectableItem item )
		{
			// The tree doesn't have a max selected items property so just return false.
			return false;
		}
		#endregion IsMaxSelectedItemsExceeded
 
		#region ItemNearestPoint
		ISelectableItem ISelectionManager.ItemNearestPoint( 
			Point   point,
			ISelectableItem lastItem )
		{
			// Columns have no nearest item; null is returned.
			if ( lastItem is UltraTreeNodeColumn )
				return null;

			if ( null == lastItem )
				return null;

			UltraTreeUIElement mainUIElement = this.UIElement;

			if ( null != mainUIElement )
			{
				NodeClientAreaUIElement nodeAreaElement = mainUIElement.GetDescendant( typeof( NodeClientAreaUIElement ) ) as NodeClientAreaUIElement;
				
				if ( null != nodeAreaElement )
				{
					UIElementsCollection children = nodeAreaElement.ChildElements;

					for ( int i = 0; i < children.Count; i++ )
					{
						TreeNodeUIElement nodeElement = children[i] as TreeNodeUIElement;

						if ( null != nodeElement )
						{
							Rectangle nodeRect = nodeElement.DrawingRect;

							// Only the vertical position is tested, so a point left or right of a
							// node row still matches that node.
							if ( point.Y >= nodeRect.Top && point.Y <= nodeRect.Bottom )
								return nodeElement.Node;
						}
					}
				}
				return null;
			}
			return null;

		}
		#endregion ItemNearestPoint
        #endregion ITreeSelectionManager

    }
}
