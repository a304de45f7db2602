using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// A shape drawn from the pixel pressed to the pixel the mouse is over: redrawn on the edit image at each move (the image
	/// reset first) and committed on release. The left button draws in the fore colour (the back colour second), the right
	/// button the other way round; another button cancels the shape.
	/// </summary>
	internal abstract class DrawShapeBase : EditStateBase
	{
		private bool isDrawing;

		protected DrawShapeBase(UltraImageEditor owner)
			: base(owner)
		{
		}

		/// <summary>Draws the shape from the pixel pressed to <paramref name="virtualPosition"/> on the edit image.</summary>
		protected abstract void DrawShape(Point virtualPosition);

		public override void MouseDown(Point virtualPosition)
		{
			MouseButtons button = this.owner.PressedMouseButton;

			if (this.isDrawing)
			{
				// A second button cancels the shape.
				this.isCancelled = true;
				this.isDrawing = false;
				this.owner.ResetEditImage();
				this.owner.RepaintMagView();
				this.owner.FireDuringImageEdit();
				return;
			}

			if (button != MouseButtons.Left && button != MouseButtons.Right)
				return;

			base.MouseDown(virtualPosition);
			this.isCancelled = false;
			this.isDrawing = true;
			this.drawingColor = button == MouseButtons.Left ? this.owner.DrawingForeColor : this.owner.DrawingBackColor;
			this.drawingColor2 = button == MouseButtons.Left ? this.owner.DrawingBackColor : this.owner.DrawingForeColor;
			this.MouseMove(virtualPosition);
		}

		public override void MouseMove(Point virtualPosition)
		{
			if (!this.isDrawing || this.isCancelled)
				return;

			this.owner.ResetEditImage();
			this.DrawShape(virtualPosition);
			this.RepaintVirtualRectangle(Rectangle.Empty, true);
			this.owner.FireDuringImageEdit();
		}

		public override void MouseUp(Point virtualPosition)
		{
			if (!this.isDrawing)
				return;

			this.isDrawing = false;

			if (this.isCancelled)
				return;

			this.MouseMove(virtualPosition);
			this.owner.CommitChanges();
		}

		public override bool Undo()
		{
			if (this.isDrawing && !this.isCancelled)
			{
				this.isCancelled = true;
				this.isDrawing = false;
				this.owner.ResetEditImage();
				this.owner.RepaintMagView();
				return true;
			}

			return false;
		}
	}
}
