/*
 * Lays out and drives the main element of the print preview controls, and defines the key bindings
 * and action rules for the preview and thumbnail controls. UltraPrintPreviewControlUIElement
 * splits its inner rectangle among a vertical scroll bar, a horizontal scroll bar, a corner piece
 * and the page area. It reuses cached child elements from one layout to the next. It tries to
 * focus the control on mouse down. For appearance, role, state, key mappings and key actions it
 * defers to the control, branching on whether that control is an UltraPrintPreviewControl or an
 * UltraPrintPreviewThumbnail. The mapping classes are typed wrappers over KeyActionMappingBase.
 * The two collections supply default key bindings and the control states each action requires
 * before it may run.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Element that represents an UltraPrintPreviewControl control.
	/// </summary>
	/// <remarks>
	///  <p class="body">This element wraps the <see cref="UltraPrintPreviewControlBase"/> control, and is created and maintained by the control's associated <see cref="UIElement"/>-derived element. (See the <see cref="Control.UIElement"/> for more information regarding element creation.)</p>
	/// </remarks>
	/// <seealso cref="Printing.UltraPrintPreviewControl.UIElement"/>
	public class UltraPrintPreviewControlUIElement : ControlUIElementBase
	{
		#region Private Vars
		/// <summary>
		/// Cached vertical scroll bar element. VerticalScrollBar creates it on first access. Later
		/// layouts reuse the same instance and only add it to ChildElements when the bar is
		/// visible.
		/// </summary>
		private ScrollBarUIElement				vertScrollBarElement = null;
		/// <summary>
		/// Cached horizontal scroll bar element, created on first access by HorizontalScrollBar and
		/// reused across layouts in the same way.
		/// </summary>
		private ScrollBarUIElement				horzScrollBarElement = null;
		/// <summary>
		/// Cached page area element. It is positioned with whatever space the scroll bars leave,
		/// and is added only when that space has a positive width and height.
		/// </summary>
		private PreviewPageAreaUIElement		pageAreaElement = null;
		/// <summary>
		/// Cached corner element. It fills the square where the two scroll bars meet and is laid
		/// out only when both bars are visible.
		/// </summary>
		private ScrollbarIntersectionUIElement	scrollBarIntersectionElement = null;
		#endregion // Private Vars

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control">Control that this element belongs to</param>
		public UltraPrintPreviewControlUIElement( UltraPrintPreviewControlBase control ) : base( control, control )
		{
		}
		#endregion // Constructor

		#region Internal Props
		/// <summary>
		/// Returns the cached vertical scroll bar element and creates it if needed. The control's
		/// Metrics.VerticalScrollInfo is passed only at creation; later calls return the same
		/// element without passing it again.
		/// </summary>
		internal ScrollBarUIElement VerticalScrollBar 
		{ 
			get 
			{
				// The field is null only until the first access, so this branch runs once per
				// element instance.
				if ( this.vertScrollBarElement == null )
					this.vertScrollBarElement = new ScrollBarUIElement( this, this.PreviewControl.Metrics.VerticalScrollInfo );
				return this.vertScrollBarElement;
			}
		}
		
		/// <summary>
		/// Returns the cached horizontal scroll bar element, bound to Metrics.HorizontalScrollInfo
		/// at creation and reused afterwards.
		/// </summary>
		internal ScrollBarUIElement			HorizontalScrollBar
		{ 
			get 
			{
				if ( this.horzScrollBarElement == null )
					this.horzScrollBarElement = new ScrollBarUIElement( this, this.PreviewControl.Metrics.HorizontalScrollInfo );
				return this.horzScrollBarElement;
			}
		}
		#endregion // Internal Props

		#region Private Props
		/// <summary>
		/// Casts Control with 'as'. If Control were not an UltraPrintPreviewControlBase, this would
		/// yield null, and every member below that dereferences it would throw
		/// NullReferenceException.
		/// </summary>
		private UltraPrintPreviewControlBase PreviewControl 
		{ 
			get { return this.Control as UltraPrintPreviewControlBase; }
		}

		/// <summary>
		/// Creates the page area element on first access, with this element as its parent, and
		/// caches it for later layouts.
		/// </summary>
		private PreviewPageAreaUIElement PageAreaElement
		{
			get 
			{
				if ( this.pageAreaElement == null )
					this.pageAreaElement = new PreviewPageAreaUIElement( this );

				return this.pageAreaElement;
			}
		}

		/// <summary>
		/// Creates the scroll bar corner element on first access, with this element as its parent,
		/// and caches it.
		/// </summary>
		private ScrollbarIntersectionUIElement ScrollbarIntersectionElement
		{
			get 
			{
				if ( this.scrollBarIntersectionElement == null )
					this.scrollBarIntersectionElement = new ScrollbarIntersectionUIElement( this );

				return this.scrollBarIntersectionElement;
			}
		}
		#endregion // Private Props

		#region BorderStyle
		/// <summary>
		/// Determines the border style used on this element.
		/// </summary>
		public override UIElementBorderStyle	BorderStyle 
		{
			get 
			{ 
				// Reads the control's resolved border style rather than Settings.BorderStyle, so
				// the value drawn is whatever the control resolves from its settings.
				return this.PreviewControl.BorderStyleResolved;
			}
			set 
			{ 
				// The element keeps no border style of its own. A value set here goes into the
				// control's Settings and is only seen again through BorderStyleResolved.
				this.PreviewControl.Settings.BorderStyle = value;
			}
		}
		#endregion // BorderStyle

		#region PositionChildElements
		/// <summary>
		/// Calculates the positions of the elements
		/// </summary>
		protected override void PositionChildElements( ) 
		{
			// Layout starts from the area inside the borders and carves the scroll bars off its
			// right and bottom edges. Example: a 300x200 rect with both bars visible and both
			// sizes 17 gives a vertical bar at (283,0,17,183) and a corner at (283,183,17,17). It
			// gives a horizontal bar at (0,183,283,17) and a page area of (0,0,283,183).
			Rectangle rect = this.RectInsideBorders;
            UltraPrintPreviewControlBase printPreviewControl = this.PreviewControl;
			// Children are rebuilt from scratch on each layout. A bar that is no longer visible
			// simply is not re-added, while its element stays cached in its field.
			this.ChildElements.Clear( );
			Boolean vertScrollBarVisible = printPreviewControl.IsVerticalScrollBarVisible;
			Boolean horzScrollBarVisible = printPreviewControl.IsHorizontalScrollBarVisible;
			// When both bars show, each one stops short of the shared corner, which the
			// intersection element fills instead.
			Boolean bothBarsVisible = vertScrollBarVisible && horzScrollBarVisible;

            // The bar sizes come from the control, so the layout here and the control's own scroll
            // metrics use the same numbers.
            Int32 vertBarWidth = printPreviewControl.VerticalScrollBarWidth;
            Int32 horzBarHeight = printPreviewControl.HorizontalScrollBarHeight;

			// The vertical bar is placed first so that its width is removed before the horizontal
			// bar's width is worked out.
			if ( vertScrollBarVisible ) 
			{
				// The vertical bar runs the full inner height, less the horizontal bar's height
				// when both are visible, so the two bars do not overlap.
				this.VerticalScrollBar.Rect = new Rectangle( rect.Right - vertBarWidth, rect.Y, vertBarWidth, bothBarsVisible ? rect.Height - horzBarHeight : rect.Height );
				this.ChildElements.Add( this.VerticalScrollBar );

				if ( bothBarsVisible )
				{
					// The corner sits at the bottom right, exactly as wide as the vertical bar and
					// as tall as the horizontal bar.
					this.ScrollbarIntersectionElement.Rect = new Rectangle( rect.Right - vertBarWidth, rect.Bottom - horzBarHeight, vertBarWidth, horzBarHeight );
					this.ChildElements.Add( this.ScrollbarIntersectionElement );
				}

				// Narrowing rect here makes the horizontal bar and the page area end at the left
				// edge of the vertical bar.
				rect.Width -= vertBarWidth;
			}

			if ( horzScrollBarVisible ) 
			{
				// Uses the already narrowed rect. With both bars visible, this horizontal bar ends
				// where the corner element begins.
				this.HorizontalScrollBar.Rect = new Rectangle( rect.X, rect.Bottom - horzBarHeight, rect.Width, horzBarHeight );
				this.ChildElements.Add( this.HorizontalScrollBar );

				// Whatever height remains after this is the page area's height.
				rect.Height -= horzBarHeight;
			}
			
			// If the bars use up all the space, the page area is left out of this layout. For
			// example, a 10-pixel-wide inner rect with a 17-pixel bar leaves a width of -7. Its
			// cached element keeps its last Rect.
			if (rect.Width > 0 && rect.Height > 0)
			{
				this.PageAreaElement.Rect = rect;
				this.ChildElements.Add(this.PageAreaElement);
			}
		}
		#endregion // PositionChildElements

		#region OnPreMouseDown
		/// <summary>
		/// Called when the left mouse button is pressed while the mouse 
		/// cursor is over this element before the element receives normal
		/// MouseDown processing.
		/// </summary>
		/// <param name="msgInfo">MouseMessageInfo that contains information about the event.</param>
		/// <returns>Returns a boolean indicating if normal processing should be performed.</returns>
		/// <remarks>
		/// <p class="body">In UI elements that override this method, the implementation should be wrapped in a test to ensure that OnPreMouseDown is not overridden from a most-derived class. If it is, the base class implementation should not be used.</p>
		/// <p class="code">if (this.GetType().IsSubclassOf(typeof(TextUIElementBase))) {</p>
		/// <p class="body">If the element overrides OnPreMouseDown without testing to see whether the method is overridden, it won't get called.</p>
		/// </remarks>
		protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			// Call focus on the control using the utility method rather than by simply
			// calling the Focus method.
			// If the control is not selectable don't even try to focus it because
			// it can't be focused.
			//
			if ( ! this.PreviewControl.IsDesignMode && this.PreviewControl.CanFocus && this.PreviewControl.CanSelect && ! this.PreviewControl.Focused && this.PreviewControl.Settings.AcceptsFocus)
			{
				// A SecurityException thrown while focusing is caught and ignored, so a denied
				// focus request does not stop mouse processing.
				try
				{
					// Controls whose type passes HasSamePublicKey are focused through
					// Utilities.FocusControl. Any other type falls back to the control's own Focus
					// method.
					if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.PreviewControl.GetType( ) ) )
						Infragistics.Win.Misc.Utilities.FocusControl( this.PreviewControl );
					else
						this.PreviewControl.Focus( );
				}
				catch ( System.Security.SecurityException ) 
				{
				}
			}
			
			// Returns false in every case, whether focus was skipped, succeeded or failed with a
			// SecurityException.
			return false;
		}
		#endregion // OnPreMouseDown

		#region InitAppearance
		/// <summary>
		/// Initializes an appearance structure with the element's appearance
		/// </summary>
		/// <param name="appearance">The appearance structure to initialize</param>
		/// <param name="requestedProps">The properties to be received in the appearance</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The control resolves its main element appearance first, and the base call comes
			// after it. The order lets overrides applied by the base take effect on top of the
			// control's values.
			this.PreviewControl.ResolveMainElemAppearance( ref appearance, ref requestedProps );

			// call the base implementation to allow appearance overrides
			base.InitAppearance(ref appearance, ref requestedProps);

			// Adjusts only the 3D border base color, and only when ShouldSetAppearanceProperty
			// allows setting it and the back color equals SystemColors.ControlDark. Color equality
			// also compares the known-color identity, so a color built from the same ARGB value
			// does not match.
			if (
				Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor3DBase )
				&& appearance.BackColor == SystemColors.ControlDark
				)
			{
				// Sets SystemColors.Control as the 3D border base for this ControlDark back color.
				appearance.BorderColor3DBase = SystemColors.Control ;
				// Clears the request bit so that later appearance resolution treats
				// BorderColor3DBase as already set.
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase ;
			}
		}
		#endregion // InitAppearance

		#region CurrentState
		/// <summary>
		/// Returns the current state
		/// </summary>
		protected override long CurrentState
		{
			get 
			{
				// Uses the state of whichever concrete control owns the element. Its enum is cast
				// to int and then widened to long. Any other UltraPrintPreviewControlBase subtype
				// falls back to the base state.
				if ( this.Control is UltraPrintPreviewControl )
					return (int)((UltraPrintPreviewControl)this.Control).CurrentState;
				else if ( this.Control is UltraPrintPreviewThumbnail )
					return (int)((UltraPrintPreviewThumbnail)this.Control).CurrentState;
				else
					return base.CurrentState;
			}
		}
		#endregion // CurrentState

		#region // KeyActionMappings property
		/// <summary>
		/// Returns the key action mappings used by this control.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get 
			{
				// Returns the mappings of the concrete control, chosen by the same type checks as
				// CurrentState, so state tests and key lookups refer to the same control.
				if ( this.Control is UltraPrintPreviewControl )
					return ((UltraPrintPreviewControl)this.Control).KeyActionMappings;
				else if ( this.Control is UltraPrintPreviewThumbnail )
					return ((UltraPrintPreviewThumbnail)this.Control).KeyActionMappings;
				else
					return base.KeyActionMappings;
			}
		}
		#endregion // KeyActionMappings

		#region // PerformKeyAction override
		/// <summary>
		/// Performs a specified action.
		/// </summary>
		/// <param name="actionCode">Action to be performed.</param>
		/// <param name="shiftKeyDown">Flag to indicate whether the shift key is down.</param>
		/// <param name="ctlKeyDown">Flag to indicate whether the ctrl key is down.</param>
		/// <returns>True if action was performed; false otherwise.</returns>
		protected override bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			// The action code is unboxed to the action enum of the matching control. A code of any
			// other enum type would throw InvalidCastException here. The shift and ctrl flags are
			// not passed on to PerformAction.
			if ( this.Control is UltraPrintPreviewControl )
				return ((UltraPrintPreviewControl)this.Control).PerformAction( (UltraPrintPreviewControlAction)actionCode );
			else if ( this.Control is UltraPrintPreviewThumbnail )
				return ((UltraPrintPreviewThumbnail)this.Control).PerformAction( (UltraPrintPreviewThumbnailAction)actionCode );
			else
				return base.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
		}
		#endregion // PerformKeyAction

		#region UIRole
		/// <summary>
		/// Returns the main role of the preview control.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role is looked up from the owning control through StyleUtils.GetMainRole, so
				// this element is styled with the control's main role.
				return StyleUtils.GetMainRole( this.PreviewControl );
			}
		}
		#endregion Role
	}

    /// <summary>
    /// Represents a key action mapping.
    /// </summary>
    public class PreviewThumbnailKeyActionMapping : KeyActionMappingBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="PreviewThumbnailKeyActionMapping"/> instance.
        /// </summary>
        /// <param name="keyCode">Key code.</param>
        /// <param name="actionCode">Action code.</param>
        /// <param name="stateDisallowed">State disallowed.</param>
        /// <param name="stateRequired">State required.</param>
        /// <param name="specialKeysDisallowed">Special keys disallowed.</param>
        /// <param name="specialKeysRequired">Special keys required.</param>
        public PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys keyCode, UltraPrintPreviewThumbnailAction actionCode, UltraPrintPreviewThumbnailStates stateDisallowed, UltraPrintPreviewThumbnailStates stateRequired, Infragistics.Win.SpecialKeys specialKeysDisallowed, Infragistics.Win.SpecialKeys specialKeysRequired )
            : base( keyCode, actionCode, ( long )stateDisallowed, ( long )stateRequired, specialKeysDisallowed, specialKeysRequired )
        {
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets/sets the action code.
        /// </summary>
        public UltraPrintPreviewThumbnailAction ActionCode
        {
            get
            {
                // Casts the action code stored by the base back to the thumbnail action enum.
                return ( UltraPrintPreviewThumbnailAction )base.ActionCode;
            }

            set
            {
                // The value is checked against UltraPrintPreviewThumbnailAction with
                // VerifyIsValidEnum before it reaches base.ActionCode.
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum( typeof( UltraPrintPreviewThumbnailAction ), ( int )value );
                base.ActionCode = value;
            }
        }

        /// <summary>
        /// Gets/sets the state disallowed.
        /// </summary>
        public UltraPrintPreviewThumbnailStates StateDisallowed
        {
            get
            {
                // Casts the state mask stored by the base back to the thumbnail state flags.
                return ( UltraPrintPreviewThumbnailStates )base.StateDisallowed;
            }

            set
            {
                // Stored as an int mask. Unlike ActionCode, this setter does no enum check, so any
                // combination of flag bits is accepted.
                base.StateDisallowed = ( ( int )value );
            }
        }

        /// <summary>
        /// Gets/sets the state required.
        /// </summary>
        public UltraPrintPreviewThumbnailStates StateRequired
        {
            get
            {
                // Casts the required state mask stored by the base back to the thumbnail state
                // flags.
                return ( UltraPrintPreviewThumbnailStates )base.StateRequired;
            }

            set
            {
                // Stored as an int mask without an enum check, so any combination of flags can be
                // required.
                base.StateRequired = ( ( int )value );
            }
        }

        #endregion // Properties
    }

    /// <summary>
    /// Represents a key action mapping.
    /// </summary>
    public class PreviewControlKeyActionMapping : KeyActionMappingBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="PreviewControlKeyActionMapping"/> instance.
        /// </summary>
        /// <param name="keyCode">Key code.</param>
        /// <param name="actionCode">Action code.</param>
        /// <param name="stateDisallowed">State disallowed.</param>
        /// <param name="stateRequired">State required.</param>
        /// <param name="specialKeysDisallowed">Special keys disallowed.</param>
        /// <param name="specialKeysRequired">Special keys required.</param>
        public PreviewControlKeyActionMapping(System.Windows.Forms.Keys keyCode, UltraPrintPreviewControlAction actionCode, UltraPrintPreviewControlStates stateDisallowed, UltraPrintPreviewControlStates stateRequired, Infragistics.Win.SpecialKeys specialKeysDisallowed, Infragistics.Win.SpecialKeys specialKeysRequired )
            : base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
        {
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets/sets the action code.
        /// </summary>
        public UltraPrintPreviewControlAction ActionCode
        {
            get
            {
                // Casts the stored action code back to the preview control action enum.
                return (UltraPrintPreviewControlAction)base.ActionCode;
            }

            set
            {
                // Checked against UltraPrintPreviewControlAction with VerifyIsValidEnum before the
                // base value is assigned, as in the thumbnail mapping.
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(UltraPrintPreviewControlAction), (int)value);
                base.ActionCode = value;
            }
        }

        /// <summary>
        /// Gets/sets the state disallowed.
        /// </summary>
        public UltraPrintPreviewControlStates StateDisallowed
        {
            get
            {
                return (UltraPrintPreviewControlStates)base.StateDisallowed;
            }

            set
            {
                // Stored as an int mask with no enum check, so any combination of preview control
                // state flags is kept.
                base.StateDisallowed = ((int)value);
            }
        }

        /// <summary>
        /// Gets/sets the state required.
        /// </summary>
        public UltraPrintPreviewControlStates StateRequired
        {
            get
            {
                return (UltraPrintPreviewControlStates)base.StateRequired;
            }

            set
            {
                // Stored as an int mask with no enum check, so any combination of flags can be
                // required.
                base.StateRequired = ((int)value);
            }
        }

        #endregion // Properties
    }

    /// <summary>
    /// <see cref="PreviewThumbnailKeyActionMapping"/> collection.
    /// </summary>
    public class PreviewThumbnailKeyActionMappingsCollection : KeyActionMappingsBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="PreviewThumbnailKeyActionMappingsCollection"/> instance.
        /// </summary>
        public PreviewThumbnailKeyActionMappingsCollection()
            : base( 10 )
        {
        }

        #endregion // Constructor

        #region LoadDefaultMappings

        /// <summary>
        /// Loads the default mappings.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Lists twelve default thumbnail bindings, each requiring the Pages state. Entries
            // that disallow all special keys match the bare key. Entries that require ShiftCtrl
            // match only with those modifiers. So PageUp alone scrolls a page up, while
            // Shift+Ctrl+PageUp scrolls to the top. Home and End set no modifier rules at all.
            // Left and Right step to the previous or next page.
            PreviewThumbnailKeyActionMapping[] mappings = new PreviewThumbnailKeyActionMapping[] { 
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Prior, UltraPrintPreviewThumbnailAction.ScrollPageUp, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Prior, UltraPrintPreviewThumbnailAction.ScrollToTop, 0, UltraPrintPreviewThumbnailStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Next, UltraPrintPreviewThumbnailAction.ScrollPageDown, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Next, UltraPrintPreviewThumbnailAction.ScrollToBottom, 0, UltraPrintPreviewThumbnailStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Home, UltraPrintPreviewThumbnailAction.ScrollToTop, 0, UltraPrintPreviewThumbnailStates.Pages, 0, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.End, UltraPrintPreviewThumbnailAction.ScrollToBottom, 0, UltraPrintPreviewThumbnailStates.Pages, 0, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Up, UltraPrintPreviewThumbnailAction.ScrollUp, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Up, UltraPrintPreviewThumbnailAction.ScrollToTop, 0, UltraPrintPreviewThumbnailStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Down, UltraPrintPreviewThumbnailAction.ScrollDown, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Down, UltraPrintPreviewThumbnailAction.ScrollToBottom, 0, UltraPrintPreviewThumbnailStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Left, UltraPrintPreviewThumbnailAction.ScrollToPreviousPage, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                new PreviewThumbnailKeyActionMapping( System.Windows.Forms.Keys.Right, UltraPrintPreviewThumbnailAction.ScrollToNextPage, 0, UltraPrintPreviewThumbnailStates.Pages, Infragistics.Win.SpecialKeys.All, 0 ),
                                                                                                };

            // Added in table order. Each key listed twice has modifier rules that exclude each
            // other, so a keystroke fits at most one of its two entries.
            for ( int i = 0; i < mappings.Length; i++ )
                this.Add( mappings[ i ] );
        }

        #endregion // LoadDefaultMappings

        #region Indexer

        /// <summary>
        /// Gets/sets item in the collection.
        /// </summary>
        public PreviewThumbnailKeyActionMapping this[ int index ]
        {
            get
            {
                // Each public accessor calls VerifyMappingsAreLoaded before touching the list. The
                // getter then casts directly, so an item of another type would throw
                // InvalidCastException.
                this.VerifyMappingsAreLoaded();
                return ( PreviewThumbnailKeyActionMapping )this.GetItem( index );
            }

            set
            {
                this.VerifyMappingsAreLoaded();
                // Writes straight into the underlying list at the index after the same load check.
                this.List[ index ] = value;
            }
        }

        #endregion // Indexer

        #region GetEnumerator

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns>Enumerator for the collection.</returns>
        public PreviewThumbnailKeyActionMappingEnumerator GetEnumerator()
        {
            // The load check runs before the enumerator is created, so enumeration covers the
            // mappings as they stand after that call.
            this.VerifyMappingsAreLoaded();
            return new PreviewThumbnailKeyActionMappingEnumerator( this );
        }

        #endregion // GetEnumerator

        #region IsActionAllowed

        /// <summary>
        /// Queries the collection to see if action is allowed.
        /// </summary>
        /// <param name="actionCode">Action to be performed.</param>
        /// <param name="currentState">Current state of the control.</param>
        /// <returns>True if action is allowed; false otherwise.</returns>
        public bool IsActionAllowed( UltraPrintPreviewThumbnailAction actionCode, UltraPrintPreviewThumbnailStates currentState )
        {
            // Casts the thumbnail state flags to int and defers to the base overload, which checks
            // the action against the rules built by CreateActionStateMappingsCollection.
            return this.IsActionAllowed( actionCode, ( int )currentState );
        }

        #endregion // IsActionAllowed

        #region CopyTo

        /// <summary>
        /// Copies the items in the collection to another array.
        /// </summary>
        /// <param name="array">Where the items need to be copied to.</param>
        /// <param name="index">Starting position within the array to insert the items.</param>
        public void CopyTo( PreviewThumbnailKeyActionMapping[] array, int index )
        {
            // Runs the load check before the base copies items into the array at the given
            // starting index.
            this.VerifyMappingsAreLoaded();
            base.CopyTo( array, index );
        }

        #endregion // CopyTo

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Creates valid action-state mappings.
        /// </summary>
        /// <returns>Valid action-state mapings.</returns>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Builds eighteen thumbnail action rules. Each one disallows no state and requires
            // Pages. Page stepping also requires ViewingNotFirstPage or ViewingNotLastPage, so
            // ScrollToPreviousPage is refused on the first page and ScrollToNextPage on the last.
            // The horizontal scroll and zoom actions have rules here but no default key.
            return new ActionStateMappingsCollection( new ActionStateMapping[] { 
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollPageUp, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollPageDown, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToTop, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToBottom, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollUp, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollDown, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollPageLeft, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollPageRight, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToLeft, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToRight, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollLeft, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollRight, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToFirstPage, ( long )UltraPrintPreviewThumbnailStates.None, ( long )( UltraPrintPreviewThumbnailStates.Pages | UltraPrintPreviewThumbnailStates.ViewingNotFirstPage ) ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToLastPage, ( long )UltraPrintPreviewThumbnailStates.None, ( long )( UltraPrintPreviewThumbnailStates.Pages | UltraPrintPreviewThumbnailStates.ViewingNotLastPage ) ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToPreviousPage, ( long )UltraPrintPreviewThumbnailStates.None, ( long )( UltraPrintPreviewThumbnailStates.Pages | UltraPrintPreviewThumbnailStates.ViewingNotFirstPage ) ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ScrollToNextPage, ( long )UltraPrintPreviewThumbnailStates.None, ( long )( UltraPrintPreviewThumbnailStates.Pages | UltraPrintPreviewThumbnailStates.ViewingNotLastPage ) ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ZoomIn, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                new ActionStateMapping( UltraPrintPreviewThumbnailAction.ZoomOut, ( long )UltraPrintPreviewThumbnailStates.None, ( long )UltraPrintPreviewThumbnailStates.Pages ),
                                                                                } );
        }

        #endregion // CreateActionStateMappingsCollection

        #region PreviewThumbnailKeyActionMappingEnumerator

        /// <summary>
        /// Enumerator for the collection.
        /// </summary>
        public class PreviewThumbnailKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Initializes a new <see cref="PreviewThumbnailKeyActionMappingEnumerator"/> instance.
            /// </summary>
            /// <param name="mappings">Parent collection.</param>
            public PreviewThumbnailKeyActionMappingEnumerator( PreviewThumbnailKeyActionMappingsCollection mappings )
                : base( mappings )
            {
            }

            /// <summary>
            /// Current item in the collection.
            /// </summary>
            public PreviewThumbnailKeyActionMapping Current
            {
                get
                {
                    // Casts the base enumerator's current object directly, so an item of another
                    // type throws InvalidCastException instead of yielding null.
                    return ( PreviewThumbnailKeyActionMapping )( ( IEnumerator )this ).Current;
                }
            }
        }

        #endregion // PreviewThumbnailKeyActionMappingEnumerator
    }

    /// <summary>
    /// <see cref="PreviewControlKeyActionMapping"/> collection.
    /// </summary>
    public class PreviewControlKeyActionMappingsCollection : KeyActionMappingsBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="PreviewControlKeyActionMappingsCollection"/> instance.
        /// </summary>
        public PreviewControlKeyActionMappingsCollection()
            : base(10)
        {
        }

        #endregion // Constructor

        #region LoadDefaultMappings

        /// <summary>
        /// Loads the default mappings.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Lists fifteen default preview control bindings, all requiring Pages. They repeat the
            // thumbnail scrolling scheme and add Ctrl with the numeric keypad Add and Subtract
            // keys for zooming. Space pages down only with no modifiers and only while
            // MouseActionHand is also in effect. Left and Right step between pages.
            PreviewControlKeyActionMapping[] mappings = new PreviewControlKeyActionMapping[] { 
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Prior, UltraPrintPreviewControlAction.ScrollPageUp, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Prior, UltraPrintPreviewControlAction.ScrollToTop, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Next, UltraPrintPreviewControlAction.ScrollPageDown, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Next, UltraPrintPreviewControlAction.ScrollToBottom, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Home, UltraPrintPreviewControlAction.ScrollToTop, 0, UltraPrintPreviewControlStates.Pages, 0, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.End, UltraPrintPreviewControlAction.ScrollToBottom, 0, UltraPrintPreviewControlStates.Pages, 0, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Up, UltraPrintPreviewControlAction.ScrollUp, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Up, UltraPrintPreviewControlAction.ScrollToTop, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Down, UltraPrintPreviewControlAction.ScrollDown, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Down, UltraPrintPreviewControlAction.ScrollToBottom, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.ShiftCtrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Add, UltraPrintPreviewControlAction.ZoomIn, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.Ctrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Subtract, UltraPrintPreviewControlAction.ZoomOut, 0, UltraPrintPreviewControlStates.Pages, 0, Infragistics.Win.SpecialKeys.Ctrl),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Space, UltraPrintPreviewControlAction.ScrollPageDown, 0, UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.MouseActionHand, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Left, UltraPrintPreviewControlAction.ScrollToPreviousPage, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               new PreviewControlKeyActionMapping(System.Windows.Forms.Keys.Right, UltraPrintPreviewControlAction.ScrollToNextPage, 0, UltraPrintPreviewControlStates.Pages, Infragistics.Win.SpecialKeys.All, 0),
                                                                                               };

            // Added in table order. Keys listed twice are told apart by their modifier rules, as
            // in the thumbnail defaults.
            for (int i = 0; i < mappings.Length; i++)
                this.Add(mappings[i]);
        }

        #endregion // LoadDefaultMappings

        #region Indexer

        /// <summary>
        /// Gets/sets item in the collection.
        /// </summary>
        public PreviewControlKeyActionMapping this[int index]
        {
            get
            {
                // Runs the load check before reading, then casts directly, so an item of another
                // type would throw InvalidCastException.
                this.VerifyMappingsAreLoaded();
                return (PreviewControlKeyActionMapping)this.GetItem(index);
            }

            set
            {
                this.VerifyMappingsAreLoaded();
                // Replaces the item at the index in the underlying list after the load check.
                this.List[index] = value;
            }
        }

        #endregion // Indexer

        #region GetEnumerator

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns>Enumerator for the collection.</returns>
        public PreviewControlKeyActionMappingEnumerator GetEnumerator()
        {
            // Runs the load check before creating the enumerator over this collection.
            this.VerifyMappingsAreLoaded();
            return new PreviewControlKeyActionMappingEnumerator(this);
        }

        #endregion // GetEnumerator

        #region IsActionAllowed

        /// <summary>
        /// Queries the collection to see if action is allowed.
        /// </summary>
        /// <param name="actionCode">Action to be performed.</param>
        /// <param name="currentState">Current state of the control.</param>
        /// <returns>True if action is allowed; false otherwise.</returns>
        public bool IsActionAllowed(UltraPrintPreviewControlAction actionCode, UltraPrintPreviewControlStates currentState)
        {
            // Casts the preview control state flags to int and defers to the base overload, which
            // applies the rules from CreateActionStateMappingsCollection.
            return this.IsActionAllowed(actionCode, (int)currentState);
        }

        #endregion // IsActionAllowed

        #region CopyTo

        /// <summary>
        /// Copies the items in the collection to another array.
        /// </summary>
        /// <param name="array">Where the items need to be copied to.</param>
        /// <param name="index">Starting position within the array to insert the items.</param>
        public void CopyTo(PreviewControlKeyActionMapping[] array, int index)
        {
            // Runs the load check before the base copy into the array.
            this.VerifyMappingsAreLoaded();
            base.CopyTo(array, index);
        }

        #endregion // CopyTo

        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Creates valid action-state mappings.
        /// </summary>
        /// <returns>Valid action-state mapings.</returns>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Builds twenty-one preview control action rules, all requiring Pages and disallowing
            // no state. PreviousView also needs ViewNotAtBeginning, and NextView needs
            // ViewNotAtEnd. Page stepping needs ViewingNotFirstPage or ViewingNotLastPage,
            // matching the thumbnail rules. ClearViewHistory only needs Pages.
            return new ActionStateMappingsCollection(new ActionStateMapping[] { 
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollPageUp, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollPageDown, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToTop, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToBottom, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollUp, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollDown, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollPageLeft, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollPageRight, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToLeft, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToRight, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollLeft, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollRight, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ZoomIn, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ZoomOut, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.PreviousView, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewNotAtBeginning)),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.NextView, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewNotAtEnd)),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ClearViewHistory, (long)UltraPrintPreviewControlStates.None, (long)UltraPrintPreviewControlStates.Pages),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToFirstPage, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewingNotFirstPage)),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToLastPage, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewingNotLastPage)),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToPreviousPage, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewingNotFirstPage)),
                                                                                new ActionStateMapping(UltraPrintPreviewControlAction.ScrollToNextPage, (long)UltraPrintPreviewControlStates.None, (long)(UltraPrintPreviewControlStates.Pages | UltraPrintPreviewControlStates.ViewingNotLastPage)),
                                                                                } );
        }

        #endregion // CreateActionStateMappingsCollection

        #region PreviewControlKeyActionMappingEnumerator

        /// <summary>
        /// Enumerator for the collection.
        /// </summary>
        public class PreviewControlKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Initializes a new <see cref="PreviewControlKeyActionMappingEnumerator"/> instance.
            /// </summary>
            /// <param name="mappings">Parent collection.</param>
            public PreviewControlKeyActionMappingEnumerator(PreviewControlKeyActionMappingsCollection mappings)
                : base(mappings)
            {
            }

            /// <summary>
            /// Current item in the collection.
            /// </summary>
            public PreviewControlKeyActionMapping Current
            {
                get
                {
                    // Casts the base enumerator's current object directly to the preview control
                    // mapping type. An item of another type throws InvalidCastException.
                    return (PreviewControlKeyActionMapping)((IEnumerator)this).Current;
                }
            }
        }

        #endregion // PreviewControlKeyActionMappingEnumerator
    }
}
