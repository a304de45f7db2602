using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Pager
{
	/// <summary>
	/// The size a pager gives its control in the space available; a handler may change <see cref="NewControlSize"/>.
	/// </summary>
	public class PagerControlResizeEventArgs : EventArgs
	{
		private readonly Orientation orientation;
		private readonly Size availableSize;
		private readonly Control control;
		private Size newControlSize;

		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public PagerControlResizeEventArgs(Orientation orientation, Size availableSize, Size newControlSize, Control control)
		{
			this.orientation = orientation;
			this.availableSize = availableSize;
			this.newControlSize = newControlSize;
			this.control = control;
		}

		/// <summary>The direction the pager scrolls in.</summary>
		public Orientation Orientation { get { return this.orientation; } }

		/// <summary>The space the pager has for the control.</summary>
		public Size AvailableSize { get { return this.availableSize; } }

		/// <summary>The control being sized.</summary>
		public Control Control { get { return this.control; } }

		/// <summary>The size the control gets.</summary>
		public Size NewControlSize
		{
			get { return this.newControlSize; }
			set { this.newControlSize = value; }
		}
	}

	/// <summary>
	/// Handles the sizing of a pager's control.
	/// </summary>
	public delegate void PagerControlResizeEventHandler(object sender, PagerControlResizeEventArgs e);
}
