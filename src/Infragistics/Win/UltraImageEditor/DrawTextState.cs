namespace Infragistics.Win.UltraImageEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// State for drawing text
    /// </summary>
	internal class DrawTextState : SelectRectangleState
	{
		/// <summary>
		/// The original values hold the text and font as of the last commit, so undo can return to
		/// them.
		/// </summary>
		Font originalFont;
		Font font;
		string originalText = "";
		string text = "";
		bool pauseUpdate;
		#region EditInfo

		/// <summary>
		/// EditInfo for this state
		/// </summary>
        protected class DTSEditInfo : SelectRectangleState.SRSEditInfo
		{
			private string text;
			private Font font;

            /// <summary>
            /// Creates a new DTSEditInfo object
            /// </summary>
            /// <param name="copyImage">The original copy image</param>
            /// <param name="workingImage">The original working image</param>
            /// <param name="selectRect">The original selection rectangle</param>
            /// <param name="text">The original text</param>
            /// <param name="font">The original font</param>
			public DTSEditInfo(int[,] copyImage, int[,] workingImage, Rectangle selectRect, string text, Font font) : base(copyImage, workingImage, selectRect)
			{
				this.text = text;
				this.font = font;
			}

            /// <summary>
            /// Gets the original font
            /// </summary>
			public Font Font
			{
				get { return this.font; }
			}

            /// <summary>
            /// Gets the original text
            /// </summary>
			public string Text
			{
				get { return this.text; }
			}

		}
		#endregion //EditInfo

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="owner">The owner</param>
		public DrawTextState(UltraImageEditor owner) : base(owner)
		{
			// Text and original text start equal, so nothing counts as changed before typing.
			this.originalFont = this.font = new Font("Courier New", 8);
			this.originalText = this.text = "";
			this.pauseUpdate = false;
		}

        /// <summary>
        /// Apply's an edit
        /// </summary>
        /// <param name="ei">The edit info to apply</param>
		public override void AfterEditInfoApplied(EditInfo ei)
		{
			DTSEditInfo dei = ei.AdditionInfo as DTSEditInfo;
			if(dei != null)
			{
				// Only edit info created by this state carries text and font; other edit info is
				// ignored, including the base handling.
				this.text = this.originalText = dei.Text;
				this.font = this.originalFont = dei.Font;
				base.AfterEditInfoApplied(ei);
			}
		}

        /// <summary>
        /// Called before an an edit is applied
        /// </summary>
		public override void BeforeEditInfoApplied()
		{
			// The current values are saved first so that applying an edit starts from what the
			// user sees.
			this.originalText = this.text;
			this.originalFont = this.font;
			base.BeforeEditInfoApplied();
		}

        /// <summary>
        /// Commits changes made to the EditImage
        /// </summary>
		public override void CommitChanges()
		{
			// The base commit runs first; the original text and font then become the new undo
			// baseline.
			base.CommitChanges ();
			this.originalFont = this.font;
			this.originalText = this.text;
		}

        /// <summary>
        /// Draws the copy image over the working image
        /// </summary>
        /// <param name="offsetFromSelectRect">The offset of the copy image from the upper left-hand corner of the selection rectangle</param>
		protected override void DrawCopyOnEditImage(Point offsetFromSelectRect)
		{
			if(this.mode == SelectionMode.ResizeSelection)
			{
				// While resizing, the copy is stretched to the selection size before it is placed.
				int[,] copyImage = SelectRectangleState.StretchImage(this.selectRect.Size, this.copyImage);
				for(int y=0; y < this.workingImage.GetLength(0); y++)
					for(int x=0; x < this.workingImage.GetLength(1); x++)
					{
						// The loop variable y walks the first image dimension and x the second, so
						// y is checked as the horizontal coordinate of the selection. Transparent
						// copy pixels let the working image show through.
						if(this.selectRect.Contains(y - offsetFromSelectRect.X, x - offsetFromSelectRect.Y) &&
							copyImage[y - this.selectRect.X - offsetFromSelectRect.X,
							x - this.selectRect.Y - offsetFromSelectRect.Y] != Color.Transparent.ToArgb())
							this.owner.EditImage[y, x] = copyImage[y - this.selectRect.X - offsetFromSelectRect.X,
								x - this.selectRect.Y - offsetFromSelectRect.Y];
						else
							this.owner.EditImage[y, x] = this.workingImage[y, x];
					}
			}
			else
			{
				for(int y=0; y < this.workingImage.GetLength(0); y++)
					for(int x=0; x < this.workingImage.GetLength(1); x++)
					{
						if(this.selectRect.Contains(y - offsetFromSelectRect.X, x - offsetFromSelectRect.Y) &&
							this.copyImage[y - this.selectRect.X - offsetFromSelectRect.X,
							x - this.selectRect.Y - offsetFromSelectRect.Y] != Color.Transparent.ToArgb())
							this.owner.EditImage[y, x] = this.copyImage[y - this.selectRect.X - offsetFromSelectRect.X,
								x - this.selectRect.Y - offsetFromSelectRect.Y];
						else
							this.owner.EditImage[y, x] = this.workingImage[y, x];
					}
			}
		}

        /// <summary>
        /// Inverts the colors of the outline
        /// </summary>
		public override void InvertColors()
		{
			for(int y=0; y < this.copyImage.GetLength(0); y++)
				for(int x=0; x < this.copyImage.GetLength(1); x++)
				{
					Color temp = Color.FromArgb(this.copyImage[y, x]);
					// Fully transparent pixels are left alone so the text background stays
					// transparent.
					if(temp.A != 0)
						this.copyImage[y, x] = Color.FromArgb(temp.A,  255 - temp.R, 255 - temp.G, 255 - temp.B).ToArgb();
				}
			this.DrawCopyOnEditImage(new Point(0,0));
			this.RepaintVirtualRectangle(this.selectRect, false);
			// Inverting is committed at once, as its own change.
			this.CommitChanges();
		}

        /// <summary>
        /// Called when a key is pressed
        /// </summary>
        /// <param name="e">The event arguments</param>
		public override void KeyDown(KeyEventArgs e)
		{
			Keys key = e.KeyData;

			// Delete removes the whole text selection instead of a single character.
			if(key == Keys.Delete)
				this.DeleteSelection();
			else
				base.KeyDown (e);
		}

        /// <summary>
        /// Called to populate the EditInfo
        /// </summary>
        /// <param name="ei">The EditInfo to populate</param>
		public override void PopulateEditInfo(EditInfo ei)
		{
			// Undo info stores the values from before the change, not the current ones.
			ei.AdditionInfo = new DTSEditInfo(this.originalCopyImage, this.originalWorkingImage, this.originalSelectRect, this.originalText, this.originalFont);
			ei.ChangeState = true;
		}

        /// <summary>
        /// Resets the selection
        /// </summary>
        /// <param name="commitChanges">Controls whether changes should be committed to the EditImage</param>
		public override void ResetSelection(bool commitChanges)
		{
			// The text is cleared and the base reset is always run without committing, whatever
			// commitChanges says; this state then commits itself.
			this.text = "";
			base.ResetSelection (false);
			this.CommitChanges();
		}

        /// <summary>
        /// Handles dragging the selection
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
		protected override void SelectionDragged(Point virtualPosition)
		{
		}

        /// <summary>
        /// Highlights pixel(s) where the mouse is at
        /// </summary>
        /// <param name="oldVirtualPosition">The position of the mouse last move event</param>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
		public override void ShowMousedOverPixel(Point oldVirtualPosition, Point virtualPosition)
		{
			// The base highlight runs only while a button is held during a move or resize of the
			// selection.
			if(Control.MouseButtons != MouseButtons.None && !this.isCancelled)
				if(this.mode == SelectionMode.MoveSelection ||
					this.mode == SelectionMode.ResizeSelection)
					base.ShowMousedOverPixel (oldVirtualPosition, virtualPosition);
		}

		private void CreateSelection()
		{
			// On the first character the current image is saved as the working image, so the text
			// can be redrawn over it on each change.
			if(this.mode == SelectionMode.NoSelection)
			{
				this.mode = SelectionMode.Selection;
				this.workingImage = (int[,])this.owner.EditImage.Clone();
				this.owner.ShowMousedOverPixel();
				this.owner.RepaintMagView();
			}

			Graphics g = Graphics.FromHwnd(this.owner.Handle);
			SizeF textSizef = DrawUtility.MeasureString(g, this.text, this.font);
			Size textSize = textSizef.ToSize();
			g.Dispose();

			// The selection keeps its position but takes the measured size of the text.
			this.selectRect = new Rectangle(this.selectRect.Location, textSize);
			// The copy image is indexed width first, matching the edit image's x, y order.
			this.copyImage = new int[textSize.Width, textSize.Height];
			Bitmap bmp = new Bitmap(textSize.Width, textSize.Height);
			g = Graphics.FromImage(bmp);
			g.Clear(Color.White);

			DrawUtility.DrawString(g, this.text, this.font, Brushes.Black as SolidBrush, new PointF(0,0));
			// While updates are paused the text bitmap is drawn but not copied into the image.
			if(!pauseUpdate)
			{
				g.Dispose();

				for(int x=0; x < textSize.Width; x++)
					for(int y=0; y < textSize.Height; y++)
						if(bmp.GetPixel(x,y).ToArgb() != Color.White.ToArgb())
							this.copyImage[x, y] = this.owner.GetGradientColor(this.owner.DrawingForeColor.ToArgb(), this.owner.DrawingBackColor.ToArgb(), x, y, new Rectangle(new Point(0,0), textSize));
						else
							this.copyImage[x, y] = Color.Transparent.ToArgb();

				this.DrawCopyOnEditImage(new Point(0, 0));
				this.RepaintVirtualRectangle(selectRect, false);
				// The old selection area is repainted too, so a shrinking text leaves no stale
				// pixels.
				this.RepaintVirtualRectangle(originalSelectRect, false);
			}
		}

        /// <summary>
        /// Handles character inputs
        /// </summary>
        /// <param name="e">The event arguments</param>
		public void KeyPress(KeyPressEventArgs e)
		{
			bool shouldApply = false;
			if(e.KeyChar == (char)(Keys.Back))
			{
				if(this.text.Length != 0)
				{
					shouldApply = true;
					this.text = this.text.Remove(this.text.Length-1, 1);
				}
			}
			else
			{
				shouldApply = true;
				// Enter adds a line break; control characters other than Back and Enter are
				// ignored.
				if(e.KeyChar == (char)(Keys.Enter))
					this.text = this.text + "\n";
				else if(char.IsLetterOrDigit(e.KeyChar) || char.IsPunctuation(e.KeyChar) || char.IsSymbol(e.KeyChar) || char.IsWhiteSpace(e.KeyChar))
					this.text = this.text + e.KeyChar.ToString();
				else
					shouldApply = false;
			}

			// Deleting the last character removes the selection and restores the working image.
			if(this.text.Length != 0)
			{
				if(shouldApply)
				{
					this.CreateSelection();
					CommitChanges();
				}
			}
			else
			{
				this.mode = SelectionMode.NoSelection;
				this.owner.EditImage = (int[,])this.workingImage.Clone();
				this.selectRect = Rectangle.Empty;
				this.copyImage = null;
				this.CommitChanges();
				this.owner.RepaintMagView();
			}
		}

        /// <summary>
        /// Sets the font for the text
        /// </summary>
        /// <param name="font">The new font</param>
		public void SetFont(Font font)
		{
			// An equal font, or a paused update, changes nothing.
			if(!this.pauseUpdate && this.font != font)
			{
				this.font = font;
				if(this.mode != SelectionMode.NoSelection)
				{
					this.CreateSelection();
					this.CommitChanges();
				}
			}
		}

        /// <summary>
        /// Updates the text
        /// </summary>
		public void UpdateText()
		{
			this.CreateSelection();
			this.CommitChanges();
		}

        /// <summary>
        /// Returns whether the font would change if an EditInfo was applied
        /// </summary>
        /// <param name="ei">The EditInfo</param>
        /// <returns>Returns true if the font would change</returns>
		public bool WillFontChange(EditInfo ei)
		{
			DTSEditInfo dtsei = ei.AdditionInfo as DTSEditInfo;
			if(dtsei != null)
				if(dtsei.Font != this.font)
					return true;
			return false;
		}

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.DrawText; }
		}

        /// <summary>
        /// Gets/sets the font
        /// </summary>
        public Font Font
        {
            get { return this.font; }
            set
            {
                this.font = value;
                if(this.mode != SelectionMode.NoSelection)
                    this.CreateSelection();
            }
        }

        /// <summary>
        /// Gets/sets whether the update should be paused
        /// </summary>
        public bool PauseUpdate
        {
            get { return this.pauseUpdate; }
            set { this.pauseUpdate = value; }
        }

        /// <summary>
        /// Gets/sets the text
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
	}
}
