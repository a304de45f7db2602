using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The panel the library's container controls derive from: it can draw its parent through
	/// itself, so it looks transparent.
	/// </summary>
	public class IGPanel : Panel
	{
		/// <summary>
		/// False: the panel does not subclass its window, so a derived control that must repaint
		/// when its display rectangle alone changes tracks that change itself.
		/// </summary>
		protected bool CanSubclass
		{
			get { return false; }
		}

		/// <summary>
		/// Paints the parent's background and then its foreground into the panel's area, shifted by
		/// the panel's offset so the pixels line up.
		/// </summary>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRectangle)
		{
			if (null == this.Parent)
				return;

			Matrix oldMatrix = g.Transform;
			Rectangle adjustedClipRect = clipRectangle;
			adjustedClipRect.Offset(this.Left, this.Top);

			PaintEventArgs args = new PaintEventArgs(g, adjustedClipRect);

			g.TranslateTransform(-this.Left, -this.Top, MatrixOrder.Append);
			this.InvokePaintBackground(this.Parent, args);
			g.Transform = oldMatrix;

			g.TranslateTransform(-this.Left, -this.Top, MatrixOrder.Append);
			this.InvokePaint(this.Parent, args);
			g.Transform = oldMatrix;

			oldMatrix.Dispose();
		}
	}
}
