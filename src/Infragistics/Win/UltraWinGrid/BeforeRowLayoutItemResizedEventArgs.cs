using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeRowLayoutItemResized event: the row layout item about to be resized
	/// or re-spanned, its current and new size or span. A handler may change the new size or span.
	/// </summary>
	public class BeforeRowLayoutItemResizedEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ILayoutItem item;
		private Size currentSize;
		private Size newSize;
		private RowLayoutItemResizeType resizeType = RowLayoutItemResizeType.SizeChange;
		private int newSpan;
		private int currentSpan;

		/// <summary>
		/// Creates the event data for a change of size.
		/// </summary>
		/// <param name="item">The item being resized.</param>
		/// <param name="currentSize">The item's current size.</param>
		/// <param name="newSize">The item's new size.</param>
		public BeforeRowLayoutItemResizedEventArgs( ILayoutItem item, Size currentSize, Size newSize )
		{
			this.item = item;
			this.currentSize = currentSize;
			this.newSize = newSize;
		}

		/// <summary>
		/// Creates the event data for a change of size or span.
		/// </summary>
		/// <param name="item">The item being resized.</param>
		/// <param name="currentSize">The item's current size.</param>
		/// <param name="newSize">The item's new size.</param>
		/// <param name="resizeType">What the resize changes.</param>
		/// <param name="newSpan">The new span, for a change of span.</param>
		/// <param name="currentSpan">The current span, for a change of span.</param>
		public BeforeRowLayoutItemResizedEventArgs( ILayoutItem item, Size currentSize, Size newSize, RowLayoutItemResizeType resizeType, int newSpan, int currentSpan )
			: this( item, currentSize, newSize )
		{
			this.resizeType = resizeType;
			this.newSpan = newSpan;
			this.currentSpan = currentSpan;
		}

		/// <summary>
		/// The item being resized: a column or a group.
		/// </summary>
		public ILayoutItem RowLayoutItem
		{
			get { return this.item; }
		}

		/// <summary>
		/// What the resize changes.
		/// </summary>
		public RowLayoutItemResizeType ResizeType
		{
			get { return this.resizeType; }
		}

		/// <summary>
		/// The item's current size.
		/// </summary>
		public Size CurrentSize
		{
			get { return this.currentSize; }
		}

		/// <summary>
		/// The item's new size; a handler may change it.
		/// </summary>
		public Size NewSize
		{
			get { return this.newSize; }
			set { this.newSize = value; }
		}

		/// <summary>
		/// The current span, for a change of span.
		/// </summary>
		public int CurrentSpan
		{
			get { return this.currentSpan; }
		}

		/// <summary>
		/// The new span, for a change of span; a handler may change it.
		/// </summary>
		public int NewSpan
		{
			get { return this.newSpan; }
			set { this.newSpan = value; }
		}
	}
}
