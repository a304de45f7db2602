using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Draws the row selector's state icons into an image of the given size: the active row's
	/// arrow, the pencil of a changed row and the star of the add row.
	/// </summary>
	internal static class ControlPaint2
	{
		/// <summary>
		/// The active row's arrow, pointing right. With another icon in the same image
		/// (withOtherIndicator) the arrow takes the left half.
		/// </summary>
		internal static void DrawActiveRowIndicator( Graphics graphics, Size size, bool withOtherIndicator )
		{
			int width = withOtherIndicator ? size.Width / 2 : size.Width;
			int height = Math.Min( size.Height, width * 2 );
			int top = ( size.Height - height ) / 2;

			graphics.FillPolygon( Brushes.Black, new Point[] {
				new Point( 0, top ),
				new Point( width, top + height / 2 ),
				new Point( 0, top + height ) } );
		}

		/// <summary>
		/// The pencil of a row with changes not yet written, in the right half.
		/// </summary>
		internal static void DrawDataChangedIndicator( Graphics graphics, Size size )
		{
			int left = size.Width / 2;
			int width = size.Width - left;

			using ( Pen pen = new Pen( Color.Black, Math.Max( 1, width / 4 ) ) )
				graphics.DrawLine( pen, left, size.Height - 1, size.Width - 1, 0 );
		}

		/// <summary>
		/// The star of the add row, in the right half.
		/// </summary>
		internal static void DrawAddnewRowIndicator( Graphics graphics, Size size )
		{
			int left = size.Width / 2;
			int width = size.Width - left;
			int middleX = left + width / 2;
			int middleY = size.Height / 2;
			int radius = Math.Max( 1, Math.Min( width, size.Height ) / 2 );

			using ( Pen pen = new Pen( Color.Black ) )
			{
				graphics.DrawLine( pen, middleX - radius, middleY, middleX + radius, middleY );
				graphics.DrawLine( pen, middleX, middleY - radius, middleX, middleY + radius );
				graphics.DrawLine( pen, middleX - radius, middleY - radius, middleX + radius, middleY + radius );
				graphics.DrawLine( pen, middleX - radius, middleY + radius, middleX + radius, middleY - radius );
			}
		}
	}
}
