using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	#region IGListBox class
	/// <summary>
	/// A WinForms list box that can drag its selected items (as an object array) and that marks the
	/// point where dragged items would be inserted.
	/// </summary>
	[ToolboxItem(false)]
	public class IGListBox : ListBox
	{
		#region Member Variables

		private bool autoDragItems;
		private bool drawInsertionMark;
		private int currentInsertionIndex = -1;
		private Point mouseDownPoint;
		private bool isMouseDown;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Returns or sets whether dragging the mouse over the selected items starts a drag of those items.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoDragItems
		{
			get { return this.autoDragItems; }
			set { this.autoDragItems = value; }
		}

		/// <summary>
		/// Returns or sets whether a line marks the insertion point while items are dragged over the list.
		/// </summary>
		[DefaultValue(false)]
		public bool DrawInsertionMark
		{
			get { return this.drawInsertionMark; }
			set { this.drawInsertionMark = value; }
		}

		/// <summary>
		/// Returns the index before which dragged items would be inserted, or -1 for the end of the list
		/// (or when nothing is being dragged over the list).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CurrentInsertionIndex
		{
			get { return this.currentInsertionIndex; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the index before which an item dropped at the specified client point would be inserted,
		/// or -1 when it would go at the end of the list.
		/// </summary>
		/// <param name="point">The point, in client coordinates.</param>
		public int CalculateInsertionIndex(Point point)
		{
			int index = this.IndexFromPoint(point);

			if (index == ListBox.NoMatches || index < 0)
			{
				// Above the first item the items go first; anywhere else they go last.
				if (this.Items.Count > 0 && point.Y < this.GetItemRectangle(this.TopIndex).Top)
					return this.TopIndex;

				return -1;
			}

			Rectangle itemRect = this.GetItemRectangle(index);

			if (point.Y >= itemRect.Top + itemRect.Height / 2)
				index++;

			return index >= this.Items.Count ? -1 : index;
		}

		private void SetInsertionIndex(int index)
		{
			if (index == this.currentInsertionIndex)
				return;

			this.currentInsertionIndex = index;

			// The list paints at once, so the mark drawn after it is not painted over.
			if (this.drawInsertionMark)
			{
				this.Invalidate();
				this.Update();
			}
		}

		private void DrawInsertionLine()
		{
			if (!this.drawInsertionMark || !this.isDraggingOver || !this.IsHandleCreated)
				return;

			int y;

			if (this.currentInsertionIndex >= 0 && this.currentInsertionIndex < this.Items.Count)
				y = this.GetItemRectangle(this.currentInsertionIndex).Top;
			else if (this.Items.Count > 0)
				y = this.GetItemRectangle(this.Items.Count - 1).Bottom - 1;
			else
				y = 0;

			using (Graphics g = this.CreateGraphics())
			using (Pen pen = new Pen(this.ForeColor, 2))
			{
				g.DrawLine(pen, 0, y, this.ClientSize.Width, y);
			}
		}

		#endregion //Methods

		#region Drag and drop

		private bool isDraggingOver;

		/// <summary>
		/// Records where a drag of the selected items may start.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			this.isMouseDown = e.Button == MouseButtons.Left;
			this.mouseDownPoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Ends a pending drag of the selected items.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.isMouseDown = false;

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Starts a drag of the selected items once the mouse leaves the drag rectangle with the left button down.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!this.autoDragItems || !this.isMouseDown || e.Button != MouseButtons.Left)
				return;

			Size dragSize = SystemInformation.DragSize;
			Rectangle dragRect = new Rectangle(
				this.mouseDownPoint.X - dragSize.Width / 2, this.mouseDownPoint.Y - dragSize.Height / 2,
				dragSize.Width, dragSize.Height);

			if (dragRect.Contains(e.X, e.Y) || this.SelectedItems.Count == 0)
				return;

			this.isMouseDown = false;

			object[] items = new object[this.SelectedItems.Count];
			this.SelectedItems.CopyTo(items, 0);

			this.DoDragDrop(items, DragDropEffects.Copy | DragDropEffects.Move);
		}

		/// <summary>
		/// Tracks the insertion point while items are dragged over the list.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			this.isDraggingOver = true;
			this.SetInsertionIndex(this.CalculateInsertionIndex(this.PointToClient(new Point(e.X, e.Y))));

			base.OnDragOver(e);

			this.DrawInsertionLine();
		}

		/// <summary>
		/// Removes the insertion mark when the drag leaves the list.
		/// </summary>
		protected override void OnDragLeave(EventArgs e)
		{
			this.isDraggingOver = false;
			this.SetInsertionIndex(-1);
			this.Invalidate();

			base.OnDragLeave(e);
		}

		/// <summary>
		/// Removes the insertion mark after the drop; the insertion index stays readable while the drop is handled.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			this.isDraggingOver = false;
			this.Invalidate();

			base.OnDragDrop(e);

			this.currentInsertionIndex = -1;
		}

		#endregion //Drag and drop
	}
	#endregion
}
