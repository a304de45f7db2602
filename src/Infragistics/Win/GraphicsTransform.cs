using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	/// <summary>
	/// A Graphics object's world transform captured (and, with restore, put back on dispose), used where
	/// drawing leaves GDI+ for device coordinates; and the helpers that move or rotate the graphics.
	/// </summary>
	internal sealed class GraphicsTransform : IDisposable
	{
		private Graphics graphics;
		private Matrix transform;
		private bool restoreOnDispose;

		private GraphicsTransform( Graphics graphics, bool restoreOnDispose )
		{
			this.graphics = graphics;
			this.transform = graphics.Transform;
			this.restoreOnDispose = restoreOnDispose;
		}

		/// <summary>
		/// Captures the graphics' current transform.
		/// </summary>
		internal static GraphicsTransform CacheGraphicsTransform( Graphics graphics )
		{
			return new GraphicsTransform( graphics, false );
		}

		/// <summary>
		/// Captures the graphics' current transform; with <paramref name="restoreOnDispose"/> it is put
		/// back when this object is disposed.
		/// </summary>
		internal static GraphicsTransform CacheGraphicsTransform( Graphics graphics, bool restoreOnDispose )
		{
			return new GraphicsTransform( graphics, restoreOnDispose );
		}

		/// <summary>
		/// Maps the rectangle through the captured transform (to device coordinates).
		/// </summary>
		internal void TransformRectangle( ref Rectangle rect )
		{
			if ( null == this.transform || this.transform.IsIdentity )
				return;

			Point[] points = new Point[] { rect.Location, new Point( rect.Right, rect.Bottom ) };
			this.transform.TransformPoints( points );

			rect = Rectangle.FromLTRB( Math.Min( points[0].X, points[1].X ), Math.Min( points[0].Y, points[1].Y ),
				Math.Max( points[0].X, points[1].X ), Math.Max( points[0].Y, points[1].Y ) );
		}

		/// <summary>
		/// Moves the origin of the graphics by the offsets.
		/// </summary>
		internal static void TranslateGraphics( Graphics graphics, float dx, float dy )
		{
			graphics.TranslateTransform( dx, dy, MatrixOrder.Append );
		}

		/// <summary>
		/// Rotates the graphics by the angle (degrees) around the point.
		/// </summary>
		internal static void RotateGraphicsAt( Graphics graphics, float angle, PointF pivot )
		{
			graphics.TranslateTransform( -pivot.X, -pivot.Y, MatrixOrder.Append );
			graphics.RotateTransform( angle, MatrixOrder.Append );
			graphics.TranslateTransform( pivot.X, pivot.Y, MatrixOrder.Append );
		}

		public void Dispose( )
		{
			if ( null == this.transform )
				return;

			if ( this.restoreOnDispose )
			{
				try
				{
					this.graphics.Transform = this.transform;
				}
				catch ( Exception )
				{
				}
			}

			this.transform.Dispose( );
			this.transform = null;
		}
	}
}
