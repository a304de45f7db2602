#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;	
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;	
using System.Xml.Serialization;
using System.Runtime.Serialization;	

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using  Infragistics.Win;
using  Infragistics.Win.Layout;

using System.Windows.Automation.Provider;
using Infragistics.Win.Notifications;

#endregion

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTreeNode Class

    /// <summary>
    /// An UltraTreeNode object represents a node in an UltraTree control.
    /// </summary>
    public partial class UltraTreeNode : Infragistics.Shared.KeyedSubObjectBase, 
                                 System.Runtime.Serialization.ISerializable,
                                 System.ICloneable,
                                 System.IComparable,
								 Infragistics.Shared.ISelectableItem,
                                 IDeserializationCallback,
                                 Infragistics.Win.Notifications.INotificationBadgeProvider
	{
        #region Methods

        #region Public Methods

            #region ResolveHotTrackingNodeAppearance
        /// <summary>
        /// Merges hot-tracking appearance, most specific first: node override, nodes-collection
        /// override, level override, then control override. MergeData only fills properties still
        /// requested, so the first source to set one wins.
        /// </summary>
        internal void ResolveHotTrackingNodeAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps) 
        {
            Infragistics.Win.UltraWinTree.Override nodesOverride = this.GetNodesOverride();

            if ( this.HasOverride && this.Override.HasHotTrackingNodeAppearance )
                this.Override.HotTrackingNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (nodesOverride != null && nodesOverride.HasHotTrackingNodeAppearance)
				nodesOverride.HotTrackingNodeAppearance.MergeData(
					ref appData,
					ref requestedProps);

            if ( this.owningControl != null )
            {
                if ( this.owningControl.HasNodeLevelOverride( this.Level ) &&
                    this.owningControl.NodeLevelOverrides[this.Level].HasHotTrackingNodeAppearance)
                    this.owningControl.NodeLevelOverrides[this.Level].HotTrackingNodeAppearance.MergeData(ref appData, ref requestedProps);
                
                if ( this.owningControl.HasOverride && this.owningControl.Override.HasHotTrackingNodeAppearance )
                    this.owningControl.Override.HotTrackingNodeAppearance.MergeData(ref appData, ref requestedProps);
            }

            // With no control, Standard style defaults are used.
            UltraTreeDisplayStyle displayStyle = null == this.Control ? UltraTreeDisplayStyle.Standard : this.Control.DisplayStyleResolved;
            switch ( displayStyle )
            {
                case UltraTreeDisplayStyle.Default: break;
                case UltraTreeDisplayStyle.Standard:
					// Standard style underlines and colors hot-tracked text unless a source
					// already set it. A selected node keeps its own fore color.
					if ( 0 != ( AppearancePropFlags.FontUnderline & requestedProps ) &&
						!appData.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
					{
						appData.FontData.Underline = DefaultableBoolean.True;
						// Clearing the flag tells later merges the property is settled.
						requestedProps &= ~AppearancePropFlags.FontUnderline;
					}

					if ( !this.Selected && 0 != ( AppearancePropFlags.ForeColor & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					{
						appData.ForeColor = System.Drawing.SystemColors.HotTrack;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
                    break;
                // Vista style builds a vertical gradient and two-tone border from the color table,
                // with a separate palette for selected nodes.
                case UltraTreeDisplayStyle.WindowsVista:
                    bool selected = this.Selected;
                    if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
                    {
                        if ( selected )
                            appData.BackColor = WindowsVistaColorTable.Colors.TreeNodeHotTrackSelectedBackColorLight;
                        else
                            appData.BackColor = WindowsVistaColorTable.Colors.TreeNodeHotTrackBackColorLight;
                        
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( 0 != ( AppearancePropFlags.BackColor2 & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
                    {
                        if ( selected )
                            appData.BackColor2 = WindowsVistaColorTable.Colors.TreeNodeHotTrackSelectedBackColorDark;
                        else
                            appData.BackColor2 = WindowsVistaColorTable.Colors.TreeNodeHotTrackBackColorDark;
                        
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
                    {
                        appData.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ( 0 != ( AppearancePropFlags.BorderColor & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
                    {
                        if ( selected )
                            appData.BorderColor = WindowsVistaColorTable.Colors.TreeNodeHotTrackSelectedBorderColorOuter;
                        else
                            appData.BorderColor = WindowsVistaColorTable.Colors.TreeNodeHotTrackBorderColorOuter;
                        
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ( 0 != ( AppearancePropFlags.BorderColor2 & requestedProps ) &&
						 !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
                    {
                        if ( selected )
                            appData.BorderColor2 = WindowsVistaColorTable.Colors.TreeNodeHotTrackSelectedBorderColorInner;
                        else
                            appData.BorderColor2 = WindowsVistaColorTable.Colors.TreeNodeHotTrackBorderColorInner;

                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }

                    break;
            }
		}
            #endregion //ResolveHotTrackingNodeAppearance

			#region ResolveExpandedNodeAppearance
		/// <summary>
		/// Merges expanded appearance from the same sources and in the same order as hot tracking,
		/// with no display-style defaults.
		/// </summary>
		internal void ResolveExpandedNodeAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps) 
		{
			Infragistics.Win.UltraWinTree.Override nodesOverride = this.GetNodesOverride();

            if ( this.HasOverride && this.Override.HasExpandedNodeAppearance )
                this.Override.ExpandedNodeAppearance.MergeData(ref appData, ref requestedProps);

			if (nodesOverride != null && nodesOverride.HasExpandedNodeAppearance)
				nodesOverride.ExpandedNodeAppearance.MergeData(
					ref appData,
					ref requestedProps);


            if ( this.owningControl != null )
            {
                if ( this.owningControl.HasNodeLevelOverride( this.Level ) &&
                    this.owningControl.NodeLevelOverrides[this.Level].HasExpandedNodeAppearance)
                    this.owningControl.NodeLevelOverrides[this.Level].ExpandedNodeAppearance.MergeData(ref appData, ref requestedProps);
                
                if ( this.owningControl.HasOverride && this.owningControl.Override.HasExpandedNodeAppearance )
                    this.owningControl.Override.ExpandedNodeAppearance.MergeData(ref appData, ref requestedProps);
            }
		}
			#endregion //ResolveExpandedNodeAppearance

            #region Clone

        /// <summary>
        /// Returns a copy of the UltraTreeNode.
        /// </summary>
        public virtual object Clone()
        {
            UltraTreeNode newNode = new UltraTreeNode();

            newNode.InitializeFrom( this );

            return newNode;
        }
            #endregion //Clone
		
            #region GetNodeCount
        /// <summary>
        /// Returns the number of nodes in this node including child nodes.
        /// </summary>
        /// <returns>The number of nodes in this tree or sub tree.</returns>
        /// <param name="includeSubTrees">If <b>True</b>, includes nodes in sub trees.</param> 
        public int GetNodeCount( bool includeSubTrees )
        {
            // A node with no nodes collection returns 0 without creating one.
            if (!this.HasNodes)
                return 0;
            
            int count = nodes.Count;

            if ( !includeSubTrees )
                return count;

            for (int i = 0; i < this.Nodes.Count; i++ )
                count += nodes[i].GetNodeCount( true );

            return count;
        }
            #endregion //GetNodeCount

            #region Remove
        /// <summary>
        /// Removes the node.
        /// </summary>
        public void Remove()
        {            
			// If this is the last visible node, make sure the scroll position adjusts so the
			// node no longer remains in view.
			//
            if ( null != this.owningControl 
				 && null == this.NextVisibleNode 
				 && this.IsInView)
            {
                // The previous visible node is scrolled in so the view does not stay on space that
                // is about to go empty.
                this.owningControl.ScrollNodeIntoView( this.PrevVisibleNode, false );
            }
			
			// Deselecting first lets the control update its selection before the node leaves the
			// tree.
			if ( this.selected )
				this.Selected = false;

            this.InternalRemove();
        }

		// Removes the node without checking for things like the selected state or the scroll position.
		//
        internal void InternalRemove()
        {
			// The node leaves the visible list before its collection, while its position can still
			// be found.
			if ( null != this.owningControl )
                this.owningControl.VisibleNodesManager.Remove( this );

            // A root node has no parent, so it is removed from the control's collection.
            if ( null != this.parent )
                this.parent.Nodes.Remove( this );
            else if ( null != this.owningControl )
                this.owningControl.Nodes.Remove( this );
        }

			#endregion //Remove
			
            #region GetSibling
        /// <summary>
        /// Returns the next/previous/first/last sibling of this node. Null if the node does not have a specified sibling.
        /// </summary>
        /// <remarks>
        /// <para class="body">Use the enumerated values of the UltraTreeNode.NodePosition property to identify the sibling to be returned.</para>
        /// </remarks>
        public UltraTreeNode GetSibling( NodePosition nodePosition )
        {
			// If parent is null but this node is part of the control's nodes collection, use
			// the nodes collection of the tree.
			//
            if ( !this.HasSibling(nodePosition) )
                return null;
			
			TreeNodesCollection nodes;
			
			if ( null != this.parent )
				nodes = this.parent.Nodes;
			else if ( null != this.owningControl )
				nodes = this.owningControl.Nodes;
			else
				return null;

            switch(nodePosition)
            {
                case NodePosition.Next:
					// Index ± 1 stays in range because HasSibling checked it.
					return nodes[this.Index + 1];
                case NodePosition.Previous:
					return nodes[this.Index - 1];
                case NodePosition.First:
					return nodes[0];
                case NodePosition.Last:
					return nodes[nodes.Count - 1];
            }
            return null;
        }

			#endregion //GetSibling
			
            #region HasSibling
        /// <summary>
        /// Returns true if this node has a next/previous/first/last sibling.
        /// </summary>
        /// <remarks>
        /// Use the enumerated values of the UltraTreeNode.NodePosition property to identify the sibling to be returned.
        /// </remarks>
        public bool HasSibling(NodePosition nodePosition)
        {
            // If the index is -1 then there is no sibling of this node.
            //
            if ( this.Index < 0 )
                return false;

			// If parent is null but this node is part of the control's nodes collection, use
			// the nodes collection of the tree.
			// 
			TreeNodesCollection nodes;
			
			if ( null != this.parent )
				nodes = this.parent.Nodes;
			else if ( null != this.owningControl )
				nodes = this.owningControl.Nodes;
			else
				return false;

            if ( nodePosition == NodePosition.Next )
            {
				return this.Index + 1 < nodes.Count;
			}
			else if ( nodePosition == NodePosition.Previous )
			{
				return this.Index - 1 >= 0;
            }
			else if ( nodePosition == NodePosition.First )
            {   
				// First and Last are false when this node is itself that end; a single node has no
				// siblings.
				return this != nodes[0];
            }
			else if ( nodePosition == NodePosition.Last )
            {
				return this != nodes[nodes.Count-1];
            }

            return false;
        }
			#endregion //HasSibling

        #endregion //Public Methods
        #endregion //Methods

        #region Properties
    
        #region Public Properties

            #region IsSelectable
        /// <summary>
        /// Indicates whether the node is selectable. Returns true.  Note: This property
        /// is used to determine whether each individual row is capoable of being selected
        /// and does not take grid settings or other settings into account.
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_IsSelectable") ]
		[ LocalizedCategory("LC_Data") ]
        public virtual bool IsSelectable
        {
            // Every node can be selected; a subclass may override this.
            get{ return true; }
        }
			#endregion //IsSelectable

            #region IsDraggable
        /// <summary>
        /// Indicates whether the node is draggable. Returns true.  Note: This property
        /// is used to determine whether each individual node is draggable and does not
        /// take grid or band settings into account.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_IsDraggable") ]
        [ LocalizedCategory("LC_Data") ]
        public virtual bool IsDraggable { get { return true; } }
			#endregion //IsDraggable

			#region ISelectableItem related

        bool Infragistics.Shared.ISelectableItem.IsTabStop
		{
			get { return true; }
		}

        bool Infragistics.Shared.ISelectableItem.IsSelected
		{
			get { return this.Selected; }
		}
			#endregion //ISelectableItem related
        
			#region InternalSelect
        /// <summary>
        /// Select/deselect the node without notifying the grid. Don't make any scrolling or other
        /// changes
        /// </summary>
        /// <param name="value">New state</param>
        internal bool InternalSelect(bool value)
        {
            // The field changes without going through the control, so selection lists and
            // scrolling stay as they are.
            if (this.selected != value)
            {
                this.selected = value;

                // True only when the selected appearance changes the node's size, so the caller
                // knows to redraw.
                if ( this.HasSelectedNodeAppearance )
                {
                    this.RecalcSize = true;
					return true;
                }
            }
			return false;
        }

			#endregion //InternalSelect
			
            #region CheckedState                              

        /// <summary>
        /// Gets or sets the checked state. See Web Help for more details.
        /// </summary>
        [ LocalizedDescription("LD_UltraTreeNode_P_CheckedState") ]
        [ LocalizedCategory("LC_Data") ]
        public System.Windows.Forms.CheckState CheckedState
        {
			get
			{
				// For option buttons the parent collection records which index is checked, so the
				// stored field is refreshed from it on every read.
				if ( Infragistics.Win.UltraWinTree.NodeStyle.OptionButton == this.NodeStyleResolved )
				{
					TreeNodesCollection parentNodes = this.ParentNodesCollection;

					if ( null != parentNodes )
						this.checkState = parentNodes.CheckedOptionButtonIndex != this.Index ? CheckState.Unchecked : CheckState.Checked;
				}
				
				return this.checkState;
			}

            set
            {
				// A set of affected nodes is collected only for synchronized check boxes, so
				// after-synchronization events can fire once per node.
				HashSet<UltraTreeNode> affectedNodes = this.IsSynchronizedCheckBox
					? new HashSet<UltraTreeNode>() : null;

				this.SetCheckState( value, affectedNodes );
                // Events fire only after all synchronization has finished, so handlers never see a
                // tree half updated.
                FireAfterCheckSynchronization( affectedNodes );
            }
        }

		internal void InternalSetCheckedState( CheckState newVal )
		{
			HashSet<UltraTreeNode> affectedNodes = this.IsSynchronizedCheckBox
				? new HashSet<UltraTreeNode>() : null;

			this.InternalSetCheckedState( newVal, affectedNodes );

			// Raise the events after check box synchronization has taken place.
			//
			this.FireAfterCheckSynchronization( affectedNodes );
		}

		/// <summary>
		/// Changes the state without BeforeCheck or AfterCheck events; accessibility clients are
		/// still told and synchronization still runs.
		/// </summary>
		internal void InternalSetCheckedState( CheckState newVal, HashSet<UltraTreeNode> affectedNodes )
		{
			if ( this.checkState != newVal )
			{
				CheckState oldState = this.checkState;
				this.checkState = newVal;

				if (this.owningControl != null)
					this.owningControl.AccessibilityNotifyClientsInternal(AccessibleEvents.StateChange, this.VisibleIndex);

				if ( null != affectedNodes )
					affectedNodes.Add( this );

				// The old state goes to synchronization so it can tell which way the change went
				// and update children and parent.
				this.VerifyCheckBoxSynchronization( oldState, true, true, affectedNodes );
			}
		}

		/// <summary>
		/// Sets the check state, raising BeforeCheck and AfterCheck, then synchronizes children and
		/// parent as the flags allow.
		/// </summary>
		internal void SetCheckState(System.Windows.Forms.CheckState value, HashSet<UltraTreeNode> affectedNodes, bool synchChildren = true, bool synchParent = true)
		{
            if (value != checkState)
            {
				BeforeCheckEventArgs e = new BeforeCheckEventArgs( this );
				e.NewValue = value;

				// The old state is read through CheckedState so an option button reports its real
				// value from the parent collection.
				CheckState oldState = this.CheckedState;

				if ( null != this.owningControl )
					this.owningControl.FireEvent( TreeEventIds.BeforeCheck, e );
            
				// A cancelled BeforeCheck skips the change and its synchronization.
				if ( e.Cancel )
                    return;

				if ( NodeStyle.OptionButton == this.NodeStyleResolved )
				{
					// A handler may change e.NewValue; if it now equals the current state, nothing
					// is written.
					if ( null != this.ParentNodesCollection && this.checkState != e.NewValue )
					{	
						// Set this node as the checked option button only if it's not already checked.
						//
						if ( this.ParentNodesCollection.CheckedOptionButtonIndex == this.Index
							&& System.Windows.Forms.CheckState.Unchecked == value )
							this.ParentNodesCollection.CheckedOptionButtonIndex = -1;
						else
							this.ParentNodesCollection.CheckedOptionButtonIndex = this.Index;
						
						this.NotifyPropChange(PropertyIds.CheckedState, null);
					}
				}
				else
				{					
					// e.NewValue is written, not value, so a handler's substitution wins.
					if ( this.checkState != e.NewValue )
					{
						this.checkState = e.NewValue;
						
						this.NotifyPropChange(PropertyIds.CheckedState, null);
					}
				}

                if ( null != this.owningControl )
                {
					NodeEventArgs evt = new NodeEventArgs( this );
                    this.owningControl.FireEvent( TreeEventIds.AfterCheck, evt );

					UltraTree tree = this.Control;
					// Old and new check states become UI Automation toggle states for the
					// property-changed event.
					System.Windows.Automation.ToggleState oldToggleState = TreeUtils.GetToggleState( oldState );
					System.Windows.Automation.ToggleState newToggleState = TreeUtils.GetToggleState( checkState );
					tree.RaiseUIAutomationPropertyChangedEventInternal( AutomationPropertyIds.TogglePatternToggleStatePropertyId, oldToggleState, newToggleState, this.GetUiaProviderStub().Provider );
                }
                
                if ( null != affectedNodes )
                    affectedNodes.Add( this );

                // After the check state is set, do the check box synchronization.
				//
				this.VerifyCheckBoxSynchronization( oldState, synchChildren, synchParent, affectedNodes );
            }
        }

			#region ShouldSerializeCheckedState

		/// <summary>
		/// Returns true if the CheckedState property should be serialized.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]		
		public bool ShouldSerializeCheckedState()
		{
			// Only non-default states are serialized, since Unchecked is the default.
			return System.Windows.Forms.CheckState.Unchecked != this.checkState;
		}

			#endregion //ShouldSerializeCheckedState
			
			#region ResetCheckedState

		/// <summary>
		/// Resets ChecksState to its default value. (Unchecked)
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]		
		public void ResetCheckedState()
		{
			// The field is set directly, so no events or synchronization take place.
			this.checkState = System.Windows.Forms.CheckState.Unchecked;
		}

			#endregion //ResetCheckedState
		
		#endregion //CheckedState
		
			#region Enabled

		/// <summary>
		/// Returns or sets a value that determines whether the node is enabled.
		/// </summary>
        [ LocalizedDescription("LD_UltraTreeNode_P_Enabled") ]
        [ LocalizedCategory("LC_Behavior") ]
		public virtual bool Enabled
		{
			get
			{
				// This is the node's own flag; EnabledResolved also checks the control and
				// ancestors.
				return this.enabled;
			}
			set
			{
				if ( this.enabled != value )
				{
					this.enabled = value;

					NotifyPropChange( PropertyIds.Enabled, null );
				}
			}
		}

			/// <summary>
			/// Returns true if the Enabled property should be serialized. For internal use only.
			/// </summary>
            [ EditorBrowsable(EditorBrowsableState.Advanced) ]
            public virtual bool ShouldSerializeEnabled()
			{
				// Only a disabled node is serialized, since true is the default.
				return false == this.enabled;
			}

			/// <summary>
			/// Resets Enabled to its default value. (true)
			/// </summary>
            [ EditorBrowsable(EditorBrowsableState.Advanced) ]
            public void ResetEnabled()
			{
				this.Enabled = true;
			}

			/// <summary>
			/// Returns whether the node is enabled. This property takes grid setting as well as
			/// actual enabled state of the node into account.
			/// </summary>
            [ Browsable( false ) ]
			[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
            public bool EnabledResolved
            {
                get
                {
                    // The node property editor and design mode treat every node as enabled, so a
                    // disabled node can still be edited.
                    if ( null != this.owningControl && this.owningControl.IsOnNodePropertyEditor )
                        return true;

                    if ( null != this.owningControl && this.owningControl.IsDesignMode )
                        return true;
					
					if ( !this.Enabled )
						return false;

                    if ( null != this.owningControl && !this.owningControl.Enabled )
                        return false;

					// Check the enabled property of the ancestor nodes as well.
					//
                    UltraTreeNode tmpNode = this;					
					// One disabled ancestor disables the node, whatever its own flag says.
					while ( null != tmpNode.Parent )
					{
						tmpNode = tmpNode.Parent;
						if ( null != tmpNode && !tmpNode.Enabled )
							return false;
					}
					
                    return true;
                }
            }
			#endregion //Enabled

			#region Selected

        /// <summary>
        /// Gets/sets the selected state of the node.
        /// </summary>
        [ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_Selected") ]
		[ LocalizedCategory("LC_Data") ]
		public virtual bool Selected
		{
			get{ return this.selected; }
			set
			{
                // A node with no control cannot change selection, and the set is ignored.
                if ( this.selected != value && null != this.owningControl )
                {
                    // Single and no-selection types keep the control's other selections; extended
                    // types hand the choice to the control.
                    bool keepSelections = this.SelectionTypeResolved != Infragistics.Win.UltraWinTree.SelectType.Extended &&
						this.SelectionTypeResolved != Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;

                    this.owningControl.InternalSelectItem( this, keepSelections, value );
                }
            }
			}

			#region ShouldSerializeSelected

		/// <summary>
		/// Returns true if the Selected property should be serialized. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]		
		public bool ShouldSerializeSelected()
		{
			return this.selected;
		}

			#endregion //ShouldSerializeSelected
			
			#region ResetSelected

		/// <summary>
		/// Resets Selected to its default value. (false)
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]		
		public void ResetSelected()
		{
			this.selected = false;
		}

			#endregion //ResetSelected
		
		#endregion //Selected

            #region LeftImages

        /// <summary>
        /// Returns the collection of images used in the display of this node.
        /// The first image is displayed immediately to the left of the node text.
        /// The second image is displayed immediately to the left of the first image.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_LeftImages") ]
		[ LocalizedCategory("LC_Data") ] 
        public virtual ImagesCollection LeftImages
		{
			get
			{   
				// Created on first read and hooked up so changes to any image reach this node.
				if ( null == this.leftImages )
				{
					// Specify the initial capacity so the ImagesCollection object doesn't have to
					// resize itself again.
					//
					this.leftImages = new ImagesCollection( 5 );
					this.leftImages.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
				return this.leftImages;
			}
		}

			#region ShouldSerializeLeftImages  v4.20

		/// <summary>
		/// Returns true if the LeftImages property should be serialized. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public virtual bool ShouldSerializeLeftImages()
		{
			// An empty collection counts as default, as if never created.
			if ( null != this.leftImages )
				return this.leftImages.Count > 0;

			return false;
		}

			#endregion //ShouldSerializeLeftImages

			#region ResetLeftImages  v4.20
		
		/// <summary>
		/// Resets LeftImages to its default value. ( Empty collection )
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual void ResetLeftImages()
		{
			// Dropping the collection makes later reads create a new empty one; the old one's
			// handler stays attached to it.
			this.leftImages = null;
		}

			#endregion //ResetLeftImages  v4.20

			#region HasLeftImages

		/// <summary>
		/// Returns true if the LeftImages property has been set. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual bool HasLeftImages
		{
			get
			{
                // Custom node types always return true.
                //
                return this.GetType() != typeof( Infragistics.Win.UltraWinTree.UltraTreeNode ) || this.ShouldSerializeLeftImages();
            }
		}

			#endregion //HasLeftImages
		
		#endregion //LeftImages
		
            #region LeftImagesAlignment
        /// <summary>
		///  Returns/sets value that represents where left image is aligned
		/// </summary>
        [ LocalizedDescription("LD_UltraTreeNode_P_LeftImagesAlignment") ]
		[ LocalizedCategory("LC_Appearance") ]
        public virtual VAlign LeftImagesAlignment
        {
            get{ return this.leftImagesAlignment; }
            set
            {
                if ( value != this.leftImagesAlignment )
                {
                    this.leftImagesAlignment = value;
                    this.NotifyPropChange(PropertyIds.LeftImagesAlignment, null);
                }
            }
        }

			#region ShouldSerializeLeftImagesAlignment

		/// <summary>
		/// Returns true if the LeftImagesAlignment property should be serialized. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual bool ShouldSerializeLeftImagesAlignment()
		{
			return this.leftImagesAlignment != VAlign.Middle;
		}

			#endregion //ShouldSerializeLeftImagesAlignment
			
			#region ResetLeftImageAlignment

		/// <summary>
		/// Resets LeftImagesAlignment to its default value.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetLeftImagesAlignment()
		{
			this.LeftImagesAlignment = VAlign.Middle;
		}

			#endregion //ResetLeftImagesAlignment
			
		#endregion //LeftImagesAlignment

			#region RightImages

        /// <summary>
        /// Returns the collection of images used in the display of this node.
        /// The first image is displayed immediately to the right of the node text.
        /// The second image is displayed immediately to the right of the first image.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_RightImages") ]
		[ LocalizedCategory("LC_Data") ] 
        public virtual ImagesCollection RightImages
		{
			get
			{   
				if ( null == this.rightImages )
				{
					// Specify the initial capacity so the ImagesCollection object doesn't have to
					// resize itself again.
					//
					this.rightImages = new ImagesCollection( 5 );
					this.rightImages.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
				
				return this.rightImages;
			}
		}
		#region ShouldSerializeRightImages  v4.20

		/// <summary>
		/// Returns true if the RightImages property should be serialized. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual bool ShouldSerializeRightImages()
		{
			if ( null != this.rightImages )
				return this.rightImages.Count > 0;

			return false;
		}

		#endregion //ShouldSerializeRightImages

		#region ResetRightImages  v4.20
		
		/// <summary>
		/// Resets RightImages to its default value. ( Empty collection )
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual void ResetRightImages()
		{
			this.rightImages = null;
		}

		#endregion //ResetRightImages  v4.20
		
        #region HasRightImages

		/// <summary>
		/// Returns true if the RightImages property has been set. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual bool HasRightImages
		{
			get
			{
                // Custom node types always return true.
                //
                return this.GetType() != typeof( Infragistics.Win.UltraWinTree.UltraTreeNode ) || this.ShouldSerializeRightImages();
            }
		}

			#endregion //HasRightImages
		
		#endregion //RightImages
		
            #region RightImagesAlignment
        /// <summary>
		/// Returns/sets value that represents where right image is aligned
		/// </summary>
        [ LocalizedDescription("LD_UltraTreeNode_P_RightImagesAlignment") ]
		[ LocalizedCategory("LC_Appearance") ]
        public virtual VAlign RightImagesAlignment
        {
            get{ return this.rightImagesAlignment; }
            set
            {
                if ( this.rightImagesAlignment != value )
                {
                    this.rightImagesAlignment = value;
                    this.NotifyPropChange(PropertyIds.RightImagesAlignment, null);
                }
            }
        }

			#region ShouldSerializeRightImagesAlignment

		/// <summary>
		/// Returns true if the RightImagesAlignment property should be serialized. For internal use only.
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public virtual bool ShouldSerializeRightImagesAlignment()
		{
			return this.rightImagesAlignment != VAlign.Middle;
		}

			#endregion //ShouldSerializeRightImagesAlignment
			
			#region ResetRightImagesAlignment

		/// <summary>
		/// Resets RightImagesAlignment to its default value. (VAlign.Middle).
		/// </summary>
        [ EditorBrowsable(EditorBrowsableState.Advanced) ]
        public void ResetRightImagesAlignment()
		{
			this.RightImagesAlignment = VAlign.Middle;
		}

			#endregion //ResetRightImagesAlignment
			
        #endregion //RightImagesAlignment

            #region Toggle
        /// <summary>
        /// Toggles the expansion state between collapsed and expanded
        /// </summary>
        public void Toggle()
        {
            // Goes through Expanded so events and the visible-node update take place.
            this.Expanded = !this.expanded;
        }
            #endregion //Toggle

            #region Expanded
			#region internalExpand

        /// <summary>
        /// Expands or collapses with property-change and accessibility notifications and a
        /// visible-node update.
        /// </summary>
        internal void internalExpand(bool value)
        {			
			this.internalExpand( value, true, true );
		}

		// The notify parameter controls whether property change and accessibility notifications
		// are sent. The updateVisibleNodes parameter controls whether the visible nodes are
		// updated for the expanded state change.
		// 
		internal void internalExpand( bool value, bool notify, bool updateVisibleNodes )
		{
            // Setting the current value again does nothing and fires no Before or After events.
            if (this.expanded != value)
            {
                VisibleNodesManager manager = null != this.owningControl ? this.owningControl.VisibleNodesManager : null;

				// The child count is taken before expanding so CheckOnExpand can tell a node that
				// had no children from one whose children were removed.
				int oldNodesCount = this.HasNodes ? this.nodes.Count : 0;
					
				if ( null != this.owningControl )
				{
					CancelableNodeEventArgs e = new CancelableNodeEventArgs( this );

					if ( value )
						this.owningControl.FireEvent( TreeEventIds.BeforeExpand, e );
					else
						this.owningControl.FireEvent( TreeEventIds.BeforeCollapse, e );

					// A handler that cancels BeforeExpand or BeforeCollapse leaves the state and
					// the visible nodes unchanged.
					if ( e.Cancel )
						return;

					// If we're collapsing an ancestor of the node in edit mode then try to exit edit
					// mode. If that fails, cancel the collapse operation.
					//
					if ( !value )
					{
						// A collapse is refused when the node being edited sits under this node
						// and its edit cannot be ended.
						bool cancelCollapse = false;

						UltraTreeNodeCell activeCell = this.owningControl.ActiveCell;
						if ( null != activeCell && this.owningControl.IsCellInEditMode )
						{
							if ( this.IsAncestorOf( activeCell.Node ) )
								cancelCollapse = !activeCell.EndEdit( false );
						}
						else
						{
							// Also support non-UltraTreeNodeCell based editor/cell hosting. Custom
							// tree node can have their own editor.
							// 
							UltraTreeNode activeNode = this.owningControl.ActiveNode;
							if ( null != activeNode && activeNode.IsEditing )
							{
								activeNode.EndEdit( false );
								// EndEdit on a custom node reports nothing back, so the collapse
								// is refused if the node is still editing afterwards.
								cancelCollapse = activeNode.IsEditing;
							}
						}

						if ( cancelCollapse )
							return;
					}
				}

                // The field is set before the child nodes are verified so bound-node loading sees
                // the node as expanded.
                this.expanded = value;

				bool updateTopNodeIfNecessary = false;
				TreeNodesCollection nodesColl;

                // If the node is being expanded, verify the child nodes collection
                // now so that visible child nodes can be counted correctly
                //
                if ( this.expanded )
				{
					nodesColl = this.Nodes;
					int oldCount = nodesColl.ListCount;
					nodesColl.VerifyBoundNodes( );
					// Loading bound children changed the count, so the visible list is rebuilt in
					// full here and the incremental update below is skipped.
					if ( nodesColl.ListCount != oldCount && null != this.owningControl && manager.IsDirty )
					{
						manager.Reinitialize( );
						updateTopNodeIfNecessary = true;
					}
				}

				if ( null != this.owningControl )
				{
					if ( null != this.UIElement && !this.owningControl.dragInProgress &&
						manager.VisibleNodes.Count > 0 && null != this.ParentNodesCollection
						&& !this.ParentNodesCollection.IsVerifyBoundNodesInProgress )
					{
						if ( !manager.IsDirty )
						{
							// The top node's index is captured before the visible list changes so
							// VerifyTopNode can keep the view anchored.
							int oldTopNodeIndex = this.owningControl.TopNode.VisibleIndex;

							// if not in the middle of verifying bound nodes then keep the VisibleNodes up to date				
							//
							if ( updateVisibleNodes && ! updateTopNodeIfNecessary ) 
								manager.ProcessExpandedStateChanged( this, value );

							manager.VerifyTopNode( oldTopNodeIndex );
							
							// A collapse can hide the active node, leaving it with VisibleIndex
							// -1; this node stays visible, so activation moves to it.
							if ( null != this.owningControl.ActiveNode && this.owningControl.ActiveNode.VisibleIndex == -1 )
								this.owningControl.SetActiveNode( this, false );
						}
					}
					else
					{
						// With no UI element, a drag in progress, no visible nodes or bound-node
						// verification under way, the visible list is only marked dirty and
						// rebuilt later.
						manager.IsDirty = true;
					}
				}

                // Without a control there is no layout, events or accessibility, so only the field
                // changes.
                if (this.owningControl == null )
                    return;

                if ( this.HasExpandedNodeAppearance )
					{
						this.RecalcSize = true;

						if ( null != this.owningControl ) 
						{
							this.owningControl.UIElement.DirtyChildElements( );
						}
					}

				// If ShowExpansionIndicator is set to CheckOnExpand, hide the expansion indicator 
				// if the node doesn't have any child nodes.
                if ( ShowExpansionIndicator.CheckOnExpand == this.ShowExpansionIndicatorResolved
					&& 0 == oldNodesCount && !this.HasNodes )
                {
                    // CheckOnExpand found no children before or after expanding, so the node is
                    // put back to collapsed and its indicator is suppressed until it is expanded
                    // again.
                    this.expanded = false;
                    this.forceSuppresionOfExpansionIndicator = true;
                    this.owningControl.UIElement.DirtyChildElements( ); 
                }
                else
                    this.forceSuppresionOfExpansionIndicator = false;

                if ( this.owningControl.HasOverride && this.owningControl.Override.HasExpandedNodeAppearance )
                    this.RecalcSize = true;

				if ( notify )
					this.NotifyPropChange( PropertyIds.IsExpanded, null );

				// Sort the nodes after they are expanded so the sorting can be delayed.
				//
				if ( value && null != this.nodes )
					this.nodes.ApplySort( );

				NodeEventArgs evt = new NodeEventArgs( this );
				if ( value )
					this.owningControl.FireEvent( TreeEventIds.AfterExpand, evt );
				else
					this.owningControl.FireEvent( TreeEventIds.AfterCollapse, evt );

				// The accessibility notice goes out after AfterExpand or AfterCollapse so clients
				// read the final state, including a CheckOnExpand revert.
				if ( notify )
					this.owningControl.AccessibilityNotifyClientsInternal( AccessibleEvents.StateChange, this.VisibleIndex );
            }
        }
			#endregion //internalExpand
            #endregion //Expanded
			
            #region IsRootLevelNode
        /// <summary>
        /// Returns whether the node is directly in the Nodes collection of the tree.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_IsRootLevelNode") ]
        [ LocalizedCategory("LC_Data") ]
        public bool IsRootLevelNode
        {
            get
            {
                // A node with no parent counts as root, even when it is in no collection.
                return null == this.parent;
            }	
        }
			#endregion  //IsRootLevelNode

            #region HasExpansionIndicator
        /// <summary>
        /// Determines whether the node should have the expansion indicator drawn.
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_HasExpansionIndicator") ]
		[ LocalizedCategory("LC_Data") ]
        public bool HasExpansionIndicator
        {
            get
            {
                ShowExpansionIndicator showExpansionIndicator = this.ShowExpansionIndicatorResolved;

                if (showExpansionIndicator == ShowExpansionIndicator.Never)
                    return false;

                if (showExpansionIndicator == ShowExpansionIndicator.Always)
                    return true;

                // CheckOnExpand shows the expansion indicator until the node is expanded
                // and found to have no child nodes.
                //
                if ( ShowExpansionIndicator.CheckOnExpand == showExpansionIndicator && 
                    !this.expanded && !this.forceSuppresionOfExpansionIndicator )
                    return true;

                // Otherwise the indicator shows only when there are visible child nodes.
                return this.HasVisibleNodes;
			}
		}
		#endregion //HasExpansionIndicator

        #region ImageSizeResolved                       

        /// <summary>
        /// Returns size to be used to resolve the images
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_ImageSizeResolved") ]
		[ LocalizedCategory("LC_Data") ]
		public System.Drawing.Size ImageSizeResolved
		{
			// Calculate the resolved image size based on the actual image
			// size if the ImageSize property is not set.
			//
			get
			{	
                // No reserved space and no image: no space is used for an image.
                if ( !this.ReserveImageSpaceResolved && !this.GetImage() )
                    return System.Drawing.Size.Empty;

                // The first override that sets ImageSize explicitly wins, from node to control.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeImageSize() )
                    return this.overrideObj.ImageSize;

                Infragistics.Win.UltraWinTree.Override nodesOverride = this.GetNodesOverride();
                if ( nodesOverride != null && nodesOverride.ShouldSerializeImageSize() )
                    return nodesOverride.ImageSize;

                if ( null != this.owningControl && this.owningControl.HasNodeLevelOverride( this.level ) &&
                    this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeImageSize() )
                    return this.owningControl.NodeLevelOverrides[this.level].ImageSize;

                if ( null != this.owningControl && this.owningControl.HasOverride && 
                    this.owningControl.Override.ShouldSerializeImageSize() )
                    return this.owningControl.Override.ImageSize;

                // Reserved space without an explicit size is 16×16 even with no image.
                if ( this.ReserveImageSpaceResolved )
                    return new System.Drawing.Size( 16, 16 );

                // Otherwise the image's own size is used, for example 24×24 for a 24×24 bitmap.
                if ( this.GetImage() )
                    return new System.Drawing.Size( this.Image.Width, this.Image.Height );

                return System.Drawing.Size.Empty;
			}
		}
        #endregion //ImageSizeResolved

        #region GetImage
        /// <summary>
        /// Resolves the appearance image and caches it, recording whether it came from the image
        /// list. Returns false and clears the cache when there is no image or no control.
        /// </summary>
        private bool GetImage()
        {
            AppearanceData appData = new AppearanceData();

            AppearancePropFlags requestedProps = AppearancePropFlags.ImageVAlign
                | AppearancePropFlags.Image;

            this.ResolveAppearance( ref appData, ref requestedProps );

            if ( null != appData.Image && null != this.owningControl )
            {
				// A value that is not an Image is taken as an image-list reference.
				this.isImageFromImageList = ! ( appData.Image is System.Drawing.Image );

				this.image = appData.GetImage( this.owningControl.ImageList );
				return  null != this.image;
            }

            this.image = null;

            return false;
		}

        internal bool HasImage
        {
			get
			{
                // Each read resolves the appearance again and replaces the cached image.
                return this.GetImage();
			}
		}
			#endregion GetImage
        
        #region Image
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal System.Drawing.Image Image
            {
            get
            {
                // A null cache is filled on demand; with no image it is resolved again on each
                // read.
                if ( null == this.image )
                    this.GetImage();

                return this.image;
            }
        }
        #endregion Image

        #region Image Size
		// Internal image size property so it doesn't have to be calculated in multiple places.
		// 
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        internal System.Drawing.Size ImageSize
                        {
			// Built from the stored width and height, not from Image.
			get{ return new System.Drawing.Size( this.imageWidth, this.imageHeight ); }
        }
        #endregion Image Size        

        #region TextWidth
        /// <summary>
        /// Gets the text area of the node.
        /// </summary>
        [ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_TextWidth") ]
		[ LocalizedCategory("LC_Data") ]
        public int TextWidth
        {
            get
            {
                return this.textWidth;
            }
        }

        #endregion TextWidth      

									
			#region SetLevel
		/// <summary>
		/// Level is only stored here; it is an index into NodeLevelOverrides.
		/// </summary>
		internal void SetLevel( int level )
		{
			this.level = level;
		}
			#endregion //SetLevel
			
			#region Level
			
        /// <summary>
        /// Gets the node level. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_Level")]
        [LocalizedCategory("LC_Data")]
        public int Level
        {
            get { return this.level; }
        }

			#endregion //Level
			


        #region NodeStyleResolved
        /// <summary>
        /// Gets the node style used for this node. If the NodeStyle it not set at the node level
        /// then this value will be the same as the node style set at the grid level.
        /// </summary>
        [ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ LocalizedDescription("LD_UltraTreeNode_P_NodeStyleResolved") ]
		[ LocalizedCategory("LC_Data") ]
        public NodeStyle NodeStyleResolved
		{
			get
			{
				return this.GetNodeStyleResolved(true);
            }
        }
		#endregion //NodeStyleResolved
        
        #region GetNodeStyleResolved

        /// <summary>
        /// Resolves the node style. When it switches to or from SynchronizedCheckBox, children and
        /// optionally the parent collection are told so synchronization can start or stop.
        /// </summary>
        internal NodeStyle GetNodeStyleResolved(bool verifyAncestors)
        {
            NodeStyle ns = this.CalculateNodeStyleResolved();
            NodeStyle lastNS = this.lastNodeStyleResolved;

            // The check is only done for synchronized check boxes because that's
            // the only style for which check box synchronization is done.
            //
            if (ns != lastNS)
            {
                // Other style changes leave lastNodeStyleResolved as it is, so only a change to or
                // from SynchronizedCheckBox triggers a notice.
                if (NodeStyle.SynchronizedCheckBox == ns || NodeStyle.SynchronizedCheckBox == lastNS)
                {
                    this.lastNodeStyleResolved = ns;
                    this.Nodes.ParentNodesStyleResolvedChanged(false);
                    if (verifyAncestors)
                    {
                        UltraTreeNode parent = this.Parent;
                        if (parent != null)
                            this.ParentNodesCollection.ChildNodesStyleResolvedChanged(this);
                    }

                }
            }

            return ns;
        }

        #endregion //GetNodeStyleResolved

		#region IsStyleCheckBox

		internal bool IsStyleCheckBox
		{
			get
			{
                // Plain, tri-state and synchronized check boxes all count; option buttons do not.
                if ( NodeStyle.CheckBox == this.NodeStyleResolved || 
                    NodeStyle.CheckBoxTriState == this.NodeStyleResolved ||
                    NodeStyle.SynchronizedCheckBox == this.NodeStyleResolved )
                    return true;
                
                return false;
			}
		}
			#endregion // IsStyleCheckBox
		#endregion //Public Properties

        #endregion //Properties
    }

	#endregion //UltraTreeNode Class
}
