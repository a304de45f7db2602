using System;
using System.Drawing;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// UI element for the GroupUIElement within the GroupsCollectionContainerUIElement.
	/// </summary>
	public class UltraListViewGroupUIElement : UIElement
	{
		private UltraListViewGroup group;
		/// <summary>
		/// Cached on first successful read of Control; stays null and is retried on each read while
		/// Control is not an UltraListView.
		/// </summary>
		private UltraListView listView;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> to use as parent.</param>
		/// <param name="group"><see cref="UltraListViewGroup"/> used by this element.</param>
		public UltraListViewGroupUIElement(UltraListViewGroupContainerUIElement parent, UltraListViewGroup group)
			: base(parent)
		{
			Initialize(group);
		}

        /// <summary>
		/// Initializes an element
		/// </summary>
		/// <param name="group"><see cref="UltraListViewGroup"/> to associate with this element.</param>
		public void Initialize(UltraListViewGroup group)
		{
			// Used both by the constructor and when the container reuses this element for another
			// group. PrimaryContext is reset too, so a reused element no longer reports its
			// previous group.
			this.group = group;

			this.PrimaryContext = this.group;
		}

		#region Overrides
		#region UIRole

		/// <summary>
		/// Gets the UIRole of this element. For an element to actually have
		/// a UIRole it must override this property and return an object.
		/// </summary>
		public override UIRole UIRole
		{
			get 
			{ 
				UltraListView listView = this.ListView;
				UltraListViewRole role = listView != null ? listView.ComponentRole as UltraListViewRole : null;
				return role != null ? role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewGroupItemArea)) : null;
			}
		}

		#endregion //UIRole

		/// <summary>
		/// Initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance">Appearance to be initialized.</param>
		/// <param name="requestedProps">Flags for which properties are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Get control-level or style based appearance values.
			this.Group.ResolveItemAreaAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Overridden. Allows an element to position its child elements given the information in its RectInsideBorders.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection childElements = this.ChildElements;
			this.childElementsCollection = null;

			UltraListViewGroup group = this.Group;

			UltraListView listView = this.ListView;

			// Get the client rect of the control.
			Rectangle containerRect = this.RectInsideBorders;

			// Add a UIElement for the item collection container.
			UltraListViewItemContainerUIElement itemContainerElement = ExtractExistingElement(childElements, typeof(UltraListViewItemContainerUIElement), true) as UltraListViewItemContainerUIElement;

			// The item container is always present, whether or not the header is shown.
			if (itemContainerElement == null)
				itemContainerElement = new UltraListViewItemContainerUIElement(this);

			// The item area is shifted by this metric whether or not the header is visible; the
			// block below only adds the header elements.
			int headerHeight = listView.GroupMetrics.GetGroupHeaderHeight(group);

			if (group.HeaderVisibleResolved)
			{
				Margins headerMargins = group.HeaderMarginsResolved;

				int leftHeaderMargin = headerMargins.Left;
				int topHeaderMargin = headerMargins.Top;
				int rightheaderMargin = headerMargins.Right;


				UltraListViewGroupHeaderUIElement headerElement = ExtractExistingElement(childElements, typeof(UltraListViewGroupHeaderUIElement), true) as UltraListViewGroupHeaderUIElement;

				if (headerElement == null)
					headerElement = new UltraListViewGroupHeaderUIElement(this);

				UltraListViewGroupHeaderLineUIElement headerLineElement = ExtractExistingElement(childElements, typeof(UltraListViewGroupHeaderLineUIElement), true) as UltraListViewGroupHeaderLineUIElement;

				if (headerLineElement == null)
					headerLineElement = new UltraListViewGroupHeaderLineUIElement(this);

				// The header is inset by the left and top margins and narrowed by left plus right.
				// Its height is the padded text height; the bottom margin is not used here.
				Rectangle rForHeader = containerRect;
				rForHeader.Y += topHeaderMargin; 
				rForHeader.X += leftHeaderMargin;
				rForHeader.Width -= (leftHeaderMargin + rightheaderMargin);
				rForHeader.Height = listView.GroupMetrics.GroupHeaderTextHeightWithPadding;

				headerElement.Rect = rForHeader;
				this.ChildElements.Add(headerElement);

				// The line sits directly under the header at the left margin and has the fixed
				// headerLineSize, whatever the header width.
				Rectangle rForHeaderLine = containerRect;
				rForHeaderLine.X += leftHeaderMargin;
				rForHeaderLine.Y = rForHeader.Bottom; 
				rForHeaderLine.Size = GroupMetrics.headerLineSize;
				
				headerLineElement.Rect = rForHeaderLine;
				this.ChildElements.Add(headerLineElement);
			}

			// Item area is made up of all remaining space.
			Rectangle rForItemContainer = containerRect;
			rForItemContainer.Height -= headerHeight;
			rForItemContainer.Y += headerHeight;
			itemContainerElement.Rect = rForItemContainer;
			this.ChildElements.Add(itemContainerElement);
		}
		#endregion Overrides

		#region Public Properties

			#region Group

		/// <summary>
		/// Gets the associated <see cref="UltraListViewGroup"/>
		/// </summary>
		public UltraListViewGroup Group
		{
			get
			{
				return this.group;
			}
		}

			#endregion // Group

			#region ListView

		/// <summary>
		/// Gets the associated <see cref="UltraListView"/>
		/// </summary>
		public UltraListView ListView
		{
			get
			{
				if (this.listView == null)
					this.listView = this.Control as UltraListView;

				return this.listView;
			}
		}

			#endregion // ListView

		#endregion Public Properties
	}
}
