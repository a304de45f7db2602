/*
 * Draws and drives one arrow (up or down) of the spin-button pair inside a masked editor. Each
 * override first finds the nearest EditorWithMaskEmbeddableUIElement ancestor and picks a display
 * style from it, so colors, borders and arrows change with that style. InitAppearance resolves
 * colors in two passes: application-style roles and the owner's appearance first, then built-in
 * defaults for each display style, and the base class last. The private pushed flag is set by
 * OnMouseDown and cleared by OnMouseUp, and InitAppearance, DrawBorders and DrawForeground read
 * it. A mouse-down can also put the editor into edit mode and give its control focus before the
 * base click handling runs.
 */
#region Using directives

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;

#endregion // Using directives

namespace Infragistics.Win
{
    #region EditorWithMaskSpinScrollButtonUIElement

    /// <summary>
    /// A scroll button whose parent is an EditorWithMaskSpinButtonUIElement. Its look comes from
    /// the masked editor's display style, not from fixed scroll-button visuals, and it can start
    /// edit mode when clicked.
    /// </summary>
    internal class EditorWithMaskSpinScrollButtonUIElement : ScrollButtonUIElement
    {
        /// <summary>
        /// Set once in the constructor and never changed. It picks the role name, which border side
        /// faces the other arrow, and the direction the themed spin button draws.
        /// </summary>
        private ScrollButton	direction;
		/// <summary>
		/// Set to true on mouse down and back to false on mouse up, or written through Pushed.
		/// Unlike IsMouseDownAndOver, nothing here clears it when the pointer leaves the button
		/// while the button is held.
		/// </summary>
		private	bool			pushed;

		/// <summary>
		/// Starts empty and is filled the first time UIRole is read. Because direction never
		/// changes, the cached role stays valid for the element's lifetime.
		/// </summary>
		private UIRoleCache roleCache;

			#region Constructor
			/// <summary>
			/// Passes the auto-repeat timings and direction to the base button and keeps its own
			/// copy of direction for the Direction property.
			/// </summary>
			internal EditorWithMaskSpinScrollButtonUIElement( EditorWithMaskSpinButtonUIElement parent,
            ScrollButton direction, 
            int	autoRepeatDelay,
            int	initialDelay ) 
            :base( parent, direction, autoRepeatDelay, initialDelay )
        {
            this.direction				= direction;	

        }
        #endregion Constructor
			#region InitAppearance
        /// <summary>
        /// Each set bit in flags marks a property that is still unresolved. Each block below
        /// assigns a value and then clears that bit, so later steps, including base.InitAppearance
        /// at the end, see the property as already decided. Without an
        /// EditorWithMaskEmbeddableUIElement ancestor, only the base resolution runs.
        /// </summary>
        protected override void InitAppearance( ref AppearanceData appData,	ref AppearancePropFlags flags)
        {
			// The cast assumes any ancestor found has that type. A null result skips both
			// resolution passes.
			EditorWithMaskEmbeddableUIElement embeddableParentElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );

			if( embeddableParentElement != null )
			{
				UIRole buttonUIRole = this.UIRole;

				// The resolution order says whether the application-style role is applied before
				// the owner's own appearance, after it, or both.
				ResolutionOrderInfo order = StyleUtilities.GetResolutionOrder( embeddableParentElement.Owner, embeddableParentElement.OwnerContext );

				// The display style comes from the editor element combined with this button's
				// ButtonStyle, which is read from the parent spin element.
				EmbeddableElementDisplayStyle displayStyle = Infragistics.Win.UltraWinEditors.Utilities.GetButtonDisplayStyle( embeddableParentElement, this.ButtonStyle );

				bool mouseDown = this.IsMouseDownAndOver;
				// With Office2013 only the arrow under the pointer counts as hot tracked. In every
				// other style both arrows follow the hot-tracking state of the whole editor.
				bool hotTracked = displayStyle == EmbeddableElementDisplayStyle.Office2013 ? this.IsMouseOver : embeddableParentElement.IsHotTracking;

				// Pressed state is resolved before hot tracked, and both before Normal, so the
				// more specific role state gets the first claim on each still-unresolved property.
				if ( mouseDown )
				{
					if ( order.UseStyleBefore || order.UseStyleAfter )
					{
						if ( buttonUIRole != null )
							buttonUIRole.ResolveAppearance( ref appData, ref flags, RoleState.Pressed );
					}
				}

				if ( hotTracked )
				{
					if ( order.UseStyleBefore || order.UseStyleAfter )
					{
						if ( buttonUIRole != null )
							buttonUIRole.ResolveAppearance( ref appData, ref flags, RoleState.HotTracked );
					}
				}

				// UseStyleBefore applies the Normal role ahead of the owner, so the style's values
				// win over the control's.
				if ( order.UseStyleBefore && null != buttonUIRole )
					buttonUIRole.ResolveAppearance( ref appData, ref flags, RoleState.Normal );

				// The owner supplies its appearance for the Button area of the editor, with the
				// same hot-tracked state chosen above.
				if ( order.UseControlInfo )
				{
					embeddableParentElement.Owner.ResolveAppearance( 
						embeddableParentElement.OwnerContext,
						ref appData, 
						ref flags, 
						EmbeddableEditorArea.Button, 
						hotTracked );
				}

				// UseStyleAfter applies the Normal role only after the owner, so it fills just
				// what the owner left open.
				if ( order.UseStyleAfter && null != buttonUIRole )
					buttonUIRole.ResolveAppearance( ref appData, ref flags, RoleState.Normal );
			}

