using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// The selection strategy of a control in which one item at a time is selected: a mouse down
	/// selects the item under the cursor and captures the mouse, a move with the button down drags a
	/// draggable item, and the mouse up ends the drag or is handed to the selection manager.
	/// </summary>
	public class SelectionStrategySingle : ISelectionStrategy
	{
		private ISelectionManager selectionManager;
		private ISelectableItem pressedItem;
		private Point pressedPoint;
		private bool inDrag;

		/// <summary>
		/// Initializes a new <see cref="SelectionStrategySingle"/> for the selection manager.
		/// </summary>
		public SelectionStrategySingle(ISelectionManager selectionManager)
		{
			if (null == selectionManager)
				throw new ArgumentNullException("selectionManager");

			this.selectionManager = selectionManager;
		}

		/// <summary>
		/// The selection manager the strategy works for.
		/// </summary>
		protected ISelectionManager SelectionManager
		{
			get { return this.selectionManager; }
		}

		/// <summary>
		/// Handles a mouse message over an item; returns true if the message was handled.
		/// </summary>
		public virtual bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			switch (msginfo.MouseMessageType)
			{
				case MouseMessageType.Down:
					return this.OnMouseDown(item, ref msginfo);
				case MouseMessageType.Move:
					return this.OnMouseMove(ref msginfo);
				case MouseMessageType.Up:
					return this.OnMouseUp(ref msginfo);
			}

			return false;
		}

		/// <summary>
		/// Ends a drag in progress as cancelled and releases the mouse.
		/// </summary>
		public virtual void OnCancelMode()
		{
			if (this.inDrag)
				this.selectionManager.OnDragEnd(true);

			this.Reset();
		}

		private bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			this.Reset();

			if (null == item)
				return false;

			this.selectionManager.TranslateItem(ref item);

			if (null == item || !item.IsSelectable)
				return false;

			if (!this.selectionManager.SelectItem(item, true))
				return false;

			this.selectionManager.SetPivotItem(item, false);

			this.pressedItem = item;
			this.pressedPoint = new Point(msginfo.X, msginfo.Y);

			Control control = this.selectionManager.GetControl();

			if (null != control)
				control.Capture = true;

			return true;
		}

		private bool OnMouseMove(ref MouseMessageInfo msginfo)
		{
			if (null == this.pressedItem)
				return false;

			if (!this.inDrag)
			{
				if (!this.pressedItem.IsDraggable || (msginfo.Buttons & MouseButtons.Left) != MouseButtons.Left)
					return false;

				Size dragSize = SystemInformation.DragSize;
				Rectangle dragRect = new Rectangle(this.pressedPoint.X - dragSize.Width / 2, this.pressedPoint.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);

				if (dragRect.Contains(msginfo.X, msginfo.Y))
					return false;

				this.inDrag = this.selectionManager.OnDragStart(this.pressedItem, this.pressedPoint);

				if (!this.inDrag)
					return false;
			}

			this.selectionManager.OnDragMove(ref msginfo);
			return true;
		}

		private bool OnMouseUp(ref MouseMessageInfo msginfo)
		{
			if (null == this.pressedItem)
				return false;

			bool wasInDrag = this.inDrag;

			this.Reset();

			if (wasInDrag)
				this.selectionManager.OnDragEnd(false);
			else
				this.selectionManager.OnMouseUp(ref msginfo);

			return true;
		}

		private void Reset()
		{
			this.pressedItem = null;
			this.inDrag = false;

			Control control = this.selectionManager.GetControl();

			if (null != control && control.Capture)
				control.Capture = false;
		}
	}
}
