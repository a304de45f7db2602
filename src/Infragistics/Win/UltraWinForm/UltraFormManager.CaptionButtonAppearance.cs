/*
 * Supplies default appearance values for the form manager's caption buttons, one
 * appearance-resolution phase at a time. The single method reads the phase, button style and
 * button state from phaseInfo, writes into the appearance passed by reference, and clears each bit
 * of requestedProps once it has supplied that property, so only unresolved properties stay
 * requested. Before any appearance work, it records per button id in SuppressGlowDictionary
 * whether customized background properties should suppress the glow. Style-specific blocks for
 * Office2010Button, Office2013Button, WindowsVistaButton and the Office2007/Scenic ribbon buttons
 * run first. The Office2013 block and the Vista and ribbon delegations return early; everything
 * else falls through to a generic per-phase switch built on the MSColors color table.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.UltraWinForm
{
	#region UltraFormManager class

	#region UltraFormManager

	public partial class UltraFormManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolbarsManager, IHandleUserPreferenceChanged
	{
		#region ResolveCaptionButtonAppearancePhaseDefaults


		/// <summary>
		/// Most branches follow one pattern: test that the bit is requested, usually test that the
		/// appearance has not already set it, assign a default, then XOR the bit out. Because the
		/// bit was just confirmed set, the XOR clears it rather than toggling it on. A property
		/// that is not requested, or is already set, is left untouched for another phase or the
		/// caller.
		/// </summary>
		private void ResolveCaptionButtonAppearancePhaseDefaults(
			ref ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// This switch only tracks glow suppression and changes no appearance values. It runs
			// for every button style, before any style branch can return.
			switch ( phaseInfo.Phase )
			{
				case AppearanceResolutionPhase.Initial:

					// Initial resets the flag for this button id. Only the HotTrack and Pressed
					// checks below can set it back to true.
					this.SuppressGlowDictionary[phaseInfo.MenuId] = false;
					break;

				case AppearanceResolutionPhase.HotTrack:

					// Only an active, unpressed button is judged at HotTrack. A pressed button is
					// judged at the Pressed phase instead, so each state decides from the
					// appearance of its own phase.
					if (!phaseInfo.DrawAsPressed && phaseInfo.DrawAsActive)
					{
						// If the appearance has background related properties set, assume it is being customized and
						// suppress the glow.
						//
						this.SuppressGlowDictionary[phaseInfo.MenuId] = appearance.HavePropertiesBeenSet(
							AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2);
					}
					break;

				case AppearanceResolutionPhase.Pressed:

					if (phaseInfo.DrawAsPressed)
					{
						// Same test as in HotTrack: the flag is true when BackColor, BackColor2 or
						// ImageBackground has been set on the pressed appearance, and false
						// otherwise.
						this.SuppressGlowDictionary[phaseInfo.MenuId] = appearance.HavePropertiesBeenSet(
							AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2);
					}

					break;
			}
				
			// Office2010Button ribbon caption buttons get background and border colors here. This
			// block does not return, so properties it leaves requested, such as ForeColor or the
			// alignments, continue into the generic phase switch below.
			if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2010Button &&
				phaseInfo.Context is ResolveAppearanceRibbonButtonInfo)
			{
				switch (phaseInfo.Phase)
				{
					case AppearanceResolutionPhase.HotTrack:
					{
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							// The Close button uses fixed ARGB colors in place of the table
							// entries; every other SystemButtonId uses Office2010ColorTable. In
							// HotTrack the light entry goes to BackColor and the dark entry to
							// BackColor2, with a Vertical gradient.
							appearance.BackColor = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight
								: Color.FromArgb(255, 132, 130);

							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark
								: Color.FromArgb(227, 97, 98);
								
							requestedProps ^= AppearancePropFlags.BackColor2;
						}
						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}
						if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
						{
							appearance.BorderColor = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor
								: Color.FromArgb(155, 61, 61);
								
							requestedProps ^= AppearancePropFlags.BorderColor;
						}						
						
						break;
					}
					// Pressed mirrors HotTrack, but with the pressed table entries and a Circular
					// gradient. The Close border color is the same fixed value used in HotTrack.
					case AppearanceResolutionPhase.Pressed:
					{
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							appearance.BackColor = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientLight
								: Color.FromArgb(242, 119, 118); 
								
							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonPressedGradientDark
								: Color.FromArgb(218, 97, 99);

							requestedProps ^= AppearancePropFlags.BackColor2;
						}
						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.Circular;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}
						if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
						{
							appearance.BorderColor = phaseInfo.MenuId != SystemButtonId.Close 
								? Office2010ColorTable.Colors.RibbonCaptionButtonPressedBorderColor
								: Color.FromArgb(155, 61, 61);
								
							requestedProps ^= AppearancePropFlags.BorderColor;
						}						
						
						break;
					}
					// Final makes every still-requested background and border property
					// transparent, with no gradient. ThemedElementAlpha is forced to Transparent
					// without a HasPropertyBeenSet check.
					case AppearanceResolutionPhase.Final:
					{
						// Example: if HotTrack already supplied BackColor in an earlier call with
						// the same requestedProps, the bit is gone and this Transparent assignment
						// is skipped, so the hot-tracked color stays.
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							appearance.BackColor = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.BackColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BackColor2;
						}
						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}
						if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
						{
							appearance.BorderColor = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BorderColor;
						}
						if ((requestedProps & AppearancePropFlags.BorderColor2) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
						{
							appearance.BorderColor2 = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BorderColor2;
						}
						if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
						{
							appearance.ThemedElementAlpha = Alpha.Transparent;
							requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
						}

						break;
					}
				}
			}
			
			// Office2013Button ribbon caption buttons return at the end of this block whatever the
			// phase, so no Vista, ribbon or generic default ever applies to them. Phases not
			// listed here, such as Tool or ToolOwner, change nothing for this style.
			if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2013Button &&
				phaseInfo.Context is ResolveAppearanceRibbonButtonInfo)
			{
				switch (phaseInfo.Phase)
				{
					case AppearanceResolutionPhase.Initial:
					{
						if ((requestedProps & AppearancePropFlags.ForeColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
						{
							// While the caption is drawn inactive, Initial applies the inactive
							// caption fore color. When the caption is active, the bit stays
							// requested, so HotTrack or Pressed can supply SelectedTabForeColor,
							// or Final can supply RibbonCaptionAreaActiveForeColor.
							if (!DrawCaptionAsActive)
							{
								appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
								requestedProps ^= AppearancePropFlags.ForeColor;
							}
						}
						
						break;
					}
					case AppearanceResolutionPhase.HotTrack:
					{
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							// Office2013 uses a flat fill: only BackColor is given here, and Final
							// sets BackGradientStyle to None.
							appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.ForeColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
						{
							appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
							requestedProps ^= AppearancePropFlags.ForeColor;
						}

						break;
					}
					case AppearanceResolutionPhase.Pressed:
					{
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							appearance.BackColor = Office2013ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.ForeColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
						{
							appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
							requestedProps ^= AppearancePropFlags.ForeColor;
						}

						break;
					}
					case AppearanceResolutionPhase.Final:
					{
						if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							appearance.BackColor = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}
						if ((requestedProps & AppearancePropFlags.BorderColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
						{
							appearance.BorderColor = Color.Transparent;
							requestedProps ^= AppearancePropFlags.BorderColor;
						}
						if ((requestedProps & AppearancePropFlags.ForeColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
						{
							appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
							requestedProps ^= AppearancePropFlags.ForeColor;
						}
						if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
						{
							appearance.ThemedElementAlpha = Alpha.Transparent;
							requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
						}
						
						break;
					}
				}
				
				return;
			}
			
			// WindowsVistaButton defaults come from the shared ButtonUIElementBase helper at
			// ToolOwner, with DrawAsPressed and DrawAsActive passed through. Other phases for this
			// style skip this block and reach the generic switch.
			if (phaseInfo.ButtonStyle == UIElementButtonStyle.WindowsVistaButton &&
				phaseInfo.Phase == AppearanceResolutionPhase.ToolOwner)
			{
				ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(
					ref appearance,
					ref requestedProps,
					true,
					phaseInfo.DrawAsPressed,
					false,
					false,
					phaseInfo.DrawAsActive);

				return;
			}

			// Office2007RibbonButton and ScenicRibbonButton use the shared ribbon helpers in three
			// cases: Initial (only for the active tool), HotTrack and Tool. In any other phase, or
			// without a ResolveAppearanceRibbonButtonInfo context, control drops through to the
			// generic switch.
			if (phaseInfo.ButtonStyle == UIElementButtonStyle.Office2007RibbonButton || 
				phaseInfo.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
			{
				bool ribbonApplies = false;

				switch (phaseInfo.Phase)
				{
					case AppearanceResolutionPhase.Initial:
						ribbonApplies = phaseInfo.IsActiveTool;
						break;
					case AppearanceResolutionPhase.HotTrack:
						ribbonApplies = true;
						break;
					case AppearanceResolutionPhase.Tool:
						ribbonApplies = true;
						break;
				}

				if (ribbonApplies && phaseInfo.Context is ResolveAppearanceRibbonButtonInfo)
				{
					ResolveAppearanceRibbonButtonInfo ribbonInfo = (ResolveAppearanceRibbonButtonInfo)phaseInfo.Context;
					// An Office2007 button keeps lighter as true, so its drag gradient is
					// GlassTop50Bright. Example: a Scenic button with IsMouseDown and IsMouseOver
					// both true, or a state button that is down, gets GlassTop50 instead.
					bool lighter = true;
					
					// If this is a Scenic tool and we are over the tool and in either a state button 
					// pressed state or mouse pressed down state, then we will not make the drag 
					// region lighter
					//
					if (phaseInfo.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					{
						if (ribbonInfo.IsMouseDown && ribbonInfo.IsMouseOver)
						{
							lighter = false;
						}
						else if (ribbonInfo.IsStateButton && 
							ribbonInfo.IsStateButtonDown)
						{
							lighter = false;
						}
					}

#pragma warning disable 436
					GradientStyle dragGradientStyle;
					
					if (lighter)
						dragGradientStyle = GradientStyle.GlassTop50Bright;
					else
						dragGradientStyle = GradientStyle.GlassTop50;

					// In high contrast mode an idle button (no mouse, not a state button) gets
					// ControlText as its fore color. HasPropertyBeenSet is not consulted, so this
					// replaces a ForeColor already on the appearance.
					if (Utilities.IsHighContrast &&
						!ribbonInfo.IsMouseDown &&
						!ribbonInfo.IsStateButton &&
						!ribbonInfo.IsStateButtonDown &&
						!ribbonInfo.IsMouseOver &&
						(requestedProps & AppearancePropFlags.ForeColor) != 0)
					{
						appearance.ForeColor = SystemColors.ControlText;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}

					// The Scenic style uses its own helper; Office2007 calls
					// ResolveOffice2007RibbonButtonAppearance with the same arguments, both
					// receiving appearance and requestedProps by reference.
					if (phaseInfo.ButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					{
						ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(
							ref appearance,
							ref requestedProps,
							true,
							ribbonInfo.IsMouseDown,
							ribbonInfo.IsStateButton,
							ribbonInfo.IsStateButtonDown,
							ribbonInfo.IsMouseOver,
							dragGradientStyle);
					}
					else
					{
						ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(
							ref appearance,
							ref requestedProps,
							true,
							ribbonInfo.IsMouseDown,
							ribbonInfo.IsStateButton,
							ribbonInfo.IsStateButtonDown,
							ribbonInfo.IsMouseOver,
							dragGradientStyle);
					}
#pragma warning restore 436

					// Returning here keeps the generic switch below from assigning anything after
					// the ribbon helper.
					return;
				}
			}

			// MSColors can be null. Each branch that reads msColorTable checks for this and then
			// either falls back to XPItemColor, DefaultBackColor or DefaultForeColor, or leaves
			// the property requested.
			MicrosoftColorTable msColorTable = this.MSColors;

			switch ( phaseInfo.Phase )
			{
				case AppearanceResolutionPhase.Initial:
				{
					// nothing to do
					//
					break;
				}
				case AppearanceResolutionPhase.HotTrack:
				{
					// HotTrack gives a vertical highlight gradient from the color table. With no
					// table, nothing is supplied in this phase.
					if ( msColorTable != null )
					{
						if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							appearance.BackColor = msColorTable.HighlightNotPressedGradientLight;
							requestedProps ^= AppearancePropFlags.BackColor;
						}

						if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						{
							appearance.BackColor2 = msColorTable.HighlightNotPressedGradientDark;
							requestedProps ^= AppearancePropFlags.BackColor2;
						}

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}
					}
					break;
				}
				case AppearanceResolutionPhase.Pressed:
				{
					if ( msColorTable != null )
					{
						if ((requestedProps & AppearancePropFlags.BackColor) != 0 && 
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							// DrawAsActive selects the highlighted pressed gradient. A pressed
							// button not drawn active uses the plain pressed gradient.
							if (phaseInfo.DrawAsActive)
								appearance.BackColor = msColorTable.HighlightPressedGradientLight;
							else
								appearance.BackColor = msColorTable.PressedGradientLight;

							requestedProps ^= AppearancePropFlags.BackColor;
						}
						if ( (requestedProps & AppearancePropFlags.BackColor2 ) != 0 
							&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ))
						{
							if (phaseInfo.DrawAsActive)
								appearance.BackColor2 = msColorTable.HighlightPressedGradientDark;
							else
								appearance.BackColor2 = msColorTable.PressedGradientDark;

							requestedProps ^= AppearancePropFlags.BackColor2;
						}
						if ( (requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 
							&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ))
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;
						}

						// Windows Vista toolbars need to draw a border when pressed
						//
						if ( phaseInfo.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton )
						{
							// These border colors come from WindowsVistaColorTable.Colors
							// directly, not from msColorTable.
							if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0
								&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
							{
								appearance.BorderColor = WindowsVistaColorTable.Colors.ToolBorderMouseDown;
								requestedProps ^= AppearancePropFlags.BorderColor;
							}
							if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0
								&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor2 ) )
							{
								appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
								requestedProps ^= AppearancePropFlags.BorderColor2;
							}
						}
					}

					// This branch can supply BackColor only when msColorTable is null. Otherwise
					// the block above has already cleared the bit or found BackColor set. An
					// active button gets the mouse-over highlight; any other gets the pressed
					// state-tool color.
					if (this.StyleResolved == UltraFormStyle.OfficeXP 
						&& (requestedProps & AppearancePropFlags.BackColor) != 0
						&& !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
					{
						if ( phaseInfo.DrawAsActive )
							appearance.BackColor = XPItemColor.HighlightMouseOver;
						else
							appearance.BackColor = XPItemColor.HighlightStateToolPressed;

						requestedProps ^= AppearancePropFlags.BackColor;
					}
					break;
				}
				case AppearanceResolutionPhase.Tool:
				{
					// The Tool phase applies only to an active button in a non-Office2000 style.
					// Its assignments skip HasPropertyBeenSet, so they replace whatever the
					// appearance carried for these properties.
					if ( phaseInfo.DrawAsActive && this.IsNonOffice2000Style )
					{
						if ( (requestedProps & AppearancePropFlags.BackColor ) != 0 )
						{
							appearance.BackColor = XPItemColor.HighlightMouseOver;
							requestedProps ^= AppearancePropFlags.BackColor;
                        }
						if ( (requestedProps & AppearancePropFlags.BackGradientStyle) != 0 )
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedProps ^= AppearancePropFlags.BackGradientStyle;

						}
						if ( (requestedProps & AppearancePropFlags.BorderColor) != 0 )
						{
							if ( msColorTable != null )
							{
								// A pressed button gets the mouse-down border and an unpressed one
								// the highlight border. Without a color table, the XP highlight
								// border is used.
								if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
									appearance.BorderColor = msColorTable.ToolBorderMouseDown;
								else if (phaseInfo.DrawAsActive )
									appearance.BorderColor = msColorTable.ToolBorderHighlight;
								else
									appearance.BorderColor = msColorTable.ToolBorder;
							}
							else
								appearance.BorderColor = XPItemColor.HighlightBorder;

							requestedProps ^= AppearancePropFlags.BorderColor;
						}
						if ( (requestedProps & AppearancePropFlags.BorderColor2) != 0 )
						{
							// The WindowsVistaColorTable inherits from MicrosoftColorTable,
							// but it will never have the new 2007 color tables as they do not apply to BOS.
							//
							if ( msColorTable is WindowsVistaColorTable )
							{
								if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
									appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderMouseDown2;
								else if (phaseInfo.DrawAsActive )
									appearance.BorderColor2 = WindowsVistaColorTable.Colors.ToolBorderHighlight2;
							}
							// The bit is cleared even when msColorTable is not a
							// WindowsVistaColorTable and nothing was assigned. A later Final call
							// with the same flags therefore will not supply BorderColor2.
							requestedProps ^= AppearancePropFlags.BorderColor2;
						}
					}
					
					break;
				}
				case AppearanceResolutionPhase.ToolOwner:
				{
					if ( msColorTable != null )
					{
						// The fore color comes from the table: pressed-active, active, or plain
						// tool fore color. Under the WindowsVista form style the first two are
						// bypassed, so ToolForecolor is used.
						if ( (requestedProps & AppearancePropFlags.ForeColor) > 0 
							&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ))
						{
							// Windows Vista put a special pressed state color on the highlighted color table,
							// so we need to handle that during the pressed check.
							//
							if ( phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed && 
								this.StyleResolved != UltraFormStyle.WindowsVista )
								appearance.ForeColor = msColorTable.ToolHighlightPressedForecolor;
							else if ( phaseInfo.DrawAsActive &&
								this.StyleResolved != UltraFormStyle.WindowsVista )
								appearance.ForeColor = msColorTable.ToolHighlightForecolor;
							else
								appearance.ForeColor = msColorTable.ToolForecolor;

							requestedProps ^= AppearancePropFlags.ForeColor;
						}
					}
					// When requested, the background is replaced by Transparent with no gradient,
					// hatch or background images, whether or not the appearance already set them.
					if ( (requestedProps & AppearancePropFlags.BackColor ) != 0 )
					{
						appearance.BackColor = Color.Transparent;
						requestedProps ^= AppearancePropFlags.BackColor;
					}
					if ( (requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps ^= AppearancePropFlags.BackGradientStyle;
					}
					if ( (requestedProps & AppearancePropFlags.BackHatchStyle ) != 0 )
					{
						appearance.BackHatchStyle = BackHatchStyle.None;
						requestedProps ^= AppearancePropFlags.BackHatchStyle;
					}
					if ( (requestedProps & AppearancePropFlags.ImageBackground ) != 0 )
					{
						appearance.ImageBackground = null;
						requestedProps ^= AppearancePropFlags.ImageBackground;
					}
					if ( (requestedProps & AppearancePropFlags.ImageBackgroundDisabled ) != 0 )
					{
						appearance.ImageBackgroundDisabled = null;
						requestedProps ^= AppearancePropFlags.ImageBackgroundDisabled;
					}
					break;
				}
				case AppearanceResolutionPhase.Final:
				{
					// For a maximized MDI child, OfficeXP lightens DefaultBackColor through
					// LightenColor. Other styles go transparent when MSColors exists and use
					// DefaultBackColor otherwise. Non-MDI buttons take Office2007ColorTable
					// caption colors by state.
					if (phaseInfo.IsMaximizedMdiChild)
					{
						if( (requestedProps & AppearancePropFlags.BackColor) != 0 &&
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							if (this.StyleResolved == UltraFormStyle.OfficeXP)
								appearance.BackColor = LightenColor( this.DefaultBackColor );
							else
							{
								if (this.MSColors != null)
									appearance.BackColor = Color.Transparent;
								else
									appearance.BackColor = this.DefaultBackColor;
							}

							requestedProps ^= AppearancePropFlags.BackColor;
						}
					}
					else if (requestedProps != AppearancePropFlags.None)
					{
						// Initialize back color
						//
						if ( (requestedProps & AppearancePropFlags.BackColor) != 0 )
						{
							if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
							{
								// Pressed takes precedence over active. Example: a pressed button
								// gets RibbonCaptionButtonPressedGradientDark here,
								// RibbonCaptionButtonPressedGradientLight as BackColor2 below, and
								// GlassTop50Bright as its gradient style.
								if (phaseInfo.DrawAsPressed)
								{
									appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientDark;
								}
								else if (phaseInfo.DrawAsActive)
								{
									appearance.BackColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientDark;
								}
								else
								{
									appearance.BackColor = Color.Transparent;
								}

								requestedProps ^= AppearancePropFlags.BackColor;
							}
						}
					}

					// BackColor2 sits outside the MDI test, so a maximized MDI child that is
					// pressed or active also receives the Office2007 caption second color.
					if ( (requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
						{
							if (phaseInfo.DrawAsPressed)
							{
								appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedGradientLight;
							}
							else if (phaseInfo.DrawAsActive)
							{
								appearance.BackColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedGradientLight;
							}
							else
							{
								appearance.BackColor2 = Color.Transparent;
							}

							requestedProps ^= AppearancePropFlags.BackColor2;
						}
					}

					if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						// DefaultForeColor covers any button whose fore color no earlier phase
						// supplied.
						appearance.ForeColor = this.DefaultForeColor;
						requestedProps ^= AppearancePropFlags.ForeColor;
					}

					// A maximized MDI child's border follows the table's ToolBorder, or
					// DefaultForeColor when there is no table.
					if (phaseInfo.IsMaximizedMdiChild)
					{
						if( (requestedProps & AppearancePropFlags.BorderColor) != 0 &&
							!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
						{
							if (msColorTable != null)
								appearance.BorderColor = msColorTable.ToolBorder;
							else
								appearance.BorderColor = this.DefaultForeColor;

							requestedProps ^= AppearancePropFlags.BorderColor;
						}
					}
					else if (requestedProps != AppearancePropFlags.None)
					{
						if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
						{
							if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
							{
								if (phaseInfo.DrawAsPressed)
								{
									appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor;
								}
								else if (phaseInfo.DrawAsActive)
								{
									appearance.BorderColor = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor;
								}
								else
								{
									appearance.BorderColor = Color.Transparent;
								}

								requestedProps ^= AppearancePropFlags.BorderColor;
							}
						}
					}

                    // The four alignment defaults center image and text horizontally and
                    // vertically when nothing set them.
                    if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
                    {
                        appearance.ImageHAlign = HAlign.Center;
                        requestedProps ^= AppearancePropFlags.ImageHAlign;
					}

					if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
					{
						appearance.ImageVAlign = VAlign.Middle;
						requestedProps ^= AppearancePropFlags.ImageVAlign;
					}

					if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
					{
						appearance.TextHAlign = HAlign.Center;
						requestedProps ^= AppearancePropFlags.TextHAlign;
					}

					if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
					{
						appearance.TextVAlign = VAlign.Middle;
						requestedProps ^= AppearancePropFlags.TextVAlign;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
					{
						// The glass gradient is used only for pressed or active states; idle
						// buttons get no gradient alongside their transparent colors.
						if (phaseInfo.DrawAsPressed || phaseInfo.DrawAsActive)
						{
							appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
						}
						else
						{
							appearance.BackGradientStyle = GradientStyle.None;
						}
						requestedProps ^= AppearancePropFlags.BackGradientStyle;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
					{
						if (phaseInfo.DrawAsPressed)
						{
							appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderColor2;
						}
						else if (phaseInfo.DrawAsActive)
						{
							appearance.BorderColor2 = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderColor2;
						}
						else
						{
							appearance.BorderColor2 = Color.Transparent;
						}

						requestedProps ^= AppearancePropFlags.BorderColor2;
					}

					// BorderColor3DBase receives the Office2007 inner border color for the pressed
					// or hot-tracked state, and Transparent otherwise.
					if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 &&
						!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
					{
						if (phaseInfo.DrawAsPressed)
						{
							appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonPressedBorderInner;
						}
						else if (phaseInfo.DrawAsActive)
						{
							appearance.BorderColor3DBase = Office2007ColorTable.Colors.RibbonCaptionButtonHotTrackedBorderInner;
						}
						else
						{
							appearance.BorderColor3DBase = Color.Transparent;
						}

						requestedProps ^= AppearancePropFlags.BorderColor3DBase;
					}

					// ThemedElementAlpha is forced to Transparent whenever it is still requested,
					// without a HasPropertyBeenSet check.
					if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
					}

					// reset the images
					requestedProps &= ~(AppearancePropFlags.Image |
						AppearancePropFlags.ImageBackgroundAlpha |
						AppearancePropFlags.ImageBackgroundStyle |
						AppearancePropFlags.ImageBackgroundDisabled);

					break;
				}
			}
		}
		#endregion //ResolveCaptionButtonAppearancePhaseDefaults

	}
	#endregion // UltraFormManager
	#endregion // UltraFormManager class
}