            // Second pass: built-in defaults that depend on the display style, applied after role
            // and owner resolution.
            if ( null != embeddableParentElement )
			{
				EmbeddableElementDisplayStyle displayStyle = Infragistics.Win.UltraWinEditors.Utilities.GetButtonDisplayStyle( embeddableParentElement, ButtonStyle );
                // Active drawing comes either from the element's own flag or from the shared
                // utility check. It selects the highlighted colors below.
                bool drawActive = embeddableParentElement.DrawAsActive || 
                    Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( embeddableParentElement );

				// In every style other than Standard, ThemedElementAlpha becomes Transparent
				// unless an earlier step resolved it or it was set explicitly. Clearing the flag
				// stops later steps from replacing it.
				if ( EmbeddableElementDisplayStyle.Standard != displayStyle
					&& 0 != ( AppearancePropFlags.ThemedElementAlpha & flags )
					&& ! appData.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
				{
					appData.ThemedElementAlpha = Alpha.Transparent;
					flags &= ~AppearancePropFlags.ThemedElementAlpha;
				}

				// The flat styles (OfficeXP, Office2003, VisualStudio2005) set the gradient style
				// without checking its flag, so these values replace anything a role or owner
				// resolved for it.
				if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle 
					|| EmbeddableElementDisplayStyle.Office2003 == displayStyle
					|| EmbeddableElementDisplayStyle.VisualStudio2005 == displayStyle )
				{
					// OfficeXP style just uses plain colors rather than imitating XP scroll buttons.
					// 
					if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle )
						appData.BackGradientStyle = GradientStyle.None;
					else
						appData.BackGradientStyle = GradientStyle.Vertical;

					// Locks the gradient style chosen just above: None for OfficeXP, Vertical for
					// the other two.
					flags &= ~AppearancePropFlags.BackGradientStyle;
						
					// Active colors depend on pushed, which is the mouse-down flag of this
					// element, not the base button state.
					if ( drawActive )
					{
						if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle )
						{
							// OfficeXP uses single highlight colors with no second gradient color,
							// since its gradient style is None.
							if ( this.pushed )
								appData.BackColor			= XPItemColor.HighlightMouseDown;
							else
								appData.BackColor	= XPItemColor.HighlightMouseOver;
						}
						else
						{
							// For Office2003 and VisualStudio2005 the pressed pair swaps dark and
							// light relative to the not-pressed pair, so BackColor starts dark
							// only while pressed.
							if ( ! this.pushed )
							{
								if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
								{
									appData.BackColor			= Office2003Colors.HighlightNotPressedGradientLight;
									appData.BackColor2	= Office2003Colors.HighlightNotPressedGradientDark;
								}
								else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
								{
									appData.BackColor			= VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientLight;
									appData.BackColor2	= VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientDark;
								}
							}
							else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
							{
								appData.BackColor			= Office2003Colors.HighlightMouseDownGradientDark;
								appData.BackColor2	= Office2003Colors.HighlightMouseDownGradientLight;
							}
							else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
							{
								appData.BackColor			= VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientDark;
								appData.BackColor2	= VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientLight;
							}

							// need to call reset since we are changing one of the back colors 
							// as a result now we won't be walking back up the UIElement tree
							// to inherit back color value.
							//
							flags &= ~AppearancePropFlags.LightBackGradient;
						}
					
						// Locks BackColor for all three flat styles in the active state, even
						// though the OfficeXP path never touched BackColor2.
						flags		&= ~AppearancePropFlags.BackColor;

						// make the text white 
						//  
						if ( this.pushed )
						{
							// When the hosting control is not an UltraControlBase, ucontrol is
							// null and useHighlightText stays false.
							UltraControlBase ucontrol = this.Control as UltraControlBase;
							bool useHighlightText = false;
							// Office2003 and VisualStudio2005 never ask for highlight text here.
							// OfficeXP asks for it only when the control exists and does not
							// resolve to OS themes.
							switch ( displayStyle )
							{
								case EmbeddableElementDisplayStyle.Office2003:
								case EmbeddableElementDisplayStyle.VisualStudio2005:
									break;

								default:
									if ( null != ucontrol && ! ucontrol.UseOsThemesResolved )
										useHighlightText = true;
									break;
							}

							// Example: a pushed Office2003 arrow keeps the inherited fore color
							// when themes are supported, but gets HighlightText when they are not.
							if ( useHighlightText || ! XPThemes.ThemesSupported )
							{
								// Set the fore color to highlight text, otherwise the arrow would fall back
								// on the inherited fore color and could end up drawn light colored on the
								// highlighted (pressed) background.
								// 
								// --------------------------------------------------------------------------------------
								appData.ForeColor	= System.Drawing.SystemColors.HighlightText;
								flags				&= ~AppearancePropFlags.ForeColor;
								// --------------------------------------------------------------------------------------
							}
						}
					}
					else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
					{
						// Inactive Office2003 arrows use the toolbar gradient, so they match the
						// surrounding toolbar look rather than a highlight.
						appData.BackColor			= Office2003Colors.ToolbarGradientLight;
						appData.BackColor2	= Office2003Colors.ToolbarGradientDark;
						flags		&= ~AppearancePropFlags.BackColor;

						// need to call reset since we are changing one of the back colors 
						// as a result now we won't be walking back up the UIElement tree
						// to inherit back color value.
						//
						flags &= ~AppearancePropFlags.LightBackGradient;
					}
					else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
					{
						// Inactive VisualStudio2005 arrows use the drop-down button gradient pair.
						appData.BackColor			= VisualStudio2005ColorTable.Colors.DropDownButtonGradientLight;
						appData.BackColor2	= VisualStudio2005ColorTable.Colors.DropDownButtonGradientDark;
						flags		&= ~AppearancePropFlags.BackColor;

						// need to call reset since we are changing one of the back colors 
						// as a result now we won't be walking back up the UIElement tree
						// to inherit back color value.
						//
						flags &= ~AppearancePropFlags.LightBackGradient;
					}
					else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
					{
						// Inactive OfficeXP arrows use the plain Control color. No second color is
						// needed because the gradient style is None.
						appData.BackColor			= SystemColors.Control;
						flags		&= ~AppearancePropFlags.BackColor;
					}

