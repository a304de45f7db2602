using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// An editor of a small image (an icon or a button image): the control shows the image magnified, each pixel a square, and
	/// draws on it with the mouse in its <see cref="EditMode"/> (points, lines, rectangles, fills, erasing) in the
	/// <see cref="DrawingForeColor"/> (left button) or <see cref="DrawingBackColor"/> (right button). A stroke is drawn on a
	/// working copy of the image and becomes part of the <see cref="Image"/> when it ends.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultProperty("Image")]
	[DefaultEvent("ImageChanged")]
	public partial class UltraImageEditor : UltraControlBase
	{
		#region Member Variables

		private int[,] image = new int[16, 16];
		private int[,] editImage = new int[16, 16];
		private readonly Stack<EditInfo> undoStack = new Stack<EditInfo>();
		private readonly Stack<EditInfo> redoStack = new Stack<EditInfo>();
		private bool modified;
		private Color drawingForeColor = Color.Black;
		private Color drawingBackColor = Color.White;
		private ImageEditMode editMode = ImageEditMode.DrawPoint;
		private EditStateBase state;
		private readonly Dictionary<ImageEditMode, EditStateBase> states = new Dictionary<ImageEditMode, EditStateBase>();
		private MouseButtons pressedMouseButton = MouseButtons.None;
		private Point mousePosition = new Point(-1, -1);
		private Point lastVirtualPosition = new Point(-1, -1);
		private Rectangle darkRect = Rectangle.Empty;
		private ImageEditorUIElement controlElement;

		#endregion // Member Variables

		#region Constructor

		/// <summary>Creates an editor of a transparent image of 16 by 16 pixels.</summary>
		public UltraImageEditor()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		#endregion // Constructor

		#region Events

		/// <summary>Occurs when a stroke ends and the image takes it.</summary>
		public event EventHandler ImageChanged;

		/// <summary>Occurs after an edit of the image (a stroke, a command, an undo or a redo); the arguments hold the image.</summary>
		public event AfterImageEditedEventHandler AfterImageEdited;

		/// <summary>Occurs when the mouse moves to another pixel of the image or off the image.</summary>
		public event MouseVirtualPositionChangedEventHandler MouseVirtualPositionChanged;

		/// <summary>Occurs when <see cref="EditMode"/> changes.</summary>
		public event EventHandler EditModeChanged;

		/// <summary>Occurs while a stroke draws on the working copy of the image; the arguments hold the image as drawn so far.</summary>
		public event DuringImageEditEventHandler DuringImageEdit;

		internal void FireDuringImageEdit()
		{
			if (null != this.DuringImageEdit)
				this.DuringImageEdit(this, new DuringImageEditEventArgs(ToBitmap(this.editImage)));
		}

		#endregion // Events

		#region Properties

		/// <summary>The image edited (a copy: setting it again changes the editor's image).</summary>
		public Bitmap Image
		{
			get { return ToBitmap(this.image); }
			set
			{
				if (null == value)
					throw new ArgumentNullException("value");

				this.EndSelection();

				// The image's pixels come indexed [row, column]; the editor keeps them [x, y].
				int[,] rows = ConvertBitmapToIntMatrix(value);
				int width = value.Width, height = value.Height;
				this.image = new int[width, height];

				for (int x = 0; x < width; x++)
					for (int y = 0; y < height; y++)
						this.image[x, y] = rows[y, x];

				this.ClearUndoStack();
				this.ResetEditImage();
				this.RepaintMagView();
			}
		}

		private static Bitmap ToBitmap(int[,] pixels)
		{
			int width = pixels.GetLength(0), height = pixels.GetLength(1);
			Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			for (int x = 0; x < width; x++)
				for (int y = 0; y < height; y++)
					bitmap.SetPixel(x, y, Color.FromArgb(pixels[x, y]));

			return bitmap;
		}

		/// <summary>The colour of the left button.</summary>
		public Color DrawingForeColor
		{
			get { return this.drawingForeColor; }
			set { this.drawingForeColor = value; }
		}

		/// <summary>The colour of the right button (and the inside of a filled rectangle drawn with the left one).</summary>
		public Color DrawingBackColor
		{
			get { return this.drawingBackColor; }
			set { this.drawingBackColor = value; }
		}

		/// <summary>What the mouse does to the image.</summary>
		/// <exception cref="NotSupportedException">DrawAirbrush and DrawArc: the airbrush and arc tools are not supported.</exception>
		[DefaultValue(ImageEditMode.DrawPoint)]
		public ImageEditMode EditMode
		{
			get { return this.editMode; }
			set
			{
				EditStateBase newState = this.GetState(value);
				this.EndSelection();
				bool changed = value != this.editMode;
				this.editMode = value;
				this.state = newState;
				this.ResetEditImage();
				this.RepaintMagView();

				if (changed && null != this.EditModeChanged)
					this.EditModeChanged(this, EventArgs.Empty);
			}
		}

		private EditStateBase GetState(ImageEditMode mode)
		{
			EditStateBase result;

			if (this.states.TryGetValue(mode, out result))
				return result;

			switch (mode)
			{
				case ImageEditMode.DrawPoint:
					result = new DrawPointState(this);
					break;
				case ImageEditMode.DrawLine:
					result = new DrawLineState(this);
					break;
				case ImageEditMode.DrawRectangleOutline:
					result = new DrawRectangleOutlineState(this);
					break;
				case ImageEditMode.DrawFilledRectangleWithOutline:
					result = new DrawFilledRectangleWithOutlineState(this);
					break;
				case ImageEditMode.Fill:
					result = new FillState(this);
					break;
				case ImageEditMode.Erase:
					result = new EraseState(this);
					break;
				case ImageEditMode.EraseColor:
					result = new EraseColorState(this);
					break;
				case ImageEditMode.DrawBrush:
					result = new DrawBrushState(this);
					break;
				case ImageEditMode.DrawFilledRectangle:
					result = new DrawFilledRectangleState(this);
					break;
				case ImageEditMode.DrawEllipseOutline:
				case ImageEditMode.DrawFilledEllipse:
				case ImageEditMode.DrawFilledEllipseWithOutline:
					result = new DrawEllipseState(this, mode);
					break;
				case ImageEditMode.ColorSelect:
					result = new ColorSelectState(this);
					break;
				case ImageEditMode.SelectRectangle:
					result = new SelectRectangleState(this);
					break;
				case ImageEditMode.DrawText:
					result = new DrawTextState(this) { Font = this.DrawingFont };
					break;
				default:
					throw new NotSupportedException("The " + mode + " edit mode is not supported.");
			}

			this.states[mode] = result;
			return result;
		}

		private EditStateBase State
		{
			get
			{
				if (null == this.state)
					this.state = this.GetState(this.editMode);

				return this.state;
			}
		}

		/// <summary>The working copy of the image a stroke draws on, indexed [x, y] (ARGB values).</summary>
		internal int[,] EditImage
		{
			get { return this.editImage; }
			set { this.editImage = value; }
		}

		/// <summary>The button pressed on the magnified view, None once released.</summary>
		internal MouseButtons PressedMouseButton
		{
			get { return this.pressedMouseButton; }
		}

		/// <summary>True while the mouse is over the magnified image.</summary>
		internal bool IsMouseOverBlowUp
		{
			get { return this.BlowUpRect.Contains(this.mousePosition); }
		}

		/// <summary>The pixels shown darkened (the brush of the colour eraser).</summary>
		internal Rectangle DarkRect
		{
			get { return this.darkRect; }
			set
			{
				if (value == this.darkRect)
					return;

				this.darkRect = value;
				this.RepaintMagView();
			}
		}

		/// <summary>
		/// The side of a pixel in the magnified view: the largest that fits the image in the control, or the
		/// <see cref="MagnificationLevel"/> when <see cref="AutoFitMagnifiedView"/> is off.
		/// </summary>
		internal int Zoom
		{
			get
			{
				if (!this.autoFitMagnifiedView)
					return Math.Max(1, (int)this.magnificationLevel);

				Size client = this.ClientSize;
				return Math.Max(1, Math.Min(client.Width / this.image.GetLength(0), client.Height / this.image.GetLength(1)));
			}
		}

		/// <summary>The magnified image in the control.</summary>
		internal Rectangle BlowUpRect
		{
			get
			{
				int zoom = this.Zoom;
				return new Rectangle(0, 0, this.image.GetLength(0) * zoom, this.image.GetLength(1) * zoom);
			}
		}

		#endregion // Properties

		#region Editing

		/// <summary>Drops what the stroke drew: the working copy takes the image again.</summary>
		internal void ResetEditImage()
		{
			if (this.editImage.GetLength(0) != this.image.GetLength(0) || this.editImage.GetLength(1) != this.image.GetLength(1))
				this.editImage = new int[this.image.GetLength(0), this.image.GetLength(1)];

			Array.Copy(this.image, this.editImage, this.image.Length);

			SelectRectangleState select = this.state as SelectRectangleState;
			if (null != select)
				select.EditImageReset();
		}

		/// <summary>The selection or text tool drops its selection, the image taking it where it is.</summary>
		private void EndSelection()
		{
			SelectRectangleState select = this.state as SelectRectangleState;
			if (null != select && !select.SelectionRectangle.IsEmpty)
				select.ResetSelection(true);
		}

		/// <summary>The undo step back to <paramref name="image"/>, with what the current state keeps of its own.</summary>
		private EditInfo CreateEditInfo(int[,] image)
		{
			EditInfo ei = new EditInfo(image, this.State.EditMode);
			this.State.PopulateEditInfo(ei);
			return ei;
		}

		/// <summary>
		/// Takes the image back to the step (and, when the step says so, the mode and its state); returns the step that takes
		/// it back to what it is now.
		/// </summary>
		private EditInfo ApplyEditInfo(EditInfo ei)
		{
			this.State.BeforeEditInfoApplied();
			EditInfo back = this.CreateEditInfo(this.image);
			this.image = ei.Image;

			if (ei.ChangeState && ei.EditMode != this.editMode)
			{
				this.editMode = ei.EditMode;
				this.state = this.GetState(ei.EditMode);

				if (null != this.EditModeChanged)
					this.EditModeChanged(this, EventArgs.Empty);
			}

			// Undo can give the text tool another font; the editor's drawing font follows it.
			DrawTextState text = this.State as DrawTextState;
			bool fontChanges = null != text && text.WillFontChange(ei);

			this.State.AfterEditInfoApplied(ei);
			this.ResetEditImage();
			this.OnImageEdited();

			if (fontChanges)
				this.DrawingFont = text.Font;

			return back;
		}

		/// <summary>The image takes what the stroke drew; raises <see cref="ImageChanged"/>.</summary>
		internal void CommitChanges()
		{
			this.undoStack.Push(this.CreateEditInfo((int[,])this.image.Clone()));
			this.redoStack.Clear();
			Array.Copy(this.editImage, this.image, this.image.Length);
			this.OnImageEdited();
		}

		/// <summary>The image takes <paramref name="pixels"/> (of any size) as one edit that can be undone.</summary>
		internal void CommitImage(int[,] pixels)
		{
			this.EndSelection();
			this.undoStack.Push(this.CreateEditInfo(this.image));
			this.redoStack.Clear();
			this.image = pixels;
			this.ResetEditImage();
			this.OnImageEdited();
		}

		private void OnImageEdited()
		{
			this.modified = true;
			this.RepaintMagView();

			if (null != this.ImageChanged)
				this.ImageChanged(this, EventArgs.Empty);

			if (null != this.AfterImageEdited)
				this.AfterImageEdited(this, new AfterImageEditedEventArgs(ToBitmap(this.image)));
		}

		/// <summary>Cancels the stroke in progress, or takes back the last one.</summary>
		public void Undo()
		{
			if (this.State.Undo())
			{
				this.RepaintMagView();
				return;
			}

			if (this.undoStack.Count == 0)
				return;

			this.redoStack.Push(this.ApplyEditInfo(this.undoStack.Pop()));
		}

		/// <summary>Does again the last edit that <see cref="Undo"/> took back.</summary>
		public void Redo()
		{
			if (this.redoStack.Count == 0)
				return;

			this.undoStack.Push(this.ApplyEditInfo(this.redoStack.Pop()));
		}

		/// <summary>Whether there is an edit that <see cref="Undo"/> takes back.</summary>
		[Browsable(false)]
		public bool CanUndo
		{
			get { return this.undoStack.Count > 0; }
		}

		/// <summary>Whether there is an edit that <see cref="Redo"/> does again.</summary>
		[Browsable(false)]
		public bool CanRedo
		{
			get { return this.redoStack.Count > 0; }
		}

		/// <summary>Forgets the edits that could be undone or done again.</summary>
		public void ClearUndoStack()
		{
			this.undoStack.Clear();
			this.redoStack.Clear();
		}

		/// <summary>Whether the image was edited since it was set or <see cref="ResetModified"/> was called.</summary>
		[Browsable(false)]
		public bool Modified
		{
			get { return this.modified; }
		}

		/// <summary>Marks the image as not edited.</summary>
		public void ResetModified()
		{
			this.modified = false;
		}

		private void SetEditPixel(int x, int y, int argb)
		{
			if (x >= 0 && y >= 0 && x < this.editImage.GetLength(0) && y < this.editImage.GetLength(1))
				this.editImage[x, y] = argb;
		}

		/// <summary>Draws a line of pixels from <paramref name="from"/> to <paramref name="to"/> on the working copy.</summary>
		internal void DrawLineOnEditImage(Color color, Point from, Point to)
		{
			int argb = color.ToArgb();
			int dx = Math.Abs(to.X - from.X), dy = -Math.Abs(to.Y - from.Y);
			int sx = from.X < to.X ? 1 : -1, sy = from.Y < to.Y ? 1 : -1;
			int error = dx + dy;
			int x = from.X, y = from.Y;

			while (true)
			{
				this.SetEditPixel(x, y, argb);

				if (x == to.X && y == to.Y)
					break;

				int doubled = 2 * error;

				if (doubled >= dy)
				{
					error += dy;
					x += sx;
				}

				if (doubled <= dx)
				{
					error += dx;
					y += sy;
				}
			}
		}

		/// <summary>Draws the edge pixels of the rectangle on the working copy.</summary>
		internal void DrawRectangleOutlineOnEditImage(Color color, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			Point topRight = new Point(rect.Right - 1, rect.Top);
			Point bottomLeft = new Point(rect.Left, rect.Bottom - 1);
			Point bottomRight = new Point(rect.Right - 1, rect.Bottom - 1);

			this.DrawLineOnEditImage(color, rect.Location, topRight);
			this.DrawLineOnEditImage(color, topRight, bottomRight);
			this.DrawLineOnEditImage(color, bottomRight, bottomLeft);
			this.DrawLineOnEditImage(color, bottomLeft, rect.Location);
		}

		/// <summary>
		/// Sets every pixel of the rectangle on the working copy: in the colour, or in the <see cref="DrawingGradientStyle"/>
		/// from the colour to the other drawing colour.
		/// </summary>
		internal void DrawFilledRectangleOnEditImage(Color color, Rectangle rect)
		{
			int argb = color.ToArgb();
			int otherArgb = (color == this.drawingForeColor ? this.drawingBackColor : this.drawingForeColor).ToArgb();

			for (int x = rect.Left; x < rect.Right; x++)
				for (int y = rect.Top; y < rect.Bottom; y++)
					this.SetEditPixel(x, y, this.GetGradientColor(argb, otherArgb, x, y, rect));
		}

		/// <summary>
		/// Fills the pixels joined to <paramref name="virtualPosition"/> (left, right, up and down) that have its colour with
		/// <paramref name="argb"/>; the image takes the fill.
		/// </summary>
		internal void Fill(Point virtualPosition, int argb)
		{
			int width = this.editImage.GetLength(0), height = this.editImage.GetLength(1);

			if (virtualPosition.X < 0 || virtualPosition.Y < 0 || virtualPosition.X >= width || virtualPosition.Y >= height)
				return;

			int target = this.editImage[virtualPosition.X, virtualPosition.Y];

			if (target == argb)
				return;

			Stack<Point> pending = new Stack<Point>();
			pending.Push(virtualPosition);

			while (pending.Count > 0)
			{
				Point p = pending.Pop();

				if (p.X < 0 || p.Y < 0 || p.X >= width || p.Y >= height || this.editImage[p.X, p.Y] != target)
					continue;

				this.editImage[p.X, p.Y] = argb;
				pending.Push(new Point(p.X + 1, p.Y));
				pending.Push(new Point(p.X - 1, p.Y));
				pending.Push(new Point(p.X, p.Y + 1));
				pending.Push(new Point(p.X, p.Y - 1));
			}

			this.FireDuringImageEdit();
			this.CommitChanges();
		}

		#endregion // Editing

		#region Mouse

		private Point ToVirtual(Point clientPoint)
		{
			int zoom = this.Zoom;
			return new Point((int)Math.Floor((double)clientPoint.X / zoom), (int)Math.Floor((double)clientPoint.Y / zoom));
		}

		/// <summary>Starts a stroke at the pixel pressed.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			this.mousePosition = e.Location;
			this.pressedMouseButton = this.pressedMouseButton == MouseButtons.None ? e.Button : this.pressedMouseButton | e.Button;
			this.State.MouseDown(this.ToVirtual(e.Location));
		}

		/// <summary>Carries the stroke to the pixel the mouse is over.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			this.mousePosition = e.Location;
			Point virtualPosition = this.ToVirtual(e.Location);
			this.Cursor = this.State.Cursor;

			if (virtualPosition == this.lastVirtualPosition)
				return;

			Point oldVirtualPosition = this.lastVirtualPosition;
			this.lastVirtualPosition = virtualPosition;
			this.State.ShowMousedOverPixel(oldVirtualPosition, virtualPosition);
			this.OnMouseVirtualPositionChanged(virtualPosition);

			if (this.pressedMouseButton != MouseButtons.None)
				this.State.MouseMove(virtualPosition);
		}

		private void OnMouseVirtualPositionChanged(Point virtualPosition)
		{
			if (null == this.MouseVirtualPositionChanged)
				return;

			bool isInBitmap = virtualPosition.X >= 0 && virtualPosition.Y >= 0 &&
				virtualPosition.X < this.image.GetLength(0) && virtualPosition.Y < this.image.GetLength(1);

			this.MouseVirtualPositionChanged(this, new MouseVirtualPositionChangedEventArgs(virtualPosition.X, virtualPosition.Y, isInBitmap));
		}

		/// <summary>Ends the stroke at the pixel released.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			this.mousePosition = e.Location;
			this.State.MouseUp(this.ToVirtual(e.Location));
			this.pressedMouseButton &= ~e.Button;
		}

		/// <summary>The state shows the pixel the mouse is over again.</summary>
		internal void ShowMousedOverPixel()
		{
			this.State.ShowMousedOverPixel(this.lastVirtualPosition, this.lastVirtualPosition);
		}

		/// <summary>Hands the key to the state (Delete clears the selection).</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			this.State.KeyDown(e);
		}

		/// <summary>The text tool types the character.</summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			DrawTextState text = this.State as DrawTextState;
			if (null != text)
				text.KeyPress(e);
		}

		/// <summary>Clears the position of the mouse once it leaves the editor.</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.mousePosition = new Point(-1, -1);
			this.lastVirtualPosition = new Point(-1, -1);
			this.DarkRect = Rectangle.Empty;
			this.OnMouseVirtualPositionChanged(this.lastVirtualPosition);
		}

		#endregion // Mouse

		#region Drawing

		internal void RepaintMagView()
		{
			this.Invalidate();
		}

		internal void RepaintVirtualRectangle(Rectangle virtualRect)
		{
			int zoom = this.Zoom;
			this.Invalidate(new Rectangle(virtualRect.X * zoom, virtualRect.Y * zoom, virtualRect.Width * zoom, virtualRect.Height * zoom));
		}

		/// <summary>The control's main element, which draws the magnified image.</summary>
		[Browsable(false)]
		public UIElement UIElement
		{
			get { return this.MainElement; }
		}

		private ImageEditorUIElement MainElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new ImageEditorUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.MainElement; }
		}

		/// <summary>The size of a new editor.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(160, 160); }
		}

		/// <summary>Draws the working copy of the image, a square of the zoom's side for each pixel.</summary>
		internal void DrawMagView(Graphics graphics)
		{
			int zoom = this.Zoom;

			for (int x = 0; x < this.editImage.GetLength(0); x++)
			{
				for (int y = 0; y < this.editImage.GetLength(1); y++)
				{
					Color color = Color.FromArgb(this.editImage[x, y]);
					Rectangle cell = new Rectangle(x * zoom, y * zoom, zoom, zoom);

					// A transparent pixel shows the window colour (hatched in the TransparentHatchColor when it is set);
					// a part transparent one is blended over it.
					if (color.A < 255)
					{
						graphics.FillRectangle(SystemBrushes.Window, cell);

						if (this.transparentHatchColor.A > 0 && zoom > 2)
						{
							using (System.Drawing.Drawing2D.HatchBrush hatch = new System.Drawing.Drawing2D.HatchBrush(
								System.Drawing.Drawing2D.HatchStyle.Percent20, this.transparentHatchColor, Color.Transparent))
								graphics.FillRectangle(hatch, cell);
						}
					}

					using (SolidBrush brush = new SolidBrush(color))
						graphics.FillRectangle(brush, cell);

					if (this.darkRect.Contains(x, y))
					{
						using (SolidBrush shade = new SolidBrush(Color.FromArgb(96, Color.Black)))
							graphics.FillRectangle(shade, cell);
					}
				}
			}

			// The selection (or the rectangle being marked) is outlined, with the handle that stretches it beyond its bottom
			// right corner.
			Rectangle selection = this.SelectionRectangle;
			if (!selection.IsEmpty)
			{
				using (Pen pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
					graphics.DrawRectangle(pen, selection.X * zoom, selection.Y * zoom, selection.Width * zoom - 1, selection.Height * zoom - 1);

				graphics.FillRectangle(Brushes.Black, selection.Right * zoom, selection.Bottom * zoom, Math.Max(2, zoom / 2), Math.Max(2, zoom / 2));
			}

			if (this.drawPixelGrid && zoom > 2)
			{
				int width = this.editImage.GetLength(0) * zoom, height = this.editImage.GetLength(1) * zoom;

				for (int x = 0; x <= width; x += zoom)
					graphics.DrawLine(SystemPens.ControlDark, x, 0, x, height);

				for (int y = 0; y <= height; y += zoom)
					graphics.DrawLine(SystemPens.ControlDark, 0, y, width, y);
			}
		}

		/// <summary>Releases the element and the states' cursors.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != this.controlElement)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				foreach (EditStateBase editState in this.states.Values)
				{
					if (editState is DrawPointState)
						((DrawPointState)editState).Dispose();
					else if (editState is FillState)
						((FillState)editState).Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>The element of the image editor: it draws the magnified image.</summary>
		private class ImageEditorUIElement : ControlUIElementBase
		{
			public ImageEditorUIElement(UltraImageEditor editor)
				: base(editor, editor)
			{
			}

			protected override void DrawForeground(ref UIElementDrawParams drawParams)
			{
				((UltraImageEditor)this.Control).DrawMagView(drawParams.Graphics);
			}
		}

		#endregion // Drawing
	}
}
