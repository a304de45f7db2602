using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// UI element for the GroupsCollectionContainerElement.
	/// </summary>
	public class UltraListViewGroupContainerUIElement : UIElement
	{
		#region Private Members
		/// <summary>
		/// Cached on first successful read of Control; stays null and is retried on each read while
		/// Control is not an UltraListView.
		/// </summary>
		private UltraListView listView;
		#endregion Private Members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent <see cref="UIElement"/></param>
		public UltraListViewGroupContainerUIElement(UIElement parent)
			: base(parent)
		{
		}

		#region Properties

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

			#region ClipChildren

		/// <summary>
		/// Gets a value indicating whether the element should clip its child elements when drawing them.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}
			#endregion ClipChildren	
        
#region SelectableItem
        /// <summary>
        /// Gets an object that provides information and settings related to the selection state of the item represented by this line UIElement object.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get 
            { 
                UltraListView listView = this.ListView;

                // Lasso selection is offered only while it is enabled; returning null leaves this
                // element without a selectable item.
                if(listView == null || !listView.LassoSelectEnabled)
                    return null;

                return listView.LassoSelectionManager;
            }
        }

#endregion // SelectableItem 

			#endregion //Properties

		#region Base Class Overrides

		/// <summary>
		/// Initialize the appearance for this element. 
		/// </summary>
		/// <param name="appearance">Appearance to be initialized.</param>
		/// <param name="requestedProps">Flags for which properties are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		/// <summary>
		/// Overridden. Allows an element to position its child elements given the information in its RectInsideBorders.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are held in a local and the field is cleared, so the elements added
			// below form a new set and matching old ones can be reused through
			// ExtractExistingElement.
			UIElementsCollection childElements = this.ChildElements;
			this.childElementsCollection = null;

			UltraListView listView = this.ListView;

			UltraListViewStyle viewStyle = listView.View;

			// Get the client rect of the control.
			Rectangle clientRect = this.RectInsideBorders;

			ItemSettingsResolved itemSettings = listView.ItemSettingsResolved;
			Point scrollPosition = listView.ScrollManager.ScrollPosition;

			// Get the y-scroll position of the control.
			int yScrollPos = scrollPosition.Y;

			// Get the first visible group.
			int heightPartiallyClipped;
			object entry = listView.Metrics.GetFirstVisibleGroupOrItem(yScrollPos, out heightPartiallyClipped);

			// Make sure it is a group and not an item.
			UltraListViewGroup firstVisibleGroup = entry as UltraListViewGroup;

			// When the first visible entry is not a group, no group elements are added, so the old
			// ones are not shown again.
			if (firstVisibleGroup == null)
				return;

			// Figure the position to start positioning group elements.
			Point pt = new Point(clientRect.Left, clientRect.Top);

			// By default we want to position the partially clipped element so that
			// only the bottom part of it is showing so increment the starting pos
			// by its height.
			pt.Y += heightPartiallyClipped;

			// If the style is not icon-based then the x position containing the
			// groups elements will need to be adjusted by the horizontal scroll pos.
			if (!listView.IsViewIconic)
				pt.X -= scrollPosition.X;

			VisibleGroupsCollection visibleGroups = listView.VisibleGroups;

			int visibleGroupsCount = visibleGroups.Count;

			// Create a container rect that defines the starting location to position
			// group elements at and the width of the group elements as well as whether
			// or not the bottom of the container has been reached.
			Rectangle containerRect = new Rectangle(pt, clientRect.Size);

			// Positioning starts at the first visible group and walks the rest of VisibleGroups in
			// order.
			int firstVisibleGroupIndex = visibleGroups.IndexOf(firstVisibleGroup);

			for (int i = firstVisibleGroupIndex; i < visibleGroupsCount; i++)
			{
				// The variable is reused as the current group for each pass.
				firstVisibleGroup = visibleGroups[i];

				// Use the extraction method to get an existing element if one is available.
				UltraListViewGroupUIElement uiElement = ExtractExistingElement(childElements, typeof(UltraListViewGroupUIElement), true) as UltraListViewGroupUIElement;

				if (uiElement == null)
					uiElement = new UltraListViewGroupUIElement(this, firstVisibleGroup);
				else
					uiElement.Initialize(firstVisibleGroup);

				// Each group gets the full container width and its whole height including the
				// header, so every group starts where the previous one ended.
				int heightIncludingHeader = listView.GroupMetrics.GetGroupHeight(firstVisibleGroup);
				Size heightOfFullGroup = new Size(containerRect.Width, heightIncludingHeader);
				Rectangle rForGroup = new Rectangle(containerRect.Location, heightOfFullGroup);

				uiElement.Rect = rForGroup;

				// Add the element to the child elements collection
				this.ChildElements.Add(uiElement);

				// Example: client top 0, bottom 300, start offset -40, groups 120 high: groups go
				// at -40, 80 and 200; Y then reaches 320, past 300, and the loop stops.
				containerRect.Y += heightIncludingHeader;

				// Stop when the bottom of positioned item rect is below the bottom of
				// the container rect, at this point it will be clipped by this element.
				if (containerRect.Y > clientRect.Bottom)
					break;
			}

			// We have to position the lasso selection bordered rectangle to indicate we are doing a right mouse drag right click lasso selection
			UltraListView listView1 = this.ListView;
			if (listView1 != null)
			{
				// Added after the group elements, so the selection rectangle comes last in the
				// child list.
				if (listView1.HasLassoSelectionRect || listView1.ForceShowLassoSelectionRectangle)
				{
					LassoSelectionManager selectionManager = listView1.GetLassoSelectionManager(this);
					if (selectionManager != null)
					{
						Rectangle rectangleSelectionRectangle = Rectangle.Empty;
						// In forced mode the rectangle is the bottom-right quarter of the element;
						// otherwise Rectangle.Empty is passed on.
						if (listView1.ForceShowLassoSelectionRectangle)
						{
							rectangleSelectionRectangle = this.RectInsideBorders;
							// Example: RectInsideBorders 0,0 400x200 gives X 200, Y 100, size
							// 200x100.
							rectangleSelectionRectangle.X += (rectangleSelectionRectangle.Width / 2);
							rectangleSelectionRectangle.Width = (rectangleSelectionRectangle.Width / 2);
							rectangleSelectionRectangle.Y += (rectangleSelectionRectangle.Height / 2);
							rectangleSelectionRectangle.Height = (rectangleSelectionRectangle.Height / 2);
						}
						this.ChildElements.Add(selectionManager.GetSelectionRectElement(this, rectangleSelectionRectangle));
					}
				}
			}
        }

		/// <summary>
		/// Draws the element's background color.
		/// </summary>
		/// <param name="drawParams">Parameters used when drawing the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Don't do anything since we want painting to be handled by child
			// elements.
		}

		/// <summary>
		/// Draws the element's background image (if any).
		/// </summary>
		/// <param name="drawParams">Parameters used when drawing the element.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Don't do anything since we want painting to be handled by child
			// elements.
		}

		#endregion //Base Class Overrides

		/// <summary>
		/// Returns a new list with the item container found under each group element; children that
		/// are not group elements, such as the selection rectangle, are skipped.
		/// </summary>
		internal IEnumerable<UltraListViewItemContainerUIElement> GetItemContainerElements()
		{
			List<UltraListViewItemContainerUIElement> containerElements = new List<UltraListViewItemContainerUIElement>();

			foreach (UIElement uiElement in this.ChildElements)
			{
				UltraListViewItemContainerUIElement itemContainerElement = 
					uiElement is UltraListViewGroupUIElement
					? uiElement.GetDescendant(typeof(UltraListViewItemContainerUIElement)) as UltraListViewItemContainerUIElement
					: null;

				if (itemContainerElement != null)
					containerElements.Add(itemContainerElement);
			}

			return containerElements;
		}
	}
}
