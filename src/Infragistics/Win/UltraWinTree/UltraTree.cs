namespace Infragistics.Win.UltraWinTree
{
    #region using statements

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Infragistics.Shared;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Printing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    
    using System.Configuration;
    using System.Runtime.Serialization.Formatters.Soap;
    using System.Security;
    using System.Security.Principal;

    using ResourcesFw = Infragistics.Shared.Resources; 
    using System.Windows.Forms;
    
	
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTree.Design;
    using Infragistics.Win.UltraWinMaskedEdit;
    using System.Collections.Specialized;

    #endregion using statements

    /// <summary>
    /// Displays hierarchical data.
    /// </summary>
    [ToolboxBitmap(typeof(UltraTree), "ToolboxBitmaps.CLR2.UltraTree.png")]
    [DefaultProperty("Nodes"),
    DefaultEvent("AfterSelect"),
    LicenseProvider(typeof(UltraLicenseProvider)),
    ComplexBindingProperties("DataSource", "DataMember"),
    Designer(
        "Infragistics.Win.UltraWinTree.Design.UltraTreeDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"),
    Infragistics.Shared.LocalizedDescriptionAttribute("LD_UltraTree"),
    Infragistics.InfragisticsFeatureAttribute(FeatureName = "UltraTree"),
    System.ComponentModel.Design.Serialization.DesignerSerializer(
        "Infragistics.Win.UltraWinTree.TreeCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
        "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public partial class UltraTree : UltraControlBase, IUltraLicensedComponent, ISelectionManager, ISupportInitialize, 
        IScrollableControl, ISilentTextBoxOwner, IImageListProvider, ITreeDesignInfo, IPersistComponentSettings, IValidatorClient
#region IGestureConsumer
        // TouchGestures/PanGestures
        , Infragistics.Win.Touch.IGestureConsumer 
#endregion //IGestureConsumer
    {
        internal const int DEFAULT_IMAGES_SIZE = 16;	// Constant declaration
        internal const int HORIZONTAL_SCROLL_SMALL_CHANGE = 16;
        internal const int HORIZONTAL_SCROLL_TIMER_MAX_INTERVAL = 250;
        internal const int DEFAULT_INDENT = 19;		// Constant declaration
        internal const int DEFAULT_IMAGE_PADDING = 3;	// Constant declaration
        internal const int KEYBOARD_SEARCH_INTERVAL = 500;
        private const int autoDragScrollThreshold = 15;

        internal const bool defaultSynchronizeCurrencyManager = false;
        internal const ShowBandNodes defaultShowBandNodes = ShowBandNodes.OnlyForSiblingBands;


        // the license object
        //
        private Infragistics.Shared.UltraLicense license;

        // our document
        //
        /// <summary>
        /// The UI element that represents the control.
        /// </summary>
        private UltraTreeUIElement element;
		
        private UIElementBorderStyle borderStyle;
        private TreeNodesCollection nodes;
        private Override overrideObj;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private int nextNodeIndex = 0;
        private UltraTreeNode activeNode = null;
        private UltraTreeNode hotTrackingNode = null;

        private SelectedNodesCollection	initialSelection;
        private SelectedNodesCollection	selectedNodes;
		
        internal UltraTreeNode pivotItem = null;    // second most selected item
        private ISelectionStrategyFilter selectionStrategyFilter = null;
		
        // ImageList property for nodes: 
        // Style = Image Only and a Level = Image(ImageList) 
        private NodeConnectorStyle nodeConnectorStyle;
        private System.Windows.Forms.ImageList imageList;

        private NodeLevelOverridesCollection nodeLevelOverrides;

        private AppearanceHolder appearanceHolder;
        private AppearancesCollection appearances;
        private ScrollbarControl scrollbarControl;
        private TreeKeyActionMappings keyActionMappings; 
        private UltraTreeNode topNode = null;
        internal LabelEditNodeBase labelEditNode;
        // Event Manager to aid in firing and suspending firing 
        // of an event
        private TreeEventManager eventManager;
        private HybridDictionary treeNodeKeys = null;
        private bool initializing;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollbarLook;
				
        // Keyboard search timer
        internal EventHandler keyboardTimerTickHandler = null;
        internal Timer keyboardTimer = null;
				
        // Hold on to this instead of redetermining it as necessary.
        //
        internal EventHandler dragHoverTimerTickHandler = null;
        internal Timer dragHoverTimer = null;
        internal const int AUTO_DRAG_HOVER_INTERVAL_DEFAULT = 2000;
        internal UltraTreeNode lastHoverNode = null;

        /// <summary>
        /// Indicates whether dragging is in progress.
        /// </summary>
        internal bool dragInProgress;
		
        // Reuse the tooltip between nodes.
        //
        internal Infragistics.Win.ToolTip toolTip;

        // trackers for optimization
        private bool fullRowSelect;
        private string oldLabelEditText;
        private VisibleNodesManager	visibleNodesManager;
        private uint verticalPositionVersion = 0;
        private bool isScrollingVertically;
        private bool isOnNodePropertyEditor = false;
        private bool isInExternalDragDropOperation = false;

        private EditorWithText defaultEditor = null;
        private UltraTreeEditorOwner editorOwner;
        private bool inBeginEdit = false;
        private bool inEndEdit = false;

        private UltraTreeNode showingTipForNode;

        private bool isDeserializing = false;

        // mouse down timer
        private System.Windows.Forms.Timer mouseDownTimer;

        private WeakReference editorControlForm = null;

        // Tracks whether the control has already been painted for a WM_PRINT request.
        private bool hasPainted = false;

        private bool saveSettings;
        private UltraTreeApplicationSettings settings;
        private SaveSettingsFormat saveSettingsFormat;

        private UltraTreeColumnSettings columnSettings;
        
        // RowLayout
        private UltraTreeNodeColumn selectedColumn;
        private UltraTreeGridBagLayoutDragManager gridBagLayoutDragManager;

        private Cursor spanResizeCursorVert = null;
        private Cursor spanResizeCursorHorz = null;

        private bool synchronizeCurrencyManager;

        // permits hierarchical or flat display
        private ViewStyle viewStyle;

        // Editing support
        private EditorWithText defaultCellEditor = null;

        private PropertyDescriptorManager propertyDescriptorManager;

        /// <summary>
        /// Tracks the number of nested requests to disable change notifications.
        /// </summary>
        private int internalDesignerChangeNotificationsDisabled = 0;
        
        /// <summary>
        /// Used to prevent recursion in SetBindingManagerPosition.
        /// </summary>
        internal bool inSetBindingManagerPosition;

        private int boundRootDescendantCount;

        private int columnStructureVersion = 1;

        private bool forceSpanResizeMode;

        private bool preventColumnOverlap = true;

		#region Task #240 - PrevCell Implementation
		private UltraTreeNodeColumn activeCellColumn;
		#endregion // Task #240 - PrevCell Implementation

        private bool activeCellEditValueChanged;

        private bool isEditorInputKey;

        private bool cancelNextActivation;

        // Sort version number used to keep track of a sort operation in progress.
        // 
        private int sortVersion = 0;

        private bool optimizeElementRegeneration = true;

        private SelectionBehavior selectionBehavior;

        private DefaultableBoolean includeCollapsedDescendantsOnRangeSelection;

        // Enhanced Drag & Drop
        // 
        private SelectionStrategyBase[] selectionStrategies = null;

        #region StandardsMode

        internal const HideExpansionIndicators defaultHideExpansionIndicators = HideExpansionIndicators.Default;

        /// <summary>
        /// Specifies the default HideExpansionIndicators value when standards mode is NOT set.
        /// </summary>
        internal const HideExpansionIndicators defaultHideExpansionIndicatorsStandard = HideExpansionIndicators.Default;
        internal const int defaultExpansionIndicatorPadding = -1;
        private const int defaultExpansionIndicatorPaddingStandard = 5;
        private const int defaultExpansionIndicatorPaddingWindowsVista = 4;
        #endregion // StandardsMode

        #region ExpansionIndicatorDisplayStyle

        private UltraTreeDisplayStyle displayStyle;
        private DefaultableBoolean drawsFocusRect;

        private Image expansionIndicatorImageCollapsed;
        private Image expansionIndicatorImageExpanded;
        private Image expansionIndicatorImageCollapsedHotTracked;
        private Image expansionIndicatorImageExpandedHotTracked;
        private HideExpansionIndicators hideExpansionIndicators;
        private const short expansionIndicatorAlphaFadeOutIncrement = 15;
        private const short expansionIndicatorAlphaFadeInIncrement = 60;
        private List<ExpansionIndicatorUIElement> expansionIndicatorUIElementList;

        #endregion //ExpansionIndicatorDisplayStyle

        #region AutoHorizontalScroll

        private const int horizontalScrollAnimationIncrement = 6;
        private DefaultableBoolean autoScrollHorizontal;
        private bool isMouseOverControl = false;
        private System.Windows.Forms.Timer expansionIndicatorAnimationTimer;
        private System.Windows.Forms.Timer horizontalScrollAnimationTimer;

        #endregion //AutoHorizontalScroll

        #region Border styles

        // This is used to determine if a node's PerformAutoLayout truly needs to be 
        // called in order to recalculate the border thickness
        private int borderStyleNodeVersion = 0;

        private KeyMessageType keyMessageType;
        private bool isInOnLeave = false;
		
        private UltraTreeNode.BringIntoViewInfo pendingBringIntoViewInfo;

        #endregion //Border styles

        // Mouse Wheel
        private int mouseWheelBuffer = 0;

        private NodeSelectableAreaUIElement lastTooltipNodeElementEntered = null;

        #region IGestureConsumer
        
        // TouchGestures
        private DefaultableBoolean gesturesEnabled;

        #endregion //IGestureConsumer

        // Columnset Printing
        private UltraTreePrintDocument printDocument = null;

        #region M_PreventSortingInternal

        /// <summary>
        /// When sorting is set internally, we need to suspend sorting until after the 
        /// regeneration following the setting. This flag is an internal, temporary 
        /// property used to control this behavior.
        /// </summary>
        internal bool preventSorting = false;

        #endregion //M_PreventSortingInternal

        #region M_TimerNode
        private WeakReference okToStartTimerNode = null;
        private WeakReference timerNode = null;
        #endregion M_TimerNode
        
        #region M_PreventPropChangeNotification

        /// <summary>
        /// Used to prevent property change notifications of our band nodes. 
        /// </summary>
        internal bool preventPropChangeNotification = false;
        #endregion //M_PreventPropChangeNotification
        #region LoadFromXml
		/// <summary>
		/// Loads the tree from a stream.
		/// </summary>
		/// <param name="stream">The stream from which to load</param>
		/// <seealso cref="SaveAsXml(string filename)"/>
		/// <seealso cref="SaveAsXml(Stream stream)"/>
		/// <seealso cref="LoadFromXml(string filename)"/>
		/// <seealso cref="LoadFromXml(Stream stream)"/>
		/// <seealso cref="IsSerializing"/>
        public void LoadFromXml( Stream stream )
        {
            this.LoadFromXmlHelper( stream );
        }			

		/// <summary>
		/// Loads the tree from a file.
		/// </summary>
		/// <param name="filename">The file from which to load</param>
		/// <seealso cref="SaveAsXml(string filename)"/>
		/// <seealso cref="SaveAsXml(Stream stream)"/>
		/// <seealso cref="LoadFromXml(string filename)"/>
		/// <seealso cref="LoadFromXml(Stream stream)"/>
		/// <seealso cref="IsSerializing"/>
        public void LoadFromXml( string filename )
        {
			FileStream stream = new FileStream( filename, FileMode.Open, FileAccess.Read );
			
			try
			{
				this.LoadFromXmlHelper( stream );
			}
			finally
			{
				stream.Close();
			}
        }
        #endregion LoadFromXml

        #region Load Helpers
        private void LoadFromXmlHelper( Stream stream )
        {
            SoapFormatter soapFormatter = new SoapFormatter();

            soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            
            this.LoadHelper( stream, formatter );
        }
        #endregion Load Helpers

        #region SaveAsXml
        /// <summary>
        /// Saves the tree to a stream
        /// </summary>
        /// <param name="stream">The stream to which to save</param>
        /// <seealso cref="IsSerializing"/>
        /// <seealso cref="LoadFromXml(Stream stream)"/>
        /// <seealso cref="LoadFromXml(string filename)"/>
        /// <seealso cref="SaveAsXml(string filename)"/>
        /// <seealso cref="SaveAsXml(Stream stream)"/>
        public void SaveAsXml( Stream stream )
        {
            this.SaveAsXmlHelper( stream );
        }


        /// <summary>
        /// Saves the tree to a file.
        /// </summary>
        /// <param name="filename">The file to which to save</param>
        /// <seealso cref="IsSerializing"/>
        /// <seealso cref="LoadFromXml(Stream stream)"/>
        /// <seealso cref="LoadFromXml(string filename)"/>
        /// <seealso cref="SaveAsXml(string filename)"/>
        /// <seealso cref="SaveAsXml(Stream stream)"/>
        public void SaveAsXml( string filename )
        {
            FileStream stream = new FileStream( filename, FileMode.Create, FileAccess.Write );

			try
			{
				this.SaveAsXmlHelper( stream );
			}
			finally
			{
				stream.Close();
			}
        }
        #endregion SaveAsXml

        #region Save Helpers
        private void SaveAsXmlHelper( Stream stream )
        {
            UltraTreeStreamer streamer = new UltraTreeStreamer(this);
            
            StreamingContext context = new StreamingContext(StreamingContextStates.Persistence, streamer);
            SoapFormatter soapFormatter = new SoapFormatter(null, context);

            soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;

            this.SaveHelper( stream, streamer, formatter );
        }

        private bool LoadComponentSettingsFromXml()
        {
            bool success = false;

            string xmlData = this.Settings.XmlData;

            if ( null != xmlData && xmlData.Length > 0 )
            {
                MemoryStream stream = new MemoryStream();

                try
                {
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(xmlData);
                    writer.Flush();
                    stream.Position = 0;

                    try
                    {
                        this.LoadFromXml(stream);
                        success = true;
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    stream.Close();
                }
            }

            return success;
        }
        #endregion Save Helpers

        // ******************** INTERNAL FUNCTIONS ******************
		
        /// <summary>
        /// Internal use only.
        /// </summary>
        internal void FireEvent( TreeEventIds id, EventArgs e )
        {			
            // During the constructor and clone methods
            // don't fire any events
            //
            if (  this.Initializing )
                return;

            if ( !this.EventManager.CanFireEvent( id ) )
                return; 

            // Check if we have valid enum (for worst case if 
            // the control is marhalled over the boundary)
            //
            if ( !System.Enum.IsDefined( typeof( TreeEventIds ), id ) )
                return;

            EventManager.IncrementInProgress( id );

            try
            {
				switch ( id )
				{
					case (TreeEventIds.AfterCheck ):
						this.OnAfterCheck( (NodeEventArgs) e );
						break;

					case (TreeEventIds.AfterActivate ):
						this.OnAfterActivate( (NodeEventArgs) e );
						break;

					case (TreeEventIds.AfterCollapse):
						this.OnAfterCollapse( (NodeEventArgs) e );
						break;

					case (TreeEventIds.AfterDelete ):
						this.OnAfterDelete( e );
						break;

					case (TreeEventIds.AfterExpand):
						this.OnAfterExpand( (NodeEventArgs) e );
						break;

					case (TreeEventIds.AfterLabelEdit):
						this.OnAfterLabelEdit( (NodeEventArgs) e );
						break;

					case (TreeEventIds.AfterSelect):
						this.OnAfterSelect( (SelectEventArgs) e );
						break;

					case (TreeEventIds.BeforeActivate):
						this.OnBeforeActivate( (CancelableNodeEventArgs) e );
						break;

					case (TreeEventIds.BeforeCheck):
						this.OnBeforeCheck( (BeforeCheckEventArgs) e );
						break;

					case (TreeEventIds.BeforeCollapse):
						this.OnBeforeCollapse( (CancelableNodeEventArgs) e );
						break;

					case (TreeEventIds.BeforeDelete):
						this.OnBeforeDelete( (BeforeNodesDeletedEventArgs) e );
						break;

					case (TreeEventIds.BeforeExpand):
						this.OnBeforeExpand( (CancelableNodeEventArgs) e );
						break;

					case (TreeEventIds.BeforeLabelEdit):
						this.OnBeforeLabelEdit( (CancelableNodeEventArgs) e );
						break;

					case (TreeEventIds.BeforeSelect):
						this.OnBeforeSelect( (BeforeSelectEventArgs) e );
						break;

					case (TreeEventIds.SelectionDragStart):
						this.OnSelectionDragStart( );
						break;

					case (TreeEventIds.ValidateLabelEdit):
						this.OnValidateLabelEdit( (ValidateLabelEditEventArgs) e );
						break;

                    // Callback support
					case (TreeEventIds.Scroll):
						this.OnScroll( (TreeScrollEventArgs)e );
						break;

                    // New editing model
                    case (TreeEventIds.AfterCut):
                        this.OnAfterCut((AfterCutEventArgs)e);
                        break;

                    case (TreeEventIds.AfterCopy):
                        this.OnAfterCopy((AfterCopyEventArgs)e);
                        break;

                    case (TreeEventIds.AfterPaste):
                        this.OnAfterPaste((AfterPasteEventArgs)e);
                        break;

                    case (TreeEventIds.BeforeCut):
                        this.OnBeforeCut((BeforeCutEventArgs)e);
                        break;

                    case (TreeEventIds.BeforeCopy):
                        this.OnBeforeCopy((BeforeCopyEventArgs)e);
                        break;

                    case (TreeEventIds.BeforePaste):
                        this.OnBeforePaste((BeforePasteEventArgs)e);
                        break;

                    case (TreeEventIds.PasteError):
                        this.OnPasteError((PasteErrorEventArgs)e);
                        break;

					#region Columns

					case TreeEventIds.AfterNodeLayoutItemResize:
						this.OnAfterNodeLayoutItemResize( (AfterNodeLayoutItemResizeEventArgs)e );
						break;

					case TreeEventIds.AfterSortChange:
						this.OnAfterSortChange( (AfterSortChangeEventArgs)e );
						break;

					case TreeEventIds.BeforeNodeLayoutItemResize:
						this.OnBeforeNodeLayoutItemResize( (BeforeNodeLayoutItemResizeEventArgs)e );
						break;

					case TreeEventIds.BeforeSortChange:
						this.OnBeforeSortChange( (BeforeSortChangeEventArgs)e );
						break;
					#endregion Columns

					#region CallbackReplacement

					case (TreeEventIds.InitializeDataNode):
						this.OnInitializeDataNode((InitializeDataNodeEventArgs)e);
						break;
					case (TreeEventIds.BeforeDataNodesCollectionPopulated):
						this.OnBeforeDataNodesCollectionPopulated((BeforeDataNodesCollectionPopulatedEventArgs)e);
						break;
					case (TreeEventIds.AfterDataNodesCollectionPopulated):
						this.OnAfterDataNodesCollectionPopulated((AfterDataNodesCollectionPopulatedEventArgs)e);
						break;

					#endregion //CallbackReplacement

					#region ColumnsAddendum

					case (TreeEventIds.ColumnSetGenerated):
						this.OnColumnSetGenerated((ColumnSetGeneratedEventArgs)e);
						break;
					case (TreeEventIds.BeforeColumnMoved):
						this.OnBeforeColumnMoved((BeforeColumnMovedEventArgs)e);
						break;
					case (TreeEventIds.AfterColumnMoved):
						this.OnAfterColumnMoved((AfterColumnMovedEventArgs)e);
						break;
					#endregion //ColumnsAddendum

					#region RowLayout
					case (TreeEventIds.BeforeNodeLayoutItemSpanResize):
						this.OnBeforeNodeLayoutItemSpanResize((BeforeNodeLayoutItemSpanResizeEventArgs)e);
						break;
					case (TreeEventIds.AfterNodeLayoutItemSpanResize):
						this.OnAfterNodeLayoutItemSpanResize((AfterNodeLayoutItemSpanResizeEventArgs)e);
						break;
					#endregion //RowLayout

					#region RowEditTemplate
					case (TreeEventIds.BeforeCellActivate):
						this.OnBeforeCellActivate((BeforeCellActivateEventArgs)e);
						break;
					case (TreeEventIds.BeforeCellDeactivate):
						this.OnBeforeCellDeactivate((BeforeCellDeactivateEventArgs)e);
						break;
					case (TreeEventIds.BeforeCellEnterEditMode):
						this.OnBeforeCellEnterEditMode((BeforeCellEnterEditModeEventArgs)e);
						break;
					case (TreeEventIds.BeforeCellExitEditMode):
						this.OnBeforeCellExitEditMode((BeforeCellExitEditModeEventArgs)e);
						break;
					case (TreeEventIds.AfterCellActivate):
						this.OnAfterCellActivate(e);
						break;
					case (TreeEventIds.AfterCellEnterEditMode):
						this.OnAfterCellEnterEditMode((AfterCellEnterEditModeEventArgs)e);
						break;
					case (TreeEventIds.AfterCellExitEditMode):
						this.OnAfterCellExitEditMode((AfterCellExitEditModeEventArgs)e);
						break;
					case TreeEventIds.CellValueChanged:
						this.OnCellValueChanged((CellValueChangedEventArgs)e);
						break;
					case TreeEventIds.CellDataError:
						this.OnDataError((DataErrorEventArgs)e);
						break;
					case (TreeEventIds.CellValidationError):
						this.OnCellValidationError((CellValidationErrorEventArgs)e);
						break;
					case (TreeEventIds.AfterNodeUpdate):
						this.OnAfterNodeUpdate((NodeEventArgs)e);
						break;
					case (TreeEventIds.AfterNodeCancelUpdate):
						this.OnAfterNodeCancelUpdate((NodeEventArgs)e);
						break;
					case (TreeEventIds.BeforeNodeUpdate):
						this.OnBeforeNodeUpdate((CancelableNodeEventArgs)e);
						break;
					case (TreeEventIds.BeforeNodeCancelUpdate):
						this.OnBeforeNodeCancelUpdate((CancelableNodeEventArgs)e);
						break;
					#endregion //RowEditTemplate
				}
            }
            finally
            {
                EventManager.DecrementInProgress( id );
            }
        } // FireEvent

        #region Events

        #region AfterActivate

        /// <summary> 
        ///  The AfterActivate event is invoked when the ActiveNode property is changed.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Activate()"/>	
        /// <seealso cref="UltraTree.BeforeActivate"/>	
        /// <seealso cref="UltraTree.ActiveNode"/>	
        [LocalizedDescription("LD_UltraTree_E_AfterActivate")]
        public event AfterNodeChangedEventHandler AfterActivate
        {
            add 
            { 
                this.EventsOptimized.AddHandler(EVENT_AFTERACTIVATE, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTERACTIVATE, value);
            }
        }

        #endregion // AfterActivate

        #region AfterCheck

        /// <summary>
        /// The AfterCheck event occurs after an UltraTree check box has changed state.
        /// </summary>
        /// <seealso cref="UltraTree.BeforeCheck"/>
        [LocalizedDescription("LD_UltraTree_E_AfterCheck")]
        public event AfterNodeChangedEventHandler AfterCheck
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_AFTERCHECK, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTERCHECK, value);
            }
        }

        #endregion // AfterCheck

        #region AfterCollapse

        /// <summary> 
        ///  The AfterCollapse event is invoked when a tree node has been collapsed.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Expanded"/>	
        /// <seealso cref="UltraTreeNode.Collapsed"/>	
        /// <seealso cref="UltraTree.BeforeCollapse"/>	
        /// <seealso cref="UltraTree.AfterExpand"/>	
        /// <seealso cref="UltraTreeNode.Collapse()"/>
        [LocalizedDescription("LD_UltraTree_E_AfterCollapse")]
        public event AfterNodeChangedEventHandler AfterCollapse
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_AFTERCOLLAPSE, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTERCOLLAPSE, value);
            }
        }

        #endregion // AfterCollapse

        #region AfterCell Operations

        /// <summary>
        /// Called after the control cut's the selected items to the clipboard
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_AfterCut")]
        public event AfterCutEventHandler AfterCut
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_AFTERCUT, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_AFTERCUT, value );
            }
        }

        

        /// <summary>
        /// Called after the control copies the selected items to the clipboard
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_AfterCopy")]
        public event AfterCopyEventHandler AfterCopy
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_AFTERCOPY, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_AFTERCOPY, value );
            }
        }

        /// <summary>
        /// Called after the control pastes the data in the clipboard
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_AfterPaste")]
        public event AfterPasteEventHandler AfterPaste
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_AFTERPASTE, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_AFTERPASTE, value );
            }
        }

        #endregion // AfterCell Operations

        #region AfterDelete

        /// <summary> 
        /// Notifies that one or more selected item(s) has been deleted from the <see cref="UltraTree"/>.
        /// </summary>
        /// <seealso cref="UltraTree.BeforeDelete"/>	
        [LocalizedDescription( "LD_UltraTree_E_AfterDelete" )]
        public event ChangedEventHandler AfterDelete
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_AFTERDELETE, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_AFTERDELETE, value );
            }
        }

        #endregion // AfterDelete

        #region AfterExpand

        /// <summary> 
        ///  The AfterExpand event is invoked when a tree node has been expanded.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Expanded"/>	
        /// <seealso cref="UltraTreeNode.Collapsed"/>	
        /// <seealso cref="UltraTree.BeforeExpand"/>	
        /// <seealso cref="UltraTree.AfterCollapse"/>	
        /// <seealso cref="UltraTreeNode.Expand()"/>
        [LocalizedDescription("LD_UltraTree_E_AfterExpand")]
        public event AfterNodeChangedEventHandler AfterExpand
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_AFTEREXPAND, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTEREXPAND, value);
            }
        }

        #endregion // AfterExpand

        #region AfterLabelEdit																

        /// <summary>
        /// Occurs after the editing of the node's label is finished. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Node's <b>Text</b> properties do not change on calling the node's
        /// <see cref="UltraTreeNode.BeginEdit"/> and <see cref="UltraTreeNode.EndEdit"/>
        /// methods. This event provies a convenient place to perform post label 
        /// editing operations.
        /// </p>
        /// </remarks>
        /// <seealso cref="UltraTreeNode.BeginEdit"/>
        /// <seealso cref="UltraTreeNode.EndEdit"/>
        /// <seealso cref="UltraTree.BeforeLabelEdit"/>
        [LocalizedDescription("LD_UltraTree_E_AfterLabelEdit")]
        public event AfterNodeChangedEventHandler AfterLabelEdit
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_AFTERLABELEDIT, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTERLABELEDIT, value);
            }
        }
        #endregion // AfterLabelEdit

        #region AfterSelect

        /// <summary> 
        ///  The AfterSelect event is invoked after one or more nodes' selection state has changed.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Select()"/>	
        /// <seealso cref="UltraTree.BeforeSelect"/>	
        /// <seealso cref="UltraTree.Selected"/>	
        /// <seealso cref="UltraTreeNode.Selected"/>	
        [LocalizedDescription("LD_UltraTree_E_AfterSelect")]
        public event AfterNodeSelectEventHandler AfterSelect
        {
            add 
            {
                this.EventsOptimized.AddHandler(EVENT_AFTERSELECT, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_AFTERSELECT, value);
            }
        }

        #endregion // AfterSelect																

        #region BeforeActivate

        /// <summary> 
        ///  The BeforeActivate event is invoked before the ActiveNode property is changed.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Activate()"/>	
        /// <seealso cref="UltraTree.AfterActivate"/>	
        /// <seealso cref="UltraTree.ActiveNode"/>	
        [LocalizedDescription("LD_UltraTree_E_BeforeActivate")]
        public event BeforeNodeChangedEventHandler BeforeActivate
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFOREACTIVATE, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFOREACTIVATE, value);
            }
        }

        #endregion // BeforeActivate

        #region BeforeCheck

        /// <summary>
        /// The BeforeCheck event occurs before an UltraTree check box has changed state.
        /// </summary> 
        /// <seealso cref="UltraTree.AfterCheck"/>											
        [LocalizedDescription("LD_UltraTree_E_BeforeCheck")]
        public event BeforeCheckEventHandler BeforeCheck
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFORECHECK, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFORECHECK, value);
            }
        }

        #endregion // BeforeCheck

        #region BeforeCollapse

        /// <summary>
        /// The BeforeCollapse event occurs before a UltraTreeNode is collapsed.
        /// </summary> 
        /// <seealso cref="UltraTree.AfterCollapse"/>
        /// <seealso cref="UltraTree.AfterExpand"/>
        /// <seealso cref="UltraTreeNode.Collapse(bool)"/>
        [LocalizedDescription("LD_UltraTree_E_BeforeCollapse")]
        public event BeforeNodeChangedEventHandler BeforeCollapse
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFORECOLLAPSE, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFORECOLLAPSE, value);
            }
        }

        #endregion // BeforeCollapse

        #region BeforeCell Operations

        /// <summary>
        /// Called before the control cut's the selected items to the clipboard
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_BeforeCut")]
        public event BeforeCutEventHandler BeforeCut
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_BEFORECUT, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_BEFORECUT, value );
            }
        }

        /// <summary>
        /// Called before the control copies the selected items to the clipboard
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_BeforeCopy")]
        public event BeforeCopyEventHandler BeforeCopy
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_BEFORECOPY, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_BEFORECOPY, value );
            }
        }

        /// <summary>
        /// Called before the control pastes the data
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_BeforePaste")]
        public event BeforePasteEventHandler BeforePaste
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_BEFOREPASTE, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_BEFOREPASTE, value );
            }
        }


        #endregion // BeforeCell Operations

        #region BeforeDelete

        /// <summary>
        /// The BeforeDelete event occurs when <see cref="UltraTree"/> is about to delete selected item(s).
        /// </summary>
        /// <seealso cref="UltraTree.AfterDelete"/>
        [LocalizedDescription( "LD_UltraTree_E_BeforeDelete" )]
        public event BeforeNodeDeleteChangedEventHandler BeforeDelete
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_BEFOREDELETE, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_BEFOREDELETE, value );
            }
        }

        #endregion // BeforeDelete

        #region BeforeExpand

        /// <summary>
        /// The BeforeExpand event occurs before a UltraTreeNode is expanded.
        /// </summary> 
        /// <seealso cref="UltraTree.AfterCollapse"/>
        /// <seealso cref="UltraTree.AfterExpand"/>
        /// <seealso cref="UltraTreeNode.Expand()"/>
        [LocalizedDescription("LD_UltraTree_E_BeforeExpand")]
        public event BeforeNodeChangedEventHandler BeforeExpand
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFOREEXPAND, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFOREEXPAND, value);
            }
        }

        #endregion // BeforeExpand

        #region BeforeLabelEdit

        /// <summary>
        /// Occurs right before the node is about to be put in edit mode
        /// </summary>
        /// <seealso cref="UltraTreeNode.BeginEdit"/>
        [LocalizedDescription("LD_UltraTree_E_BeforeLabelEdit")]
        public event BeforeNodeChangedEventHandler BeforeLabelEdit
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFORELABELEDIT, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFORELABELEDIT, value);
            }
        }

        #endregion BeforeLabelEdit

        #region BeforeSelect

        /// <summary> 
        ///  The BeforeSelect event is invoked before one or more nodes' selection state changes.
        /// </summary>
        /// <seealso cref="UltraTreeNode.Select()"/>	
        /// <seealso cref="UltraTree.AfterSelect"/>	
        /// <seealso cref="UltraTree.Selected"/>	
        /// <seealso cref="UltraTreeNode.Selected"/>	
        [LocalizedDescription("LD_UltraTree_E_BeforeSelect")]
        public event BeforeNodeSelectEventHandler BeforeSelect
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_BEFORESELECT, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_BEFORESELECT, value);
            }
        }

        #endregion // BeforeSelect

        #region PasteError

        /// <summary>
        /// Called when the paste operation fails
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_PasteError")]
        public event PasteErrorEventHandler PasteError
        {
            add
            {
                this.EventsOptimized.AddHandler( EVENT_PASTEERROR, value );
            }
            remove
            {
                this.EventsOptimized.RemoveHandler( EVENT_PASTEERROR, value );
            }
        }

        #endregion // PasteError															
																 
        #region Scroll

        /// <summary>
        /// Occurs when the tree is scrolled
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_Scroll")]
        public event TreeScrollEventHandler Scroll
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_SCROLL, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_SCROLL, value);
            }
        }

        #endregion // Scroll

        #region SelectionDragStart

        /// <summary> 
        ///  The SelectionDragStart event is invoked when user starts to drag selected nodes.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_SelectionDragStart")]
        public event EventHandler SelectionDragStart
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_SELECTIONDRAGSTART, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_SELECTIONDRAGSTART, value);
            }
        }

        #endregion // SelectionDragStart

        #region ValidateLabelEdit

        /// <summary>
        /// Occurs before end of node's label editing.                  
        /// </summary>
        /// <seealso cref="UltraTreeNode.EndEdit"/>
        [LocalizedDescription("LD_UltraTree_E_event")]
        public event ValidateLabelEditEventHandler ValidateLabelEdit
        {
            add
            {
                this.EventsOptimized.AddHandler(EVENT_VALIDATELABELEDIT, value);
            }
            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_VALIDATELABELEDIT, value);
            }
        }

        #endregion // ValidateLabelEdit

        #region Column Events

        #region AfterNodeLayoutItemResize
        /// <summary>
        /// Occurs after a <see cref="UltraTreeNodeColumn"/> was resized.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_AfterNodeLayoutItemResize")]
        public event AfterNodeLayoutItemResizeEventHandler AfterNodeLayoutItemResize
        {
            add	{ this.EventsOptimized.AddHandler(EVENT_AFTERNODELAYOUTITEMRESIZE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERNODELAYOUTITEMRESIZE, value); }
        }
        #endregion // AfterNodeLayoutItemResize

        #region AfterSortChange
        /// <summary>
        /// Occurs after the sort comparer have changed.
        /// </summary>
        /// <seealso cref="UltraTreeNodesCollection.SortComparer"/>
        /// <seealso cref="UltraTreeNodesCollection.ComparerLevel"/>
        [LocalizedDescription("LD_UltraTree_E_AfterSortChange")]
        [LocalizedCategory("LC_Behavior")]
        public event AfterSortChangeEventHandler AfterSortChange
        {
            add { this.EventsOptimized.AddHandler(EVENT_AFTERSORTCHANGE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERSORTCHANGE, value); }
        }
        #endregion // AfterSortChange

        #region BeforeNodeLayoutItemResize
        /// <summary>
        /// Invoked before a <see cref="UltraTreeNodeColumn"/> was resized by the user.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>Resolve</b> method of the e parameter can be 
        /// used to provide a desired width for the node layout item. If this method is 
        /// not called prior to the event handler returning, the value specified by the 
        /// <see cref="UltraTreeNodeColumn.Width"/> property will be used.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTree_E_BeforeNodeLayoutItemResize")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeNodeLayoutItemResizeEventHandler BeforeNodeLayoutItemResize
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORENODELAYOUTITEMRESIZE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORENODELAYOUTITEMRESIZE, value); }
        }
        #endregion // BeforeNodeLayoutItemResize

        #region BeforeSortChange
        /// <summary>
        /// Occurs before the sort comparer are about to change.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note: </b>Setting <b>SortComparer</b> property in
        /// this event handler can lead to infinite loop.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraTree_E_BeforeSortChange")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeSortChangeEventHandler BeforeSortChange
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORESORTCHANGE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORESORTCHANGE, value); }
        }
        #endregion // BeforeSortChange

        #endregion Column Events

        #region CallbackReplacement

        #region InitializeDataNode
        /// <summary>
        /// Occurs when a data node is initialized.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTree.InitializeDataNodeEventArgs"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.UltraTreeDataNode"/>
        /// <seealso cref="UltraTree"/>
        [LocalizedDescription("LD_UltraTree_E_InitializeDataNode")]
        [LocalizedCategory("LC_Behavior")]
        public event InitializeDataNodeEventHandler InitializeDataNode
        {
            add { this.EventsOptimized.AddHandler(EVENT_INITIALIZEDATANODE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_INITIALIZEDATANODE, value); }
        }
        #endregion // InitializeDataNode

        #region BeforeDataNodesCollectionPopulated
        /// <summary>
        /// Occurs before a data node's descendants are populated.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTree.BeforeDataNodesCollectionPopulatedEventArgs"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.UltraTreeDataNode"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.InitializeDataNode"/>
        /// <seealso cref="UltraTree"/>
        [LocalizedDescription("LD_UltraTree_E_BeforeDataNodesCollectionPopulated")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeDataNodesCollectionPopulatedEventHandler BeforeDataNodesCollectionPopulated
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORENODESCOLLECTIONPOPULATED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORENODESCOLLECTIONPOPULATED, value); }
        }
        #endregion // BeforeDataNodesCollectionPopulated

        #region AfterDataNodesCollectionPopulated
        /// <summary>
        /// Occurs after a data node's descendants are populated.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTree.AfterDataNodesCollectionPopulatedEventArgs"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.UltraTreeDataNode"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.InitializeDataNode"/>
        /// <seealso cref="UltraTree"/>
        [LocalizedDescription("LD_UltraTree_E_AfterDataNodesCollectionPopulated")]
        [LocalizedCategory("LC_Behavior")]
        public event AfterDataNodesCollectionPopulatedEventHandler AfterDataNodesCollectionPopulated
        {
            add { this.EventsOptimized.AddHandler(EVENT_AFTERNODESCOLLECTIONPOPULATED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERNODESCOLLECTIONPOPULATED, value); }
        }
        #endregion // AfterDataNodesCollectionPopulated

        #endregion CallbackReplacement

        #region ColumnsAddendum

        #region ColumnSetGenerated

        /// <summary>
        /// Occurs when a <see cref="Infragistics.Win.UltraWinTree.UltraTreeColumnSet"/> has been
        /// generated.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_ColumnSetGenerated")]
        [LocalizedCategory("LC_Behavior")]
        public event ColumnSetGeneratedEventHandler ColumnSetGenerated
        {
            add { this.EventsOptimized.AddHandler(EVENT_COLUMNSETGENERATED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_COLUMNSETGENERATED, value); }
        }

        #endregion // ColumnSetGenerated

        #region BeforeColumnMoved

        /// <summary>
        /// Occurs before columns are moved via drag and drop.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_BeforeColumnMoved")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeColumnMovedEventHandler BeforeColumnMoved
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORECOLUMNMOVED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORECOLUMNMOVED, value); }
        }
        #endregion // BeforeColumnMoved

        #region AfterColumnMoved
        /// <summary>
        /// Occurs after columns are moved via drag and drop.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_AfterColumnMoved")]
        [LocalizedCategory("LC_Behavior")]
        public event AfterColumnMovedEventHandler AfterColumnMoved
        {
            add { this.EventsOptimized.AddHandler(EVENT_AFTERCOLUMNMOVED, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERCOLUMNMOVED, value); }
        }

        #endregion // AfterColumnMoved

        #endregion ColumnsAddendum

        #region RowLayout
        #region BeforeNodeLayoutItemSpanResize
		/// <summary>
		/// Occurs before a <see cref="UltraTreeNodeColumn"/> is resized in the vertical or horizontal span.
        /// </summary>
        /// <remarks>
        /// <para class="body"><see cref="UltraTreeNodeColumn"/> objects can be resized horizontally.
        /// When a column is resized horizontally, <b>ColSpan</b> value is incremented or decremented accordingly.</para>
        /// <para class="body"><see cref="UltraTreeNodeColumn"/> objects can be resized vertically.
        /// When a column is resized vertically, <b>RowSpan</b> value is incremented or decremented accordingly.</para>
        /// <para class="note"><b>Note: </b>You can use the <see cref="Infragistics.Win.UltraWinTree.BeforeNodeLayoutItemSpanResizeEventArgs.Resolve" qualifyHint="false"/>
        /// method to resolve span setting.</para>
        /// </remarks>
        /// <seealso cref="UltraTreeNode.GridBagLayout"/>
        /// <seealso cref="UltraTreeNodeColumn"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.RowLayoutColumnInfo"/>
        /// <seealso cref="UltraTreeColumnSet.RowLayoutLabelStyle"/>
        [LocalizedDescription("LD_UltraTree_E_BeforeNodeLayoutItemSpanResize")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeNodeLayoutItemSpanResizeEventHandler BeforeNodeLayoutItemSpanResize
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORENODELAYOUTITEMSPANRESIZE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORENODELAYOUTITEMSPANRESIZE, value); }
        }
        #endregion // BeforeNodeLayoutItemSpanResize

        #region AfterNodeLayoutItemSpanResize
        /// <summary>
        /// Occurs after a <see cref="UltraTreeNodeColumn"/> has been resized in the vertical or horizontal span.
        /// </summary>
        /// <remarks>
        /// <para class="body"><see cref="UltraTreeNodeColumn"/> objects can be resized horizontally.
        /// When a column is resized horizontally, <b>ColSpan</b> value is incremented or decremented accordingly.</para>
        /// <para class="body"><see cref="UltraTreeNodeColumn"/> objects can be resized vertically.
        /// When a column is resized vertically, <b>RowSpan</b> value is incremented or decremented accordingly.</para>
        /// </remarks>
        /// <seealso cref="UltraTreeNode.GridBagLayout"/>
        /// <seealso cref="UltraTreeNodeColumn"/>
        /// <seealso cref="Infragistics.Win.UltraWinTree.RowLayoutColumnInfo"/>
        /// <seealso cref="UltraTreeColumnSet.RowLayoutLabelStyle"/>
        [LocalizedDescription("LD_UltraTree_E_AfterNodeLayoutItemSpanResize")]
        [LocalizedCategory("LC_Behavior")]
        public event AfterNodeLayoutItemSpanResizeEventHandler AfterNodeLayoutItemSpanResize
        {
            add { this.EventsOptimized.AddHandler(EVENT_AFTERNODELAYOUTITEMSPANRESIZE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERNODELAYOUTITEMSPANRESIZE, value); }
        }
        #endregion // AfterNodeLayoutItemSpanResize
        #endregion RowLayout

        #region RowEditTemplate

        #region BeforeCellActivate
        /// <summary>
        /// Invoked when switching to a new active cell in the <see cref="UltraTree"/>.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_E_BeforeCellActivate")]
        [LocalizedCategory("LC_Behavior")]
        public event BeforeCellActivateEventHandler BeforeCellActivate
        {
            add { this.EventsOptimized.AddHandler(EVENT_BEFORECELLACTIVATE, value); }
            remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORECELLACTIVATE, value); }
        }
        #endregion // BeforeCellActivate
        #endregion //RowEditTemplate
        #endregion Events
    }
}
