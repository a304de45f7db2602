/*
 * Draws and runs one scroll button of a ribbon pager. The parent pager area decides the button's
 * arrow direction, border corners, region and what a click does. Appearance is built in three
 * layers. The app-style role for the current arrow direction goes first. Then a color table for
 * the active button style fills in any color or gradient property that is still requested and
 * unset, using the pressed or hot-tracked state. The base class resolves whatever is left. Layout
 * clears the children and adds back one arrow child, created on first use and centered in the
 * button, and the foreground draw is empty, so that arrow is the only thing drawn inside the
 * button. A nested automation stub exposes the button as a Button whose name and id come from the
 * arrow direction it had when the stub was made.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
	#region RibbonPagerButtonUIElement Class

    /// <summary>
    /// RibbonPagerButtonUIElement class
    /// </summary>
    public class RibbonPagerButtonUIElement : ScrollButtonUIElement
	{

		#region Private Variables

		/// <summary>
		/// Arrow child, created on first use by ArrowElement and then reused for every layout pass;
		/// its direction is set again in each PositionChildElements.
		/// </summary>
		private ArrowUIElement arrowElement;

		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// PagerArea later casts parentElement to RibbonPagerAreaUIElement, so the parent has to be
		/// that type. The base is set up as a left scroll button, but the direction actually shown
		/// is asked of the pager area at layout time.
		/// </summary>
		internal RibbonPagerButtonUIElement( RibbonPagerAreaUIElement parent )
			: base( parent, ScrollButton.Left, 150, 500 )
		{
		}

		#endregion //Constructor

		#region Properties

		private ArrowUIElement	ArrowElement
		{
			get
			{
				// Built only once. The manager passed in comes from the Ribbon context and may be
				// null when no Ribbon is found; it is handed to the arrow constructor as it is.
				if ( this.arrowElement == null )
				{
					UltraToolbarsManager tbMgr = this.ToolbarsManager;

					this.arrowElement = new ArrowUIElement( this, tbMgr, ArrowUIElement.ArrowOrientation.Left, ArrowUIElement.ArrowSize.Small );
				}

				return this.arrowElement;
			}
		}

		private RibbonPagerAreaUIElement PagerArea
		{
			get
			{
				// A direct cast, so a parent of any other type throws an InvalidCastException here
				// rather than returning null.
				return (RibbonPagerAreaUIElement)this.parentElement;
			}
		}

		private Ribbon Ribbon
		{
			get
			{
				// The Ribbon is looked up through the element context each time; the 'as' cast
				// gives null when no Ribbon is found.
				return this.GetContext( typeof( Ribbon ) ) as Ribbon;
			}
		}

		private UltraToolbarsManager ToolbarsManager
		{
			get
			{
				Ribbon ribbon = this.Ribbon;

				// Without a Ribbon there is no manager, so callers have to handle null; UIRole and
				// InitAppearance both pass through this path.
				if ( ribbon == null )
					return null;

				return ribbon.ToolbarsManager;
			}
		}

		#endregion //Properties

		#region Methods

		#region Adjust Appearance

		/// <summary>
		/// Called to determine which role to use for the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                UltraToolbarsManager tbsMgr = this.ToolbarsManager;
                
                // With no manager, no role is looked up. InitAppearance then skips role resolution
                // and goes straight to the button-style defaults.
                if ( tbsMgr == null )
					return null;

				ArrowUIElement.ArrowOrientation orientation = this.PagerArea.GetArrowOrientation( this );
				// Picks a separate role for each arrow direction, so left and right pager buttons
				// can be styled apart. Any other orientation value falls through and gets no role.
				switch ( orientation )
				{
					case ArrowUIElement.ArrowOrientation.Left:
						return StyleUtils.GetRole( tbsMgr, StyleUtils.Role.RibbonPagerButtonLeft );
					case ArrowUIElement.ArrowOrientation.Right:
						return StyleUtils.GetRole( tbsMgr, StyleUtils.Role.RibbonPagerButtonRight );
				}

				return null;
			}
		}

		/// <summary>
		/// InitAppearance method
		/// </summary>
		/// <param name="appearanceData">Reference to AppearanceData structure</param>
		/// <param name="requestedProps">Reference to appearance property flags</param>
		protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// Mouse state is read once, so every property set below uses the same snapshot of
			// pressed and hot-tracked.
			bool mouseDown = this.IsMouseDown;
			bool mouseOver = this.IsMouseOver;

            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

            // UIRole is computed again here. It is null when there is no manager or the
            // orientation is neither Left nor Right, and then all role resolution is skipped.
            UIRole role = this.UIRole;
            if (role != null)
            {
                // States are resolved from most specific to least: Pressed, then HotTracked, then
                // Normal. Values for the current interaction state are therefore applied before
                // the normal-state values. Each step runs only if the resolution order uses the
                // style before or after.
                if (mouseDown)
                {
                    if (resolutionOrder.UseStyleBefore ||
                        resolutionOrder.UseStyleAfter)
                        role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Pressed);
                }
                if (mouseOver)
                {
                    if (resolutionOrder.UseStyleBefore ||
                        resolutionOrder.UseStyleAfter)
                        role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked);
                }

                if (resolutionOrder.UseStyleBefore ||
                    resolutionOrder.UseStyleAfter)
                    role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);
            }

			// Per-style defaults. Each block writes a property only when it is still requested and
			// was not already set, for example by the role above. It then clears that flag so
			// later resolution leaves it alone. Example: Office2007 style, mouse over but not
			// down, with nothing set yet, gives the hot-tracked dark and light colors for
			// BackColor and BackColor2 and the GlassTop20Bright gradient.
			switch ( this.ButtonStyle )
			{
				case UIElementButtonStyle.Office2007RibbonButton: // Office2007 scenic ribbon
				{
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						if ( mouseDown )
							appearanceData.BackColor = Office2007ColorTable.Colors.PagerButtonPressedGradientDark;
						else if ( mouseOver )
							appearanceData.BackColor = Office2007ColorTable.Colors.PagerButtonHotTrackedGradientDark;
						else
							appearanceData.BackColor = Office2007ColorTable.Colors.PagerButtonGradientDark;

						// Clearing the flag tells the base InitAppearance call at the end that
						// this property is already resolved.
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					{
						if ( mouseDown )
							appearanceData.BackColor2 = Office2007ColorTable.Colors.PagerButtonPressedGradientLight;
						else if ( mouseOver )
							appearanceData.BackColor2 = Office2007ColorTable.Colors.PagerButtonHotTrackedGradientLight;
						else
							appearanceData.BackColor2 = Office2007ColorTable.Colors.PagerButtonGradientLight;

						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
					{
						appearanceData.BackGradientStyle = GradientStyle.GlassTop20Bright;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor = Office2007ColorTable.Colors.PagerButtonPressedBorderColor;
						else if ( mouseOver )
							appearanceData.BorderColor = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderColor;
						else
							appearanceData.BorderColor = Office2007ColorTable.Colors.PagerButtonBorderColor;

						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor2 ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonPressedBorderColor2;
						else if ( mouseOver )
							appearanceData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderColor2;
						else
							appearanceData.BorderColor2 = Office2007ColorTable.Colors.PagerButtonBorderColor2;

						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}

					// Only the Office2007 style fills BorderColor3DBase; DrawBorders reads it for
					// the inner pen when it draws this style's borders itself.
					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonPressedBorderInner;
						else if ( mouseOver )
							appearanceData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonHotTrackedBorderInner;
						else
							appearanceData.BorderColor3DBase = Office2007ColorTable.Colors.PagerButtonBorderInner;

						requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
					}
				}
				break;
                // The scenic style sets back colors, a GlassTop37Bright gradient and BorderColor
                // only. BorderColor2 and BorderColor3DBase stay requested for the base class to
                // resolve.
                case UIElementButtonStyle.ScenicRibbonButton: // scenic ribbon
                {
                    if (0 != (requestedProps & AppearancePropFlags.BackColor) &&
                        !appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        if (mouseDown)
                            appearanceData.BackColor = ScenicRibbonColorTable.Colors.PagerButtonPressedGradientDark;
                        else if (mouseOver)
                            appearanceData.BackColor = ScenicRibbonColorTable.Colors.PagerButtonHotTrackedGradientDark;
                        else
                            appearanceData.BackColor = ScenicRibbonColorTable.Colors.PagerButtonGradientDark;

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if (0 != (requestedProps & AppearancePropFlags.BackColor2) &&
                        !appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        if (mouseDown)
                            appearanceData.BackColor2 = ScenicRibbonColorTable.Colors.PagerButtonPressedGradientLight;
                        else if (mouseOver)
                            appearanceData.BackColor2 = ScenicRibbonColorTable.Colors.PagerButtonHotTrackedGradientLight;
                        else
                            appearanceData.BackColor2 = ScenicRibbonColorTable.Colors.PagerButtonGradientLight;

                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle) &&
                        !appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearanceData.BackGradientStyle = GradientStyle.GlassTop37Bright;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if (0 != (requestedProps & AppearancePropFlags.BorderColor) &&
                        !appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        if (mouseDown)
                            appearanceData.BorderColor = ScenicRibbonColorTable.Colors.PagerButtonPressedBorderColor;
                        else if (mouseOver)
                            appearanceData.BorderColor = ScenicRibbonColorTable.Colors.PagerButtonHotTrackedBorderColor;
                        else
                            appearanceData.BorderColor = ScenicRibbonColorTable.Colors.PagerButtonBorderColor;

                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                }
				break;
				// In Office2010, BackColor takes the light color when pressed or hot-tracked and
				// the dark color at rest, while BackColor2 does the opposite, so the gradient
				// flips between the idle and active states. The VerticalBump gradient style is
				// applied as well.
				case UIElementButtonStyle.Office2010RibbonButton:
				{
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						if ( mouseDown )
							appearanceData.BackColor = Office2010ColorTable.Colors.PagerButtonPressedGradientLight;
						else if ( mouseOver )
							appearanceData.BackColor = Office2010ColorTable.Colors.PagerButtonHotTrackedGradientLight;
						else
							appearanceData.BackColor = Office2010ColorTable.Colors.PagerButtonGradientDark;

						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					{
						if ( mouseDown )
							appearanceData.BackColor2 = Office2010ColorTable.Colors.PagerButtonPressedGradientDark;
						else if ( mouseOver )
							appearanceData.BackColor2 = Office2010ColorTable.Colors.PagerButtonHotTrackedGradientDark;
						else
							appearanceData.BackColor2 = Office2010ColorTable.Colors.PagerButtonGradientLight;

						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
					{
						appearanceData.BackGradientStyle = GradientStyle.VerticalBump;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor = Office2010ColorTable.Colors.PagerButtonPressedBorderColor;
						else if ( mouseOver )
							appearanceData.BorderColor = Office2010ColorTable.Colors.PagerButtonHotTrackedBorderColor;
						else
							appearanceData.BorderColor = Office2010ColorTable.Colors.PagerButtonBorderColor;

						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor2 ) && 
                        ! appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor2 = Office2010ColorTable.Colors.PagerButtonPressedBorderColor;
						else if ( mouseOver )
							appearanceData.BorderColor2 = Office2010ColorTable.Colors.PagerButtonHotTrackedBorderColor;

						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}
				}
				break;
				// The Office2013 look is flat. GradientStyle.None is used, so only BackColor, the
				// gradient style and BorderColor are filled, and BackColor2 is left to the base.
				case UIElementButtonStyle.Office2013RibbonButton:
				{
					if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && 
                        !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						if ( mouseDown )
							appearanceData.BackColor = Office2013ColorTable.Colors.PagerButtonPressedGradientLight;
						else if ( mouseOver )
							appearanceData.BackColor = Office2013ColorTable.Colors.PagerButtonHotTrackedGradientLight;
						else
							appearanceData.BackColor = Office2013ColorTable.Colors.PagerButtonGradientDark;

						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 && 
                        !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
					{
						appearanceData.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && 
                        !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					{
						if ( mouseDown )
							appearanceData.BorderColor = Office2013ColorTable.Colors.PagerButtonPressedBorderColor;
						else if ( mouseOver )
							appearanceData.BorderColor = Office2013ColorTable.Colors.PagerButtonHotTrackedBorderColor;
						else
							appearanceData.BorderColor = Office2013ColorTable.Colors.PagerButtonBorderColor;

						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}
				break;
			}             
			
			// The base resolves every flag that is still set after the role and style defaults
			// above.
			base.InitAppearance( ref appearanceData, ref requestedProps );

            // Ribbon's background shapes are drawn in the Tabs element, so this button should
            // always be unthemed.
            // 
            if ( ( AppearancePropFlags.ThemedElementAlpha & requestedProps ) != 0 )
            {
                appearanceData.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
                // An XOR clears the flag here only because the enclosing check has just shown the
                // bit is set.
                requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
            }
		}

		#endregion //Adjust Appearance

		#region Draw Borders

		/// <summary>
		/// DrawBorders method
		/// </summary>
		/// <param name="drawParams">Reference to draw parameter structure</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			// Only the Office2007 style draws its own borders, with a vertical gradient outline;
			// every other style uses the base border drawing.
			if ( this.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton )
			{
				AppearanceData appearance = drawParams.AppearanceData;

				// Border style and corners come from the pager area, the same sources Region uses,
				// so the drawn outline matches the hit-test and clip shape.
				UIElementBorderStyle borderStyle = this.PagerArea.BorderStyleRegion;
				Infragistics.Win.Corners corners = this.PagerArea.GetButtonCorners( this );

				Border3DSide sides = Border3DSide.All;

				// Draw the outer border with a vertical gradient.
				LinearGradientBrush borderBrush = null;
				Pen borderPen = null;

				// This pen uses the 3D base color filled in by the Office2007 block of
				// InitAppearance; it is passed as both of the last two pens to DrawBorders.
				Pen border3DBasePen = new Pen( appearance.BorderColor3DBase );

				try
				{
					// The gradient runs top to bottom across the whole button rectangle, from
					// BorderColor to BorderColor2. The pen built from this brush is passed as both
					// outer pens.
					borderBrush = new LinearGradientBrush( this.Rect, appearance.BorderColor, appearance.BorderColor2, LinearGradientMode.Vertical );
					borderPen = new Pen( borderBrush );

					drawParams.DrawBorders( borderStyle, sides, corners, borderPen, borderPen, border3DBasePen, border3DBasePen, this.Rect, drawParams.InvalidRect );
				}
				finally
				{
					// The finally block disposes the GDI objects even if drawing throws. The null
					// checks cover the case where the brush or pen constructor threw before
					// assignment.
					if ( borderBrush != null )
						borderBrush.Dispose();

					if ( borderPen != null )
						borderPen.Dispose();

					if ( border3DBasePen != null )
						border3DBasePen.Dispose();
				}
			}
			else
			{
				base.DrawBorders( ref drawParams );
			}
		}

		#endregion //Draw Borders

		#region DrawForeground

		/// <summary>
		/// DrawForeground method
		/// </summary>
		/// <param name="drawParams">Reference to draw parameter structure</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawForeground

		#region PositionChildElements

		/// <summary>
		/// PositionChildElements method
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Children are rebuilt on every layout, so only the single arrow element is ever
			// present afterward.
			this.ChildElements.Clear( );
			
			Rectangle rect = this.rectValue;

			// The arrow is centered using its image size and integer division. Example: button at
			// (100, 0) sized 15x60 with a 5x3 arrow image gives an offset of 100 + (15 - 5) / 2 =
			// 105 and 0 + (60 - 3) / 2 = 28.
			Rectangle arrowRect = new Rectangle( Point.Empty, this.ArrowElement.Image.Size );
            arrowRect.Offset( rect.Left + ( rect.Width - arrowRect.Width ) / 2,
                              rect.Top + ( rect.Height - arrowRect.Height ) / 2 );

			// The direction is asked of the pager area on every layout, so the same element can
			// change its arrow after a relayout without being recreated.
			this.ArrowElement.Initialize( this.PagerArea.GetArrowOrientation( this ), ArrowUIElement.ArrowSize.Small );
			this.ArrowElement.Rect = arrowRect;

			this.ChildElements.Add( this.ArrowElement );
		}

		#endregion //PositionChildElements

		#endregion // Methods

		#region Base Class Overrides

		#region CLR Properties

		#region Region

		/// <summary>
		/// Returns the custom region of the of the control. This is used by ToolTipManager to determine
		/// the area of the element and to test whether an element is a hit..
		/// </summary>
		/// <value>
		/// Retrieves a clipping region to be used on the element.
		/// </value>
		public override System.Drawing.Region Region
		{
			// A new region is built on each get from this button's rectangle and the pager's
			// border style and corners; ClipSelf uses the same border style to decide whether
			// clipping applies.
			get { return DrawUtility.CreateBorderRegion( this.Rect, this.PagerArea.BorderStyleRegion, this.PagerArea.GetButtonCorners( this ) ); }
		}

		#endregion // Region

		#endregion // CLR Properties

		/// <summary>
		/// ButtonStyle property
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				Ribbon ribbon = this.Ribbon;

				if ( ribbon == null )
					return base.ButtonStyle;

				// The button style comes from the ribbon metrics; with no Ribbon context it falls
				// back to the base style, and then none of the per-style defaults in
				// InitAppearance apply.
				return ribbon.Metrics.PagerButtonStyle;
			}
		}

		/// <summary>
		/// ButtonClick method
		/// </summary>
		/// <returns></returns>
		protected override bool ButtonClick( )
		{
			( (RibbonPagerAreaUIElement)this.Parent ).ProcessScrollButtonClick( this );

			// Scrolling is handed to the parent pager area, which is given this button so it can
			// tell which pager button was clicked; the method then returns true.
			return true;
		}

		/// <summary>
		/// Clip value
		/// </summary>
		protected override bool ClipSelf
		{
			// Clips to its region only for rounded border styles; square styles need no clipping
			// beyond the rectangle.
			get { return DrawUtility.IsRoundedBorderStyle( this.PagerArea.BorderStyleRegion ); }
		}

		#region CreateUIAutomationProvider

		/// <summary>
		///  Called to create an element specific automation provider.
		/// </summary>
		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			// The arrow direction is captured once, when the provider is created, so a later
			// change of orientation is not seen by the stub's name or id.
			return new RibbonPagerButtonUIElementUiaProviderStub( this, this.PagerArea.GetArrowOrientation( this ) ).Provider;
		}

		#endregion //CreateUIAutomationProvider

		#region IsUiaElement

		/// <summary>
		///  Returns true if the element is an automation element.
		/// </summary>
		public override bool IsUiaElement
		{
			// Always reports true, so each pager button appears as its own automation element.
			get { return true; }
		}

		#endregion //IsUiaElement

        #endregion //Base Class Overrides

        #region Automation
				
		/// <summary>
		/// Automation stub for a ribbon pager button.
		/// </summary>
		public class RibbonPagerButtonUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			/// <summary>
			/// The initial Left value is always replaced by the value passed to the constructor.
			/// </summary>
			private ArrowUIElement.ArrowOrientation orientation = ArrowUIElement.ArrowOrientation.Left;
			#region Constructor
			internal RibbonPagerButtonUIElementUiaProviderStub( UIElement ribbonPagerButtonUIElement, ArrowUIElement.ArrowOrientation orientation ) : base( ribbonPagerButtonUIElement )
			{
				this.orientation = orientation;
			}
			#endregion Constructor

			#region RibbonPagerButtonUIElement

			internal RibbonPagerButtonUIElement RibbonPagerButtonUIElement
			{
				get
				{
					// Gives null if the stub was made for an element of another type.
					return this.UIElement as RibbonPagerButtonUIElement;
				}
			}

			#endregion RibbonPagerButtonUIElement
			private Ribbon Ribbon
			{
				get
				{
					UIElement element = this.UIElement;
					// Null-safe lookup: with no element, or no Ribbon in its context, this gives
					// null.
					if ( element != null )
						return element.GetContext( typeof( Ribbon ) ) as Ribbon;
					return null;
				}
			}
			#region Base Class Overrides

			#region CreateAutomationId

			/// <summary>
			/// Called to create an identifier string which is used in the AutomationProperties.AutomationId property.
			/// </summary>
			protected override string CreateAutomationId()
			{
				// Built from the enum member name, giving for example "Scroll Left" or "Scroll
				// Right". GetDefaultName returns the same text.
				return string.Format("Scroll {0}", this.orientation.ToString());
			}

            #endregion //CreateAutomationId

			#region GetControlType

			/// <summary>
			/// Returns the control type for the element. 
			/// A ControlType should not
			/// be localized.   ControlTypes define the "role" of the control and
			/// can be used by screen readers to better define what the control does.
			/// 
			/// Use the ControlType enum for the return value.
			/// </summary>
			/// <returns></returns>
            public override System.Windows.Automation.ControlType GetControlType()
			{

                // Reported as a Button so screen readers present it as something that can be
                // clicked.
                return System.Windows.Automation.ControlType.Button;
			}

			#endregion //GetControlType

			#region GetDefaultName

			/// <summary>
			/// Called to retrieve the default name for an element when the element does not have a <see cref="UIAutomationProvider"/> or
			/// when the name hasn't been overridden on the provider.
			/// </summary>
			/// <returns>A string containing the default name. May be null.</returns>
			protected internal override string GetDefaultName()
			{
				// Matches CreateAutomationId, so the default name and the automation id stay the
				// same for each direction.
				return string.Format( "Scroll {0}", this.orientation.ToString() );
			}

			#endregion //GetDefaultName

			#region GetIsKeyboardFocusable

			/// <summary>
			/// Called to determine whether the element can have keyboard focus.
			/// </summary>
			/// <returns>True if the element can have keyboard focus.</returns>
			protected override bool GetIsKeyboardFocusable()
			{
				// Tells automation clients the button cannot take keyboard focus.
				return false;
			}

			#endregion //GetIsKeyboardFocusable

			#endregion //Base Class Overrides

		}
		#endregion Automation

	}

	#endregion // RibbonPagerButtonUIElement Class
}
