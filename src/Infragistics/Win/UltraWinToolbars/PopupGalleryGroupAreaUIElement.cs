using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The area of a gallery's drop down that shows its visible groups one below the other,
	/// with a vertical scroll bar when they are taller than the area.
	/// </summary>
	public class PopupGalleryGroupAreaUIElement : UIElement
	{
		#region Constants

		// The wheel delta of one notch of the mouse wheel.
		private const int WheelDelta = 120;

		#endregion // Constants

		#region Member Variables

		private readonly PopupGalleryTool galleryTool;
		private ScrollBarInfo scrollBarInfo;
		private Point lastMousePosition;
		private bool ignoreMouseEvents;

		#endregion // Member Variables

		#region Constructor

		internal PopupGalleryGroupAreaUIElement(UIElement parent, PopupGalleryTool galleryTool, GalleryToolMenuItem menuItem)
			: base(parent)
		{
			this.galleryTool = galleryTool;
			this.PrimaryContext = menuItem;
		}

		#endregion // Constructor

		#region Properties

		internal PopupGalleryTool GalleryTool
		{
			get { return this.galleryTool; }
		}

		/// <summary>
		/// The vertical scroll bar of the area.
		/// </summary>
		internal ScrollBarInfo ScrollBarInfo
		{
			get
			{
				if (this.scrollBarInfo == null)
				{
					this.scrollBarInfo = new ScrollBarInfo(this.Control, Orientation.Vertical, null);
					this.scrollBarInfo.ValueChanged += new EventHandler(this.OnScrollValueChanged);
				}

				return this.scrollBarInfo;
			}
		}

		/// <summary>
		/// Whether the items leave the mouse alone: after the area scrolled under a mouse that did
		/// not move, until the mouse moves.
		/// </summary>
		internal bool IgnoreMouseEvents
		{
			get { return this.ignoreMouseEvents; }
		}

		internal Point LastMousePosition
		{
			get { return this.lastMousePosition; }
			set
			{
				if (value != this.lastMousePosition)
					this.ignoreMouseEvents = false;

				this.lastMousePosition = value;
			}
		}

		private int RowHeight
		{
			get { return Math.Max(1, this.galleryTool.ItemSizeInDropDownResolved.Height + this.galleryTool.ItemPadding.Height); }
		}

		protected override bool ClipChildren
		{
			get { return true; }
		}

		#endregion // Properties

		#region Methods

		private void OnScrollValueChanged(object sender, EventArgs e)
		{
			this.Update();
		}

		/// <summary>
		/// Lays the area out again and repaints it.
		/// </summary>
		internal void Update()
		{
			this.DirtyChildElements();
			this.Invalidate();
		}

		/// <summary>
		/// Scrolls by a mouse wheel delta: a row for each notch.
		/// </summary>
		internal void Scroll(int delta)
		{
			ScrollBarInfo scrollBar = this.ScrollBarInfo;
			int rows = delta / WheelDelta;

			if (rows == 0)
				rows = Math.Sign(delta);

			this.SetScrollValue(scrollBar.Value + rows * this.RowHeight);
		}

		private void SetScrollValue(int value)
		{
			ScrollBarInfo scrollBar = this.ScrollBarInfo;
			int maximumValue = Math.Max(scrollBar.Minimum, scrollBar.Maximum - scrollBar.LargeChange + 1);

			scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(maximumValue, value));
			this.ignoreMouseEvents = true;
		}

		/// <summary>
		/// The top of the group within all the groups.
		/// </summary>
		private int GetGroupTop(GalleryToolItemGroup group, int width)
		{
			int top = 0;

			foreach (GalleryToolItemGroup visibleGroup in this.galleryTool.GetAllVisibleGroups())
			{
				if (visibleGroup == group)
					return top;

				top += visibleGroup.GetRequiredHeight(width, false);
			}

			return top;
		}

		/// <summary>
		/// Scrolls so the row at the group's virtual y position shows.
		/// </summary>
		internal void ScrollIntoView(GalleryToolItemGroup group, int virtualY)
		{
			int width = this.RectInsideBorders.Width;
			int header = group.ShowHeaderResolved ? group.HeaderHeight : 0;
			int top = this.GetGroupTop(group, width) + header + virtualY;
			int height = this.RectInsideBorders.Height;
			int value = this.ScrollBarInfo.Value;

			if (top < value)
				this.SetScrollValue(top);
			else if (top + this.RowHeight > value + height)
				this.SetScrollValue(top + this.RowHeight - height);
		}

		/// <summary>
		/// The item a page down moves to from the row of the group: a page of rows further, in
		/// the group.
		/// </summary>
		internal GalleryToolItem.ItemLocationInfo GetPageDownItem(GalleryToolItemGroup group, int row)
		{
			return this.GetPageItem(group, row, 1);
		}

		/// <summary>
		/// The item a page up moves to from the row of the group.
		/// </summary>
		internal GalleryToolItem.ItemLocationInfo GetPageUpItem(GalleryToolItemGroup group, int row)
		{
			return this.GetPageItem(group, row, -1);
		}

		private GalleryToolItem.ItemLocationInfo GetPageItem(GalleryToolItemGroup group, int row, int direction)
		{
			if (group == null)
				return null;

			int rowsPerPage = Math.Max(1, this.RectInsideBorders.Height / this.RowHeight);
			int lastRow = group.GetRows() - 1;

			if (lastRow < 0)
				return null;

			int targetRow = Math.Max(0, Math.Min(lastRow, row + direction * rowsPerPage));
			GalleryToolItem item = group.GetItem(targetRow, 0);

			if (item == null)
				return null;

			return new GalleryToolItem.ItemLocationInfo(item, this.galleryTool, group, GalleryArea.DropDown);
		}

		/// <summary>
		/// The visible groups from the scrolled position on, each as tall as its rows need, and
		/// the scroll bar at the right when they do not fit.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;
			List<GalleryToolItemGroup> groups = this.galleryTool.GetAllVisibleGroups();

			int totalHeight = 0;
			foreach (GalleryToolItemGroup group in groups)
				totalHeight += group.GetRequiredHeight(rect.Width, false);

			ScrollBarInfo scrollBar = this.ScrollBarInfo;
			bool needsScrollBar = totalHeight > rect.Height;
			int groupWidth = rect.Width;

			if (needsScrollBar)
			{
				int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
				groupWidth = Math.Max(0, rect.Width - scrollBarWidth);

				// The groups are measured again at the width the scroll bar leaves them.
				totalHeight = 0;
				foreach (GalleryToolItemGroup group in groups)
					totalHeight += group.GetRequiredHeight(groupWidth, false);

				scrollBar.Minimum = 0;
				scrollBar.Maximum = Math.Max(0, totalHeight - 1);
				scrollBar.LargeChange = Math.Max(1, rect.Height);
				scrollBar.SmallChange = this.RowHeight;

				ScrollBarUIElement scrollBarElement = (ScrollBarUIElement)ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);
				if (scrollBarElement == null)
					scrollBarElement = new ScrollBarUIElement(this, scrollBar);

				scrollBarElement.Rect = new Rectangle(rect.Right - scrollBarWidth, rect.Y, scrollBarWidth, rect.Height);
				this.ChildElements.Add(scrollBarElement);
			}
			else if (scrollBar.Value != 0)
			{
				scrollBar.Value = 0;
			}

			int y = rect.Y - (needsScrollBar ? scrollBar.Value : 0);

			foreach (GalleryToolItemGroup group in groups)
			{
				int height = group.GetRequiredHeight(groupWidth, true);
				Rectangle groupRect = new Rectangle(rect.X, y, groupWidth, height);
				y += height;

				if (groupRect.Bottom <= rect.Top || groupRect.Top >= rect.Bottom)
					continue;

				PopupGalleryGroupUIElement groupElement = (PopupGalleryGroupUIElement)ExtractExistingElement(oldElements, typeof(PopupGalleryGroupUIElement), true, group);

				if (groupElement == null)
					groupElement = new PopupGalleryGroupUIElement(this, this.galleryTool, group);
				else
					groupElement.Initialize(this.galleryTool, group);

				groupElement.Rect = groupRect;
				this.ChildElements.Add(groupElement);
			}
		}

		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.LastMousePosition = new Point(e.X, e.Y);
		}

		protected override void OnDispose()
		{
			if (this.scrollBarInfo != null)
			{
				this.scrollBarInfo.ValueChanged -= new EventHandler(this.OnScrollValueChanged);
				this.scrollBarInfo.Dispose();
				this.scrollBarInfo = null;
			}

			base.OnDispose();
		}

		#endregion // Methods
	}
}
