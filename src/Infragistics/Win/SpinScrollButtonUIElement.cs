using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Infragistics.Win
{
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinTabs;

    /// <summary>
    /// UIElement which represents a spin button.
    /// </summary>
    /// <seealso cref="SpinButtonUIElement"/>
	public class SpinScrollButtonUIElement : ScrollButtonUIElement
	{
		private AccessibleObject accessibleObject;
		private UIRoleCache roleCache;

		/// <summary>
		/// Role tables are flat arrays of triples (direction, button type, role name), so
		/// ROLES_STEP is 3 and the other constants are offsets within each triple.
		/// </summary>
		internal const int ROLES_STEP = 3;
		internal const int ROLES_DIRECTION_ENUM = 0;
		internal const int ROLES_SPINBUTTONTYPE_ENUM = 1;
		internal const int ROLES_ROLE_NAME = 2;

		#region Constructor

        /// <summary>
        /// Constructs spin scroll button element.
        /// </summary>
        /// <param name="parent">Parent SpinButtonUIElement</param>
        /// <param name="direction">Direction</param>
        /// <param name="autoRepeatDelay">Timer next auto repeat timeout in milliseconds.</param>
        /// <param name="initialDelay">Initial delay.</param>
        /// <param name="buttonType">Button type.</param>
		public SpinScrollButtonUIElement(
			SpinButtonUIElement parent,
			ScrollButton direction,
			int autoRepeatDelay,
			int initialDelay,
			SpinButtonTypes buttonType )
			: this( parent, direction, autoRepeatDelay, initialDelay )
		{
			// The type is assigned after the chained constructor has run, so the field initializer
			// default applies only when the four-argument constructor is used on its own.
			this.spinButtonType = buttonType;
		}

		#endregion // Constructor

		#region SpinButtonType

		private SpinButtonTypes spinButtonType = SpinButtonTypes.NextOrPreviousItem;

		#endregion // SpinButtonType

		#region Constructor

        /// <summary>
        /// Constructs spin scroll button element.
        /// </summary>
        /// <param name="parent">Parent SpinButtonUIElement</param>
        /// <param name="direction">Direction</param>
        /// <param name="autoRepeatDelay">Timer next auto repeat timeout in milliseconds.</param>
        /// <param name="initialDelay">Initial delay.</param>
        public SpinScrollButtonUIElement(SpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay) : base(parent, direction, autoRepeatDelay, initialDelay)
        {
        }

		#endregion // Constructor

        #region ButtonStyle

        /// <summary>
        /// For internal use only.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // The cast assumes the parent is always a SpinButtonUIElement, as both
                // constructors require; the same holds for the other parent casts in this class.
                return ((SpinButtonUIElement)this.Parent).ButtonStyle;
            }
        }
        #endregion // ButtonStyle

		#region Direction

		/// <summary>
		/// Returns scroll direction.
		/// </summary>
		public ScrollButton Direction
		{
			get
			{
				return this.ScrollButtonType;
			}
		}
		#endregion // Direction

		#region BaseArrowSizeOnSystemSize
		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <remarks>
		/// This property is not applicable to SpinScrollButtonUIElement class.
		/// </remarks>
		protected override bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return false;
			}
		}
		#endregion // BaseArrowSizeOnSystemSize

		#region SpinButtonType

		/// <summary>
		/// Specifies the type of this spin button.
		/// </summary>
		public SpinButtonTypes SpinButtonType
		{
			get
			{
				return this.spinButtonType;
			}
			set
			{
				if ( this.spinButtonType != value )
				{
					// The role depends on both direction and type, so changing the type
					// invalidates the cached role.
					this.spinButtonType = value;
					
					// Reset roleCache.
					// 
					this.roleCache.Reset( );
				}
			}
		}

		#endregion // SpinButtonType

        #region InitAppearance

		/// <summary>
		/// The function which will initialize an appearance structure based on the properties in this element
		/// The properties which are being resolved must be set in requestedProps or they will be ignored.
		/// For inherited elements this function will be called and the element will be given 
		/// the opportunity to put in its values first.  Then the base element version is called where the 
		/// control and other elements are given a chance to fill in the properties they want.
		/// </summary>
		/// <param name="appearanceData">The AppearanceData structure which will be filled out with the resolved property values</param>
		/// <param name="requestedProps">Flags which indicate the properties which are to be resolved</param>
		protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// The parent SpinButtonUIElement gets the first chance to resolve the appearance.
			//
            if ( ( (SpinButtonUIElement)this.Parent ).ResolveSpinScrollButtonAppearance( ref appearanceData, ref requestedProps, this ) )
                return;

			base.InitAppearance( ref appearanceData, ref requestedProps );
		}

        #endregion // InitAppearance

        #region InitializeDefaultAppearance

        /// <summary>
        /// Initializes default appearance for the spin button.
        /// </summary>
        /// <param name="appearanceData">The AppearanceData structure which will be filled out with the resolved property values</param>
		/// <param name="requestedProps">Flags which indicate the properties which are to be resolved</param>
		protected override void InitializeDefaultAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			if ( ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 
				 0 != ( AppearancePropFlags.BackColor & requestedProps ) )
			{
				// if we get to this element and we still haven't been asked to resolve 
				// the back color flag then default it here to a transparent background
				appearanceData.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

        #endregion // InitializeDefaultAppearance

        #region IsButtonStyleMouseActive

		/// <summary>
        /// Indicates if the button style should be mouse active.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
                bool isMouseActive;
                if ( ((SpinButtonUIElement)this.Parent).TryGetChildElementsMouseActive( out isMouseActive ) )
                    return isMouseActive;

                return base.IsButtonStyleMouseActive;
			}
		}

        #endregion // IsButtonStyleMouseActive

        #region DrawTheme
		
        /// <summary>
		/// Draws the appropriate XP theme for this element and returns true if successful
        /// </summary>
		/// <param name="drawParams">UIElementDrawParams Parameters</param>
        /// <returns>True if the theme was drawn.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
            if ( ( (SpinButtonUIElement)this.Parent ).DrawThemedSpinButton( ref drawParams ) )
                return true;

            return XPThemes.SpinButton.DrawSpinButton( this.Direction, 
                ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
        }
        #endregion // DrawTheme

        #region DrawForeground

		/// <summary>
        /// Draws the foreground.
		/// </summary>
		/// <param name="drawParams">Draw parameters.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
            if ( ( (SpinButtonUIElement)this.Parent ).DrawSpinButtonForeground( ref drawParams ) )
                return;

            base.DrawForeground( ref drawParams );
		}
        #endregion // DrawForeground

		// Special handling for spin buttons that are part of the tabs.
		// 
		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates a AccessibleObject representing the UIElement.
		/// </summary>
		/// <returns>Instance of the AccessibleObject or null if one could not be created.</returns>
		protected virtual AccessibleObject CreateAccessibilityInstance()
		{
			// Accessible objects are created only for buttons whose parent is a tab scroll button;
			// for all others this returns null.
			TabScrollButtonUIElement parentTabScrollButton = this.parentElement as TabScrollButtonUIElement;

			if ( null == parentTabScrollButton )
				return null;

			return new ButtonUIElementBase.ButtonElementAccessibleObject(
				this, parentTabScrollButton.TabManager.GetSpinScrollButtonText( this ) ).AccessibleObject;
		}
		#endregion // CreateAccessibilityInstance

        #region AccessibilityInstance

        /// <summary>
        /// AccessibleObject associated with this UIElement
        /// </summary>
        /// <returns>The associated instance of the AccessibleObject or null if none exists.</returns>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // A null result is not cached, so creation is attempted again on each access until
                // it succeeds.
                if ( null == this.accessibleObject )
                {
                    this.accessibleObject = this.CreateAccessibilityInstance();
                }

                return this.accessibleObject;
            }
        }
        #endregion // AccessibilityInstance

        #region IsAccessibleElement

        /// <summary>
        /// Indicates whether or not this element can be used with the accessibility APIs.
        /// </summary>
        /// <returns>Returns true.</returns>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsAccessibleElement

        #region UIRole

        /// <summary>
        /// Returns a <see cref="AppStyling.UIRole"/> instance.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                if ( this.roleCache.IsEmpty )
                {
                    string role = null;

                    object[] roleInfoMatrix = ((SpinButtonUIElement)this.Parent).GetRoleInfoMatrix( );
                    // A parent that returns null from GetRoleInfoMatrix falls back to the built-in
                    // table.
                    roleInfoMatrix = null != roleInfoMatrix ? roleInfoMatrix : SpinScrollButtonUIElement.GetRoleInfo( );

                    // The loop does not break, so if a matrix holds duplicate entries the last
                    // matching triple wins.
                    for ( int i = 0; i < roleInfoMatrix.Length; i += SpinScrollButtonUIElement.ROLES_STEP )
                    {
                        if ( this.Direction == (ScrollButton)roleInfoMatrix[i + SpinScrollButtonUIElement.ROLES_DIRECTION_ENUM]
                            && this.SpinButtonType == (SpinButtonTypes)roleInfoMatrix[i + SpinScrollButtonUIElement.ROLES_SPINBUTTONTYPE_ENUM] )
                        {
                            role = (string)roleInfoMatrix[i + SpinScrollButtonUIElement.ROLES_ROLE_NAME];
                        }
                    }

                    // With no matching entry the cache stays empty, so the lookup repeats on the
                    // next access and the base role is used.
                    if ( null == role )
                        return base.UIRole;

                    this.roleCache = new UIRoleCache( this, role );
                }

                return this.roleCache.Role;
            }
        }

        private static object[] GetRoleInfo( )
        {
            return new object[] { 
                // Vertical Scrollbar Buttons
				ScrollButton.Up, SpinButtonTypes.FirstOrLast, "SpinButtonUpMinValue",
				ScrollButton.Up, SpinButtonTypes.NextOrPreviousItem, "SpinButtonUpPrevItem",
				ScrollButton.Up, SpinButtonTypes.NextOrPreviousPage, "SpinButtonUpPrevPage",
				ScrollButton.Down, SpinButtonTypes.FirstOrLast, "SpinButtonDownMaxValue",
				ScrollButton.Down, SpinButtonTypes.NextOrPreviousItem, "SpinButtonDownNextItem",
				ScrollButton.Down, SpinButtonTypes.NextOrPreviousPage, "SpinButtonDownNextPage",

                // Horizontal Scrollbar Buttons
				ScrollButton.Left, SpinButtonTypes.FirstOrLast, "SpinButtonLeftMinValue",
				ScrollButton.Left, SpinButtonTypes.NextOrPreviousItem, "SpinButtonLeftPrevItem",
				ScrollButton.Left, SpinButtonTypes.NextOrPreviousPage, "SpinButtonLeftPrevPage",
				ScrollButton.Right, SpinButtonTypes.FirstOrLast, "SpinButtonRightMaxValue",
				ScrollButton.Right, SpinButtonTypes.NextOrPreviousItem, "SpinButtonRightNextItem",
				ScrollButton.Right, SpinButtonTypes.NextOrPreviousPage, "SpinButtonRightNextPage" };
        }

        /// <summary>
        /// This collects every role name whose type overlaps the given flags, regardless of
        /// direction. For example, FirstOrLast alone yields four names.
        /// </summary>
        internal static string[] GetSpinButtonRoles( SpinButtonTypes buttonTypes )
        {
            List<string> roles = new List<string>( );
            object[] roleInfoMatrix = SpinScrollButtonUIElement.GetRoleInfo( );

            for ( int i = 0; i < roleInfoMatrix.Length; i += SpinScrollButtonUIElement.ROLES_STEP )
            {
                if ( 0 != ( buttonTypes &
                    (SpinButtonTypes)roleInfoMatrix[i + SpinScrollButtonUIElement.ROLES_SPINBUTTONTYPE_ENUM] ) )
                {
                    roles.Add( (string)roleInfoMatrix[i + SpinScrollButtonUIElement.ROLES_ROLE_NAME] );
                }
            }

            return roles.ToArray( );
        }
        #endregion // UIRole

        #region OnMouseEnter

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

            // In the Office2013 style the parent draws a hover effect over the whole group, so the
            // entire parent is repainted.
            if ( null != this.parentElement &&
                UIElementButtonStyle.Office2013Button == this.ButtonStyle )
            {
                this.parentElement.Invalidate();
            }
        }

        #endregion // OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();

            if ( null != this.parentElement &&
                UIElementButtonStyle.Office2013Button == this.ButtonStyle )
            {
                this.parentElement.Invalidate();
            }
        }

        #endregion // OnMouseLeave

        #region Initialize

        /// <summary>
        /// Set scrollbutton type, autoFireRepeatInterval and auto repeatDelay at any time. 
        /// </summary>
        /// <param name="scrollButtonType">Type of the scroll button.</param>
        /// <param name="autoFireRepeatInterval">Time in milliseconds between auto repeat events. 0 turns off repeat events.</param>
        /// <param name="initialAutoRepeatDelay">Delay in millisecond before first auto repeat event will fire.</param>
        public override void Initialize( ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay )
        {
            base.Initialize( scrollButtonType, autoFireRepeatInterval, initialAutoRepeatDelay );

            // Initialize can change the direction, which the cached role depends on.
            this.roleCache.Reset( );
        }

        #endregion // Initialize
    }
}
