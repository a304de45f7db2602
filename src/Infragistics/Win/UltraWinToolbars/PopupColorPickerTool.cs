/*
 * Shows a drop-down palette of colour cells and keeps the colour that was last picked. The tool
 * holds the selected colour and the two flags that add the automatic (empty) and transparent
 * cells, and it serializes, clones and copies them. The nested ColorPaletteControl is created on
 * the first read of Control and is refreshed on every read. It paints the cells and frames the one
 * that equals SelectedColor. A left click on a cell calls back into OnColorPicked, which stores
 * the colour, closes the popup and raises ToolClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tool that drops down a palette of colours: clicking a colour makes it the
	/// <see cref="SelectedColor"/>, closes the palette and raises the ToolClick event.
	/// </summary>
	[Serializable]
	public class PopupColorPickerTool : PopupControlContainerToolBase, ISerializable
	{
		#region Member Variables

		/// <summary>
		/// These initial values are also the serialization defaults. GetObjectData writes a value
		/// only when it differs from them, and the deserializing constructor leaves a field at its
		/// initial value when no entry is present, so both places must change together.
		/// </summary>
		private Color selectedColor = Color.Black;
		private bool showAutomaticColor = true;
		private bool showTransparentColor;
		/// <summary>
		/// Created by the Control getter, created again if it has been disposed, and disposed in
		/// OnDispose.
		/// </summary>
		private ColorPaletteControl paletteControl;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a colour picker tool with the key.
		/// </summary>
		public PopupColorPickerTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Creates the tool from its serialized values.
		/// </summary>
		protected PopupColorPickerTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Entries are matched by name, so any entry with another name is skipped, and a value
			// that was not written keeps its initial value.
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "SelectedColor":
						this.selectedColor = (Color)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Color), this.selectedColor);
						break;
					case "ShowAutomaticColor":
						this.showAutomaticColor = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.showAutomaticColor);
						break;
					case "ShowTransparentColor":
						this.showTransparentColor = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.showTransparentColor);
						break;
				}
			}
		}

		/// <summary>
		/// The explicit interface member forwards to the protected override, so a formatter also
		/// reaches any subclass override.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.selectedColor != Color.Black)
				info.AddValue("SelectedColor", this.selectedColor);

			if (!this.showAutomaticColor)
				info.AddValue("ShowAutomaticColor", false);

			if (this.showTransparentColor)
				info.AddValue("ShowTransparentColor", true);
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The colour last picked, or set by the application.
		/// </summary>
		[LocalizedDescription("LD_PopupColorPickerTool_P_SelectedColor")]
		[LocalizedCategory("LC_Behavior")]
		public Color SelectedColor
		{
			get { return this.selectedColor; }
			set
			{
				// An unchanged value returns early, so there is no repaint.
				if (this.selectedColor == value)
					return;

				this.selectedColor = value;

				// The palette may not exist yet. When it does, the repaint moves the highlight
				// frame to the new colour.
				if (this.paletteControl != null)
					this.paletteControl.Invalidate();
			}
		}

		/// <summary>
		/// Whether the palette offers the automatic colour (the empty colour).
		/// </summary>
		[LocalizedDescription("LD_PopupColorPickerTool_P_ShowAutomaticColor")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool ShowAutomaticColor
		{
			get { return this.showAutomaticColor; }
			set { this.showAutomaticColor = value; }
		}

		/// <summary>
		/// Whether the palette offers the transparent colour.
		/// </summary>
		[LocalizedDescription("LD_PopupColorPickerTool_P_ShowTransparentColor")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool ShowTransparentColor
		{
			get { return this.showTransparentColor; }
			set { this.showTransparentColor = value; }
		}

		/// <summary>
		/// The palette the tool drops down.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Control Control
		{
			get
			{
				if (this.paletteControl == null || this.paletteControl.IsDisposed)
					this.paletteControl = new ColorPaletteControl(this);

				// Rebuilding the list on every read makes changes to ShowAutomaticColor or
				// ShowTransparentColor, which only store their flags, appear on the next
				// drop-down. It also resizes the control, and the popup agent sizes its popup from
				// that size.
				this.paletteControl.UpdateColors();
				return this.paletteControl;
			}
		}

		public override UIRole UIRoleOnMenus
		{
			// Null while the tool belongs to no toolbars manager; the same holds for the two roles
			// below.
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.MenuItemPopupColorPicker) : null; }
		}

		public override UIRole UIRoleOnRibbonGroups
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupItemPopupColorPicker) : null; }
		}

		public override UIRole UIRoleOnToolbars
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.ToolbarItemPopupColorPicker) : null; }
		}

		protected override AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.ButtonDropDownGrid; }
		}

		protected override string DefaultAction
		{
			get { return SR.GetString("DefaultAction_Open"); }
		}

		#endregion // Properties

		#region Methods

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			PopupColorPickerTool newTool = new PopupColorPickerTool(this.Key);
			// The clone starts with the same key and then takes the copied state, including the
			// three colour fields.
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			PopupColorPickerTool source = sourceTool as PopupColorPickerTool;
			// When the source is another tool type, only the base state is copied and the colour
			// settings keep their current values.
			if (source == null)
				return;

			this.selectedColor = source.selectedColor;
			this.showAutomaticColor = source.showAutomaticColor;
			this.showTransparentColor = source.showTransparentColor;
		}

		/// <summary>
		/// A colour was clicked on the palette: it becomes the selected colour, the palette
		/// closes and ToolClick is raised.
		/// </summary>
		internal void OnColorPicked(Color color)
		{
			// The colour is stored before ToolClick is raised, so handlers of that event read the
			// new SelectedColor.
			this.SelectedColor = color;
			this.ClosePopup();
			this.OnToolClick();
		}

		protected override void OnDispose()
		{
			if (this.paletteControl != null)
			{
				// The palette is disposed here, and the field is cleared so a later read of
				// Control would build a new one.
				this.paletteControl.Dispose();
				this.paletteControl = null;
			}

			base.OnDispose();
		}

		#endregion // Methods

		#region ColorPaletteControl

		/// <summary>
		/// A grid of colour cells, the selected one framed.
		/// </summary>
		private class ColorPaletteControl : Control
		{
			/// <summary>
			/// Each cell is 16 pixels, with 2 pixels of padding before it and after the last column
			/// or row, so a cell pitch is 18.
			/// </summary>
			private const int CellSize = 16;
			private const int CellPadding = 2;
			private const int Columns = 8;

			/// <summary>
			/// Forty colours fill five rows of eight. The automatic and transparent cells are
			/// appended after them.
			/// </summary>
			private static readonly Color[] StandardColors =
			{
				Color.Black, Color.Brown, Color.Olive, Color.DarkGreen, Color.Teal, Color.Navy, Color.Indigo, Color.DimGray,
				Color.DarkRed, Color.Orange, Color.Goldenrod, Color.Green, Color.DarkCyan, Color.Blue, Color.SlateGray, Color.Gray,
				Color.Red, Color.SandyBrown, Color.YellowGreen, Color.SeaGreen, Color.Aqua, Color.RoyalBlue, Color.Purple, Color.DarkGray,
				Color.Magenta, Color.Gold, Color.Yellow, Color.Lime, Color.Turquoise, Color.DeepSkyBlue, Color.Plum, Color.Silver,
				Color.Pink, Color.Tan, Color.LightYellow, Color.LightGreen, Color.PaleTurquoise, Color.LightBlue, Color.Lavender, Color.White,
			};

			private readonly PopupColorPickerTool tool;
			private readonly List<Color> colors = new List<Color>();

			internal ColorPaletteControl(PopupColorPickerTool tool)
			{
				this.tool = tool;
				// User painting with double buffering, so repaints after a selection change do not
				// flicker.
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
				this.UpdateColors();
			}

			/// <summary>
			/// The automatic and transparent colours the tool offers come after the standard ones.
			/// </summary>
			internal void UpdateColors()
			{
				this.colors.Clear();
				this.colors.AddRange(StandardColors);

				if (this.tool.ShowAutomaticColor)
					this.colors.Add(Color.Empty);

				if (this.tool.ShowTransparentColor)
					this.colors.Add(Color.Transparent);

				// Row count rounded up, for example 41 colours gives (41 + 7) / 8 = 6 rows. The
				// size follows: the width is 8 × 18 + 2 = 146, and the height is 6 × 18 + 2 = 110
				// (92 with only the 40 standard colours).
				int rows = (this.colors.Count + Columns - 1) / Columns;
				this.Size = new Size(Columns * (CellSize + CellPadding) + CellPadding, rows * (CellSize + CellPadding) + CellPadding);
			}

			private Rectangle GetCellRect(int index)
			{
				// Column is index % 8 and row is index / 8. For example, index 9 is column 1, row
				// 1, giving a cell at (20, 20) of 16 × 16.
				return new Rectangle(CellPadding + (index % Columns) * (CellSize + CellPadding), CellPadding + (index / Columns) * (CellSize + CellPadding), CellSize, CellSize);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				e.Graphics.Clear(SystemColors.Menu);

				for (int i = 0; i < this.colors.Count; i++)
				{
					Rectangle cell = this.GetCellRect(i);
					Color color = this.colors[i];

					if (color.IsEmpty || color == Color.Transparent)
					{
						// The automatic and transparent cells are white with a diagonal line.
						e.Graphics.FillRectangle(Brushes.White, cell);
						// The line runs from the bottom-left to the top-right corner of the cell.
						e.Graphics.DrawLine(SystemPens.ControlDark, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Top);
					}
					else
					{
						using (Brush brush = new SolidBrush(color))
							e.Graphics.FillRectangle(brush, cell);
					}

					// One is subtracted because DrawRectangle covers width + 1 pixels; without it
					// the outline would spill one pixel past the cell.
					e.Graphics.DrawRectangle(SystemPens.ControlDark, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);

					if (color == this.tool.SelectedColor)
					{
						Rectangle frame = cell;
						// Inflating by one puts the frame in the 2-pixel padding around the cell,
						// so the cell fill does not cover it.
						frame.Inflate(1, 1);
						e.Graphics.DrawRectangle(SystemPens.Highlight, frame.X, frame.Y, frame.Width - 1, frame.Height - 1);
					}
				}
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);

				// Only a left-button release picks a colour.
				if (e.Button != MouseButtons.Left)
					return;

				for (int i = 0; i < this.colors.Count; i++)
				{
					// A point in the padding between cells matches no cell, so the click does
					// nothing.
					if (this.GetCellRect(i).Contains(e.Location))
					{
						this.tool.OnColorPicked(this.colors[i]);
						return;
					}
				}
			}
		}

		#endregion // ColorPaletteControl
	}
}
