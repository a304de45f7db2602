using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.Design;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// UIElement implementation used to render the ultra control splitters
	/// </summary>
	public class UltraSplitterUIElement : Infragistics.Win.UIElement
	{
		/// <summary>
		/// Default color and opacity for the indicator shown while dragging, and the default length
		/// of the collapse button in pixels.
		/// </summary>
		internal static readonly Color DEFAULT_DRAGINDICATOR_COLOR = System.Drawing.SystemColors.WindowText;
		internal const int	 DEFAULT_COLLAPSEBUTTON_EXTENT = 35;
		internal const double DEFAULT_DRAGINDICATOR_OPACITY = 0.5;

		#region Private Vars

		// private var for the splitter owner
		private ISplitterOwner			splitterOwner;
        // member var for the drag manager
        private SplitDragManager        splitDragManager;						

        #endregion // Private Vars

        #region constructor

        /// <summary>
        /// Initializes a new <see cref="UltraSplitterUIElement"/>
        /// </summary>
        public UltraSplitterUIElement(UIElement parent, ISplitterOwner splitterOwner) : base( parent )
		{					
			this.splitterOwner = splitterOwner;
		}
		#endregion // constructor

		#region Base class overrides

		#region UltraSplitterUIElementDragInfoBase
		/// <summary>
		/// Internal counterparts of the public splitter drag event argument classes, carrying the
		/// same data without the target control.
		/// </summary>
		public abstract class UltraSplitterUIElementDragInfoBase
		{
			// private vars
			private Orientation			splitterOrientation;

			public UltraSplitterUIElementDragInfoBase( Orientation splitterOrientation )
			{
				this.splitterOrientation = splitterOrientation;
			}

			public Orientation SplitterOrientation
			{
				get { return this.splitterOrientation; }
			}
		}
		#endregion // UltraSplitterUIElementDragInfoBase

		#region UltraSplitterUIElementDragInProgressInfoBase
		public abstract class UltraSplitterUIElementDragInProgressInfoBase : UltraSplitterUIElementDragInfoBase
		{
			private Point	mouseLocation;
			private int	originalTargetExtent;
			private int	minTargetExtent;
			private int	maxTargetExtent;

			public UltraSplitterUIElementDragInProgressInfoBase
				( Orientation splitterOrientation,
				Point mouseLocation,
				int originalTargetExtent,
				int minTargetExtent,
				int maxTargetExtent) : base( splitterOrientation )
			{
				this.mouseLocation			= mouseLocation;
				this.originalTargetExtent	= originalTargetExtent;
				this.minTargetExtent		= minTargetExtent;
				this.maxTargetExtent		= maxTargetExtent;
			}

			public Point MouseLocation
			{
				get { return this.mouseLocation; }
			}
			public int OriginalTargetExtent
			{
				get { return this.originalTargetExtent; }
			}
			public int MinTargetExtent
			{
				get { return this.minTargetExtent; }
			}
			public int MaxTargetExtent
			{
				get { return this.maxTargetExtent; }
			}
		}
		#endregion // UltraSplitterUIElementDragInProgressInfoBase

		#region UltraSplitterUIElementDragStartInfo
		public class UltraSplitterUIElementDragStartInfo : UltraSplitterUIElementDragInfoBase
		{
			public UltraSplitterUIElementDragStartInfo( Orientation splitterOrientation ) : base( splitterOrientation )
			{
			}
		}
		#endregion // UltraSplitterUIElementDragStartInfo

		#region UltraSplitterUIElementDraggingInfo
		public class UltraSplitterUIElementDraggingInfo : UltraSplitterUIElementDragInProgressInfoBase
		{
			private int newTargetExtent;

			public UltraSplitterUIElementDraggingInfo
				( Orientation splitterOrientation,
				Point mouseLocation,
				int originalTargetExtent,
				int newTargetExtent,
				int minTargetExtent,
				int maxTargetExtent) : base( splitterOrientation, mouseLocation, originalTargetExtent, minTargetExtent, maxTargetExtent )
			{
				this.newTargetExtent = newTargetExtent;
			}

			public int NewTargetExtent
			{
				get { return this.newTargetExtent; }
				set
				{
					// Same clamping rule as the public event args: a value of 400 with max 300
					// stores 300.
					if ( value < this.MinTargetExtent )
						value = this.MinTargetExtent;
					if ( value > this.MaxTargetExtent )
						value = this.MaxTargetExtent;
					this.newTargetExtent = value;
				}
			}
		}
		#endregion // UltraSplitterUIElementDraggingInfo
	
		#region UltraSplitterUIElementDragCompletedInfo
		public class UltraSplitterUIElementDragCompletedInfo : UltraSplitterUIElementDragInProgressInfoBase
		{
			public UltraSplitterUIElementDragCompletedInfo
				( Orientation splitterOrientation,
				Point mouseLocation,
				int originalTargetExtent,
				int minTargetExtent,
				int maxTargetExtent) : base( splitterOrientation, mouseLocation, originalTargetExtent, minTargetExtent, maxTargetExtent )
			{
			}
		}
		#endregion // UltraSplitterUIElementDragCompletedInfo
	
		#region UltraSplitterUIElementDragCancelledInfo
		public class UltraSplitterUIElementDragCancelledInfo : UltraSplitterUIElementDragInfoBase 
		{
			public UltraSplitterUIElementDragCancelledInfo( Orientation splitterOrientation ) : base( splitterOrientation )
			{
			}
		}
		#endregion // UltraSplitterUIElementDragCancelledInfo
	
        /// <summary>
        /// The drag manager is created lazily, so no manager means no drag is in progress.
        /// </summary>
        private bool IsDragging { get { return this.splitDragManager != null ? this.splitDragManager.IsDragging : false; } }
				
		internal bool IsVertical
		{
			get
			{
				// Left and Right docking produce a vertical splitter bar; Top and Bottom produce a
				// horizontal one. Any other docking falls through to vertical.
				switch ( this.SplitterOwner.SplitterDock )
				{
					case DockStyle.Left:
					case DockStyle.Right:
						return true;
					case DockStyle.Top:
					case DockStyle.Bottom:
						return false;
				}

				// default to vertical
				return true;
			}
		}
        		
        private SplitDragManager SplitDragManager
        {
            get
            {
                // Creating the manager on first use means a fresh manager is built for each drag,
                // because DragEnd and DragCancel dispose it.
                if ( this.splitDragManager == null )
                {
                    this.splitDragManager = new SplitDragManager( this );
                }
                return this.splitDragManager;
            }
        }
             
		public ISplitterOwner SplitterOwner
		{
			get
			{
                // An owner passed to the constructor takes priority; otherwise the hosting control
                // is used if it implements the owner interface, and the result may be null.
                if ( this.splitterOwner != null )
                    return this.splitterOwner;

                return this.Control as ISplitterOwner;
			}
		}

        private void DisposeSplitDragManager()
        {
            if ( this.splitDragManager != null )
            {
                this.splitDragManager.Dispose();
                this.splitDragManager = null;
            }
        }
        
		internal bool DragStart( Point mouseOffsetInControlCoords  )
		{
			// The owner can veto a drag, in which case no drag manager is created.
			if ( !this.SplitterOwner.CanStartDrag )
				return false;

            return this.SplitDragManager.DragStart( mouseOffsetInControlCoords );
		}		
		
		internal void DragMove( Point mouseOffsetInControlCoords  )
		{
			// The field is used directly since IsDragging already proved it non-null.
			if ( this.IsDragging )
				this.splitDragManager.DragMove( mouseOffsetInControlCoords );
		}

		internal void DragEnd( Point mouseOffsetInControlCoords  )
		{
            if ( this.IsDragging )
            {
                this.splitDragManager.DragEnd( mouseOffsetInControlCoords );
                // The manager is discarded after every finished or cancelled drag so the next drag
                // starts from clean state.
                this.DisposeSplitDragManager();
            }
        }

		internal void DragCancel( )
		{
            if ( this.IsDragging )
            {
                this.splitDragManager.DragCancel();
                this.DisposeSplitDragManager();
            }
		}

		/// <summary>
		/// this method resolves the appearance (in this case the entire one since this
		/// element type does not host subelements), based on the passed in
		/// appearance and state. To do this, the method is passed a non-initialized AppearanceData
		/// structure which it will then set properties on based on the resolution and
		/// object hierarchy behavior. It also gets passed in a requestedProps enumeration
		/// which indicates the properties its caller is interested in. Just as when
		/// setting the properties of the AppearanceData, the method should set the
		/// appropriate flags in the requestedProps parameter as it resolves each property,
		/// so the caller will know whether there's need to ask for this property
		/// from any subsequent objects in the overlay chain, parent classes, etc.
		/// </summary>
		public void ResolveAppearanceDefaults( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Each resolved property has its flag cleared so later sources in the resolution chain
			// do not override it.
			if ( (AppearancePropFlags.BackColor & requestedProps) == AppearancePropFlags.BackColor )
			{
				appearance.BackColor = System.Drawing.SystemColors.ControlLight;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}
			if ( (AppearancePropFlags.BackColor2 & requestedProps) == AppearancePropFlags.BackColor2 )
			{
				appearance.BackColor2 = System.Drawing.SystemColors.ControlLightLight;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
			}
			if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == AppearancePropFlags.BackGradientStyle )
			{
				// Docking values other than the four edges leave the gradient flag set, so another
				// source must resolve it.
				switch ( this.SplitterOwner.SplitterDock )
				{
					case DockStyle.Left:
					case DockStyle.Right:
						appearance.BackGradientStyle = GradientStyle.GlassLeft20;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						appearance.BackGradientStyle = GradientStyle.GlassTop20;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
						break;
				}
			}
			if ( (AppearancePropFlags.BorderColor & requestedProps) == AppearancePropFlags.BorderColor )
			{
				appearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}
			// The split cursor is shown only when no cursor was already set and the owner allows
			// dragging, so a disabled splitter keeps the inherited cursor.
			if (  (AppearancePropFlags.Cursor  & requestedProps) == AppearancePropFlags.Cursor  
				  && !appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) 
				  && this.SplitterOwner.CanStartDrag )
			{
				// set the cursor to an indication of what will happen with the current cursor
				appearance.Cursor = this.IsVertical ? System.Windows.Forms.Cursors.VSplit : System.Windows.Forms.Cursors.HSplit;
			}
		}


		/// <summary>
		/// this method resolves the appearance (in this case the entire one since this
		/// element type does not host subelements), based on the passed in
		/// appearance and state. To do this, the method is passed a non-initialized AppearanceData
		/// structure which it will then set properties on based on the resolution and
		/// object hierarchy behavior. It also gets passed in a requestedProps enumeration
		/// which indicates the properties its caller is interested in. Just as when
		/// setting the properties of the AppearanceData, the method should set the
		/// appropriate flags in the requestedProps parameter as it resolves each property,
		/// so the caller will know whether there's need to ask for this property
		/// from any subsequent objects in the overlay chain, parent classes, etc.
		/// </summary>
		public virtual void ResolveButtonAppearanceDefaults( ref AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps, UIElementButtonState buttonState )
		{
			bool isCollapsed		= this.SplitterOwner.Collapsed;
			bool isMouseOver		= (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;
			bool isMouseDown		= (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;

			// Order matters: the pressed color takes priority over the hover color, which takes
			// priority over the plain default below, because each clears the BackColor flag.
			if ( isMouseDown )
				if ( (AppearancePropFlags.BackColor & requestedProps) == AppearancePropFlags.BackColor )
				{
					appearance.BackColor = System.Drawing.SystemColors.ControlDark;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

			if ( isMouseOver )
			{
				if ( (AppearancePropFlags.BackColor & requestedProps) == AppearancePropFlags.BackColor )
				{
					appearance.BackColor = System.Drawing.SystemColors.Control;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}
				if ( (AppearancePropFlags.BackColor2 & requestedProps) == AppearancePropFlags.BackColor2 )
				{
					appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
				}
			}

			if ( (AppearancePropFlags.ImageVAlign & requestedProps) == AppearancePropFlags.ImageVAlign )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}
			
			if ( (AppearancePropFlags.ImageHAlign & requestedProps) == AppearancePropFlags.ImageHAlign )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}
			
			if ( (AppearancePropFlags.BackColor & requestedProps) == AppearancePropFlags.BackColor )
			{
				appearance.BackColor = System.Drawing.SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}
			
			if ( (AppearancePropFlags.BackColor2 & requestedProps) == AppearancePropFlags.BackColor2 )
			{
				appearance.BackColor2 = System.Drawing.SystemColors.GrayText;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
			}
			
			if ( (AppearancePropFlags.BackGradientStyle & requestedProps) == AppearancePropFlags.BackGradientStyle )
			{
				switch ( this.SplitterOwner.SplitterDock )
				{
					case DockStyle.Left:
					case DockStyle.Right:
						appearance.BackGradientStyle = GradientStyle.Horizontal;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
						break;
				}
			}
			
			if ( (AppearancePropFlags.Cursor  & requestedProps) == AppearancePropFlags.Cursor  
				  && !appearance.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
				appearance.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Override that returns the SplitterOwner's SplitterBorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Uses the SplitterOwner property, so the hosting control is used when no owner
				// was passed.
				return this.SplitterOwner.SplitterBorderStyle;
			}
		}

		/// <summary>
		/// Method that gets called to initialize the Appearance object.
		/// </summary>
		/// <param name="appearance">The appearance object that should be initialized,</param>
		/// <param name="requestedProps">Bit flags indicating which properties are valid.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The owner resolves first so its settings win over the base defaults; the flags it
			// clears are skipped by the base.
			this.SplitterOwner.ResolveSplitterAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            base.PositionChildElements();

            // The old children are kept so an existing button element can be reused instead of
            // recreated on each layout.
            UIElementsCollection oldChildren = this.childElementsCollection;
            
            // null these so the api works
            this.childElementsCollection = null;

            // When the collapse UI is not a button, the child collection stays empty and the old
            // button is dropped.
            if ( this.SplitterOwner.CollapseUIType == CollapseUIType.Button )
            {
                SplitterButtonUIElement splitterButtonElement = (SplitterButtonUIElement)UIElement.ExtractExistingElement( oldChildren, typeof( SplitterButtonUIElement ), true );

                if ( splitterButtonElement == null )
                    splitterButtonElement = new SplitterButtonUIElement( this, this.SplitterOwner );
                else
					splitterButtonElement.Initialize( this.SplitterOwner );

				// The button spans the full thickness of the bar and takes ButtonExtent along its
				// length; for a vertical bar 6 by 400 with extent 35 it becomes 6 by 35, then
				// centered.
				Rectangle buttonRect = this.RectInsideBorders;
				
				if ( this.IsVertical  )
					buttonRect.Height = this.SplitterOwner.ButtonExtent;
				else
					buttonRect.Width = this.SplitterOwner.ButtonExtent;
				
				DrawUtility.AdjustHAlign( HAlign.Center, ref buttonRect, this.RectInsideBorders );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref buttonRect, this.RectInsideBorders );

                // add it
                splitterButtonElement.Rect = buttonRect;

                this.ChildElements.Add( splitterButtonElement );
            }
        }

        #endregion // PositionChildElements

        #endregion // Base class overrides

        #region Event overrides and interceptors


        /// <summary>
        /// Called when mouse capture is released without the mouse button being
        /// released (eg, pressing the ESC key).
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
            // cancel out the drag operation
            this.DragCancel();

            // pass it on to the base
            base.OnCaptureAborted();
        }

		/// <summary>
		/// Called when the mouse button is pressed down while over this object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>OnMouseDown</b> method is called when the left, middle or the right mouse button is depressed while the mouse is over this object.</p>
		/// <p class="body">The UIElement can control capture by assigning the <i>captureMouseForElement</i> parameter to the UIElement for which all subsequent mouse events should be sent.</p>
		/// </remarks>
		/// <param name="e">Mouse event arguments</param>
		/// <param name="adjustableArea">Indicates whether the mouse is over an adjustable area in the UI element. For example, this parameter will be false if the mouse is over a border, and true if the mouse is not over a border, or is over a resizable border.</param>
		/// <param name="captureMouseForElement">UIElement to capture the mouse for</param>
		protected internal override bool OnMouseDown ( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Only a single left click starts a drag; double clicks and other buttons go to the
			// base handler.
			if ( e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks == 1 )
			{
				// start the drag
				if ( this.DragStart( new Point( e.X, e.Y ) ) )
				{
					// since we could start the drag, capture the mouse
					captureMouseForElement = this;
					// Returning true after setting capture routes subsequent mouse moves and the
					// mouse up to this element until the drag ends or capture is aborted.
					return true;
				}
			}
			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
	
		}

		/// <summary>
		/// Called when the mouse is moving over this object.
		/// </summary>
        /// <param name="e">Mouse event arguments</param>
		protected internal override void OnMouseMove ( System.Windows.Forms.MouseEventArgs e )
		{
			// DragMove does nothing unless a drag is in progress, so ordinary hover moves are
			// harmless.
			this.DragMove( new Point( e.X, e.Y ) );

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Called when the mouse button is released while over this object.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected internal override bool OnMouseUp ( System.Windows.Forms.MouseEventArgs e )
		{
			this.DragEnd( new Point( e.X, e.Y ) );

			return base.OnMouseUp (e);
		}
		#endregion // Event overrides and interceptors

		#region UIRole		
		
		/// <summary>
		/// Specifies the UIRole to be exposed via accessibility
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return this.SplitterOwner.SplitterElementUIRole; }
		}
		#endregion //UIRole

	}
}
