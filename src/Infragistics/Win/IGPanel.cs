using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The panel the controls' page, client area and container controls derive from: a panel that takes no
	/// mnemonic while it cannot be selected.
	/// </summary>
	[ToolboxItem(false)]
	public class IGPanel : Panel
	{
		/// <summary>
		/// Processes a mnemonic only while the panel can be selected.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic( char charCode )
		{
			if ( false == this.CanSelect )
				return false;

			return base.ProcessMnemonic( charCode );
		}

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
		/// the panel's offset so the pixels line up; the panel then looks transparent.
		/// </summary>
		protected void PaintTransparentBackground( Graphics g, Rectangle clipRectangle )
		{
			if ( null == this.Parent )
				return;

			Matrix oldMatrix = g.Transform;
			Rectangle adjustedClipRect = clipRectangle;
			adjustedClipRect.Offset( this.Left, this.Top );

			PaintEventArgs args = new PaintEventArgs( g, adjustedClipRect );

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaintBackground( this.Parent, args );
			g.Transform = oldMatrix;

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaint( this.Parent, args );
			g.Transform = oldMatrix;

			oldMatrix.Dispose();
		}
	}
}
