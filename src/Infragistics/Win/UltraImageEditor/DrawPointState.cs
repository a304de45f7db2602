namespace Infragistics.Win.UltraImageEditor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection;
    using System.IO;

    /// <summary>
    /// State for drawing a single point
    /// </summary>
    internal class DrawPointState : EditStateBase
    {
        private Cursor pencilCursor;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public DrawPointState(UltraImageEditor owner)
            : base(owner)
        {
            Type t = typeof(UltraControlBase);
            // The cursor is loaded from a resource embedded next to UltraControlBase, so the
            // resource name is resolved relative to that type's namespace.
            Stream s = t.Module.Assembly.GetManifestResourceStream(t, @"UltraImageEditor.Cursors.Pencil.cur");
            this.pencilCursor = new System.Windows.Forms.Cursor(s);
            // The cursor has read the stream by now, so closing it here does not affect the
            // cursor.
            s.Close();
        }

        /// <summary>
        /// Cleanup resources
        /// </summary>
        public void Dispose()
        {
            this.pencilCursor.Dispose();
        }

        /// <summary>
        /// Handles a mouse down
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseDown(Point virtualPosition)
        {
            // Once cancelled, no more pixels are drawn until the state clears isCancelled.
            if (!this.isCancelled && this.owner.IsMouseOverBlowUp)
            {
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    this.owner.EditImage[virtualPosition.X, virtualPosition.Y] = this.owner.DrawingForeColor.ToArgb();
                }
                else if (Control.MouseButtons == MouseButtons.Right)
                {
                    this.owner.EditImage[virtualPosition.X, virtualPosition.Y] = this.owner.DrawingBackColor.ToArgb();
                }
                else if (Control.MouseButtons != MouseButtons.None)
                {
                    this.isCancelled = true;
                    this.owner.ResetEditImage();
                    this.owner.RepaintMagView();
                    this.owner.FireDuringImageEdit();
                    return;
                }
                else
                    return;

                // Only the single changed pixel is repainted, as a one by one rectangle.
                this.RepaintVirtualRectangle(Rectangle.FromLTRB(virtualPosition.X, virtualPosition.Y,virtualPosition.X + 1, virtualPosition.Y + 1), false);
                this.owner.FireDuringImageEdit();

            }

        }

        /// <summary>
        /// Handles mouse move events
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseMove(Point virtualPosition)
        {
            // Dragging draws by repeating the mouse down logic at each position, so a fast move
            // can leave gaps between points.
            this.MouseDown(virtualPosition);
        }

        /// <summary>
        /// Handles undo operations
        /// </summary>
        /// <returns>Returns true if the operation was canceled. Returns false if the edit should be reverted</returns>
        public override bool Undo()
        {
            // Undo only cancels while a button is still held; otherwise false tells the caller to
            // revert the committed edit.
            if (!this.isCancelled && Control.MouseButtons != MouseButtons.None)
            {
                this.owner.ResetEditImage();
                this.isCancelled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the cursor for this state
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                if (!this.owner.IsMouseOverBlowUp)
                    return Cursors.Arrow;
                else
                    return this.pencilCursor;
            }
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.DrawPoint; }
        }
    }
}
