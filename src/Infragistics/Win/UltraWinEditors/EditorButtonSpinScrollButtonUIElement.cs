/*
 * Drives the up and down arrow parts of an editor's spin button, tying their mouse input and look
 * to the embeddable editor element that hosts them. Each member looks up the highest editor
 * element again through HighestEditorElement; when there is none, it falls back to the plain
 * spin-arrow behaviour of the base class. Mouse down raises the editor's event and may enter edit
 * mode. The base spin handling runs only once this element is being edited, or when the owner asks
 * for button events always. InitAppearance and DrawBorders choose colors, gradients and borders by
 * the resolved display style, and the concrete subclass lets its spin button resolve appearance
 * before that shared logic runs.
 */
namespace Infragistics.Win.UltraWinEditors
{
	using System;

	using System.Windows.Forms;

	using Microsoft.Win32;

	using System.Drawing;


	using System.Drawing.Imaging;
	using System.Drawing.Text;
	using System.ComponentModel;


	using Infragistics.Win;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinEditors;


	using System.Windows.Forms.VisualStyles;

    /// <summary>
    /// Abstract base for editor spin arrows: a subclass supplies the button style, which
    /// InitAppearance and IsButtonStyleMouseActive pass to Utilities.GetButtonDisplayStyle to pick
    /// the look.
    /// </summary>
    public abstract class EditorButtonSpinScrollButtonUIElementBase : SpinScrollButtonUIElement
	{
        /// <summary>
        /// Supplies the button style used to resolve the per-button display style; DrawBorders gets
        /// its style from the parent's button instead.
        /// </summary>
        protected abstract UIElementButtonStyle GetButtonStyle();

        protected EditorButtonSpinScrollButtonUIElementBase(SpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
            : base(parent, direction, autoRepeatDelay, initialDelay, buttonType)
        {
        }

        /// <summary>
        /// Same as the other constructor but leaves the spin button type to the base class's own
        /// choice.
        /// </summary>
        protected EditorButtonSpinScrollButtonUIElementBase(SpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay)
            : base(parent, direction, autoRepeatDelay, initialDelay)
        {
        }

		/// <summary>
		/// Raises the editor's MouseDown, then decides whether the press reaches the base spin
		/// handling; when it does not, the result from the editor's event is returned.
		/// </summary>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, 
												 bool adjustableArea,
												 ref UIElement captureMouseForElement)
		{
            bool rslt = false;

			EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

            if ( embeddableUIElement != null )
            {
                // Raised before the Enabled check, so editor listeners see presses even on a
                // disabled arrow.
                rslt = embeddableUIElement.RaiseMouseDownEvent( this, e, true );

                // If the button is disabled, let the event bubble up to the parent elements
                if (!this.Enabled)
				    return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

                // Only the left button can enter edit mode or reach the base handler; other
                // buttons on an enabled arrow just return the event result.
                if ( e.Button == MouseButtons.Left )
				{
					EmbeddableEditorBase editor = embeddableUIElement.Editor;
					// Edit mode is needed if the editor is idle or is editing a different embedded
					// element, for example another cell sharing the same editor.
					bool shouldEnterEditMode = false == editor.IsInEditMode || embeddableUIElement != editor.ElementBeingEdited;

					if ( shouldEnterEditMode )
						shouldEnterEditMode = embeddableUIElement.Owner.EnterEditModeOnClick( embeddableUIElement.OwnerContext );
		
					if ( shouldEnterEditMode )
					{
						editor.EnterEditMode( embeddableUIElement );

						// If EnterEditMode did not leave the editor in edit mode, the press stops
						// here and no spinning starts.
						if ( false == editor.IsInEditMode )
							return rslt;
					}
					

					// && binds before ||, so base runs when this element is the one being edited,
					// or when the owner wants editor button events even outside edit mode.
					if (editor.IsInEditMode && embeddableUIElement == editor.ElementBeingEdited ||
						null != embeddableUIElement && embeddableUIElement.Owner.AlwaysRaiseEditorButtonEvents(embeddableUIElement.OwnerContext))
				        return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
				}

                return rslt;
			}

            // Not hosted in an editor element: behaves as a plain spin arrow.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// The bitwise test also matches when the left button is down together with other buttons;
		/// base OnMouseUp runs in every case.
		/// </summary>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// Raise the MouseUp event
			if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
                EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

                if ( embeddableUIElement != null )
				    embeddableUIElement.RaiseMouseUpEvent( this, e, true );

			}

