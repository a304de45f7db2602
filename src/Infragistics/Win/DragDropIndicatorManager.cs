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
		private IndicatorForm dropIndicatorForm;
		private Color dropIndicatorColor = SystemColors.Highlight;
		private ArrowSize dropIndicatorArrowSize = ArrowSize.Default;
		private Point dragIndicatorOffset = Point.Empty;

		/// <summary>
		/// Creates the manager of the indicator of a drag of the given elements of a control, shown at the given
		/// opacity.
		/// </summary>
		public DragDropIndicatorManager( Point location, UIElement[] elements, Orientation orientation, Control control, double opacity )
		{
			this.opacity = opacity;
		}

		/// <summary>
		/// Creates the manager of the indicator of a drag in a control, shown at the given opacity.
		/// </summary>
		public DragDropIndicatorManager( Orientation orientation, Control control, double opacity )
			: this( Point.Empty, null, orientation, control, opacity )
		{
		}

		/// <summary>
		/// Sets the image of the indicator.
		/// </summary>
		public void InitializeDragIndicator( Image image )
		{
			if ( this.indicatorForm == null )
				this.indicatorForm = new IndicatorForm( this.opacity );

			this.indicatorForm.BackgroundImage = image;
			if ( image != null )
				this.indicatorForm.Size = image.Size;
		}

		/// <summary>
		/// Sets the image of the indicator and the region of it that shows; outside the region the window is
		/// transparent.
		/// </summary>
		public void InitializeDragIndicator( Image image, Region region )
		{
			this.InitializeDragIndicator( image );
			this.indicatorForm.Region = region;
		}

		/// <summary>
		/// Shows the indicator with its top left corner at the given screen location.
		/// </summary>
		public void ShowDragIndicator( Point location )
		{
			if ( this.indicatorForm == null )
				return;

			location.Offset( this.dragIndicatorOffset );
			this.indicatorForm.Location = location;
			if ( !this.indicatorForm.Visible )
				this.indicatorForm.Show();
		}

		/// <summary>
		/// Shows the indicator at the mouse.
		/// </summary>
		public void ShowDragIndicator()
		{
			this.ShowDragIndicator( Control.MousePosition );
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
		/// How far the drag indicator is shown from the point it is shown at (the mouse position).
		/// </summary>
		public Point DragIndicatorOffset
		{
			get { return this.dragIndicatorOffset; }
			set { this.dragIndicatorOffset = value; }
		}

		/// <summary>
		/// True while the drag indicator is shown.
		/// </summary>
		public bool IsDragIndicatorVisible
		{
			get { return this.indicatorForm != null && this.indicatorForm.Visible; }
		}

		/// <summary>
		/// The screen rectangle of the drag indicator; empty before it was made.
		/// </summary>
		public Rectangle DragIndicatorRectangle
		{
			get { return this.indicatorForm != null ? this.indicatorForm.Bounds : Rectangle.Empty; }
		}

		/// <summary>
		/// The size of the drop indicator: a small one is drawn one pixel thick, a large one three, the default two.
		/// </summary>
		public ArrowSize DropIndicatorArrowSize
		{
			get { return this.dropIndicatorArrowSize; }
			set { this.dropIndicatorArrowSize = value; }
		}

		/// <summary>
		/// Sets the colour of the drop indicator, the bar that marks where the item drops.
		/// </summary>
		public void InitializeDropIndicator( DragDropIndicatorSettings settings )
		{
			if ( settings != null && !settings.Color.IsEmpty )
				this.dropIndicatorColor = settings.Color;
		}

		/// <summary>
		/// Shows the drop indicator at the near or far side (or the middle) of the target's screen rectangle: a bar
		/// across it, upright for a vertical orientation.
		/// </summary>
		public void ShowDropIndicator( Rectangle targetScreenRect, IndicatorAlignment alignment, Orientation orientation )
		{
			int thickness = ArrowSize.Small == this.dropIndicatorArrowSize ? 1 : ArrowSize.Large == this.dropIndicatorArrowSize ? 3 : 2;

			if ( this.dropIndicatorForm == null )
				this.dropIndicatorForm = new IndicatorForm( 1.0 );

			this.dropIndicatorForm.BackColor = this.dropIndicatorColor;

			Rectangle bar;

			if ( orientation == Orientation.Vertical )
			{
				int x = alignment == IndicatorAlignment.Near ? targetScreenRect.Left - thickness
					: alignment == IndicatorAlignment.Far ? targetScreenRect.Right
					: targetScreenRect.Left + ( targetScreenRect.Width - thickness ) / 2;
				bar = new Rectangle( x, targetScreenRect.Top, thickness, targetScreenRect.Height );
			}
			else
			{
				int y = alignment == IndicatorAlignment.Near ? targetScreenRect.Top - thickness
					: alignment == IndicatorAlignment.Far ? targetScreenRect.Bottom
					: targetScreenRect.Top + ( targetScreenRect.Height - thickness ) / 2;
				bar = new Rectangle( targetScreenRect.Left, y, targetScreenRect.Width, thickness );
			}

			this.dropIndicatorForm.Bounds = bar;
			if ( !this.dropIndicatorForm.Visible )
				this.dropIndicatorForm.Show();
		}

		/// <summary>
		/// Hides the drop indicator.
		/// </summary>
		public void HideDropIndicator()
		{
			if ( this.dropIndicatorForm != null )
				this.dropIndicatorForm.Hide();
		}

		/// <summary>
		/// Releases the indicators' windows.
		/// </summary>
		public void Dispose()
		{
			if ( this.indicatorForm != null )
				this.indicatorForm.Dispose();

			if ( this.dropIndicatorForm != null )
				this.dropIndicatorForm.Dispose();

			this.indicatorForm = null;
			this.dropIndicatorForm = null;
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
