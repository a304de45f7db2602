namespace Infragistics.Win.UltraImageEditor
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// State for selecting a rectangle of the image: a drag with the left button outside the selection marks a new one, a drag
	/// inside it moves the selected pixels (the pixels they leave become transparent) and a drag from the pixel beyond its
	/// bottom right corner stretches them; a move or stretch is committed on release, Delete clears the selected pixels.
	/// </summary>
	internal class SelectRectangleState : EditStateBase
	{
		#region SelectionMode

		/// <summary>What the selection is doing.</summary>
		protected enum SelectionMode
		{
			/// <summary>No pixels are selected (a new selection may be being marked).</summary>
			NoSelection,
			/// <summary>Pixels are selected.</summary>
			Selection,
			/// <summary>The selected pixels are being dragged.</summary>
			MoveSelection,
			/// <summary>The selected pixels are being stretched from the bottom right corner.</summary>
			ResizeSelection
		}

		#endregion // SelectionMode

		#region EditInfo

		/// <summary>The selection as it was before a change, kept in the change's undo or redo step.</summary>
		protected class SRSEditInfo
		{
			private readonly int[,] copyImage;
			private readonly int[,] workingImage;
			private readonly Rectangle selectRect;

			public SRSEditInfo(int[,] copyImage, int[,] workingImage, Rectangle selectRect)
			{
				this.copyImage = copyImage;
				this.workingImage = workingImage;
				this.selectRect = selectRect;
			}

			public int[,] CopyImage
			{
				get { return this.copyImage; }
			}

			public int[,] WorkingImage
			{
				get { return this.workingImage; }
			}

			public Rectangle SelectRect
			{
				get { return this.selectRect; }
			}
		}

		#endregion // EditInfo

		protected SelectionMode mode = SelectionMode.NoSelection;

		/// <summary>The selection in image pixels; with no selection its location is the pixel last pressed.</summary>
		protected Rectangle selectRect = Rectangle.Empty;

		/// <summary>The selected pixels, indexed [x, y] from the selection's corner.</summary>
		protected int[,] copyImage;

		/// <summary>The image under the selection: the edit image without the selected pixels.</summary>
		protected int[,] workingImage;

		/// <summary>The selection as of the last commit, which undo returns to.</summary>
		protected int[,] originalCopyImage;
		protected int[,] originalWorkingImage;
		protected Rectangle originalSelectRect = Rectangle.Empty;

		public SelectRectangleState(UltraImageEditor owner)
			: base(owner)
		{
		}

		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.SelectRectangle; }
		}

		/// <summary>Whether pixels are selected.</summary>
		internal bool HasSelection
		{
			get { return this.mode != SelectionMode.NoSelection; }
		}

		/// <summary>The selection, or the rectangle being marked as the next one; empty when there is neither.</summary>
		internal Rectangle SelectionRectangle
		{
			get { return this.selectRect.Width > 0 && this.selectRect.Height > 0 ? this.selectRect : Rectangle.Empty; }
		}

		/// <summary>The editor set its edit image back to its image: with no selection, that is the image under the next one.</summary>
		internal void EditImageReset()
		{
			if (this.mode == SelectionMode.NoSelection)
				this.workingImage = (int[,])this.owner.EditImage.Clone();
		}

		public override void MouseDown(Point virtualPosition)
		{
			if (this.owner.PressedMouseButton != MouseButtons.Left)
				return;

			base.MouseDown(virtualPosition);
			this.isCancelled = false;

			if (this.mode != SelectionMode.NoSelection)
			{
				if (this.selectRect.Contains(virtualPosition))
				{
					this.mode = SelectionMode.MoveSelection;
					return;
				}

				if (virtualPosition == new Point(this.selectRect.Right, this.selectRect.Bottom))
				{
					this.mode = SelectionMode.ResizeSelection;
					return;
				}

				this.ResetSelection(true);
			}

			this.selectRect = new Rectangle(virtualPosition, Size.Empty);
		}

		public override void MouseMove(Point virtualPosition)
		{
			if (this.isCancelled || (this.owner.PressedMouseButton & MouseButtons.Left) == 0)
				return;

			switch (this.mode)
			{
				case SelectionMode.NoSelection:
					this.SelectionDragged(virtualPosition);
					return;
				case SelectionMode.MoveSelection:
					this.DrawCopyOnEditImage(new Point(virtualPosition.X - this.mouseDownPosition.X, virtualPosition.Y - this.mouseDownPosition.Y));
					break;
				case SelectionMode.ResizeSelection:
					this.selectRect.Size = this.StretchedSize(virtualPosition);
					this.DrawCopyOnEditImage(Point.Empty);
					break;
				default:
					return;
			}

			this.RepaintVirtualRectangle(Rectangle.Empty, true);
			this.owner.FireDuringImageEdit();
		}

		public override void MouseUp(Point virtualPosition)
		{
			switch (this.mode)
			{
				case SelectionMode.NoSelection:
					// A marked rectangle becomes the selection: its pixels are lifted off the image under it.
					if (!this.isCancelled && !this.SelectionRectangle.IsEmpty)
					{
						this.workingImage = (int[,])this.owner.EditImage.Clone();
						this.copyImage = new int[this.selectRect.Width, this.selectRect.Height];

						for (int x = 0; x < this.selectRect.Width; x++)
							for (int y = 0; y < this.selectRect.Height; y++)
							{
								this.copyImage[x, y] = this.workingImage[this.selectRect.X + x, this.selectRect.Y + y];
								this.workingImage[this.selectRect.X + x, this.selectRect.Y + y] = Color.Transparent.ToArgb();
							}

						this.mode = SelectionMode.Selection;
					}
					return;
				case SelectionMode.MoveSelection:
					this.mode = SelectionMode.Selection;

					if (this.isCancelled)
						return;

					this.selectRect.Offset(virtualPosition.X - this.mouseDownPosition.X, virtualPosition.Y - this.mouseDownPosition.Y);
					break;
				case SelectionMode.ResizeSelection:
					if (this.isCancelled)
					{
						this.mode = SelectionMode.Selection;
						this.selectRect.Size = new Size(this.copyImage.GetLength(0), this.copyImage.GetLength(1));
						return;
					}

					this.selectRect.Size = this.StretchedSize(virtualPosition);
					this.copyImage = StretchImage(this.selectRect.Size, this.copyImage);
					this.mode = SelectionMode.Selection;
					break;
				default:
					return;
			}

			this.DrawCopyOnEditImage(Point.Empty);
			this.RepaintVirtualRectangle(Rectangle.Empty, true);
			this.CommitChanges();
		}

		/// <summary>The size of the selection stretched until the pixel beyond its bottom right corner is at <paramref name="virtualPosition"/>.</summary>
		private Size StretchedSize(Point virtualPosition)
		{
			return new Size(Math.Max(1, virtualPosition.X - this.selectRect.X), Math.Max(1, virtualPosition.Y - this.selectRect.Y));
		}

		/// <summary>Marks the rectangle from the pixel pressed to <paramref name="virtualPosition"/> (both included) as the next selection.</summary>
		protected virtual void SelectionDragged(Point virtualPosition)
		{
			Rectangle marked = Rectangle.FromLTRB(Math.Min(virtualPosition.X, this.mouseDownPosition.X), Math.Min(virtualPosition.Y, this.mouseDownPosition.Y),
				Math.Max(virtualPosition.X, this.mouseDownPosition.X) + 1, Math.Max(virtualPosition.Y, this.mouseDownPosition.Y) + 1);

			this.selectRect = Rectangle.Intersect(marked, new Rectangle(Point.Empty, this.owner.ImageSize));
			this.RepaintVirtualRectangle(Rectangle.Empty, true);
		}

		/// <summary>
		/// Draws the selected pixels over the image under them on the edit image, moved by <paramref name="offsetFromSelectRect"/>
		/// (and stretched to the selection's size while it is being stretched).
		/// </summary>
		protected virtual void DrawCopyOnEditImage(Point offsetFromSelectRect)
		{
			int[,] copy = this.mode == SelectionMode.ResizeSelection ? StretchImage(this.selectRect.Size, this.copyImage) : this.copyImage;
			Rectangle target = this.selectRect;
			target.Offset(offsetFromSelectRect);

			for (int x = 0; x < this.workingImage.GetLength(0); x++)
				for (int y = 0; y < this.workingImage.GetLength(1); y++)
					this.owner.EditImage[x, y] = target.Contains(x, y) ? copy[x - target.X, y - target.Y] : this.workingImage[x, y];
		}

		/// <summary>Stretches <paramref name="image"/> (indexed [x, y]) to <paramref name="size"/>, each pixel taking the nearest one.</summary>
		protected static int[,] StretchImage(Size size, int[,] image)
		{
			int width = image.GetLength(0), height = image.GetLength(1);
			int[,] stretched = new int[size.Width, size.Height];

			for (int x = 0; x < size.Width; x++)
				for (int y = 0; y < size.Height; y++)
					stretched[x, y] = image[x * width / size.Width, y * height / size.Height];

			return stretched;
		}

		private static int[,] Copy(int[,] pixels)
		{
			return null == pixels ? null : (int[,])pixels.Clone();
		}

		/// <summary>The image takes the edit image; the selection as it is now is what undo returns to next.</summary>
		public virtual void CommitChanges()
		{
			this.owner.CommitChanges();
			this.KeepSelectionAsOriginal();
		}

		/// <summary>The selection as it is now becomes the one undo returns to.</summary>
		private void KeepSelectionAsOriginal()
		{
			this.originalCopyImage = Copy(this.copyImage);
			this.originalWorkingImage = this.workingImage;
			this.originalSelectRect = this.selectRect;
		}

		/// <summary>Drops the selection, its pixels staying where they are; with <paramref name="commitChanges"/> the image takes the edit image.</summary>
		public virtual void ResetSelection(bool commitChanges)
		{
			this.mode = SelectionMode.NoSelection;
			this.copyImage = null;
			this.selectRect = Rectangle.Empty;
			this.workingImage = (int[,])this.owner.EditImage.Clone();
			this.owner.RepaintMagView();

			if (commitChanges)
				this.CommitChanges();
		}

		/// <summary>Clears the selected pixels (the image under them stays) and drops the selection.</summary>
		public void DeleteSelection()
		{
			if (this.mode == SelectionMode.NoSelection)
				return;

			this.owner.EditImage = (int[,])this.workingImage.Clone();
			this.ResetSelection(true);
		}

		/// <summary>Inverts the colour of each selected pixel, keeping its transparency.</summary>
		public virtual void InvertColors()
		{
			for (int x = 0; x < this.copyImage.GetLength(0); x++)
				for (int y = 0; y < this.copyImage.GetLength(1); y++)
					this.copyImage[x, y] ^= 0x00FFFFFF;

			this.DrawCopyOnEditImage(Point.Empty);
			this.RepaintVirtualRectangle(this.selectRect, false);
			this.CommitChanges();
		}

		/// <summary>Delete clears the selected pixels.</summary>
		public override void KeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
				this.DeleteSelection();
		}

		public override void PopulateEditInfo(EditInfo ei)
		{
			ei.AdditionInfo = new SRSEditInfo(this.originalCopyImage, this.originalWorkingImage, this.originalSelectRect);
			ei.ChangeState = true;
		}

		public override void BeforeEditInfoApplied()
		{
			this.KeepSelectionAsOriginal();
		}

		/// <summary>The selection returns to the one the step kept; a step of another state keeps none.</summary>
		public override void AfterEditInfoApplied(EditInfo ei)
		{
			SRSEditInfo sei = ei.AdditionInfo as SRSEditInfo;
			this.originalCopyImage = null != sei ? sei.CopyImage : null;
			this.originalWorkingImage = null != sei ? sei.WorkingImage : null;
			this.originalSelectRect = null != sei ? sei.SelectRect : Rectangle.Empty;
			this.copyImage = Copy(this.originalCopyImage);
			this.workingImage = this.originalWorkingImage;
			this.selectRect = this.originalSelectRect;
			this.mode = null == this.copyImage ? SelectionMode.NoSelection : SelectionMode.Selection;
		}
	}
}
