using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The drop shadow of the drop down windows: the room it takes right of and below a window, and
	/// the window that draws it there, owned by the form it shadows.
	/// </summary>
	internal class ShadowManager : IDisposable
	{
		/// <summary>
		/// How far the shadow reaches beyond the window, in pixels.
		/// </summary>
		internal const int ShadowDepth = 4;

		private Form formToShadow;
		private ShadowForm shadowForm;

		/// <summary>
		/// Creates the shadow of the form; it shows once <see cref="Show"/> is called.
		/// </summary>
		internal ShadowManager(Form formToShadow, Rectangle shadowRect, Rectangle exclusionRect, bool shadowRight, bool shadowBottom)
		{
			this.formToShadow = formToShadow;
			this.shadowForm = new ShadowForm(shadowRight, shadowBottom);
		}

		/// <summary>
		/// The form the shadow belongs to.
		/// </summary>
		internal Form FormToShadow
		{
			get { return this.formToShadow; }
		}

		/// <summary>
		/// Shows the shadow right of and below the rectangle, in screen coordinates, leaving out the
		/// excluded rectangle.
		/// </summary>
		internal void Show(Rectangle shadowRect, Rectangle exclusionRect)
		{
			if (null == this.shadowForm || this.shadowForm.IsDisposed)
				return;

			this.shadowForm.Place(shadowRect, exclusionRect);

			if (null != this.formToShadow && !this.formToShadow.IsDisposed)
				this.shadowForm.Owner = this.formToShadow;

			if (!this.shadowForm.Visible)
				this.shadowForm.Show();
		}

		/// <summary>
		/// Hides the shadow.
		/// </summary>
		internal void Hide()
		{
			if (null != this.shadowForm && !this.shadowForm.IsDisposed)
				this.shadowForm.Hide();
		}

		/// <summary>
		/// Closes the shadow window.
		/// </summary>
		public void Dispose()
		{
			if (null != this.shadowForm)
			{
				this.shadowForm.Dispose();
				this.shadowForm = null;
			}

			this.formToShadow = null;
		}

		/// <summary>
		/// A borderless, half transparent window that never takes the focus, cut to the strips of
		/// the shadow.
		/// </summary>
		private class ShadowForm : Form
		{
			private bool shadowRight;
			private bool shadowBottom;

			internal ShadowForm(bool shadowRight, bool shadowBottom)
			{
				this.shadowRight = shadowRight;
				this.shadowBottom = shadowBottom;
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.BackColor = Color.Black;
				this.Opacity = 0.3;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			internal void Place(Rectangle shadowRect, Rectangle exclusionRect)
			{
				Rectangle bounds = shadowRect;
				bounds.Offset(ShadowDepth, ShadowDepth);

				Region region = new Region(new Rectangle(Point.Empty, bounds.Size));
				Rectangle excluded = exclusionRect;
				excluded.Offset(-bounds.X, -bounds.Y);
				region.Exclude(excluded);

				if (!this.shadowRight)
					region.Exclude(new Rectangle(bounds.Width - ShadowDepth, 0, ShadowDepth, bounds.Height));

				if (!this.shadowBottom)
					region.Exclude(new Rectangle(0, bounds.Height - ShadowDepth, bounds.Width, ShadowDepth));

				this.Bounds = bounds;
				this.Region = region;
			}
		}
	}
}
