/*
 * Wraps a DrawCache built on the given Graphics and passes every pen, brush and nearest-colour
 * request through Convert first, so callers using the IDrawCache interface get colours already
 * adjusted to the render mode; Dispose forwards to the wrapped cache.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	/// <summary>
	/// A draw cache for one drawing call: colours are converted for the colour render mode (gray shades,
	/// or black and white for monochrome) and its pens and brushes are disposed with it.
	/// </summary>
	internal sealed class TempDrawCache : IDrawCache, IDisposable
	{
		private DrawCache cache;
		private ColorRenderMode colorRenderMode;

		internal TempDrawCache( Graphics graphics, ColorRenderMode colorRenderMode )
		{
			this.cache = new DrawCache( graphics, null, AlphaBlendMode.Optimized, false, 1f );
			this.colorRenderMode = colorRenderMode;
		}

		private Color Convert( Color color )
		{
			// Empty and transparent colours pass unchanged so they keep meaning "no colour"
			// instead of turning black or white.
			if ( color.IsEmpty || color == Color.Transparent )
				return color;

			switch ( this.colorRenderMode )
			{
				case ColorRenderMode.GrayScale:
					return DrawUtility.ConvertToGrayScale( color );
				case ColorRenderMode.Monochrome:
					// Brightness below half becomes black and the rest white, keeping alpha; for
					// example gray (128,128,128) has brightness 128/255, about 0.502, so it
					// becomes white.
					return color.GetBrightness( ) < 0.5f ? Color.FromArgb( color.A, Color.Black ) : Color.FromArgb( color.A, Color.White );
				default:
					return color;
			}
		}

		public Pen GetPen( DrawCache.PenType penType, Color color )
		{
			return this.cache.GetPen( penType, this.Convert( color ) );
		}

		public Pen CreatePen( Color color )
		{
			return this.cache.CreatePen( this.Convert( color ) );
		}

		public Brush GetBackBrush( Color color )
		{
			return this.cache.GetBackBrush( this.Convert( color ) );
		}

		public HatchBrush GetHatchBrush( HatchStyle hatchStyle, Color foreColor, Color backColor )
		{
			// Both hatch colours are converted, so a monochrome hatch keeps a pattern only when
			// its colours fall on opposite sides of the threshold.
			return this.cache.GetHatchBrush( hatchStyle, this.Convert( foreColor ), this.Convert( backColor ) );
		}

		public Color GetNearestBackColor( Color color )
		{
			return this.cache.GetNearestBackColor( this.Convert( color ) );
		}

		public Color GetNearestForeColor( Color color )
		{
			return this.cache.GetNearestForeColor( this.Convert( color ) );
		}

		public void Dispose( )
		{
			this.cache.Dispose( );
		}
	}
}
