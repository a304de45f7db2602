using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public partial class DrawUtility
	{
		/// <summary>
		/// Fills the rectangle with the appearance's back colours, converted by the colour render mode (gray scale
		/// or monochrome for printing).
		/// </summary>
		public static void DrawBackColor( Control control, Graphics graphics, ref AppearanceData appearanceData, Rectangle rect, Rectangle invalidRect, bool enabled, AlphaBlendMode alphaBlendMode, ColorRenderMode colorRenderMode )
		{
			AppearanceData converted = appearanceData;
			converted.BackColor = AdjustColor( appearanceData.BackColor, colorRenderMode, true );
			converted.BackColor2 = AdjustColor( appearanceData.BackColor2, colorRenderMode, true );
			DrawBackColor( control, graphics, ref converted, rect, invalidRect, enabled, alphaBlendMode, true );
		}

		/// <summary>
		/// Draws the appearance's background image into the rectangle for the colour render mode.
		/// </summary>
		public static void DrawImageBackground( Graphics graphics, ref AppearanceData appearanceData, AlphaBlendMode alphaBlendMode, Rectangle rect, Control control, Rectangle invalidRect, IDrawCache drawCache, ColorRenderMode colorRenderMode, bool enabled )
		{
			DrawImageBackground( graphics, ref appearanceData, alphaBlendMode, rect, control, invalidRect, drawCache, enabled );
		}

		/// <summary>
		/// The size of the text of the parameters: text whose characters flow vertically is measured as the vertical
		/// flow renderer lays it out; rotated text measures the bounds of the rotated text, which is not wrapped.
		/// </summary>
		public static SizeF MeasureString( ref DrawStringParameters parameters )
		{
			TextOrientationInfo orientation = parameters.TextOrientation;

			if ( null != orientation && TextFlowDirection.Vertical == orientation.FlowDirection )
			{
				int charactersFitted;
				int linesFilled;
				return VerticalFlowTextRenderer.MeasureString( ref parameters, false, out charactersFitted, out linesFilled );
			}

			int degrees = null != orientation ? orientation.Degrees % 360 : 0;
			SizeF size = MeasureString( parameters.Graphics, parameters.Text, parameters.Font, 0 == degrees ? parameters.LayoutSize : SizeF.Empty,
				parameters.FormatResolved, parameters.DrawStringFlags );

			if ( 0 == degrees )
				return size;

			double radians = degrees * Math.PI / 180;
			double cos = Math.Abs( Math.Cos( radians ) );
			double sin = Math.Abs( Math.Sin( radians ) );
			return new SizeF( (float)( size.Width * cos + size.Height * sin ), (float)( size.Width * sin + size.Height * cos ) );
		}
	}
}