					// Always resolve the border color; when drawn as active the scroll
					// buttons get a highlight colored border, otherwise the border blends
					// with the back color.
					if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP)
						appData.BorderColor = drawActive ? Office2003Colors.ToolBorder : appData.BackColor;
					else
						appData.BorderColor = drawActive ? XPItemColor.HighlightBorder : appData.BackColor;
					// When active, OfficeXP takes its border from Office2003Colors.ToolBorder,
					// while Office2003 and VisualStudio2005 use XPItemColor.HighlightBorder. When
					// inactive, the border copies whatever BackColor holds at this point.
					flags &= ~AppearancePropFlags.BorderColor;

				}
				else if ( EmbeddableElementDisplayStyle.Office2007 == displayStyle )
				{
					// ----------------------------------------------------------------------------------------------------
					bool pushed = this.IsStateButtonDown || this.IsMouseDownAndOver;

					// Focus counts only when the outermost embeddable element is in edit mode and
					// the control holding it contains focus. A missing control means no focus.
					System.Windows.Forms.Control ctrl = embeddableParentElement.Owner.GetControl( embeddableParentElement.OwnerContext );
					bool hasFocus = embeddableParentElement.HighestLevelEmbeddableElement.IsInEditMode && null != ctrl && ctrl.ContainsFocus;
					bool mouseOver = this.IsMouseOver;
					// handleFocus is true when the editor has focus or the pointer is over this
					// arrow. It ranks just below pressed in every choice that follows.
					bool handleFocus = hasFocus || this.IsMouseOver;

					ScrollButton buttonDir = this.Direction;

					// Appearance.BackColor
					// 
					if ( 0 != ( AppearancePropFlags.BackColor & flags  ) )
					{
						// Priority: pressed, then focused or hovered, then active, then idle. Only
						// the active case depends on direction.
						if ( pushed )
							appData.BackColor = Office2007ColorTable.Colors.EditorButtonPressedGradientDark;
						else if ( hasFocus || mouseOver )
							appData.BackColor = Office2007ColorTable.Colors.EditorButtonActiveGradientDark;
						else if ( drawActive )
						{
							// In the active state the Up arrow takes the light color as BackColor
							// and the dark as BackColor2, and the Down arrow the reverse, so the
							// gradients of the pair mirror each other.
							if ( ScrollButton.Up == buttonDir )
								appData.BackColor = Office2007ColorTable.Colors.EditorSpinUpButtonGradientLight;
							else if ( ScrollButton.Down == buttonDir )
								appData.BackColor = Office2007ColorTable.Colors.EditorSpinDownButtonGradientDark;
						}
						else
							appData.BackColor = Office2007ColorTable.Colors.EditorBackColor;

						flags &= ~AppearancePropFlags.BackColor;
					}

					// Appearance.BackColor2
					// 
					if ( 0 != ( AppearancePropFlags.BackColor2 & flags  ) )
					{
						// Color.Empty means no choice was made. In the idle case the flag stays
						// set, so base resolution can still supply BackColor2.
						Color color = Color.Empty;
						if ( pushed )
							color = Office2007ColorTable.Colors.EditorButtonPressedGradientLight;
						else if ( handleFocus )
							color = Office2007ColorTable.Colors.EditorButtonActiveGradientLight;
						else if ( drawActive )
						{
							if ( ScrollButton.Up == buttonDir )
								color = Office2007ColorTable.Colors.EditorSpinUpButtonGradientDark;
							else if ( ScrollButton.Down == buttonDir )
								color = Office2007ColorTable.Colors.EditorSpinDownButtonGradientLight;
						}

						if ( ! color.IsEmpty )
						{
							appData.BackColor2 = color;
							flags &= ~AppearancePropFlags.BackColor2;
						}
					}

					// Appearance.BackGradientStyle
					// 
					if ( 0 != ( AppearancePropFlags.BackGradientStyle & flags  ) )
					{
						// Default acts as the marker for no choice: idle arrows leave the gradient
						// style to later resolution.
						GradientStyle gradientStyle = GradientStyle.Default;

						// Pressed or focused arrows get GlassTop50Bright, and arrows that are
						// merely active get Vertical.
						if ( pushed || handleFocus )
							gradientStyle = GradientStyle.GlassTop50Bright;
						else if ( drawActive )
							gradientStyle = GradientStyle.Vertical;

						if ( GradientStyle.Default != gradientStyle )
						{
							appData.BackGradientStyle = gradientStyle;
							flags &= ~AppearancePropFlags.BackGradientStyle;
						}
					}

					// Appearance.BackColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.BackColorDisabled & flags  ) )
					{
						// The disabled back color is set whenever it is still unresolved, whatever
						// the button's state.
						appData.BackColorDisabled = Office2007ColorTable.Colors.EditorBackColorDisabled;
						flags &= ~AppearancePropFlags.BackColorDisabled;
					}

					// Appearance.ForeColor
					// 
					if ( 0 != ( AppearancePropFlags.ForeColor & flags  ) )
					{
						// Any of pressed, focused, hovered or active gives the active arrow color.
						// Only a fully idle arrow uses the plain arrow color.
						if ( pushed || handleFocus || drawActive )
							appData.ForeColor = Office2007ColorTable.Colors.EditorSpinButtonActiveArrow;
						else
							appData.ForeColor = Office2007ColorTable.Colors.EditorSpinButtonArrow;

						flags &= ~AppearancePropFlags.ForeColor;
					}

					// Appearance.ForeColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.ForeColorDisabled & flags  ) )
					{
						appData.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
						flags &= ~AppearancePropFlags.ForeColorDisabled;
					}

					// Appearance.BorderColor
					// 
					if ( 0 != ( AppearancePropFlags.BorderColor & flags  ) )
					{
						// Idle arrows get a Transparent border. DrawBorders treats Transparent as
						// nothing to draw, so no outline appears.
						Color color = Color.Empty;
						if ( pushed )
							color = Office2007ColorTable.Colors.EditorButtonPressedBorder;
						else if ( handleFocus )
							color = Office2007ColorTable.Colors.EditorButtonActiveBorder;
						else if ( drawActive )
							color = Office2007ColorTable.Colors.EditorBorder;
						else
							color = Color.Transparent;

						appData.BorderColor = color;
						flags &= ~AppearancePropFlags.BorderColor;
					}

					// Appearance.BorderColor2
					// 
					if ( 0 != ( AppearancePropFlags.BorderColor2 & flags  ) )
					{
						// The inner border color is set only for pressed or focused arrows. Active
						// and idle arrows both get Transparent.
						Color color = Color.Empty;
						if ( pushed )
							color = Office2007ColorTable.Colors.EditorButtonPressedBorderInner;
						else if ( handleFocus )
							color = Office2007ColorTable.Colors.EditorButtonActiveBorderInner;
						else 
							color = Color.Transparent;

						appData.BorderColor2 = color;
						flags &= ~AppearancePropFlags.BorderColor2;
					}
					// ----------------------------------------------------------------------------------------------------
				}
				else if ( EmbeddableElementDisplayStyle.ScenicRibbon == displayStyle )
				{
					// ----------------------------------------------------------------------------------------------------
					bool pushed = this.IsStateButtonDown || this.IsMouseDownAndOver;

					// Same focus test as the Office2007 branch: edit mode on the outermost element
					// plus focus within the control.
					System.Windows.Forms.Control ctrl = embeddableParentElement.Owner.GetControl( embeddableParentElement.OwnerContext );
					bool hasFocus = embeddableParentElement.HighestLevelEmbeddableElement.IsInEditMode && null != ctrl && ctrl.ContainsFocus;
					// hadFocus is true for focus or hover over this arrow, the same as handleFocus
					// in the other styles.
					bool hadFocus = hasFocus || this.IsMouseOver;

					ScrollButton buttonDir = this.Direction;

					// Appearance.BackColor
					// 
					if ( 0 != ( AppearancePropFlags.BackColor & flags  ) )
					{
						// ScenicRibbon uses one set of hot-track editor colors for the active
						// state, with no difference between Up and Down.
						if ( pushed )
							appData.BackColor = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientDark;
						else if ( hadFocus )
							appData.BackColor = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientDark;
						else if ( drawActive )
						{
							appData.BackColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
						}
						else
							appData.BackColor = ScenicRibbonColorTable.Colors.EditorBackColor;

						flags &= ~AppearancePropFlags.BackColor;
					}

					// Appearance.BackColor2
					// 
					if ( 0 != ( AppearancePropFlags.BackColor2 & flags  ) )
					{
						Color color = Color.Empty;
						if ( pushed )
							color = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientLight;
						else if ( hadFocus )
							color = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientLight;
						else if ( drawActive )
						{
							color = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientLight;
						}

						if ( ! color.IsEmpty )
						{
							appData.BackColor2 = color;
							flags &= ~AppearancePropFlags.BackColor2;
						}
					}

					// Appearance.BackGradientStyle
					// 
					if ( 0 != ( AppearancePropFlags.BackGradientStyle & flags  ) )
					{
						GradientStyle gradientStyle = GradientStyle.Default;

						// Any non-idle state uses GlassBottom50Bright. Idle leaves the gradient
						// style unresolved.
						if ( pushed || drawActive || hadFocus )
							gradientStyle = GradientStyle.GlassBottom50Bright;

						if ( GradientStyle.Default != gradientStyle )
						{
							appData.BackGradientStyle = gradientStyle;
							flags &= ~AppearancePropFlags.BackGradientStyle;
						}
					}

					// Appearance.BackColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.BackColorDisabled & flags  ) )
					{
						appData.BackColorDisabled = ScenicRibbonColorTable.Colors.EditorBackColorDisabled;
						flags &= ~AppearancePropFlags.BackColorDisabled;
					}

					// Appearance.ForeColor
					// 
					if ( 0 != ( AppearancePropFlags.ForeColor & flags  ) )
					{
						// The fore color is the same for every state in this style.
						appData.ForeColor = ScenicRibbonColorTable.Colors.EditorForeColor;
						flags &= ~AppearancePropFlags.ForeColor;
					}

					// Appearance.ForeColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.ForeColorDisabled & flags  ) )
					{
						appData.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
						flags &= ~AppearancePropFlags.ForeColorDisabled;
					}

					// Appearance.BorderColor
					// 
					if ( 0 != ( AppearancePropFlags.BorderColor & flags  ) )
					{
						Color color = Color.Empty;
						// A disabled element gets a Transparent border before any other state is
						// checked, so even a pressed disabled arrow draws no outline.
						if ( ! this.Enabled )
							color = Color.Transparent;
						else if ( pushed )
							color = ScenicRibbonColorTable.Colors.EditorButtonPressedBorder;
						else if ( hadFocus )
							color = ScenicRibbonColorTable.Colors.EditorButtonActiveBorder;
						else if ( drawActive )
						{
							color = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorBorder;
						}
						else
							color = Color.Transparent;

						appData.BorderColor = color;
						flags &= ~AppearancePropFlags.BorderColor;
					}
					// ----------------------------------------------------------------------------------------------------
				}
				else if ( EmbeddableElementDisplayStyle.Office2010 == displayStyle )
				{
					// ----------------------------------------------------------------------------------------------------
					bool pushed = this.IsStateButtonDown || this.IsMouseDownAndOver;

					// Focus detection matches the other styles, and handleFocus again combines
					// focus with hover over this arrow.
					System.Windows.Forms.Control ctrl = embeddableParentElement.Owner.GetControl( embeddableParentElement.OwnerContext );
					bool hasFocus = embeddableParentElement.HighestLevelEmbeddableElement.IsInEditMode && null != ctrl && ctrl.ContainsFocus;

					bool mouseOver = this.IsMouseOver;
					    
					bool handleFocus = hasFocus || mouseOver;

					ScrollButton buttonDir = this.Direction;

					// Appearance.BackColor
					// 
					if ( 0 != ( AppearancePropFlags.BackColor & flags  ) )
					{
						if ( pushed )
							appData.BackColor = Office2010ColorTable.Colors.EditorButtonPressedGradientDark;
						else if ( hasFocus || mouseOver )
							appData.BackColor = Office2010ColorTable.Colors.EditorButtonActiveGradientDark;
						else if ( drawActive )
						{
							// Active Office2010 arrows share one hot-track gradient for both
							// directions.
							appData.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
						}
						else
							appData.BackColor = Office2010ColorTable.Colors.EditorBackColor;

						flags &= ~AppearancePropFlags.BackColor;
					}

					// Appearance.BackColor2
					// 
					if ( 0 != ( AppearancePropFlags.BackColor2 & flags  ) )
					{
						Color color = Color.Empty;
						if ( pushed )
							color = Office2010ColorTable.Colors.EditorButtonPressedGradientLight;
						else if ( handleFocus )
							color = Office2010ColorTable.Colors.EditorButtonActiveGradientLight;
						else if ( drawActive )
						{
							color = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;
						}

						if ( ! color.IsEmpty )
						{
							appData.BackColor2 = color;
							flags &= ~AppearancePropFlags.BackColor2;
						}
					}

					// Appearance.BackGradientStyle
					// 
					if ( 0 != ( AppearancePropFlags.BackGradientStyle & flags  ) )
					{
						GradientStyle gradientStyle = GradientStyle.Default;

						// Pressed, active, focused and hovered arrows all use GlassBottom37Bright.
						if ( pushed || drawActive || handleFocus )
							gradientStyle = GradientStyle.GlassBottom37Bright;

						if ( GradientStyle.Default != gradientStyle )
						{
							appData.BackGradientStyle = gradientStyle;
							flags &= ~AppearancePropFlags.BackGradientStyle;
						}
					}

					// Appearance.BackColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.BackColorDisabled & flags  ) )
					{
						appData.BackColorDisabled = Office2010ColorTable.Colors.EditorBackColorDisabled;
						flags &= ~AppearancePropFlags.BackColorDisabled;
					}

					// Appearance.ForeColor
					// 
					if ( 0 != ( AppearancePropFlags.ForeColor & flags  ) )
					{
						appData.ForeColor = Office2010ColorTable.Colors.EditorForeColor;
						flags &= ~AppearancePropFlags.ForeColor;
					}

					// Appearance.ForeColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.ForeColorDisabled & flags  ) )
					{
						appData.ForeColorDisabled = Office2010ColorTable.Colors.EditorForeColorDisabled;
						flags &= ~AppearancePropFlags.ForeColorDisabled;
					}

					// Appearance.BorderColor
					// 
					if ( 0 != ( AppearancePropFlags.BorderColor & flags  ) )
					{
						Color color = Color.Empty;
						// Disabled arrows get a Transparent border first. The remaining order is
						// pressed, then focus or hover, then active.
						if ( ! this.Enabled )
							color = Color.Transparent;
						else if ( pushed )
							color = Office2010ColorTable.Colors.EditorButtonPressedBorder;
						else if ( handleFocus )
							color = Office2010ColorTable.Colors.EditorButtonActiveBorder;
						else if ( drawActive )
						{
							color = Office2010ColorTable.Colors.EditorButtonHotTrackEditorBorder;
						}
						else
							color = Color.Transparent;

						appData.BorderColor = color;
						flags &= ~AppearancePropFlags.BorderColor;
					}
					// ----------------------------------------------------------------------------------------------------
				}
				else if ( EmbeddableElementDisplayStyle.Office2013 == displayStyle )
				{
					// ----------------------------------------------------------------------------------------------------
					bool pushed = this.IsStateButtonDown || this.IsMouseDownAndOver;

					System.Windows.Forms.Control ctrl = embeddableParentElement.Owner.GetControl( embeddableParentElement.OwnerContext );
					bool hasFocus = embeddableParentElement.HighestLevelEmbeddableElement.IsInEditMode && null != ctrl && ctrl.ContainsFocus;

					bool mouseOver = this.IsMouseOver;

					// handleFocus comes from the parent spin element's IsHotTracked when the
					// parent has that type. Otherwise it falls back to this arrow's own hover.
					bool isMouseOverParent = this.IsMouseOver;
					EditorWithMaskSpinButtonUIElement spinButtonParent = this.parentElement as EditorWithMaskSpinButtonUIElement;
					// Only the border below uses handleFocus. The fill colors use this arrow's own
					// hover, so the fill can differ between the two arrows while the border
					// follows the parent's state.
					bool handleFocus = spinButtonParent != null ? spinButtonParent.IsHotTracked : isMouseOverParent;

					ScrollButton buttonDir = this.Direction;

					// Appearance.BackColor
					// 
					if ( 0 != ( AppearancePropFlags.BackColor & flags  ) )
					{
						// Office2013 fills rank pressed, then hovered, then active, then idle.
						// Focus alone does not change the fill.
						if ( pushed )
							appData.BackColor = Office2013ColorTable.Colors.EditorButtonPressedGradientDark;
						else if ( mouseOver )
							appData.BackColor = Office2013ColorTable.Colors.EditorButtonActiveGradientDark;
						else if ( drawActive )
						{
							appData.BackColor = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
						}
						else
							appData.BackColor = Office2013ColorTable.Colors.EditorBackColor;

						flags &= ~AppearancePropFlags.BackColor;
					}

					// Appearance.BackColor2
					// 
					if ( 0 != ( AppearancePropFlags.BackColor2 & flags  ) )
					{
						Color color = Color.Empty;
						if ( pushed )
							color = Office2013ColorTable.Colors.EditorButtonPressedGradientLight;
						else if ( mouseOver )
							color = Office2013ColorTable.Colors.EditorButtonActiveGradientLight;
						else if ( drawActive )
						{
							color = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;
						}

						if ( ! color.IsEmpty )
						{
							appData.BackColor2 = color;
							flags &= ~AppearancePropFlags.BackColor2;
						}
					}

					// Appearance.BackGradientStyle
					// 
					if ( 0 != ( AppearancePropFlags.BackGradientStyle & flags  ) )
					{
						GradientStyle gradientStyle = GradientStyle.Default;

						// Pressed, active or hovered arrows use GlassBottom37Bright. Idle leaves
						// the gradient style unresolved.
						if ( pushed || drawActive || mouseOver )
							gradientStyle = GradientStyle.GlassBottom37Bright;

						if ( GradientStyle.Default != gradientStyle )
						{
							appData.BackGradientStyle = gradientStyle;
							flags &= ~AppearancePropFlags.BackGradientStyle;
						}
					}

					// Appearance.BackColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.BackColorDisabled & flags  ) )
					{
						appData.BackColorDisabled = Office2013ColorTable.Colors.EditorBackColorDisabled;
						flags &= ~AppearancePropFlags.BackColorDisabled;
					}

					// Appearance.ForeColor
					// 
					if ( 0 != ( AppearancePropFlags.ForeColor & flags  ) )
					{
						appData.ForeColor = Office2013ColorTable.Colors.EditorForeColor;
						flags &= ~AppearancePropFlags.ForeColor;
					}

					// Appearance.ForeColorDisabled
					// 
					if ( 0 != ( AppearancePropFlags.ForeColorDisabled & flags  ) )
					{
						appData.ForeColorDisabled = Office2013ColorTable.Colors.EditorForeColorDisabled;
						flags &= ~AppearancePropFlags.ForeColorDisabled;
					}

					// Appearance.BorderColor
					// 
					if ( 0 != ( AppearancePropFlags.BorderColor & flags  ) )
					{
						Color color = Color.Empty;
						// The Office2013 border has no pressed case. A pressed arrow gets the
						// active border when handleFocus is true, or else the active or
						// transparent choice.
						if ( !this.Enabled )
							color = Color.Transparent;
						else if ( handleFocus )
							color = Office2013ColorTable.Colors.EditorButtonActiveBorder;
						else if ( drawActive )
						{
							color = Office2013ColorTable.Colors.EditorButtonHotTrackEditorBorder;
						}
						else
							color = Color.Transparent;

						appData.BorderColor = color;
						flags &= ~AppearancePropFlags.BorderColor;
					}
					// ----------------------------------------------------------------------------------------------------
				}
			}

            // Runs last and fills every property whose flag is still set after both passes.
            base.InitAppearance( ref appData, ref flags );
        }
			#endregion // InitAppearance

        /// <summary>
        /// Calls the base class OnMouseDown method
        /// </summary>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
			// Set before any early return, so pushed stays true until OnMouseUp even when only the
			// base handling runs.
			this.pushed = true;

			// Without a spin-button parent there is no editor to bring into edit mode, so only the
			// base click handling runs.
			EditorWithMaskSpinButtonUIElement spinButtonElement = this.Parent as EditorWithMaskSpinButtonUIElement;
			if ( null == spinButtonElement )
			{
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}

			// Edit mode and focus apply to the outermost embeddable element, not to the element
			// directly around this button.
			EmbeddableUIElementBase embeddable = spinButtonElement.MaskedEditEmbeddableElement.HighestLevelEmbeddableElement;
			if ( null == embeddable )
			{
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}

            // Just call RaiseMouseDownEvent to bring the editor in edit mode.
            //
            if ( null != embeddable )
                embeddable.RaiseMouseDownEvent( embeddable, e, MouseButtons.Left == e.Button );

            // For a disabled owner, no edit mode is attempted. The mouse-down event above has
            // already been raised.
            if ( ! embeddable.Owner.IsEnabled( embeddable.OwnerContext ) )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // Only the left button can start edit mode. Other buttons go straight to the base
            // handling.
            if ( MouseButtons.Left == e.Button )
            {
                EditorWithMask editor = embeddable.Editor as EditorWithMask;
                if ( null == editor )
                    return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

                // Put the editor in edit mode if its not already in edit mode
                //
                if ( ! ( editor.IsInEditMode && editor.ElementBeingEdited == embeddable ) )
                {
                    // If entering edit mode onclick, bring down the editor in edit mode.
                    //
                    if ( embeddable.Owner.EnterEditModeOnClick( embeddable.OwnerContext ) )
                    {
                        // Bring the editor in edit mode.
                        //
                        embeddable.Editor.EnterEditMode( embeddable );

                        // EnterEditMode may not succeed, so the state is checked again. On success
                        // the control gets focus and true is returned. On failure false is
                        // returned. In both cases base.OnMouseDown is not called for this press.
                        if ( editor.IsInEditMode && editor.ElementBeingEdited == embeddable )
                        {
							// Explicitly set the focus to the control once the editor
							// has entered edit mode.
							//
							Control control = embeddable.Owner.GetControl( embeddable.OwnerContext );
							if ( null != control )
								control.Focus();

                            return true;
                        }
                        else
                            return false;
                    }
                }
            }

            // Reached when the editor is already editing this element, when clicking does not
            // enter edit mode, or for non-left buttons.
            return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }

        /// <summary>
        /// Called when the left mouse button is released (sets repeat to false).
        /// </summary>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
			// Clears pushed before the base handling, so any appearance resolved during
			// base.OnMouseUp already sees the button as released.
			this.pushed = false;
			return base.OnMouseUp( e );
        }

			#region OnButtonStateChange
		/// <summary>
		/// Only for Office2013 (read from the element's DisplayStyle), the parent's children are
		/// marked dirty so the other arrow repaints too, because its border follows the parent's
		/// hot-tracked state.
		/// </summary>
		protected override void OnButtonStateChange()
		{
			EditorWithMaskEmbeddableUIElement embeddableParentElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );
			if ( null != embeddableParentElement && EmbeddableElementDisplayStyle.Office2013 == embeddableParentElement.DisplayStyle )
				this.parentElement.DirtyChildElements( );

			base.OnButtonStateChange();
		}
			#endregion // OnButtonStateChange

			#region OnControlFocus
		/// <summary>
		/// Empty override: the base focus step is not run. OnMouseDown gives the control focus
		/// itself, after edit mode has been entered.
		/// </summary>
		protected override void OnControlFocus( ref ControlUIElementBase controlElement )
		{
		}
			#endregion // OnControlFocus

			#region Property: Pushed

		/// <summary>
		/// Lets other code change the pressed look directly. Setting the value causes no
		/// invalidation, so the change shows on the next repaint.
		/// </summary>
		internal bool Pushed
		{
			get
			{
				return this.pushed;
			}
			set
			{
				if ( pushed != value )
					pushed = value;
			}
		}

			#endregion // Pushed

			#region ButtonStyle

		/// <summary>
		/// Gets the <see cref="UIElementButtonStyle"/>
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			// The style is read from the parent spin element, and the cast requires the parent to
			// be that type.
			get { return ( (EditorWithMaskSpinButtonUIElement)this.Parent ).ButtonStyle; }
		}

			#endregion // ButtonStyle

			#region DrawBorders

		/// <summary>
		/// Which border sides are drawn depends on the display style, on whether the spin buttons
		/// sit left or right of the text, and on direction.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			EditorWithMaskEmbeddableUIElement embeddableParentElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );

			if ( null != embeddableParentElement )
			{
				EmbeddableElementDisplayStyle displayStyle = Infragistics.Win.UltraWinEditors.Utilities.GetButtonDisplayStyle( embeddableParentElement, ButtonStyle );

				bool drawActive		= embeddableParentElement.DrawAsActive || Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( embeddableParentElement );

				if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle
					|| EmbeddableElementDisplayStyle.Office2003 == displayStyle
					|| EmbeddableElementDisplayStyle.VisualStudio2005 == displayStyle )
				{
					// Inactive flat styles fall back to the base border.
					if ( !drawActive )
					{
						base.DrawBorders( ref drawParams );
						return;
					}

					// One side faces the text and one faces the other arrow. Example: with the
					// spin buttons on the right, the Up arrow gets Left|Bottom and the Down arrow
					// gets Left|Top.
					System.Windows.Forms.Border3DSide border3DSide = ( SpinButtonDisplayStyle.OnLeft == embeddableParentElement.MaskedEdit.SpinButtonDisplayStyle 
							? System.Windows.Forms.Border3DSide.Right : System.Windows.Forms.Border3DSide.Left )
						| ( this.Direction == ScrollButton.Up
							? System.Windows.Forms.Border3DSide.Bottom : System.Windows.Forms.Border3DSide.Top );

					drawParams.DrawBorders( UIElementBorderStyle.Solid, border3DSide );
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
				{
					// An inactive Office2000 arrow draws no border at all, not even the base one.
					if ( ! drawActive )
						return;

					Pen controlLightLightPen			= drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight );
					Pen controlPen						= drawParams.GetPen( DrawCache.PenType.Control, SystemColors.Control );
					Pen controlDarkPen					= drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark );
 
					Graphics graphics					= drawParams.Graphics;
					Rectangle rect						= drawParams.ElementDrawingRect;
					// Pressed: dark top and light bottom. Released: light top and dark bottom. The
					// Control-colored left column sits beside a second column one pixel in that
					// stops at Bottom - 2. Example: rect (0,0,15,10) draws the top edge from (0,0)
					// to (14,0) and the bottom edge from (0,9) to (14,9).
					if ( this.pushed )
					{
						graphics.DrawLine( controlDarkPen, rect.Left, rect.Top, rect.Right - 1, rect.Top );
						graphics.DrawLine( controlLightLightPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1 );

						graphics.DrawLine( controlPen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 );
						graphics.DrawLine( controlDarkPen, rect.Left + 1, rect.Top, rect.Left + 1, rect.Bottom - 2 );
						graphics.DrawLine( controlLightLightPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
					}
					else
					{
						graphics.DrawLine( controlLightLightPen, rect.Left, rect.Top, rect.Right - 1, rect.Top );
						graphics.DrawLine( controlDarkPen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1 );

						graphics.DrawLine( controlPen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 );
						graphics.DrawLine( controlLightLightPen, rect.Left + 1, rect.Top, rect.Left + 1, rect.Bottom - 2 );
						graphics.DrawLine( controlDarkPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
					}
				}
				else
				{
					switch ( displayStyle )
					{
						case EmbeddableElementDisplayStyle.Office2007:
						case EmbeddableElementDisplayStyle.WindowsVista:
						case EmbeddableElementDisplayStyle.ScenicRibbon:
						case EmbeddableElementDisplayStyle.Office2010:
						case EmbeddableElementDisplayStyle.Office2013:
							// The border color resolved in InitAppearance decides whether anything
							// is drawn. Empty or Transparent skips the border entirely.
							Color borderColor = drawParams.AppearanceData.BorderColor;
							if ( borderColor.IsEmpty || borderColor == Color.Transparent )
								break;

							// Office2013 borders both vertical sides. The other newer styles
							// border only the side facing the text.
							Border3DSide border3DSide = displayStyle != EmbeddableElementDisplayStyle.Office2013 ?
								( SpinButtonDisplayStyle.OnLeft == embeddableParentElement.MaskedEdit.SpinButtonDisplayStyle
									? Border3DSide.Right
									: Border3DSide.Left )
								: Border3DSide.Left | Border3DSide.Right;
							// Example: an Office2013 Down arrow gets Left|Right|Top. An Office2007
							// Up arrow with spin buttons on the left gets Right|Bottom.
							border3DSide = border3DSide | ( this.Direction == ScrollButton.Up
								? Border3DSide.Bottom : Border3DSide.Top );

							drawParams.DrawBorders( UIElementBorderStyle.Solid, border3DSide );
							break;

						default:
							base.DrawBorders( ref drawParams );
							break;
					}
				}
			}
			else
			{
				base.DrawBorders( ref drawParams );
			}
		}

			#endregion // DrawBorders

			#region DrawForeground

        /// <summary>
        /// Draws the foreground of the element. Within the foreground of the element,
        /// the scroll buttons is drawn (if applicable). 
        /// </summary>
        /// <param name="drawParams">UIElement draw parameters</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// ----------------------------------------------------------------------
			EditorWithMaskEmbeddableUIElement embeddableParentElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );
			// Uses the owner's display style for the editor, not the button display style used
			// elsewhere in this element.
			EmbeddableElementDisplayStyle displayStyle = embeddableParentElement.Owner.GetDisplayStyle( embeddableParentElement.OwnerContext );

			// Office2000 draws the arrow itself with a fixed Button style. A pushed arrow is drawn
			// as MouseDownAndOver and any other as MouseOver.
			if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
			{
				Rectangle rect = this.Rect;

				if ( this.pushed )
					drawParams.DrawArrowIndicator( Direction, rect, rect.Size, UIElementButtonState.MouseDownAndOver, 
						UIElementButtonStyle.Button, this.ButtonType, true, false );
				else
					drawParams.DrawArrowIndicator( Direction, rect, rect.Size, UIElementButtonState.MouseOver, 
						UIElementButtonStyle.Button, this.ButtonType, true, false );
			}
			else
			{
				base.DrawForeground( ref drawParams );
			}
			// ----------------------------------------------------------------------
		}

			#endregion // DrawForeground

			#region Direction

		/// <summary>
		/// Gets the specifies the direction (up or down).
		/// </summary>
		public System.Windows.Forms.ScrollButton Direction
		{
			get
			{
				return this.direction;
			}
		}

			#endregion Direction

			#region Properties

				#region BaseArrowSizeOnSystemSize

		protected override bool BaseArrowSizeOnSystemSize
		{
			get { return true; }
		}

				#endregion //BaseArrowSizeOnSystemSize

			#endregion //Properties

		#region DrawTheme

		/// <summary>
		/// Draws the UI element using visual style
		/// </summary>
		/// <param name="drawParams">Provides parameters that describe how to draw</param>
		/// <returns>True if the element was successfully drawn; otherwise false.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// ----------------------------------------------------------------------------
			int offset = this.AreTouchMetricsEnabled && ScrollButton.Down == direction ? 1 : 0;

			// With touch metrics enabled, the Down arrow's themed drawing shifts down one pixel at
			// unchanged height. Example: Rect (0,10,15,10) becomes (0,11,15,10).
			Rectangle bounds = new Rectangle( this.Rect.X, this.Rect.Y + offset, this.Rect.Width, this.Rect.Height );
			// The themed spin button draws in this element's direction and current button state,
			// clipped to the invalid area.
			return XPThemes.SpinButton.DrawSpinButton( this.direction, ref drawParams, bounds, drawParams.InvalidRect,
				this.ButtonState );
			// ----------------------------------------------------------------------------
		}
		#endregion // DrawTheme

		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> associated with this element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				if ( this.roleCache.IsEmpty )
				{
					// Any direction other than Up maps to the SpinButtonDown role, so the role
					// name takes exactly one of two values.
					this.roleCache = new UIRoleCache( this, ( this.Direction != ScrollButton.Up 
						? "SpinButtonDown" 
						: "SpinButtonUp" ) );
				}

				return this.roleCache.Role;
			}
		}

		#endregion // UIRole

		#region IsButtonStyleMouseActive

		/// <summary>
		/// The five newer styles (Office2007, WindowsVista, ScenicRibbon, Office2010, Office2013)
		/// always report true. Every other style, and an element with no masked-editor ancestor,
		/// uses the base answer.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				EditorWithMaskEmbeddableUIElement embeddableElement = (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );
				if ( null != embeddableElement )
				{
					EmbeddableElementDisplayStyle displayStyle = Infragistics.Win.UltraWinEditors.Utilities.GetButtonDisplayStyle( embeddableElement, this.ButtonStyle );
					switch ( displayStyle )
					{
						case EmbeddableElementDisplayStyle.Office2007:
						case EmbeddableElementDisplayStyle.WindowsVista:
						case EmbeddableElementDisplayStyle.ScenicRibbon:
						case EmbeddableElementDisplayStyle.Office2010:
						case EmbeddableElementDisplayStyle.Office2013:
							return true;
					}
				}

				return base.IsButtonStyleMouseActive;
			}
		}

		#endregion // IsButtonStyleMouseActive
	}

	#endregion // EditorWithMaskSpinScrollButtonUIElement
}
