using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The drop shadow of the drop down windows: the room it takes right of and below a window, and the
	/// half transparent windows that show it there.
	/// </summary>
	internal sealed class ShadowManager : IDisposable
	{
		/// <summary>
		/// How far the shadow reaches beyond the window, in pixels.
		/// </summary>
		internal const int ShadowDepth = 4;

		private Form formToShadow;
		private Rectangle bounds;
		private readonly bool rightShadow;
		private readonly bool bottomShadow;
		private Form rightShadowForm;
		private Form bottomShadowForm;

		/// <summary>
		/// Creates the shadow of a form with the given bounds, right of and below them as asked.
		/// </summary>
		internal ShadowManager( Form formToShadow, Rectangle bounds, Rectangle parentRect, bool rightShadow, bool bottomShadow )
		{
			this.formToShadow = formToShadow;
			this.bounds = bounds;
			this.rightShadow = rightShadow;
			this.bottomShadow = bottomShadow;
		}

		/// <summary>
		/// Creates the shadow of a form with the given bounds, right of and below them.
		/// </summary>
		internal ShadowManager( Form formToShadow, Rectangle bounds ) : this( formToShadow, bounds, bounds, true, true )
		{
		}

		/// <summary>
		/// Returns the form whose shadow this is.
		/// </summary>
		internal Form FormToShadow
		{
			get { return this.formToShadow; }
		}

		/// <summary>
		/// Shows the shadow beside the bounds given at creation.
		/// </summary>
		internal void Show()
		{
			if ( this.rightShadow )
				ShowShadowForm( ref this.rightShadowForm, new Rectangle( this.bounds.Right, this.bounds.Top + ShadowDepth, ShadowDepth, this.bounds.Height ) );

			if ( this.bottomShadow )
				ShowShadowForm( ref this.bottomShadowForm, new Rectangle( this.bounds.Left + ShadowDepth, this.bounds.Bottom, this.bounds.Width - ShadowDepth, ShadowDepth ) );
		}

		/// <summary>
		/// Shows the shadow beside new bounds (the form's bounds when it moved or was resized).
		/// </summary>
		internal void Show( Rectangle bounds, Rectangle parentRect )
		{
			this.bounds = bounds;
			this.Show();
		}

		/// <summary>
		/// Hides the shadow.
		/// </summary>
		internal void Hide()
		{
			if ( this.rightShadowForm != null )
				this.rightShadowForm.Hide();

			if ( this.bottomShadowForm != null )
				this.bottomShadowForm.Hide();
		}

		/// <summary>
		/// Hides the shadow and releases its windows.
		/// </summary>
		public void Dispose()
		{
			if ( this.rightShadowForm != null )
				this.rightShadowForm.Dispose();

			if ( this.bottomShadowForm != null )
				this.bottomShadowForm.Dispose();

			this.rightShadowForm = null;
			this.bottomShadowForm = null;
			this.formToShadow = null;
		}

		private void ShowShadowForm( ref Form shadowForm, Rectangle rect )
		{
			if ( shadowForm == null )
			{
				shadowForm = new Form();
				shadowForm.FormBorderStyle = FormBorderStyle.None;
				shadowForm.ShowInTaskbar = false;
				shadowForm.StartPosition = FormStartPosition.Manual;
				shadowForm.BackColor = Color.Black;
				shadowForm.Opacity = 0.25;
				shadowForm.Enabled = false;
			}

			shadowForm.Bounds = rect;
			if ( this.formToShadow != null && this.formToShadow.TopMost )
				shadowForm.TopMost = true;

			shadowForm.Show();
		}
	}
}
