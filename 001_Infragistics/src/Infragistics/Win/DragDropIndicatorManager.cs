using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows where a dragged item will drop. The core's drop indicator window takes its shape and arrow
	/// size from these enums; the controls that drag build their indicators through it.
	/// </summary>
	public class DragDropIndicatorManager : IDisposable
	{
		private readonly double opacity;
		private IndicatorForm indicatorForm;

		/// <summary>
		/// Creates the manager of the indicator of a drag of the given elements of a control, shown at the given
		/// opacity.
		/// </summary>
		public DragDropIndicatorManager( Point location, UIElement[] elements, Orientation orientation, Control control, double opacity )
		{
			this.opacity = opacity;
		}

		/// <summary>
		/// Sets the image of the indicator.
		/// </summary>
		public void InitializeDragIndicator( Bitmap image )
		{
			if ( this.indicatorForm == null )
				this.indicatorForm = new IndicatorForm( this.opacity );

			this.indicatorForm.BackgroundImage = image;
			if ( image != null )
				this.indicatorForm.Size = image.Size;
		}

		/// <summary>
		/// Shows the indicator with its top left corner at the given screen location.
		/// </summary>
		public void ShowDragIndicator( Point location )
		{
			if ( this.indicatorForm == null )
				return;

			this.indicatorForm.Location = location;
			if ( !this.indicatorForm.Visible )
				this.indicatorForm.Show();
		}

		/// <summary>
		/// Hides the indicator.
		/// </summary>
		public void HideDragIndicator()
		{
			if ( this.indicatorForm != null )
				this.indicatorForm.Hide();
		}

		/// <summary>
		/// Releases the indicator's window.
		/// </summary>
		public void Dispose()
		{
			if ( this.indicatorForm != null )
				this.indicatorForm.Dispose();

			this.indicatorForm = null;
		}

		/// <summary>
		/// The borderless, half transparent window of the indicator; it never takes the focus.
		/// </summary>
		private class IndicatorForm : Form
		{
			internal IndicatorForm( double opacity )
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.Opacity = opacity;
				this.BackgroundImageLayout = ImageLayout.None;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}

		/// <summary>
		/// The size of the indicator's arrows.
		/// </summary>
		public enum ArrowSize
		{
			Default,
			Small,
			Large
		}

		/// <summary>
		/// The shape of the drop indicator.
		/// </summary>
		public enum IndicatorShape
		{
			Default,
			Arrow,
			Rectangle,
			CustomImage
		}
	}
}
