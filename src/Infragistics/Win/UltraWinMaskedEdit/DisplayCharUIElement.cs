#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Runtime  = System.Runtime;

using Infragistics.Shared;

using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
#endregion // Using directives

namespace Infragistics.Win.UltraWinMaskedEdit 
{
	/// <summary>
	/// Masked edit exposed ui element for masked edit chars.
	/// </summary>
	public class DisplayCharUIElement : UIElement
	{
		private int charHeight;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DisplayCharUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="displayChar">The masked edit <see cref="DisplayCharBase"/> that this element represents</param>
		public DisplayCharUIElement(
			SectionUIElement parent,
			DisplayCharBase	 displayChar) 
			: base(parent)
		{
			// The constructor defers to Initialize so a pooled element can later be re-bound to
			// another display char without being recreated.
			this.Initialize(displayChar);
		}
		#endregion //Constructor

		#region Initialize

		internal void Initialize(
			DisplayCharBase displayChar)
		{
			// A null display char is rejected here because DisplayChar and every draw method cast
			// PrimaryContext and use it without a null check.
			if (displayChar == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_49"));

			
			this.PrimaryContext = displayChar;
		}
		#endregion //Initialize

		#region MaskedEditEmbeddableElement

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				// This walks up the element tree and yields null when the element is not hosted
				// under a masked edit embeddable element.
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
			}
		}
		#endregion //MaskedEditEmbeddableElement

		#region MaskInfo

		internal MaskInfo MaskInfo
		{
			get
			{
				// This returns null when the element has no masked edit ancestor, so callers must
				// not assume a MaskInfo exists.
				EditorWithMaskEmbeddableUIElement me = this.MaskedEditEmbeddableElement;
				if (me != null)
					return me.MaskInfo;
				return null;
			}
		}
		#endregion //MaskInfo

		#region CharHeight

		/// <summary>
		/// A value of zero or less, or one not smaller than the drawing rectangle's height, leaves
		/// the text rectangle unchanged in DrawForeground.
		/// </summary>
		internal int CharHeight
		{
			get
			{
				return this.charHeight;
			}
			set 
			{
				this.charHeight = value;
			}
		}
		#endregion // CharHeight

		#region DisplayChar

