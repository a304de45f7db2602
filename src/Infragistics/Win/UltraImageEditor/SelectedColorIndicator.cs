using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// Shows the image editor's two drawing colours as overlapping squares (the fore colour above and to the left of the
	/// back colour) with a bent arrow beside them that switches the two colours when clicked.
	/// </summary>
	[ToolboxItem(false)]
	[DefaultEvent("ColorsSwitched")]
	public class SelectedColorIndicator : Control
	{
		#region Member Variables

		private Color selectedForeColor = Color.Black;
		private Color selectedBackColor = Color.White;
		private int maximumArrowExtent = 11;

		#endregion // Member Variables

		#region Constructor

		/// <summary>Creates an indicator of black over white.</summary>
		public SelectedColorIndicator()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
				ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Occurs when <see cref="SelectedForeColor"/> changes.</summary>
		public event EventHandler SelectedForeColorChanged;

		/// <summary>Occurs when <see cref="SelectedBackColor"/> changes.</summary>
		public event EventHandler SelectedBackColorChanged;

		/// <summary>Occurs after a click on the arrow switched the fore and back colours.</summary>
		public event EventHandler ColorsSwitched;

		#endregion // Events

		#region Properties

		/// <summary>The fore colour shown.</summary>
		public Color SelectedForeColor
		{
			get { return this.selectedForeColor; }
			set
			{
				if (value == this.selectedForeColor)
					return;

				this.selectedForeColor = value;
				this.Invalidate();

				if (null != this.SelectedForeColorChanged)
					this.SelectedForeColorChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The back colour shown.</summary>
		public Color SelectedBackColor
		{
			get { return this.selectedBackColor; }
			set
			{
				if (value == this.selectedBackColor)
					return;

				this.selectedBackColor = value;
				this.Invalidate();

				if (null != this.SelectedBackColorChanged)
					this.SelectedBackColorChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The largest side, in pixels, of the switch arrow's square.</summary>
		[DefaultValue(11)]
		public int MaximumArrowExtent
		{
			get { return this.maximumArrowExtent; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("value");

				this.maximumArrowExtent = value;
				this.Invalidate();
			}
		}

		/// <summary>The size of a new indicator.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(48, 48); }
		}

		#endregion // Properties

		#region Layout

		// The arrow takes the top right corner; each colour square is two thirds of what is left of the side.
		private int ArrowExtent
		{
			get { return Math.Max(1, Math.Min(this.maximumArrowExtent, Math.Min(this.ClientSize.Width, this.ClientSize.Height) / 3)); }
		}

		private Rectangle ArrowRect
		{
			get
			{
				int extent = this.ArrowExtent;
				return new Rectangle(this.ClientSize.Width - extent, 0, extent, extent);
			}
		}

		private Rectangle ForeColorRect
		{
			get
			{
				int side = this.SquareSide;
				return new Rectangle(0, 0, side, side);
			}
		}

		private Rectangle BackColorRect
		{
			get
			{
				int side = this.SquareSide;
				return new Rectangle(this.ClientSize.Width - side - 1, this.ClientSize.Height - side - 1, side, side);
			}
		}

		private int SquareSide
		{
			get { return Math.Max(2, Math.Min(this.ClientSize.Width, this.ClientSize.Height) * 2 / 3 - 1); }
		}

		#endregion // Layout

		#region Switching

		/// <summary>Switches the fore and back colours when the arrow is clicked.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left && this.ArrowRect.Contains(e.Location))
				this.SwitchColors();
		}

		private void SwitchColors()
		{
			Color foreColor = this.selectedForeColor;
			this.selectedForeColor = this.selectedBackColor;
			this.selectedBackColor = foreColor;
			this.Invalidate();

			if (null != this.ColorsSwitched)
				this.ColorsSwitched(this, EventArgs.Empty);
		}

		#endregion // Switching

		#region Drawing

		/// <summary>Draws the back colour's square, the fore colour's square over it and the switch arrow.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			DrawColorSquare(g, this.BackColorRect, this.selectedBackColor);
			DrawColorSquare(g, this.ForeColorRect, this.selectedForeColor);

			Rectangle arrow = this.ArrowRect;
			int head = Math.Max(2, arrow.Width / 3);

			using (Pen pen = new Pen(this.Enabled ? SystemColors.ControlText : SystemColors.GrayText))
			{
				// A bent line from the left end of the top to the bottom of the right side, with a barb at each end.
				g.DrawLine(pen, arrow.Left + 1, arrow.Top + 1, arrow.Right - 2, arrow.Top + 1);
				g.DrawLine(pen, arrow.Right - 2, arrow.Top + 1, arrow.Right - 2, arrow.Bottom - 2);
				g.DrawLine(pen, arrow.Left + 1, arrow.Top + 1, arrow.Left + 1 + head, arrow.Top + 1 + head);
				g.DrawLine(pen, arrow.Right - 2, arrow.Bottom - 2, arrow.Right - 2 - head, arrow.Bottom - 2 - head);
			}
		}

		private static void DrawColorSquare(Graphics g, Rectangle rect, Color color)
		{
			// A transparent colour shows a hatch of the window colour under it.
			if (color.A < 255)
			{
				using (HatchBrush hatch = new HatchBrush(HatchStyle.SmallCheckerBoard, SystemColors.ControlDark, SystemColors.Window))
					g.FillRectangle(hatch, rect);
			}

			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, rect);

			g.DrawRectangle(SystemPens.ControlDarkDark, rect);
		}

		#endregion // Drawing
	}
}
