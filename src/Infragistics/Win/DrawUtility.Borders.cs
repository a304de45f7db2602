/*
 * Draws element borders, either square rings of one-pixel lines or rounded outlines. The
 * color-based DrawBorders turns a style and its colors into up to four pens from the draw cache:
 * an outer and an inner pair, each split into left/top and right/bottom. The pen-based overload
 * accepts pens the caller already has. Both return early when no sides are requested or the style
 * is None or Default, then run the style through AdjustBorderStyle before calling
 * DrawBordersHelper. DrawBordersHelper draws the inner ring just inside rect, then the outer ring
 * or a rounded shape. Rounded1Etched and WindowsVista are drawn by dedicated routines and never
 * reach the helper from the color overload.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// This class contains a set of utility GDI drawing methods.
	/// </summary>
	public partial class DrawUtility
	{
		#region DrawBorders

		/// <summary>
		/// borderColor feeds the line and rounded styles, borderColor3DBase feeds the 3D styles,
		/// and borderColor2 is used only by TwoColor and Rounded1Etched.
		/// </summary>
		internal static void DrawBorders( Graphics	gr,
										UIElementBorderStyle	style,
										Border3DSide			sides,		
										Corners					roundedCorners,		
										Color					borderColor, 
										Color					borderColor2, 
										Color					borderColor3DBase,
										Rectangle				rect,
										Rectangle				invalidRect,
										bool					flatMode,
										IDrawCache				drawCache,
										bool					isPrint )
		{

			// sides is a flags value, and zero means nothing to draw; testing it first avoids
			// fetching any pens.
			if ( 0 == sides )
				return;

			// None and Default draw nothing, and they are rejected before adjustment, so
			// AdjustBorderStyle never receives them.
			if ( style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default )
						return;

			// Flat mode and printing are folded into one flag. From here on, the adjusted style,
			// not the caller's, selects the pens below and the drawing routine in the helper.
			style = DrawUtility.AdjustBorderStyle( style, flatMode || isPrint );

			// A pen still null after the switch means that ring is skipped; the helper draws an
			// inner ring only when penInnerLeftTop is non-null.
			Pen penOuterLeftTop		= null;
			Pen penOuterRightBottom	= null;
			Pen penInnerLeftTop		= null;
			Pen penInnerRightBottom	= null;


			// Any style not listed here leaves all four pens null and still reaches
			// DrawBordersHelper.
			switch ( style )
			{
				// Dotted, Dashed and the solid styles share one pen across both outer halves, so
				// every side gets one color and there is no inner ring.
				case UIElementBorderStyle.Dotted:
				{
					Pen	p = drawCache.GetPen( DrawCache.PenType.Dotted, borderColor );
					penOuterRightBottom	= p;	
					penOuterLeftTop		= p;		
					break;
				}
				case UIElementBorderStyle.Dashed:
				{
					Pen	p = drawCache.GetPen( DrawCache.PenType.Dashed, borderColor );
					penOuterRightBottom	= p;	
					penOuterLeftTop		= p;	
					break;
				}
				// The rounded styles get a plain solid pen here; their shape is produced later in
				// the helper's switch, which uses only penOuterLeftTop for them.
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.Rounded1:
				case UIElementBorderStyle.Rounded2:
				case UIElementBorderStyle.Rounded4:
				{
					Pen	p = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );
					penOuterRightBottom	= p;	
					penOuterLeftTop		= p;	
					break;
				}
				// Inset puts a dark outer and darker inner line on left/top, and light lines on
				// right/bottom; Raised below mirrors this assignment.
				case UIElementBorderStyle.Inset:
				{					
					// When the base equals SystemColors.Control, the Control* pen types are
					// requested; any other base uses the Dark/Light types with borderColor3DBase.
					if ( borderColor3DBase == SystemColors.Control )
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
					}	
					else
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase );
					}
					break;
				}
				case UIElementBorderStyle.Raised:
				{
					if ( borderColor3DBase == SystemColors.Control )
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlLight, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.ControlDarkDark, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
					}
					else
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.Light, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.DarkDark, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
					}
					break;
				}
				// The soft variants set only the outer pair, leaving the inner pens null, so a
				// single ring is drawn.
				case UIElementBorderStyle.InsetSoft:
				{
					if ( borderColor3DBase == SystemColors.Control )
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
					}
					else
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
					}
					break;
				}
				case UIElementBorderStyle.RaisedSoft:
				{
					if ( borderColor3DBase == SystemColors.Control )
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
					}
					else
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
					}
					break;
				}
				// Etched crosses the shades between rings: dark outside and light inside on
				// left/top, the reverse on right/bottom.
				case UIElementBorderStyle.Etched:
				{
					if ( borderColor3DBase == SystemColors.Control )
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.ControlLightLight, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.ControlDark, borderColor3DBase );
					}
					else
					{
						penOuterLeftTop		= drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
						penOuterRightBottom = drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
						penInnerLeftTop		= drawCache.GetPen( DrawCache.PenType.LightLight, borderColor3DBase );
						penInnerRightBottom = drawCache.GetPen( DrawCache.PenType.Dark, borderColor3DBase );
					}		
					break;
				}
				// Rounded1Etched is drawn entirely by DrawRoundedSmallEtchedBorder with both
				// colors. The return means the helper never sees it from this overload, and the
				// helper's own switch draws nothing for it.
				case UIElementBorderStyle.Rounded1Etched:
				{
					DrawRoundedSmallEtchedBorder( gr, sides, borderColor, borderColor2, rect, invalidRect );
					return;
				}
				// Rounded3 uses the Thick pen type, and the helper passes Thick again when it
				// draws the rounded outline.
				case UIElementBorderStyle.Rounded3:
				{
					Pen p = drawCache.GetPen( DrawCache.PenType.Thick, borderColor );
					penOuterRightBottom	= p;
					penOuterLeftTop		= p;
					break;
				}
				// TwoColor draws an outer ring in borderColor and an inner ring in borderColor2,
				// using the Solid2 pen type; despite its name, blueLinePen takes whatever
				// borderColor2 is.
				case UIElementBorderStyle.TwoColor:
				{
					Pen colorPen = drawCache.GetPen( DrawCache.PenType.Solid, borderColor );
					Pen blueLinePen = drawCache.GetPen( DrawCache.PenType.Solid2, borderColor2 );

					penOuterRightBottom	= colorPen;
					penOuterLeftTop		= colorPen;

					penInnerRightBottom = blueLinePen;
					penInnerLeftTop		= blueLinePen;
					break;
				}

				// WindowsVista derives lighter, more saturated colors for the right, left and
				// bottom sides from borderColor in HLS space. It then draws through
				// DrawMultiColorBorder, ignoring pens, roundedCorners and drawCache.
				case UIElementBorderStyle.WindowsVista:
				{
					Color		br		= borderColor;
					
					Color		brClLeft		= Color.Empty;
					Color		brClRight		= Color.Empty;
					Color		brClBot			= Color.Empty;

					br = borderColor;

					// Color.GetHue returns degrees from 0 to 360, while GetBrightness and
					// GetSaturation return values from 0 to 1. That is why the offsets below are
					// scaled by 255.
					float	h		= br.GetHue();
					float	baseL	= br.GetBrightness();
					float	baseS	= br.GetSaturation();
					float	l, s;

					// Example: a border color with brightness 0.40 and saturation 0.20 gives the
					// right side lightness 0.40+79/255 ≈ 0.71 and saturation 0.20+13/255 ≈ 0.25.
					if ( ( sides & Border3DSide.Right ) == Border3DSide.Right )
					{
						l = baseL + (79/(float)255);
						s = baseS + (13/(float)255);
						brClRight = XPItemColor.ColorFromHLS( h, l, s );

					}

					if ( ( sides & Border3DSide.Left ) == Border3DSide.Left )
					{
						l = baseL + (89/(float)255);
						s = baseS + (8/(float)255);
						brClLeft = XPItemColor.ColorFromHLS( h, l, s );

					}

					// A side not in sides keeps Color.Empty and is passed as such to
					// DrawMultiColorBorder.
					if ( ( sides & Border3DSide.Bottom ) == Border3DSide.Bottom )
					{
						l = baseL + (93/(float)255);
						s = baseS + (31/(float)255);
						brClBot = XPItemColor.ColorFromHLS( h, l, s );
					}

					DrawMultiColorBorder( gr, br, brClLeft, brClRight, brClBot, rect, invalidRect );

					return;
				}
			}

			// Every style handled by the switch without its own return ends here with the pens
			// chosen above.
			DrawBordersHelper( gr, style, sides, roundedCorners, penOuterLeftTop, penOuterRightBottom, penInnerLeftTop, penInnerRightBottom, rect, invalidRect, drawCache );
		}

		/// <summary>
		/// This method draws a border of the specified style and color into the specified rectangle. 
		/// Don't pass in UIElementBorderStyle.Default or UIElementBorderStyle.None for the style paramter. 
		/// If you pass one of those two styles then the border will not be drawn and the method will just return.
		/// </summary>
		/// <param name="gr">Graphics object to draw on</param>
		/// <param name="style">Border style</param>
		/// <param name="sides">Border sides to draw</param>
		/// <param name="roundedCorners">Corners which need to be rounded</param>
		/// <param name="outerLeftTopPen">The outer left top pen with which to draw the border.</param>
		/// <param name="outerRightBottomPen">The outer right bottom pen with which to draw the border.</param>
		/// <param name="innerLeftTopPen">The inner left top pen with which to draw the border.</param>
		/// <param name="innerRightBottomPen">The inner right bottom pen with which to draw the border.</param>
		/// <param name="rect">Rectangle to draw the border in</param>
		/// <param name="invalidRect">The invalidated rectangle</param>
		/// <param name="flatMode">True if the control is in flat mode.</param>
		/// <param name="drawCache">Draw cache to cache re-usable pens and brushes in.</param>
		/// <param name="isPrint"> True if printing</param>
		/// <remarks>
		/// <para class="note"><b>Note: </b>Use a null pen for outerLeftTopPen and outerRightBottomPen or 
		/// innerLeftTopPen and innerRightBottomPen properties to not draw the left border or top border or 
		/// right border or bottom border respectively. </para>
		/// </remarks>
		internal static void DrawBorders( Graphics			gr,
										UIElementBorderStyle	style,		
										Border3DSide			sides,		
										Corners					roundedCorners,		
										Pen						outerLeftTopPen, 
										Pen						outerRightBottomPen, 
										Pen						innerLeftTopPen,
										Pen						innerRightBottomPen,
										Rectangle				rect,
										Rectangle				invalidRect,
										bool					flatMode,
										IDrawCache				drawCache,
										bool					isPrint )
		{
			// This overload has the same early exits and style adjustment as the color overload,
			// but skips pen selection, so the caller's pens decide which rings appear.
			if ( 0 == sides )
				return;

			if ( style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default )
				return;

			style = DrawUtility.AdjustBorderStyle( style, flatMode || isPrint );

			DrawBordersHelper( gr, style, sides, roundedCorners, outerLeftTopPen, outerRightBottomPen, 
				innerLeftTopPen, innerRightBottomPen, rect, invalidRect, drawCache );
		}

		/// <summary>
		/// Draws the inner ring one pixel inside rect, then the outer ring on rect itself, handing
		/// plain rings to the seven-argument DrawBordersHelper overload and rounded styles to their
		/// own routines.
		/// </summary>
		private static void DrawBordersHelper( Graphics gr,				UIElementBorderStyle	style,		
											Border3DSide			sides,		
											Corners					roundedCorners,		
											Pen						outerLeftTopPen, 
											Pen						outerRightBottomPen, 
											Pen						innerLeftTopPen,
											Pen						innerRightBottomPen,
											Rectangle				rect,
											Rectangle				invalidRect,
											IDrawCache				drawCache )
		{
			// The dashed flag is computed from the adjusted style and is passed to both ring
			// draws.
			bool dashed = UIElementBorderStyle.Dotted == style || UIElementBorderStyle.Dashed == style;

			// The inner ring depends only on innerLeftTopPen being non-null. Rounded1Etched is
			// excluded because its outline is drawn elsewhere.
			if ( null != innerLeftTopPen && style != UIElementBorderStyle.Rounded1Etched )
			{
				Rectangle	adjRect = rect;

				// Example: rect (0,0,10,10) with all sides gives (1,1,8,8). With only Left and Top
				// it gives (1,1,9,9). The inner ring thus sits inside each drawn outer edge and
				// stays flush with edges that are not drawn.
				if ( Border3DSide.All == sides )
				{
					adjRect.Inflate( -1, -1 );
				}
				else
				{
					if ( 0 != ( Border3DSide.Left & sides ) )
					{
						adjRect.X++;
						adjRect.Width--;
					}

					if ( 0 != ( Border3DSide.Top & sides ) )
					{
						adjRect.Y++;
						adjRect.Height--;
					}
			
					if ( 0 != ( Border3DSide.Right & sides ) )
					{
						adjRect.Width--;
					}
			
					if ( 0 != ( Border3DSide.Bottom & sides ) )
					{
						adjRect.Height--;
					}
				}

				DrawBordersHelper( gr, sides, innerLeftTopPen, innerRightBottomPen, adjRect, invalidRect, dashed );
			}

			
			// The rounded cases use only outerLeftTopPen; outerRightBottomPen matters only in the
			// default case.
			switch ( style )
			{
				case UIElementBorderStyle.Rounded1:
				{
					DrawRounded1Border( gr, sides, outerLeftTopPen, rect, invalidRect, roundedCorners, true );
					break;
				}
				
				case UIElementBorderStyle.Rounded1Etched:
				{
					// Nothing is drawn for Rounded1Etched here; the color overload draws it before
					// reaching the helper.
					break;
				}
				case UIElementBorderStyle.Rounded2:
				{
					// Rounded2 and Rounded4 differ only in the final argument, 4 versus 3, while
					// Rounded3 passes the Thick pen type with 4.
					DrawRoundedBorderHelper( drawCache, gr, sides, roundedCorners, outerLeftTopPen, DrawCache.PenType.Solid, 
						rect, invalidRect, 4 );
					break;
				}
				case UIElementBorderStyle.Rounded3:
				{
					DrawRoundedBorderHelper( drawCache, gr, sides, roundedCorners, outerLeftTopPen, DrawCache.PenType.Thick, 
						rect, invalidRect, 4 );
					break;
				}
				case UIElementBorderStyle.Rounded4:
				{
					DrawRoundedBorderHelper( drawCache, gr, sides, roundedCorners, outerLeftTopPen, DrawCache.PenType.Solid, 
						rect, invalidRect, 3 );
					break;
				}
				// Dotted, Dashed, Solid, TwoColor, the 3D styles and any other style draw a square
				// ring, with outerLeftTopPen on left/top and outerRightBottomPen on right/bottom.
				default:
				{
					DrawBordersHelper( gr, sides, outerLeftTopPen, outerRightBottomPen, 
						rect, invalidRect, dashed );
					break;
				}
			}
		}

		#endregion DrawBorders
	}
}
