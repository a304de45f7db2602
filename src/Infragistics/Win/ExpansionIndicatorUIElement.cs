using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win;

namespace Infragistics.Win
{
    internal class AutoSizeEditInfo
    {
		#region Private Members

		private bool autoSize;
		private EmbeddableTextBox control;
		/// <summary>
		/// Callers set this flag while resizing, so that resize-triggered events don't start
		/// another auto-size pass. Reset clears it.
		/// </summary>
		private bool processingAutoEdit;
		private Size startSize = Size.Empty;
		private Size maxSize = Size.Empty;
		/// <summary>
		/// These padding values only change through the parameters overload of Initialize. -1 is
		/// the default for the custom padding.
		/// </summary>
		private bool addExtraLineForPadding = true;
		private int multiLineTextboxHeightPadding = -1;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="control"></param>
		public AutoSizeEditInfo( EmbeddableTextBox control )
		{
			this.control = control;
		}

		#endregion // Constructor

		#region Properties

		#region AutoSize

		/// <summary>
		/// Returns true if the control is auto-sizing.
		/// </summary>
		public bool AutoSize
		{
			get
			{
				return this.autoSize;
			}
		}

		#endregion // AutoSize

		#region StartSize

		/// <summary>
		/// The starting size of the element.
		/// </summary>
		public System.Drawing.Size StartSize
		{
			get
			{
				return this.startSize;
			}
		}

		#endregion // StartSize

		#region MaxSize

		/// <summary>
		/// The maximum size the control shouldn't go over when auto-sizing.
		/// </summary>
		public System.Drawing.Size MaxSize
		{
			get
			{
				return this.maxSize;
			}
		}

		#endregion // MaxSize

		#region HasMaxSize

		/// <summary>
		/// Determines if we should apply a maximum size.
		/// </summary>
		public bool HasMaxSize
		{
			get
			{
				// Size.Empty (0x0) means no size was given. A requested size of exactly 0x0
				// therefore counts as absent.
				return this.maxSize != System.Drawing.Size.Empty;
			}
		}

		#endregion // HasMaxSize

		#region HasStartSize

		/// <summary>
		/// Returns true if user has specified the start size.
		/// </summary>
		public bool HasStartSize
		{
			get
			{
				return this.startSize != System.Drawing.Size.Empty;
			}
		}

		#endregion // HasStartSize

		#region ProcessingAutoEdit

		/// <summary>
		/// This prevents recursive calls.
		/// </summary>
		public bool ProcessingAutoEdit
		{
			get
			{
				return this.processingAutoEdit;
			}
			set
			{
				this.processingAutoEdit = value;
			}
		}

		#endregion // ProcessingAutoEdit

		#region AddExtraLineForPadding

		/// <summary>
		/// Returns if an extra row should be added for padding.
		/// </summary>
		public bool AddExtraLineForPadding
		{
			get { return this.addExtraLineForPadding; }
		}

		#endregion // AddExtraLineForPadding

		#region MultiLineTextboxHeightPadding

		/// <summary>
		/// Returns the custom height padding.
		/// </summary>
		public int MultiLineTextboxHeightPadding
		{
			get { return this.multiLineTextboxHeightPadding; }
		}

		#endregion // MultiLineTextboxHeightPadding

		#endregion // Properties

		#region Methods

		#region Initialize

		/// <summary>
		/// Initializes autosize functionality.
		/// </summary>
		/// <param name="startSize"></param>
		/// <param name="maxSize"></param>
		public void Initialize( Size startSize, Size maxSize )
		{
			// If cell element is null, then can't contine.
			if (this.control.OwningElement == null)
				return;

			// These fields are only set when OwningElement exists. If it is null, Initialize
			// returns early and autoSize stays false.
			this.autoSize = true;
			this.startSize = startSize;

			this.maxSize = maxSize;			

			#region Compute Start Size

			// The start size is clamped to the maximum one dimension at a time, and only when both
			// sizes are set. For example, a start of 300x40 with a max of 200x100 becomes 200x40.
			if ( this.HasStartSize && this.HasMaxSize )
			{
				this.startSize.Width  = Math.Min( this.startSize.Width, this.MaxSize.Width );
				this.startSize.Height = Math.Min( this.startSize.Height, this.MaxSize.Height );
			}

			if ( this.HasStartSize )
				this.control.SetBounds( control.Left, control.Top, this.StartSize.Width, this.StartSize.Height );

			// If the start size does not fit inside the owning element, then turn the border on.
			//
			Rectangle rect = this.control.OwningElement.Rect;
			// The room left inside the owning element is measured from the control's current
			// position. For example, an element rect ending at Right 250 with the control at Left
			// 100 leaves 150 pixels of width. A start size larger than that in either dimension
			// turns on a single border.
			int maxWidth  = rect.Right - this.control.Left;
			int maxHeight = rect.Bottom - this.control.Top;

			// When no start size was given, StartSize is Size.Empty (0x0), so this test is false
			// and the border stays as it is.
			if ( this.StartSize.Width > maxWidth || this.StartSize.Height > maxHeight )
				this.control.SetBorderStyle( BorderStyle.FixedSingle );

			#endregion // Compute Start Size
		}
		#endregion // Initialize