			return base.OnMouseUp (e);
		}

		/// <summary>
		/// The editor's DoubleClick is raised before the base handling runs.
		/// </summary>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

			// Raise the DoubleClick event
			if ( embeddableUIElement != null )
				embeddableUIElement.RaiseDoubleClickEvent( this, true );

			base.OnDoubleClick (adjustableArea);
		}

        /// <summary>
        /// Called when this element gains focus
        /// </summary>
        /// <param name="controlElement">Reference to the control element that contains this element (passed in from ControlUIElementBase.OnGotFocus)</param>
        protected override void OnControlFocus(ref ControlUIElementBase controlElement)
        {
            // don't do anything here. just override to avoid focus rects getting drawn
        }

		/// <summary>
		/// Finds the nearest EmbeddableUIElementBase ancestor and climbs to its highest-level
		/// embeddable element, so nested editors report to the outermost one; null when there is no
		/// such ancestor.
		/// </summary>
		private EmbeddableUIElementBase HighestEditorElement
		{
			get
			{
				EmbeddableUIElementBase element = this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				if ( element != null )
					element = element.HighestLevelEmbeddableElement;

				return element;
			}
		}

		/// <summary>
		/// Display style as the owner reports it for the editor context, Standard when not hosted;
		/// unlike InitAppearance this does not take the button style into account.
		/// </summary>
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

				if ( embeddableUIElement == null )
					return EmbeddableElementDisplayStyle.Standard;

				return embeddableUIElement.Owner.GetDisplayStyle( embeddableUIElement.OwnerContext );
			}
		}

		/// <summary>
		/// Whether the hosting editor should be drawn in its active state; the null case is left to
		/// Utilities.DrawAsActive.
		/// </summary>
		internal bool ShouldDrawActiveBorders
		{
			get
			{
				return Utilities.DrawAsActive( this.HighestEditorElement );
			}
		}

		/// <summary>
		/// Non-standard styles skip OS theme drawing, so their look comes only from InitAppearance
		/// and DrawBorders.
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
 
			// if the appearance is not Standard then don't 
			// draw the theme.
			//
			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			return base.DrawTheme (ref drawParams);
		}

		/// <summary>
		/// Resolves the arrow's appearance by the per-button display style. Every property a branch
		/// sets has its bit cleared in requestedPropFlags, so the caller, and base where it is
		/// called, see only what is still requested. Only the Office2000 and default cases go on to
		/// call base.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

			if ( embeddableUIElement == null )
			{
				base.InitAppearance (ref appearance, ref requestedPropFlags); 
				return;
			}

			// Used only by the Office2013 case to tell whether the whole spin element is hovered;
			// may be null.
			SpinButtonUIElement parent = this.parentElement as SpinButtonUIElement;

            UIElementButtonStyle buttonType = this.GetButtonStyle();

			EmbeddableElementDisplayStyle style = Utilities.GetButtonDisplayStyle( embeddableUIElement, buttonType );

			// For any custom style, an unset themed alpha that is still requested becomes
			// Transparent, so a theme layer cannot cover the custom colors.
			if ( style != EmbeddableElementDisplayStyle.Standard &&
				 0 != ( requestedPropFlags & AppearancePropFlags.ThemedElementAlpha ) &&
				 !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
			{
				appearance.ThemedElementAlpha = Alpha.Transparent;
				requestedPropFlags &= ~AppearancePropFlags.ThemedElementAlpha;
			}

			MicrosoftColorTable colorTable;
			bool         active;

			switch( style )
			{
				// OfficeXP: flat back color that changes only when the editor draws as active;
				// this case returns without calling base.
				case EmbeddableElementDisplayStyle.OfficeXP:
					appearance.BackGradientStyle = GradientStyle.None;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

					// True only when pressed (state button down, or mouse down and over); hovering
					// without a press gives false and picks HighlightMouseOver below.
					bool mouseOverOrDown = this.IsStateButtonDown || this.IsMouseDownAndOver;

					if ( Utilities.DrawAsActive( embeddableUIElement ) )
					{
						if ( !mouseOverOrDown )
							appearance.BackColor = XPItemColor.HighlightMouseOver;
						else
							appearance.BackColor = XPItemColor.HighlightMouseDown;

						requestedPropFlags &= ~AppearancePropFlags.BackColor;

						// Pressed highlight text color applies only when no XP theme is active and
						// the hosting Ultra control does not resolve to OS themes; otherwise
						// ForeColor stays requested.
						if ( mouseOverOrDown && false == XPThemes.IsThemeActive )
						{
							Infragistics.Win.UltraControlBase control = this.Control as UltraControlBase;
							if (control != null && control.UseOsThemesResolved == false)
							{
								appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
								requestedPropFlags &= ~AppearancePropFlags.ForeColor;
							}
							
						}
					}

					return;
				// Office2003 and VisualStudio2005 share one code path and differ only in the color
				// table.
				case EmbeddableElementDisplayStyle.Office2003:
				case EmbeddableElementDisplayStyle.VisualStudio2005:
					if (style == EmbeddableElementDisplayStyle.Office2003)
						colorTable = Office2003ColorTable.Colors;
					else
						colorTable = VisualStudio2005ColorTable.Colors;
					// Unlike the other cases, this one sets the gradient style and back colors
					// even if the caller did not request them.
					appearance.BackGradientStyle = GradientStyle.Vertical;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

					if (this.IsStateButtonDown || this.IsMouseDownAndOver)
						active = true;
					else
						active = false;

					// Active and not pressed: light-to-dark gradient; pressed: the mouse-down pair
					// with dark first; not active: the toolbar gradient.
					if ( Utilities.DrawAsActive( embeddableUIElement, buttonType ) )
					{
						if ( !active )
						{
							appearance.BackColor	= colorTable.HighlightNotPressedGradientLight;
							appearance.BackColor2   = colorTable.HighlightNotPressedGradientDark;
						}
						else
						{
							appearance.BackColor	= colorTable.HighlightMouseDownGradientDark;
							appearance.BackColor2   = colorTable.HighlightMouseDownGradientLight;
						}

						requestedPropFlags &= ~AppearancePropFlags.BackColor;
						requestedPropFlags &= ~AppearancePropFlags.BackColor2;
						requestedPropFlags &= ~AppearancePropFlags.BackColor;
					}
					else
					{
						appearance.BackColor	= colorTable.ToolbarGradientLight;
						appearance.BackColor2   = colorTable.ToolbarGradientDark; 

						requestedPropFlags &= ~AppearancePropFlags.BackColor;
						requestedPropFlags &= ~AppearancePropFlags.BackColor2;
						requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
					}
					return;


				// Office2007: each property is set only if still requested. Precedence is pressed,
				// then focused or hot, then active, then idle.
				case EmbeddableElementDisplayStyle.Office2007:
					{
						active = Utilities.DrawAsActive( embeddableUIElement, buttonType );

						bool pressed = this.IsStateButtonDown || this.IsMouseDownAndOver;

						// Focus counts only while the editor element is in edit mode and the
						// owner's control contains focus; otherwise hasFocus is false.
						Control embeddableUIElementControl = embeddableUIElement.IsInEditMode 
							? embeddableUIElement.Owner.GetControl( embeddableUIElement.OwnerContext )
							: null;
					
						bool hasFocus = null != embeddableUIElementControl && 
							embeddableUIElementControl.ContainsFocus;

						bool hot = this.IsMouseOver;

						ScrollButton direction = this.Direction;
						// Treated as vertical unless the parent is a SpinButtonUIElement with
						// horizontal resolved orientation.
						bool vertical = this.parentElement is SpinButtonUIElement
							? ( (SpinButtonUIElement)this.parentElement ).OrientationResolved == Orientation.Vertical
							: true;

						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor) )
						{
							if (pressed)
								appearance.BackColor = Office2007ColorTable.Colors.EditorButtonPressedGradientDark;
							else if (hasFocus || hot)
								appearance.BackColor = Office2007ColorTable.Colors.EditorButtonActiveGradientDark;
							else if (active)
							{
								// Active vertical arrows mirror each other: Up takes the spin-up
								// light color here and the dark one as BackColor2, Down takes the
								// spin-down dark color here and the light one as BackColor2.
								if (vertical)
								{
									switch (direction)
									{
										case ScrollButton.Up:
											appearance.BackColor = Office2007ColorTable.Colors.EditorSpinUpButtonGradientLight;
											break;
										case ScrollButton.Down:
											appearance.BackColor = Office2007ColorTable.Colors.EditorSpinDownButtonGradientDark;
											break;
									}
								}
								else
								{
									appearance.BackColor = Office2007ColorTable.Colors.EditorButtonGradientDark;
								}
							}
							else
								appearance.BackColor = Office2007ColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						// Idle arrows get no second color: color stays Empty and BackColor2
						// remains requested for the caller.
						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor2) )
						{
							Color color = Color.Empty;

							if (pressed)
								color = Office2007ColorTable.Colors.EditorButtonPressedGradientLight;
							else if (hasFocus || hot)
								color = Office2007ColorTable.Colors.EditorButtonActiveGradientLight;
							else if (active)
							{
								if (vertical)
								{
									switch (direction)
									{
										case ScrollButton.Up:
											color = Office2007ColorTable.Colors.EditorSpinUpButtonGradientDark;
											break;
										case ScrollButton.Down:
											color = Office2007ColorTable.Colors.EditorSpinDownButtonGradientLight;
											break;
                                        default: break;
									}
								}
								else
								{
									color = Office2007ColorTable.Colors.EditorButtonGradientLight;
								}
							}

							if ( !color.IsEmpty )
							{
								appearance.BackColor2 = color;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						if ( 0 != ( requestedPropFlags & AppearancePropFlags.BackGradientStyle ) )
						{
							// Default marks "no choice"; for an idle arrow the flag stays set.
							GradientStyle gradientStyle = GradientStyle.Default;

							// Pressed, focused or hovered use a glass gradient; active ones use a
							// vertical gradient when stacked vertically and glass when side by
							// side.
							if ( pressed || hasFocus || hot )
								gradientStyle = GradientStyle.GlassTop50Bright;
							else if (active)
							{
								if ( vertical )
									gradientStyle = GradientStyle.Vertical;
								else
									gradientStyle = GradientStyle.GlassTop50Bright;
							}

							if ( GradientStyle.Default != gradientStyle )
							{
								appearance.BackGradientStyle = gradientStyle;
								requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
							}
						}

						if ((requestedPropFlags & AppearancePropFlags.BackColorDisabled) != 0)
						{
							appearance.BackColorDisabled = Office2007ColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;								
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.ForeColor) )
						{
							// Any non-idle state gives the active arrow color; only a fully idle
							// arrow uses the plain arrow color.
							if (pressed || active || hot || hasFocus)
								appearance.ForeColor = Office2007ColorTable.Colors.EditorSpinButtonActiveArrow;
							else
								appearance.ForeColor = Office2007ColorTable.Colors.EditorSpinButtonArrow;
							
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ((requestedPropFlags & AppearancePropFlags.ForeColorDisabled) != 0)
						{
							appearance.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;								
						}

						// Outer border: pressed, then focused or hot, then active editor border;
						// idle arrows get a transparent border.
						if (0 != (requestedPropFlags & AppearancePropFlags.BorderColor))
						{
							Color color = Color.Empty;

							if (pressed)
								color = Office2007ColorTable.Colors.EditorButtonPressedBorder;
							else if (hasFocus || hot)
								color = Office2007ColorTable.Colors.EditorButtonActiveBorder;
							else if (active)
								color = Office2007ColorTable.Colors.EditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}

						// Inner border shows only when pressed, focused or hot; an arrow that is
						// merely active gets Transparent here.
						if (0 != (requestedPropFlags & AppearancePropFlags.BorderColor2))
						{
							Color color = Color.Empty;

							if (pressed)
								color = Office2007ColorTable.Colors.EditorButtonPressedBorderInner;
							else if (hasFocus || hot)
								color = Office2007ColorTable.Colors.EditorButtonActiveBorderInner;
							else
								color = Color.Transparent;

							appearance.BorderColor2 = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor2;
						}	
					}
					return;

				// Vista delegates to the shared button resolver, passing whether this arrow is
				// anything other than a push button along with its mouse states.
				case EmbeddableElementDisplayStyle.WindowsVista:
					ButtonUIElementBase.ResolveWindowsVistaButtonAppearance( ref appearance, ref requestedPropFlags, this.Enabled, 
						IsMouseDown, UIElementButtonType.PushButton != this.ButtonType, IsStateButtonDown, IsMouseOver );
					return;

				// ScenicRibbon follows the Office2007 precedence but ignores direction and
				// orientation. It uses one glass-bottom gradient for all non-idle states and
				// forces a transparent border while disabled.
				case EmbeddableElementDisplayStyle.ScenicRibbon:
					{
						active = Utilities.DrawAsActive( embeddableUIElement, buttonType );

						bool pressed = IsStateButtonDown || IsMouseDownAndOver;

						Control embeddableUIElementControl = embeddableUIElement.IsInEditMode 
							? embeddableUIElement.Owner.GetControl( embeddableUIElement.OwnerContext )
							: null;
					
						bool hasFocus = null != embeddableUIElementControl && 
							embeddableUIElementControl.ContainsFocus;

						bool hot = this.IsMouseOver;

						ScrollButton direction = this.Direction;

						// Back color precedence: pressed, then focused or hot, then the hot-track
						// editor color when active, else the editor back color.
						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor) )
						{
							if (pressed)
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientDark;
							else if (hasFocus || hot)
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientDark;
							else if (active)
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
							else
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor2) )
						{
							Color color = Color.Empty;

							if (pressed)
								color = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientLight;
							else if (hasFocus || hot)
								color = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientLight;
							else if (active)
								color = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

							if ( !color.IsEmpty )
							{
								appearance.BackColor2 = color;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						if ( 0 != ( requestedPropFlags & AppearancePropFlags.BackGradientStyle ) )
						{
							GradientStyle gradientStyle = GradientStyle.Default;

							if (pressed || active || hasFocus || hot)
								gradientStyle = GradientStyle.GlassBottom50Bright;

							if ( GradientStyle.Default != gradientStyle )
							{
								appearance.BackGradientStyle = gradientStyle;
								requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
							}
						}

						if ((requestedPropFlags & AppearancePropFlags.BackColorDisabled) != 0)
						{
							appearance.BackColorDisabled = ScenicRibbonColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;								
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.ForeColor) )
						{
							appearance.ForeColor = ScenicRibbonColorTable.Colors.EditorForeColor;
							
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ((requestedPropFlags & AppearancePropFlags.ForeColorDisabled) != 0)
						{
							appearance.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;								
						}

						if (0 != (requestedPropFlags & AppearancePropFlags.BorderColor))
						{
							Color color = Color.Empty;

							if ( !this.Enabled )
								color = Color.Transparent;
							else if (pressed)
								color = ScenicRibbonColorTable.Colors.EditorButtonPressedBorder;
							else if (hasFocus || hot)
								color = ScenicRibbonColorTable.Colors.EditorButtonActiveBorder;
							else if (active)
								color = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}
					}
					return;

				// Office2010 mirrors the ScenicRibbon logic with its own color table and a
				// vertical gradient for every non-idle state.
				case EmbeddableElementDisplayStyle.Office2010:
					{
						active = Utilities.DrawAsActive( embeddableUIElement, buttonType );

						bool pressed = IsStateButtonDown || IsMouseDownAndOver;

						Control embeddableUIElementControl = embeddableUIElement.IsInEditMode 
							? embeddableUIElement.Owner.GetControl( embeddableUIElement.OwnerContext )
							: null;
					
						bool hasFocus = null != embeddableUIElementControl && 
							embeddableUIElementControl.ContainsFocus;

						bool hot = this.IsMouseOver;

						ScrollButton direction = this.Direction;

						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor) )
						{
							if (pressed)
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonPressedGradientDark;
							else if (hasFocus || hot)
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonActiveGradientDark;
							else if (active)
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
							else
								appearance.BackColor = Office2010ColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor2) )
						{
							Color color = Color.Empty;

							if (pressed)
								color = Office2010ColorTable.Colors.EditorButtonPressedGradientLight;
							else if (hasFocus || hot)
								color = Office2010ColorTable.Colors.EditorButtonActiveGradientLight;
							else if (active)
								color = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

							if ( !color.IsEmpty )
							{
								appearance.BackColor2 = color;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						if ( 0 != ( requestedPropFlags & AppearancePropFlags.BackGradientStyle ) )
						{
							GradientStyle gradientStyle = GradientStyle.Default;

							if (pressed || active || hasFocus || hot)
								gradientStyle = GradientStyle.Vertical;

							if ( GradientStyle.Default != gradientStyle )
							{
								appearance.BackGradientStyle = gradientStyle;
								requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
							}
						}

						if ((requestedPropFlags & AppearancePropFlags.BackColorDisabled) != 0)
						{
							appearance.BackColorDisabled = Office2010ColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;								
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.ForeColor) )
						{
							appearance.ForeColor = Office2010ColorTable.Colors.EditorForeColor;
							
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ((requestedPropFlags & AppearancePropFlags.ForeColorDisabled) != 0)
						{
							appearance.ForeColorDisabled = Office2010ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;								
						}

						if (0 != (requestedPropFlags & AppearancePropFlags.BorderColor))
						{
							Color color = Color.Empty;

							if ( !this.Enabled )
								color = Color.Transparent;
							else if (pressed)
								color = Office2010ColorTable.Colors.EditorButtonPressedBorder;
							else if (hasFocus || hot)
								color = Office2010ColorTable.Colors.EditorButtonActiveBorder;
							else if (active)
								color = Office2010ColorTable.Colors.EditorButtonHotTrackEditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}
					}
					return;

				// Office2013 is flat: no second back color, gradient forced to None, and focus is
				// not considered.
				case EmbeddableElementDisplayStyle.Office2013:
					{
						active = Utilities.DrawAsActive( embeddableUIElement, buttonType );

						bool pressed = IsStateButtonDown || IsMouseDownAndOver;

						bool hot = this.IsMouseOver;

						// Hover over the parent spin element, which holds both arrows, so hovering
						// either arrow counts for both.
						bool spinHot = null != parent && parent.IsMouseOver;

						if ( 0 != (requestedPropFlags & AppearancePropFlags.BackColor) )
						{
							// Back color reacts only to this arrow being pressed or hovered, not
							// to focus or the active state.
							if (pressed)
								appearance.BackColor = Office2013ColorTable.Colors.EditorButtonPressedGradientDark;
							else if (hot)
								appearance.BackColor = Office2013ColorTable.Colors.EditorButtonActiveGradientDark;
							else
								appearance.BackColor = Office2013ColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != ( requestedPropFlags & AppearancePropFlags.BackGradientStyle ) )
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ((requestedPropFlags & AppearancePropFlags.BackColorDisabled) != 0)
						{
							appearance.BackColorDisabled = Office2013ColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
						}

						if ( 0 != (requestedPropFlags & AppearancePropFlags.ForeColor) )
						{
							appearance.ForeColor = Office2013ColorTable.Colors.EditorForeColor;

							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ((requestedPropFlags & AppearancePropFlags.ForeColorDisabled) != 0)
						{
							appearance.ForeColorDisabled = Office2013ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
						}

						// Border order: disabled gives Transparent, then pressed, then spin
						// element hovered, then active editor, else Transparent.
						if (0 != (requestedPropFlags & AppearancePropFlags.BorderColor))
						{
							Color color = Color.Empty;

							if ( !this.Enabled )
								color = Color.Transparent;
							else if (pressed)
								color = Office2013ColorTable.Colors.EditorButtonPressedBorder;
							else if (spinHot)
								color = Office2013ColorTable.Colors.EditorButtonActiveBorder;
							else if (active)
								color = Office2013ColorTable.Colors.EditorButtonHotTrackEditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}
					}
					return;

				// Office2000, Standard and any other style let the owner resolve Button-area
				// appearance, using the editor's hot-tracking state, and then call base.
				case EmbeddableElementDisplayStyle.Office2000:
				default:
					embeddableUIElement.Owner.ResolveAppearance( embeddableUIElement.OwnerContext, 
						ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Button, embeddableUIElement.IsHotTracking );
					break;	
			}

			// call base
			//
			base.InitAppearance (ref appearance, ref requestedPropFlags);

		}

		/// <summary>
		/// Draws borders by display style, but only under an EditorButtonSpinButtonUIElement
		/// parent; with any other parent nothing is drawn, not even the base border.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			EditorButtonSpinButtonUIElement buttonelement = this.parentElement as EditorButtonSpinButtonUIElement;

			if ( null == buttonelement )
				return;

			EmbeddableUIElementBase embeddableUIElement = this.HighestEditorElement;

			// if there is no embeddableUIElement then use the default
			//
			if ( embeddableUIElement != null )
			{
				// Determine which button we are drawing the border for
				//
				SpinEditorButton currentButton = buttonelement.Button;
				// Set when the spin button belongs to the editor's left-side buttons; it then puts
				// the side border on the right instead of the left.
				bool lastButton = false;
					
				if ( currentButton != null && 
						currentButton.Editor is EmbeddableEditorButtonBase )
				{
					EmbeddableEditorButtonBase editorButton = (EmbeddableEditorButtonBase)currentButton.Editor;

					if ( editorButton.HasButtonsLeft && editorButton.ButtonsLeft.Contains(currentButton) )
						lastButton = true;
				}

                // Style comes from the parent's button directly, not from GetButtonStyle.
                UIElementButtonStyle buttonStyle = buttonelement.Button.GetButtonStyleHelper(buttonelement);

                EmbeddableElementDisplayStyle displayStyle = Utilities.GetButtonDisplayStyle( embeddableUIElement, buttonStyle );

				// Handle horizontal spin buttons
				//
				if (buttonelement.OrientationResolved == Orientation.Horizontal)
				{
                    Utilities.DrawButtonBorders(ref drawParams, embeddableUIElement, lastButton);

					return;
				}

				// look for custom styles
				//
				if ( displayStyle != EmbeddableElementDisplayStyle.Standard )
				{
					bool drawAsActive = Utilities.DrawAsActive( embeddableUIElement, buttonStyle );

					if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
						 EmbeddableElementDisplayStyle.Office2003 == displayStyle ||						 		
						 EmbeddableElementDisplayStyle.Office2007 == displayStyle ||
                         EmbeddableElementDisplayStyle.ScenicRibbon == displayStyle ||
                         EmbeddableElementDisplayStyle.Office2010 == displayStyle ||
                         EmbeddableElementDisplayStyle.Office2013 == displayStyle )
					{
						// Office2013 also draws when the spin element is hovered, matching the
						// spinHot border color in InitAppearance.
						if ( drawAsActive || ( EmbeddableElementDisplayStyle.Office2013 == displayStyle && buttonelement.IsMouseOver ) )
						{
							// Example: a left-side button's Up arrow gets Right | Bottom; a
							// right-side Down arrow gets Left | Top.
							Border3DSide borderSide = lastButton ? Border3DSide.Right : Border3DSide.Left;

							borderSide = borderSide |
								(ScrollButton.Up == this.Direction ? Border3DSide.Bottom : Border3DSide.Top );

							drawParams.DrawBorders(UIElementBorderStyle.Solid, borderSide );	
						}

						// Returns even when inactive, so these styles show no border at all when
						// not drawn as active.
						return;
					}
					else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
					{
						// Render raised borders.
						// 
						if ( drawAsActive )
						{
							Pen highlight = drawParams.GetPen( DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight );
							Pen ctlColor  = drawParams.GetPen( DrawCache.PenType.Control, SystemColors.Control );
							Pen ctlDark   = drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark );

							Graphics graphics   = drawParams.Graphics;
							Rectangle dRect     = drawParams.ElementDrawingRect;

							// Pressed arrows get a sunken bevel (dark top, light bottom and
							// right); otherwise a raised bevel (light top and inner left, dark
							// bottom and right). Both draw the control-colored outer left line.
							if ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
							{
								graphics.DrawLine(ctlDark,  dRect.Left, dRect.Top, dRect.Right - 1, dRect.Top);
								graphics.DrawLine(highlight, dRect.Left, dRect.Bottom - 1, dRect.Right - 1, dRect.Bottom - 1);
								graphics.DrawLine(ctlColor, dRect.Left, dRect.Top, dRect.Left, dRect.Bottom - 1);
								graphics.DrawLine(ctlDark,  dRect.Left + 1, dRect.Top, dRect.Left + 1, dRect.Bottom - 2);
								graphics.DrawLine(highlight, dRect.Right - 1, dRect.Top, dRect.Right - 1, dRect.Bottom - 1);
							}
							else
							{
								graphics.DrawLine(highlight, dRect.Left, dRect.Top, dRect.Right - 1, dRect.Top);
								graphics.DrawLine(ctlDark,  dRect.Left, dRect.Bottom - 1, dRect.Right - 1, dRect.Bottom - 1);
								graphics.DrawLine(ctlColor, dRect.Left, dRect.Top, dRect.Left, dRect.Bottom - 1);
								graphics.DrawLine(highlight, dRect.Left + 1, dRect.Top, dRect.Left + 1, dRect.Bottom - 2);
								graphics.DrawLine(ctlDark,  dRect.Right - 1, dRect.Top, dRect.Right - 1, dRect.Bottom - 1);
							}
						}

						// An inactive Office2000 arrow draws no border, and base is not called.
						return;
					}
				}
			}

			// if all else fails, then call the base class's draw borders
			//
			base.DrawBorders (ref drawParams);
		}

		/// <summary>
		/// True for the styles whose InitAppearance branch reads the mouse state, so hover changes
		/// repaint the arrow; other styles keep the base answer.
		/// </summary>
		protected override bool IsButtonStyleMouseActive 
		{
			get
			{
				EmbeddableUIElementBase highestEmbeddableUIElement = this.HighestEditorElement;

				if ( null != highestEmbeddableUIElement )
				{
                    UIElementButtonStyle buttonStyle = this.GetButtonStyle();
					EmbeddableElementDisplayStyle currentStyle = Utilities.GetButtonDisplayStyle( highestEmbeddableUIElement, buttonStyle );
					switch ( currentStyle )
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
	}

    /// <summary>
    /// Concrete spin arrow whose parent is the editor button's spin element, as both constructors
    /// require.
    /// </summary>
    public class EditorButtonSpinScrollButtonUIElement : EditorButtonSpinScrollButtonUIElementBase
	{
        public EditorButtonSpinScrollButtonUIElement(EditorButtonSpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
            : base(parent, direction, autoRepeatDelay, initialDelay, buttonType)
        {
        }

        public EditorButtonSpinScrollButtonUIElement(EditorButtonSpinButtonUIElement parent, ScrollButton direction, int autoRepeatDelay, int initialDelay)
            : base(parent, direction, autoRepeatDelay, initialDelay)
        {
        }

		/// <summary>
		/// The editor button resolves its own appearance first, using this arrow's state, UI role
		/// and component role. The base display-style logic then runs with whatever flags are still
		/// requested.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			EditorButtonSpinButtonUIElement buttonelement = this.parentElement as EditorButtonSpinButtonUIElement;

			if ( buttonelement != null && 
					buttonelement.ButtonResolved != null )
			{
				buttonelement.ButtonResolved.ResolveAppearance( this.ButtonState, ref appearance, ref requestedPropFlags, 
					this.UIRole, this.GetComponentRole());
			}

			// call base
			//
			base.InitAppearance (ref appearance, ref requestedPropFlags);
		}

        /// <summary>
        /// Precondition: the parent is an EditorButtonSpinButtonUIElement with a non-null Button,
        /// because the cast result and Button are used directly.
        /// </summary>
        protected override UIElementButtonStyle GetButtonStyle()
        {
            EditorButtonSpinButtonUIElement buttonelement = this.parentElement as EditorButtonSpinButtonUIElement;
            return buttonelement.Button.GetButtonStyleHelper(buttonelement);
        }
	}
}
