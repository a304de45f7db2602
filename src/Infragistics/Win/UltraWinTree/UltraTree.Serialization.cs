using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTree

	/// <summary>
	/// <b>Summary:</b>
	/// Tree control for display of a hierarchical data set.
	/// </summary>
	/// <remarks>
	/// <para><b>Summary</b></para>
	/// <para>
	///  The UltraTree control is used for the display of and interaction with	hierarchical data. This	control directly represents this hierarchy	visually,
    /// with the ability to expand and collapse the nodes at each level from within the user interface. The control exposes information about the
    /// Level of each node and indexing within the level.  The UltraTree control also exposes the ability to navigate	between the levels using
    /// the keyboard as well as with the mouse.
	/// </para>
	/// <para class="body">
	/// In addition, images, appearance, node spacing, etc. can be specified for	each Level of  node in the 
	/// UltraTree. 
	/// The	highly	customizable UltraTree control makes creating an expressive interface easy and	fast.
	/// </para>
	/// <para class="body">
	/// The	control also exposes powerful	properties	for	the customization of the tree.  These include 
	/// <i>ViewStyle</i> and	 <i>ShowLines</i>.  The <i>ViewStyle</i> property can be set to	specify	that	the nodes appear in an 
	/// Office View style or OutLook View style format.  Operations	such as Adding, Inserting, and Removing, which can be used to alter the
	/// data in the	UltraTree control, are facilitated by the	Nodes collection	and a number	of	methods	of these nodes.
	/// </para>
	/// <para class="body">
	/// The	UltraTree control has	the	ability	to take its	data from different	sources. This allows the user to fill the UltraTree
	/// control with data from an imagelist, from database tables, from free form user input	(utilizing
	/// the	collections	and methods	of	the	UltraTree), or	a combination of	these	three.
	/// </para>
	/// <para class="body">
	/// Programmatic control over most common tree-related tasks is also provided. Among these 
	/// are Selecting, Expanding, Collapsing, Scrolling,
	/// Checking/Unchecking, BeginEditing/EndEditing, and Dragging/Dropping. All of
	/// these can	be accomplished programmatically using the properites, methods, and collections of the UltraTree control.<br>
	/// </para>
	/// </remarks>
	public partial class UltraTree : Infragistics.Win.UltraControlBase, Shared.IUltraLicensedComponent,
		ISelectionManager, ISupportInitialize, IScrollableControl, 
		ISilentTextBoxOwner, IImageListProvider, 
		Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo,
		
		#region System.Configuration.IPersistComponentSettings Implementation

		System.Configuration.IPersistComponentSettings, IValidatorClient,

		#endregion // System.Configuration.IPersistComponentSettings Implementation

		
		Infragistics.Win.Touch.IGestureConsumer
	{
		#region GetObjectData

		
		/// <summary>
		/// Returns serialization data for the object.
		/// </summary>
		/// <param name="info">The informaton needed for serializing the object.</param>
		/// <param name="context">The streaming context.</param>
		protected internal virtual void SerializationHelper( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeAllowAutoDragScrolling( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowAutoDragScrolling", this.allowAutoDragScrolling );
			if ( this.ShouldSerializeAllowKeyboardSearch( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowKeyboardSearch", this.allowKeyboardSearch );
			if ( this.ShouldSerializeAppearance( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );
			if ( this.ShouldSerializeAppearances( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Appearances", this.appearances );
			if ( this.ShouldSerializeAutoDragExpandDelay( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AutoDragExpandDelay", this.autoDragExpandDelay );
			if ( this.ShouldSerializeBorderStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "BorderStyle", this.borderStyle );
			if ( this.ShouldSerializeExpansionIndicatorColor( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ExpansionIndicatorColor", this.expansionIndicatorColor );
			if ( this.ShouldSerializeFullRowSelect( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "FullRowSelect", this.fullRowSelect );
			if ( this.ShouldSerializeHideSelection( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HideSelection", this.hideSelection );
			if ( this.ShouldSerializeImagePadding() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ImagePadding", this.imagePadding );
			if ( this.ShouldSerializeImageTransparentColor( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ImageTransparentColor", this.imageTransparentColor );
			if ( this.ShouldSerializeIndent( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Indent", this.indent );
			if ( this.ShouldSerializeLeftImagesSize( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "LeftImagesSize", this.leftImagesSize );
			if ( this.ShouldSerializeNodeConnectorColor( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NodeConnectorColor", this.nodeConnectorColor );
			if ( this.ShouldSerializeNodeConnectorStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NodeConnectorStyle", this.nodeConnectorStyle );
			if ( this.ShouldSerializeNodeLevelOverrides( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NodeLevelOverrides", this.nodeLevelOverrides );
			if ( this.ShouldSerializeNodes( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Nodes", this.nodes );
			if ( this.ShouldSerializeOverride( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Override", this.overrideObj );
			if ( this.ShouldSerializePathSeparator( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "PathSeparator", this.pathSeparator );
			if ( this.ShouldSerializeRightImagesSize( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "RightImagesSize", this.rightImagesSize );
			if ( this.ShouldSerializeScrollable( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Scrollable", this.scrollable );
			if ( this.ShouldSerializeScrollBarLook( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ScrollBarLook", this.scrollbarLook );
			if ( this.ShouldSerializeShowLines( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ShowLines", this.showLines );
			if ( this.ShouldSerializeShowRootLines( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ShowRootLines", this.showRootLines );
			if ( this.ShouldSerializeColumnSettings( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ColumnSettings", this.columnSettings );
			if ( this.ShouldSerializeSynchronizeCurrencyManager( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "SynchronizeCurrencyManager", this.synchronizeCurrencyManager );
			if ( this.ShouldSerializeViewStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ViewStyle", this.viewStyle );
			if ( this.ShouldSerializeUpdateMode( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UpdateMode", this.updateMode );
			if ( this.ShouldSerializeScrollBounds( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ScrollBounds", this.scrollBounds );
			if ( this.ShouldSerializeSelectionBehavior( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "SelectionBehavior", this.selectionBehavior );
			if ( this.ShouldSerializeIncludeCollapsedDescendantsOnRangeSelection( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "IncludeCollapsedDescendantsOnRangeSelection", this.includeCollapsedDescendantsOnRangeSelection );
			
			if ( this.ShouldSerializeAutoScrollHorizontal( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AutoScrollHorizontal", this.autoScrollHorizontal );

			if ( this.ShouldSerializeDisplayStyle( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DisplayStyle", this.displayStyle );

			if ( this.ShouldSerializeDrawsFocusRect( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DrawsFocusRect", this.drawsFocusRect );

			if ( this.ShouldSerializeExpansionIndicatorImageCollapsed( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "ExpansionIndicatorImageCollapsed", this.expansionIndicatorImageCollapsed );

			if ( this.ShouldSerializeExpansionIndicatorImageCollapsedHotTracked( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "ExpansionIndicatorImageCollapsedHotTracked", this.expansionIndicatorImageCollapsedHotTracked );

			if ( this.ShouldSerializeExpansionIndicatorImageExpanded( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "ExpansionIndicatorImageExpanded", this.expansionIndicatorImageExpanded );

			if ( this.ShouldSerializeExpansionIndicatorImageExpandedHotTracked( ) )
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty( info, "ExpansionIndicatorImageExpandedHotTracked", this.expansionIndicatorImageExpandedHotTracked );

			if ( this.ShouldSerializeExpansionIndicatorPadding( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ExpansionIndicatorPadding", this.expansionIndicatorPadding );

			if ( this.ShouldSerializeExpansionIndicatorSize( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ExpansionIndicatorSize", this.expansionIndicatorSize );

			if ( this.ShouldSerializeHideExpansionIndicators( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HideExpansionIndicators", this.hideExpansionIndicators );
		}
		#endregion
		#region MouseDownTimer

		internal System.Windows.Forms.Timer MouseDownTimer
		{
			get
			{
				if ( this.mouseDownTimer == null )
				{
					this.mouseDownTimer = Utilities.CreateTimer( );
				}

				return this.mouseDownTimer;
			}
		}
		#endregion
		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Save the column settings if the SaveSettings property is set to true.
				if ( this.saveSettings )
					this.SaveComponentSettings( );

				// MouseDownTimer
				//
				if ( this.mouseDownTimer != null )
				{
					this.mouseDownTimer.Enabled = false;
					
					this.mouseDownTimer.Dispose();
					this.mouseDownTimer = null;
				}

				// keyboardTimer
				//
				if ( null != this.keyboardTimer )
				{
					this.keyboardTimer.Enabled = false;
					
					this.keyboardTimer.Dispose ();
					this.keyboardTimer = null;
				}
				
				// This timer is needed so that we can scroll to the node we are dragging over when 
				// a user drags an item over the ultratree.
				//
				if ( dragHoverTimer != null )
				{					
					this.dragHoverTimer.Enabled = false;

					dragHoverTimer.Dispose();
					dragHoverTimer = null;
				}
				
				// Dispose of the label edit node.
				//
				if ( this.labelEditNode != null )
				{
					this.labelEditNode.Dispose ();
					this.labelEditNode = null;
				}

				// Dispose of the column settings.
				//
				if ( null != this.columnSettings )
				{
					// Unhook from the SubObjectPropChanged notifications.
					//
					this.columnSettings.SubObjectPropChanged    -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

					this.columnSettings.Dispose();                    
					
					this.columnSettings = null;
				}

                if (null != this.defaultCellEditor)
                {
                    this.defaultCellEditor.Dispose();

                    this.defaultCellEditor = null;
                }

				// The nodes must not hold onto a reference to this tree.
				// 
				if ( null != this.nodes )
					this.nodes.InternalSetOwningControl( null, null );

				if ( this.spanResizeCursorHorz != null )
				{
					this.spanResizeCursorHorz.Dispose( );
					this.spanResizeCursorHorz = null;
				}

				if ( this.spanResizeCursorVert != null )
				{
					this.spanResizeCursorVert.Dispose( );
					this.spanResizeCursorVert = null;
				}
				
				if ( this.toolTip != null )
				{
					this.toolTip.Dispose( );
					this.toolTip = null;
				}

				// clear our bitmap cache
				ClearBitmapCache();


				// Stop and dispose of the expansion indicator alpha animation timer.
			
				this.StopExpansionIndicatorAlphaAnimationTimer();

				if (this.expansionIndicatorAnimationTimer != null)
				{
					this.expansionIndicatorAnimationTimer.Dispose();
					this.expansionIndicatorAnimationTimer = null;
				}

				// Stop and dispose of the horizontal scroll animation timer.
				//
				this.StopHorizontalScrollAnimationTimer( );
				if ( null != this.horizontalScrollAnimationTimer )
				{
					this.horizontalScrollAnimationTimer.Dispose( );
					this.horizontalScrollAnimationTimer = null;
				}

				// Dispose of the scrollbar control.
				//
				if ( null != this.scrollbarControl )
				{
					this.scrollbarControl.Dispose( );
					this.scrollbarControl = null;
				}


                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.Dispose();
                    this.scrollbarLook = null;
                }

                
				this.pendingBringIntoViewInfo = null;

				UltraTreeNodeCellUIElement.hotTrackingElement = null;

				// Dispose of the pivot item.
				//
				if ( null != this.pivotItem )
				{
					this.pivotItem.Dispose( );
					this.pivotItem = null;
				}

				// Cleanup the nodes used internally for drag-and-drop tracking
				if (this.lastHoverNode != null)
				{
					this.lastHoverNode.Dispose( );
					this.lastHoverNode = null;
				}

				// Properly cleanup our cached mouse-over node element so that we clean
				//  up the node it's associated with, if necessary.
				if (this.element != null)
				{
					this.element.Dispose();
					this.element = null;
				}

				// Properly cleanup our cached mouse-enter node element so that we clean
				// up the node it's associated with, if necessary.
				if (this.lastTooltipNodeElementEntered != null)
				{

					this.lastTooltipNodeElementEntered.Dispose();
					this.lastTooltipNodeElementEntered = null;
				}
			}

			base.Dispose( disposing );
		}
		#endregion

		#region CurrentMetricsVersion

		internal int MetricsVersion
		{
			get
			{
				return this.metricsVersion;
			}
		}
		#endregion 

		#region BumpMetricsVersion
		internal void BumpMetricsVersion( )
		{
			this.BumpMetricsVersion( false );
		}

		internal void BumpMetricsVersion( bool dirtyVisibleNodesManager )
		{
			if ( int.MaxValue == this.metricsVersion )
				this.metricsVersion = 0;
			else
				this.metricsVersion = this.metricsVersion + 1;

			UltraTreeColumnSettings columns = this.ColumnSettings;

			// Let the columns rebuild their border styles for the new metrics version.
			// 
			if ( null != columns )
				columns.DirtyBorderStyleVersionNumber( );

			// Only dirty the visible nodes manager when asked to.
			//
			if ( dirtyVisibleNodesManager )
				this.VisibleNodesManager.IsDirty = true;
		}
		#endregion 

		#region LabelEditNode

		internal LabelEditNodeBase LabelEditNode
		{
			get
			{
				if ( null == this.labelEditNode )
				{
					if ( UltraTree.HasUnmanagedCodeRights )
						this.labelEditNode = new LabelEditNode( this );
					else
						this.labelEditNode = new LabelEditNodeBase( this );

					Debug.Assert( null != this.labelEditNode );
				}

				return this.labelEditNode;
			}
		}
		#endregion

		#region OkToStartTimerNode
		internal UltraTreeNode OkToStartTimerNode
		{
			get
			{
				return null != this.okToStartTimerNode && this.okToStartTimerNode.IsAlive 
					? this.okToStartTimerNode.Target as UltraTreeNode : null;
			}
			set
			{
				if ( null == value )
					this.okToStartTimerNode = null;
				else if ( null == this.okToStartTimerNode || this.okToStartTimerNode.Target != value )
					this.okToStartTimerNode = new WeakReference( value );
			}
		}
		#endregion

		#region Begin/EndInit

		/// <summary>
		/// Marks the beginning of the initialization of this control.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		
		
		/// <summary>
		/// Marks the end of the initialization of this control.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}
		#endregion // Begin/EndInit

		#region DefaultEditor

		internal EmbeddableEditorBase DefaultEditor
		{
			get
			{
				if ( null == this.defaultEditor || this.defaultEditor.Disposed )
					this.defaultEditor = new EditorWithText( this.EditorOwner );

				return this.defaultEditor;
			}
		}
		#endregion

		#region EditorResolved

		/// <summary>
		/// Returns the editor that is currently in use by the UltraTree control.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public EmbeddableEditorBase EditorResolved
		{
			get
			{
				EmbeddableEditorBase editor = null;

				if ( this.HasOverride )
				{
					editor = this.overrideObj.EditorResolved;
					if ( null != editor )
						return editor;
				}

				if ( null == this.UIElement.GetInkProvider( ) )
					return null;

				return this.DefaultEditor;
			}
		}
		#endregion

		#region EditorOwner

		internal UltraTree.UltraTreeEditorOwner EditorOwner
		{
			get
			{
				if ( null == this.editorOwner )
					this.editorOwner = new UltraTree.UltraTreeEditorOwner( this );

				return this.editorOwner;
			}
		}
		#endregion

		#region IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}
		#endregion

		#region HookIntoEditorEvents

		internal void HookIntoEditorEvents( EmbeddableEditorBase editor )
		{
			if ( null == editor )
				return;

			editor.BeforeEnterEditMode += new CancelEventHandler( this.OnEditor_BeforeEnterEditMode );
			editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler( this.OnEditor_BeforeExitEditMode );
			editor.AfterExitEditMode += new EventHandler( this.OnEditor_AfterExitEditMode );
			editor.KeyDown += new KeyEventHandler( this.OnEditor_KeyDown );
			editor.KeyPress += new KeyPressEventHandler( this.OnEditor_KeyPress );
			editor.KeyUp += new KeyEventHandler( this.OnEditor_KeyUp );
			editor.ValueChanged += new EventHandler( this.OnEditor_ValueChanged );
		}
		#endregion

		#region UnHookFromEditorEvents

		internal void UnHookFromEditorEvents( EmbeddableEditorBase editor )
		{
			if ( null == editor )
				return;

			editor.BeforeEnterEditMode -= new CancelEventHandler( this.OnEditor_BeforeEnterEditMode );
			editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler( this.OnEditor_BeforeExitEditMode );
			editor.AfterExitEditMode -= new EventHandler( this.OnEditor_AfterExitEditMode );
			editor.KeyDown -= new KeyEventHandler( this.OnEditor_KeyDown );
			editor.KeyPress -= new KeyPressEventHandler( this.OnEditor_KeyPress );
			editor.KeyUp -= new KeyEventHandler( this.OnEditor_KeyUp );
			editor.ValueChanged -= new EventHandler( this.OnEditor_ValueChanged );
		}
		#endregion

		#region Editor Events Handling

		internal void OnEditor_KeyDown( object sender, KeyEventArgs e )
		{
			this.ProcessKeyMessage( KeyMessageType.Node | KeyMessageType.KeyDown, e );
		}
		internal void OnEditor_KeyPress( object sender, KeyPressEventArgs e )
		{
			this.ProcessKeyMessage( KeyMessageType.Node | KeyMessageType.KeyPress, e );
		}

		internal void OnEditor_KeyUp( object sender, KeyEventArgs e )
		{
			this.ProcessKeyMessage( KeyMessageType.Node | KeyMessageType.KeyUp, e );
		}

		private void OnEditor_ValueChanged( object sender, EventArgs e )
		{
			if (this.ActiveNode != null )                
			{					
				this.ActiveNode.RecalcSize = true;

				UIElement nodeElem = this.ActiveNode.UIElement;
				if ( null != nodeElem )
					nodeElem.Parent.DirtyChildElements( true );
			}
		}

		internal void OnEditor_BeforeEnterEditMode( object sender, CancelEventArgs e )
		{
		}

		internal void OnEditor_BeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			if ( !this.inEndEdit && null != this.ActiveNode && this.ActiveNode.IsEditing )
				e.Cancel = this.EndEdit( this.ActiveNode, !e.ApplyChanges, false );

			if ( null != this.ActiveNode && !e.Cancel )
			{
				this.ActiveNode.RecalcSize = true;

				UIElement nodeElem = this.ActiveNode.UIElement;
				if ( null != nodeElem )
				{
					nodeElem.Parent.DirtyChildElements( true );
					nodeElem.Parent.VerifyChildElements( true );
				}
			}
		}

		internal void OnEditor_AfterExitEditMode( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			if ( null != editor )
				this.UnHookFromEditorEvents( editor );
            
            if (this.ActiveNode != null)
            {
                this.ActiveNode.RecalcSize = true;                
                UIElement nodeElem = this.ActiveNode.UIElement;
                if ( null != nodeElem )
                    nodeElem.Parent.DirtyChildElements( true );                

                this.FireEvent( TreeEventIds.AfterLabelEdit, new NodeEventArgs(ActiveNode));

                this.AccessibilityNotifyClientsInternal( AccessibleEvents.Reorder, -1 );
            }
		}
		#endregion

		#region HookupDeserializedObjects

		// Hooks up the related objects when deserializing.
		//
		private void HookupDeserializedObjects( )
		{
			if (null != this.appearanceHolder)
				this.appearanceHolder.Collection = this.Appearances;

			if ( null != this.nodeLevelOverrides )
				this.nodeLevelOverrides.InitControl( this );

			if ( null != this.scrollbarLook )
			{
				this.scrollbarLook.InitializeAppearances( this.Appearances );
				this.ScrollbarControl.VerticalScroll.ScrollBarLook = this.scrollbarLook;
				this.ScrollbarControl.HorizontalScroll.ScrollBarLook = this.scrollbarLook;
			}
			
            if ( null != this.overrideObj )
                this.overrideObj.InitControl(this);
			
            if ( null != this.nodes )
			{
				this.nodes.InitControl( this );

				foreach ( UltraTreeNode node in this.nodes )
					this.AddNodeKey( node, true );
			}
		}
		#endregion 

		#region InitializeFrom

		private void InitializeFrom( UltraTreeStreamer streamer )
		{
			this.allowAutoDragScrolling = streamer.allowAutoDragScrolling;
			this.allowKeyboardSearch = streamer.allowKeyboardSearch;
			if ( null != this.appearances )
				this.appearances.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.appearances = streamer.appearances;
			if ( null != streamer.appearances )
			{
				this.appearances.Initialize( this );
				this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			}
			if ( null != this.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.appearanceHolder = streamer.appearanceHolder;
			if ( null != streamer.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.SynchBackColor( );
			this.autoDragExpandDelay = streamer.autoDragExpandDelay;
			this.borderStyle = streamer.borderStyle;
			this.expansionIndicatorColor = streamer.expansionIndicatorColor;
			this.fullRowSelect = streamer.fullRowSelect;
			this.hideSelection = streamer.hideSelection;
			this.imagePadding = streamer.imagePadding;
			this.imageTransparentColor = streamer.imageTransparentColor;
			this.indent = streamer.indent;
			this.leftImagesSize = streamer.leftImagesSize;
			this.nodeConnectorColor = streamer.nodeConnectorColor;
			this.nodeConnectorStyle = streamer.nodeConnectorStyle;
			if ( null != this.nodeLevelOverrides )
				this.nodeLevelOverrides.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.nodeLevelOverrides = streamer.nodeLevelOverrides;
			if ( null != streamer.nodeLevelOverrides )
				this.nodeLevelOverrides.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			if ( null != this.nodes )
				this.nodes.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			TreeNodesCollection nodes = this.nodes;
			object dataSource = null != nodes ? nodes.DataSource : null;
			string dataMember = null != nodes ? nodes.DataMember : null;
			this.nodes = streamer.nodes;
			if ( null != streamer.nodes )
				this.nodes.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			// Set the DataSource and the DataMember without causing Nodes collection to reset.
			// 
			this.Nodes.InitDataBindingMembers( dataSource, dataMember );
			if ( null != this.overrideObj )
				this.overrideObj.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.overrideObj = streamer.overrideObj;
			if ( null != streamer.overrideObj )
				this.overrideObj.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.pathSeparator = streamer.pathSeparator;
			this.rightImagesSize = streamer.rightImagesSize;
			this.scrollable = streamer.scrollable;
			if ( null != this.scrollbarLook )
				this.scrollbarLook.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.scrollbarLook = streamer.scrollbarLook;
			if ( null != streamer.scrollbarLook )
				this.scrollbarLook.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.showLines = streamer.showLines;
			this.showRootLines = streamer.showRootLines;
			if ( null != this.columnSettings )
				this.columnSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.columnSettings = streamer.columnSettings;
			if ( null != this.columnSettings )
			{
				this.columnSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.columnSettings.InitControl( this );
			}
			this.synchronizeCurrencyManager = streamer.synchronizeCurrencyManager;
			this.viewStyle = streamer.viewStyle;
			this.updateMode = streamer.updateMode;
			this.scrollBounds = streamer.scrollBounds;
			this.displayStyle = streamer.displayStyle;
			this.drawsFocusRect = streamer.drawsFocusRect;
			this.expansionIndicatorImageCollapsed = streamer.expansionIndicatorImageCollapsed;
			this.expansionIndicatorImageExpanded = streamer.expansionIndicatorImageExpanded;
			this.expansionIndicatorImageCollapsedHotTracked = streamer.expansionIndicatorImageCollapsedHotTracked;
			this.expansionIndicatorImageExpandedHotTracked = streamer.expansionIndicatorImageExpandedHotTracked;
			this.expansionIndicatorSize = streamer.expansionIndicatorSize;
			this.expansionIndicatorPadding = streamer.expansionIndicatorPadding;
			this.hideExpansionIndicators = streamer.hideExpansionIndicators;
			this.updateMode = streamer.updateMode;
			
			this.autoScrollHorizontal = streamer.autoScrollHorizontal;
			this.selectionBehavior = streamer.selectionBehavior;
			this.includeCollapsedDescendantsOnRangeSelection = streamer.includeCollapsedDescendantsOnRangeSelection;
			this.BumpCanBeSelectedVersion();

			this.ComponentRole.ClearCachedPropertyValues();
		}
		#endregion
		#region IsDeserializing

		internal bool IsDeserializing { get { return this.isDeserializing; } }

		#endregion
		#region LoadFromBinary

		/// <summary>
		/// [Obsolete] Overloaded. Loads serializes settings of the control from a stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>
		/// <p class="body">Use this method to load settings from a binary file. </p>
		/// <p class="body">You can use the SaveAsBinary method of the UltraTree control to save the settings to a binary file. 
		/// It saves all the settings in the binary file except for the nodes collection. It does not save the dataSource and the member associated with the data source. 
		/// <seealso cref="SaveAsBinary(Stream)"/> method.</p>
        /// <p class="body">You can reconnect the data source and the data member to the LoadFromBinary by setting the DataSource and DataMember properties after calling LoadFromBinary().</p>
		/// <p class="body"><b>Note </b>Use SaveLayoutToBinaryFile and LoadLayoutFromBinaryFile methods of the UltraGrid to save / load the UltraTree layout that was introduced in 5.2 
		///    version of Infragistics .NET controls.</p>
		/// </remarks>
		public void LoadFromBinary( Stream stream )
		{
			this.LoadFromBinaryHelper( stream );
		}
		/// <summary>
		/// [Obsolete] Overloaded. Loads serializes settings of the control from a stream.
		/// </summary>
		/// <param name="filename"></param>
		/// <remarks>
		/// <p class="body">Use this method to load settings from a binary file. </p>
		/// <p class="body">You can use the SaveAsBinary method of the UltraTree control to save the settings to a binary file. 
		/// It saves all the settings in the binary file except for the nodes collection. It does not save the dataSource and the member associated with the data source. 
		/// <seealso cref="SaveAsBinary(string)"/> method.</p>
        /// <p class="body">You can reconnect the data source and the data member to the LoadFromBinary by setting the DataSource and DataMember properties after calling LoadFromBinary().</p>
		/// <p class="body"><b>Note </b>Use SaveLayoutToBinaryFile and LoadLayoutFromBinaryFile methods of the UltraGrid to save / load the UltraTree layout that was introduced in 5.2 
		///    version of Infragistics .NET controls.</p>
		/// </remarks>
		public void LoadFromBinary(string filename )
		{
			FileStream f = new FileStream( filename, FileMode.Open, FileAccess.Read );
			try
			{
				this.LoadFromBinaryHelper( f );
			}
			finally
			{
				f.Close();
			}
		}
		private void LoadFromBinaryHelper( Stream stream )
		{
			// The LoadHelper method doesn't really need to know what type of formatter
			// is being used, so we can create the formatter here and pass it along.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter	formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

			// Use simple assembly names so that data saved with other versions can be read.
			//
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			System.Runtime.Serialization.IFormatter formatter1 = formatter;

			this.LoadHelper( stream, formatter1 );
		}
		private void LoadHelper( Stream stream, System.Runtime.Serialization.IFormatter formatter )
		{
			UltraTreeStreamer streamer = null;

			if ( null != this.ActiveNode && this.ActiveNode.IsEditing )
				this.EndEdit( this.ActiveNode, false );

			try
			{
				// While deserializing, we don't need to hook up the nodes, the
				// tree node keys etc.. So set this flag to avoid that.
				//
				this.isDeserializing = true;

				// Use the binder
				//
				formatter.Binder = new Infragistics.Win.UltraWinTree.Serialization.Binder(); 

				try
				{
					streamer = formatter.Deserialize(stream) as UltraTreeStreamer;
				}
				catch (Exception ex)
				{
					string strMsg = Shared.SR.GetString( "LE_V2_Exception_42" );

					throw new System.ApplicationException( strMsg, ex );
				}

				// Null out the selectedNodes collection as well as topNode and activeNode.
				// 
				this.selectedNodes = null;
				this.topNode = null;
				this.ActiveNode = null;

				if ( null != streamer )
				{
					if ( null != this.treeNodeKeys )
						this.treeNodeKeys.Clear( );

					this.Reset( false, false );
					
					this.InitializeFrom( streamer );
				}

				this.HookupDeserializedObjects( );

				// Make sure to dirty the visible nodes manager.
				//
				this.VisibleNodesManager.IsDirty = true;

				// Force the entire element tree to be rebuilt.
				// 
				this.ControlUIElement.DirtyChildElements(true);
                              
				if ( this.DesignMode )
				{
					this.NotifyDesignEnvironmentOfChange( );
				}
			}
			finally
			{
				this.isDeserializing = false;
			}

		}

		#endregion

		#region Reset


		internal void Reset( bool resetImagelist )
		{
			this.Reset( resetImagelist, true );
		}

		internal void Reset( bool resetImagelist, bool resetDataSource )
		{		
			this.ResetActiveNode();
			this.ResetBorderStyle();
			this.ResetHideSelection();
			if ( resetImagelist )
			{
				this.ResetImageList();
			}
			this.ResetLeftImagesSize();
			this.ResetRightImagesSize();
			this.ResetIndent();
			this.ResetNextNodeIndex();
			this.ResetNodeLevelOverrides();
            this.ResetOverride();
            this.ResetPathSeparator();
			this.ResetScrollable();
			this.ResetSelectionStrategyFilter();
			this.ResetShowLines();
			this.ResetShowRootLines();
			this.ResetScrollBarLook();
			this.ResetAllowKeyboardSearch();
			this.ResetAllowAutoDragScrolling();
			this.ResetAutoDragExpandDelay();
			this.ResetAppearance();
			this.ResetAppearances();
			this.ResetColumnSettings();
			// Optionally reset the data source and data member.
			// 
			if ( resetDataSource )
			{
				this.ResetDataSource();
				this.ResetDataMember();
			}
			this.ResetSynchronizeCurrencyManager();
			this.ResetViewStyle();
			this.ResetUpdateMode();
			this.ResetScrollBounds();
			this.ResetSelectionBehavior( );
			this.ResetIncludeCollapsedDescendantsOnRangeSelection( );
			this.ResetAutoScrollHorizontal( );
			this.ResetDisplayStyle( );
			this.ResetDrawsFocusRect( );
			this.ResetExpansionIndicatorImageCollapsed( );
			this.ResetExpansionIndicatorImageExpanded( );
			this.ResetExpansionIndicatorImageCollapsedHotTracked( );
			this.ResetExpansionIndicatorImageExpandedHotTracked( );
			this.ResetExpansionIndicatorPadding( );
			this.ResetExpansionIndicatorSize( );
			this.ResetHideExpansionIndicators( );
			this.ResetExpansionIndicatorColor( );
			this.ResetImageTransparentColor( );
			this.ResetNodeConnectorColor( );
			this.ResetNodeConnectorStyle( );
			this.ResetFullRowSelect( );
			this.ResetImagePadding( );
			this.ResetSaveSettingsFormat( );
			this.ResetSaveSettings( );
			this.ResetSettingsKey( );
		}
		#endregion

		#region SaveAsBinary

		/// <summary>
		/// [Obsolete] Overloaded. Serializes this UltraTree control to a stream. Use the SaveLayoutToBinaryFile method of the UltraGrid control instead.
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>
		/// <para class="body">Use this method to save the information to the binary file. It saves all the settings in the binary file except for the nodes collection. It does not save the dataSource and the member associated with the data source.
		/// However, you can reconnect the data source and the data member to the LoadFromBinary by setting the DataSource and DataMember properties after calling LoadFromBinary().</para>
		/// <p class="body">You can load the saved settings by calling the LoadFromBinary method of the UltraTree control. <see cref="LoadFromBinary(Stream)"/> method.</p>
		/// <p class="body"><b>Note </b>Use SaveLayoutToBinaryFile and LoadLayoutFromBinaryFile methods of the UltraGrid to save / load the UltraTree layout that was introduced in 5.2 
		///    version of Infragistics .NET controls.</p>
		/// </remarks>
		public void SaveAsBinary( Stream stream )
		{
			this.SaveAsBinaryHelper( stream );
		}
		/// <summary>
		/// [Obsolete] Overloaded. Serializes this UltraTree control to a file. Use the SaveLayoutToBinaryFile method of the UltraGrid control instead.
		/// </summary>
		/// <param name="filename"></param>
		/// <remarks>
		/// <para class="body">Use this method to save the information to the binary file. It saves all the settings in the binary file except for the nodes collection. It does not save the dataSource and the member associated with the data source.
		/// However, you can reconnect the data source and the data member to the LoadFromBinary by setting the DataSource and DataMember properties after calling LoadFromBinary().</para>
		/// <p class="body">You can load the saved settings by calling the LoadFromBinary method of the UltraTree control. <see cref="LoadFromBinary(string)"/> method.</p>
		/// <p class="body"><b>Note </b>Use SaveLayoutToBinaryFile and LoadLayoutFromBinaryFile methods of the UltraGrid to save / load the UltraTree layout that was introduced in 5.2 
		///    version of Infragistics .NET controls.</p>
		/// </remarks>
		public void SaveAsBinary( string filename )
		{		
			FileStream f = new FileStream (filename, FileMode.Create, FileAccess.Write);
			try
			{
				this.SaveAsBinaryHelper(f);
			}
			finally
			{
				f.Close();
			}
		}


		private void SaveAsBinaryHelper( System.IO.Stream stream )
		{			
			UltraTreeStreamer streamer = new UltraTreeStreamer( this );
			StreamingContext context = new StreamingContext(StreamingContextStates.Persistence, streamer);

			// The SaveHelper method doesn't really need to know what type of formatter
			// is being used, so we can create the formatter here and pass it along.
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter	formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter( null, context );

			// Use simple assembly names so that the data can be read by other versions.
			//
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			System.Runtime.Serialization.IFormatter formatter1 = formatter;

			this.SaveHelper( stream, streamer, formatter1 );
		}



		private void SaveHelper( System.IO.Stream stream, UltraTreeStreamer streamer, System.Runtime.Serialization.IFormatter formatter )
		{
			try
			{
				formatter.Serialize( stream, streamer );
			}
			catch (Exception ex)
			{
				throw new System.ApplicationException( Shared.SR.GetString( "LE_V2_Exception_43" ), ex );
			}
		}



		#endregion

		#region AllowCopyResolved
		/// <summary>
		/// Returns a flag indicating if the user is allowed to copy tree nodes (based on the override).
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the RowSelectors.AllowCopy override property is set to DefaultableBoolean.True 
		/// <seealso cref="UltraTreeOverride.AllowCopy"/> 
		/// <seealso cref="CopySelectedNodes"/>.
		/// </p>
		/// </remarks>
		internal bool AllowCopyResolved
		{
			get 
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowCopy())
				{					
					if (this.overrideObj.AllowCopy == DefaultableBoolean.True ) 
						return true;
					else 
						return false;
				}
				else return false;
			}
		}

		#endregion //AllowCopyResolved
		#region AllowCutResolved
		/// <summary>
		/// Returns a flag indicating if the user is allowed to cut tree nodes (based on the override).
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the RowSelectors.AllowCut override property is set to DefaultableBoolean.True 
		/// <seealso cref="UltraTreeOverride.AllowCut"/> 
		/// <seealso cref="CopySelectedNodes"/>.
		/// </p>
		/// </remarks>
		internal bool AllowCutResolved
		{
			get 
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowCut())
				{					
					if (this.overrideObj.AllowCut== DefaultableBoolean.True ) 
						return true;
					else 
						return false;
				}
				else return false;
			}
		}

		#endregion //AllowCutResolved

		#region AllowPasteResolved
		/// <summary>
		/// Returns a flag indicating if the user is allowed to paste tree nodes (based on the override).
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true if the RowSelectors.AllowPaste override property is set to DefaultableBoolean.True 
		/// <seealso cref="UltraTreeOverride.AllowPaste"/> 
		/// <seealso cref="CopySelectedNodes"/>.
		/// </p>
		/// </remarks>
		internal bool AllowPasteResolved		
		{
			get 
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeAllowPaste())
				{
					if (this.overrideObj.AllowPaste== DefaultableBoolean.True ) 
						return true;
					else 
						return false;
				}
				else return false;
			}
		}

		#endregion //AllowPasteResolved

		#region UltraTreeCopyCutCommon methods
		#region CopySelectedNodes

		/// <summary>
		/// Copies the selected (<see cref="UltraTreeNode.Selected"/> is true) nodes to the clipboard.
		/// </summary>
		/// <returns>True if the operation was successul.</returns>
		/// <remarks>
		/// <p class="body">See <see cref="UltraTreeOverride.AllowCopy"/> for information on how to enable UltraTree to automatically respond to Control-C keystrokes to
		/// copy the nodes.</p>
		/// </remarks>
		public bool CopySelectedNodes( )
		{
			return this.CopySelectedNodesHelper( true, false );
		}
		#endregion // CopySelectedNodes
		#endregion // UltraTreeCopyCutCommon methods
	}

	#endregion //UltraTree
}
