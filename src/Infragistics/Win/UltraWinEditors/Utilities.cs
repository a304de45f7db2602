using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Utilities class.
    /// </summary>
    internal class Utilities
    {
		#region ResolveShowInkButton
		/// <summary>
		/// Returns false when there is no ink provider or it is hidden. Default is resolved first
		/// from the owner, then from the provider. If both still give Default, it counts as Always.
		/// </summary>
		internal static bool ResolveShowInkButton(ShowInkButton showInkButton, IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			if (inkProvider == null || inkProvider.IsVisible == false)
				return false;

			if (showInkButton == ShowInkButton.Default)
				showInkButton = owner.GetShowInkButton(ownerContext);

			if (showInkButton == ShowInkButton.Default)
				showInkButton = inkProvider.ShowInkButton;

			bool showInkButtonResolved = false;

			switch (showInkButton)
			{
				case ShowInkButton.Default:
				case ShowInkButton.Always:

					showInkButtonResolved = true;
					break;
				case ShowInkButton.WhenInkAvailable:

					showInkButtonResolved = inkProvider.IsInkRecognitionAvailable;

					break;
				case ShowInkButton.Never:

					showInkButtonResolved = false;
					break;
			}
			return showInkButtonResolved;
		} 
		#endregion //ResolveShowInkButton

		#region Constructor
		private Utilities()
        {
        }
        #endregion Constructor

        #region CalculateButtonRect
        /// <summary>
        /// This method is used by the UltraWinEditors elements and it is 
        /// used to trim out the rectangle that the will be used by the buttons.
        /// </summary>
        /// <param name="workRect">The total rectangle of the editor element</param>
        /// <param name="alignLeft">Align left flag (true = align left, false = align right)</param>
        /// <param name="buttonWidth">The width of the button that needs to be cut out from the client rectangle.</param>
        /// <returns>The rectangle where the button will be drawn.</returns>
        /// <summary>
        /// The weak reference's target (null once collected); see Infragistics.Win.Utilities.
        /// </summary>
        internal static object GetWeakReferenceTarget(System.WeakReference weakRef)
        {
            return Infragistics.Win.Utilities.GetWeakReferenceTarget(weakRef);
        }

        internal static Rectangle CalculateButtonRect(ref Rectangle workRect,
            bool alignLeft,
            int buttonWidth)
        {
            Rectangle buttonRect = Rectangle.Empty;

            int left;
            if (alignLeft)
                left = workRect.Left;
            else
                left = workRect.Right - buttonWidth;

            buttonRect = new Rectangle(left, workRect.Top, buttonWidth, workRect.Height);
            workRect.Width = workRect.Width - buttonWidth;

            // When aligned left, X also moves so the remaining area starts after the button.
            if (alignLeft)
                workRect.X = workRect.X + buttonWidth;

            return buttonRect;
        } 
        #endregion CalculateButtonRect

		#region GetBorderOffset

		// Returns the border offset for the display style so the editors can use
		// it without having to draw the borders.
		// 
		internal static int GetBorderOffset(EmbeddableElementDisplayStyle displayStyle)
		{
			int borderOffset = 0;

			switch (displayStyle)
			{
				case EmbeddableElementDisplayStyle.Office2007:
					borderOffset = 2;
					break;
				case EmbeddableElementDisplayStyle.Office2003:
				case EmbeddableElementDisplayStyle.Office2010:
				case EmbeddableElementDisplayStyle.Office2013:
				case EmbeddableElementDisplayStyle.VisualStudio2005:
				case EmbeddableElementDisplayStyle.WindowsVista:
					borderOffset = 1;
					break;
				case EmbeddableElementDisplayStyle.Standard:
					break;
                // ScenicRibbon theme
                //
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                    borderOffset = 0;
                    break;
			}

			return borderOffset;
		}
		#endregion // GetBorderOffset

		internal static EmbeddableElementDisplayStyle GetButtonDisplayStyle(EmbeddableUIElementBase editorElement)
		{
			return Utilities.GetButtonDisplayStyle( editorElement, UIElementButtonStyle.Default );
		}

		#region GetButtonDisplayStyle

		/// <summary>
		/// A non-Standard owner display style always wins. Only under Standard is the button style
		/// mapped to a display style, and unmapped styles stay Standard.
		/// </summary>
		internal static EmbeddableElementDisplayStyle GetButtonDisplayStyle(EmbeddableUIElementBase editorElement, UIElementButtonStyle buttonStyle)
		{
			EmbeddableElementDisplayStyle displayStyle = editorElement.Owner.GetDisplayStyle(
				editorElement.OwnerContext);

			// If the display style is Standard, then use the one specified directly on the UIElement.
			//
			if (EmbeddableElementDisplayStyle.Standard == displayStyle)
			{
				// A Default button style is first resolved through the owner.
				if (buttonStyle == UIElementButtonStyle.Default)
					editorElement.Owner.GetButtonStyle(editorElement.OwnerContext, out buttonStyle);

				switch ( buttonStyle )
				{
					case UIElementButtonStyle.Office2003Button:
						displayStyle = EmbeddableElementDisplayStyle.Office2003;
						break;
					case UIElementButtonStyle.VisualStudio2005Button:
						displayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
						break;
					case UIElementButtonStyle.Office2007RibbonButton:
					case UIElementButtonStyle.Office2007RibbonQATButton:
						displayStyle = EmbeddableElementDisplayStyle.Office2007;
						break;
					case UIElementButtonStyle.WindowsVistaButton:
					case UIElementButtonStyle.WindowsVistaRibbonApplicationButton:
						displayStyle = EmbeddableElementDisplayStyle.WindowsVista;
						break;
					case UIElementButtonStyle.ScenicRibbonButton:
					case UIElementButtonStyle.ScenicRibbonForwardButton:
						displayStyle = EmbeddableElementDisplayStyle.ScenicRibbon;
						break;
					case UIElementButtonStyle.Office2010Button:
					case UIElementButtonStyle.Office2010RibbonBottomButton:
						displayStyle = EmbeddableElementDisplayStyle.Office2010;
						break;
					case UIElementButtonStyle.Office2013Button:
					case UIElementButtonStyle.Office2013RibbonCaptionButton:
						displayStyle = EmbeddableElementDisplayStyle.Office2013;
						break;
					default:
						displayStyle = EmbeddableElementDisplayStyle.Standard;
						break;
				}
			}

			return displayStyle;
		}
		#endregion GetButtonDisplayStyle

        #region CalculateClientRect
        /// <summary>
		/// This method is used by the Infragistics UI Elements and it is 
		/// used to trim out the rectangle that the will be used by the buttons or the drop down list.
		/// </summary>
		/// <param name="displayStyle">The editor's GetDisplayStyle (Standard, Office2007 or Office2003)</param>
		/// <param name="element">The element on which the embeddable element is drop down resides</param>
        /// <returns>The rectangle that is inside the parent borders.</returns>
        internal static Rectangle CalculateClientRect(EmbeddableElementDisplayStyle displayStyle,
			UIElement element)
        {
            // Office2007 insets by 2 and every other non-Standard style by 1, matching
            // GetBorderOffset except ScenicRibbon, which is 0 there. Standard uses the element's
            // own border.
            switch (displayStyle)
            {
                case EmbeddableElementDisplayStyle.Office2007:
                    return Rectangle.Inflate(element.Rect, -2, -2);
                case EmbeddableElementDisplayStyle.Standard:
                    break;
				case EmbeddableElementDisplayStyle.Office2003:
				case EmbeddableElementDisplayStyle.Office2010:
				case EmbeddableElementDisplayStyle.Office2013:
				case EmbeddableElementDisplayStyle.VisualStudio2005:
                case EmbeddableElementDisplayStyle.WindowsVista:
				case EmbeddableElementDisplayStyle.ScenicRibbon:
				default:
                    return Rectangle.Inflate(element.Rect, -1, -1);
            }

            return element.RectInsideBorders;
        }
        #endregion CalculateClientRect

        #region DrawAsActive
        internal static bool DrawAsActive(EmbeddableUIElementBase highestEditorElement)
        {
            return Utilities.DrawAsActive( highestEditorElement, UIElementButtonStyle.Default );
        }

        /// <summary>
        /// Returns false for a null element. A definite True or False from the owner wins for
        /// non-Standard styles. Otherwise the element is active when it is focusable and in edit
        /// mode, or when it is hot-tracked.
        /// </summary>
        internal static bool DrawAsActive(EmbeddableUIElementBase highestEditorElement, UIElementButtonStyle buttonStyle)
		{
			if (null == highestEditorElement)
				return false;

			EmbeddableElementDisplayStyle displayStyle =
				Utilities.GetButtonDisplayStyle(highestEditorElement, buttonStyle);

			// For non-standard styles, ask the owner whether the element is active.
			// For the Standard style the explicitly set state is honored below.
			//
			if (EmbeddableElementDisplayStyle.Standard != displayStyle)
			{
				DefaultableBoolean drawAsActive = highestEditorElement.Owner.DrawAsActive(highestEditorElement.OwnerContext);

				if (DefaultableBoolean.True == drawAsActive)
					return true;
				else if (DefaultableBoolean.False == drawAsActive)
					return false;
			}

			// If the editor has focus then use the hot-track look
			if (highestEditorElement.Editor.CanFocus && highestEditorElement.IsInEditMode)
				return true;
					
			// If the mouse is hovering over the editor then
			// draw the text field as hottracked
			return highestEditorElement.IsHotTracking;
		} 
        #endregion DrawAsActive

		#region DrawButtonBorders
        /// <summary>
        /// Themed styles draw their own borders and return early; only Standard or a null editor
        /// element uses the default button border drawing.
        /// </summary>
        internal static void DrawButtonBorders( ref UIElementDrawParams drawParams, EmbeddableUIElementBase editorElement, bool alignLeft )
		{
			ButtonUIElementBase buttonElement = drawParams.Element as ButtonUIElementBase;
			if (null == buttonElement)
				return;

            UIElementButtonStyle buttonStyle = buttonElement.ButtonStyle;

			#region Check if themed

			if (null != editorElement)
			{
				EmbeddableElementDisplayStyle displayStyle =
                    Utilities.GetButtonDisplayStyle(editorElement, buttonStyle);

                bool drawAsActive = Utilities.DrawAsActive( editorElement, buttonStyle );

				// If a theme is loaded that is differ then the default, then check to
				// see what other state properties need to be set, like drawing the borders
				if (EmbeddableElementDisplayStyle.Standard != displayStyle)
				{
					Rectangle buttonRect = drawParams.ElementDrawingRect;
					Graphics graphics = drawParams.Graphics;

					switch (displayStyle)
					{
						#region Office2007

						case EmbeddableElementDisplayStyle.Office2007:
						{
							Pen whitePen = drawParams.GetPen(DrawCache.PenType.ControlLightLight,
								SystemColors.ControlLightLight);
							Pen controlPen = drawParams.GetPen(DrawCache.PenType.Control,
								SystemColors.Control);
							Pen darkPen = drawParams.GetPen(DrawCache.PenType.ControlDark,
								SystemColors.ControlDark);

							// Both flags must be set, meaning pressed with the mouse over, for the
							// sunken look.
							if ((buttonElement.ButtonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
							{
								// Draw a sunken button
								// Left/top edge
								graphics.DrawLine(darkPen, buttonRect.Left, buttonRect.Top,
									buttonRect.Right - 1, buttonRect.Top);
								// Bottom/right edge
								graphics.DrawLine(whitePen, buttonRect.Left, buttonRect.Bottom - 1,
									buttonRect.Right - 1, buttonRect.Bottom - 1);

								// Inside Left/Top edge
								if (alignLeft)
								{
									graphics.DrawLine(controlPen, buttonRect.Right - 1, buttonRect.Top, 	// Vert controlshade
										buttonRect.Right - 1, buttonRect.Bottom - 1);

									graphics.DrawLine(darkPen, buttonRect.Right - 2, buttonRect.Top,		// Shaddow
										buttonRect.Right - 2, buttonRect.Bottom - 2);
								}
								else
								{
									graphics.DrawLine(controlPen, buttonRect.Left, buttonRect.Top,		// Vert conrolShade
										buttonRect.Left, buttonRect.Bottom - 1);
									graphics.DrawLine(darkPen, buttonRect.Left + 1, buttonRect.Top,		// Shaddow
										buttonRect.Left + 1, buttonRect.Bottom - 2);
								}
								
								// Right/Bottom edge
								graphics.DrawLine(whitePen, buttonRect.Right - 1, buttonRect.Top,		// White
									buttonRect.Right - 1, buttonRect.Bottom - 1);
							}
							else
							{
								if (drawAsActive)
								{
									// If the mouse is hovering over the button or the parent
									// is in editmode, then draw the button as 3D
									// Left/top edge
									graphics.DrawLine(whitePen, buttonRect.Left, buttonRect.Top,
										buttonRect.Right - 1, buttonRect.Top);
									// Bottom/right edge
									graphics.DrawLine(darkPen, buttonRect.Left, buttonRect.Bottom - 1,
										buttonRect.Right - 1, buttonRect.Bottom - 1);

									// Inside Left/Top edge
									if (alignLeft)
									{
										graphics.DrawLine(controlPen, buttonRect.Right - 1, buttonRect.Top, // Vert controlshade
											buttonRect.Right - 1, buttonRect.Bottom - 1);

										graphics.DrawLine(whitePen, buttonRect.Right - 2, buttonRect.Top,	// White
											buttonRect.Right - 2, buttonRect.Bottom - 2);
									}
									else
									{
										graphics.DrawLine(controlPen, buttonRect.Left, buttonRect.Top,		// Vert controlShade
											buttonRect.Left, buttonRect.Bottom - 1);
										graphics.DrawLine(whitePen, buttonRect.Left + 1, buttonRect.Top,	// White
											buttonRect.Left + 1, buttonRect.Bottom - 2);
									}

									// Right/Bottom edge
									graphics.DrawLine(darkPen, buttonRect.Right - 1, buttonRect.Top,		// DarkShadow
										buttonRect.Right - 1, buttonRect.Bottom - 1);
								}
								else
								{
									// Flat border
									Pen flatBorderPen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor);

									// Width and height are reduced by 1 because DrawRectangle
									// covers one extra pixel on the right and bottom.
									buttonRect.Width -= 1;
									buttonRect.Height -= 1;
									graphics.DrawRectangle(flatBorderPen, buttonRect);
								}
							}

							break;
						}
						#endregion Office2007

						#region VisualStudio2005 etc.
						case EmbeddableElementDisplayStyle.VisualStudio2005:
                        case EmbeddableElementDisplayStyle.WindowsVista:
                        case EmbeddableElementDisplayStyle.Office2003:
							if (false == drawAsActive)
							{
								// Flat border
								Pen flatBorderPen = drawParams.GetPen( DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor );

								buttonRect.Width -= 1;
								buttonRect.Height -= 1;
								graphics.DrawRectangle( flatBorderPen, buttonRect );
							}
							else
							{
								Color borderColor;

								if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
									borderColor = Office2003Colors.ToolBorder;
								else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorder;
								else
									borderColor = XPItemColor.HighlightBorder;

								Pen tbColorPen = drawParams.GetPen( DrawCache.PenType.Solid, borderColor );
								// Only the edge facing the text area is drawn: the right edge for
								// a left-aligned button and the left edge otherwise.
								if ( alignLeft )
								{
									graphics.DrawLine( tbColorPen, buttonRect.Right - 1, buttonRect.Top,
										buttonRect.Right - 1, buttonRect.Bottom - 1 );
								}
								else
								{
									graphics.DrawLine( tbColorPen, buttonRect.Left, buttonRect.Top,
										buttonRect.Left, buttonRect.Bottom - 1 );
								}
							}
							break;
						#endregion VisualStudio2005 etc.

                        #region ScenicRibbon etc.

                        case EmbeddableElementDisplayStyle.Office2010:
                        case EmbeddableElementDisplayStyle.Office2013:
                        case EmbeddableElementDisplayStyle.ScenicRibbon:
                        default:

                            Color buttonBorder = drawParams.AppearanceData.BorderColor;

                            // No outer border colour means no border at all, and the inner border
                            // is skipped too.
                            if ( buttonBorder.IsEmpty || buttonBorder == Color.Transparent )
                                return;

                            Border3DSide borderSide = alignLeft ? Border3DSide.Right : Border3DSide.Left;

                            // Draw left or right border only.
                            drawParams.DrawBorders( Infragistics.Win.UIElementBorderStyle.Solid, borderSide );
                                           
                            Color innerBorderColor = drawParams.AppearanceData.BorderColor2;

                            if ( innerBorderColor.IsEmpty || innerBorderColor == Color.Transparent )
                                return;

                            // The inner rectangle is shifted 1 pixel away from the outer border
                            // line and shrunk by 1, so both colours are visible.
                            Rectangle inflatedButtonRect = drawParams.Element.Rect;

                            // Calculate inner rectangle. When we use the second border color
                            // the first border color is drawn too.
                            inflatedButtonRect = new Rectangle( 
                                                    alignLeft ? inflatedButtonRect.X : inflatedButtonRect.X + 1,
                                                    inflatedButtonRect.Y + 1,
                                                    inflatedButtonRect.Width - 1,
                                                    inflatedButtonRect.Height - 1 );

                            drawParams.DrawBorders( Infragistics.Win.UIElementBorderStyle.Solid, Border3DSide.All, 
                                                    innerBorderColor, inflatedButtonRect, drawParams.Element.ClipRect );

                            break;
                        #endregion ScenicRibbon etc.
					}
					return;
				}
			}

            #endregion Check if themed

            // Default/Standard drawing
            //
            drawParams.DrawButtonBorders(buttonStyle, buttonElement.ButtonState);
		}
		#endregion DrawButtonBorders

		#region Controls and forms

		internal static bool CanAssert
		{
			get { return Infragistics.Win.Utilities.CanAssert; }
		}

		internal static Timer CreateTimer( )
		{
			return Infragistics.Win.Utilities.CreateTimer( );
		}

		internal static SolidBrush CreateSolidBrush( Color color )
		{
			return Infragistics.Win.Utilities.CreateSolidBrush( color );
		}

		internal static Control GetParent( Control control )
		{
			return Infragistics.Win.Utilities.GetParent( control );
		}

		internal static bool IsActiveControl( Control control )
		{
			return Infragistics.Win.Utilities.IsActiveControl( control );
		}

		internal static bool IsControlOnActiveForm( Control control )
		{
			return Infragistics.Win.Utilities.IsControlOnActiveForm( control );
		}

		internal static Color ResolveControlBackColor( UIRole role, ResolutionOrderInfo order, AppearanceBase appearance, Color backColorInternal )
		{
			return Infragistics.Win.Utilities.ResolveControlBackColor( role, order, appearance, backColorInternal );
		}

		#endregion Controls and forms

		#region Text

		/// <summary>
		/// Clamps a selection's start and length to the text: the start to the text's length, the
		/// length to what follows the start.
		/// </summary>
		internal static void VerifySelStartAndSelLength( string text, ref int selStart, ref int selLength )
		{
			int length = text == null ? 0 : text.Length;

			selStart = Math.Max( 0, Math.Min( selStart, length ) );
			selLength = Math.Max( 0, Math.Min( selLength, length - selStart ) );
		}

		/// <summary>
		/// Returns the text with the part at the start and of the length given replaced by the
		/// replacement (null replaces it with nothing).
		/// </summary>
		internal static string ReplaceSubString( string text, int start, int length, string replacement )
		{
			if ( text == null )
				text = string.Empty;

			VerifySelStartAndSelLength( text, ref start, ref length );

			return text.Substring( 0, start ) + replacement + text.Substring( start + length );
		}

		#endregion Text
	}
}
