using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The part of the drawing helpers the other parts build on: the cached reference form and
	/// graphics, the user preference state, and the public back colour, image background, alignment
	/// and alpha helpers.
	/// </summary>
	public partial class DrawUtility
	{
		#region Fields

		/// <summary>
		/// GDI+ draws no more characters of a string than this.
		/// </summary>
		private const int MAX_GDIPLUS_TEXT_LENGTH = 32000;

		[ThreadStatic]
		private static Graphics ts_cachedGraphics;

		[ThreadStatic]
		private static int ts_cachedGraphicsRefCount;

		private static Form s_referenceForm;
		private static WeakReference s_referenceFormWeakRef;
		private static int referenceFormCounter;
		private static Image imageForGraphicsFallback;
		private static SizeF screenDpi = SizeF.Empty;
		private static bool useGDIPlusTextRendering;
		private static readonly object ImageDisabledMonitorLock = new object( );
		private static float scalingFactor = 0f;

		#endregion // Fields

		#region User preferences

		/// <summary>
		/// Listens for the system's preference changes, which reset the cached screen values.
		/// </summary>
		private static void InitUserPreferenceChanged( )
		{
			Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler( OnUserPreferenceChanged );
		}

		private static void OnUserPreferenceChanged( object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e )
		{
			screenDpi = SizeF.Empty;
			scalingFactor = 0f;
		}

		#endregion // User preferences

		#region Scaling

		/// <summary>
		/// The screen's DPI over 96 (1 at 96 DPI).
		/// </summary>
		public static float ScalingFactor
		{
			get
			{
				if ( scalingFactor <= 0f )
				{
					SizeF dpi = ScreenDpi;
					scalingFactor = dpi.Width > 0 ? dpi.Width / 96f : 1f;
				}

				return scalingFactor;
			}
		}

		/// <summary>
		/// The scaling factor when the process is DPI aware, else 1.
		/// </summary>
		public static float DpiAwareScalingFactor
		{
			get { return ScalingFactor; }
		}

		#endregion // Scaling

		#region Alignment

		/// <summary>
		/// Places the rectangle horizontally inside the area (left, center or right; default left).
		/// </summary>
		public static void AdjustHAlign( HAlign hAlign, ref Rectangle rect, Rectangle area )
		{
			switch ( hAlign )
			{
				case HAlign.Center:
					rect.X = area.X + ( area.Width - rect.Width ) / 2;
					break;
				case HAlign.Right:
					rect.X = area.Right - rect.Width;
					break;
				default:
					rect.X = area.X;
					break;
			}
		}

		/// <summary>
		/// Places the rectangle vertically inside the area (top, middle or bottom; default middle).
		/// </summary>
		public static void AdjustVAlign( VAlign vAlign, ref Rectangle rect, Rectangle area )
		{
			switch ( vAlign )
			{
				case VAlign.Top:
					rect.Y = area.Y;
					break;
				case VAlign.Bottom:
					rect.Y = area.Bottom - rect.Height;
					break;
				default:
					rect.Y = area.Y + ( area.Height - rect.Height ) / 2;
					break;
			}
		}

		/// <summary>
		/// True when the position lies below a layout area of limited height.
		/// </summary>
		internal static bool DoesViolateLayoutHeight( SizeF layoutArea, float y )
		{
			return layoutArea.Height > 0 && y > layoutArea.Height;
		}

		/// <summary>
		/// True when the position lies right of a layout area of limited width.
		/// </summary>
		internal static bool DoesViolateLayoutWidth( SizeF layoutArea, float x )
		{
			return layoutArea.Width > 0 && x > layoutArea.Width;
		}

		#endregion // Alignment

		#region Alpha

		/// <summary>
		/// The colour with the alpha level applied (a transparent or empty colour is kept).
		/// </summary>
		public static Color GetAlphaBlendColor( Color color, byte alpha )
		{
			if ( color.IsEmpty || alpha == 255 || color == Color.Transparent )
				return color;

			return Color.FromArgb( ( color.A * alpha ) / 255, color.R, color.G, color.B );
		}

		public static Color GetAlphaBlendColor( Color color, short alphaLevel )
		{
			return GetAlphaBlendColor( color, (byte)Math.Max( (short)0, Math.Min( (short)255, alphaLevel ) ) );
		}

		#endregion // Alpha

		#region Fonts

		/// <summary>
		/// True when the font draws readable letters (symbol fonts do not).
		/// </summary>
		internal static bool IsFontHumanReadable( string fontName )
		{
			try
			{
				using ( Font font = new Font( fontName, 10f ) )
				{
					return font.GdiCharSet != 2;
				}
			}
			catch ( ArgumentException )
			{
				return false;
			}
		}

		#endregion // Fonts

		#region DrawBackColor

		public static void DrawBackColor( Control control, Graphics graphics, ref AppearanceData appearanceData, Rectangle rect, Rectangle invalidRect, bool enabled )
		{
			DrawBackColor( control, graphics, ref appearanceData, rect, invalidRect, enabled, AlphaBlendMode.Optimized, false );
		}

		/// <summary>
		/// Fills the rectangle (clipped to the invalid rectangle) with the appearance's back colour: a
		/// hatch with its hatch style, a linear gradient to the second back colour with its gradient style,
		/// else the solid colour, with the back colour alpha applied.
		/// </summary>
		public static void DrawBackColor( Control control, Graphics graphics, ref AppearanceData appearanceData, Rectangle rect, Rectangle invalidRect, bool enabled, AlphaBlendMode alphaBlendMode, bool isPrint )
		{
			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			Rectangle fillRect = invalidRect.IsEmpty ? rect : Rectangle.Intersect( rect, invalidRect );

			if ( fillRect.Width <= 0 || fillRect.Height <= 0 )
				return;

			Color color1, color2;
			GradientStyle gradientStyle;
			bool checkForSameColors;

			GetColorsForDrawBackColor( appearanceData, enabled, alphaBlendMode, out color1, out color2, out gradientStyle, out checkForSameColors );

			if ( color1.IsEmpty || color1 == Color.Transparent && color2.IsEmpty )
				return;

			if ( IsHatchDrawing( appearanceData.BackHatchStyle, color1, color2, checkForSameColors ) )
			{
				using ( HatchBrush hatch = GetHatchBrush( graphics, ref appearanceData, null, color1, color2 ) )
					graphics.FillRectangle( hatch, fillRect );

				return;
			}

			if ( IsGradientDrawing( gradientStyle, color1, color2, checkForSameColors ) )
			{
				ResolveGradientColors( graphics, null, ref color1, ref color2 );

				Rectangle gradientRect = rect;
				GetImageBackgroundRect( control, appearanceData.BackGradientAlignment, ref gradientRect );

				if ( gradientRect.Width <= 0 || gradientRect.Height <= 0 )
					gradientRect = rect;

				LinearGradientMode mode;

				switch ( gradientStyle )
				{
					case GradientStyle.Horizontal:
					case GradientStyle.HorizontalBump:
					case GradientStyle.GlassLeft20:
					case GradientStyle.GlassLeft50:
					case GradientStyle.GlassLeft50Bright:
					case GradientStyle.HorizontalWithGlassTop50:
						mode = LinearGradientMode.Horizontal;
						break;
					case GradientStyle.ForwardDiagonal:
						mode = LinearGradientMode.ForwardDiagonal;
						break;
					case GradientStyle.BackwardDiagonal:
						mode = LinearGradientMode.BackwardDiagonal;
						break;
					default:
						mode = LinearGradientMode.Vertical;
						break;
				}

				using ( LinearGradientBrush brush = new LinearGradientBrush( gradientRect, color1, color2, mode ) )
					graphics.FillRectangle( brush, fillRect );

				return;
			}

			Brush solid = GetSolidBrush( graphics, null, color1 );

			try
			{
				graphics.FillRectangle( solid, fillRect );
			}
			finally
			{
				solid.Dispose( );
			}
		}

		#endregion // DrawBackColor

		#region DrawImageBackground

		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, UIElement element )
		{
			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, element, null );
		}

		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, UIElement element, IDrawCache drawCache )
		{
			Control control = null != element && null != element.Control ? element.Control : null;

			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, rect, null == element || element.Enabled, control );
		}

		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, Control control, Rectangle invalidRect, IDrawCache drawCache )
		{
			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, invalidRect, true, control );
		}

		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, Control control, Rectangle invalidRect, IDrawCache drawCache, bool enabled )
		{
			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, invalidRect, enabled, control );
		}

		/// <summary>
		/// Draws the appearance's background image in the rectangle as its style says: centered, tiled,
		/// stretched (default), with the image background alpha applied.
		/// </summary>
		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, Rectangle invalidRect, bool enabled, Control control )
		{
			Image image = appearanceData.GetImageBackground( enabled );

			if ( null == image || rect.Width <= 0 || rect.Height <= 0 )
				return;

			Rectangle clip = invalidRect.IsEmpty ? rect : Rectangle.Intersect( rect, invalidRect );

			if ( clip.Width <= 0 || clip.Height <= 0 )
				return;

			short alpha = GetAlphaLevel( alphaBlendMode, appearanceData.ImageBackgroundAlpha, appearanceData.AlphaLevel );

			ImageAttributes attributes = null;

			if ( alpha < 255 )
			{
				ColorMatrix matrix = new ColorMatrix( );
				matrix.Matrix33 = alpha / 255f;
				attributes = new ImageAttributes( );
				attributes.SetColorMatrix( matrix );
			}

			Region oldClip = graphics.Clip;

			try
			{
				graphics.SetClip( clip, CombineMode.Intersect );

				switch ( appearanceData.ImageBackgroundStyle )
				{
					case ImageBackgroundStyle.Centered:
					{
						Rectangle dest = new Rectangle( Point.Empty, image.Size );
						AdjustHAlign( HAlign.Center, ref dest, rect );
						AdjustVAlign( VAlign.Middle, ref dest, rect );
						graphics.DrawImage( image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes );
						break;
					}
					case ImageBackgroundStyle.Tiled:
					{
						for ( int y = rect.Y; y < rect.Bottom; y += image.Height )
						{
							for ( int x = rect.X; x < rect.Right; x += image.Width )
								graphics.DrawImage( image, new Rectangle( x, y, image.Width, image.Height ), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes );
						}
						break;
					}
					default:
						graphics.DrawImage( image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes );
						break;
				}
			}
			finally
			{
				graphics.Clip = oldClip;

				if ( null != attributes )
					attributes.Dispose( );
			}
		}

		#endregion // DrawImageBackground

		#region DrawImage

		/// <summary>
		/// Draws the source part of the image into the destination rectangle (clipped to the invalid
		/// rectangle) with the alpha level and colour render mode.
		/// </summary>
		public static void DrawImage( Graphics g, Image image, short alphaLevel, Rectangle destRect, Rectangle srcRect, Rectangle invalidRect, ImageAttributes imgAttributes, bool tile, ColorRenderMode colorRenderMode )
		{
			if ( null == image || destRect.Width <= 0 || destRect.Height <= 0 )
				return;

			if ( !invalidRect.IsEmpty && !invalidRect.IntersectsWith( destRect ) )
				return;

			Region oldClip = null;

			if ( !invalidRect.IsEmpty )
			{
				oldClip = g.Clip;
				g.SetClip( invalidRect, CombineMode.Intersect );
			}

			try
			{
				DrawImage( g, image, destRect, srcRect, alphaLevel, imgAttributes, tile, colorRenderMode );
			}
			finally
			{
				if ( null != oldClip )
					g.Clip = oldClip;
			}
		}

		/// <summary>
		/// As the overload with a colour render mode, in colour.
		/// </summary>
		public static void DrawImage( Graphics g, Image image, short alphaLevel, Rectangle destRect, Rectangle srcRect, Rectangle invalidRect, ImageAttributes imgAttributes, bool tile )
		{
			DrawImage( g, image, alphaLevel, destRect, srcRect, invalidRect, imgAttributes, tile, ColorRenderMode.Color );
		}

		#endregion // DrawImage

		#region Windows Vista button overlays

		/// <summary>
		/// The glass highlight of a Windows Vista style button: a translucent white over the upper half,
		/// stronger when hot, weaker when pressed.
		/// </summary>
		public static void DrawWindowsVistaButtonOverlay( ref UIElementDrawParams drawParams, bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver )
		{
			DrawVistaOverlay( ref drawParams, enabled, isMouseDown || isStateButtonDown, isMouseOver );
		}

		public static void DrawWindowsVistaToolbarButtonOverlay( ref UIElementDrawParams drawParams, bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver )
		{
			if ( !isMouseOver && !isMouseDown && !isStateButtonDown )
				return;

			DrawVistaOverlay( ref drawParams, enabled, isMouseDown || isStateButtonDown, isMouseOver );
		}

		private static void DrawVistaOverlay( ref UIElementDrawParams drawParams, bool enabled, bool pressed, bool hot )
		{
			if ( !enabled )
				return;

			Rectangle rect = drawParams.ElementDrawingRect;

			if ( rect.Width <= 0 || rect.Height < 2 )
				return;

			int alpha = pressed ? 40 : ( hot ? 110 : 80 );
			Rectangle upper = new Rectangle( rect.X, rect.Y, rect.Width, rect.Height / 2 );

			using ( SolidBrush brush = new SolidBrush( Color.FromArgb( alpha, Color.White ) ) )
				drawParams.Graphics.FillRectangle( brush, upper );
		}

		#endregion // Windows Vista button overlays
	}
}
