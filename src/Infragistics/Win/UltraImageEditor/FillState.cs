namespace Infragistics.Win.UltraImageEditor
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Reflection;
    using System.IO;

    /// <summary>
    /// State for draw flood filling
    /// </summary>
    internal class FillState : EditStateBase
    {
        private Cursor fillCursor;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public FillState(UltraImageEditor owner)
            : base(owner)
        {
            Type t = typeof(UltraControlBase);
            // The cursor is read from a resource embedded next to UltraControlBase.
            Stream s = t.Module.Assembly.GetManifestResourceStream(t, @"UltraImageEditor.Cursors.Fill.cur");
            this.fillCursor = new System.Windows.Forms.Cursor(s);
            s.Close();
        }

        /// <summary>
        /// Cleanup resources
        /// </summary>
        public void Dispose()
        {
            this.fillCursor.Dispose();
        }

        /// <summary>
        /// Handles a mouse down
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseDown(Point virtualPosition)
        {
            // Fill only works over the magnified image; the left button fills with the primary
            // color, the right with the secondary, and other buttons do nothing.
            if (owner.IsMouseOverBlowUp)
            {
                if (Control.MouseButtons == MouseButtons.Left)
                    this.owner.Fill(virtualPosition, this.owner.DrawingForeColor.ToArgb());
                else if (Control.MouseButtons == MouseButtons.Right)
                    this.owner.Fill(virtualPosition, this.owner.DrawingBackColor.ToArgb());
            }
        }

        /// <summary>
        /// Handles the mouse up
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseUp(Point virtualPosition)
        {
        }

        /// <summary>
        /// Handles undo operations
        /// </summary>
        /// <returns>Returns true if the operation was canceled. Returns false otherwise.</returns>
        public override bool Undo()
        {
            // A fill finishes on mouse down, so there is never a stroke to cancel and undo always
            // reverts.
            return false;
        }

        /// <summary>
        /// Gets the cursor for this state
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // The fill cursor is shown only over the magnified image.
                if (!owner.IsMouseOverBlowUp)
                {
                    return Cursors.Arrow;
                }

                return this.fillCursor;
            }
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.Fill; }
        }
    }
}
