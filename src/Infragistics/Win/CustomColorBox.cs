using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A box of colour buckets to pick a colour from: in the Window style the 48 basic colours and 16 custom colours (a right
	/// click or Enter on a custom bucket picks its colour in the colour dialog), otherwise the 40 standard colours with the
	/// automatic, transparent and "more colours" buttons. The arrow keys move the focus between the buckets; a click, Enter or
	/// Space picks the focused colour and raises <see cref="ColorChanged"/>.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomColorBox : UltraControlBase, IColorPickerChildControl
	{
		#region Member Variables

		private static readonly int[] BasicColors =
		{
			0xFF8080, 0xFFFF80, 0x80FF80, 0x00FF80, 0x80FFFF, 0x0080FF, 0xFF80C0, 0xFF80FF,
			0xFF0000, 0xFFFF00, 0x80FF00, 0x00FF40, 0x00FFFF, 0x0080C0, 0x8080C0, 0xFF00FF,
			0x804040, 0xFF8040, 0x00FF00, 0x008080, 0x004080, 0x8080FF, 0x800040, 0xFF0080,
			0x800000, 0xFF8000, 0x008000, 0x008040, 0x0000FF, 0x0000A0, 0x800080, 0x8000FF,
			0x400000, 0x804000, 0x004000, 0x004040, 0x000080, 0x000040, 0x400040, 0x400080,
			0x000000, 0x808000, 0x808040, 0x808080, 0x408080, 0xC0C0C0, 0x400040, 0xFFFFFF,
		};

		private static readonly int[] StandardColors =
		{
			0x000000, 0x993300, 0x333300, 0x003300, 0x003366, 0x000080, 0x333399, 0x333333,
			0x800000, 0xFF6600, 0x808000, 0x008000, 0x008080, 0x0000FF, 0x666699, 0x808080,
			0xFF0000, 0xFF9900, 0x99CC00, 0x339966, 0x33CCCC, 0x3366FF, 0x800080, 0x969696,
			0xFF00FF, 0xFFCC00, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x00CCFF, 0x993366, 0xC0C0C0,
			0xFF99CC, 0xFFCC99, 0xFFFF99, 0xCCFFCC, 0xCCFFFF, 0x99CCFF, 0xCC99FF, 0xFFFFFF,
		};

		private const int CustomColorCount = 16;
		private const int Columns = 8;

		private CustomColor[] windowColorBoxes;
		private CustomColor[] standardColorBoxes;
		private readonly CustomColor moreColorsItem = new CustomColor(Color.Empty);
		private readonly CustomColor automaticColorItem = new CustomColor(SystemColors.WindowText);
		private readonly CustomColor transparentColorItem = new CustomColor(Color.Transparent);

		private CustomColorBoxDisplayStyle displayStyle = CustomColorBoxDisplayStyle.Window;
		private bool showAutomaticColorButton;
		private DefaultableBoolean showTransparentColor = DefaultableBoolean.Default;
		private Color color = Color.Empty;
		private CustomColorBoxUIElement controlElement;
		private System.Windows.Forms.ToolTip toolTip;
		private ColorPickerControlSelectionCommittedDelegate selectionCommittedDelegate;

		#endregion // Member Variables

		#region Constructor

		/// <summary>Creates the colour box in the Window style.</summary>
		public CustomColorBox()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Occurs when a colour is picked.</summary>
		public event EventHandler ColorChanged;

		/// <summary>Picks a colour: it becomes <see cref="Color"/> and is reported to the handlers and the host.</summary>
		internal void FireColorChanged(Color value)
		{
			if (value.IsEmpty)
				return;

			this.Color = value;

			if (null != this.ColorChanged)
				this.ColorChanged(this, EventArgs.Empty);

			if (null != this.selectionCommittedDelegate)
				this.selectionCommittedDelegate(value, false);
		}

		/// <summary>Picks a colour with the mouse.</summary>
		internal void FireColorChanged(Color value, MouseEventArgs e)
		{
			this.FireColorChanged(value);
		}

		#endregion // Events

		#region Properties

		/// <summary>The picked colour; the bucket of that colour shows as selected.</summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				this.color = value;
				this.UIElement.SelectedColor = value;
			}
		}

		/// <summary>How the box draws itself and which buckets it shows.</summary>
		[DefaultValue(CustomColorBoxDisplayStyle.Window)]
		public CustomColorBoxDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set
			{
				if (value == this.displayStyle)
					return;

				this.displayStyle = value;
				this.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>True to show the automatic colour button above the standard colours.</summary>
		[DefaultValue(false)]
		public bool ShowAutomaticColorButton
		{
			get { return this.showAutomaticColorButton; }
			set
			{
				this.showAutomaticColorButton = value;
				this.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>The colour of the automatic colour button.</summary>
		public Color AutomaticColor
		{
			get { return this.automaticColorItem.Color; }
			set
			{
				this.automaticColorItem.Color = value;
				this.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>True to show the transparent colour button above the standard colours; not shown by default.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean ShowTransparentColor
		{
			get { return this.showTransparentColor; }
			set
			{
				this.showTransparentColor = value;
				this.UIElement.DirtyChildElements(true);
			}
		}

		internal bool ShowTransparentColorResolved
		{
			get { return this.showTransparentColor == DefaultableBoolean.True; }
		}

		/// <summary>True in the Window style, which shows the basic and custom colours.</summary>
		internal bool DisplaysCustomColors
		{
			get { return this.displayStyle == CustomColorBoxDisplayStyle.Window; }
		}

		/// <summary>The custom colours (the customizable buckets of the Window style).</summary>
		public Color[] CustomColors
		{
			get
			{
				Color[] colors = new Color[CustomColorCount];
				CustomColor[] boxes = this.WindowColorBoxes;

				for (int i = 0; i < CustomColorCount; i++)
					colors[i] = boxes[BasicColors.Length + i].Color;

				return colors;
			}
			set
			{
				CustomColor[] boxes = this.WindowColorBoxes;

				for (int i = 0; null != value && i < CustomColorCount && i < value.Length; i++)
					boxes[BasicColors.Length + i].Color = value[i];

				this.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>The colour buckets of the grid, row by row.</summary>
		internal CustomColor[] ColorBoxes
		{
			get { return this.DisplaysCustomColors ? this.WindowColorBoxes : this.StandardColorBoxes; }
		}

		private CustomColor[] WindowColorBoxes
		{
			get
			{
				if (null == this.windowColorBoxes)
				{
					this.windowColorBoxes = new CustomColor[BasicColors.Length + CustomColorCount];

					for (int i = 0; i < BasicColors.Length; i++)
						this.windowColorBoxes[i] = new CustomColor(Color.FromArgb(255, Color.FromArgb(BasicColors[i])));

					for (int i = BasicColors.Length; i < this.windowColorBoxes.Length; i++)
						this.windowColorBoxes[i] = new CustomColor(Color.White);
				}

				return this.windowColorBoxes;
			}
		}

		private CustomColor[] StandardColorBoxes
		{
			get
			{
				if (null == this.standardColorBoxes)
				{
					this.standardColorBoxes = new CustomColor[StandardColors.Length];

					for (int i = 0; i < StandardColors.Length; i++)
						this.standardColorBoxes[i] = new CustomColor(Color.FromArgb(255, Color.FromArgb(StandardColors[i])));
				}

				return this.standardColorBoxes;
			}
		}

		internal CustomColor MoreColorsItem
		{
			get { return this.moreColorsItem; }
		}

		internal CustomColor AutomaticColorItem
		{
			get { return this.automaticColorItem; }
		}

		internal CustomColor TransparentColorItem
		{
			get { return this.transparentColorItem; }
		}

		/// <summary>The control's main element.</summary>
		[Browsable(false)]
		public CustomColorBoxUIElement UIElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new CustomColorBoxUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The size the buckets and buttons need.</summary>
		protected override Size DefaultSize
		{
			get { return this.GetPreferredSize(Size.Empty); }
		}

		/// <summary>The size the buckets and buttons need.</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			if (this.DisplaysCustomColors)
				return new Size(8 + Columns * 24, 8 + 8 * 24);

			int height = 2 + 5 * 18 + 2 + 24;

			if (this.showAutomaticColorButton)
				height += 24;

			if (this.ShowTransparentColorResolved)
				height += 24;

			return new Size(6 + Columns * 18, height);
		}

		#endregion // Properties

		#region Navigation

		/// <summary>
		/// The bucket next to <paramref name="from"/> in the direction: the buckets stand in rows of eight, with the automatic and
		/// transparent buttons above them and the "more colours" button below them, each a row of its own; null at an edge.
		/// </summary>
		internal CustomColor Navigate(CustomColor from, AccessibleNavigation direction)
		{
			System.Collections.Generic.List<CustomColor[]> rows = new System.Collections.Generic.List<CustomColor[]>();

			if (!this.DisplaysCustomColors && this.showAutomaticColorButton)
				rows.Add(new CustomColor[] { this.automaticColorItem });

			if (!this.DisplaysCustomColors && this.ShowTransparentColorResolved)
				rows.Add(new CustomColor[] { this.transparentColorItem });

			CustomColor[] boxes = this.ColorBoxes;

			for (int start = 0; start < boxes.Length; start += Columns)
			{
				CustomColor[] row = new CustomColor[Math.Min(Columns, boxes.Length - start)];
				Array.Copy(boxes, start, row, 0, row.Length);
				rows.Add(row);
			}

			if (!this.DisplaysCustomColors)
				rows.Add(new CustomColor[] { this.moreColorsItem });

			for (int r = 0; r < rows.Count; r++)
			{
				int c = Array.IndexOf(rows[r], from);

				if (c < 0)
					continue;

				switch (direction)
				{
					case AccessibleNavigation.Left:
						return c > 0 ? rows[r][c - 1] : null;
					case AccessibleNavigation.Right:
						return c < rows[r].Length - 1 ? rows[r][c + 1] : null;
					case AccessibleNavigation.Up:
						return r > 0 ? rows[r - 1][Math.Min(c, rows[r - 1].Length - 1)] : null;
					case AccessibleNavigation.Down:
						return r < rows.Count - 1 ? rows[r + 1][Math.Min(c, rows[r + 1].Length - 1)] : null;
					default:
						return null;
				}
			}

			return boxes.Length > 0 ? boxes[0] : null;
		}

		/// <summary>Tells accessibility clients about the bucket (its index in the grid, -1 for the buttons).</summary>
		internal void InternalNotifyAccessibleClients(AccessibleEvents accEvent, CustomColor customColor)
		{
			if (this.IsHandleCreated)
				this.AccessibilityNotifyClients(accEvent, Array.IndexOf(this.ColorBoxes, customColor));
		}

		/// <summary>Shows <paramref name="text"/> as the box's tool tip.</summary>
		internal void ShowToolTip(string text)
		{
			if (null == this.toolTip)
				this.toolTip = new System.Windows.Forms.ToolTip();

			this.toolTip.SetToolTip(this, text ?? string.Empty);
		}

		#endregion // Navigation

		#region Keyboard

		/// <summary>The arrow keys move the focus between the buckets.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Enter:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>Hands the key to <see cref="IColorPickerChildControl.ProcessKey"/>.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (!e.Handled && ((IColorPickerChildControl)this).ProcessKey(e.KeyData))
				e.Handled = true;
		}

		bool IColorPickerChildControl.ProcessKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					this.UIElement.ShiftFocus(keyData);
					return true;
				case Keys.Enter:
				case Keys.Space:
					this.UIElement.ProcessFocusedElement();
					return true;
				case Keys.Escape:
					if (null != this.selectionCommittedDelegate)
						this.selectionCommittedDelegate(this.color, true);
					return true;
			}

			return false;
		}

		ColorPickerControlSelectionCommittedDelegate IColorPickerChildControl.SelectionCommittedDelegate
		{
			get { return this.selectionCommittedDelegate; }
			set { this.selectionCommittedDelegate = value; }
		}

		#endregion // Keyboard

		#region Dispose

		/// <summary>Releases the element and the tool tip.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != this.controlElement)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				if (null != this.toolTip)
				{
					this.toolTip.Dispose();
					this.toolTip = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Dispose
	}
}