		#region Initialize (overload)
		/// <summary>
		/// Initializes autosize functionality using AutoSizeEditInfoParameters.
		/// </summary>
		/// <param name="parameters"></param>
		public void Initialize(AutoSizeEditInfoParameters parameters)
		{
			// The size setup runs first. The padding settings are then stored even if it returned
			// early because OwningElement was null.
			this.Initialize(parameters.startSize, parameters.maxSize);

			this.addExtraLineForPadding = parameters.addExtraLineForPadding;
			this.multiLineTextboxHeightPadding = parameters.multiLineTextboxHeightPadding;
		}
		#endregion // Initialize (overload)

		#region Reset

		/// <summary>
		/// Disables autosizing.
		/// </summary>
		public void Reset( )
		{
			// This returns every field that Initialize sets to its default, except the padding
			// settings, which keep their last values.
			this.autoSize = false;
			this.startSize = System.Drawing.Size.Empty;
			this.maxSize = System.Drawing.Size.Empty;
			this.processingAutoEdit = false;
			// The border is only reset on a control that is still alive. Calling SetBorderStyle
			// during or after disposal would touch a released handle.
			if ( null != this.control && ! this.control.IsDisposed && ! this.control.Disposing )
				this.control.SetBorderStyle( BorderStyle.None );
		}

		#endregion // Reset

		#endregion // Methods
    }

	/// <summary>
	/// Provides data for the PropertyChanged event.
	/// </summary>
	public class PropertyChangedEventArgs : System.EventArgs 
	{
		private Infragistics.Shared.PropChangeInfo propChangeInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyChangedEventArgs"/> class.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		public PropertyChangedEventArgs (Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			this.propChangeInfo = propChangeInfo;
		}

