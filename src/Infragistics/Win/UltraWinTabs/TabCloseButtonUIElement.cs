#region Using directives

using System;
using Infragistics.Win;
using System.Drawing;
using Infragistics.Win.UltraWinTabs;

using System.Drawing.Drawing2D;

using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Button element used to close a tab
	/// </summary>
	public class TabCloseButtonUIElement : ButtonUIElementBase
	{
		#region Member Variables

		private AccessibleObject accessibleObject;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new TabCloseButtonUIElement
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		public TabCloseButtonUIElement( UIElement parent )
			: base( parent )
		{
		}

		#endregion Constructor

		#region Base Class Overrides

		#region ButtonStyle

		/// <summary>
		/// The close button takes the scroll buttons' resolved style so that every button in the
		/// tab strip looks alike; the base style is used only when no TabManager is found in the
		/// context.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get 
			{
				TabManager manager = this.TabManager;
				
				if (null != manager)
					return manager.ScrollButtonStyleResolved;

				return base.ButtonStyle;
			}
		}

		#endregion ButtonStyle

		#region Enabled

        /// <summary>
        /// Gets or sets if the UIElement is enabled.
        /// </summary>
        /// <remarks>
        /// <p class="body">A disabled UIElement does not respond to user-input, and is "greyed out" if the element is visible. Element descendants follow their parent's Enabled state, and cannot become enabled if their parent is disabled.</p>
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">
        /// <p class="body">If attempting to set the UIElement to be enabled while the UIElement when the UIElement's parent is already disabled.</p>
        /// </exception>
        public override bool Enabled
		{
			// Enabled is derived from whether the TabManager allows this tab to be closed, so any
			// value written through the setter is ignored while a manager is present.
			get 
			{
				TabManager manager = this.TabManager;
				
				if (null != manager)
					return manager.CanCloseTab( this.Tab );

				return base.Enabled;
			}

			set 
			{
				base.Enabled = value;
			}
		}

		#endregion Enabled

		#region UIRole

		/// <summary>
		/// Gets the UIRole associated with the current UIElement
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				ITabItem tab = this.Tab;
				// The selected role is used only when this button belongs to a real tab that is
				// the selected one; a null tab always gets the plain close button role.
				bool selected = tab != null && tab == this.TabManager.SelectedTabItem;

				// This line assumes a TabManager exists, unlike the other members that check it
				// for null first.
				return this.TabManager.GetRole( selected ? TabManager.TabRole.SelectedTabItemCloseButton : TabManager.TabRole.CloseButton );
			}
		}

		#endregion UIRole

		#endregion Base Class Overrides

		#region Properties

		#region Private/Internal Properties

		#region Tab

		private ITabItem Tab
		{
			// The tab is looked up in the element's context, so it is null for a close button that
			// sits on the group rather than on a tab.
			get { return this.GetContext( typeof( ITabItem ) ) as ITabItem; }
		}

		#endregion Tab

		#region TabManager

		/// <summary>
		/// The TabManager
		/// </summary>
		public TabManager TabManager
		{
			// Passing true lets the lookup climb through the parent elements to find the manager.
			get { return this.GetContext( typeof( TabManager ), true ) as TabManager; }
		}

		#endregion TabManager

		#region WantsMouseHoverNotification

		protected override bool WantsMouseHoverNotification
		{
			get { return true; }
		}

		#endregion WantsMouseHoverNotification
		
		#endregion Private/Internal Properties

		#endregion Proprties

		#region Base Class Overrides

		#region InitAppearance

		/// <summary>
		/// Initializes the UIElement's appearance.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure being used to resolve the element's appearance</param>
		/// <param name="requestedProps">An instance of the AppearancePropFlags enumeration indicating which property/properties need to be resolved</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			TabManager manager = this.TabManager;

			if ( null != manager )
				manager.ResolveCloseButtonAppearance( ref appearance, ref requestedProps, this.Tab, this.ButtonState );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region ButtonClick

		/// <summary>
		/// Occurs when the button is clicked.
		/// </summary>
		/// <returns>A boolean indicating if a redraw is needed.</returns>
		protected override bool ButtonClick()
		{
			TabManager manager = this.TabManager;

			if ( null != manager )
				manager.CloseButtonClick( this.Tab, TabCloseReason.CloseButton );

			return false;
		}

		#endregion ButtonClick

		#region DrawTheme

		/// <summary>
		/// Draws the background of the element using the current theme.
		/// </summary>
		/// <param name="drawParams">The draw parameters used to draw the background.</param>
		/// <returns>True if the element was drawn using the current theme.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			TabManager manager = this.TabManager;

			if ( null != manager )
			{
				Orientation orientation = manager.IsVerticalTab ? Orientation.Vertical : Orientation.Horizontal;
				Rectangle rect = this.Rect;

				// If the themed thumb cannot be drawn, returning false lets the caller fall back
				// to the non-themed drawing path.
				if ( !XPThemes.ScrollBar.DrawScrollThumb( orientation, ref drawParams, rect, drawParams.InvalidRect, this.ButtonState, false ) )
					return false; 

				// The scaled close glyph is tried first; the bitmap close image is drawn only when
				// the scaled version was not drawn.
				if ( !this.TabManager.DrawScaledCloseButton( ref drawParams, true ) )
					manager.DrawCloseImage( ref drawParams, rect, Point.Empty );

				return true;
			}

			return base.DrawTheme( ref drawParams );
		}

		#endregion DrawTheme

		#region DrawForeground

		/// <summary>
		/// Draws the foreground for the element.
		/// </summary>
		/// <param name="drawParams">The draw parameters used to draw the foreground</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			TabManager manager = this.TabManager;

			// In the non-themed path the image is shifted by the button-state offset, which makes
			// a pressed button look pushed in; themed drawing passes Point.Empty instead.
			if ( null != manager && !this.TabManager.DrawScaledCloseButton( ref drawParams, false ) )
			{
				Size offsetSize = DrawCache.GetButtonImageOffset( this.ButtonState, this.ButtonStyle, this.ButtonType );
				Point offset = new Point( offsetSize.Width, offsetSize.Height );

				manager.DrawCloseImage( ref drawParams, this.Rect, offset );
			}

			base.DrawForeground( ref drawParams );
		}

		#endregion DrawForeground

		#region InitializeDefaultAppearance

		/// <summary>
		/// Initializes the default appearance for the element.
		/// </summary>
		/// <param name="appearanceData">The appearance data used to initialize the element's appearance.</param>
		/// <param name="requestedProps">A bitmask of flags specifying the properties to be resolved.</param>
		protected override void InitializeDefaultAppearance( ref Infragistics.Win.AppearanceData appearanceData, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// The background stays transparent only when nothing earlier has set it and the caller
			// asked for it; the flag is then cleared so later stages leave it alone.
			if ( !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearanceData.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
			{
				appearanceData.BackColor2 = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}
		}

		#endregion InitializeDefaultAppearance

		#region IsButtonStyleMouseActive

		/// <summary>
		/// Gets a boolean indicating if the button style has mouse behavior.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get { return true; }
		}

		#endregion IsButtonStyleMouseActive

		#region OnMouseHover

		/// <summary>
		/// Called when the mouse hovers over the UIElement.
		/// <seealso cref="UIElement.MouseHover"/>
		/// </summary>
		protected internal override void OnMouseHover()
		{
			ITabItem tab = this.Tab;
			TabManager manager = this.TabManager;

			// The hover is forwarded only for a close button on a tab, and only while the manager
			// is still alive.
			if ( null != tab && null != manager && !manager.Disposed )
				manager.MouseHoverTab( this, this.Tab, false );
		}

		#endregion OnMouseHover

		#region CreateAccessibilityInstance

		/// <summary>
		/// Initializes a new <see cref="AccessibleObject"/>.
		/// </summary>
		protected virtual System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new UIElementAccessibleObject( this, System.Windows.Forms.AccessibleRole.PushButton, "TabCloseButton" ).AccessibleObject;
		}

		#endregion CreateAccessibilityInstance

		#region AccessibilityInstance

		/// <summary>
		/// Returns the accessibility object for this element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is built lazily the first time it is asked for and then
				// reused for the element's lifetime.
				if ( null == this.accessibleObject )
					this.accessibleObject = this.CreateAccessibilityInstance();

				return this.accessibleObject;
			}
		}

		#endregion AccessibilityInstance

		#region IsAccessibleElement

		/// <summary>
		/// Gets a boolean indicating if the element can be accessed by accessibility clients.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		#endregion IsAccessibleElement

		#endregion Base Class Overrides
	}
}
