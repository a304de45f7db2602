/*
 * Draws and measures the text part of one section of formatted text: it maps a point to a caret
 * position, computes selection and caret rectangles, and paints the text with a selection
 * highlight, IME styling, trimming before an ellipsis and an optional double underline. Initialize
 * must run before drawing so the node, text and IME style are set and any earlier trimming is
 * cleared. DrawForeground arranges clip regions and colors, then calls DrawForegroundHelper, which
 * trims the text, adds the node's terminator and passes it to the static DrawTextHelper.
 * EllipsisUIElement calls DrawTextHelper too. DrawTextHelper tries themed native drawing first and
 * otherwise uses TextRenderer or GDI+.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics; using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// The UIElement object that represnts the 'Text' portion of a 'Section'.
    /// </summary>
	/// <seealso cref="FormattedLinkEmbeddableUIElement"/>
	/// <seealso cref="UIElement"/>
	public class TextSectionUIElement : SectionUIElement
	{
		#region Private Vars
		/// <summary>
		/// The element's full text; drawing may show only a prefix of it when textTrimmingInfo is
		/// set.
		/// </summary>
		private string text;
		/// <summary>
		/// Null means no inset; DrawForegroundHelper only adjusts the drawing rect when this is
		/// set.
		/// </summary>
		private Margins margins;

        // The baseline of the text root element.
        //
        internal int textBaseLine;

		/// <summary>
		/// When set with ellipsisCharPos &gt;= 0, drawing keeps only the characters before that
		/// position and narrows the width to ellipsisLocX. ellipsisCharPos must not exceed the
		/// text's length, or Substring throws.
		/// </summary>
		internal PositionElementsInfo.ElementTextTrimmingInfo textTrimmingInfo;
		/// <summary>
		/// Chooses the drawing path: IMENotConverted draws the text twice and returns early,
		/// IMEConverted turns off the font underline and adds a dashed baseline, and any other
		/// value draws normally.
		/// </summary>
		private IMETextStyle imeTextStyle;
		#endregion //Private Vars

		#region Constructor
		/// <summary>
		/// Constructs a new <see cref="TextSectionUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/>.</param>
		public TextSectionUIElement(UIElement parent) : base(parent) { }
		#endregion //Constructor

		#region Initialize
		internal void Initialize(NodeText textNode, string text, IMETextStyle imeTextStyle)
		{
			this.Initialize(textNode);

			this.text = text;

			// Cleared on every Initialize so trimming from an earlier layout is not reused; it has
			// to be set again after this call if the text is still cut off.
			this.textTrimmingInfo = null;

			this.imeTextStyle = imeTextStyle;
		}
		#endregion //Initialize

		#region GetCaretPositionFromPoint
		/// <summary>
		/// Returns -1 when there is no FormattedTextUIElement ancestor or no node. Otherwise it
		/// measures location.X from the element's left edge and turns that element-local index into
		/// an absolute one. Example: local index 3, CaretRange.Start 10 and a node caret start of
		/// 100 give 113.
		/// </summary>
		internal override int GetCaretPositionFromPoint(PositionElementsCache cache, Point location)
		{
			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;

			if (formattedTextElem == null)
				return -1;

			NodeBase node = this.Node;
			if (node == null)
				return -1;

			Font font = cache.GetFont(node, true);

			// Initialize the text smoothing mode as we are using ms layout engine.
			// 
			if (node is NodeText)
				cache.InitializeTextSmoothingMode(node as NodeText);

			int caretPosition = cache.GetClosestCaretLocation(this.Text, font, location.X - this.Rect.X);

			// A negative result from the cache is returned unchanged, so callers can tell that no
			// position was found.
			if (caretPosition >= 0)
				caretPosition += this.CaretRange.Start + cache.EditInfo.GetNodeCaretStartPosition(node);

			return caretPosition;
		}
		#endregion GetCaretPositionFromPoint

		#region GetCaretAndSelectionRects
		/// <summary>
		/// Both rectangles are relative to the element, with x and y starting at 0, and span the
		/// element's full height. Both stay Rectangle.Empty when there is no edit info or node,
		/// when nothing is selected, or when the caret lies outside this element.
		/// </summary>
		internal override void GetCaretAndSelectionRects(PositionElementsCache cache, FormattedTextEditInfo.Range selectionRange,
			int caretPosition, out Rectangle selectionRect, out Rectangle caretRect)
		{
			selectionRect = Rectangle.Empty;
			caretRect = Rectangle.Empty;

			NodeBase node = this.Node;

			FormattedTextEditInfo editInfo = cache.EditInfo;
			if (editInfo == null || node == null)
				return;

			FormattedTextEditInfo.Range caretRange = this.CaretRange;

			// MeasurePart below needs the caret range relative to the owning node position.
			// 
			int offset = caretRange.Start;
			// offset keeps the element's start so the selection and caret position can be moved
			// into the same local coordinates. Example: CaretRange 10..15 and selection 12..20
			// become 0..5 and 2..10, and their intersection is 2..5.
			caretRange.Start = 0;

			Rectangle currentRect = this.Rect;

			// We need non-zoomed rect to offset the rectangle.
			//
			ControlUIElementBase controlElement = this.ControlElement;
			float zoomFactor = controlElement != null ? controlElement.ZoomFactor : 1;
			currentRect = Utilities.GetRectangleForZoomFactor(currentRect, zoomFactor, false);

			string text = this.Text;

			// Initialize the text smoothing mode as we are using ms layout engine.
			// 
			if (node is NodeText)
				cache.InitializeTextSmoothingMode(node as NodeText);

			Font font = cache.GetFont(node, true);

			if (selectionRange.IsEmpty == false)
			{
				selectionRange.Offset(-offset);

				FormattedTextEditInfo.Range textSelectionRange = FormattedTextEditInfo.Range.Intersect(selectionRange, caretRange);

				if (false == textSelectionRange.IsEmpty)
				{
					// A selection that covers the whole element takes its full width without any
					// text measurement.
					if (textSelectionRange.Contains(caretRange))
					{
						selectionRect = new Rectangle(0, 0, currentRect.Width, currentRect.Height);
					}
					else
					{
						// Set the start and the width on the selection rect.
						//
						selectionRect = cache.MeasurePart(text, textSelectionRange.Start, textSelectionRange.Length, font);

						if (false == selectionRect.IsEmpty)
						{
							selectionRect.Y = 0;
							selectionRect.Height = currentRect.Height;

							if (textSelectionRange.Start == caretRange.Start)
							{
								// There might be some space to the left when element's width is a bit extra.
								// Remove small space to the left.
								//
								int leftSpace = selectionRect.X;

								if (leftSpace > 0)
								{
									selectionRect.X -= leftSpace;
									selectionRect.Width += leftSpace;
								}
							}

							if (textSelectionRange.End == caretRange.End)
							{
								// There might be some space to the right when element's width is a bit extra.
								// Include the small space to the right.
								//
								int rightSpace = currentRect.Width - selectionRect.Right;

								if (rightSpace > 0)
								{
									selectionRect.Width += rightSpace;
								}
							}
						} 
					}
				}
			}

			if (caretPosition >= 0)
			{
				caretPosition -= offset;

				// Only carets inside this element's local range get a rectangle; other elements on
				// the line handle the rest.
				if (caretRange.Contains(caretPosition, true))
				{
					// This is the position where we are drawing the caret.
					//
					int measurement = cache.MeasureCaretLocation(text, caretPosition, font);

					if (measurement >= 0)
					{
						// At the boundaries the caret snaps to the element's edges instead of the
						// measured value. With 5 characters, a caret at 0 goes to x = 0 and a
						// caret at 5 goes to x = currentRect.Width.
						if (caretPosition == caretRange.Start)
							measurement = 0;

						if (caretPosition == caretRange.End)
							measurement = currentRect.Width;

						// The caret is a 1-pixel-wide bar over the element's full height.
						caretRect = new Rectangle(measurement, 0, 1, currentRect.Height);
					}
						
				}
			}
		}
		#endregion GetCaretAndSelectionRects

		#region Helpers

		#region VerticalAlignmentResolved
		/// <summary>
		/// Falls back to Default when there is no node. DrawForeground uses it to decide whether
		/// the font shrinks for a subscript or superscript.
		/// </summary>
		private VerticalAlignment VerticalAlignmentResolved
		{
			get
			{
				NodeBase node = this.Node;

				if (node != null)
					return node.VerticalAlignmentResolved;

				return VerticalAlignment.Default;
			}
		}
		#endregion //VerticalAlignmentResolved

		#endregion //Helpers

		#region Properties

		#region Text
		/// <summary>
		/// Gets or sets the text of the element.
		/// </summary>
		public string Text
		{
			set { this.text = value; }
			get { return this.text; }
		}
		#endregion //Text

		#region Margins
		/// <summary>
		/// Gets or sets the margins to be added inside the boundary of the element.
		/// </summary>
		public Margins Margins
		{
			set { this.margins = value; }
			get { return this.margins; }
		}
		#endregion //Margins

		#endregion //Properties

		#region Draw Overrides

		#region DrawForeground

		/// <summary>
		/// Draws the foreground image.
		/// </summary>
		/// <param name="drawParams">Parameters that can be used while drawing the foreground.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			float symbolFontSize = drawParams.AppearanceData.FontData.SizeInPoints;
			float textFontSize = this.Control.Font.SizeInPoints;

			float adjustedFontSize;
			// Compares the appearance font size with the control's font size. When an adjustment
			// applies, the new size is written into drawParams and is not undone in this method.
			if (PositionElementsCache.AdjustFontSizeForSubOrSuperScript(
				this.VerticalAlignmentResolved, symbolFontSize, textFontSize, out adjustedFontSize))
			{
				drawParams.AppearanceData.FontData.SizeInPoints = adjustedFontSize;
			}

			UnderlineStyle underline;

			NodeBase node = this.Node;
			if (node != null)
				underline = node.UnderlineStyleResolved;
			else
				underline = UnderlineStyle.Default;

			// Unconverted IME text is drawn twice: first with the usual style and then
			// in the IME style on top of it.
			if ( imeTextStyle == IMETextStyle.IMENotConverted )
			{
				// The first pass uses the normal appearance. The second pass draws on top with a
				// fixed fore color and no font underline. Both values are restored before
				// returning, so later drawing with the same drawParams sees the original
				// appearance.
				this.DrawForegroundHelper( ref drawParams, underline );
				
				Color savedForeColor = drawParams.AppearanceData.ForeColor;
				DefaultableBoolean savedUnderline = drawParams.AppearanceData.FontData.Underline;

				drawParams.AppearanceData.ForeColor = Color.FromArgb( 0, 0, 127 );
				drawParams.AppearanceData.FontData.Underline = DefaultableBoolean.False;

				this.DrawForegroundHelper( ref drawParams, underline );

				drawParams.AppearanceData.ForeColor = savedForeColor;
				drawParams.AppearanceData.FontData.Underline = savedUnderline;

				return;
			}

			// With a selection, the text is drawn twice: once clipped outside the selected rect
			// with the normal colors, and once clipped inside it with the system highlight colors.
			Rectangle selectedRect = this.GetSelectedRectHelper();

			Graphics g = drawParams.Graphics;

			if ( selectedRect.IsEmpty == false )
			{
				// Graphics.Clip returns a new Region, so the saved copy can be reapplied and then
				// disposed.
				Region originalClip = g.Clip;
				g.ExcludeClip( selectedRect );

				this.DrawForegroundHelper( ref drawParams, underline );

				// The clip must be restored before IntersectClip. Intersecting with the region
				// that just excluded the selection would leave nothing to draw.
				g.Clip = originalClip;
				Color origBackColor = drawParams.AppearanceData.BackColor;
				Color origForeColor = drawParams.AppearanceData.ForeColor;
				
				drawParams.AppearanceData.BackColor = SystemColors.Highlight;
				drawParams.AppearanceData.ForeColor = SystemColors.HighlightText;

				g.IntersectClip( selectedRect );
				this.DrawForegroundHelper( ref drawParams, underline );

				drawParams.AppearanceData.BackColor = origBackColor;
				drawParams.AppearanceData.ForeColor = origForeColor;

				g.Clip = originalClip;
				if ( originalClip != null )
					originalClip.Dispose( );
			}
			else
			{
				this.DrawForegroundHelper( ref drawParams, underline );
			}

			// Converted IME text gets a dashed line at the text baseline across the whole element,
			// skipping the selected part. DrawForegroundHelper turns off the font underline for
			// this style, so this line takes its place.
			if ( this.imeTextStyle == IMETextStyle.IMEConverted )
			{
				Region originalClip = null;

				try
				{
					if ( false == selectedRect.IsEmpty )
					{
						originalClip = g.Clip;
						g.ExcludeClip( selectedRect );
					}

					using ( Pen pen = new Pen( drawParams.AppearanceData.ForeColor, 1 ) )
					{
						pen.DashPattern = new float[] { 3, 3, 3, 3, 3, 3 };

						Rectangle rectToDrawIn = this.Rect;

						int lineY = rectToDrawIn.Y + this.GetTextBaseLine();
						g.DrawLine( pen, rectToDrawIn.Left, lineY, rectToDrawIn.Right, lineY );
					}

					if ( false == selectedRect.IsEmpty )
						g.Clip = originalClip;
				}
				finally
				{
					if ( null != originalClip )
						originalClip.Dispose();
				}
			}
		}
		#endregion //DrawForeground

		#region DrawForegroundHelper

		/// <summary>
		/// Draws nothing when there is no UI state, the node is not a NodeText, or the text is null
		/// or empty. The drawing rect is the area inside the borders, reduced by margins when they
		/// are set.
		/// </summary>
		private void DrawForegroundHelper( ref UIElementDrawParams drawParams, UnderlineStyle underline )
		{
			FormattedTextUIStateInfo uiState = this.UIStateInfo;
			NodeText node = this.Node as NodeText;
			string text = this.Text;

			if (uiState == null || 
				node == null ||
				text == null || text.Length == 0)
				return;

			Rectangle rectToDraw = drawParams.ElementDrawingRectInsideBorders;
			if ( null != this.margins )
				rectToDraw = this.margins.AdjustRect( rectToDraw, false );

			// Ensure to trim the text if the ellipsis was set.
			//
			if ( textTrimmingInfo != null && textTrimmingInfo.ellipsisCharPos >= 0 )
			{
				// Example: text "Hello world" with ellipsisCharPos 5 draws "Hello". The width is
				// cut to ellipsisLocX so the text stops where the ellipsis element draws its
				// character.
				text = this.Text.Substring( 0, textTrimmingInfo.ellipsisCharPos );

				// Ensure that we don't draw the ellipse when drawing the text because this text
				// is only clipping part of it.
				//
				rectToDraw.Width = textTrimmingInfo.ellipsisLocX;
			}

			uiState.InitializeTextSmoothingMode(node);

			DefaultableBoolean originalUnderline = drawParams.AppearanceData.FontData.Underline;

			if ( imeTextStyle == IMETextStyle.IMEConverted )
			{
				drawParams.AppearanceData.FontData.Underline = DefaultableBoolean.False;
			}


			// Append the draw string terminator.
			char terminator = node.GdiPlusDrawStringTerminator;
			// A '\0' terminator means none. Any other character is appended after the text,
			// including text that was trimmed.
			if ( terminator != '\0' )
			{
				text = string.Format( "{0}{1}", text, terminator );
			}

			TextSectionUIElement.DrawTextHelper( ref drawParams, uiState, text, rectToDraw, underline );

			if ( imeTextStyle == IMETextStyle.IMEConverted )
			{
				drawParams.AppearanceData.FontData.Underline = originalUnderline;
			}
		}
		#endregion DrawForegroundHelper

		#region DrawTextHelper
		/// <summary>
		/// Static so EllipsisUIElement can share it. The StringFormat is borrowed from uiInfo's
		/// cache and returned at the end on both the themed and non-themed paths. The themed path
		/// is used only when UseThemedText allows it, the renderer has a handle, and
		/// DrawThemeTextExApi returns 0. Otherwise the text is drawn with TextRenderer or GDI+.
		/// </summary>
		internal static void DrawTextHelper( ref UIElementDrawParams drawParams, FormattedTextUIStateInfo uiInfo,
			string text, Rectangle rect, UnderlineStyle underline )
		{
			StringFormat sf = uiInfo.GetCachedStringFormat( ref drawParams );
			Font font = drawParams.Font;
			Graphics g = drawParams.Graphics;

			XPThemes.NativeWindowMethods.TextFlags themedTextTrimming = DrawUtility.GetThemedTextTrimmingFlag( sf );

			bool drawnThemed = false;

			if ( PositionElementsCache.UseThemedText( uiInfo.Owner ) )
			{
				// This is the same code as in PositionElementsCache.DrawStringHelper for the XP themes
				VisualStyleRenderer renderer = new VisualStyleRenderer( VisualStyleElement.Window.Caption.Active );                                    
						
				if ( renderer.Handle != IntPtr.Zero )
				{
					// The transform is captured before GetHdc because a Graphics can't be queried
					// while its HDC is held. Drawing on the HDC does not apply the world
					// transform, so the rect is transformed by hand below.
					GraphicsTransform graphicsTransform = GraphicsTransform.CacheGraphicsTransform(g);

                    IntPtr hdc = drawParams.Graphics.GetHdc();
                    // ToHfont creates a GDI font handle. The finally block selects the old font
                    // back, deletes the handle, releases the HDC and disposes the transform, in
                    // that order.
                    IntPtr hFont = drawParams.Font.ToHfont();
					IntPtr oldFont = IntPtr.Zero;

					try
					{
						// Single-line text centered in both directions, without clipping and
						// without mnemonic-prefix handling. The trimming flag is taken from the
						// cached StringFormat.
						uint flags =
							(uint)(
							XPThemes.NativeWindowMethods.TextFlags.DT_SINGLELINE |
							themedTextTrimming |
							XPThemes.NativeWindowMethods.TextFlags.DT_NOCLIP |
							XPThemes.NativeWindowMethods.TextFlags.DT_CENTER |
							XPThemes.NativeWindowMethods.TextFlags.DT_VCENTER |
							XPThemes.NativeWindowMethods.TextFlags.DT_NOPREFIX
							);

						int dwFlags = (int)( 
							NativeWindowMethods.DTT_FLAGS.DTT_TEXTCOLOR
							| NativeWindowMethods.DTT_FLAGS.DTT_GLOWSIZE
							| NativeWindowMethods.DTT_FLAGS.DTT_COMPOSITED );

						GdiDrawStringFlags drawStringFlags = PositionElementsCache.GetGDIDrawStringFlags( uiInfo.Owner );

						NativeWindowMethods.DTTOPTS dttOpts = new NativeWindowMethods.DTTOPTS(
							Marshal.SizeOf( typeof( NativeWindowMethods.DTTOPTS ) ), 
							dwFlags,
							( uint )ColorTranslator.ToWin32( drawParams.AppearanceData.GetForeColor( drawParams.IsElementEnabled ) ), // textColor
							0, // borderColor
							0, // shadowColor
							0, // textShadowType
							NativeWindowMethods.POINT.FromPoint( Point.Empty ), // textShadowOffset
							0, // borderSize
							0, // FontPropId
							0, // ColorPropId
							0, // StateId
							true, // applyOverlay
							( ( drawStringFlags & GdiDrawStringFlags.ThemedWithGlow ) == 0 ) ? 0 : 7,
							0, // drawTextCallback
                            IntPtr.Zero
							); 

						// DT_NOCLIP turns off clipping to the rect, so the rect's width and height
						// are capped at the parent's drawing rect. Its location is unchanged.
						Rectangle usedRect = rect;
						if ( null != drawParams.Element.Parent )
						{
							Rectangle parentRect = drawParams.Element.Parent.Rect;
							drawParams.AdjustForDrawing( ref parentRect);
							if ( parentRect.Width < usedRect.Width )
								usedRect.Width = parentRect.Width;
							if ( parentRect.Height < usedRect.Height )
								usedRect.Height = parentRect.Height;
						}

						Rectangle transformedRect = usedRect;
						graphicsTransform.TransformRectangle( ref transformedRect );

						NativeWindowMethods.RECT winRect = NativeWindowMethods.RECT.FromRectangle( transformedRect );
						oldFont = NativeWindowMethods.SelectObject( hdc, hFont );
						int result = NativeWindowMethods.DrawThemeTextExApi(
							renderer.Handle,
							hdc,
							1, // part id
							0,
							text,
							text.Length,
							flags,
							ref winRect,
							ref dttOpts );
					
						// Any other result leaves drawnThemed false, and the text is drawn again
						// by the non-themed path below.
						if ( result == 0 )
							drawnThemed = true;
					}
					finally
					{
						if ( oldFont != IntPtr.Zero )
							NativeWindowMethods.SelectObject( hdc, oldFont );

						NativeWindowMethods.DeleteObject( hFont );

						Utilities.ReleaseGraphicsHdc( drawParams.Graphics, hdc );
                        graphicsTransform.Dispose();
					}
				}
			}

			if ( false == drawnThemed )
			{
				// Need to get a final value to use in the check below.
				// --------------------------------------------------------------
				bool useGDITextRenderer = PositionElementsCache.UseGDIOrThemedHelper( uiInfo, sf );
				// --------------------------------------------------------------


				if ( useGDITextRenderer )
				{
					// Need to replicate the StringTrimming.EllipsisCharacter format flag
					TextFormatFlags tff = PositionElementsCache.GetTextFormatFlags( sf );

					// The GDI path needs an explicit color, which is alpha-blended through
					// drawParams. The GDI+ path uses drawParams.TextBrush instead.
					Color textColor = drawParams.AppearanceData.GetForeColor( drawParams.IsElementEnabled );
	                textColor = drawParams.GetAlphaBlendColor(textColor);

					TextRenderer.DrawText( g, text, font, rect, textColor, tff );
				}
				else
				{
					// Use GDI+
					//
					g.DrawString( text, font, drawParams.TextBrush, rect, sf );
				}

				// Aligned double underline to bottom.
				// 
				if ( underline == UnderlineStyle.Double )
				{
					int stroke = 0;
					// Only the non-themed path draws a double underline. Its position is computed
					// from drawParams.Element cast to TextSectionUIElement.
					int y = GetDoubleUnderlinePosition( drawParams.Element as TextSectionUIElement, out stroke );				

					Pen pen = useGDITextRenderer 
						? new Pen( drawParams.AppearanceData.GetForeColor( drawParams.IsElementEnabled ), stroke)
						: new Pen( drawParams.TextBrush, stroke );
					
					try
					{
						pen.Alignment = PenAlignment.Inset;

						Point pt1 = new Point( rect.X, y );
						Point pt2 = new Point( rect.Right, y );
						g.DrawLine( pen, pt1, pt2 );

						// The second line sits two strokes below the first, which leaves a gap of
						// one stroke between them.
						pt1.Offset( 0, stroke * 2 );
						pt2.Offset( 0, stroke * 2 );
						g.DrawLine( pen, pt1, pt2 );
					}
					finally
					{
						pen.Dispose();
					}
				}
			}

			uiInfo.ReturnCachedStringFormat(sf);
		}
		#endregion // DrawTextHelper

		#region GetDoubleUnderlinePosition

		/// <summary>
		/// The first line starts 1 pixel below the baseline. stroke is a third of the space left
		/// below it, with a minimum of 1. When stroke &gt; 1, y moves down so the two lines plus
		/// the gap fill the space to the bottom. Example: Top 0, Bottom 20, baseline 11 gives y 12,
		/// height 8, stroke 2, final y 14. The lines then cover rows 14–15 and 18–19.
		/// </summary>
		private static int GetDoubleUnderlinePosition( TextSectionUIElement element, out int stroke )
		{
			Rectangle rect = element.Rect;
			int y = rect.Top + element.textBaseLine + 1;
			int height = rect.Bottom - y;

			stroke = Math.Max( height / 3, 1 );

			if ( stroke > 1 )
				y += height - ( stroke * 3 );

			return y;
		}
		#endregion // GetDoubleUnderlinePosition

		#region IntersectInvalidRect

		// This code override base behavior to invalidate text element properly 
		// when top part of the text is clipped.
		//
		protected override Rectangle IntersectInvalidRect(Rectangle invalidRect, 
			int rightToLeftOffset, float zoomFactor = 1f)
		{
			// The rect is shifted by the right-to-left offset and widened by 2 pixels, then scaled
			// with the zoom factor before it is intersected with the invalid rect.
			var r = this.Rect;
			r.Offset( rightToLeftOffset, 0 );
			r.Width += 2; // some fonts (italic for example) are wider than rectangle
			
			return Rectangle.Intersect( Utilities.GetRectangleForZoomFactor( r, zoomFactor, false ), invalidRect );
		}

		#endregion // IntersectInvalidRect
		
		#region GetTextBaseLine
		/// <summary>
		/// Returns the maxDescentHeight font metric for the node's font, or 0 when there is no
		/// node. EditInfo is used before the node check, so the element needs a
		/// FormattedLinkEmbeddableUIElement ancestor.
		/// </summary>
		internal int GetTextBaseLine()
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			int caretStop = editInfo.GetNodeCaretStartPosition( this.Node );

			if ( this.Node == null )
				return 0;

			bool cacheCreated;
			PositionElementsCache cache = editInfo.CreatePositionElementsCache( out cacheCreated );
			Font font = null;
			PositionElementsInfo positionInfo = new PositionElementsInfo( cache, null );

			try
			{
				caretStop = caretStop - editInfo.GetNodeCaretStartPosition( this.Node );
				if ( caretStop < 0 )
					return 0;

				FormattedTextEditInfo.Range range = new FormattedTextEditInfo.Range( caretStop, 1 );
				Rectangle rect = this.GetSelectionRect( cache, range );
				
				// Offset the rectangle with the FormattedTextElement position.
				rect.Offset( this.Rect.Location );

				// Calculate the baseline.
				// 
				font = cache.GetFont( this.Node, true );
				int maxDescent, maxHeight, maxDescentHeight;
				NodeText.TextLayoutInfo.GetDescentAndHeight( ref positionInfo, font, out maxDescent, out maxHeight, out maxDescentHeight );

				return maxDescentHeight;
			}
			finally
			{
				// Only a cache created by this call is disposed; a cache owned by the edit info is
				// left alone. positionInfo is always disposed.
				if ( cacheCreated )
					cache.Dispose();

				positionInfo.Dispose();
			}
		}
		#endregion // GetTextBaseLine

		#endregion //Draw Overrides

		#region EditInfo

		/// <summary>
		/// Null when the element has no FormattedLinkEmbeddableUIElement ancestor.
		/// </summary>
		internal FormattedTextEditInfo EditInfo
		{
			get
			{
				FormattedLinkEmbeddableUIElement formattedLinkElem = (FormattedLinkEmbeddableUIElement)this.GetAncestor( typeof( FormattedLinkEmbeddableUIElement ) );
				if ( formattedLinkElem == null )
					return null;

				return formattedLinkElem.EditInfo;
			}
		}
		#endregion //EditInfo
	}
}