		/// <summary>
		/// Returns the corresponding DisplayChar.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get
			{
				return (DisplayCharBase)this.PrimaryContext;
			}
		}
		#endregion //DisplayChar

		#region InitAppearance

		/// <summary>
		/// This is an overridable method that gives an element a chance to set its own appearance
		/// </summary>
		/// <param name="appData"><see cref="AppearanceData"/> struct to set the appearance properties into</param>
		/// <param name="requestedProps">Flags indicating which properties are requested</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// Set ToolTip appearance.
			EditorWithMaskEmbeddableUIElement editUIElement = this.MaskedEditEmbeddableElement;

			// The tooltip appearance is applied first, so the display char's own appearance can
			// still override it.
			if (editUIElement != null 
				&& editUIElement.HighestLevelEmbeddableElement.IsToolTip)
			{
				EmbeddableEditorBase.ApplyToolTipAppearance(ref appData, 
					ref requestedProps, editUIElement);
			}

			this.DisplayChar.ResolveAppearance(ref appData, ref requestedProps, editUIElement, false);

			// The display char may not supply a fore colour, so only the fore colour is asked of
			// the embeddable element, and the flag is cleared once it has been resolved. This step
			// assumes editUIElement is not null.
			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				!appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				AppearancePropFlags requestedColor = AppearancePropFlags.ForeColor;
				editUIElement.InitAppearanceInternal(ref appData, ref requestedColor);

				// did we get the forecolor
				if ((requestedColor & AppearancePropFlags.ForeColor) != AppearancePropFlags.ForeColor)
				{
					// the fore color has been resolved, so it is no longer requested
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
		}
		#endregion //InitAppearance

		#region DrawImageBackground

		/// <summary>
		/// Overridden. Do not call base implementation so there will be no image background drawn for the area.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		#endregion //DrawImageBackground	
	
		#region DrawBackColor

		/// <summary>
		/// Draws the back color only when one has been set for the display char.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			this.DisplayChar.ResolveAppearance(ref appData, ref flags, this.MaskedEditEmbeddableElement, false);

			// The base back colour is painted only when the display char sets one, so other chars
			// show the parent's background through.
			if (appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				base.DrawBackColor(ref drawParams);
		}
		#endregion //DrawBackColor

		#region DrawComma

		private void DrawComma(
			ref UIElementDrawParams	drawParams, 
			Rectangle				rect,
			StringFormat			format,
			SolidBrush				foreBrush1,
			SolidBrush				foreBrush2,
			Font					baseFont,
			GdiDrawStringFlags		gdiDrawStringFlags)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			DisplayCharBase dc = this.DisplayChar;
			// Passing true here resolves the comma's appearance rather than the data char's, so a
			// separator can be styled on its own.
			dc.ResolveAppearance(ref appData, ref flags, this.MaskedEditEmbeddableElement, true);

			// Draw the back color for the comma char.
			//
			if (appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				AppearanceData resolvedBackAppearance = new AppearanceData();
				// only resolve backcolor, back2 and backgradientstyle
				AppearancePropFlags prop = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle;
				this.InitAppearance(ref resolvedBackAppearance, ref prop);
		
				// if the backcolors are different then do special processing.
				//
				if (false == resolvedBackAppearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) ||
					false == resolvedBackAppearance.BackColor.Equals(appData.BackColor))
				{
					// we just want the backcolor from the dc context to be drawn in that case
					// so instruct the indvidual elements to only draw the back color not
					// drawn their border
					DrawUtility.DrawBackColor(drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, drawParams.Graphics, ref appData, rect, rect, true, drawParams.AlphaBlendMode, false);
				}
			}

			Font			font1 = baseFont;
			Font			font2 = appData.CreateFont(baseFont);

			// The appData.CreateFont() call may return null if there were no font related propoerties set.
			// Thus, font1 will be the default font.
			//
			if (null != font2)
				font1 = font2;

			bool	needToDisposeForeBrush1 = false;
			
			if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				SolidBrush brush = drawParams.CreateSolidBrush(appData.ForeColor);

				if (null != brush)
				{
					needToDisposeForeBrush1 = true;
					foreBrush1				= brush;
				}
			}
			
			// The separator comes from the section's CommaChar, not from the character the element
			// represents.
			string datachar = new string(dc.Section.CommaChar, 1);

			// Draw the data char first.
			//
			if ( dc.DrawSelected )
			{
				DisplayCharBase dcNext = dc.NextDisplayChar;

				if (null != dcNext && dcNext.DrawSelected)
				{
					format.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush2, rect, format, gdiDrawStringFlags );
				}
				else
				{
					format.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush1, rect, format, gdiDrawStringFlags );
					format.FormatFlags &= ~StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush2, rect, format, gdiDrawStringFlags );
				}
			}
			else
			{
				DisplayCharBase dcNext = dc.NextDisplayChar;

				if (null != dcNext && dcNext.DrawSelected)
				{
					format.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush2, rect, format, gdiDrawStringFlags );
					format.FormatFlags &= ~StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush1, rect, format, gdiDrawStringFlags );
				}
				else
				{
					format.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, datachar, font1, foreBrush1, rect, format, gdiDrawStringFlags );
				}
			}

			// The font and brush were made here and are disposed here. The brush is disposed only
			// when it was created locally, so the caller's brush is left alone.
			if (null != font2)
				font2.Dispose();

			font2 = null;

			if (needToDisposeForeBrush1)
				foreBrush1.Dispose();

			foreBrush1 = null;
		}

		#endregion //DrawComma

		#region DrawForeground

		/// <summary>
		/// Draws the displayed char.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> to draw with.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle borderRect = this.RectInsideBorders;
			Rectangle rectToDrawInto = borderRect;

			// First adjust for the char height.
			if (this.CharHeight > 0 && this.CharHeight < rectToDrawInto.Height)
			{
				rectToDrawInto.Y = rectToDrawInto.Bottom - this.CharHeight;
				rectToDrawInto.Height = this.CharHeight;
			}

			drawParams.AdjustForDrawing(ref rectToDrawInto);

			DisplayCharBase dc = this.DisplayChar;
			char c = dc.GetDrawChar();
			// A NUL draw char means there is nothing visible to draw, and it also skips the brush
			// and format allocation below.
			if ('\0' == c)
				return;

			Font font = drawParams.Font;
			
			if (font == null)
			{
				EditorWithMaskEmbeddableUIElement e = this.MaskedEditEmbeddableElement;
				// When drawParams carries no font, the font falls back to the owning control's
				// font. This path assumes a masked edit ancestor is present.
				font = e.Owner.GetControl(e.OwnerContext).Font;
			}

			// GenericTypographic is shared, so it is cloned before its flags are changed and
			// disposed at the end.
			StringFormat titleFormat	= (StringFormat)StringFormat.GenericTypographic.Clone();

			titleFormat.FormatFlags &= ~StringFormatFlags.NoWrap;

			titleFormat.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, 1) } );					

			titleFormat.FormatFlags &= ~StringFormatFlags.NoFontFallback;
			titleFormat.FormatFlags &= ~StringFormatFlags.NoClip;
			
			string data = new string(c, 1);

			// If we are drawing a comma, we need to
			// adjust it's size.
			//
			int			commaWidth = 0;
			bool		paintComma = dc.DrawComma;
			MaskInfo	maskInfo = this.MaskInfo;

			if (paintComma)
			{
				Size	sizeFull, sizeChar;
				dc.Section.MeasureChar(drawParams.Graphics, dc, out sizeFull, out sizeChar, out commaWidth, maskInfo);
			}

			// The comma slot is carved off the right-hand side so the data char and the separator
			// each get their own rectangle. commaWidth stays zero when no comma is painted.
			rectToDrawInto.Width -= commaWidth;

			SolidBrush		foreBrush1		= drawParams.TextBrush as SolidBrush;

			// This brush is created here and disposed at the end. foreBrush1 is the draw params'
			// own brush and is never disposed here.
			SolidBrush		foreBrush2		= drawParams.CreateSolidBrush(maskInfo.SelectedTextForeColorResolved); 


			DisplayCharBase	dcNext			= dc.NextDisplayChar;

			TextRenderingMode textRenderingMode = maskInfo.Owner.GetTextRenderingMode( maskInfo.OwnerContext );
		
			GdiDrawStringFlags		gdiDrawStringFlags = GdiDrawStringFlags.None;

			// GDI is used when it is requested explicitly, or when the mode is Default and the
			// global setting does not favour GDI+. Any other mode renders with GDI+.
			if ( textRenderingMode == TextRenderingMode.GDI || (  textRenderingMode == TextRenderingMode.Default && false == DrawUtility.UseGDIPlusTextRendering ) )
			{
				gdiDrawStringFlags = GdiDrawStringFlags.GDI |
										// Use no padding for gdi rendering
										GdiDrawStringFlags.NoPadding;
			}
			else
			{
				gdiDrawStringFlags = GdiDrawStringFlags.GDIPlus;
			}

			// Draw the data char first.
			//
			if ( dc.DrawSelected )
			{
				// When a comma follows, the whole glyph is drawn in the selected colour only. The
				// two-colour pass is applied to the comma in DrawComma instead, since the comma
				// borders the next char.
				if (paintComma || (null != dcNext && dcNext.DrawSelected) )
				{
					titleFormat.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush2, rectToDrawInto, titleFormat, gdiDrawStringFlags );
				}
				else
				{
					titleFormat.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush1, rectToDrawInto, titleFormat, gdiDrawStringFlags );
					titleFormat.FormatFlags &= ~StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush2, rectToDrawInto, titleFormat, gdiDrawStringFlags );
				}
			}
			else
			{
				if (false == paintComma && null != dcNext && dcNext.DrawSelected)
				{
					titleFormat.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush2, rectToDrawInto, titleFormat, gdiDrawStringFlags );
					titleFormat.FormatFlags &= ~StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush1, rectToDrawInto, titleFormat, gdiDrawStringFlags );
				}
				else
				{
					titleFormat.FormatFlags |= StringFormatFlags.NoClip;
					DrawUtility.DrawString( drawParams.Graphics, data, font, foreBrush1, rectToDrawInto, titleFormat, gdiDrawStringFlags );
				}
			}

			// The comma rectangle is rebuilt from the unshortened border rectangle, so it spans
			// the full height and takes the rightmost commaWidth pixels.
			if (paintComma)
			{
				// Let's put back the original rectangle.
				//
				drawParams.AdjustForDrawing(ref borderRect);
				rectToDrawInto = borderRect;

				rectToDrawInto.X	= rectToDrawInto.Right - commaWidth;
				rectToDrawInto.Width = commaWidth;

				titleFormat.Alignment = StringAlignment.Center;

				this.DrawComma (ref drawParams, rectToDrawInto, titleFormat,
					foreBrush1, foreBrush2, font, gdiDrawStringFlags);
			}

			if (null != foreBrush2)
				foreBrush2.Dispose();

			if (null != titleFormat)
				titleFormat.Dispose();
		}
		#endregion //DrawForeground

		#region UIRole
		/// <summary>
		/// Overridden. Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				DisplayCharBase dc = this.DisplayChar;

				// if there is a display char, use its editable flag to determine whether
				// or not it should use a specific role
				if (null != dc)
				{
					// An empty char takes the prompt role and a non-editable char takes the
					// literal role. Editable chars that hold data fall back to the base role.
					if (dc.IsEmpty)
						return this.GetUIRole( "MaskPromptChar" );
					else if (false == dc.IsEditable)
						return this.GetUIRole( "MaskLiteralChar" );
				}

				return base.UIRole;
			}
		}
		#endregion // UIRole
	}
}
