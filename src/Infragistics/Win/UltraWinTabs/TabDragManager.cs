using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Moves a tab of a <see cref="TabManager"/> by dragging it. The tab follows the cursor with
	/// the point it was grabbed at; it goes before the tab its centre is over when the centre is in
	/// that tab's first half (along the row), else after it, and is moved there on the drop through
	/// <see cref="TabManager.MoveTabItem"/>. Held beyond either end of the row, the tabs scroll
	/// one tab a mouse move.
	/// </summary>
	public class TabDragManager : DisposableObject
	{
		#region Private Members

		private TabManager tabManager;
		private ITabItem dragTab;
		private Size dragTabSize;
		private Point dragTabOffset;
		private ITabItem dropTab;
		private RelativePosition dropPosition;
		private bool isDragging;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a drag manager for the tabs of the given tab manager.
		/// </summary>
		/// <param name="tabManager">The tab manager whose tabs are dragged.</param>
		public TabDragManager( TabManager tabManager )
		{
			this.tabManager = tabManager;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// True while a tab is being dragged.
		/// </summary>
		public bool IsDragging
		{
			get { return this.isDragging; }
		}

		/// <summary>
		/// Whether the escape key cancels the drag (the capture of the tab area).
		/// </summary>
		public virtual bool CancelOnEscape
		{
			get { return true; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Starts dragging a tab.
		/// </summary>
		/// <param name="dragTabOffset">The offset of the tab element's origin from the cursor.</param>
		/// <param name="tab">The tab to drag.</param>
		/// <param name="element">The element of the tab.</param>
		/// <returns>True when the drag started; false when the tab may not be moved.</returns>
		public virtual bool StartDrag( Point dragTabOffset, ITabItem tab, UIElement element )
		{
			if ( this.Disposed || null == this.tabManager || null == tab || null == element || !tab.AllowMoving )
				return false;

			this.dragTab = tab;
			this.dragTabSize = element.Rect.Size;
			this.dragTabOffset = dragTabOffset;
			this.dropTab = null;
			this.isDragging = true;

			return true;
		}

		/// <summary>
		/// Follows the cursor: finds where the tab would go and scrolls the tabs when the cursor
		/// is beyond the end of the row.
		/// </summary>
		/// <param name="e">The mouse event, in the coordinates of the tab area's control.</param>
		public virtual void ProcessMouseMove( MouseEventArgs e )
		{
			if ( !this.isDragging )
				return;

			TabHitTestInfo scrollInfo = this.tabManager.HitTest( e.Location );

			if ( scrollInfo.Distance > 0 && scrollInfo.ScrollDirection != DragScrollDirection.None )
			{
				ScrollType scrollType = scrollInfo.ScrollDirection == DragScrollDirection.Next ? ScrollType.Next : ScrollType.Previous;
				this.tabManager.ScrollTabs( scrollType, 1 );
			}

			Point center = new Point( e.X + this.dragTabOffset.X + this.dragTabSize.Width / 2,
				e.Y + this.dragTabOffset.Y + this.dragTabSize.Height / 2 );

			TabHitTestInfo info = this.tabManager.HitTest( center );

			this.dropTab = null;

			if ( null != info.Tab && null != info.Element && info.Tab != this.dragTab )
			{
				Rectangle rect = info.Element.Rect;
				bool firstHalf = this.tabManager.IsVerticalTab
					? center.Y < rect.Y + rect.Height / 2
					: center.X < rect.X + rect.Width / 2;

				this.dropTab = info.Tab;
				this.dropPosition = firstHalf ? RelativePosition.Before : RelativePosition.After;
			}

			Cursor.Current = null != this.dropTab || info.Tab == this.dragTab ? Cursors.Default : Cursors.No;
		}

		/// <summary>
		/// Ends the drag, moving the tab to the place found by the last mouse move.
		/// </summary>
		public virtual void ProcessDrop( )
		{
			if ( !this.isDragging )
				return;

			ITabItem tab = this.dragTab;
			ITabItem relativeTab = this.dropTab;
			RelativePosition relativePosition = this.dropPosition;

			this.EndDrag( );

			if ( null != relativeTab && relativeTab != tab )
				this.tabManager.MoveTabItem( tab, relativeTab, relativePosition );
		}

		/// <summary>
		/// Ends the drag without moving the tab.
		/// </summary>
		public virtual void CancelDrag( )
		{
			this.EndDrag( );
		}

		private void EndDrag( )
		{
			this.isDragging = false;
			this.dragTab = null;
			this.dropTab = null;
		}

		/// <summary>
		/// Ends any drag and lets go of the tab manager.
		/// </summary>
		protected override void OnDispose( )
		{
			this.EndDrag( );
			this.tabManager = null;
		}

		#endregion // Methods
	}
}
