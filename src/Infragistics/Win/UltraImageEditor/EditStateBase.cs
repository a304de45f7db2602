using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// What the image editor does with the mouse in one <see cref="ImageEditMode"/>. The editor hands each state the position of
	/// the mouse in image pixels ("virtual" positions); a state draws on the editor's edit image, which the editor commits to
	/// the image or resets to it.
	/// </summary>
	internal abstract class EditStateBase
	{
		protected UltraImageEditor owner;

		/// <summary>The pixel the mouse was pressed on.</summary>
		protected Point mouseDownPosition;

		/// <summary>The colour of the button pressed, and the other drawing colour.</summary>
		protected Color drawingColor;
		protected Color drawingColor2;

		/// <summary>True once the stroke in progress was cancelled (another button, or undo while pressed).</summary>
		protected bool isCancelled;

		protected EditStateBase(UltraImageEditor owner)
		{
			this.owner = owner;
		}

		/// <summary>The mode the state stands for.</summary>
		public abstract ImageEditMode EditMode { get; }

		/// <summary>The cursor over the editor: a cross over the magnified view.</summary>
		public virtual Cursor Cursor
		{
			get { return this.owner.IsMouseOverBlowUp ? Cursors.Cross : Cursors.Arrow; }
		}

		/// <summary>The mouse was pressed on a pixel.</summary>
		public virtual void MouseDown(Point virtualPosition)
		{
			this.mouseDownPosition = virtualPosition;
		}

		/// <summary>The mouse moved to a pixel with a button down.</summary>
		public virtual void MouseMove(Point virtualPosition)
		{
		}

		/// <summary>The mouse was released on a pixel.</summary>
		public virtual void MouseUp(Point virtualPosition)
		{
		}

		/// <summary>The mouse moved from one pixel to another (a button down or not).</summary>
		public virtual void ShowMousedOverPixel(Point oldVirtualPosition, Point virtualPosition)
		{
		}

		/// <summary>Cancels the stroke in progress and returns true; false when there is none, and the editor reverts the last change.</summary>
		public virtual bool Undo()
		{
			if (!this.isCancelled && Control.MouseButtons != MouseButtons.None)
			{
				this.owner.ResetEditImage();
				this.isCancelled = true;
				return true;
			}

			return false;
		}

		/// <summary>A key was pressed down on the editor.</summary>
		public virtual void KeyDown(KeyEventArgs e)
		{
		}

		/// <summary>Adds what the state needs to take back the change being committed to <paramref name="ei"/>.</summary>
		public virtual void PopulateEditInfo(EditInfo ei)
		{
		}

		/// <summary>The editor is about to apply an undo or redo step.</summary>
		public virtual void BeforeEditInfoApplied()
		{
		}

		/// <summary>The editor applied the undo or redo step <paramref name="ei"/> to its image.</summary>
		public virtual void AfterEditInfoApplied(EditInfo ei)
		{
		}

		/// <summary>Repaints the magnified view over the pixels of <paramref name="virtualRect"/> (all of it with <paramref name="entireView"/>).</summary>
		protected void RepaintVirtualRectangle(Rectangle virtualRect, bool entireView)
		{
			if (entireView)
				this.owner.RepaintMagView();
			else
				this.owner.RepaintVirtualRectangle(virtualRect);
		}
	}
}
