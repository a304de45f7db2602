using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Configuration;
using Infragistics.Win.Touch;
using System.Xml.Serialization;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTree control
	/// <summary>
	/// Provides a hierarchical view of nodes with powerful selection features
	/// and full support for multi-column data based nodes.
	/// </summary>
	public partial class UltraTree : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, System.ComponentModel.ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider, Infragistics.Win.UltraWinTree.Design.ITreeDesignInfo, System.Configuration.IPersistComponentSettings, IValidatorClient, IGestureConsumer
	{
        #region Private Members
		/// <summary>
		/// Milliseconds between key presses within which typed characters extend
		/// keyboardSearchString rather than starting a new search; 500 means a pause of half a
		/// second resets the search.
		/// </summary>
		internal int keyboardSearchInterval = 500;						
		private int imagePadding = 3;								
		private int indent = 19;										
		private Scrollbar scrollable = Scrollbar.Default;				
		private bool showLines = true;									
		private bool showRootLines = true;								
		/// <summary>
		/// Color.Empty means no explicit colour, so the connector line colour falls back to a
		/// default.
		/// </summary>
		private Color nodeConnectorColor = Color.Empty;					
		/// <summary>
		/// Color.Empty means no explicit colour, so the expansion indicator colour falls back to a
		/// default.
		/// </summary>
		private Color expansionIndicatorColor = Color.Empty;			
		private bool hideSelection = true;								
		/// <summary>
		/// Default 16 by 16 pixel size for images drawn to the left of node text.
		/// </summary>
		private Size leftImagesSize = new Size(16, 16);					
		/// <summary>
		/// Default 16 by 16 pixel size for images drawn to the right of node text.
		/// </summary>
		private Size rightImagesSize = new Size(16, 16);				
		/// <summary>
		/// Separator placed between node keys or texts when building a full path; a single
		/// backslash, so a node B under A gives A\B.
		/// </summary>
		private string pathSeparator = @"\";
		/// <summary>
		/// Starts true so the vertical scrollbar is computed on first layout.
		/// </summary>
		private bool recalcVScrollbars = true;							
		/// <summary>
		/// Starts true so the horizontal scrollbar is computed on first layout.
		/// </summary>
		private bool recalcHScrollbars = true;							
		private bool allowKeyboardSearch = true;						
		/// <summary>
		/// Accumulated search text for keyboard search; starts empty so the first key press begins
		/// a fresh match.
		/// </summary>
		private string keyboardSearchString = "";						
		/// <summary>
		/// Taken once at construction as the start point for keyboard search timing;
		/// Environment.TickCount wraps after about 24.9 days, so differences against it must be
		/// computed as int subtraction, not compared directly.
		/// </summary>
		private int timerCount = System.Environment.TickCount;			
		private bool allowAutoDragScrolling = true;						
		/// <summary>
		/// Milliseconds the pointer must hover over a collapsed node during a drag before it
		/// expands; 2000 is two seconds.
		/// </summary>
		private int autoDragExpandDelay = 2000;							
		/// <summary>
		/// Color.Empty means no colour is treated as transparent in images.
		/// </summary>
		private Color imageTransparentColor = Color.Empty;
		private int metricsVersion = 1;
		/// <summary>
		/// An empty key is the default state for saved settings.
		/// </summary>
		private string settingsKey = string.Empty;
        #endregion Private Members

        /// <summary>
		/// Initialize a new <see cref="UltraTree"/>.
		/// </summary>
		public UltraTree() : base()
		{
			// A missing licence file raises FileNotFoundException, which is swallowed so the
			// control can still be created; any other exception from validation propagates to the
			// caller.
			try
			{	
				// The validated licence is kept so the IUltraLicensedComponent.License getter can
				// return it; if the cast fails or validation yields another type, license stays
				// null.
				license = System.ComponentModel.LicenseManager.Validate(typeof(UltraTree), this) as Infragistics.Shared.UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
            }	
						
			// Set for custom paint
			//			
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// Set this style bit so OnPaint is called when resizing
			//
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// Set this style bit to indicate the control is selectable
			//
			this.SetStyle(ControlStyles.Selectable, true);

			// Set buffered painting to match VS
			//
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );

			// StandardClick and StandardDoubleClick make the base Control raise Click and
			// DoubleClick from mouse input; turning either off stops those events for node clicks.
			this.SetStyle(ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, true);
			
			// Needed before BackColor may be set to a colour with alpha below 255; without it
			// Windows Forms rejects a transparent back colour.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);

            // A subclass or field initialiser may have filled nodes before this body runs; when
            // the collection is null or empty the top node is left unset rather than reading index
            // 0.
            if (this.nodes != null && this.nodes.Count > 0)
            {
                // The first root node becomes the initial top node, so the first paint starts
                // scrolled to the beginning of the tree.
                this.InternalTopNode = this.nodes[0];
            }
		}

		#region Properties

        #region Obscured Base Properties

		#region Hidden Designer Properties

		#region About

		/// <summary>
		/// dummy About property.
		/// </summary>
		[Shared.LocalizedDescription("LD_UltraTree_P_About")]
		[Shared.LocalizedCategory("LC_Design")]
		[EditorBrowsable( EditorBrowsableState.Never)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		[DesignOnly( true )]
		[ParenthesizePropertyName(true)]
		[ Editor( typeof(Shared.AboutDialogEditor), typeof(UITypeEditor) )]
		public object About
		{
			// Always returns null; the property exists only so the designer can show the About
			// editor, and it is hidden from serialisation.
			get { return null; }
		}

		#endregion About
        
		#endregion Hidden Designer Properties

        #region UltraWinTree UltraTree

        /// <summary>
        /// int.MinValue is a version no real counter will hold at start, so the first comparison
        /// always forces a recalculation.
        /// </summary>
        private int canBeSelectedVersion = int.MinValue;

        private ScrollBounds scrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.Default;

        private Size expansionIndicatorSize = defaultExpansionIndicatorSize;

        /// <summary>
        /// Minus one marks the padding as not set, so a default is used instead of a real zero
        /// padding.
        /// </summary>
        private int expansionIndicatorPadding = -1;

        /// <summary>
        /// Alpha runs 0 to 255; 255 draws expansion indicators fully opaque. It is internal so
        /// drawing code outside this class can read the current fade level.
        /// </summary>
        internal short expansionIndicatorAlpha = 255;

        /// <summary>
        /// The alpha that expansionIndicatorAlpha moves towards; equal values at 255 mean no fade
        /// is in progress.
        /// </summary>
        private short expansionIndicatorAlphaTarget = 255;

        /// <summary>
        /// int.MinValue marks that no horizontal scroll target is pending.
        /// </summary>
        private int horizontalScrollPositionTarget = int.MinValue;

        /// <summary>
        /// Four cached images, indexed in step with cachedBitmapStreams; both arrays must keep the
        /// same length.
        /// </summary>
        private Image[] cachedBitmaps = new Image[4];

        /// <summary>
        /// Streams backing cachedBitmaps by matching index. An Image made from a stream needs that
        /// stream kept open for the image's lifetime.
        /// </summary>
        private System.IO.Stream[] cachedBitmapStreams = new System.IO.Stream[4];

        /// <summary>
        /// Starts at int.MinValue so the first comparison against the current column set version
        /// always differs and triggers a refresh.
        /// </summary>
        private int columnSetVersion = int.MinValue;

        private UpdateMode updateMode = UpdateMode.OnActiveNodeChangeOrLostFocus;

        #endregion UltraWinTree UltraTree
        #endregion Obscured Base Properties

		#region License

		/// <summary>
		/// Returns the license validated for this control.
		/// </summary>
		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get { return license; }
		}

		#endregion License

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the handler used to receive property change notifications from sub objects.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created lazily once and reused, so the same delegate instance is handed out on
				// every call; removing a subscription needs that same instance.
				if ( subObjectPropChangeHandler == null )
					subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return subObjectPropChangeHandler;
			}
		}

		#endregion SubObjectPropChangeHandler

		#endregion Properties

        #region Events

        #region BeforeCellDeactivate
        /// <summary>
		/// Occurs before the active cell is deactivated. This event is cancelable.
		/// </summary>
		[Shared.LocalizedDescription("LD_UltraTree_E_BeforeCellDeactivate")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event BeforeCellDeactivateEventHandler BeforeCellDeactivate
		{
			// Handlers live in EventsOptimized under a key rather than in a delegate field per
			// event, so a control with many events pays only for those actually subscribed.
			add { EventsOptimized.AddHandler(EVENT_BEFORECELLDEACTIVATE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_BEFORECELLDEACTIVATE, value);}
		}
		#endregion BeforeCellDeactivate

		#region AfterCellActivate
		/// <summary>
		/// Occurs after a cell becomes active.
		/// </summary>
		[Shared.LocalizedDescription("LD_UltraTree_E_AfterCellActivate")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event System.EventHandler AfterCellActivate
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERCELLACTIVATE, value); }
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERCELLACTIVATE, value); }
		}
		#endregion AfterCellActivate

		#region BeforeCellEnterEditMode
		/// <summary>
		/// Occurs before the active cell enters edit mode. This event is cancelable.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_BeforeCellEnterEditMode")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event BeforeCellEnterEditModeEventHandler BeforeCellEnterEditMode
		{
			add { EventsOptimized.AddHandler(EVENT_BEFORECELLENTEREDITMODE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_BEFORECELLENTEREDITMODE, value);}
		}
		#endregion BeforeCellEnterEditMode

		#region AfterCellEnterEditMode
		/// <summary>
		/// Occurs after the active cell goes into edit mode.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_AfterCellEnterEditMode")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event AfterCellEnterEditModeEventHandler AfterCellEnterEditMode
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERCELLENTEREDITMODE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERCELLENTEREDITMODE, value);}
		}
		#endregion AfterCellEnterEditMode

		#region BeforeCellExitEditMode
		/// <summary>
		/// Occurs before the active cell exits edit mode. This event is cancelable.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_BeforeCellExitEditMode")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event BeforeCellExitEditModeEventHandler BeforeCellExitEditMode
		{
			add { EventsOptimized.AddHandler(EVENT_BEFORECELLEXITEDITMODE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_BEFORECELLEXITEDITMODE, value);}
		}
		#endregion BeforeCellExitEditMode

		#region AfterCellExitEditMode
		/// <summary>
		/// Occurs after the active cell exits edit mode.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_AfterCellExitEditMode")]
		[Shared.LocalizedCategory("LC_Behavior")]
		public event AfterCellExitEditModeEventHandler AfterCellExitEditMode
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERCELLEXITEDITMODE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERCELLEXITEDITMODE, value);}
		}
		#endregion AfterCellExitEditMode

		#region CellValueChanged
		/// <summary>
		/// Occurs when the cell's value is changed.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_CellValueChanged")]
		[Shared.LocalizedCategory("LC_Data")]
		public event CellValueChangedEventHandler CellValueChanged
		{
			add { EventsOptimized.AddHandler(EVENT_CELLVALUECHANGED, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_CELLVALUECHANGED, value);}
		}
		#endregion CellValueChanged

		#region DataError
		/// <summary>
		/// Occurs when an error occurs while updating the control's value.  This event is cancelable.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_DataError")]
		[Shared.LocalizedCategory("LC_Data")]
		public event DataErrorEventHandler DataError
		{
			add { this.EventsOptimized.AddHandler(EVENT_DATAERROR, value);}
			remove { this.EventsOptimized.RemoveHandler(EVENT_DATAERROR, value);}
		}
		#endregion DataError

		#region CellValidationError
		/// <summary>
		/// Occurs when validation of a cell's value fails. This event is cancelable.
		/// </summary>
		[Shared.LocalizedDescription("LD_E_UltraTree_CellValidationError")]
		[Shared.LocalizedCategory("LC_Data")]
		public event CellValidationErrorEventHandler CellValidationError
		{
			add { EventsOptimized.AddHandler(EVENT_CELLVALIDATIONERROR, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_CELLVALIDATIONERROR, value);}
		}
		#endregion CellValidationError

		#region BeforeNodeUpdate
		/// <summary>
		/// Occurs just before an <see cref="UltraTreeNode"/>'s changes are saved.		
		/// Cancelable.
		/// </summary>
		/// <seealso cref="BeforeNodeUpdateEventHandler"/>
		/// <seealso cref="UltraTreeNode"/>
		[Shared.LocalizedDescription("LD_E_UltraTree_BeforeNodeUpdate")]
		[Shared.LocalizedCategory("LC_Data")]
		public event BeforeNodeUpdateEventHandler BeforeNodeUpdate
		{
			add { EventsOptimized.AddHandler(EVENT_BEFORENODEUPDATE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_BEFORENODEUPDATE, value);}
		}
		#endregion BeforeNodeUpdate

		#region AfterNodeUpdate
		/// <summary>
		/// Occurs just after an <see cref="UltraTreeNode"/>'s changes are saved.
		/// </summary>
        /// <seealso cref="AfterNodeUpdateEventHandler"/>
		/// <seealso cref="UltraTreeNode"/>
		[Shared.LocalizedDescription("LD_E_UltraTree_AfterNodeUpdate")]
		[Shared.LocalizedCategory("LC_Data")]
		public event AfterNodeUpdateEventHandler AfterNodeUpdate
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERNODEUPDATE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERNODEUPDATE, value);}
		}
		#endregion AfterNodeUpdate

		#region BeforeNodeCancelUpdate

		/// <summary>
		/// Occurs when an <see cref="UltraTreeNode"/>'s changes are being canceled.  This event is cancelable.
		/// </summary>
		/// <seealso cref="BeforeNodeCancelUpdateEventHandler"/>
		/// <seealso cref="UltraTreeNode"/>
		[Shared.LocalizedDescription("LD_E_UltraTree_BeforeNodeUpdate")]
		[Shared.LocalizedCategory("LC_Data")]
		public event BeforeNodeCancelUpdateEventHandler BeforeNodeCancelUpdate
		{
			add { EventsOptimized.AddHandler(EVENT_BEFORENODECANCELUPDATE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_BEFORENODECANCELUPDATE, value);}
		}
		#endregion BeforeNodeCancelUpdate

		#region AfterNodeCancelUpdate

		/// <summary>
		/// Occurs just after an <see cref="UltraTreeNode"/>'s changes have been canceled.
		/// </summary>
		/// <seealso cref="AfterNodeCancelUpdateEventHandler"/>
		/// <seealso cref="UltraTreeNode"/>
		[Shared.LocalizedDescription("LD_E_UltraTree_AfterNodeCancelUpdate")]
		[Shared.LocalizedCategory("LC_Data")]
		public event AfterNodeCancelUpdateEventHandler AfterNodeCancelUpdate
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERNODECANCELUPDATE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERNODECANCELUPDATE, value);}
		}
		#endregion AfterNodeCancelUpdate

		#region AfterCheckSynchronizationComplete

		/// <summary>
        /// This event is raised once the control has completed the initial synchronization between the node's check state and the check state of the nodes related in some way.
		/// </summary>
		[Shared.LocalizedDescription("LD_UltraTree_E_AfterCheckSynchronizationComplete")]
		public event EventHandler<AfterCheckSynchronizationCompleteEventArgs> AfterCheckSynchronizationComplete
		{
			add { EventsOptimized.AddHandler(EVENT_AFTERCHECKSYNCHRONIZATIONCOMPLETE, value);}
			remove { EventsOptimized.RemoveHandler(EVENT_AFTERCHECKSYNCHRONIZATIONCOMPLETE, value);}
		}
		#endregion AfterCheckSynchronizationComplete

		#endregion Events

		#region CellBehavior

		#region OnBeforeCellActivate
		/// <summary>
		/// Fired prior to a cell activating.
		/// </summary>
		/// <param name="e">A BeforeCellActivateEventArgs that contains the event data.</param>
		/// <seealso cref="BeforeCellActivateEventArgs"/>
		/// <seealso cref="BeforeCellActivateEventHandler"/>   
		protected virtual void OnBeforeCellActivate( BeforeCellActivateEventArgs e )
		{
			// Handlers are read from the shared list at raise time, so one added or removed during
			// an earlier event takes effect on the next raise; a null entry means no subscribers.
			BeforeCellActivateEventHandler beforeCellActivateHandler = (BeforeCellActivateEventHandler)EventsOptimized[EVENT_BEFORECELLACTIVATE];
			if ( beforeCellActivateHandler != null )
				beforeCellActivateHandler( this, e );
		}
		#endregion OnBeforeCellActivate

		#region OnBeforeCellDeactivate
		/// <summary>
		/// Invoked just before a cell has been deactivated.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <seealso cref="OnAfterCellActivate"/>
		protected virtual void OnBeforeCellDeactivate( BeforeCellDeactivateEventArgs e )
		{
			BeforeCellDeactivateEventHandler beforeCellDeactivateHandler = (BeforeCellDeactivateEventHandler)EventsOptimized[EVENT_BEFORECELLDEACTIVATE];
			if ( beforeCellDeactivateHandler != null )
				beforeCellDeactivateHandler( this, e );
		}
		#endregion OnBeforeCellDeactivate

		#region OnAfterCellActivate
		/// <summary>
		/// Fired after a cell has been activated.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <seealso cref="OnBeforeCellDeactivate"/>
		protected virtual void OnAfterCellActivate( EventArgs e )
		{
			EventHandler afterCellActivateHandler = (EventHandler)EventsOptimized[EVENT_AFTERCELLACTIVATE];
			if ( afterCellActivateHandler != null )
				afterCellActivateHandler( this, e );
		}

		#endregion OnAfterCellActivate

		#region OnBeforeCellEnterEditMode
		/// <summary>
		/// Fired prior to a cell entering edit mode.
		/// </summary>
		/// <param name="e">A <see cref="BeforeCellEnterEditModeEventArgs"/> that contains the event data.</param>
		/// <seealso cref="BeforeCellEnterEditModeEventArgs"/>
		/// <seealso cref="BeforeCellEnterEditModeEventHandler"/>   
		protected virtual void OnBeforeCellEnterEditMode( BeforeCellEnterEditModeEventArgs e )
		{
			BeforeCellEnterEditModeEventHandler beforeCellEnterEditModeHandler = (BeforeCellEnterEditModeEventHandler)EventsOptimized[EVENT_BEFORECELLENTEREDITMODE];
			if ( beforeCellEnterEditModeHandler != null )
				beforeCellEnterEditModeHandler( this, e );
		}
		#endregion OnBeforeCellEnterEditMode

		#region OnAfterCellEnterEditMode
		/// <summary>
		/// Fired after a cell has entered edit mode.
		/// </summary>
		/// <param name="e">A <see cref="AfterCellEnterEditModeEventArgs"/> that contains the event data.</param>
		/// <seealso cref="AfterCellEnterEditModeEventArgs"/>
		/// <seealso cref="AfterCellEnterEditModeEventHandler"/>   
		protected virtual void OnAfterCellEnterEditMode( AfterCellEnterEditModeEventArgs e )
		{
			AfterCellEnterEditModeEventHandler afterCellEnterEditModeHandler = (AfterCellEnterEditModeEventHandler)EventsOptimized[EVENT_AFTERCELLENTEREDITMODE];
			if ( afterCellEnterEditModeHandler != null )
				afterCellEnterEditModeHandler( this, e );
		}
		#endregion OnAfterCellEnterEditMode

		#region OnBeforeCellExitEditMode
		/// <summary>
		/// Fired prior to a cell exiting edit mode.
		/// </summary>
		/// <param name="e">A <see cref="BeforeCellExitEditModeEventArgs"/> that contains the event data.</param>
		/// <seealso cref="BeforeCellExitEditModeEventArgs"/>
		/// <seealso cref="BeforeCellExitEditModeEventHandler"/>   
		protected virtual void OnBeforeCellExitEditMode( BeforeCellExitEditModeEventArgs e )
		{
			BeforeCellExitEditModeEventHandler beforeCellExitEditModeHandler = (BeforeCellExitEditModeEventHandler)EventsOptimized[EVENT_BEFORECELLEXITEDITMODE];
			if ( beforeCellExitEditModeHandler != null )
				beforeCellExitEditModeHandler( this, e );
		}
		#endregion OnBeforeCellExitEditMode

		#region OnAfterCellExitEditMode
		/// <summary>
		/// Fired after a cell has exited edit mode.
		/// </summary>
		/// <param name="e">A <see cref="AfterCellExitEditModeEventArgs"/> that contains the event data.</param>
		/// <seealso cref="AfterCellExitEditModeEventArgs"/>
		/// <seealso cref="AfterCellExitEditModeEventHandler"/>   
		protected virtual void OnAfterCellExitEditMode( AfterCellExitEditModeEventArgs e )
		{
			AfterCellExitEditModeEventHandler afterCellExitEditModeHandler = (AfterCellExitEditModeEventHandler)EventsOptimized[EVENT_AFTERCELLEXITEDITMODE];
			if ( afterCellExitEditModeHandler != null )
				afterCellExitEditModeHandler( this, e );
		}
		#endregion OnAfterCellExitEditMode

		#region OnCellValueChanged
		/// <summary>
		/// Invoked just after the value of a cell has changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnCellValueChanged(CellValueChangedEventArgs e)
		{
			CellValueChangedEventHandler cellValueChangedHandler = (CellValueChangedEventHandler)EventsOptimized[EVENT_CELLVALUECHANGED];
			if ( cellValueChangedHandler != null )
				cellValueChangedHandler( this, e );
		}

		#endregion OnCellValueChanged

		#region OnDataError
		/// <summary>
		/// Invoked when an error occurs while updating the control's value.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnDataError(DataErrorEventArgs e)
		{
			DataErrorEventHandler dataErrorHandler = (DataErrorEventHandler)EventsOptimized[EVENT_DATAERROR];
			if ( dataErrorHandler != null )
				dataErrorHandler( this, e );
		}
		#endregion OnDataError

		#region OnCellValidationError

		/// <summary>
		/// Fired when a cell fails to validate its value.  Cancelable.
		/// </summary>
		/// <param name="e">A <see cref="CellValidationErrorEventArgs"/> that contains the event data.</param>
		protected virtual void OnCellValidationError(CellValidationErrorEventArgs e)
		{
			CellValidationErrorEventHandler errorHandler = (CellValidationErrorEventHandler)EventsOptimized[EVENT_CELLVALIDATIONERROR];
			if ( errorHandler != null )
				errorHandler( this, e );
		}
		#endregion OnCellValidationError
		#endregion CellBehavior

		#region OnBeforeNodeUpdate & AfterNodeUpdate
		/// <summary>
		/// Invoked just before node's changes are saved.  Cancelable.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeNodeUpdate (CancelableNodeEventArgs e)
		{
			// Handlers may set Cancel on the arguments; the caller reads that flag after this
			// returns to decide whether the save goes ahead.
			BeforeNodeUpdateEventHandler handler = (BeforeNodeUpdateEventHandler)EventsOptimized[EVENT_BEFORENODEUPDATE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after a node's changes are saved.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterNodeUpdate ( NodeEventArgs e )
		{
			AfterNodeUpdateEventHandler handler = (AfterNodeUpdateEventHandler)EventsOptimized[EVENT_AFTERNODEUPDATE];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnBeforeNodeUpdate & AfterNodeUpdate

		#region OnBeforeNodeCancelUpdate & AfterNodeCancelUpdate
		/// <summary>
		/// Invoked just before a node's changes are canceled.  Cancelable.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeNodeCancelUpdate (CancelableNodeEventArgs e)
		{
			// Handlers may set Cancel on the arguments; the caller checks it after this returns
			// before discarding the node's changes.
			BeforeNodeCancelUpdateEventHandler handler = (BeforeNodeCancelUpdateEventHandler)EventsOptimized[EVENT_BEFORENODECANCELUPDATE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after a node's changes are canceled.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterNodeCancelUpdate (NodeEventArgs e)
		{
			AfterNodeCancelUpdateEventHandler handler = (AfterNodeCancelUpdateEventHandler)EventsOptimized[EVENT_AFTERNODECANCELUPDATE];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnBeforeNodeCancelUpdate & AfterNodeCancelUpdate

		#region OnAfterCheckSynchronizationComplete

		/// <summary>
		/// Notifies the <see cref="UltraTree"/> that it has completed the synchronization between the node's check state and the check state of the nodes related in some way.
		/// </summary>
		/// <param name="e">A <see cref="AfterCheckSynchronizationCompleteEventArgs"/> object containing event data</param>
		protected virtual void OnAfterCheckSynchronizationComplete( AfterCheckSynchronizationCompleteEventArgs e )
		{
			// The cast must match the type stored when the handler was added; a different delegate
			// type under this key would throw InvalidCastException here.
			EventHandler<AfterCheckSynchronizationCompleteEventArgs> handler = (EventHandler<AfterCheckSynchronizationCompleteEventArgs>)EventsOptimized[EVENT_AFTERCHECKSYNCHRONIZATIONCOMPLETE];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnAfterCheckSynchronizationComplete

		#region OnActivate Check,Collapsed,Expand, LabelEdit, Select

        /// <summary>
        /// Invoked just after a node has become the <see cref="UltraTree.ActiveNode"/>.
        /// </summary>
        /// <param name="e">A <see cref="NodeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterActivate ( NodeEventArgs e )
		{
			AfterNodeChangedEventHandler handler = (AfterNodeChangedEventHandler)EventsOptimized[EVENT_AFTERACTIVATE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after checkstate of the supplied TreeNode, e.Node, has changed.
		/// </summary>
		/// <param name="e">A <see cref="NodeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterCheck ( NodeEventArgs e )
		{
			AfterNodeChangedEventHandler handler = (AfterNodeChangedEventHandler)EventsOptimized[EVENT_AFTERCHECK];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been Collapsed.
		/// </summary>
		/// <param name="e">A <see cref="NodeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterCollapse ( NodeEventArgs e )
		{
			AfterNodeChangedEventHandler handler = (AfterNodeChangedEventHandler)EventsOptimized[EVENT_AFTERCOLLAPSE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been Expanded.
		/// </summary>
		/// <param name="e">A <see cref="NodeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterExpand ( NodeEventArgs e )
		{
			AfterNodeChangedEventHandler handler = (AfterNodeChangedEventHandler)EventsOptimized[EVENT_AFTEREXPAND];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the Text of the supplied TreeNode, e.Node, has been edited by the user.
		/// </summary>
		/// <param name="e">A <see cref="NodeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterLabelEdit ( NodeEventArgs e )
		{
			AfterNodeChangedEventHandler handler = (AfterNodeChangedEventHandler)EventsOptimized[EVENT_AFTERLABELEDIT];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been Deleted by the Remove method, etc.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected virtual void OnAfterDelete(EventArgs e)
		{
			// Raised after removal, so handlers cannot cancel the delete.
			ChangedEventHandler handler = (ChangedEventHandler)EventsOptimized[EVENT_AFTERDELETE];
			if ( handler != null )
				handler( this, e );
		}

        /// <summary>
        /// Invoked before a node becomes the active node.
        /// </summary>
        /// <param name="e">A <see cref="CancelableNodeEventArgs"/> that contains the event data.</param>
        protected virtual void OnBeforeActivate(CancelableNodeEventArgs e)
        {
            BeforeNodeChangedEventHandler handler = (BeforeNodeChangedEventHandler)EventsOptimized[EVENT_BEFOREACTIVATE];

            if (handler != null)
                handler(this, e);
        }

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, has its selection changed.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeSelect (BeforeSelectEventArgs e)
		{
			BeforeNodeSelectEventHandler handler = (BeforeNodeSelectEventHandler)EventsOptimized[EVENT_BEFORESELECT];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, has its Check state changed.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeCheck (BeforeCheckEventArgs e)
		{
			BeforeCheckEventHandler handler = (BeforeCheckEventHandler)EventsOptimized[EVENT_BEFORECHECK];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be Deleted by the Remove method, etc.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeDelete(BeforeNodesDeletedEventArgs e)
		{
			// Handlers may cancel through the arguments; the caller decides from that flag whether
			// the nodes are removed.
			BeforeNodeDeleteChangedEventHandler handler = (BeforeNodeDeleteChangedEventHandler)EventsOptimized[EVENT_BEFOREDELETE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be Collapsed.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeCollapse (CancelableNodeEventArgs e)
		{
			BeforeNodeChangedEventHandler handler = (BeforeNodeChangedEventHandler)EventsOptimized[EVENT_BEFORECOLLAPSE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be Expanded.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeExpand (CancelableNodeEventArgs e)
		{
			BeforeNodeChangedEventHandler handler = (BeforeNodeChangedEventHandler)EventsOptimized[EVENT_BEFOREEXPAND];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the user is about to edit the Text of the supplied TreeNode, e.Node.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeLabelEdit (CancelableNodeEventArgs e)
		{
			BeforeNodeChangedEventHandler handler = (BeforeNodeChangedEventHandler)EventsOptimized[EVENT_BEFORELABELEDIT];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be pasted (copied or cutted).
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforePaste(BeforePasteEventArgs e)
		{
			BeforePasteEventHandler handler = (BeforePasteEventHandler)EventsOptimized[EVENT_BEFOREPASTE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be cutted.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeCut(BeforeCutEventArgs e)
		{
			BeforeCutEventHandler handler = (BeforeCutEventHandler)EventsOptimized[EVENT_BEFORECUT];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just before the supplied TreeNode, e.Node, is about to be copied.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeCopy(BeforeCopyEventArgs e)
		{
			BeforeCopyEventHandler handler = (BeforeCopyEventHandler)EventsOptimized[EVENT_BEFORECOPY];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been pasted (copied or cutted).
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected virtual void OnAfterPaste(AfterPasteEventArgs e)
		{
			AfterPasteEventHandler handler = (AfterPasteEventHandler)EventsOptimized[EVENT_AFTERPASTE];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just when an error occurs while pasting nodes.
		/// </summary>
		/// <param name="e">A <see cref="PasteErrorEventArgs"/> containing the event data.</param>
		protected virtual void OnPasteError(PasteErrorEventArgs e)
		{
			PasteErrorEventHandler handler = (PasteErrorEventHandler)EventsOptimized[EVENT_PASTEERROR];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been cutted.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected virtual void OnAfterCut(AfterCutEventArgs e)
		{
			AfterCutEventHandler handler = (AfterCutEventHandler)EventsOptimized[EVENT_AFTERCUT];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been copied.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected virtual void OnAfterCopy(AfterCopyEventArgs e)
		{
			AfterCopyEventHandler handler = (AfterCopyEventHandler)EventsOptimized[EVENT_AFTERCOPY];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Invoked just after the supplied TreeNode, e.Node, has been selected.
		/// </summary>
		/// <param name="e">A <see cref="SelectEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterSelect (SelectEventArgs e)
		{
			AfterNodeSelectEventHandler handler = (AfterNodeSelectEventHandler)EventsOptimized[EVENT_AFTERSELECT];
			if ( handler != null )
				handler( this, e );

            // Handlers run before this check, so they always see the event even when nothing new
            // was selected; an empty NewSelections only skips the redraw work below.
            if (e.NewSelections.Count == 0)
                return;
            
            bool dirty = false;

            // If the node has a selected look set, the selection change changes
            // the look of the tree so we need to redraw the whole tree.
            //
            foreach ( UltraTreeNode node in e.NewSelections )
            {
                // Only nodes with their own selected appearance change size or look on selection,
                // so only they force a re-measure. Assigning dirty and RecalcSize together keeps
                // the two flags in step for such a node.
                if ( node.HasSelectedNodeAppearance )
                    dirty = node.RecalcSize = true;
            }

            // UIElement can be null before the control has built its element tree, so dirtying is
            // skipped then; the node RecalcSize flags stay set and are applied on the next layout.
            if ( dirty && this.UIElement != null ) 
				this.UIElement.DirtyChildElements( );		
		}

		/// <summary>
		/// Invoked when the user starts dragging a selection.
		/// </summary>
		protected virtual void OnSelectionDragStart()
		{
			// A new empty EventArgs is built on each raise, even when there are no subscribers to
			// receive it.
			EventHandler selectionDragHandler = (EventHandler)EventsOptimized[EVENT_SELECTIONDRAGSTART];
			if ( selectionDragHandler != null )
				selectionDragHandler( this, new EventArgs() );
		}

		/// <summary>
		/// Invoked so a client can validate or override the new Label of the supplied TreeNode, e.Node.
		/// </summary>
		/// <param name="e">A ValidateLabelEditEventArgs containing info about the event.</param>
		protected virtual void OnValidateLabelEdit(ValidateLabelEditEventArgs e)
		{
			// Handlers may change or reject the new label through the arguments; the caller reads
			// the result after this returns.
			ValidateLabelEditEventHandler valLabelEditHandler = (ValidateLabelEditEventHandler)EventsOptimized[EVENT_VALIDATELABELEDIT];

			if ( valLabelEditHandler != null )
				valLabelEditHandler( this, e );
		}

		#endregion OnActivate

		#region OnScrollers

		#region OnScroll
		/// <summary>
		/// Fired when the control is scrolled
		/// </summary>
		/// <param name="e">Event args</param>
		protected virtual void OnScroll( TreeScrollEventArgs e )
		{
			TreeScrollEventHandler handler = (TreeScrollEventHandler)EventsOptimized[EVENT_SCROLL];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnScroll

		#endregion OnScrollers

		#region OnColumnSets
		/// <summary>
		/// Invoked just before the sorting of the visible component TreeNodes has changed.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		/// <seealso cref="BeforeSortChangeEventArgs"/>
		/// <seealso cref="OnAfterSortChange"/>
		protected virtual void OnBeforeSortChange( BeforeSortChangeEventArgs e )
		{
			// Handlers may cancel the sort change through the arguments; the caller checks this
			// before applying the new sort.
			BeforeSortChangeEventHandler beforeSortChangeHandler = (BeforeSortChangeEventHandler)EventsOptimized[EVENT_BEFORESORTCHANGE];
		
			if (beforeSortChangeHandler != null) 
				beforeSortChangeHandler(this, e);
		}

		/// <summary>
		/// Invoked after the sorting of the visible component TreeNodes has changed.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		/// <seealso cref="AfterSortChangeEventArgs"/>
		/// <seealso cref="OnBeforeSortChange"/>
		protected virtual void OnAfterSortChange( AfterSortChangeEventArgs e )
		{
			AfterSortChangeEventHandler afterSortChangeHandler = (AfterSortChangeEventHandler)EventsOptimized[EVENT_AFTERSORTCHANGE];
		
			if (afterSortChangeHandler != null) 
				afterSortChangeHandler(this, e);
		}

		/// <summary>
		/// Invoked before the Resizing of the supplied node's <see cref="UltraTreeNodeLayoutItem"/>.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeNodeLayoutItemResize( BeforeNodeLayoutItemResizeEventArgs e )
		{
			// Handlers may cancel or adjust the resize through the arguments before it is applied.
			BeforeNodeLayoutItemResizeEventHandler beforeNodeResizeHandler = (BeforeNodeLayoutItemResizeEventHandler)EventsOptimized[EVENT_BEFORENODELAYOUTITEMRESIZE];

			if ( beforeNodeResizeHandler != null )
				beforeNodeResizeHandler( this, e );
		}

		/// <summary>
		/// Invoked after the Resizing of the supplied node's <see cref="UltraTreeNodeLayoutItem"/>.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> containing the event data.</param>
		protected virtual void OnAfterNodeLayoutItemResize( AfterNodeLayoutItemResizeEventArgs e )
		{
			AfterNodeLayoutItemResizeEventHandler afterNodeResizeHandler = (AfterNodeLayoutItemResizeEventHandler)EventsOptimized[EVENT_AFTERNODELAYOUTITEMRESIZE];

			if ( afterNodeResizeHandler != null )
				afterNodeResizeHandler( this, e );
		}

        #region OnInitializeDataNode

        /// <summary>
        /// Invoked when a node is added to the <see cref="DataNodesCollection"/>.
        /// </summary>
        /// <param name="e">Event data.</param>
		protected virtual void OnInitializeDataNode( InitializeDataNodeEventArgs e )
        {
			// Raised for each node added to the data nodes collection, so handlers run once per
			// node and cost scales with row count.
			InitializeDataNodeEventHandler handler = (InitializeDataNodeEventHandler)EventsOptimized[EVENT_INITIALIZEDATANODE];
            if ( handler != null )
				handler( this, e );
		}
        #endregion OnInitializeDataNode

        #region OnBeforeDataNodesCollectionPopulated

        /// <summary>
        /// Invoked just before a <see cref="DataNodesCollection"/> is populated.
        /// </summary>
        /// <param name="e">Event data.</param>
        /// <remarks>
        /// <seealso cref="BeforeDataNodesCollectionPopulatedEventArgs"/>
        /// <seealso cref="BeforeDataNodesCollectionPopulatedEventHandler"/>
        /// <seealso cref="OnAfterDataNodesCollectionPopulated"/>
        /// </remarks>
		protected virtual void OnBeforeDataNodesCollectionPopulated( BeforeDataNodesCollectionPopulatedEventArgs e )
		{
			// Paired with OnAfterDataNodesCollectionPopulated; handlers can prepare state here
			// that the after event relies on.
			BeforeDataNodesCollectionPopulatedEventHandler handler = (BeforeDataNodesCollectionPopulatedEventHandler)EventsOptimized[EVENT_BEFORENODESCOLLECTIONPOPULATED];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnBeforeDataNodesCollectionPopulated

		#region OnAfterDataNodesCollectionPopulated

		/// <summary>
		/// Invoked just after a <see cref="DataNodesCollection"/> is populated.
		/// </summary>
		/// <param name="e">Event data.</param>
		/// <remarks>
		/// <seealso cref="AfterDataNodesCollectionPopulatedEventArgs"/>
		/// <seealso cref="AfterDataNodesCollectionPopulatedEventHandler"/>
		/// <seealso cref="OnBeforeDataNodesCollectionPopulated"/>
		/// </remarks>
		protected virtual void OnAfterDataNodesCollectionPopulated( AfterDataNodesCollectionPopulatedEventArgs e )
		{
			AfterDataNodesCollectionPopulatedEventHandler handler = (AfterDataNodesCollectionPopulatedEventHandler)EventsOptimized[EVENT_AFTERNODESCOLLECTIONPOPULATED];
			if ( handler != null )
				handler( this, e );
		}
		#endregion OnAfterDataNodesCollectionPopulated

		#region OnColumnSetGenerated
		/// <summary>
		/// Invoked just after a TreeNode's Override's ColumnSet has been generated.
		/// </summary>
		/// <param name="e">A <see cref="ColumnSetGeneratedEventArgs"/> containing the event data.</param>
		protected virtual void OnColumnSetGenerated( ColumnSetGeneratedEventArgs e )
		{
			ColumnSetGeneratedEventHandler colSetGeneratedHandler = (ColumnSetGeneratedEventHandler)EventsOptimized[EVENT_COLUMNSETGENERATED];
			if ( colSetGeneratedHandler != null )
				colSetGeneratedHandler( this, e );
		}
		#endregion OnColumnSetGenerated

		#region OnBeforeDataSourceChanged
		/// <summary>
		/// Internal and not virtual, so only code in this assembly raises it and subclasses cannot
		/// intercept it, unlike the protected virtual raisers.
		/// </summary>
		internal void OnBeforeDataSourceChanged( Design.DataSourceEventArgs e )
		{
			Design.DataSourceEventHandler handler = (Design.DataSourceEventHandler)this.EventsOptimized[EVENT_BEFOREDATASOURCECHANGED];
			if ( handler != null )
			{
				handler(this, e);
			}
		}
		#endregion OnBeforeDataSourceChanged

		#region OnBeforeColumnMoved

		/// <summary>
		/// Invoked prior to moving a column
		/// </summary>
		/// <param name="e">A <see cref="BeforeColumnMovedEventArgs"/> containing the event data.</param>
		/// <seealso cref="BeforeColumnMovedEventArgs"/>
		/// <seealso cref="BeforeColumnMovedEventHandler"/>
		/// <seealso cref="OnAfterColumnMoved"/>
		protected virtual void OnBeforeColumnMoved( BeforeColumnMovedEventArgs e )
		{
			// Handlers may cancel the move through the arguments; the caller checks this before
			// moving the column.
			BeforeColumnMovedEventHandler handler = (BeforeColumnMovedEventHandler)EventsOptimized[EVENT_BEFORECOLUMNMOVED];
			if ( handler != null )
				handler( this, e );
		}

		#endregion OnBeforeColumnMoved

		#region OnAfterColumnMoved

		/// <summary>
		/// Invoked after a column has been moved
		/// </summary>
		/// <param name="e">A <see cref="AfterColumnMovedEventArgs"/> containing the event data.</param>
		/// <seealso cref="AfterColumnMovedEventArgs"/>
		/// <seealso cref="AfterColumnMovedEventHandler"/>
		/// <seealso cref="OnBeforeColumnMoved"/>
		protected virtual void OnAfterColumnMoved( AfterColumnMovedEventArgs e )
		{
			AfterColumnMovedEventHandler handler = (AfterColumnMovedEventHandler)EventsOptimized[EVENT_AFTERCOLUMNMOVED];
			if ( handler != null )
				handler( this, e );
		}

		#endregion OnAfterColumnMoved

		#region OnBeforeNodeLayoutItemSpanResize
		/// <summary>
		/// Invoked before the span resizing of the supplied node's <see cref="UltraTreeNodeLayoutItem"/>.
		/// </summary>
		/// <param name="e">A <see cref="BeforeNodeLayoutItemSpanResizeEventArgs"/> containing the event data.</param>
		protected virtual void OnBeforeNodeLayoutItemSpanResize( BeforeNodeLayoutItemSpanResizeEventArgs e )
		{
			BeforeNodeLayoutItemSpanResizeEventHandler beforeNodeResizeHandler = (BeforeNodeLayoutItemSpanResizeEventHandler)EventsOptimized[EVENT_BEFORENODELAYOUTITEMSPANRESIZE];
			if ( beforeNodeResizeHandler != null )
				beforeNodeResizeHandler( this, e );
		}
		#endregion OnBeforeNodeLayoutItemSpanResize

		#region OnAfterNodeLayoutItemSpanResize
		/// <summary>
		/// Invoked after the span resizing of the supplied node's <see cref="UltraTreeNodeLayoutItem"/>.
		/// </summary>
		/// <param name="e">A <see cref="AfterNodeLayoutItemSpanResizeEventArgs"/> containing the event data.</param>
		protected virtual void OnAfterNodeLayoutItemSpanResize( AfterNodeLayoutItemSpanResizeEventArgs e )
		{
			AfterNodeLayoutItemSpanResizeEventHandler afterNodeResizeHandler = (AfterNodeLayoutItemSpanResizeEventHandler)EventsOptimized[EVENT_AFTERNODELAYOUTITEMSPANRESIZE];
			if ( afterNodeResizeHandler != null )
				afterNodeResizeHandler( this, e );
		}
		#endregion OnAfterNodeLayoutItemSpanResize

		#endregion OnColumnSets
    }
	#endregion UltraTree control
}
