/*
 * Draws one navigation-bar action button and forwards its clicks and accessibility queries to the
 * owning UltraNavigationBar. The button is kept as the element's PrimaryContext. State turns the
 * base mouse flags into Pressed and HotTracked flags. That value feeds appearance resolution in
 * InitAppearance, the one-pixel image shift in PositionChildElements, the inset in
 * RectInsideBorders and the border colors in DrawBorders. Every button state change dirties the
 * child elements so that the image is laid out again. Left-button clicks and the accessible
 * default action both end in OnActionButtonClick on the bar.
 */
using System.Text;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Represents a UI element for an <see cref="UltraNavigationBarActionButton"/>.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "UIElement refers to a windows forms concept" )]
	public class ActionButtonUIElement : NavigationBarButtonUIElementBase, UltraWinNavigationBar.IAccessibleEntity
	{				   
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionButtonUIElement"/> class.
		/// </summary>
		/// <param name="parentElement">The owning element.</param>
		/// <param name="actionButton">The represented item.</param>
		public ActionButtonUIElement( UIElement parentElement, UltraNavigationBarActionButton actionButton )
			: base( parentElement )
		{
			// The constructor goes through Initialize, so an existing element can be pointed at
			// another button with the same single assignment.
			this.Initialize( actionButton );
		}

		/// <summary>
		/// Initialzies an existing instance.
		/// </summary>
		/// <param name="actionButton">The represented button.</param>
		public void Initialize( UltraNavigationBarActionButton actionButton )
		{
			// The button is stored only as PrimaryContext, and ActionButton casts it back from
			// there.
			this.PrimaryContext = actionButton;
		} 

		#endregion // Constructor

		#region State

		/// <summary>
		/// Returns or sets  the state of the button UI element.
		/// </summary>
		public NavigationBarButtonUIState State
		{
			get
			{
				UIElementButtonState state = this.ButtonState;

				// Each flag is tested separately, so Pressed and HotTracked can be set together
				// when both mouse tests match.
				NavigationBarButtonUIState result = NavigationBarButtonUIState.Normal;

				// Every bit of MouseDownAndOver must be present; a partial overlap such as
				// mouse-down alone does not count as pressed.
				if ((state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
					result |= NavigationBarButtonUIState.Pressed;

				if ((state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
					result |= NavigationBarButtonUIState.HotTracked;

				return result;
			}
		}
		#endregion State 

		#region ActionButton
		/// <summary>
		/// Returns the represented action button.
		/// </summary>
		public UltraNavigationBarActionButton ActionButton
		{
			get
			{
				// The as-cast returns null when the context is not an action button.
				// DisplayToolTip, Visible and Name use the result without a null check, so they
				// need Initialize to have stored a button.
				return this.PrimaryContext as UltraNavigationBarActionButton;
			}
		} 
		#endregion // ActionButton

		#region RoleId

		internal override UltraWinNavigationBar.UltraNavigationBarApplicationStylingRole RoleId
		{
			get { return UltraWinNavigationBar.UltraNavigationBarApplicationStylingRole.NavigationBarActionButton; }
		}

		#endregion // RoleId

		#region OnButtonStateChange

		/// <summary>
		/// Invoked when the button state changes.
		/// </summary>
		protected override void OnButtonStateChange()
		{
			// Dirtying the children makes the next layout run PositionChildElements again, which
			// is where the pressed offset of the image is applied.
			this.DirtyChildElements(true);
		} 
		#endregion // OnButtonStateChange

		#region PositionChildElements

		internal override void PositionChildElements( UIElementsCollection oldElements, Rectangle rectInsideBorders )
		{
			UltraNavigationBar navigationBar = this.NavigationBar;
			UltraWinNavigationBar.NavigationBarAppearanceManager appearanceManager = navigationBar.AppearanceManager;

			AppearanceData appearance = new AppearanceData();
			// Only the Image property is requested, so the appearance resolution here fills in
			// just the image for the current state.
			AppearancePropFlags requestedProps = AppearancePropFlags.Image;
			this.InitAppearance( ref appearance, ref requestedProps );


			Image image = appearance.GetImage( null );
			Size imageSize = navigationBar.ImageSizeResolved;

			// When no image resolves, no child element is added and the button is drawn with
			// borders and background only.
			if (image != null)
			{
				// An image element left from the previous layout is reused and re-initialized
				// rather than allocated again.
				NavigationBarImageUIElement imageElement = UIElement.ExtractExistingElement(oldElements, typeof(NavigationBarImageUIElement), true) as NavigationBarImageUIElement;
				if (imageElement == null)
					imageElement = new NavigationBarImageUIElement(this, image, imageSize);
				else
					imageElement.Initialize(image, imageSize);


				// The image keeps the bar's resolved image size and is then centered on the
				// element's full Rect, not on the inner rectangle.
				Rectangle rect = rectInsideBorders;
				rect.Size = imageSize;

				UltraWinNavigationBar.NavigationBarUtilities.Draw.AdjustRect( ref rect, this.Rect, HAlign.Center, VAlign.Middle );

				bool isPressed = (this.State & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed;
				// While pressed, the image moves one pixel right and down; an image placed at
				// (4,3) ends up at (5,4).
				if (isPressed)
				{
					rect.X++;
					rect.Y++;
				}
				
				imageElement.Rect = rect;
				this.ChildElements.Add(imageElement);
			}


		}
		#endregion // PositionChildElements

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance data
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraNavigationBar navigationBar = this.NavigationBar;

			ControlUIState controlState = navigationBar != null ? navigationBar.State : 0;

			UltraWinNavigationBar.NavigationBarAppearanceManager appearanceManager = navigationBar != null ? navigationBar.AppearanceManager : null;

			// Without a navigation bar or an appearance manager, the appearance is left exactly as
			// the caller passed it in.
			if (appearanceManager != null)
			{
				// The current State is passed along so the manager can resolve the hot-tracked or
				// pressed look.
				appearanceManager.ResolveActionButtonAppearance(this.ActionButton, ref appearance, ref requestedProps, this.State, true);
			}
		} 
		#endregion // InitAppearance

		#region OnClick

		/// <summary>
		/// Called when the user clicks the element.
		/// </summary>
		protected internal override void OnClick()
		{
			// Base click handling always runs first; the navigation bar is told about the click
			// only when the left mouse button caused it.
			base.OnClick();

			if (this.LastMouseButtonDown == MouseButtons.Left)
			{
				UltraNavigationBar nb = this.NavigationBar;

				if (nb != null)
					nb.OnActionButtonClick(this.ActionButton);
			}
		} 
		#endregion // OnClick

		#region DisplayToolTip
		internal override void DisplayToolTip()
		{
			// The tooltip is shown at the cursor position plus the utility's tooltip offset.
			this.ActionButton.DisplayToolTip( UltraWinNavigationBar.NavigationBarUtilities.CursorLocationWithToolTipOffset );
		} 
		#endregion // DisplayToolTip

		#region BorderStyle
		/// <summary>
		/// Gets the border style for the button
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{ 
				// The style is fixed at Solid; the actual border lines come from the DrawBorders
				// override.
				return UIElementBorderStyle.Solid;
			}
		}
		#endregion BorderStyle

		#region RectInsideBorders
		/// <summary>
		/// Returns the rectangle inside the element's borders.
		/// </summary>
		/// <remarks>
		/// <b>Notes:</b> The rectangle is calculated (and cached) after all child elements are positioned and sized. The elements 
		/// will always be repositioned in response to a call to DirtyChildElements and the next request to retrieve a child element will regenerate
		/// all child elements and rectangles.
		/// <para/>
		/// RectInsideBorders are in absolute screen co-ordinates.
		/// </remarks>
		public override Rectangle RectInsideBorders
		{
			get
			{
				UltraNavigationBar nb = this.NavigationBar;

				// Without a navigation bar there are no metrics to use, so the base rectangle is
				// returned.
				if (nb == null)
					return base.RectInsideBorders;

				NavigationBarButtonUIState navigationBarButtonUIState = this.State;
				bool isPressed = (navigationBarButtonUIState & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed;

				// The insets come from the previous-locations drop-down button metrics and depend
				// on whether the button is pressed. For example, with Left 1, Top 1, Width 2 and
				// Height 2, a Rect of (10,0,24,22) becomes (11,1,22,20).
				Margins adjustedBounds = nb.Metrics.GetPreviousLocationsDropDownButtonBorders(isPressed);

				Rectangle rect = this.Rect;

				rect.X += adjustedBounds.Left;
				rect.Width -= adjustedBounds.Width;

				rect.Y += adjustedBounds.Top;
				rect.Height -= adjustedBounds.Height;

				return rect;
			}
		}
		#endregion RectInsideBorders

		#region DrawBorders
		/// <summary>
		/// Draws the borders.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UltraNavigationBar nb = this.NavigationBar;

			if (nb == null)
			{
				base.DrawBorders(ref drawParams);
				return;
			}

			AppearanceData appearance = drawParams.AppearanceData;

			Graphics g = drawParams.Graphics;

			Color borderColor 	 = appearance.BorderColor;
			Color borderColor2	 = appearance.BorderColor2;

			// When both border colors are Transparent, nothing is drawn at all.
			if (borderColor == System.Drawing.Color.Transparent &&
				borderColor2 == System.Drawing.Color.Transparent )
				return;

			NavigationBarButtonUIState tuiState = this.State;


			bool isPressed			= (tuiState & NavigationBarButtonUIState.Pressed)			 == NavigationBarButtonUIState.Pressed;
			bool isHottracked		= (tuiState & NavigationBarButtonUIState.HotTracked)		 == NavigationBarButtonUIState.HotTracked;

			// A middle border color exists only while pressed; otherwise Color.Empty is passed.
			Color pressedBorderColor = isPressed ? 
				VistaColorScheme._LocationButton.GetPressedBorderColorMiddle(borderColor2) : Color.Empty;

			// The inner color is derived from BorderColor2. It uses the pressed variant while
			// pressed and the hot-track variant otherwise, whether or not the button is
			// hot-tracked.
			Color hottrackBorderColor = isPressed ?
				VistaColorScheme._LocationButton.GetPressedBorderColorInner(borderColor2) : VistaColorScheme._LocationButton.GetHotTrackBorderColorInner(borderColor2);

			// The inner right border follows the button's HasInnerRightBorder setting, while the
			// inner bottom border is always requested.
			bool hasInnerRightBorder = this.ActionButton != null && this.ActionButton.HasInnerRightBorder;

			bool hasInnerBottomBorder = true;
			UltraWinNavigationBar.NavigationBarUtilities.Draw.DrawButtonBordersHelper( g,
																					   this.Rect,
																					   borderColor,
																					   pressedBorderColor,
																					   hottrackBorderColor,
																					   isPressed,
																					   isHottracked,
																					   false,
																					   hasInnerRightBorder,
																					   hasInnerBottomBorder );
			
			
		}
		#endregion DrawBorders

		#region IAccessibleEntity Members

		bool UltraWinNavigationBar.IAccessibleEntity.Collapsed
		{
			// Collapsed and Expanded are both fixed at false for this element.
			get { return false; }
		}

		bool UltraWinNavigationBar.IAccessibleEntity.Expanded
		{
			get { return false; }
		}

		bool UltraWinNavigationBar.IAccessibleEntity.Focused
		{
			get
			{
				UltraNavigationBar nb = this.NavigationBar;
	
				if (nb == null)
					return false;

				// The element counts as focused when the bar's accessibility object reports this
				// element's own accessibility instance as the focused one.
				return nb.NavigationBarAccessibilityObject.GetFocused() == this.AccessibilityInstance;
			}
		}

		bool UltraWinNavigationBar.IAccessibleEntity.HotTracked
		{
			// Both HotTracked and Pressed are read from State, so they follow the same mouse-flag
			// tests used for drawing.
			get { return (this.State & NavigationBarButtonUIState.HotTracked) == NavigationBarButtonUIState.HotTracked; }
		}

		bool UltraWinNavigationBar.IAccessibleEntity.Pressed
		{
			get { return (this.State & NavigationBarButtonUIState.Pressed) == NavigationBarButtonUIState.Pressed; }
		}
		
		bool UltraWinNavigationBar.IAccessibleEntity.Visible
		{
			// Visibility comes from the button object, not from the element.
			get { return this.ActionButton.Visible; }
		}

		AccessibleRole UltraWinNavigationBar.IAccessibleEntity.AccessibleRole
		{
			get { return AccessibleRole.PushButton; }
		}

		string UltraWinNavigationBar.IAccessibleEntity.DisplayName
		{
			get
			{
				return Shared.MiscResourceLoader.GetString("ActionButtonUIElementAccessibleObject_DisplayName");
			}
		}

		string UltraWinNavigationBar.IAccessibleEntity.Name
		{
			get
			{
				UltraWinNavigationBar.IAccessibleEntity element = this;

				string elementName = element.DisplayName;
				string actionText = this.ActionButton.ToolTipText;

				// If DisplayName is X and ToolTipText is Go, the name is X 'Go'; with empty
				// tooltip text it is just X. ToolTipText must not be null, because its Length is
				// read.
				return actionText.Length > 0 ? string.Format("{0} '{1}'", elementName, actionText) : elementName;
			}
		}

		string UltraWinNavigationBar.IAccessibleEntity.Description
		{
			get
			{
				return Shared.MiscResourceLoader.GetString("ActionButtonUIElementAccessibleObject_Description");
			}
		}

		string UltraWinNavigationBar.IAccessibleEntity.DefaultAction
		{
			get
			{
				return Shared.MiscResourceLoader.GetString("NavigationBarButtonElementAccessibleObject_DefaultAction");
			}
		}

		void UltraWinNavigationBar.IAccessibleEntity.DoDefaultAction()
		{
			// The accessible default action runs the base click handling and always fires the
			// button event, whichever mouse button was last pressed.
			base.OnClick();

			UltraNavigationBar nb = this.NavigationBar;

			if (nb != null)
				nb.OnActionButtonClick(this.ActionButton);
		}

		#endregion //IAccessibleEntity Members
	}
}
