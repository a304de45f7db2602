using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
	public abstract class ControlUIElementBase : UIElement
	{
		private IInkProvider inkProvider;

		#region Member Variables

		private int inkProviderListVersion = -1;
		private const int ToolTipHideDelay = 200;
		internal const int TransitionInterval = 50;
		private int mouseHoverDelay = -1;
		private int cachedControlEnabled = -1;
		private Nullable<Boolean> areTouchMetricsEnabledCache;

		private Control control;
		private IUltraControl ultraControl;
		private ISelectionStrategy strategyWithCapture;
		private UIElement elementWithCapture;
		private UIElement lastElementWithFocus;
		private UIElement lastElementEntered;
		private WeakReference lastElementThatWantedHover;
		private Cursor captureCursor;
		private bool elementsChanged;
		private bool clickPending;
		private bool ignoreNextClick;
		private bool eventsHooked;
		private bool mouseHoverFired;
		private bool mouseHoverReceived;
		private bool mouseLeft;
		private Point mouseDownPt;
		private bool inElementEntered;
		private bool lastMouseDownInAdjustableArea;
		private WeakReference lastMouseDownFiredOnElement;
		private System.Windows.Forms.Timer hoverTimer;
		private int syncMouseEnterSuspendedCount;
		private ControlUIElementBase.MouseEventManager mouseEventMgr;
		private Dictionary<UIElement, TransitionInfo> transitionTable;
		private bool isInvalidatingForTransition;
		private System.Windows.Forms.Timer transitionTimer;
		private UIElement tempElementEntered;
		private ProcessEvent eventsToProcess;
		private bool inMouseMove;
		private UIElement tempElementPreviouslyEntered;
		private int drawingVersion;
		private int verifyChildElementsVersion;
		private bool rectangleIsScaledDown;
		private Queue<RecordedMouseEvent> recordedMouseEvents;
		private System.Windows.Forms.Timer doubleClickTimer;
		private bool isProcessingDeferredMouseEvents;
		private bool isQueueingMouseEvents;
		private Point? queuedMouseEventOrigin;
		private Point currentMousePosition = MousePositionNotStored;
		private Point lastMouseMovePoint = UnsetPoint;
		private float zoomFactor = 1f;

		#endregion // Member Variables

		#region ThreadStatic
		[ThreadStatic]
		static private ControlUIElementBase controlElementWithCapture = null;
		[ThreadStatic]
		static private UIElement lastToolTipElement = null;
		[ThreadStatic]
		static private IUltraControl lastToolTipUltraControl = null;
		[ThreadStatic]
		static private System.Windows.Forms.Timer toolTipHideTimer = null;
		[ThreadStatic]
		static private ToolTip toolTip = null;
		[ThreadStatic]
		private static Point lastMouseHoverRestartPosition = new Point( int.MinValue, int.MinValue );
		#endregion ThreadStatic

		#region Static Points

		private static readonly Point UnsetPoint = new Point( int.MinValue, int.MinValue );
		private static readonly Point MousePositionNotStored = new Point( int.MinValue, int.MinValue );

		#endregion // Static Points
		
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="ultraControl"></param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl ) : this( control, ultraControl, true )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control"></param>
		/// <param name="ultraControl"></param>
		/// <param name="hookEvents"></param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl, bool hookEvents )
			: base( null )
		{
			this.Initialize( control, ultraControl, hookEvents ? ProcessEvent.All : ProcessEvent.None );
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control">The control to which we will be bound</param>
		/// <param name="ultraControl">The global registry</param>
		/// <param name="eventsToProcess">A flags indicating which events to hook into on the control</param>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl, ProcessEvent eventsToProcess ) : base( null )
		{
			this.Initialize( control, ultraControl, eventsToProcess );
		}

		#endregion Constructor

		#region Properties

		#region Public Properties

		#region AccessibilityInstance

		/// <summary>
		/// Override of AccessibilityInstance
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// Accessing the AccessibilityObject of a disposed control can throw, so return null instead.
				if (this.control != null && this.control.IsDisposed == false)
					return this.control.AccessibilityObject;
				else
					return null;
			}
		}

		#endregion //AccessibilityInstance

		#region Control

		/// <summary>
		/// Returns the control on which this element resides, or null if there isn't one.
		/// </summary>
		public override Control Control
		{
			get
			{
				return this.control;
			}
		}

		#endregion //Control

		#region Enabled

		/// <summary>
		/// Override of Enabled that returns the value from its 'control' or false if there is no control.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if (this.control != null)
				{
					if (1 == cachedControlEnabled)
						return true;

					if (cachedControlEnabled == 0)
						return false;

					return this.control.Enabled;
				}
				else
					return base.Enabled;
			}
			set
			{
				if (this.control != null)
					this.control.Enabled = value;
			}
		}

		#endregion //Enabled

		#region Cursor

		/// <summary>
		/// Gets the default cursor to be displayed when the mouse cursor is in this element, if 
		/// the element has not explicitly set a cursor.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				Cursor cursor = base.Cursor;
				if (cursor != null)
					return cursor;

				return this.ultraControl.DefaultCursor;
			}
		}

		#endregion //Cursor

		#region GetContext

		/// <summary>
		/// Method for getting a context object of a specific type
		/// </summary>
		/// <param name="type">type of context to retrieve</param>
		/// <param name="checkParentElementContexts">flag determining whether to check parent element for the context object</param>
		/// <returns></returns>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			if (this.control != null && (null == type || IsContextOfType(this.control, type)))
				return this.control;

			object context = base.GetContext(type, checkParentElementContexts);

			if (context != null)
				return context;

			if (this.ultraControl != null && IsContextOfType(this.ultraControl, type))
				return this.ultraControl;

			return null;
		}

		#endregion //GetContext		

		#region IsAccessibleElement

		/// <summary>
		/// Indicates that the element is accessible.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		#endregion // IsAccessibleElement

		#region AreTouchMetricsEnabled

		/// <summary>
		/// Gets a value indicating whether the operating environment has enabled a mode to improve
		/// touch interaction.
		/// </summary>
		/// <value><b>true</b> if the operating environment has enabled a mode to improve touch 
		/// interaction.</value>
		/// <remarks>
		/// <para class="body">
		/// In general, because touch screen devices provide input with less precision and at a
		/// coarser scale than traditional mouse and keyboard input, touch-enabled user interfaces 
		/// benefit from having larger click targets. This property can be queried by
		/// user interface functions to determine whether an optimized touch mode is enabled, so that
		/// exaggerated user interface elements can be utilized.
		/// </para>
		/// </remarks>
		/// <seealso cref="AdjustForTouchMode(Int32, Boolean, Int32)"/>
		/// <seealso cref="AdjustForTouchMode(Size)"/>
		public override Boolean AreTouchMetricsEnabled 
		{ 
			get
			{
				if (null == this.areTouchMetricsEnabledCache)
					this.areTouchMetricsEnabledCache = TouchProviderManager.AreTouchMetricsEnabled(this.Control);

				return this.areTouchMetricsEnabledCache.Value;
			}
		}

		#endregion // AreTouchMetricsEnabled

		#region ControlElementWithMouseCapture

		/// <summary>
		/// Returns the control element that currently has the mouse captured on this thread.
		/// </summary>
		public static ControlUIElementBase ControlElementWithMouseCapture
		{
			get { return controlElementWithCapture; }
		}

		#endregion // ControlElementWithMouseCapture

		#region ComponentRole

		/// <summary>
		/// Returns the component role of the associated control.
		/// </summary>
		public Infragistics.Win.AppStyling.ComponentRole ComponentRole
		{
			get { return this.ultraControl.ComponentRole; }
		}

		#endregion ComponentRole

		#region Current Cursor

		/// <summary>
		/// Gets the current cursor that should be displayed based on the current element the mouse cursor is in.
		/// </summary>
		public virtual System.Windows.Forms.Cursor CurrentCursor
		{
			get
			{
				this.VerifyIfElementsChanged( true, false );
				if ( this.MouseCaptured && this.captureCursor != null )
					return this.captureCursor;

				Control control = this.control;
				if ( null == control || !control.Created || control.IsDisposed )
					return null;
				
				// Use a local variable because the CurrentMousePosition can be expensive
				Point currentMousePosition = this.CurrentMousePosition;

				Cursor cursor = null;

				UIElement adjustableElement = this.AdjustableElementFromPoint( currentMousePosition, UIElementInputType.Cursor );
				IUIElementCursorFilter cursorFilter = this.ultraControl.CursorFilter;

				if ( null != adjustableElement )
				{
					cursor = adjustableElement.GetAdjustableCursor( currentMousePosition );

					if ( null != cursorFilter )
						cursorFilter.BeforeSetCursor( adjustableElement, true, ref cursor );

					if ( cursor != null )
						return cursor;
				}

				UIElement currentElement = this.ElementFromPoint( currentMousePosition, UIElementInputType.Cursor );

				if ( null != currentElement )
				{
					cursor = currentElement.Cursor;

					if ( null != cursorFilter )
						cursorFilter.BeforeSetCursor( currentElement, false, ref cursor );
				}
				
				return cursor;
			}
		}

		#endregion  // Current Cursor

		#region ElementWithMouseCapture

		/// <summary>
		/// Returns the element that has captured the mouse.
		/// </summary>
		public UIElement ElementWithMouseCapture
		{
			get
			{
				this.VerifyCapture();
				return this.elementWithCapture;
			}
		}

		#endregion //ElementWithMouseCapture

		#region ElementsChanged

		/// <summary>
		/// Indicates whether the child elements have been marked as changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ElementsChanged
		{
			get { return this.elementsChanged; }
		}

		#endregion // ElementsChanged

		#region IsPrint

		/// <summary>
		/// Returns true if we're in Print/PrintPreview
		/// </summary>
		public virtual bool IsPrint
		{
			get
			{
				return false;
			}
		}

		#endregion // IsPrint	

		#region LastElementEntered

		/// <summary>
		/// Returns the element that the mouse last entered.
		/// </summary>
		public UIElement LastElementEntered
		{
			get
			{
				return this.lastElementEntered;
			}
		}

		#endregion //LastElementEntered

		#region PrintColorMode

		/// <summary>
		/// The color mode used during <see cref="UltraControlBase.Print"/>  method.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> At present, this feature does not work as expected when the <see cref="UltraControlBase"/>  is part of a form with <see cref="Form.TransparencyKey"/>  set and when this control intersects the control with the <b>Form.TransparencyKey</b>. This can cause the control be clipped or not show as expected when using the <b>Form.TransparencyKey</b>. </p>
		/// </remarks>
		/// <seealso cref="UltraControlBase.Print()" />
		public virtual ColorRenderMode PrintColorMode
		{
			get
			{
				return ColorRenderMode.Color;
			}
		}

		#endregion // PrintColorMode

		#region RightToLeft

		/// <summary>
		/// The control element is never laid out right to left.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return System.Windows.Forms.RightToLeft.No; }
		}

		#endregion // RightToLeft

		#region UltraControl

		/// <summary>
		/// Returns the global ultra control associated with this UIElement.
		/// </summary>
		public IUltraControl UltraControl
		{
			get
			{
				return this.ultraControl;
			}
		}

		#endregion //UltraControl

		#region ZoomFactor

		/// <summary>
		/// The zoom factor to use when drawing the control.
		/// </summary>
		public float ZoomFactor
		{
			get { return this.zoomFactor; }
			internal set { this.zoomFactor = value; }
		}

		#endregion // ZoomFactor

		#region CurrentMousePosition

		/// <summary>
		/// Property used to get the current mouse position. The value will be adjusted based on <see cref="AdjustMousePosition"/>.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public Point CurrentMousePosition
		{
			get
			{
				// Use IsHandleCreated instead of Created since the latter can be slow.
				if ( null == this.Control || this.Control.IsDisposed || !this.Control.IsHandleCreated )
					return MousePositionNotStored;

				Point clientPt;

				if ( MousePositionNotStored != this.currentMousePosition )
					clientPt = this.currentMousePosition;
				else
					clientPt = this.Control.PointToClient( Control.MousePosition );

				clientPt = this.AdjustMousePosition( clientPt );

				return clientPt;
			}
		}

		#endregion // CurrentMousePosition

		#region SyncMouseEnterSuspendedCount

		/// <summary>
		/// Property used to hold info about whether sync mouse enter needs to be done before drawing or 
		/// after or suppressed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool IsSyncMouseEnterSuspended
		{
			get
			{
				return this.syncMouseEnterSuspendedCount > 0;
			}
		}

		#endregion // SyncMouseEnterSuspendedCount

		#region SuppressKeyPressForHandledKeyActionMappings

		/// <summary>
		/// Returns a value that controls whether key presses will be suppressed 
		/// when the key pressed is successfully handled by the specified action mappping 
		/// or if not specified in the action mapping, by the control.
		///
		/// <p class="note"><b>Note:</b>This affects whether the control will get an OnKeyPress
		/// notification. This does not control whether the PreviewKeyDown event gets generated
		/// or whether a specific action mapping is executed.</p>
		/// </summary>
		public virtual bool SuppressKeyPressForHandledKeyActionMappings
		{
			get
			{
				return false;
			}
		}

		#endregion // SuppressKeyPressForHandledKeyActionMappings

		#endregion //Public Properties

		#region Protected Properties

		#region CurrentState

		/// <summary>
		/// Returns the value that can be used for elments that are interested in the current state of the control for the purposes of the 
		///	<see cref="KeyActionMappings"/> collection. There is no public members for this class that uses this value. If a class derives 
		/// from this class and wants to take advantage of the functionality of mapping keys to actions they would need to 
		/// supply an implementation of this method which should <b>not</b> call the base implementation.
		/// </summary>
		protected virtual long CurrentState { get { return 0; } }

		#endregion  // CurrentState

		#region DefaultToolTipDisplayStyle

		/// <summary>
		/// Returns the value to use for ToolTipDisplayStyle, when the ToolTipDisplayStyle is set to default.
		/// </summary>
		protected virtual ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get { return ToolTipDisplayStyle.Default; }
		}

		#endregion // DefaultToolTipDisplayStyle	

		#region KeyActionMappings

		/// <summary>
		/// Returns the KeyActionMappings of this UIElement. Defaults to returning null.
		/// </summary>
		protected virtual KeyActionMappingsBase KeyActionMappings
		{
			get
			{
				return null;
			}
		}

		#endregion KeyActionMappings Property

		#region RectangleIsScaledDown

		/// <summary>
		/// Indicates whether the element's rectangle was scaled for a zoom factor during the last draw.
		/// </summary>
		protected bool RectangleIsScaledDown
		{
			get { return this.rectangleIsScaledDown; }
		}

		#endregion // RectangleIsScaledDown

		#region ControlElementScalingDirtiesChildElements

		/// <summary>
		/// Indicates whether scaling the control element for a zoom factor should dirty the child elements.
		/// </summary>
		protected virtual bool ControlElementScalingDirtiesChildElements
		{
			get { return true; }
		}

		#endregion // ControlElementScalingDirtiesChildElements

		#endregion // Protected Properties

		#region Internal Properties

		#region ElementTransitionCount

		internal int ElementTransitionCount
		{
			get
			{
				if ( null != this.transitionTable )
					return this.transitionTable.Count;

				return 0;
			}
		}

		#endregion // ElementTransitionCount

		#region LastElementWithFocus

		/// <summary>
		/// Allows subclassers to set the element with focus for this UIElement
		/// </summary>
		internal UIElement LastElementWithFocus
		{
			get
			{
				return this.lastElementWithFocus;
			}

			set
			{
				this.lastElementWithFocus = value;
			}
		}

		#endregion //LastElementWithFocus

		#region EventsToProcess

		/// <summary>
		/// Get the Events to be processed by this UIElement, e.g. when dealing with Mousemessages.
		/// </summary>
		internal ProcessEvent EventsToProcess
		{
			get
			{
				return this.eventsToProcess;
			}
		}

		#endregion //EventsToProcess

		#region TextRenderingMode

		internal virtual TextRenderingMode TextRenderingMode
		{
			get
			{
				if ( this.ultraControl is UltraControlBase )
					return ((UltraControlBase)this.ultraControl).TextRenderingMode;

				if ( this.ultraControl is UltraComponentControlManagerBase )
					return ((UltraComponentControlManagerBase)this.ultraControl).TextRenderingMode;

				return Infragistics.Win.TextRenderingMode.Default;
			}
		}

		#endregion // TextRenderingMode

		#region TerminateCaptureOnLostFocus

		internal virtual bool TerminateCaptureOnLostFocus
		{
			get { return true; }
		}

		#endregion // TerminateCaptureOnLostFocus

		#region TerminateCaptureOnMouseUp

		internal virtual bool TerminateCaptureOnMouseUp
		{
			get { return true; }
		}

		#endregion // TerminateCaptureOnMouseUp

		#endregion // Internal Properties

		#region Private Properties

		#region ContainsVisibleControls

		private bool ContainsVisibleControls
		{
			get
			{
				if ( this.control != null && this.control.Visible && this.control.HasChildren )
				{
					foreach ( Control tempControl in this.control.Controls )
					{
						if ( tempControl is RenderingControlHost )
							continue;
						
						if ( tempControl.Visible )
							return true;
					}
				}

				return false;
			}
		}

		#endregion // ContainsVisibleControls

		#region IsDesignMode

		/// <summary>
		/// Used internally to determine if our control is in DesignMode
		/// </summary>
		private bool IsDesignMode
		{
			get
			{
				ISite site = null == this.control ? null : this.control.Site;
	
				if ( null != site )
					return site.DesignMode;

				return false;
			}
		}

		#endregion // IsDesignMode	
    
		#region LastElementThatWantedHover

		/// <summary>
		/// handles maintaining weak reference counts on the element that last wanted
		/// to receive a hover notification
		/// </summary>
		private UIElement LastElementThatWantedHover
		{
			get
			{
				return Utilities.GetWeakReferenceTarget(this.lastElementThatWantedHover) as UIElement;
			}

			set
			{
				if (null != value)
					this.lastElementThatWantedHover = new WeakReference(value);
				else
					this.lastElementThatWantedHover = null;
			}
		}

		#endregion //LastElementThatWantedHover

		#region LastMouseDownFiredOnElement

		private UIElement LastMouseDownFiredOnElement
		{
			get
			{
				return Utilities.GetWeakReferenceTarget(this.lastMouseDownFiredOnElement) as UIElement;
			}

			set
			{
				if (null != value)
					this.lastMouseDownFiredOnElement = new WeakReference(value);
				else
					this.lastMouseDownFiredOnElement = null;
			}
		}

		#endregion //LastMouseDownFiredOnElement

		#region MouseCaptured

		/// <summary>
		/// Property indicating if capture is currently set for this object either on an individual element or delegated into the selection manager.
		/// </summary>
		private bool MouseCaptured
		{
			get
			{
				return null != this.elementWithCapture || null != this.strategyWithCapture;
			}
		}

		#endregion // MouseCaptured

		#region ToolTipHideTimer

		private static Timer ToolTipHideTimer
		{
			get
			{
				if ( toolTipHideTimer == null )
				{
					toolTipHideTimer = Utilities.CreateTimer();
					toolTipHideTimer.Tick += new EventHandler(ControlUIElementBase.OnToolTipHideTimerTick);
				}

				return toolTipHideTimer;
			}
		}

		#endregion // ToolTipHideTimer	

		#endregion // Private Properties 

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Draw

		/// <summary>
		/// Draws the element and its descendants.
		/// </summary>
		public override void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode )
		{
			this.Draw( graphics, invalidRectangle, doubleBuffer, alphaBlendMode, Size.Empty );
		}

		/// <summary>
		/// Draws the element and its descendants using the specified element size.
		/// </summary>
		public void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, Size elementSize )
		{
			this.Draw( graphics, invalidRectangle, doubleBuffer, alphaBlendMode, elementSize, false );
		}

		internal void Draw( Graphics graphics, Rectangle invalidRectangle, bool doubleBuffer, AlphaBlendMode alphaBlendMode, Size elementSize, bool preventAlphaBlendGraphics )
		{
			// An explicit size draws the element tree at that size, for example when printing or
			// capturing; the rectangle is put back to the client area afterwards.
			if ( elementSize != Size.Empty )
			{
				this.Rect = new Rectangle( new Point( 0, 0 ), elementSize );
			}
			else if ( null != this.control )
			{
				// With zoom, the rectangle is scaled from the client area. If scaling should not
				// dirty the children, rectValue is written directly so that only the element's own
				// bounds change without rebuilding children.
				if ( this.control.ClientRectangle != this.rectValue || this.ZoomFactor != 1f )
				{
					Rectangle zoomedRect = Utilities.GetRectangleForZoomFactor( this.control.ClientRectangle, this.ZoomFactor, true );

					if ( this.ControlElementScalingDirtiesChildElements || this.ZoomFactor == 1f )
						this.Rect = zoomedRect;
					else
						this.rectValue = zoomedRect;

					this.rectangleIsScaledDown = this.ZoomFactor != 1f;
				}
			}

			try
			{
				// cache the enabled state of the control while drawing
				this.cachedControlEnabled = this.Control.Enabled ? 1 : 0;

				try
				{
					// Mouse-enter syncing is suspended while drawing because hit-testing a tree
					// that is being drawn could fire enter and leave mid-paint. It resumes without
					// syncing; VerifyIfElementsChanged(false) below may sync instead.
					this.SuspendSyncMouseEnter();
					this.Draw( graphics, invalidRectangle, doubleBuffer, alphaBlendMode, false, preventAlphaBlendGraphics, this.ZoomFactor );
				}
				finally
				{
					this.ResumeSyncMouseEnter( false );
				}

				this.VerifyIfElementsChanged( false );
			}
			finally
			{
				this.cachedControlEnabled = -1;
			}

			if ( elementSize != Size.Empty )
			{
				// restore the rect to the client area of the control
				if ( null != this.control && this.control.ClientRectangle != this.rectValue )
					this.Rect = this.control.ClientRectangle;

				return;
			}

			// After a zoomed draw the unzoomed client rectangle is restored for hit testing.
			if ( this.rectangleIsScaledDown && null != this.control && this.control.ClientRectangle != this.rectValue )
			{
				this.rectangleIsScaledDown = false;
				this.rectValue = this.control.ClientRectangle;
			}
		}

		#endregion // Draw

		#region Contains

		/// <summary>
		/// Determines whether the specified point is within the element.
		/// </summary>
		public override bool Contains( Point point, bool ignoreClipping )
		{
			if ( null != this.Path )
				return this.Path.IsVisible( point );

			Rectangle rect;

			if ( ignoreClipping )
			{
				// When scaled down, the zoomed drawing rectangles are used for hit tests instead
				// of the logical rectangles.
				if ( this.RectangleIsScaledDown )
					rect = this.DrawingRect;
				else
					rect = this.AdjustRectForRightToLeft( this.Rect );

				return rect.Contains( point );
			}

			if ( this.RectangleIsScaledDown )
				rect = this.DrawingClipRect;
			else
				rect = this.AdjustRectForRightToLeft( this.ClipRect );

			return rect.Contains( point );
		}

		#endregion // Contains

		#region CaptureMouseForElement

		/// <summary>
		/// Allow a UIElement to capture the mouse and track all of it's movements.
		/// </summary>
		public void CaptureMouseForElement( UIElement element )
		{
			if ( null == element )
				throw new ArgumentNullException( Shared.SR.GetString( "LE_ArgumentNullException_16" ) );

			if ( element.ControlElement != this )
				throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_176" ) );

			this.VerifyCapture();

			// Capturing for the element that already holds it does nothing, so OnGotCapture is not
			// raised twice.
			if ( controlElementWithCapture == this && this.elementWithCapture == element )
				return;

			// An existing capture is ended as aborted before the new one is taken, so the old
			// holder gets OnCaptureAborted.
			this.TerminateCapture();

			Utilities.SetControlCapture( this.control, true );
			this.elementWithCapture = element;

			// store the control that the element captured the mouse for
			controlElementWithCapture = this;

			element.OnGotCapture();

			// The cursor is taken when capture starts and CurrentCursor keeps returning it while
			// capture lasts, even if the mouse leaves the element.
			this.captureCursor = element.Cursor;
		}

		#endregion CaptureMouseForElement

		#region GetInkProvider

		public IInkProvider GetInkProvider()
		{
			// The provider is cached per version of the global provider list; ProcessParentChanged
			// sets the version to int.MinValue to force a new lookup.
			if (this.inkProviderListVersion != InkProviderManager.InkProviderListVersion)
			{
				this.inkProvider = InkProviderManager.GetInkProvider(this.Control);
				this.inkProviderListVersion = InkProviderManager.InkProviderListVersion;
			}
			return this.inkProvider;
		}

		protected internal virtual void OnInkProviderRegistrationChanged(IInkProvider inkProvider, int inkProviderListVersion)
		{
			this.inkProvider = inkProvider;
			this.inkProviderListVersion = inkProviderListVersion;
			DirtyChildElements(true);
		}

		protected internal virtual void OnInkProviderStateChange(bool invalidate)
		{
			DirtyChildElements(invalidate);
		}

		#endregion // GetInkProvider

		#region TerminateCapture

		/// <summary>
		/// Terminates an capturing of the mouse inside the element.
		/// </summary>
		public void TerminateCapture()
		{
			if ( this.MouseCaptured == false )
				return;

			// call the internal
			this.TerminateCapture(true);
		}

		#endregion //TerminateCapture

		#region ValidateLastElementEntered

		/// <summary>
		/// Used to make sure the last element the mouse entered is a valid one.
		/// This can be called (generally) from the last element's RemovedFromChildElements method 
		/// when this object gets removed from somewhere in the tree.
		/// </summary>
		public void ValidateLastElementEntered()
		{
			// If we're not already disposed and we have at least 1 element entered...
			//
			if (!this.Disposed && this.lastElementEntered != null)
			{
				bool isValid = true;

				// Loop to the lastElementEntered's highest parent
				// in the tree
				//
				for (UIElement e = this.lastElementEntered; e.Parent != null; e = e.Parent)
				{
					//	If the next lower element is not in our parent's
					// child element collection, make it invalid
					//
					if (!e.Parent.ChildElements.Contains(e))
					{
						isValid = false;

						//	No need to loop any further
						//
						break;
					}
				}

				//	If it's determined to be not valid, process it as if we had exited it.
				//
				if (!isValid)
				{
					this.SyncMouseEntered(false, UIElementInputType.MouseEnterLeave, true);
				}
			}
		}

		#endregion //ValidateLastElementEntered

		#region RefreshLastElementEntered

		/// <summary>
		/// Resynchronizes the element the mouse is over, ignoring the last element entered.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void RefreshLastElementEntered()
		{
			this.SyncMouseEntered( false, UIElementInputType.MouseEnterLeave, true );
		}

		#endregion // RefreshLastElementEntered

		#region ResumeSyncMouseEnter

		/// <summary>
		/// Method used to resume the attempts to sync mouse entered which may have been suspended 
		/// by using Suspend.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResumeSyncMouseEnter()
		{
			this.ResumeSyncMouseEnter( true );
		}

		private void ResumeSyncMouseEnter( bool syncOnResume )
		{
			// Resume calls without a matching suspend are ignored, so the count never goes below
			// zero. Only the outermost resume syncs, and only if asked.
			if ( this.syncMouseEnterSuspendedCount > 0 )
			{
				--this.syncMouseEnterSuspendedCount;

				if ( 0 == this.syncMouseEnterSuspendedCount && syncOnResume )
					this.SyncMouseEntered();
			}
		}

		#endregion // ResumeSyncMouseEnter

		#region SuspendSyncMouseEnter

		/// <summary>
		/// Method used to suspend the attempts to sync mouse entered which may be done internally before drawing or 
		/// after painting.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SuspendSyncMouseEnter()
		{
			++this.syncMouseEnterSuspendedCount;
		}

		#endregion //SuspendSyncMouseEnter

		#region ProcessKeyDown

		/// <summary>
		/// Processes keydown messages from parent control.
		/// </summary>
		/// <param name="e"></param>
		public virtual void ProcessKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			this.ProcessKeyDown( this, e );
		}

		#endregion // ProcessKeyDown

		#region AdjustForTouchMode
		/// <summary>
		/// Adjusts the provided dimension (width or height) according to whether the operating
		/// environment has enabled a mode to improve touch interaction.
		/// </summary>
		/// <param name="extent">The proposed width or height.</param>
		/// <param name="adjustByWidth">If true, adjust by Width, otherwise adjust by Height.</param>
		/// <param name="padding">Appends additional extent to the returned value.</param>
		/// <returns>The provided dimension adjusted according to whether the operating environment 
		/// has enabled a mode to improve touch interaction.</returns>
		/// <seealso cref="AreTouchMetricsEnabled"/>
		/// <seealso cref="AdjustForTouchMode(Size)"/>
		public Int32 AdjustForTouchMode(Int32 extent, Boolean adjustByWidth = true, Int32 padding = 0)
		{
			return TouchUtilities.AdjustForTouchMode(
				this.Control,
				this.AreTouchMetricsEnabled,
				extent,
				adjustByWidth,
				padding);
		}

		/// <summary>
		/// Adjusts the provided dimensions (width and height) according to whether the operating
		/// environment has enabled a mode to improve touch interaction.
		/// </summary>
		/// <param name="size">The dimensions to be adjusted.</param>
		/// <returns>The provided dimensions adjusted according to whether the operating environment has enabled
		/// a mode to improve touch interaction.</returns>
		/// <seealso cref="AreTouchMetricsEnabled"/>
		/// <seealso cref="AdjustForTouchMode(Int32, Boolean, Int32)"/>
		public Size AdjustForTouchMode(Size size)
		{
			return TouchUtilities.AdjustForTouchMode(
				this.Control,
				this.AreTouchMetricsEnabled,
				size);
		}
		#endregion // AdjustForTouchMode

		#endregion // Public Methods

		#region Protected Methods

		#region InitAppearance

		/// <summary>
		/// Resolves the back and fore colors from the control when they have not been set.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.Control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = this.Control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion // InitAppearance

		#region InternalSetElementsChanged

		/// <summary>
		/// Marks the child elements as changed.
		/// </summary>
		protected override void InternalSetElementsChanged()
		{
			this.elementsChanged = true;
		}

		#endregion // InternalSetElementsChanged

		#region OnCaptureAborted

		/// <summary>
		/// Called when mouse capture has been aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
		}

		#endregion // OnCaptureAborted

		#region OnDispose

		/// <summary>
		/// Releases the event hooks, timers and capture held by this element.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.mouseEventMgr )
				this.mouseEventMgr.Dispose();

			this.UnHookEvents();

			this.elementWithCapture = null;
			this.captureCursor = null;
			this.strategyWithCapture = null;

			if ( controlElementWithCapture == this )
				controlElementWithCapture = null;

			if ( null != this.hoverTimer )
			{
				this.hoverTimer.Tick -= new EventHandler( this.OnHoverTimer_Tick );
				this.hoverTimer.Dispose();
				this.hoverTimer = null;
			}

			this.StopTransitionTimer();

			base.OnDispose();
		}

		#endregion // OnDispose
        
		#region AdjustMousePosition

		/// <summary>
		/// Method by which subclasses can adjust the mouse position before is is used by CurrentMousePosition or to synch up the mouse entered elements.
		/// </summary>
		/// <param name="clientPt">Mouse position relative to the client area of the Control</param>
		/// <returns>The Mouse Position adjusted as needed</returns>
		protected virtual Point AdjustMousePosition( Point clientPt )
		{
			return clientPt;
		}

		#endregion // AdjustMousePosition

		#region GetGlyphInfo

		/// <summary>
		/// Gets the glyph info for the specified <see cref="Infragistics.Win.GlyphType"/>.
		/// </summary>
		/// <param name="glyphType">Specifies the type of glyph that the information is being requested for.</param>
		/// <param name="glyphInfo">Outputs the glyph info in which the image and behavior of the glyph is specified.</param>
		/// <returns>A boolean that indicates whether the glyph will be resolved using skinning. When this value is false, regular resolution 
		/// is resumed. When this value is true the elements should render using the information in the <b><paramref name="glyphInfo"/></b> 
		/// parameter. It is possible for the method to return true and for the <paramref name="glyphInfo"/> to be null in which case the element 
		/// should stop rendering the glyph for the corresponding GlyphType.</returns>
		protected internal virtual bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
		{
			glyphInfo = null;

			Infragistics.Win.AppStyling.ComponentRole role = this.ComponentRole;
			Infragistics.Win.AppStyling.ResolutionOrderInfo resOrderInfo = role != null ? role.GetResolutionOrderInfo() : Infragistics.Win.AppStyling.ResolutionOrderInfo.ControlOnly;

			if (resOrderInfo.UseStyleBefore || resOrderInfo.UseStyleAfter)
			{
				switch (glyphType)
				{
					case GlyphType.CheckBox:
						glyphInfo = role.CheckBoxGlyphInfo;
						break;
					case GlyphType.RadioButton:
						glyphInfo = role.RadioButtonGlyphInfo;
						break;
				}

				if (glyphInfo != null)
					return true;
			}

			return false;
		}

		#endregion //GetGlyphInfo	

		#region OnFontChanged

		/// <summary>
		/// Called when the font of the control has changed.
		/// </summary>
		protected virtual void OnFontChanged()
		{
			this.DirtyChildElements( true );
		}

		#endregion // OnFontChanged

		#region OnPreMouseDown

		/// <summary>
		/// Called before a mouse down is processed. Return true to prevent further processing.
		/// </summary>
		protected virtual bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			return false;
		}

		#endregion // OnPreMouseDown

		#region OnGotFocus

		private void OnGotFocus( object sender, EventArgs e )
		{
			this.OnGotFocus();
		}

		/// <summary>
		/// Called when the Control that this object is based on gets focus.
		/// </summary>
		protected virtual void OnGotFocus()
		{
			if ( this.lastElementWithFocus != null )
				this.lastElementWithFocus.Invalidate();
		}

		#endregion OnGotFocus

		#region OnLostFocus

		private void OnLostFocus( object sender, EventArgs e )
		{
			this.OnLostFocus();
		}

		/// <summary>
		/// Called when the Control that this object is based on looses focus.
		/// </summary>
		protected virtual void OnLostFocus()
		{
			if ( this.lastElementWithFocus != null )
				this.lastElementWithFocus.Invalidate();
            
			if ( this.MouseCaptured && this.TerminateCaptureOnLostFocus )
				this.TerminateCapture(true);
		}

		#endregion //OnLostFocus
        
		#region PerformKeyAction

		/// <summary>
		/// Used to process various keyboard actions identified by the supplied <i>actionCode</i>. Returns true if the key action was performed.
		/// </summary>
		/// <param name="actionCode">Enum indicating what action to execute.</param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns>Returns true if handled</returns>
		protected virtual bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			return false;
		}

		#endregion // PerformKeyAction   

		#region OnVerifyChildElementsComplete

		/// <summary>
		/// Called when the verification of the child elements has completed.
		/// </summary>
		protected virtual void OnVerifyChildElementsComplete( UIElement verifiedElement, bool recursive )
		{
		}

		#endregion // OnVerifyChildElementsComplete

		#region SupportsSelection

		/// <summary>
		/// Determines whether the mouse down should be routed through the selection manager.
		/// </summary>
		protected virtual bool SupportsSelection( UIElement element, MouseEventArgs mouseDownEventArgs )
		{
			return mouseDownEventArgs.Button == MouseButtons.Left;
		}

		#endregion // SupportsSelection

		#region ShouldDeferMouseDownForDoubleClick

		/// <summary>
		/// Determines whether the mouse down should be held back until it is known whether a double click follows.
		/// </summary>
		protected virtual bool ShouldDeferMouseDownForDoubleClick( UIElement element, MouseEventArgs e )
		{
			return false;
		}

		#endregion // ShouldDeferMouseDownForDoubleClick

		#region OnBeforeDisplayToolTip
		/// <summary>
		/// Called before a tool tip is displayed. Return false to prevent the tool tip from being displayed.
		/// </summary>
		/// <param name="ultraControl">IUltraControl associated with element</param>
		/// <param name="element">Element on which tool tip should be displayed</param>
		/// <param name="toolTipInfo">Information about the tool tip to display.</param>
		/// <param name="trigger">How does the tool tip get initiated i.e. mouse enter or mouse hover.</param>
		protected virtual bool OnBeforeDisplayToolTip(IUltraControl ultraControl, UIElement element, ref ToolTipInfo toolTipInfo, ControlUIElementBase.ToolTipTrigger trigger)
		{
			return true;
		}

		#endregion // OnBeforeDisplayToolTip

		#endregion // Protected Methods		

		#region Private Methods

		#region CheckMouseHoverStatus

		/// <summary>
		/// Check the status of the hover timer, restart timer if need be.  
		/// </summary>
		/// <param name="element">Element the mouse is over.</param>
		private void CheckMouseHoverStatus(UIElement element)
		{
			//If we have not recieved mouse hover yet, bail out.
			if (this.mouseHoverReceived == false)
				return;
			
			//If we are moving in the mouse move event, and the position hasn't changed, bail.
			//lastMouseMovePoint is only set in mouse move handling code.
			if (this.inMouseMove && this.CurrentMousePosition == this.lastMouseMovePoint)
				return;

			//If no element was passed in, it should mean we are over no element.
			if (null == element)
			{
				this.StopHoverTimer();
				// The field is written directly; setting it to null clears the weak reference the
				// same way the property setter does.
				this.lastElementThatWantedHover = null;
				this.mouseHoverFired = false;
				return;
			}
            
			// Get the element descendant, if any, that wants notification of mouse hover.
			UIElement elementThatWantsHover = element.ElementToReceiveMouseHover;

			// If nobody wants notification of mouse hover...
			if (null == elementThatWantsHover)
			{
				this.StopHoverTimer();
				this.lastElementThatWantedHover = null;
				this.mouseHoverFired = false;
				return;
			}

			// If it's a different element than the one holding our reference...
			if (this.LastElementThatWantedHover != elementThatWantsHover)
			{
				// Reset our mouse hover fired flag and start the hover timer.
				//
				this.mouseHoverFired = false;
				this.LastElementThatWantedHover = elementThatWantsHover;
				this.StartHoverTimer();
			}
			else if ( null != this.hoverTimer && this.hoverTimer.Enabled &&
				!lastMouseHoverRestartPosition.Equals(Cursor.Position) )
			{
				this.RestartHoverTimer();
			}
		}

		#endregion //CheckMouseHoverStatus		
        
		#region ElementEntered

		/// <summary>
		/// Fires the element entered processing
		/// </summary>
		/// <param name="element">newly entered ControlElement</param>
		private void ElementEntered( UIElement element )
		{
			 this.ElementEntered(element, false);
		}

		/// <summary>
		/// Fires the element entered processing
		/// </summary>
		/// <param name="element">newly entered ControlElement</param>
		/// <param name="triggerMouseLeavesOnly">true to only process the mouse leave of the previously entered elements</param>
		private void ElementEntered( UIElement element, bool triggerMouseLeavesOnly )
		{
			// Hover state is updated even when the element has not changed, so moving inside one
			// element can still restart the hover timer.
			this.CheckMouseHoverStatus(element);

			if ( element == this.lastElementEntered )
				return;

			// A re-entrant sync started from below must not re-enter the element that started it;
			// without this check OnMouseEnter code that moves the mouse or verifies children could
			// recurse without end.
			if ( null != this.tempElementPreviouslyEntered && this.tempElementPreviouslyEntered == element )
				return;

			this.tempElementEntered = element;

			// A nested call only records the newest target in tempElementEntered; the outer call
			// sees the change after its finally block and re-syncs once, so only the last
			// requested element takes effect.
			if ( inElementEntered )
			{
				return;
			}

			try
			{
				inElementEntered = true;

				// Leaves fire from the old element up to, but not including, the common ancestor,
				// and enters fire from just below that ancestor down to the new element. Ancestors
				// shared by both paths get neither notification.
				UIElement commonAncestor = UIElement.GetCommonAncestor( element, this.lastElementEntered );

				while ( null != this.lastElementEntered && this.lastElementEntered != commonAncestor )
				{
					// Give the element a chance to do whatever when the mouse leaves it
					//
					this.lastElementEntered.OnMouseLeave();

					if ( null != this.lastElementEntered.ToolTipItem )
						ControlUIElementBase.MouseLeaveToolTipElement(this.UltraControl, this.lastElementEntered);

					this.ultraControl.FireMouseLeaveElement( new UIElementEventArgs( this.lastElementEntered ) );

					// OnMouseLeave or the event handlers may clear lastElementEntered through
					// re-entrant calls, so it is checked again before walking up to the parent.
					if ( null != this.lastElementEntered )
						this.lastElementEntered = this.lastElementEntered.Parent;
				}

				if ( triggerMouseLeavesOnly )
					return;

				//DO NOT REMOVE - The tempElement field is introduced to avoid a potential 
				//inifinite recursive loop problem.  The code in OnMouseEnter occaionally
				//causes either mouse over to be called or the mouse to be moved by VerifyChildElements.
				//This code will allow only the last element call by the last mouse entered
				//to take effect.  
				this.lastElementEntered = element;

				if ( null != element )
				{
					// Parents are pushed first-found-last so that popping gives the outermost
					// element first; enters therefore run parent before child, the mirror of the
					// child-first leave order.
					Stack stack = new Stack();

					while ( element != commonAncestor )
					{
						stack.Push( element );
						element = element.Parent;
					}

					while ( 0 < stack.Count )
					{
						element = (UIElement)stack.Pop();
						element.OnMouseEnter();
						this.ultraControl.FireMouseEnterElement( new UIElementEventArgs( element ) );
					}
					
					// check to see if the element just entered has a tooltip item
					// or it has a parent with a tooltip item
					UIElement ownerElement = GetAncestorWithToolTipItem(element);

					if ( null != ownerElement )
						ControlUIElementBase.MouseEnterToolTipElement(this, this.ultraControl, ownerElement);
				}
			}
			finally
			{
				inElementEntered = false;
			}
            
			// The target changed while the enter and leave notifications ran, so sync again.
			// tempElementPreviouslyEntered is set only by the outermost retry and restored
			// afterwards, so nested retries keep the first origin and cannot bounce back to it.
			if ( this.tempElementEntered != element )
			{
				this.tempElementEntered = null;

				UIElement saveElementPreviouslyEntered = this.tempElementPreviouslyEntered;

				try
				{
					if ( null == this.tempElementPreviouslyEntered )
						this.tempElementPreviouslyEntered = element;

					this.SyncMouseEntered();
				}
				finally
				{
					this.tempElementPreviouslyEntered = saveElementPreviouslyEntered;
				}

				return;
			}

			this.tempElementEntered = null;
		}

		#endregion //ElementEntered

		#region Initialize
		/// <summary>
		/// Called by constructor(s) to do initialization.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="ultraControl"></param>
		/// <param name="eventsToProcess"></param>
		private void Initialize( Control control, IUltraControl ultraControl, ProcessEvent eventsToProcess )
		{
			if ( null == ultraControl )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_6"));

			if ( null == control )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_7"));

			this.eventsToProcess = eventsToProcess;

			this.ultraControl = ultraControl;
			this.control = control;
			this.elementWithCapture = null;
			this.lastElementEntered = null;
			this.lastElementThatWantedHover = null;
			this.captureCursor = null;
			this.strategyWithCapture = null;
			this.elementsChanged = false;
			this.ignoreNextClick = false;
			this.clickPending = false;

			if ( null != this.control )
			{
				this.eventsHooked = true;
				IControlElementEventProcessor eventProcessingControl = control as IControlElementEventProcessor;

				if (  null != eventProcessingControl )
				{
					// Controls that forward events themselves get only a weak reference to this
					// element, so the control's list does not keep a disposed element alive;
					// UnHookEvents removes it.
					if ( eventsToProcess != 0 )
						eventProcessingControl.ControlUIElements.Add( new WeakReference(this) );
				}
				else
				{
					if ( ShouldHookEvent( ProcessEvent.MouseDown, eventsToProcess ) )
						this.control.MouseDown +=new MouseEventHandler(this.ProcessMouseDown);

					if ( ShouldHookEvent( ProcessEvent.MouseMove, eventsToProcess ) )
						this.control.MouseMove +=new MouseEventHandler(this.ProcessMouseMove);

					if ( ShouldHookEvent( ProcessEvent.MouseUp, eventsToProcess ) )
						this.control.MouseUp +=new MouseEventHandler(this.ProcessMouseUp);

					if ( ShouldHookEvent( ProcessEvent.MouseHover, eventsToProcess ) )
						this.control.MouseHover +=new EventHandler(this.ProcessMouseHover);

					if ( ShouldHookEvent( ProcessEvent.MouseEnter, eventsToProcess ) )
						this.control.MouseEnter +=new EventHandler(this.ProcessMouseEnter);

					if ( ShouldHookEvent( ProcessEvent.MouseLeave, eventsToProcess ) )
						this.control.MouseLeave +=new EventHandler(this.ProcessMouseLeave);

					if ( ShouldHookEvent( ProcessEvent.Resize, eventsToProcess ) )
						this.control.Resize +=new EventHandler(this.ProcessResize);

					if ( ShouldHookEvent( ProcessEvent.GotFocus, eventsToProcess ) )
						this.control.GotFocus += new EventHandler(this.ProcessGotFocus);

					if ( ShouldHookEvent( ProcessEvent.LostFocus, eventsToProcess ) )
						this.control.LostFocus += new EventHandler(this.ProcessLostFocus);

					if ( ShouldHookEvent( ProcessEvent.Click, eventsToProcess ) )					
						this.control.Click += new EventHandler(this.ProcessClick);

					if ( ShouldHookEvent( ProcessEvent.DoubleClick, eventsToProcess ) )
						this.control.DoubleClick += new EventHandler(this.ProcessDoubleClick);

					if ( ShouldHookEvent( ProcessEvent.FontChanged, eventsToProcess ) )
						this.control.FontChanged += new EventHandler(this.ProcessFontChanged);

					if ( ShouldHookEvent( ProcessEvent.VisibleChanged, eventsToProcess ) )
						this.control.VisibleChanged +=new EventHandler(this.ProcessVisibleChanged);

					if ( ShouldHookEvent( ProcessEvent.ParentChanged, eventsToProcess ) )
						this.control.ParentChanged +=new EventHandler(this.ProcessParentChanged);

					if ( ShouldHookEvent( ProcessEvent.KeyDown, eventsToProcess ) )
						this.control.KeyDown +=new KeyEventHandler(this.ProcessKeyDown);
				}

				// Disposed is hooked for both kinds of control, so cleanup runs either way.
				if ( ShouldHookEvent( ProcessEvent.Disposed, eventsToProcess ) )
					this.control.Disposed +=new EventHandler(this.ProcessDisposed);

				if ( eventsToProcess != 0 )
				{
					// if a control has children, use the MouseEventManager instead of 
					// the element dirtying the UI Element tree (too slow)
					if ( control.HasChildren )
					{
						this.mouseEventMgr = new ControlUIElementBase.MouseEventManager(this);
					}

					if ( null == this.mouseEventMgr )
						this.control.ControlAdded +=new ControlEventHandler(this.ProcessControlAdded);
				}

				// Invalidated is hooked regardless of eventsToProcess so that transition images
				// are always dropped when the area they cover is repainted.
				this.control.Invalidated +=new InvalidateEventHandler(this.ProcessInvalidated);

				UltraControlBase ultra = this.ultraControl as UltraControlBase;
				this.zoomFactor = (ultra != null) ? ultra.ZoomFactor : 1;
			}
		}

		#endregion // Initialize

		#region InvalidateTransitionElement 

		private void InvalidateTransitionElement(TransitionInfo info)
		{
			// Don't reset the image while we're invalidating
			// so we can just repaint the image already in place.
			//
			bool saveInvalidating = this.isInvalidatingForTransition;

			this.isInvalidatingForTransition = true;

			try
			{
				this.Control.Invalidate( info.Element.DrawingRect );
			}
			finally
			{
				this.isInvalidatingForTransition = saveInvalidating;
			}
		}

		#endregion // InvalidateTransitionElement

		#region NotifyMouseHover

		private void NotifyMouseHover(UIElement element)
		{
			if (null == element)
				return;

			//
			// Set the LastElementThatWantedHover (weak ref) to the element that
			// wants notification of mouse hover.
			//
			UIElement elementThatWantsHover = element.ElementToReceiveMouseHover;
			this.LastElementThatWantedHover = elementThatWantsHover;

			if (null != elementThatWantsHover)
			{
				//Set the flag so we know this event was fired because the mouse hovered over the control's area.
				this.mouseHoverFired = true;

				elementThatWantsHover.OnMouseHover();

				if ( null != elementThatWantsHover.ToolTipItem )
					ControlUIElementBase.MouseHoverToolTipElement(this, this.UltraControl, elementThatWantsHover);
			}
		}

		#endregion // NotifyMouseHover

		#region OnHoverTimer_Tick

		private void OnHoverTimer_Tick(object sender, EventArgs e)
		{
			// The timer may tick after the tree changed, so elements are verified before the hit
			// test.
			this.VerifyIfElementsChanged( true );

			this.StopHoverTimer();

			//Check to see if the mouse hover message was actually sent to the control. If so don't send it again.
			if (this.mouseHoverFired == true)
				return;
			
			if (null == this.Control || this.Control.IsDisposed == true || this.Control.Disposing == true)
				return;

			Point currentPosition = this.CurrentMousePosition;
			UIElement elementUnderCursor = this.ElementFromPoint(currentPosition, UIElementInputType.MouseHover);

			if (null != elementUnderCursor)
				this.NotifyMouseHover(elementUnderCursor);
		}

		#endregion //OnHoverTimer_Tick

		#region OnTransitionTimerTick

		private void OnTransitionTimer_Tick(object sender, System.EventArgs e)
		{
			// Entries are copied first because finished transitions are removed from the
			// dictionary inside the loop, and a Dictionary cannot be changed while it is being
			// enumerated.
			TransitionInfo[] infos = new TransitionInfo[this.transitionTable.Count];
			this.transitionTable.Values.CopyTo(infos, 0);

			for ( int i = 0; i < infos.Length; i++ )
			{
				TransitionInfo info = infos[i];

				// get the next frame to be displayed
				bool hasMoreFrames = info.IncrementFrame(  );

				// invalidate the element only
				this.InvalidateTransitionElement( info );

				// A transition is removed and disposed only after its final frame has been
				// invalidated, so the last frame is still painted.
				if ( !hasMoreFrames )
				{
					this.transitionTable.Remove( info.Element );
					info.Dispose(  );
				}
			}

			// stop the timer if we've gone thru all of the frames
			if ( this.transitionTable.Count == 0 )
				this.StopTransitionTimer(  );

			// update the control so the invalidated areas are painted right away
			if ( this.control != null && this.control.IsHandleCreated )
				this.control.Update( );
		}

		#endregion //OnTransitionTimerTick

		#region ProcessControlAdded

		private void ProcessControlAdded( object sender, ControlEventArgs e )
		{
			((Control)sender).ControlAdded -= new ControlEventHandler(this.ProcessControlAdded);
			
			// Create a mouse event manager now that the control has children
			if ( null == this.mouseEventMgr )
				this.mouseEventMgr = new ControlUIElementBase.MouseEventManager(this);
		}

		#endregion ProcessControlAdded

		#region ProcessInvalidated

		private void ProcessInvalidated( object sender, InvalidateEventArgs e )
		{
			if ( this.isInvalidatingForTransition )
				return;

			// Any outside invalidation marks transitioning elements stale. An empty rectangle
			// means the whole control, so all new images are dropped; otherwise only elements that
			// intersect it are dropped, and their images are recaptured by GetTransitionInfo on
			// the next paint.
			if ( null != this.transitionTable && this.transitionTable.Count > 0 )
			{
				Rectangle rectInvalid = e.InvalidRect;
				bool isEmptyRect = rectInvalid.IsEmpty;

				// Only discard the new images of elements that overlap the invalidated area
				foreach ( TransitionInfo info in this.transitionTable.Values )
				{
					// if the rect is not empty then check the intersection
					if ( !isEmptyRect )
					{
						Rectangle rect = info.Element.Rect;

						if ( !rect.IntersectsWith( rectInvalid ) )
							continue;
					}

					info.DisposeNewImage();
				}
			}
		}

		#endregion // ProcessInvalidated

		#region ProcessKeyDown

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		private void ProcessKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// Escape cancels capture held by a strategy, or by an element that allows cancel on
			// Escape, and the key is then not mapped to actions.
			if ( e.KeyCode == Keys.Escape && this.MouseCaptured )
			{
				if ( null != this.strategyWithCapture
					|| ( null != this.elementWithCapture && this.elementWithCapture.CancelCaptureOnEscape ) )
				{
					this.TerminateCapture(true);
					return;
				}
			}

			SpecialKeys specialKeys = 0;

			if ( e.Shift )
				specialKeys |= SpecialKeys.Shift;

			if ( e.Control )
				specialKeys |= SpecialKeys.Ctrl;

			if ( e.Alt )
				specialKeys |= SpecialKeys.Alt;

			KeyActionMappingBase[] mappings = this.GetKeyActionMappingsForKeyCode( e.KeyCode, specialKeys );

			if ( null != mappings )
			{
				// Every matching mapping runs and all of them can set Handled. Key press
				// suppression is per mapping, and a mapping set to Default falls back to
				// SuppressKeyPressForHandledKeyActionMappings.
				for ( int i = 0; i < mappings.Length; i++ )
				{
					KeyActionMappingBase mapping = mappings[i];

					if ( this.PerformKeyAction( mapping.ActionCode, e.Shift, e.Control ) )
					{
						e.Handled = true;

						bool suppressKeyPress = this.GetSuppressKeyPressWhenHandledResolved( mapping );

						if ( suppressKeyPress )
							e.SuppressKeyPress = true;
					}
				}
			}
		}

		#endregion // ProcessKeyDown

		#region GetSuppressKeyPressWhenHandledResolved

		private bool GetSuppressKeyPressWhenHandledResolved( KeyActionMappingBase keyAction )
		{
			switch ( keyAction.SuppressKeyPressWhenHandled )
			{
				case DefaultableBoolean.True:
					return true;
				case DefaultableBoolean.False:
					return false;
			}

			return this.SuppressKeyPressForHandledKeyActionMappings;
		}

		#endregion // GetSuppressKeyPressWhenHandledResolved

		#region ProcessMouseDownHelper

		private void ProcessMouseDownHelper( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// Release any capture but leave the control's own capture in place
			//
			this.TerminateCapture(true, false);

			//
			// If there are changes to the elements, update the elements
			//
			this.VerifyIfElementsChanged( true );

			ControlUIElementBase.HideToolTipImmediately();

			this.ignoreNextClick = false;
			this.lastMouseDownInAdjustableArea = false;
			this.lastMouseDownFiredOnElement = null;

			if ( null == this.control )
				return;

			this.mouseDownPt = new Point(e.X, e.Y);

			Control control = this.control;

			if ( null == control || false == control.Enabled )
				return;

			MouseMessageInfo mouseMessageInfo = new MouseMessageInfo( e.Button, MouseMessageType.Down, e.X, e.Y );

			// Give subclasses a chance to process the mouse down first
			if ( this.OnPreMouseDown( ref mouseMessageInfo ) )
				return;

			// Get the element descendant, if any, that will process the message.
			UIElement elementUnderCursor = null;
			bool isSelectableElement = false;

			Point clickPoint = new Point( e.X, e.Y );

			// Only the left button can start an adjustable, for example resize, operation; other
			// buttons go straight to the normal hit test.
			if ( MouseButtons.Left == e.Button )
			{
				elementUnderCursor = this.AdjustableElementFromPoint( clickPoint, UIElementInputType.MouseDownUp );

				if (null != elementUnderCursor)
					isSelectableElement = true;
			}

			if (null == elementUnderCursor)
				elementUnderCursor = this.ElementFromPoint(clickPoint, UIElementInputType.MouseDownUp);

			if (null == elementUnderCursor)
				return;

			this.ElementEntered( elementUnderCursor );

			UIElement captureElement = null;

			this.lastMouseDownInAdjustableArea = isSelectableElement;

			// A press that arrives while the first one is still queued is treated as the second
			// press of a double click: queuing stops and the queued events are discarded rather
			// than replayed.
			if (this.isQueueingMouseEvents)
			{
				this.StopQueueMouseEvents(false);
				return;
			}

			// isProcessingDeferredMouseEvents stops a replayed mouse down from being deferred
			// again, which would queue it forever.
			if (!this.isProcessingDeferredMouseEvents && this.ShouldDeferMouseDownForDoubleClick(elementUnderCursor, e))
			{
				this.BeginQueueMouseEvents(e);
				return;
			}

			this.LastMouseDownFiredOnElement = elementUnderCursor;

			Form originalForm = null;
			EventHandler formDeactivateHandler = null;
			bool parentFormDeactivated = false;
			bool maintainCapture;

			// Track whether the form loses activation since in that case the
			// selection should be aborted.
			try
			{
				originalForm = Utilities.FindForm(control);

				if (null != originalForm)
				{
					formDeactivateHandler = delegate(object senderForm, EventArgs args)
					{
						parentFormDeactivated = true;
					};

					originalForm.Deactivate += formDeactivateHandler;
				}

				// Syncing the entered element is suspended during an adjustable press so that the
				// resize cursor and target stay fixed. On resume a sync runs only if no element
				// took capture.
				if (isSelectableElement)
					this.SuspendSyncMouseEnter();

				maintainCapture = elementUnderCursor.OnMouseDown(e, isSelectableElement, ref captureElement);

				// Once we've lost activation treat it as if the element selection was aborted.
				if (parentFormDeactivated)
					maintainCapture = true;

				if (null != captureElement)
				{
					// If the mouse was released during the element's OnMouseDown,
					// get out of capture mode.
					if (0 == (Control.MouseButtons & e.Button))
					{
						this.currentMousePosition = MousePositionNotStored;

						captureElement.OnCaptureAborted();
						captureElement.Invalidate();
						return;
					}

					// Now use the control to capture the mouse.
					Utilities.SetControlCapture(control, true);
					this.elementWithCapture = captureElement;

					// store the control that the element captured the mouse for
					controlElementWithCapture = this;

					if (isSelectableElement)
						this.captureCursor = elementUnderCursor.GetAdjustableCursor(clickPoint);
					else
						this.captureCursor = elementUnderCursor.Cursor;

					return;
				}
			}
			finally
			{
				if (isSelectableElement)
					this.ResumeSyncMouseEnter(null == this.elementWithCapture);

				if (null != originalForm && null != formDeactivateHandler)
					originalForm.Deactivate -= formDeactivateHandler;
			}

			if (maintainCapture)
				return;

			// if the element did not ask for the mouse to be captured, route the
			// mouse down through the selection manager if the control supports it.
			if (!this.SupportsSelection(elementUnderCursor, e))
				return;

			ISelectionManager selectionManager = this.UltraControl.SelectionManager;

			if (null == selectionManager)
				return;

			ISelectableItem selectableItem = elementUnderCursor.SelectableItem;

			if (null == selectableItem)
				return;

			ISelectionStrategy strategy = selectionManager.GetSelectionStrategy(selectableItem);

			if (strategy == null)
				return;

			strategy.OnMouseMessage(selectableItem, ref mouseMessageInfo);

			// set the capture strategy based on whether the control has grabbed the mouse
			if (control.Capture)
			{
				this.strategyWithCapture = strategy;
				this.captureCursor = null;

				// store the control that the element captured the mouse for
				controlElementWithCapture = this;
			}
		}

		#endregion //ProcessMouseDownHelper

		#region ProcessMouseMoveHelper

		private void ProcessMouseMoveHelper( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			this.VerifyIfElementsChanged( true );

			if ( null == this.control || false == this.control.Enabled )
				return;

			this.VerifyCapture();

			// if we have mouse capture, route the message.
			if ( null != this.elementWithCapture )
			{
				// An element with capture can be disposed by a rebuild of the tree; capture is
				// then aborted and the move falls through to the normal hit test.
				if (this.elementWithCapture.Disposed)
					this.TerminateCapture(true);
				else
				{
					this.elementWithCapture.OnMouseMove(e);
					return;
				}
			}
            
			// Get the element underneath the cursor
			//
			UIElement elementUnderCursor = this.ElementFromPoint( new Point( e.X, e.Y ), UIElementInputType.MouseMove );

			// If a selection strategy has the capture, route the message to it.
			if ( null != this.strategyWithCapture )
			{
				// Ignore tiny movements around the mouse down point
				//
				if ( ! mouseDownPt.IsEmpty )
				{
					int xDiff = mouseDownPt.X - e.X;
					int yDiff = mouseDownPt.Y - e.Y;

					xDiff = ( xDiff <= 0 ) ? ( xDiff * -1 ) : xDiff;
					yDiff = ( yDiff <= 0 ) ? ( yDiff * -1 ) : yDiff;

					// Moves of less than 2 pixels on both axes from the press point are ignored,
					// so a shaky click does not start a drag. For example, a press at (10,10) and
					// a move to (11,9) gives diffs of 1 and 1 and is dropped; a move to (12,10) is
					// passed on.
					if ( xDiff < 2 && yDiff < 2 )
						return;
				}

				MouseMessageInfo mouseMessageInfo = new MouseMessageInfo( e.Button, MouseMessageType.Move, e.X, e.Y );

				ISelectableItem selItem = null;

				if ( null != elementUnderCursor )
					selItem = elementUnderCursor.SelectableItem;

				this.strategyWithCapture.OnMouseMessage( selItem, ref mouseMessageInfo );

				return;
			}

			this.ElementEntered( elementUnderCursor );

			if ( null != elementUnderCursor )
			{
				elementUnderCursor.OnMouseMove(e);
				
				this.CheckMouseHoverStatus(elementUnderCursor);
			}
		}

		#endregion ProcessMouseMoveHelper

		#region ProcessMouseUpHelper

		private void ProcessMouseUpHelper( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			UIElement element = null;

			this.mouseDownPt.X = 0;
			this.mouseDownPt.Y = 0;

			if ( null != this.elementWithCapture )
			{
				// TerminateCapture(false) runs before OnMouseUp, so the element sees capture
				// already released and OnCaptureAborted is not called, because this is a normal
				// end of capture.
				element = this.elementWithCapture;

				if ( this.TerminateCaptureOnMouseUp )
					this.TerminateCapture( false );

				// The element returns true to swallow the Click that Windows Forms raises after
				// this mouse up; ProcessClick reads and resets the flag.
				this.ignoreNextClick = element.OnMouseUp( e );
			}
			else
			{
				if ( null != this.strategyWithCapture )
				{
					ISelectionStrategy strategy = this.strategyWithCapture;

					this.TerminateCapture( false );

					MouseMessageInfo mouseMessageInfo = new MouseMessageInfo( e.Button, MouseMessageType.Up, e.X, e.Y );
					ISelectableItem selItem = null;

					this.VerifyIfElementsChanged( true );

					element = this.ElementFromPoint( new Point( e.X, e.Y ), UIElementInputType.MouseDownUp );

					if ( null != element )
						selItem = element.SelectableItem;

					strategy.OnMouseMessage( selItem, ref mouseMessageInfo );

					// a click that was held back while the strategy had the capture goes to the
					// embeddable element in which the mouse went down and up
					if ( null != element && this.clickPending )
					{
						EmbeddableUIElementBase embeddableElement = element.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

						if ( null != embeddableElement )
						{
							UIElement mouseDownElement = this.LastMouseDownFiredOnElement;

							if ( null != mouseDownElement && mouseDownElement.GetAncestor( typeof( EmbeddableUIElementBase ) ) == embeddableElement )
								embeddableElement.ProcessClick();
						}
					}

					return;
				}

				this.SyncMouseEntered( UIElementInputType.MouseDownUp );

				element = this.lastElementEntered;

				if ( null != element )
					this.ignoreNextClick = element.OnMouseUp( e );
			}

			// This handles a Click that was held back because capture was active during
			// ProcessClick. It runs now that capture is released, unless the element asked for it
			// to be ignored.
			if ( this.clickPending && null != element )
			{
				this.clickPending = false;

				if ( this.ignoreNextClick )
				{
					this.ignoreNextClick = false;
					return;
				}

				element.OnClick();
			}
		}

		#endregion // ProcessMouseUpHelper

		#region RestartHoverTimer

		private void RestartHoverTimer()
		{
			if (null != this.hoverTimer && this.hoverTimer.Enabled == true )
			{
				this.StartHoverTimer();
			}
		}

		#endregion //RestartHoverTimer

		#region StartHoverTimer

		private void StartHoverTimer()
		{
			// The timer needs to be stopped first to restart it
			if ( null != this.hoverTimer && this.hoverTimer.Enabled == true)
			{
				this.hoverTimer.Stop();
			}
            
			if (null == this.control || this.control.Disposing == true || this.control.IsDisposed == true || this.Disposed == true || false == this.control.IsHandleCreated)
				return;

			if ( null == this.hoverTimer )
			{
				this.hoverTimer = Utilities.CreateTimer();
				this.hoverTimer.Enabled = false;
				this.hoverTimer.Tick += new EventHandler( this.OnHoverTimer_Tick );
			}

			// A zero or negative delay, including the -1 not-yet-read value, falls back to 2000
			// ms.
			if (this.mouseHoverDelay > 0)
			{
				this.hoverTimer.Interval = this.mouseHoverDelay;
			}
			else
			{
				// if we don't have a valid interval use 2 secs
				this.hoverTimer.Interval = 2000;
			}

			// Save this info for timer check
			//
			lastMouseHoverRestartPosition = System.Windows.Forms.Cursor.Position;

			this.hoverTimer.Start();
		}

		#endregion //StartHoverTimer	

		#region StartTransitionTimer
		
		private void StartTransitionTimer(  )
		{
			if(this.transitionTimer != null && this.transitionTimer.Enabled)
				this.transitionTimer.Stop();
            
			if (null == this.control || this.control.Disposing == true || this.control.IsDisposed == true || this.Disposed == true)
				return;

			if (null == this.transitionTimer)
			{
				this.transitionTimer = Utilities.CreateTimer();
				this.transitionTimer.Enabled = false;
				this.transitionTimer.Tick += new EventHandler( this.OnTransitionTimer_Tick );
			}

			//set the new interval
			this.transitionTimer.Interval = TransitionInterval;

			this.transitionTimer.Start();
		}

		#endregion //StartTransitionTimer

		#region StopHoverTimer 
        
		private void StopHoverTimer()
		{
			if ( null != this.hoverTimer && this.hoverTimer.Enabled == true )
			{
				this.hoverTimer.Stop();
			}
		}

		#endregion //StopHoverTimer

		#region StopTransitionTimer

		private void StopTransitionTimer()
		{
			if ( null != this.transitionTimer  )
			{
				System.Windows.Forms.Timer oldCopy = this.transitionTimer;
				this.transitionTimer = null;

				// Unhook the tick event as well so the timer can't fire after the element is gone
				//
				oldCopy.Tick -= new EventHandler( this.OnTransitionTimer_Tick );
				oldCopy.Stop();
				oldCopy.Dispose();
			}
		}
    
		#endregion StopTransitionTimer
        
		#region SyncMouseEntered

		private void SyncMouseEntered()
		{
			this.SyncMouseEntered(false);
		}

		private void SyncMouseEntered(bool triggerMouseLeavesOnly)
		{
			this.SyncMouseEntered(triggerMouseLeavesOnly, UIElementInputType.MouseEnterLeave);
		}

		private void SyncMouseEntered(UIElementInputType inputType)
		{
			this.SyncMouseEntered(false, inputType);
		}

		private void SyncMouseEntered(bool triggerMouseLeavesOnly, UIElementInputType inputType)
		{
			this.SyncMouseEntered(triggerMouseLeavesOnly, inputType, false);
		}

		private void SyncMouseEntered(bool triggerMouseLeavesOnly, UIElementInputType inputType, bool ignoreLastElementEntered)
		{
			Point mousePosition;
			UIElement elementUnderCursor;

			if ( this.IsSyncMouseEnterSuspended )
				return;

			if ( this.control != null && this.control.IsDisposed == false )
			{
				// While the control is disposing or hidden the position is set to the int.MinValue
				// sentinel so that no element hit-tests true.
				if ( control.Disposing || control.Visible == false )
					mousePosition = new Point( int.MinValue, int.MinValue );
				else
					mousePosition = this.CurrentMousePosition;
				
				if (!control.Visible || !control.Enabled ||
					(this.mouseLeft && !this.IsDesignMode && false == this.ContainsVisibleControls) ||
					(null != control.Region && control.Region.IsVisible( mousePosition ) == false ) )
				{
					elementUnderCursor = null;
				}
				else if ( null != this.lastElementEntered && 
					false == ignoreLastElementEntered &&
					lastElementEntered.PointInElement( mousePosition ) &&
					!lastElementEntered.Disposed )
				{
					UIElement elem = this.lastElementEntered.ElementFromPoint( mousePosition, inputType );
					elementUnderCursor = elem ?? this.ElementFromPoint( mousePosition, inputType );
				}
				// Otherwise call ElementFromPoint to determine the element underneath the cursor.
				else
					elementUnderCursor = this.ElementFromPoint( mousePosition, inputType );

				this.ElementEntered( elementUnderCursor, triggerMouseLeavesOnly );
			}
		}

		#endregion //SyncMouseEntered	

		#region TerminateCapture

		private void TerminateCapture(bool aborted)
		{
			this.TerminateCapture(aborted, true );
		}

		private void TerminateCapture( bool aborted, bool cancelControlCapture )
		{
			// The thread-static owner is cleared first, so SyncMouseEntered at the end sees no
			// capture on this thread.
			if ( controlElementWithCapture == this )
				controlElementWithCapture = null;

			// Saved before the field is cleared so that the mouse-panning check below can still
			// compare against the element that had capture.
			UIElement captureElement = this.elementWithCapture;

			if ( null != this.elementWithCapture )
			{
				UIElement element = this.elementWithCapture;
				this.elementWithCapture = null;

				// forget about the capture cursor now.
				this.captureCursor = null;

				// cancelControlCapture is false only from mouse down, which releases element
				// capture but keeps the Windows capture the control took for the press.
				if ( ( null != this.control ) && ( this.control.Capture ) && cancelControlCapture )
					Utilities.SetControlCapture( this.control, false );

				if ( aborted )
					element.OnCaptureAborted();
			}

			//
			// If we are capturing through a strategy, release that.
			//
			if ( null != this.strategyWithCapture )
			{
				ISelectionStrategy strategy = this.strategyWithCapture;
				this.strategyWithCapture = null;

				// forget about the capture cursor now.
				this.captureCursor = null;

				if ( ( null != this.control ) && ( this.control.Capture ) )
					Utilities.SetControlCapture( this.control, false );

				if ( aborted )
					strategy.OnCancelMode();
			}

			// If the element with capture is the one involved in mouse panning,
			// tell it to cancel out.
			//
			if ( captureElement == UIElement.mousePanningParams.panningElement )
				UIElement.mousePanningParams.OnTerminateCapture();

			// Update the mouse entered elements since we may not get a mouse message
			// that would otherwise do so.
			//
			this.SyncMouseEntered();
		}

		#endregion //TerminateCapture

		#region VerifyCapture

		private void VerifyCapture()
		{
			// Another control element on this thread claims capture; it checks itself first, and
			// if that throws, for example because its control lost its handle, the thread-wide
			// owner is cleared so it cannot block this control.
			if ( null != controlElementWithCapture && controlElementWithCapture != this )
			{
				try
				{
					// Accessing the capture of a control that lost its handle may throw
					controlElementWithCapture.VerifyCapture();
				}
				catch (Exception)
				{
					ControlUIElementBase.controlElementWithCapture = null;
				}
			}
			
			// skip the test if we do not have captures
			if ( this.MouseCaptured )
			{
				// Element or strategy capture is only valid while the control still holds Windows
				// capture; if it was lost elsewhere the capture is ended as aborted.
				if (null == this.control || false == this.control.Capture)
				{
					this.TerminateCapture(true);
				}
			}
		}

		#endregion //VerifyCapture

		#region UnHookEvents

		private void UnHookEvents()
		{
			IControlElementEventProcessor eventProcessingControl = this.control as IControlElementEventProcessor;

			if (  null != eventProcessingControl )
			{
				if ( eventProcessingControl.HasControlUIElements )
					Utilities.RemoveControlElementFromEventProcessorElements(this, eventProcessingControl.ControlUIElements);
			}

			// Every handler is removed even if it was never added, since removing an absent
			// delegate has no effect. eventsHooked keeps this to one pass.
			if ( null != this.control && this.eventsHooked )
			{
				// unhook events
				this.eventsHooked = false;
				this.control.MouseDown -= new MouseEventHandler(this.ProcessMouseDown);
				this.control.MouseMove -= new MouseEventHandler(this.ProcessMouseMove);
				this.control.MouseUp -= new MouseEventHandler(this.ProcessMouseUp);
				this.control.MouseHover -= new EventHandler(this.ProcessMouseHover);
				this.control.MouseEnter -= new EventHandler(this.ProcessMouseEnter);
				this.control.MouseLeave -= new EventHandler(this.ProcessMouseLeave);
				this.control.Resize -= new EventHandler(this.ProcessResize);
				this.control.GotFocus -= new EventHandler(this.ProcessGotFocus);
				this.control.LostFocus -= new EventHandler(this.ProcessLostFocus);
				this.control.Click -= new EventHandler(this.ProcessClick);
				this.control.DoubleClick -= new EventHandler(this.ProcessDoubleClick);
				this.control.KeyDown -= new KeyEventHandler( this.ProcessKeyDown );
				this.control.FontChanged -= new EventHandler( this.ProcessFontChanged );
				this.control.VisibleChanged -= new EventHandler(this.ProcessVisibleChanged);
				this.control.Disposed -= new EventHandler(this.ProcessDisposed);
				this.control.ParentChanged -= new EventHandler(this.ProcessParentChanged);
				this.control.ControlAdded -= new ControlEventHandler(this.ProcessControlAdded);
				this.control.Invalidated -= new InvalidateEventHandler(this.ProcessInvalidated);
			}
		}

		#endregion UnHookEvents

		#region UpdateTransitionImage

		private void UpdateTransitionImage( TransitionInfo info )
		{
			// flag so we know when we are capturing the element's image
			// 
			info.CopyingElement = true;

			try
			{
				AlphaBlendMode mode = AlphaBlendMode.Optimized;

				if (this.ultraControl is UltraControlBase)
					mode = ((UltraControlBase)this.ultraControl).AlphaBlendMode;
				else if (this.ultraControl is UltraComponentControlManagerBase)
					mode = ((UltraComponentControlManagerBase)this.ultraControl).AlphaBlendMode;

				// create the image by drawing into a Graphics
				info.InitializeNewImage( CaptureNewImage( info.Element, mode ) );
			}
			finally
			{
				info.CopyingElement = false;
			}
		}

		#endregion //UpdateTransitionImage	

		#region VerifyIfElementsChanged

		private void VerifyIfElementsChanged( bool verify )
		{
			this.VerifyIfElementsChanged( verify, true );
		}

		private void VerifyIfElementsChanged( bool verify, bool syncMouseEntered )
		{
			// The flag is cleared before VerifyChildElements because verifying can mark elements
			// changed again and call back here; clearing it afterwards could loop forever or drop
			// a new change.
			if ( this.elementsChanged )
			{
				// Reset the flag before verifying to prevent an infinite loop
				//
				this.elementsChanged = false;

				if ( verify )
					this.VerifyChildElements(true);

				// Once the mouse has left there is nothing to enter, so capture checking and
				// re-syncing are skipped. Re-syncing is also skipped while any control element on
				// this thread holds capture, because the capture owner receives the mouse until it
				// is released.
				if ( !this.mouseLeft )
				{
					this.VerifyCapture();

					if ( null == ControlUIElementBase.controlElementWithCapture && syncMouseEntered )
						this.SyncMouseEntered();
				}
			}
		}

		#endregion //VerifyIfElementsChanged

		#region ShouldHookEvent

		private static bool ShouldHookEvent( ProcessEvent eventToHook, ProcessEvent eventFlags )
		{
			return ( eventToHook & eventFlags ) == eventToHook;
		}

		#endregion //ShouldHookEvent

		#region CaptureNewImage

		private Bitmap CaptureNewImage( UIElement element, AlphaBlendMode alphaMode )
		{
			Rectangle rect = element.Rect;

			Bitmap image = new Bitmap( rect.Width, rect.Height );

			// get the image within a graphics so we can call draw on it
			Graphics graphics = Graphics.FromImage( image );

			try
			{
				// The graphics are translated so that an element at (x,y) draws at the bitmap
				// origin; the bitmap is exactly the element's size.
				GraphicsTransform.TranslateGraphics( graphics, -rect.X, -rect.Y );

				ISupportGlass supportGlass = this.Control as ISupportGlass;
				// The alpha-blend graphics are turned off when the element overlaps the glass
				// transparent region.
				bool hasIntersectionWithTransparentArea = null != supportGlass && supportGlass.HasTransparentRegion 
					&& supportGlass.TransparentRegion.IsVisible( rect );

				this.Draw( graphics, rect, 
					false, alphaMode, 
					false,
					hasIntersectionWithTransparentArea, 
					null );
			}
			finally
			{
				if ( null != graphics )
					graphics.Dispose();
			}

			return image;
		}

		#endregion //CaptureNewImage 

		#region Mouse Event Queueing

		private void BeginQueueMouseEvents( MouseEventArgs e )
		{
			this.isQueueingMouseEvents = true;
			// Each deferral gets a new queue, and the first entry is the deferred mouse down. The
			// timer waits the system double-click time; if no second press arrives before it
			// ticks, the queue is replayed.
			this.recordedMouseEvents = new Queue<RecordedMouseEvent>();
			this.QueueMouseEvent( RecordedMouseEventType.MouseDown, e );
			this.queuedMouseEventOrigin = e.Location;

			// wait for the double click time before processing the queued mouse down
			this.doubleClickTimer = Utilities.CreateTimer();
			this.doubleClickTimer.Interval = SystemInformation.DoubleClickTime;
			this.doubleClickTimer.Tick += new EventHandler( this.DoubleClickTimer_Tick );
			this.doubleClickTimer.Start();
		}

		private void StopQueueMouseEvents( bool processQueuedEvents )
		{
			this.isQueueingMouseEvents = false;

			// The timer is stopped and dropped but not disposed, and its Tick handler stays
			// attached.
			if ( null != this.doubleClickTimer )
			{
				this.doubleClickTimer.Stop();
				this.doubleClickTimer = null;
			}

			if ( processQueuedEvents )
				this.ProcessRecordedMouseEvents();

			this.queuedMouseEventOrigin = null;
			this.recordedMouseEvents = null;
		}

		private void QueueMouseEvent( RecordedMouseEventType recordedMouseEventType, MouseEventArgs e )
		{
			RecordedMouseEvent recordedEvent = new RecordedMouseEvent();
			recordedEvent.MouseEventType = recordedMouseEventType;
			recordedEvent.Args = e;
			this.recordedMouseEvents.Enqueue( recordedEvent );
		}

		private void DoubleClickTimer_Tick( object sender, EventArgs e )
		{
			this.StopQueueMouseEvents( true );
		}

		/// <summary>
		/// A replayed mouse down goes straight to the helper with the already adjusted arguments,
		/// while moves and ups go through the public entry points. isQueueingMouseEvents is already
		/// false here, so they are not queued again.
		/// </summary>
		private void ProcessRecordedMouseEvents()
		{
			if ( null == this.recordedMouseEvents )
				return;

			try
			{
				this.isProcessingDeferredMouseEvents = true;

				while ( this.recordedMouseEvents.Count > 0 )
				{
					RecordedMouseEvent recordedEvent = this.recordedMouseEvents.Dequeue();

					switch ( recordedEvent.MouseEventType )
					{
						case RecordedMouseEventType.MouseDown:
							this.ProcessMouseDownHelper( this, recordedEvent.Args );
							break;
						case RecordedMouseEventType.MouseMove:
							this.ProcessMouseMove( this, recordedEvent.Args );
							break;
						case RecordedMouseEventType.MouseUp:
							this.ProcessMouseUp( this, recordedEvent.Args );
							break;
					}
				}
			}
			finally
			{
				this.isProcessingDeferredMouseEvents = false;
			}
		}

		/// <summary>
		/// Precondition: only valid while queuing, because queuedMouseEventOrigin is set only then;
		/// .Value throws otherwise.
		/// </summary>
		private bool HasMouseMovedBeyondDoubleClickThreshhold( MouseEventArgs e )
		{
			Point origin = this.queuedMouseEventOrigin.Value;
			Size distance = new Size( Math.Abs( e.Location.X - origin.X ), Math.Abs( e.Location.Y - origin.Y ) );
			Size doubleClickSize = ScaledSystemInformation.GetDoubleClickSize( this.Control );

			return distance.Width >= doubleClickSize.Width || distance.Height >= doubleClickSize.Height;
		}

		#endregion // Mouse Event Queueing

		#endregion // Private Methods

		#region Internal Methods

		#region ProcessClick

		internal void ProcessClick( object sender, System.EventArgs e )
		{
			this.clickPending = false;

			if ( null == this.control || this.control.Enabled == false )
			{
				this.ignoreNextClick = false;
				return;
			}

			// Click is deferred while capture is held; ProcessMouseUpHelper delivers it after
			// capture ends.
			if ( this.MouseCaptured )
			{
				this.clickPending = true;
				return;
			}
            
			this.SyncMouseEntered(UIElementInputType.MouseClick);

			if (this.lastElementEntered != null && false == this.ignoreNextClick)
				this.lastElementEntered.OnClick();

			this.ignoreNextClick = false;
		}

		#endregion //ProcessClick

		#region ProcessDoubleClick

		internal void ProcessDoubleClick( object sender, System.EventArgs e )
		{
			if ( this.control == null || this.control.Enabled == false )
				return;

			// A double click goes to the element that got the last real mouse down, with its
			// adjustable-area flag, so both halves of the gesture reach the same element even if
			// the tree under the mouse has changed.
			if ( this.LastMouseDownFiredOnElement != null )
			{
				this.LastMouseDownFiredOnElement.OnDoubleClick( this.lastMouseDownInAdjustableArea );
				return;
			}

			this.SyncMouseEntered(UIElementInputType.MouseDoubleClick);

			if (this.lastElementEntered != null)
				this.lastElementEntered.OnDoubleClick( false );
		}

		#endregion //ProcessDoubleClick

		#region ProcessFontChanged

		internal void ProcessFontChanged( object sender, System.EventArgs e )
		{
			this.OnFontChanged();
		}

		#endregion //ProcessFontChanged

		#region ProcessGotFocus

		internal void ProcessGotFocus(object sender, System.EventArgs e)
		{
			this.OnGotFocus(sender, e);
		}

		#endregion //ProcessGotFocus

		#region GetKeyActionMappingsForKeyCode

		internal KeyActionMappingBase[] GetKeyActionMappingsForKeyCode( System.Windows.Forms.Keys keyCode, SpecialKeys specialKeys )
		{
			KeyActionMappingsBase mappings = this.KeyActionMappings;

			if ( null == mappings )
				return null;

			return mappings.GetActionMappings( keyCode, this.CurrentState, specialKeys );
		}

		#endregion // GetKeyActionMappingsForKeyCode

		#region ProcessLostFocus

		internal void ProcessLostFocus(object sender, System.EventArgs e)
		{
			this.OnLostFocus(sender, e);
		}

		#endregion //ProcessLostFocus

		#region ProcessMouseDown

		internal void ProcessMouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// The event position is stored for the duration of the call so that
			// CurrentMousePosition matches this event and not the live cursor, which may have
			// moved already. The old value is restored so nested or replayed events each see their
			// own position.
			Point saveCurrentMousePosition = this.currentMousePosition;
			this.currentMousePosition = new Point( e.X, e.Y );

			try
			{
				Point adjustedMousePosition = this.AdjustMousePosition( this.currentMousePosition );

				if ( adjustedMousePosition.X != e.X || adjustedMousePosition.Y != e.Y )
				{
					e = new MouseEventArgs( e.Button, e.Clicks, adjustedMousePosition.X, adjustedMousePosition.Y, e.Delta );
				}

				this.ProcessMouseDownHelper( sender, e );
			}
			finally
			{
				this.currentMousePosition = saveCurrentMousePosition;
			}
		}

		#endregion //ProcessMouseDown
 
		#region ProcessMouseEnter

		internal void ProcessMouseEnter( object sender, System.EventArgs e )
		{
			this.mouseLeft = false;
			this.mouseHoverReceived = false;

			if ( null == this.control || false == this.control.Enabled )
				return;

			// verify capture after a mouse enter in case the click
			// is received but the mouse actually left prior to the
			// notification being received.
			this.VerifyCapture();

			if ( false == this.MouseCaptured )
				this.SyncMouseEntered(UIElementInputType.MouseEnterLeave);
		}

		#endregion //ProcessMouseEnter

		#region ProcessMouseHover

		internal void ProcessMouseHover( object sender, System.EventArgs e )
		{
			this.VerifyIfElementsChanged( true );

			// The system hover time is read once, at the first hover, and reused by
			// StartHoverTimer; until then -1 makes the timer fall back to 2000 ms.
			if (-1 == this.mouseHoverDelay)
				this.mouseHoverDelay = SystemInformation.MouseHoverTime;

			this.mouseHoverReceived = true;
			
			if (null == this.control || false == this.control.Enabled)
				return;

			this.VerifyCapture();

			//If we have captured the mouse we should do nothing else. 
			if (this.MouseCaptured)
				return;
			
			if (null == this.Control || this.Control.IsDisposed == true || this.Control.Disposing == true)
				return;

			Point currentPosition = this.CurrentMousePosition;

			//make sure we try again if we fail to find an element that wants hover the first time around
			//
			this.lastElementThatWantedHover = null;
			this.mouseHoverFired = false;

			UIElement elementUnderMouse = this.ElementFromPoint(currentPosition, UIElementInputType.MouseHover);

			this.NotifyMouseHover(elementUnderMouse);
		}

		#endregion //ProcessMouseHover

		#region ProcessMouseLeave

		internal void ProcessMouseLeave( object sender, System.EventArgs e )
		{
			this.mouseLeft = true;
			this.StopHoverTimer();

			// Setting this to false, to tell the mouse that we do not know if
			// the mouse has hovered over the control or not. Once we get an
			// actual mouse hover then we will set it to true.
			this.mouseHoverReceived = false;

			if ( null == this.control )
				return;		
	
			this.VerifyCapture();

			if ( false == this.MouseCaptured )
				this.SyncMouseEntered( true, UIElementInputType.MouseEnterLeave );
		}

		#endregion //ProcessMouseLeave

		#region ProcessMouseMove

		internal void ProcessMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// While a deferred mouse down waits for a possible double click, small moves are
			// queued. A move of at least the system double-click size on either axis flushes the
			// queue and is then handled live.
			if (this.isQueueingMouseEvents)
			{
				if (this.HasMouseMovedBeyondDoubleClickThreshhold(e))
					StopQueueMouseEvents(true);
				else
				{
					this.QueueMouseEvent(RecordedMouseEventType.MouseMove, e);
					return;
				}
			}

			Point saveCurrentMousePosition = this.currentMousePosition;
			this.currentMousePosition = new Point( e.X, e.Y );

			bool saveInMouseMove = this.inMouseMove;

			try
			{
				this.inMouseMove = true;

				Point adjustedMousePosition = this.AdjustMousePosition( this.currentMousePosition );

				if ( adjustedMousePosition.X != e.X || adjustedMousePosition.Y != e.Y )
				{
					e = new MouseEventArgs( e.Button, e.Clicks, adjustedMousePosition.X, adjustedMousePosition.Y, e.Delta );
				}

				this.ProcessMouseMoveHelper( sender, e );
			}
			finally
			{
				// lastMouseMovePoint holds the raw position of the last move;
				// CheckMouseHoverStatus compares against it to ignore move events that did not
				// actually move.
				this.lastMouseMovePoint = this.currentMousePosition;
				this.inMouseMove = saveInMouseMove;
				this.currentMousePosition = saveCurrentMousePosition;
			}
		}

		#endregion ProcessMouseMove

		#region ProcessMouseUp

		internal void ProcessMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Mouse ups during queuing are always queued, so the replay sees down, moves and up in
			// their original order.
			if (this.isQueueingMouseEvents)
			{
				this.QueueMouseEvent(RecordedMouseEventType.MouseUp, e);
				return;
			}

			Point saveCurrentMousePosition = this.currentMousePosition;
			this.currentMousePosition = new Point( e.X, e.Y );

			try
			{
				Point adjustedMousePosition = this.AdjustMousePosition( this.currentMousePosition );

				if ( adjustedMousePosition.X != e.X || adjustedMousePosition.Y != e.Y )
				{
					e = new MouseEventArgs( e.Button, e.Clicks, adjustedMousePosition.X, adjustedMousePosition.Y, e.Delta );
				}

				this.ProcessMouseUpHelper( sender, e );
			}
			finally
			{
				this.currentMousePosition = saveCurrentMousePosition;
			}
		}

		#endregion //ProcessMouseUp

		#region ProcessParentChanged

		internal void ProcessParentChanged(object sender, System.EventArgs e)
		{
			// force it to update
			this.inkProviderListVersion = Int32.MinValue;

			if ( control.IsHandleCreated )
				this.DirtyChildElements(true);
		}

		#endregion // ProcessParentChanged

		#region ProcessResize

		internal void ProcessResize(object sender, System.EventArgs e)
		{
			// If the control hasn't been created yet, there's nothing to do here.
			if ( false == this.Control.Created )
				return;

			// After updating the rect of the element we need to immediately invalidate the control.
			// If we don't do the latter the rect and paint happen out of sync.
			this.Rect = this.control.ClientRectangle;
			this.Invalidate();
		}

		#endregion //ProcessResize

		#region ProcessVisibleChanged

		internal void ProcessVisibleChanged( object sender, System.EventArgs e )
		{
			this.SyncMouseEntered();
		}

		#endregion // ProcessVisibleChanged

		#region ProcessDisposed

		internal void ProcessDisposed( object sender, System.EventArgs e )
		{
			if (this.mouseEventMgr != null)
				this.mouseEventMgr.Dispose();

			if ( lastToolTipUltraControl == this.ultraControl )
				ControlUIElementBase.HideToolTipImmediately();
            
			// The control is already disposed, so capture release and syncing may throw; any error
			// is swallowed so that the timers and event hooks below are still released.
			try
			{
				this.TerminateCapture();

				// Release the references to the entered elements so they can be collected.
				//
				this.SyncMouseEntered( true );
			}
			catch {}

			this.StopHoverTimer();
			this.UnHookEvents();
		}

		#endregion //ProcessDisposed

		#region BeginVerifyChildElements

		internal void BeginVerifyChildElements()
		{
			verifyChildElementsVersion++;
		}
        
		#endregion //BeginVerifyChildElements

		#region EndVerifyChildElements

		/// <summary>
		/// Nested begin/end pairs count the depth; the completion callback runs only when the
		/// outermost verify ends.
		/// </summary>
		internal void EndVerifyChildElements( UIElement verifiedElement, bool recursive )
		{
			verifyChildElementsVersion--;

			if ( this.verifyChildElementsVersion > 0 )
				return;

			this.OnVerifyChildElementsComplete(verifiedElement, recursive);
		}
		#endregion //EndVerifyChildElements

		#region CaptureOldImage

		/// <summary>
		/// Captures the visible state of a <see cref="UIElement"/>.
		/// </summary>
		/// <param name="element">The element that serves as the source when reconstructing its image.</param>
		/// <returns>Visual representation of the visible state of the element provided.</returns>
		internal static Bitmap CaptureOldImage(UIElement element)
		{
			Control control = element.Control;
			Rectangle rect = element.Rect;
			Bitmap bmp;

			if (control is ISupportGlass &&
				((ISupportGlass)control).HasTransparentRegion)
			{
				// On glass the image is copied from the screen, which is in device pixels, so size
				// and position are scaled. For example, with a factor of 1.25 a 10x7 element
				// copies 13x9 pixels.
				float factor = DrawUtility.ScalingFactor;
				Size size = new Size((int)Math.Ceiling(rect.Size.Width * factor), (int)Math.Ceiling(rect.Size.Height * factor));
				bmp = new Bitmap(size.Width, size.Height);

				using (Graphics g = Graphics.FromImage(bmp))
				{
					Point pt = control.PointToScreen(rect.Location);
					try
					{
						pt = new Point((int)Math.Ceiling(pt.X * factor), (int)Math.Ceiling(pt.Y * factor));
						g.CopyFromScreen(pt, Point.Empty, size);
					}
					// Copying from the screen may fail; in that case return null so
					// the element's old image is left as is.
					catch (System.ComponentModel.Win32Exception)
					{
						bmp = null;
					}
				}
			}
			else
			{
				bmp = new Bitmap(rect.Width, rect.Height);

				using (Graphics targetGraphics = control.CreateGraphics())
				{   
					using (Graphics g = Graphics.FromImage(bmp))
					{   
						Utilities.CopyGraphics(g, Point.Empty, targetGraphics, rect);
					}
				}
			}

			return bmp;
		}

		#endregion // CaptureOldImage

		#region GetTransitionInfo

		internal TransitionInfo GetTransitionInfo( UIElement element )
		{
			TransitionInfo info = null;
			
			if ( null != this.transitionTable )
				this.transitionTable.TryGetValue( element, out info );

			// The new image is captured lazily on the first request after being cleared.
			// CopyingElement stops the recursion, because CaptureNewImage draws the element, and
			// drawing asks for this transition info again.
			if ( null != info && null == info.NewImage && false == info.CopyingElement )
				this.UpdateTransitionImage( info );

			return info;
		}

		#endregion //GetTransitionInfo

		#region InitiateTransition
		
		internal void InitiateTransition(
			TransitionSettings settings,
			Transition transition,
			UIElement element )
		{
			if ( null == this.control || this.control.Disposing == true || this.control.IsDisposed == true )
				return;
            
			// Do not apply transitioning to the element if any of the decendant elements has an 
			// animating image.
			//
			if ( AnimatedImageManager.HasAnimatingDecendantElement( element ) )
				return;

			if ( null == this.transitionTable )
				this.transitionTable = new Dictionary<UIElement,TransitionInfo>();

			// if there is an existing transition, stop it
			TransitionInfo transitionInfo;
			// A running transition for the same element is disposed and replaced, so an element
			// has at most one active entry.
			if ( transitionTable.TryGetValue( element, out transitionInfo ) )
				transitionInfo.Dispose();

			// create the new transition
			transitionInfo = new TransitionInfo( element, transition, settings );

			// If the old image could not be captured there is nothing to transition
			//
			if (transitionInfo.OldImage == null)
			{
				transitionInfo.Dispose();
				return;
			}

			this.transitionTable[element] = transitionInfo;

			// if we don't have a transition timer then create it
			if ( null == this.transitionTimer )
				this.StartTransitionTimer();
		}

		#endregion //InitiateTransition

		#region TerminateCaptureInternal
		/// <summary>
		/// Terminates mouse capture. If preventSyncMouseEntered is true then the SyncMouseEntered
		/// is suspended while the capture is terminated.
		/// </summary>
		internal void TerminateCaptureInternal( bool preventSyncMouseEntered )
		{
			try 
			{
				if ( preventSyncMouseEntered )
					this.SuspendSyncMouseEnter( );

				this.TerminateCapture( );
			}
			finally
			{
				if ( preventSyncMouseEntered )
					this.ResumeSyncMouseEnter( false );
			}
		}
		#endregion // End of TerminateCaptureInternal

		#region OnTouchProviderStateChange
		/// <summary>
		/// Method which is invoked when the state of a touch capable component has changed.
		/// </summary>
		/// <seealso cref="OnTouchProviderRegistrationChanged"/>
		internal void OnTouchProviderStateChange() 
		{
			this.areTouchMetricsEnabledCache = null;
		}
		#endregion //OnTouchProviderStateChange

		#region OnTouchProviderRegistrationChanged
		/// <summary>
		/// Method which is invoked when the list of registered touch providers have changed.
		/// </summary>
		/// <seealso cref="OnTouchProviderStateChange"/>
		internal void OnTouchProviderRegistrationChanged()
		{
			this.areTouchMetricsEnabledCache = null;
		}
		#endregion //OnTouchProviderRegistrationChanged

		#endregion // Internal Methods

		#region ToolTip Methods

		#region GetAncestorWithToolTipItem

		static private UIElement GetAncestorWithToolTipItem( UIElement element )
		{
			while ( null != element )
			{
				if ( null != element.ToolTipItem )
					break;

				element = element.Parent;
			}

			return element;
		}

		#endregion // GetAncestorWithToolTipItem

		#region HideToolTipImmediately

		static private void HideToolTipImmediately()
		{
			// The timer is disposed before the tooltip, and both statics are cleared, so a later
			// enter sees no tooltip showing.
			ControlUIElementBase.DisposeToolTipTimer();
			ControlUIElementBase.DisposeToolTip();
			ControlUIElementBase.lastToolTipElement = null;
			ControlUIElementBase.lastToolTipUltraControl = null;
		}

		#endregion // HideToolTipImmediately

		#region DisposeTooltip

		static private void DisposeToolTip()
		{
			if ( null != ControlUIElementBase.toolTip )
			{
				ControlUIElementBase.toolTip.Hide();
				ControlUIElementBase.toolTip.Dispose();
				ControlUIElementBase.toolTip = null;
			}
		}

		#endregion // DisposeToolTip

		#region DisposeToolTipTimer

		static private void DisposeToolTipTimer()
		{
			if ( null != ControlUIElementBase.toolTipHideTimer )
			{
				// Use a local variable rather than the static property
				System.Windows.Forms.Timer timer = ControlUIElementBase.toolTipHideTimer;
				// The field is cleared before disposing, so a tick arriving during disposal finds
				// no timer and the property recreates one only when needed.
				ControlUIElementBase.toolTipHideTimer = null;

				timer.Enabled = false;
				timer.Dispose();
			}
		}

		#endregion // DisposeToolTipTimer

		#region HideToolTip

		static private void HideToolTip()
		{
			if ( null != ControlUIElementBase.toolTip )
				ControlUIElementBase.toolTip.Hide();

			// Hiding is delayed 200 ms by the shared timer, so moving straight onto another
			// tooltip element still counts as showing and switches at once.
			ControlUIElementBase.ToolTipHideTimer.Interval = ControlUIElementBase.ToolTipHideDelay;
			ControlUIElementBase.ToolTipHideTimer.Enabled = true;
		}

		#endregion // HideToolTip

		#region HideToolTipDelayed

		private static void HideToolTipDelayed(int autoPopDelay)
		{
			// stop and reset the delay. the new AutoPopDelay
			// value will be used
			ControlUIElementBase.ToolTipHideTimer.Enabled = false;

			if (autoPopDelay > 0)
			{
				// start timer
				ControlUIElementBase.ToolTipHideTimer.Interval = autoPopDelay;
				ControlUIElementBase.ToolTipHideTimer.Enabled = true;
			}
		}

		#endregion // HideToolTipDelayed	

		#region LastToolTipElement

		static private UIElement LastToolTipElement
		{
			get { return ControlUIElementBase.lastToolTipElement; }
		}

		#endregion // LastToolTipElement

		#region MouseEnterToolTipElement

		static private void MouseEnterToolTipElement( ControlUIElementBase controlElement, IUltraControl ultraControl, UIElement element )
		{
			if ( null == element || null == element.ToolTipItem )
				return;

			// A tooltip is only shown on mouse enter while another tooltip is being displayed;
			// otherwise the element waits for the mouse to hover.
			bool isShowingToolTip = 
				null != ControlUIElementBase.toolTipHideTimer || (null != ControlUIElementBase.toolTip && ControlUIElementBase.toolTip.IsVisible);

			if ( !isShowingToolTip || ControlUIElementBase.lastToolTipElement == element )
				return;
            
			// if we entered a new control then immediately hide any tooltip that may
			// be displayed for another control
			if ( ControlUIElementBase.lastToolTipUltraControl != ultraControl )
			{
				ControlUIElementBase.HideToolTipImmediately();
				return;
			}

			// get the current mouse position
			Point clientPt = Control.MousePosition;

			// create the toolTipInfo object
			ToolTipInfo toolTipInfo = new ToolTipInfo( clientPt );

			// let the item set the toolTipInfo using the data it contains
			toolTipInfo = element.ToolTipItem.GetToolTipInfo( clientPt, element, ControlUIElementBase.lastToolTipElement, toolTipInfo );

			// ignore the message if we're not going to display it
			if ( !toolTipInfo.HasToolTip )
			{
				element = ControlUIElementBase.GetAncestorWithToolTipItem( element.Parent );

				if ( null != element )
					ControlUIElementBase.MouseEnterToolTipElement(controlElement, ultraControl, element);

				return;
			}
            
			// make sure the timer which will hide the last tooltip (if any) is disabled
			ControlUIElementBase.DisposeToolTipTimer();
            
			// if the item wants its tooltip to display when the mouse hovers, do not
			// display it here
			if ( !toolTipInfo.DelayUntilMouseHover )
			{
				if (controlElement != null)
				{
					bool handled = controlElement.OnBeforeDisplayToolTip(ultraControl, element, ref toolTipInfo, ControlUIElementBase.ToolTipTrigger.MouseEnter);

					// On enter an empty text also cancels the tooltip; the hover path below checks
					// only the callback result.
					if (!handled || string.IsNullOrEmpty(toolTipInfo.ToolTipText))
						return;
				}

				ControlUIElementBase.ShowToolTip(ultraControl, element, toolTipInfo);
			}
		}

		#endregion // MouseEnterToolTipElement	

		#region MouseLeaveToolTipElement
		
		private static void MouseLeaveToolTipElement(IUltraControl ultraControl, UIElement element)
		{
			// hide the tool tip if the element leaving this one has the tool tip
			if ( element == ControlUIElementBase.lastToolTipElement )
				ControlUIElementBase.HideToolTip();
		}

		#endregion // MouseLeaveToolTipElement	

		#region MouseHoverToolTipElement

		static private void MouseHoverToolTipElement( ControlUIElementBase controlElement, IUltraControl ultraControl, UIElement element )
		{
			// don't show again if already up
			if (element == ControlUIElementBase.LastToolTipElement)
				return;

			// don't show the tooltip for the element that has the mouse captured
			if ( null != ControlUIElementBase.ControlElementWithMouseCapture && ControlUIElementBase.ControlElementWithMouseCapture.ElementWithMouseCapture == element )
				return;

			Point clientPt = Control.MousePosition;

			// create the toolTipInfo
			ToolTipInfo toolTipInfo = new ToolTipInfo( clientPt );

			// let the child element know that we're about to display its tooltip
			toolTipInfo = element.ToolTipItem.GetToolTipInfo(Control.MousePosition, element, lastToolTipElement, toolTipInfo);

			// do nothing if we don't want to show the tooltip
			if ( !toolTipInfo.HasToolTip )
			{
				element = ControlUIElementBase.GetAncestorWithToolTipItem(element.Parent);

				if ( null != element )
					ControlUIElementBase.MouseHoverToolTipElement(controlElement, ultraControl, element);

				return;
			}

			if (controlElement != null)
			{
				bool handled = controlElement.OnBeforeDisplayToolTip(ultraControl, element, ref toolTipInfo, ControlUIElementBase.ToolTipTrigger.MouseHover);

				if (!handled)
					return;
			}

			ControlUIElementBase.ShowToolTip(ultraControl, element, toolTipInfo);
		}

		#endregion // MouseHoverToolTipElement Method	

		#region ShowToolTip
		static private void ShowToolTip(IUltraControl ultraControl, UIElement element, ToolTipInfo toolTipInfo)
		{
			ControlUIElementBase controlElement = element == null ? null : element.ControlElement;
			Control control = controlElement == null ? null : controlElement.Control;

			// don't show it if we're in designMode
			if ( null != control && null != control.Site && control.Site.DesignMode )
				return;

			if ( null == ControlUIElementBase.toolTip )
				ControlUIElementBase.toolTip = new ToolTip( element.Control, ultraControl.ComponentRole );
			else
				ControlUIElementBase.toolTip.Hide();

			ControlUIElementBase.lastToolTipElement = element;
			ControlUIElementBase.lastToolTipUltraControl = ultraControl;
            
			ToolTip Ttp = ControlUIElementBase.toolTip;

			// initialize the toolTip with values from the info object
			Ttp.ToolTipText = toolTipInfo.ToolTipText;

			Color color = toolTipInfo.BackColor;

			if (color.IsEmpty)
				Ttp.BackColor = SystemColors.Info;
			else
				Ttp.BackColor = toolTipInfo.BackColor;

			color = toolTipInfo.BorderColor;

			if (!color.IsEmpty )
				Ttp.BorderColor = toolTipInfo.BorderColor;

			color = toolTipInfo.ForeColor;

			if (color.IsEmpty)
				Ttp.ForeColor = SystemColors.InfoText;
			else
				Ttp.ForeColor = toolTipInfo.ForeColor;

			// The delays are zero because this class controls timing itself: hover decides when to
			// show and the hide timer decides when to close.
			Ttp.InitialDelay = 0;
			Ttp.AutoPopDelay = 0;
			Ttp.BorderStyle = toolTipInfo.BorderStyle;
			Ttp.ToolTipTextStyle = toolTipInfo.ToolTipTextStyle;
			Ttp.ToolTipTitle = toolTipInfo.Title;

			// If the ToolTipInfo doesn't have a font then use the default font.
			if (toolTipInfo.Font != null)
			{
				Ttp.Font = toolTipInfo.Font;
			}
			else
			{
				Font defaultFont = new Font("Tahoma", 8);
				Ttp.Font = defaultFont;
				// The font is disposed at once because the tooltip is expected to keep its own
				// copy of the assigned font.
				defaultFont.Dispose();
			}

			// If DisplayStyle is default then get the tooltip display style based on the element.
			//
			if ( null != controlElement && toolTipInfo.DisplayStyle == ToolTipDisplayStyle.Default )
				Ttp.DisplayStyle = controlElement.DefaultToolTipDisplayStyle;
			else
				Ttp.DisplayStyle = toolTipInfo.DisplayStyle;

			Ttp.ToolTipImage = toolTipInfo.ToolTipImage;
			Ttp.CustomToolTipImage = toolTipInfo.CustomToolTipImage;

			// If the ToolTipInfo doesn't have a title font then use the default font.
			if (toolTipInfo.TitleFont != null)
			{
				Ttp.TitleFont = toolTipInfo.TitleFont;
			}
			else
			{
				Font defaultFont = new Font("Tahoma", 8);
				Ttp.TitleFont = defaultFont;
				defaultFont.Dispose();
			}

			// sync the window owner if available
			if ( null != Ttp.OwningControl )
			{
				// catch any exception here to prevent a crash
				try
				{
					// Use the form of the owning control so its double click settings are used.
					Ttp.Owner = Ttp.OwningControl.FindForm();
				}
				catch {}
			}

			bool adjustLeft    = toolTipInfo.AdjustLeft    != DefaultableBoolean.False;
			bool adjustTop     = toolTipInfo.AdjustTop     != DefaultableBoolean.False;
			bool adjustWidth   = toolTipInfo.AdjustWidth   != DefaultableBoolean.False;
			bool excludeX      = toolTipInfo.ExcludeX      != DefaultableBoolean.False;
			bool excludeY      = toolTipInfo.ExcludeY      != DefaultableBoolean.False;

			// An editor tooltip is shown when both an editor and its owner are provided.
			//
			bool showingEditTooltip = null != toolTipInfo.Editor && null != toolTipInfo.EditorOwner;

			Ttp.ShowWhenOwningFormInactive = toolTipInfo.ShowWhenOwningFormInactive;

			if ( !showingEditTooltip )
			{
				// Pass the location as the last parameter unless a size was specified and the
				// embeddable editor size should not be calculated.
				//
				Ttp.Show( 
					new Rectangle( toolTipInfo.Location, toolTipInfo.Size ),
					toolTipInfo.MaxWidth,
					adjustLeft,
					adjustTop,
					adjustWidth,
					toolTipInfo.ExclusionRect,
					excludeX, excludeY,
					! toolTipInfo.Size.IsEmpty && toolTipInfo.CalculateEmbeddableEditorSize == DefaultableBoolean.False
						? Point.Empty : toolTipInfo.Location,
					toolTipInfo.AlignRight );
			}
			else
			{
				bool calcEmbeddableEditorSize = toolTipInfo.CalculateEmbeddableEditorSize == DefaultableBoolean.False ? false : true;

				Ttp.Show( new Rectangle( toolTipInfo.Location, toolTipInfo.Size ),
					calcEmbeddableEditorSize,
					adjustLeft, adjustTop, toolTipInfo.ExclusionRect,
					excludeX, excludeY,
					toolTipInfo.Editor, toolTipInfo.EditorOwner,
					toolTipInfo.EditorOwnerContext,
					toolTipInfo.AlignRight );
			}

			// calculate the amount of time the the tooltip should appear
			int autoPopDelay = toolTipInfo.AutoPopDelay;

			//default to standard autoPopDelay if no new value has been specified.
			if (-1 == autoPopDelay)
				autoPopDelay = ToolTip.DEFAULT_AUTO_POP_DELAY;
			
			// hide the tooltip after its shown the tooltip for the calculated amount of time	
			ControlUIElementBase.HideToolTipDelayed(autoPopDelay);
		}

		#endregion // ShowToolTip

		#region WillDisplayTooltipViaToolTipItem

		internal static bool WillDisplayTooltipViaToolTipItem( UIElement elem )
		{
			IToolTipItem tooltipItem = elem != null ? elem.ToolTipItem : null;

			if ( tooltipItem != null )
			{
				Point clientPt = Control.MousePosition;

				// create the toolTipInfo
				ToolTipInfo toolTipInfo = new ToolTipInfo( clientPt );

				// get the child's tooltip info
				ToolTipInfo toolTipInfoNew = tooltipItem.GetToolTipInfo( clientPt, elem, lastToolTipElement, toolTipInfo );

				if ( toolTipInfoNew.HasToolTip )
					return true;
			}

			return false;
		}

		#endregion // WillDisplayTooltipViaToolTipItem Method	

		#region OnToolTipHideTimerTick

		private static void OnToolTipHideTimerTick( object sender, EventArgs e )
		{
			ControlUIElementBase.HideToolTipImmediately();
		}

		#endregion // OnToolTipHideTimerTick	

		#endregion // ToolTip Methods

		#endregion // Methods

		#region DrawingVersion

		internal int DrawingVersion { get { return this.drawingVersion; } }

		internal void BumpDrawingVersion()
		{
			// The counter wraps from int.MaxValue to int.MinValue without overflowing, so
			// consumers should test only for inequality, not order.
			if ( this.drawingVersion < int.MaxValue )
				this.drawingVersion++;
			else
				this.drawingVersion = int.MinValue;
		}

		#endregion // DrawingVersion

		#region Enums

		#region ProcessEvent Enum

		/// <summary>
		/// Flags indicating which events of the control are processed.
		/// </summary>
		[Flags]
		protected internal enum ProcessEvent
		{
			/// <summary>No events</summary>
			None = 0,
			/// <summary>Click</summary>
			Click = 1,
			/// <summary>Disposed</summary>
			Disposed = 2,
			/// <summary>DoubleClick</summary>
			DoubleClick = 4,
			/// <summary>FontChanged</summary>
			FontChanged = 8,
			/// <summary>GotFocus</summary>
			GotFocus = 16,
			/// <summary>KeyDown</summary>
			KeyDown = 32,
			/// <summary>LostFocus</summary>
			LostFocus = 64,
			/// <summary>MouseDown</summary>
			MouseDown = 128,
			/// <summary>MouseEnter</summary>
			MouseEnter = 256,
			/// <summary>MouseHover</summary>
			MouseHover = 512,
			/// <summary>MouseLeave</summary>
			MouseLeave = 1024,
			/// <summary>MouseMove</summary>
			MouseMove = 2048,
			/// <summary>MouseUp</summary>
			MouseUp = 4096,
			/// <summary>ParentChanged</summary>
			ParentChanged = 8192,
			/// <summary>Resize</summary>
			Resize = 16384,
			/// <summary>VisibleChanged</summary>
			VisibleChanged = 32768,
			/// <summary>All events</summary>
			All = 65535,
		}

		#endregion // ProcessEvent Enum

		#region RecordedMouseEventType Enum

		private enum RecordedMouseEventType
		{
			MouseDown = 0,
			MouseMove = 1,
			MouseUp = 2,
		}

		#endregion // RecordedMouseEventType Enum

		#region ToolTipTrigger Enum
		/// <summary>
		/// Indicates how the tool tip was triggered.
		/// </summary>
		protected enum ToolTipTrigger
		{
			/// <summary>
			/// Tool tip was activated when the mouse hovered over the area.
			/// </summary>
			MouseHover,

			/// <summary>
			/// Tool tip was activated when the mouse entered the area.
			/// </summary>
			MouseEnter
		};
		#endregion // ToolTipTrigger

		#endregion // Enums

		#region RecordedMouseEvent Class

		private class RecordedMouseEvent
		{
			public RecordedMouseEventType MouseEventType { get; set; }

			public MouseEventArgs Args { get; set; }
		}

		#endregion // RecordedMouseEvent Class

		#region MouseEventManager Class

		private class MouseEventManager : ChildControlEventManager
		{
			#region Member Variables

			private ControlUIElementBase controlElement;
			private System.Windows.Forms.Timer		timer;
			private System.Windows.Forms.Control		lastMouseMessageCtrl;
			private Point	lastMouseMovePt = ControlUIElementBase.UnsetPoint;

			#endregion // Member Variables

			internal MouseEventManager( ControlUIElementBase controlElement ) : base( controlElement.Control )
			{
				this.controlElement = controlElement;
			}

			#region OnDispose

			protected override void OnDispose()
			{
				base.OnDispose ();

				this.StopTimer();
			}

			#endregion //OnDispose

			#region HookControl

			protected override void HookControl(System.Windows.Forms.Control control)
			{
				// hook into mouse messages of child controls so we can time out the
				// MouseEnter cycle based on the mouse moving off of the control
				if ( control != this.RootControl )
				{
					control.MouseEnter +=new EventHandler(this.OnMouseEnter);
					control.MouseLeave +=new EventHandler(this.OnMouseLeave);
					control.MouseMove +=new MouseEventHandler(this.OnMouseMove);
				}
				else
				{
					// If the control is the root control then hook into mouse wheel messages
					// instead
					control.MouseWheel +=new MouseEventHandler(this.OnMouseWheel);
				}
			}

			#endregion //HookControl 
    
			#region UnhookControl

			protected override void UnhookControl(System.Windows.Forms.Control control)
			{
				// Make sure we stop our timer if the control it is bound to is going away
				if (control == this.lastMouseMessageCtrl)
					this.StopTimer();

				if ( control != this.RootControl )
				{
					control.MouseEnter -=new EventHandler(this.OnMouseEnter);
					control.MouseLeave -=new EventHandler(this.OnMouseLeave);
					control.MouseMove -=new MouseEventHandler(this.OnMouseMove);
				}
				else
				{
					control.MouseWheel -=new MouseEventHandler(this.OnMouseWheel);
				}
			}

			#endregion //UnhookControl

			#region StartTimer

			private void StartTimer(System.Windows.Forms.Control control)
			{
				// A moving mouse keeps restarting the 100 ms timer. It ticks only after 100 ms
				// with no movement or wheel, and then re-syncs if the mouse is over a child
				// control.
				if ( this.timer != null )
				{
					this.lastMouseMessageCtrl = control;

					// just restart the timer
					this.timer.Stop();

					// Stop may re-enter through a tick that clears the timer, so it is checked
					// again before restarting.
					if ( this.timer != null )
						this.timer.Start();
				}
				else 
				{
					// record the control
					this.lastMouseMessageCtrl = control;
					this.lastMouseMovePt = ControlUIElementBase.UnsetPoint;

					this.timer = Utilities.CreateTimer();
					this.timer.Interval = 100;
					this.timer.Tick +=new EventHandler(this.OnTimerTick);
					this.timer.Start();
				}
			}

			#endregion // StartTimer

			#region StopTimer

			private void StopTimer()
			{
				this.lastMouseMessageCtrl = null;
				this.lastMouseMovePt = ControlUIElementBase.UnsetPoint;

				if ( this.timer != null )
				{
					// Set the field to null BEFORE stopping the timer to avoid re-entrancy.
					System.Windows.Forms.Timer timer = this.timer;
					// The field is cleared before disposing, so a re-entrant tick or StartTimer
					// creates a new timer instead of using the one being disposed.
					this.timer = null;

					timer.Tick -= new EventHandler(this.OnTimerTick);
					timer.Enabled = false;
					timer.Dispose();
				}
			}

			#endregion // StopTimer

			#region OnMouseEnter

			private void OnMouseEnter( object sender, EventArgs e )
			{
				// Entering a child control counts as leaving this control's elements, so mouseLeft
				// is set and SyncMouseEntered fires the leaves; SyncMouseEntered ignores mouseLeft
				// while visible children remain.
				this.controlElement.mouseLeft = true;
				this.controlElement.SyncMouseEntered();
			}

			#endregion // OnMouseEnter

			#region OnMouseLeave

			private void OnMouseLeave( object sender, EventArgs e )
			{
				// Stop our timer prior to syncing mouse entered if the timer
				// is associated with this control
				if ( sender == this.lastMouseMessageCtrl )
				{
					this.StopTimer();
				}

				if ( this.controlElement.mouseLeft )
					this.controlElement.SyncMouseEntered();
			}

			#endregion // OnMouseLeave	

			#region OnMouseMove

			private void OnMouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
			{
				Point pt = new Point(e.X, e.Y);

				// if this is the same control and the mouse hasn't moved then
				// don't do anything
				if ( sender == this.lastMouseMessageCtrl && pt == this.lastMouseMovePt )
					return;

				this.lastMouseMovePt = pt;

				this.StartTimer(sender as Control);
			}

			#endregion // OnMouseMove	
			
			#region OnMouseWheel

			private void OnMouseWheel( object sender, System.Windows.Forms.MouseEventArgs e )
			{
				this.StartTimer(sender as Control);
			}

			#endregion // OnMouseWheel

			#region OnTimerTick
			
			private void OnTimerTick( object sender, System.EventArgs e )
			{
				// if the mouse has left, sync the entered elements which will either
				// highlight or unhighlight the element under the mouse
				if ( this.controlElement.mouseLeft )
				{
					this.StopTimer();
					this.controlElement.SyncMouseEntered();
				}
			}
			#endregion // OnTimerTick
		}
		#endregion // MouseEventManager Class
	}

}
