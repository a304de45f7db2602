using System;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the AfterRowLayoutItemResized event: the row layout item that was resized or
	/// re-spanned.
	/// </summary>
	public class AfterRowLayoutItemResizedEventArgs : System.EventArgs
	{
		private ILayoutItem item;
		private RowLayoutItemResizeType resizeType;
		private Size newSize;

		/// <summary>
		/// Creates the event data for an item resized by its preferred size.
		/// </summary>
		/// <param name="item">The resized item.</param>
		public AfterRowLayoutItemResizedEventArgs( ILayoutItem item ) : this( item, RowLayoutItemResizeType.SizeChange )
		{
			if ( null != item )
				this.newSize = item.PreferredSize;
		}

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="item">The resized item.</param>
		/// <param name="resizeType">What the resize changed.</param>
		public AfterRowLayoutItemResizedEventArgs( ILayoutItem item, RowLayoutItemResizeType resizeType )
		{
			this.item = item;
			this.resizeType = resizeType;
		}

		/// <summary>
		/// Creates the event data with the item's new size.
		/// </summary>
		/// <param name="item">The resized item.</param>
		/// <param name="resizeType">What the resize changed.</param>
		/// <param name="newSize">The item's new size.</param>
		public AfterRowLayoutItemResizedEventArgs( ILayoutItem item, RowLayoutItemResizeType resizeType, Size newSize ) : this( item, resizeType )
		{
			this.newSize = newSize;
		}

		/// <summary>
		/// The resized item: a column or a group.
		/// </summary>
		public ILayoutItem RowLayoutItem
		{
			get { return this.item; }
		}

		/// <summary>
		/// What the resize changed.
		/// </summary>
		public RowLayoutItemResizeType ResizeType
		{
			get { return this.resizeType; }
		}

		/// <summary>
		/// The item's new size.
		/// </summary>
		public Size NewSize
		{
			get { return this.newSize; }
		}
	}
}
