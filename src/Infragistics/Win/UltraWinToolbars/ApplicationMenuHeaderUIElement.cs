using System.Windows.Forms;

#region Using directives

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuHeaderUIElement class

	/// <summary>
	/// The ApplicationMenuHeaderUIElement represents the display element for the header region of the <see cref="ApplicationMenu"/> display.
	/// </summary>
	/// <seealso cref="ApplicationMenuUIElement"/>
	/// <seealso cref="StyleUtils.Role.ApplicationMenuHeader"/>
	/// <seealso cref="ApplicationMenu"/>
	/// <seealso cref="Infragistics.Win.AppStyling.StyleUtils.GetRole(ISupportAppStyling,StyleUtils.Role)"/>
	public class ApplicationMenuHeaderUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Built with only a parent; the application menu is found later through the element
		/// context rather than stored on the element.
		/// </summary>
		internal ApplicationMenuHeaderUIElement(UIElement parent)
			: base(parent)
		{ }

		#endregion
			//Constructor

		#region BorderStyle

		/// <summary>
		/// Gets the border style for the UIElement.
		/// </summary>
		/// <remarks>
		/// <para class="body">Normally when using the Office 2007 appearance, the left and right portions of the header will show a 3d border at their beginning to give the appearance that the back region is partially below the strip on the left and above the main area on the right. With the newer style we don't want to give this illusion but instead want to start anew with the strip of white that runs down the left side of the control.</para>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Null when no ApplicationMenu is in the context chain; every style check below
				// then falls back to the base behaviour.
				ApplicationMenu appMenu = this.ApplicationMenu;

				if (appMenu != null)
				{
					// Office2013 is not listed, so it keeps the base border style like Fluent
					// does.
					switch (appMenu.Ribbon.Style)
					{
						case RibbonStyle.Fluent:
						case RibbonStyle.Scenic:
						case RibbonStyle.Office2010:
							// We only want the bottom border. If we apply the left/right
							// borders then the UIElement will position itself offset by 
							// some number of pixels and will result in the left portion
							// not getting filled in correctly.
							return UIElementBorderStyle.Solid;
					}
				}

				return base.BorderStyle;
			}
		}
		#endregion //BorderStyle

		#region BorderSides

		/// <summary>
		/// Identifies which three dimensional borders should be drawn.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				ApplicationMenu appMenu = this.ApplicationMenu;

				if (appMenu != null)
				{
					// Keep this case list in step with BorderStyle above, so Solid is never drawn
					// on all four sides.
					switch (appMenu.Ribbon.Style)
					{
						case RibbonStyle.Fluent:
						case RibbonStyle.Scenic:
						case RibbonStyle.Office2010:
							// Just draw the bottom border.
							return Border3DSide.Bottom;
					}
				}

				return base.BorderSides;
			}
		}
		#endregion //BorderSides

		#region InitAppearance
		
		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance">The appearance instance which is to be initialized.</param>
		/// <param name="requestedProps">The flags identifying which properties are to be initialized.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Determine the style and the applicable resolution order.
			//
			RibbonStyle style = RibbonStyle.Fluent;


			ApplicationMenu appMenu = this.ApplicationMenu;

			if (appMenu != null)
			{
				style = appMenu.Ribbon.Style;

				// We need to ask the role for its appearance before applying any of the hard-coded values.
				//
				UltraToolbarsManager tm = appMenu.Ribbon.ToolbarsManager;

				if (tm != null)
				{
					// The role is consulted first so that styled values fill the appearance before
					// the hard-coded colours below; each block only sets properties still
					// requested.
					AppStyling.ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder(tm);

					// When neither flag is set the application style is ignored and only the
					// hard-coded colours apply.
					if (resInfo.UseStyleBefore || resInfo.UseStyleAfter)
						this.UIRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);
				}
			}

			switch (style)
			{	
				// Any style not listed, Office2007 included, takes the Fluent colours.
				default:
				case RibbonStyle.Fluent:
					#region Office2007
	                
                    if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor) != 0)
					{
						// Dark is BackColor and Light is BackColor2 here, the reverse of the
						// Office2010 and Scenic blocks; swapping them flips the gradient.
						appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuHeaderGradientDark;
						// Clearing the flag marks the property as resolved so later resolution
						// does not overwrite it.
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.ApplicationMenuHeaderGradientLight;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor2);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackGradientStyle) != 0)
					{
						// Black uses a flat fill while Blue and Silver use glass gradients split
						// at different heights.
						switch (Office2007ColorTable.ColorSchemeResolved)
						{
							default:
							case Office2007ColorScheme.Blue:
								appearance.BackGradientStyle = GradientStyle.GlassTop50;
								break;

							case Office2007ColorScheme.Black:
								appearance.BackGradientStyle = GradientStyle.None;
								break;

							case Office2007ColorScheme.Silver:
								appearance.BackGradientStyle = GradientStyle.GlassTop37;
								break;
						}

						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackGradientStyle);
					}

					#endregion //Office2007
					break;

				// Office 2010 reuses the footer colours of the menu for the header, with Light
				// first.
				case RibbonStyle.Office2010:
					#region Office 2010

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010FooterGradientLight;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010FooterGradientDark;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor2);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackGradientStyle);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010BorderColor;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BorderColor);
					}
                    
					#endregion //Office 2010
					break;

				case RibbonStyle.Office2013:
					#region Office 2013

					// Office 2013 uses the Office2013 table but the same ApplicationMenu2010
					// colour names and gradient as Office 2010.
					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010FooterGradientLight;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2013ColorTable.Colors.ApplicationMenu2010FooterGradientDark;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor2);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackGradientStyle);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor) != 0)
					{
						appearance.BorderColor = Office2013ColorTable.Colors.ApplicationMenu2010BorderColor;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BorderColor);
					}

					#endregion //Office 2013
					break;

				case RibbonStyle.Scenic:
					#region Vista
	                
                    if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.ApplicationMenuHeaderGradientLight;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor);
					}

                    if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = ScenicRibbonColorTable.Colors.ApplicationMenuHeaderGradientDark;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackColor2);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BackGradientStyle);
					}

					if ((requestedProps & Infragistics.Win.AppearancePropFlags.BorderColor) != 0)
					{
						// There is just one border color now at the bottom.
						appearance.BorderColor = ScenicRibbonColorTable.Colors.ApplicationMenuHeaderBorderBottom;
						requestedProps = (Infragistics.Win.AppearancePropFlags)((long)requestedProps & ~(long)Infragistics.Win.AppearancePropFlags.BorderColor);
					}

					#endregion //Vista
					break;
			}
		}
		#endregion //InitAppearance
	
		#region ApplicationMenu (Infragistics Source Cleanup)

		/// <summary>
		/// Returns the <see cref="ApplicationMenu"/> instance with which this element is associated.
		/// </summary>
		public ApplicationMenu ApplicationMenu
		{
			get
			{
				// Resolved through the element context each time; null when no ApplicationMenu is
				// found.
				return (ApplicationMenu)this.GetContext(typeof(ApplicationMenu));
			}
		}
		#endregion //ApplicationMenu

		// Do not use the style for the control element role.
		//
		#region UIRole
		/// <summary>
		/// Returns the <see cref="UIRole"/> instance associated with this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				ApplicationMenu appMenu = this.ApplicationMenu;

				// Uses the ApplicationMenuHeader role instead of the control role, so the style
				// resolution in InitAppearance reads header settings.
				if (appMenu != null)
					return StyleUtils.GetRole(appMenu.Ribbon.ToolbarsManager, StyleUtils.Role.ApplicationMenuHeader);

				return base.UIRole;
			}
		} 
		#endregion //UIRole
	}
	#endregion //ApplicationMenuHeaderUIElement class
}
