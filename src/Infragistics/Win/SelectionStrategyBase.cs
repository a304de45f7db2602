using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the selection strategies: turns the mouse messages and keys over an item into the selection
	/// calls of the control's <see cref="ISelectionManager"/>. A click selects the item (with Ctrl it toggles it,
	/// with Shift it selects the range from the pivot item where the strategy allows several items); a drag
	/// extends the range, or, for the auto drag strategies, starts dragging the selection.
	/// </summary>
	public abstract class SelectionStrategyBase : ISelectionStrategy
	{
		private ISelectionManager selectionManager;
		private ISelectableItem mouseDownItem;
		private Point mouseDownPoint;
		private bool mouseIsDown;
		private bool isDragging;
		private ISelectableItem lastRangeItem;

		/// <summary>
		/// Creates the strategy for the selection manager.
		/// </summary>
		protected SelectionStrategyBase( ISelectionManager selectionManager )
		{
			this.selectionManager = selectionManager;
		}

		/// <summary>
		/// The selection manager the strategy calls.
		/// </summary>
		public ISelectionManager SelectionManager
		{
			get { return this.selectionManager; }
		}

		/// <summary>
		/// True when several items may be selected.
		/// </summary>
		public virtual bool IsMultiSelect
		{
			get { return false; }
		}

		/// <summary>
		/// True when one item at most may be selected.
		/// </summary>
		public virtual bool IsSingleSelect
		{
			get { return false; }
		}

		/// <summary>
		/// True when no item may be selected.
		/// </summary>
		public virtual bool IsNone
		{
			get { return false; }
		}

		/// <summary>
		/// True when a drag from a selected item drags the selection.
		/// </summary>
		protected virtual bool IsAutoDrag
		{
			get { return false; }
		}

		/// <summary>
		/// Selects, toggles or extends the selection as the mouse is pressed, moved and released over items.
		/// </summary>
		public virtual bool OnMouseMessage( ISelectableItem item, ref MouseMessageInfo msginfo )
		{
			Point point = new Point( msginfo.X, msginfo.Y );

			switch ( msginfo.MouseMessageType )
			{
				case MouseMessageType.Down:
					if ( null == item || ( msginfo.Buttons & MouseButtons.Left ) == 0 && !msginfo.AllowButtonOverride )
						return false;

					this.mouseIsDown = true;
					this.isDragging = false;
					this.mouseDownItem = item;
					this.mouseDownPoint = point;
					this.lastRangeItem = item;

					// A press on a selected item of an auto drag strategy keeps the selection, so it can be dragged.
					if ( this.IsAutoDrag && item.IsSelected && ( Control.ModifierKeys & ( Keys.Shift | Keys.Control ) ) == 0 )
					{
						this.selectionManager.ActivateItem( item );
						return true;
					}

					this.SelectByKeys( item, ( Control.ModifierKeys & Keys.Shift ) != 0, ( Control.ModifierKeys & Keys.Control ) != 0, true );
					return true;

				case MouseMessageType.Move:
					if ( !this.mouseIsDown )
						return false;

					if ( this.isDragging )
					{
						this.selectionManager.OnDragMove( ref msginfo );
						return true;
					}

					Size dragSize = SystemInformation.DragSize;
					if ( Math.Abs( point.X - this.mouseDownPoint.X ) < dragSize.Width / 2 &&
						Math.Abs( point.Y - this.mouseDownPoint.Y ) < dragSize.Height / 2 )
						return true;

					if ( this.IsAutoDrag || !this.IsMultiSelect )
					{
						if ( null != this.mouseDownItem && this.mouseDownItem.IsDraggable )
							this.isDragging = this.selectionManager.OnDragStart( this.mouseDownItem, point );
						return true;
					}

					ISelectableItem rangeItem = this.selectionManager.ItemNearestPoint( point, this.lastRangeItem );
					if ( null != rangeItem && rangeItem != this.lastRangeItem )
					{
						this.lastRangeItem = rangeItem;
						this.selectionManager.SelectRange( rangeItem, ( Control.ModifierKeys & Keys.Control ) == 0 );
					}
					return true;

				case MouseMessageType.Up:
					if ( !this.mouseIsDown )
						return false;

					bool wasDragging = this.isDragging;
					this.mouseIsDown = false;
					this.isDragging = false;

					if ( wasDragging )
						this.selectionManager.OnDragEnd( false );
					else if ( this.IsAutoDrag && null != item && item == this.mouseDownItem && item.IsSelected &&
						( Control.ModifierKeys & ( Keys.Shift | Keys.Control ) ) == 0 )
						this.SelectByKeys( item, false, false, true );

					this.selectionManager.OnMouseUp( ref msginfo );
					this.mouseDownItem = null;
					return true;
			}

			return false;
		}

		/// <summary>
		/// Ends a drag or a press in progress.
		/// </summary>
		public virtual void OnCancelMode( )
		{
			if ( this.isDragging )
				this.selectionManager.OnDragEnd( true );

			this.mouseIsDown = false;
			this.isDragging = false;
			this.mouseDownItem = null;
		}

		/// <summary>
		/// Selects the item the keyboard moved to: alone, or with Shift the range from the pivot item; with
		/// Ctrl the selection is left as it is.
		/// </summary>
		public bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control )
		{
			return this.ProcessKeyBoardItem( item, shift, control, false );
		}

		/// <summary>
		/// Selects the item the keyboard moved to: alone, or with Shift the range from the pivot item; with
		/// Ctrl the selection is left as it is, or, with <paramref name="toggle"/>, the item's selection is toggled.
		/// </summary>
		public virtual bool ProcessKeyBoardItem( ISelectableItem item, bool shift, bool control, bool toggle )
		{
			if ( null == item )
				return false;

			if ( control && !toggle && !shift )
				return this.selectionManager.ActivateItem( item );

			this.SelectByKeys( item, shift, control, toggle );
			return true;
		}

		/// <summary>
		/// True when the keyboard may move to the item: with Shift, where the strategy selects ranges, the item
		/// must be selectable along with the current selection, since moving there extends the range to it.
		/// </summary>
		public virtual bool CanItemBeNavigatedTo( ISelectableItem item, bool shift, bool control )
		{
			if ( null == item )
				return false;

			return !shift || !this.IsMultiSelect || this.selectionManager.IsItemSelectableWithCurrentSelection( item );
		}

		/// <summary>
		/// Selects the item as the modifier keys ask: Shift a range from the pivot item, Ctrl (with toggle) the
		/// item's selection toggled, else the item alone.
		/// </summary>
		protected virtual void SelectByKeys( ISelectableItem item, bool shift, bool control, bool toggle )
		{
			ISelectionManager manager = this.selectionManager;

			if ( this.IsNone )
			{
				manager.ActivateItem( item );
				return;
			}

			if ( this.IsMultiSelect && shift )
			{
				manager.SelectRange( item, !control );
				manager.ActivateItem( item );
				return;
			}

			if ( control && toggle && ( this.IsMultiSelect || item.IsSelected ) )
			{
				if ( item.IsSelected )
					manager.UnselectItem( item, false );
				else
					manager.SelectItem( item, false );
			}
			else
				manager.SelectItem( item, true );

			manager.SetPivotItem( item, false );
			manager.ActivateItem( item );
		}
	}
}
