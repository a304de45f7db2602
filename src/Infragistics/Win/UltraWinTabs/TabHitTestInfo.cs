using System;
using System.Drawing;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// What <see cref="TabManager.HitTest"/> finds at a point of the tab area: the tab element and
	/// its tab, the rectangle of the rows, and, when the tabs do not all fit, the way they would
	/// scroll from that point and its distance from the row area (positive outside it).
	/// </summary>
	public class TabHitTestInfo
	{
		#region Private Members

		private UIElement element;
		private ITabItem tab;
		private Rectangle rowAreaRect = Rectangle.Empty;
		private DragScrollDirection scrollDirection = DragScrollDirection.None;
		private int distance;

		#endregion // Private Members

		#region Properties

		/// <summary>The tab element at the point, null when there is none.</summary>
		public UIElement Element
		{
			get { return this.element; }
			set { this.element = value; }
		}

		/// <summary>The tab at the point, null when there is none.</summary>
		public ITabItem Tab
		{
			get { return this.tab; }
			set { this.tab = value; }
		}

		/// <summary>The rectangle of the tab rows.</summary>
		public Rectangle RowAreaRect
		{
			get { return this.rowAreaRect; }
			set { this.rowAreaRect = value; }
		}

		/// <summary>The way the tabs can scroll from the point.</summary>
		public DragScrollDirection ScrollDirection
		{
			get { return this.scrollDirection; }
			set { this.scrollDirection = value; }
		}

		/// <summary>
		/// The distance of the point from the nearer end of the row area along the scroll axis:
		/// positive outside the row area, negative inside it, 0 when nothing scrolls.
		/// </summary>
		public int Distance
		{
			get { return this.distance; }
			set { this.distance = value; }
		}

		#endregion // Properties
	}
}