		/// <summary>
		/// Gets the object that contains details about the property that has been modified.
		/// </summary>
		public Infragistics.Shared.PropChangeInfo ChangeInfo
		{
			get
			{
				return this.propChangeInfo;
			}
		}
	}
	/// <summary>
    /// Provides data for event handlers for <see cref="UIElement"/> events.
	/// </summary>
    /// <seealso cref="UIElement"/>
	/// <seealso cref="UIElementEventArgs"/>
	/// <seealso cref="UIElementAdjustedEventArgs"/>
    public class UIElementEventArgs : EventArgs
    {
        #region Private Members

        private UIElement element;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="UIElementEventArgs"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> which was the target of the event.</param>
        /// <exception cref="ArgumentNullException">Thrown if no <see cref="UIElement"/> is provided.</exception>
        public UIElementEventArgs( UIElement element )
        {
            // Element is required
            //
            if ( element == null )
                throw new ArgumentNullException( );

            this.element = element;
        }

        #endregion Constructor

        #region Properties

        #region Element
        /// <summary>
        /// Returns the <see cref="UIElement"/> related to the event.
        /// </summary>
        public UIElement Element
        {
            get
            {
                return this.element;
            }
        }
        #endregion Element

        #endregion Properties
    }

	/// <summary>
    /// Provides data for the <see cref="UIElement.Adjusted"/> event.
	/// </summary>
    /// <seealso cref="UIElement.Adjusted"/>
	public class UIElementAdjustedEventArgs : UIElementEventArgs
    {
		#region Private Variables

		private Point delta;		

		#endregion Private Variables
        
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UIElementAdjustedEventArgs"/>
		/// </summary>
		/// <param name="element">Element being adjusted.</param>
		/// <param name="delta">Deltas of the adjustment.</param>
        /// <exception cref="ArgumentNullException">Thrown if no <see cref="AdjustableUIElement"/> is provided.</exception>
        public UIElementAdjustedEventArgs(AdjustableUIElement element, Point delta)
            : base(element)
		{
            // Element is required
            //
            if ( element == null )
                throw new ArgumentNullException( );

            this.delta = delta;
        }
		#endregion Constructor

		#region Properties

		#region Delta
        /// <summary>
        /// Returents the delta of the movement/sizing.
        /// </summary>
        public Point Delta
		{
			get
			{
				return this.delta;
			}
        }
		#endregion Delta

		#endregion Properties
	}

    /// <summary>
    /// A <see cref="UIElement"/> which has the functionality of expanding or collapsing.
    /// </summary>
    public class ExpansionIndicatorUIElement : UIElement
    {
        #region Constants

        /// <summary>
        /// The size in pixels preferred by this element to draw.
        /// </summary>
        public const int PreferredIndicatorSize = 9;
        #endregion // Constants

        #region Fields

        /// <summary>
        /// This field is changed only by left mouse down. Overrides of IsOpen may report some other
        /// source instead.
        /// </summary>
        private bool isOpen;

        private UIRoleCache roleCache;

        private bool isMouseOver;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="ExpansionIndicatorUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent element to whom this element belongs.</param>
        public ExpansionIndicatorUIElement( UIElement parent )
            : base(parent)
        {
        }
        #endregion // Constructor

        #region Properties

        #region Public

        #region IsOpen

        /// <summary>
        /// Returns whether the associated child UIElements are site to be show.
        /// </summary>
        public virtual bool IsOpen
        {
            // This returns the raw flag, which mouse down flips before Toggle runs.
            get
            {
                return this.isOpen;
            }
        }

        #endregion // IsOpen

        #endregion // Public

        #region Protected Internal

        #region IsMouseOver

        /// <summary>
        /// Indicates whether the location of the Mouse is over this element.
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                return this.isMouseOver;
            }
        }
        #endregion // IsMouseOver

        #endregion // Protected Internal

        #region Internal

        #region Methods

        #region Toggle
        
        /// <summary>
        /// The method that is called to 'toggle' the value of IsOpen.
        /// </summary>
        protected virtual void Toggle()
        {
        }

        #endregion // Toggle
            
        #region CanExpand

        /// <summary>
        /// When should this expansion indicator be disabled?
        /// </summary>
        protected virtual bool CanExpand
        {
            get
            {
                // The base indicator always reports that it can expand.
                return true;
            }
        }

        #endregion // CanExpand

        #endregion // Methods

        #endregion // Internal

        #region Overrides

        #region DrawBorders

        /// <summary>
        /// Overridden. Draws the element's border using the <paramref name="drawParams"/>.
        /// </summary>
        /// <param name="drawParams">The UIElementDrawParams instance containing drawing state info.</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            // if the an img is used to draw the content then don't paint our border
            //
            Image img = drawParams.AppearanceData.GetImage( null );

            // When the appearance supplies an image, the image stands in for border, theme and
            // glyph drawing. Each draw override checks this first.
            if ( img != null )
                return;

            base.DrawBorders( ref drawParams );
        }

        #endregion // DrawBorders

        #region DrawImage

        /// <summary>
        /// Overridden. Performs default drawing of an image.
        /// </summary>
        /// <param name="drawParams">Context used in drawing the element.</param>
        protected override void DrawImage( ref UIElementDrawParams drawParams )
        {
            Image img = drawParams.AppearanceData.GetImage( null );

            if ( img != null )
            {
                // The image is drawn over the whole element rect, not just the area inside the
                // borders.
                drawParams.DrawImage( img, this.Rect, false, null );
            }
        }

        #endregion // DrawImage

        #region DrawTheme

        /// <summary>
        /// Overridden. Performs default drawing of a themed element.
        /// </summary>
        /// <param name="drawParams">Draw params that need to be updated in the case that backcolor used for selection is
        /// used instead of the theme.</param>
        /// <returns>Returns a boolean indicating if themed drawing was successful.</returns>
        protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
            // if the an img is used to draw the content then don't paint our border
            //
            Image img = drawParams.AppearanceData.GetImage( null );

            // Returning false when an image is present makes the themed path report failure, so
            // the default drawing, including DrawImage, is used instead.
            if ( img != null )
                return false;
            return XPThemes.TreeView.DrawExpansionIndicator( this.IsOpen, ref drawParams, this.Rect, drawParams.InvalidRect );
        }

        #endregion // DrawTheme

        #region DrawForeground

        /// <summary>
        /// In this case we need to draw the arrow which is the foreground.
        /// </summary>
        /// <param name="drawParams">Context used in drawing the element.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // if the an img is used to draw the content then don't paint our border
            //
            Image img = drawParams.AppearanceData.GetImage( null );

            if ( img != null )
                return;

            // The marker is inset by one pixel inside the borders. For a 9x9 inner rect this
            // becomes 7x7, and both lines run through the midpoint 3 pixels in.
            Rectangle r = drawParams.ElementDrawingRectInsideBorders;
            r.Inflate( -1, -1 );
            Color color = drawParams.AppearanceData.GetForeColor( this.Enabled );
            Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, color );
            Graphics g = drawParams.Graphics;

            // horizontal line - this is always drawn
            g.DrawLine( pen, r.Left, r.Top + ( r.Height / 2 ), r.Right - 1, r.Top + ( r.Height / 2 ) );

            // draw the vertical line if we are collapsed (it gives the impression of a plus-symbol when collapsed)
            if ( false == this.IsOpen )
                g.DrawLine( pen, r.Left + (r.Width / 2), r.Top, r.Left + (r.Width / 2), r.Bottom - 1 );
        }

        #endregion // DrawForeground

        #region InitAppearance

        /// <summary>
        /// Overridden. Initializes the property settings in appearance structure.
        /// </summary>
        /// <param name="appearance">Reference to the appearance structure whose 
        /// properties are to be initialized.</param>
        /// <param name="requestedProps">Properties which need to be resolved</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UIRole role = this.UIRole;

            // Update/combine with the setting from the appearance.
            //
            ResolutionOrderInfo info = ComponentRole.GetResolutionOrderInfo(this.GetComponentRole());

            // The role's appearance is merged only when the resolution order uses styles at all.
            // The role state follows IsOpen, so styles can tell expanded apart from normal.
            if (info.UseStyleBefore || info.UseStyleAfter)
            {
                if (role != null)
                {
                    role.ResolveAppearance(ref appearance, ref requestedProps,
                        this.IsOpen ? RoleState.Expanded : RoleState.Normal);
                }
            }
        }

        #endregion // InitAppearance

        #region UIRole

        /// <summary>
        /// Gets the <see cref="UIRole"/> for this element. Will not be null if there is a RoleResolver.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                // The role is looked up lazily on first access and kept in the struct cache after
                // that.
                if ( roleCache.IsEmpty )
                    roleCache = new UIRoleCache( this, "ExpansionIndicator" );

                return roleCache.Role;
            }
        }

        /// <summary>
        /// Returns the border style that will be used. If this returns Default then the border style will be retrieved from the appearances.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Solid is the fallback when there is no role, or when the role's border style
                // resolves to Default.
                UIElementBorderStyle borderStyle = UIElementBorderStyle.Solid;
                UIRole role = this.UIRole;

                if (null != role)
                    return (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(
                        this, role.BorderStyle, UIElementBorderStyle.Default, UIElementBorderStyle.Default, 
                        borderStyle);

                return borderStyle;
            }
        }
        #endregion // UIRole

        #endregion // Overrides

        #endregion // Properties

        #region Events

        #region Abstract Overrides

        /// <summary>
        /// Left clicks flip isOpen before calling Toggle, so an override of Toggle sees the new
        /// state. Returning false means no element captures the mouse; other buttons go to the base
        /// handling and leave the state unchanged. CanExpand is not checked here, so a click
        /// toggles even when an override returns false.
        /// </summary>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            if ( e.Button != System.Windows.Forms.MouseButtons.Left )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // Flip the bit denoting whether or not the children are show
            //
            this.isOpen = !this.isOpen;

            // Call the Toggle method (sometimes is as simple as double clicking on our element)
            //
            this.Toggle();

            // Repaint the element so that it repsents its new state
            //
            this.Invalidate();

            // Returning false also keeps the mouse from being captured by any element after the
            // toggle.
            return false;
        }

		// Override OnMouseEnter and OnMouseLeave to invalidate
		// the element so that we get a hot tracking behavior when
		// appropriate
		//
		#region OnMouseEnter

		/// <summary>
		/// Invokes when the mouse pointer enters the element's rendering region.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// The element is repainted on enter and leave so that hover feedback can follow
			// IsMouseOver.
			this.isMouseOver = true;

			this.Invalidate();

			base.OnMouseEnter();
		}

		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Invokes when the mouse pointer leaves the element's rendering region.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.isMouseOver = false;

			this.Invalidate();

			base.OnMouseLeave();
		}

		#endregion // OnMouseLeave

        #endregion // Abstract Overrides

        #region OnDoubleClick

        /// <summary>
        /// Called when the element has been double clicked. 
        /// </summary>
        /// <param name="adjustableArea">True if the mouse is currently over an area of an adjustable element (e.g border area) that 
        /// can be double clicked to perform an adjustment (resize).</param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
        }

        #endregion // OnDoubleClick

        #endregion // Events
    }	
}
