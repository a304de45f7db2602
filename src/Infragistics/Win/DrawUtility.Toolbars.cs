using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	public partial class DrawUtility
	{
		/// <summary>
		/// Points <paramref name="bitmap"/> to a copy of it in which every pixel of <paramref name="oldColor"/> is
		/// <paramref name="newColor"/> (the ribbon's glyphs draw their foreground in magenta). The original bitmap is
		/// left as it is, for it may be shared (with an appearance or the style's resources); a null bitmap stays null.
		/// </summary>
		internal static void ReplaceColor( ref Bitmap bitmap, Color oldColor, Color newColor )
		{
			if ( bitmap == null )
				return;

			Bitmap copy = new Bitmap( bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb );

			using ( Graphics graphics = Graphics.FromImage( copy ) )
			using ( ImageAttributes attributes = new ImageAttributes( ) )
			{
				ColorMap map = new ColorMap( );
				map.OldColor = oldColor;
				map.NewColor = newColor;
				attributes.SetRemapTable( new ColorMap[] { map } );

				Rectangle rect = new Rectangle( 0, 0, bitmap.Width, bitmap.Height );
				graphics.DrawImage( bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes );
			}

			bitmap = copy;
		}
	}
}
