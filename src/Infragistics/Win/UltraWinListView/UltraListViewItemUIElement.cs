/*
 * Builds and lays out the visual element for one list-view item. The layout path depends on the
 * view style: Details and List get an optional checkbox followed by an editor area that fills the
 * rest, while Icons, Tiles and Thumbnails get a text area, an image area and a spacer placed
 * according to the resolved TextAreaAlignment. On each layout pass, child elements are taken from
 * the previous child collection by type where one exists, and created otherwise. Hot tracking uses
 * a static LastHotTrackingItem on UltraListView that is shared by every item element, so at most
 * one item is hot at a time. Border style, selectability and the item-area appearance state all
 * depend on whether FullRowSelect is resolved on. Initialize must run before any other member
 * because it sets the item field.
 */
using System;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// ListViewItemUIElement
	/// </summary>
	public class UltraListViewItemUIElement : UIElement
	{
		/// <summary>
		/// Item
		/// </summary>
		private UltraListViewItem item;

		/// <summary>
		/// listView
		/// </summary>
		private UltraListView listView;

		/// <summary>
		/// isMouseOver
		/// </summary>
		private bool isMouseOver;


		/// <summary>
		/// Item
		/// </summary>
		/// <param name="parent">parent</param>
		/// <param name="item">Item</param>
		public UltraListViewItemUIElement(UltraListViewItemContainerUIElement parent, UltraListViewItem item) : base(parent)
		{
			// Since this is an exposed constructor we need to do our own init.
			Initialize(item);
		}

		/// <summary>
		/// Item
		/// </summary>
		/// <param name="item">Item</param>
		public void Initialize(UltraListViewItem item)
		{
			// Initialize is public, so it can rebind the element to another item; the cached
			// listView field is not cleared here.
			this.item = item;

			this.PrimaryContext = this.item;

			// Enabled is recomputed from the resolved item settings on every Initialize, so a
			// reused element reflects the state of its new item. ListView must already resolve
			// through Control at this point.
			this.Enabled = this.ListView.ItemSettingsResolved.IsEnabled(this.item);
		}
		/// <summary>
		/// Get Item
		/// </summary>
		public UltraListViewItem Item
		{
			get { return this.item; }
		}

		/// <summary>
		/// Get ListView
		/// </summary>
		public UltraListView ListView
		{
			// The cast result is cached in a field. While Control is not an UltraListView the
			// field stays null, and the cast is repeated on every call.
			get
			{
				// Optimize for retrieval speed.
				//
				if ( null == this.listView )
					this.listView = this.listView = this.Control as UltraListView;

				return this.listView;
			}
		}

		/// <summary>
		/// Returns the minimum area needed to display the text.
		/// </summary>
		private Size IconicTextAreaSize
		{
			// In Tiles view, outside edit mode, the size is the item text size stacked on top of
			// each shown subitem. Width is the widest of these and height is their sum. For
			// example, text 80x16 with subitems 100x14 and 60x14 gives 100x44.
			get
			{
				UltraListViewItem item = this.Item;
				UltraListView		ultraListView = this.ListView;
				ItemMetrics			metrics = ultraListView.ItemMetrics;
				VisibleColumnsCollection visibleCols = this.ListView.VisibleColumns;
				bool				inEditMode = item.IsInEditMode;

				Size size;

				if (!inEditMode)
					size =  item.TextSizeIconic;   // don't calculate the size if we're in edit mode
				else
					size = metrics.GetItemIconicTextSize(item, true);  // calculate the size since we need to know how much area to reserve during edit mode

				// Both accumulators stay zero outside Tiles view or in edit mode, so the final
				// adjustment below leaves the measured text size unchanged.
				int		totalHeight = 0;
				int		maxWidth = 0;

				if (ListView.View == UltraListViewStyle.Tiles && !inEditMode)
				{
					// compute a width and height of the total area requried to display all
					// the subitems
					int visibleColumnsCount	= visibleCols.Count;

					for (int i = 0; i < visibleColumnsCount; i++)
					{
						UltraListViewSubItemColumn	visibleColumn = visibleCols[i] as UltraListViewSubItemColumn;
						if (visibleColumn != null)
						{
							// A subitem counts if it has a value or a non-empty NullText to show
							// in its place; a null value with empty NullText reserves no space.
							if (item.GetSubItemValue(visibleColumn) != null || visibleColumn.SettingsResolved.NullText.Length > 0)
							{
								Size	subItemSize = metrics.GetSubItemIconicTextSize(item, visibleColumn);

								maxWidth = Math.Max(subItemSize.Width, maxWidth);
								totalHeight += subItemSize.Height;
							}
						}
					}
				}

				// Finalize the size by accounting for the subitems.
				//
				size.Width = Math.Max(size.Width, maxWidth);
				// Subitem heights add to the text height because the subitems stack vertically
				// below the item text.
				size.Height += totalHeight;

				return size;
			}
		}

		/// <summary>
		/// The comparison is against a static shared by all item elements, so only the element
		/// whose item was last recorded there reports true.
		/// </summary>
		internal bool IsHotTracking
		{
			get { return this.Item == UltraListView.LastHotTrackingItem; }
		}

		/// <summary>
		/// Yields the first descendant embeddable element whose owner is an ItemEditorOwner, or
		/// null when there is no list view or no such element.
		/// </summary>
		internal EmbeddableUIElementBase ItemEmbeddableElement
		{
			get
			{
				UltraListView ultraListView = this.ListView;
				if (ultraListView == null)
					return null;

				return this.GetEmbeddableElement(ultraListView.MainColumn, this.ChildElements);
			}
		}

		private EmbeddableUIElementBase GetSubItemEmbeddableElement(UltraListViewSubItemColumn subItemColumn)
		{
			return this.GetEmbeddableElement(subItemColumn, this.ChildElements);
		}

		/// <summary>
		/// Depth-first search: each child is tested, then its own children are searched before
		/// moving to the next sibling, and the first match is returned. A null or empty collection
		/// returns null.
		/// </summary>
		internal EmbeddableUIElementBase GetEmbeddableElement(UltraListViewColumnBase column, UIElementsCollection childElements)
		{
			if (childElements == null || childElements.Count == 0)
				return null;

			for (int i = 0; i < childElements.Count; i++)
			{
				EmbeddableUIElementBase epueb = null;
				UIElement childElement = childElements[i];

				epueb = childElement as EmbeddableUIElementBase;

				if (epueb != null)
				{
					// For the main column, any element owned by an ItemEditorOwner matches; the
					// owner's column is not compared.
					if (column is UltraListViewMainColumn && epueb.Owner is ItemEditorOwner)
					{
						return epueb;
					}

					if (column is UltraListViewSubItemColumn)
					{
						// A subitem element matches only when its SubItemEditorOwner refers to
						// this exact column instance.
						SubItemEditorOwner seo = epueb.Owner as SubItemEditorOwner;
						if (seo != null && column == seo.Column)
						{
							return epueb;
						}
					}
				}

				// Recursion descends into every child, including embeddable elements that did not
				// match.
				epueb = GetEmbeddableElement(column, childElement.ChildElements);
				if (epueb != null)
					return epueb;
			}

			return null;
		}

		
		/// <summary>
		/// Get UIRole
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				// Returns null when there is no list view or its component role is not an
				// UltraListViewRole, so no app-styling role applies.
				UltraListViewRole role = this.ListView != null ? this.ListView.ComponentRole as UltraListViewRole : null;

				if (role == null)
					return null;
				else
					return role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewItem));
			}
		}

		/// <summary>
		/// Get BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// An item gets a border only in full-row-select mode; otherwise the style is
				// always None whatever the settings say.
				if (this.ListView == null || !this.ListView.ItemSettingsResolved.FullRowSelect)
					return UIElementBorderStyle.None;

				return this.ListView.ItemSettingsResolved.BorderStyle;
			}

			set
			{
				// The style is derived from resolved settings only, so assignment is rejected.
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// SelectableItem
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				// Outside full-row select the whole item area is not selectable; selection then
				// comes from child elements such as the image element, whose SelectableItem
				// returns the item.
				if (this.ListView == null || !this.ListView.ItemSettingsResolved.FullRowSelect)
					return null;

				return this.Item;
			}
		}

		
		/// <summary>
		/// Initialize the borderAppearanceData.
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">AppearancePropFlags</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			ItemSettingsResolved itemSettings = listView.ItemSettingsResolved;
			ItemStates state = item.GetItemState(true);



			// Without full-row select the item area resolves its default-state appearance.
			// Selected or hot colors are left to child elements, for example the iconic text area,
			// which paints its back color only for a non-None state.
			if ( ! itemSettings.FullRowSelect )
				state = ItemStates.None;

			// Resolve the item appearance.
			//
			itemSettings.AppearanceManager.ResolveItemAppearanceHelper( item, 
																		ref appearance, 
																		ref requestedProps, 
																		state, 
																		ItemAppearanceResolutionContext.ItemArea);
		}

        /// <summary>
        /// Positions its child elements based on the client rectangle.
        /// </summary>
		protected override void PositionChildElements()
		{
			// The old children are kept aside and the collection is reset, so the rebuild starts
			// empty and extracts reusable elements by type. A style not listed below ends with no
			// children.
			UIElementsCollection oldElements = this.ChildElements;

			this.childElementsCollection = null;

			UltraListView listView = this.ListView;
			UltraListViewStyle style = listView.View;

			switch (style)
			{
				case UltraListViewStyle.Details:
				case UltraListViewStyle.List:
					this.PositionChildElementsList(oldElements);
					break;

				case UltraListViewStyle.Icons:
				case UltraListViewStyle.Tiles:
				case UltraListViewStyle.Thumbnails:
					this.PositionChildElementsIconic(oldElements);
					break;
			}
		}

		/// <summary>
		/// Lays out iconic items. The text rectangle comes from IconicTextAreaSize, the image
		/// rectangle is the image size plus padding, and a spacer rectangle of
		/// spaceBetweenTextAndImage fills the gap between the two.
		/// </summary>
		private void PositionChildElementsIconic(UIElementsCollection oldElements)
		{
			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			Rectangle clientRect = this.RectInsideBorders;
			UltraListViewMainColumn mainCol = listView.MainColumn;
			EmbeddableEditorBase editor = mainCol.SettingsResolved.Editor;
			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved itemSettingsResolved = itemSettings.SettingsResolved;

			Size imageSize = itemSettingsResolved.ImageSize;
			Size imagePadding = itemSettingsResolved.ImagePadding;
			int spaceBetweenTextAndImage = ItemMetrics.spaceBetweenTextAndImageIconic;
			TextAreaAlignment textAlignment = itemSettingsResolved.TextAreaAlignment;
			Size textSize = this.IconicTextAreaSize;
			Rectangle textRect = Rectangle.Empty;
			Rectangle imageRect = Rectangle.Empty;
			Rectangle outerSpaceRect = Rectangle.Empty;
			Rectangle innerSpaceRect = Rectangle.Empty;
			
			Point mid = new Point(clientRect.X + clientRect.Width / 2, clientRect.Y + clientRect.Height / 2);
			// Padding applies on both sides: a 32x32 image with 2x2 padding gives a 36x36 image
			// area.
			imageSize.Width += imagePadding.Width * 2;
			imageSize.Height += imagePadding.Height * 2;

			imageRect.Width = imageSize.Width;
			imageRect.Height = imageSize.Height;

			AppearanceData appearance = new AppearanceData();
			// Only the alignment flags are requested, so this call just reads TextHAlign and
			// TextVAlign for positioning the text area.
			AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
			this.InitAppearance(ref appearance, ref flags);

			// Get the positions for the image area and text areas.
			//
			switch (textAlignment)
			{
				// The text sits at the left and is aligned vertically by TextVAlign, with the
				// image against the right edge, centred vertically. With client X=0, width 120 and
				// a 36-wide image, the image starts at X=84 and the spacer lies just left of it.
				case TextAreaAlignment.Left:
					imageRect = new Rectangle(clientRect.Right - imageSize.Width,
												mid.Y - imageSize.Height / 2,
												imageSize.Width,
												imageSize.Height);
					textRect = new Rectangle(clientRect.Left, clientRect.Top, textSize.Width, textSize.Height);
					UltraListViewItemUIElement.AdjustRectVertical(clientRect, ref textRect, appearance.TextVAlign);
					
					// Get the space rect.
					//
					innerSpaceRect = imageRect;
					innerSpaceRect.X -= spaceBetweenTextAndImage;
					innerSpaceRect.Width = spaceBetweenTextAndImage;
					break;

				// The image sits at the left edge, centred vertically, and the text starts after
				// the image width plus the gap.
				case TextAreaAlignment.Right:
					imageRect = new Rectangle(clientRect.Left,
												mid.Y - imageSize.Height / 2,
												imageSize.Width,
												imageSize.Height);
					textRect = new Rectangle(clientRect.Left + spaceBetweenTextAndImage + imageSize.Width, clientRect.Top,
												textSize.Width, textSize.Height);
					UltraListViewItemUIElement.AdjustRectVertical(clientRect, ref textRect, appearance.TextVAlign);

					// Get the space rect.
					//
					innerSpaceRect = imageRect;
					innerSpaceRect.X = imageRect.Right;
					innerSpaceRect.Width = spaceBetweenTextAndImage;
					
					break;

				// The text is at the top and aligned horizontally by TextHAlign. The image is
				// centred horizontally, one gap below the text's bottom edge.
				case TextAreaAlignment.Top:
					textRect = new Rectangle(clientRect.Location, textSize);
					UltraListViewItemUIElement.AdjustRectHorizontal(clientRect, ref textRect, appearance.TextHAlign);

					imageRect = new Rectangle(mid.X - imageSize.Width / 2, textRect.Bottom + spaceBetweenTextAndImage, imageSize.Width, imageSize.Height);

					// Get the space rect.
					//
					innerSpaceRect = imageRect;
					innerSpaceRect.Y -= spaceBetweenTextAndImage;
					innerSpaceRect.Height = spaceBetweenTextAndImage;
					break;

				// The image is at the top, centred. The text starts below the image height plus
				// the gap. For None the text rectangle is computed but no text element is added.
				case TextAreaAlignment.Bottom:
				case TextAreaAlignment.None:
					textRect = new Rectangle(clientRect.Left, clientRect.Top + spaceBetweenTextAndImage + imageSize.Height,
												textSize.Width, textSize.Height);
					UltraListViewItemUIElement.AdjustRectHorizontal(clientRect, ref textRect, appearance.TextHAlign);

					imageRect = new Rectangle(mid.X - imageSize.Width / 2, clientRect.Top, imageSize.Width, imageSize.Height);

					// Get the space rect.
					//
					innerSpaceRect = imageRect;
					innerSpaceRect.Y = imageRect.Bottom;
					innerSpaceRect.Height = spaceBetweenTextAndImage;
					
					break;
			}

			// Add the text area element, if necessary.
			//
			if (textAlignment != TextAreaAlignment.None)
			{
				UltraListViewIconicTextAreaUIElement existing = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewIconicTextAreaUIElement), true) as UltraListViewIconicTextAreaUIElement;

				if (existing == null)
					existing = new UltraListViewIconicTextAreaUIElement(this);
				else
					existing.Initialize(null);

				existing.Rect = textRect;

				this.ChildElements.Add(existing);
			}

			// Resolve the item image.
			//
			Image leafImage = null;

			// Since we're not drawing the background of the icon.
			//
			appearance = new AppearanceData();
			// The image is resolved separately from the item area, asking only for the Image flag
			// in the Image resolution context.
			flags = AppearancePropFlags.Image;
			ItemStates itemState = item.GetItemState(false);

			// Resolve the item appearance.
			//
			itemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( item, 
																				ref appearance, 
																				ref flags, 
																				itemState, 
																				ItemAppearanceResolutionContext.Image);
			

			// Add the image element.
			//
			leafImage = appearance.GetImage(listView.ViewSettings.ImageList);

			// The image element is always added, even when no image resolved and leafImage is
			// null.
			UltraListViewIconicImageAreaUIElement imageElement = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewIconicImageAreaUIElement), true) as UltraListViewIconicImageAreaUIElement;

			if (imageElement == null)
				imageElement = new UltraListViewIconicImageAreaUIElement(this, leafImage);
			else
				imageElement.Initialize(leafImage);

			imageElement.Rect = imageRect;

			this.ChildElements.Add(imageElement);

			// Add the space element between the image and the text.
			if (textAlignment != TextAreaAlignment.None)
			{
				UltraListViewIconicSpaceUIElement spaceElement = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewIconicSpaceUIElement), true) as UltraListViewIconicSpaceUIElement;

				if (spaceElement == null)
					spaceElement = new UltraListViewIconicSpaceUIElement(this);
				else
					spaceElement.Initialize(null);

				spaceElement.Rect = innerSpaceRect;

				this.ChildElements.Add(spaceElement);
			}
		}

		/// <summary>
		/// Lays out Details and List items: an optional checkbox at the left, then an editor area
		/// over whatever width remains.
		/// </summary>
		private void PositionChildElementsList(UIElementsCollection oldElements)
		{
			UltraListView listView = this.ListView;
			UltraListViewStyle style = listView.View;
			UltraListViewItem item = this.Item;
			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved itemSettingsResolved = itemSettings.SettingsResolved;

			Rectangle clientRect = this.RectInsideBorders;

			Rectangle innerRect = clientRect;

			Point p = listView.ScrollManager.ScrollPosition;

			Rectangle visibleRegion = this.ControlElement.RectInsideBorders;


			bool isDetails = style == UltraListViewStyle.Details;

			
			// Room is made whenever checkboxes are shown anywhere in the list, so all rows keep
			// their editor areas aligned.
			bool checkboxesVisible = listView.HasCheckboxesVisibleResolved;
			// Check for the case where there is at least one checkbox displayed, in which case we'll make room.
			//
			if (checkboxesVisible)
			{
				System.Windows.Forms.CheckState initialState = item.CheckState;


				UltraListViewItemCheckBoxUIElement checkBoxUIElement = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewItemCheckBoxUIElement), true) as UltraListViewItemCheckBoxUIElement;

				if (checkBoxUIElement == null)
					checkBoxUIElement = new UltraListViewItemCheckBoxUIElement(this, initialState);
				else
					checkBoxUIElement.Initialize(initialState);

				
				Size glyphSize = UIElementDrawParams.GetGlyphSize(GlyphType.CheckBox, this);
				Size padding = ItemMetrics.checkBoxPadding;

				// The listView field is read directly here. It is filled because the ListView
				// getter ran at the top of this method.
				glyphSize = this.listView.AdjustForTouchMode(glyphSize);

				checkBoxUIElement.CheckAlign = ContentAlignment.MiddleCenter;


				// The slot reserves padding on both sides of the glyph; with a 13-pixel glyph and
				// 3-pixel padding, 19 pixels are removed from the left of the row.
				Size totalSize = new Size(glyphSize.Width + padding.Width * 2, glyphSize.Height + padding.Height * 2);

				Rectangle innerCheckBoxRect = innerRect;

				// The glyph is centred only when it is shorter than the row. With a row height of
				// 20 and a glyph height of 13, Y moves down by 3; otherwise it stays at the row
				// top.
				if (glyphSize.Height < innerRect.Height)
					innerCheckBoxRect.Y += (innerRect.Height - glyphSize.Height) / 2;

				innerCheckBoxRect.X += padding.Width;
				innerCheckBoxRect.Size = glyphSize;

				checkBoxUIElement.Rect = innerCheckBoxRect;
				this.ChildElements.Add(checkBoxUIElement);

				innerRect.Width -= totalSize.Width;
				innerRect.X += totalSize.Width;
			}

			// Add the editor area.
			//
			UltraListViewItemEditorAreaUIElement editorArea = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewItemEditorAreaUIElement), true) as UltraListViewItemEditorAreaUIElement;

			if (editorArea == null)
				editorArea = new UltraListViewItemEditorAreaUIElement(this);
			else
				editorArea.Initialize(this.Item);

			// The editor area takes the full row when no checkbox is shown, or the width left
			// after the checkbox slot.
			editorArea.Rect = innerRect;
			this.ChildElements.Add(editorArea);
		}

		/// <summary>
		/// For selection.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="contexts"></param>
		/// <returns></returns>
		public override UIElement GetDescendant(Type type, object[] contexts)
		{
			// The special handling applies only to requests for embeddable element types that
			// carry at least one context; every other request goes to the base lookup.
			if (type != null &&
				(type == typeof(EmbeddableUIElementBase) || type.IsSubclassOf(typeof(EmbeddableUIElementBase))) &&
				contexts != null && contexts.Length > 0)
			{
				UltraListViewItem item;
				UltraListViewSubItemColumn subItemColumn;

				// A context naming this element's item returns this item element itself; a
				// different item falls through to the base lookup.
				if (contexts[0] is UltraListViewItem && (item = contexts[0] as UltraListViewItem) == this.Item)
				{
					return this;
				}
				else if (contexts[0] is UltraListViewSubItemColumn || contexts[0] is UltraListViewSubItem)
				{
					subItemColumn = contexts[0] as UltraListViewSubItemColumn;

					if (subItemColumn == null)
					{
						UltraListViewSubItem si = contexts[0] as UltraListViewSubItem;
						// A subitem context is reduced to its column, so both context kinds search
						// the same way.
						subItemColumn = si.Column;
					}

					// This can return null when no embeddable element for that column exists, for
					// example outside Details or Tiles layouts.
					return GetSubItemEmbeddableElement(subItemColumn);
				}
			}

			return base.GetDescendant(type, contexts);
		}
		/// <summary>
		/// Leaves innerRect untouched when it is as wide as or wider than outerRect, or when hAlign
		/// is not Left, Center or Right. With outer X=10, width 100 and inner width 40, Center
		/// gives X=40 and Right gives X=70.
		/// </summary>
		internal static void AdjustRectHorizontal(Rectangle outerRect, ref Rectangle innerRect, HAlign hAlign)
		{
			int innerWidth = innerRect.Width;
			if (innerWidth >= outerRect.Width) return;

			switch (hAlign)
			{
				case HAlign.Left:
					innerRect.X = outerRect.X;
					break;

				case HAlign.Center:
					int midX = outerRect.Left + outerRect.Width / 2;
					innerRect.X = midX - innerWidth / 2;
					break;

				case HAlign.Right:
					innerRect.X = outerRect.Right - innerWidth;
					break;
			}

			return;
		}

		/// <summary>
		/// Works the same way as the horizontal case on Y and height: with outer Y=0, height 50 and
		/// inner height 20, Middle gives Y=15 and Bottom gives Y=30.
		/// </summary>
		internal static void AdjustRectVertical(Rectangle outerRect, ref Rectangle innerRect, VAlign vAlign)
		{
			int innerHeight = innerRect.Height;
			if (innerHeight >= outerRect.Height) return;

			switch (vAlign)
			{
				case VAlign.Top:
					innerRect.Y = outerRect.Y;
					break;

				case VAlign.Middle:
					int midY = outerRect.Top + outerRect.Height / 2;
					innerRect.Y = midY - innerHeight / 2;
					break;

				case VAlign.Bottom:
					innerRect.Y = outerRect.Bottom - innerHeight;
					break;
			}

			return;
		}
		
		/// <summary>
		/// Recomputes whether the mouse is over the hot-trackable part of the item and updates the
		/// shared LastHotTrackingItem. It does nothing when the item cannot hot-track.
		/// </summary>
		internal void OnMouseEnterOrLeave()
		{
			UltraListView	ultraListView = this.ListView;

			ItemSettingsResolved ultraListViewItemSettingsResolved = ultraListView.ItemSettingsResolved;

			if (ultraListViewItemSettingsResolved.CanHotTrack(this.Item) == false)
				return;

			bool isNowMouseOver = false;

			// In iconic views the item is hot if the mouse is over the image, text or spacer
			// element; gaps in the item rectangle outside these do not count.
			if (ultraListView.IsViewIconic)
			{
                var iconicImageAreaUIElement = this.GetDescendant(typeof(UltraListViewIconicImageAreaUIElement)) as UltraListViewIconicImageAreaUIElement;
                var iconicTextAreaUIElement = this.GetDescendant(typeof(UltraListViewIconicTextAreaUIElement)) as UltraListViewIconicTextAreaUIElement;
                var iconicSpaceUIElement = this.GetDescendant(typeof(UltraListViewIconicSpaceUIElement)) as UltraListViewIconicSpaceUIElement;

                if (iconicImageAreaUIElement != null && iconicImageAreaUIElement.IsMouseOver ||
					iconicTextAreaUIElement  != null && iconicTextAreaUIElement.IsMouseOver ||
					iconicSpaceUIElement	 != null && iconicSpaceUIElement.IsMouseOver)
				{
					isNowMouseOver = true;
				}
			}
			else
			{
				// In full-row select the whole row counts; otherwise only the main item text area
				// does.
				if (ultraListViewItemSettingsResolved.FullRowSelect)
					isNowMouseOver = this.IsMouseOver;
				else
				{
					var mainItemTextAreaUIElement = this.GetDescendant(typeof(UltraListViewMainItemTextAreaUIElement)) as UltraListViewMainItemTextAreaUIElement;
					isNowMouseOver = mainItemTextAreaUIElement != null ? mainItemTextAreaUIElement.IsMouseOver : false;
				}
			}

			// This must be computed before LastHotTrackingItem is assigned, because IsHotTracking
			// reads that static and would then always agree with isNowMouseOver.
			bool dirtyElements = isNowMouseOver != this.IsHotTracking;

			UltraListView.LastHotTrackingItem = isNowMouseOver ? this.Item : null;
			

			if (dirtyElements)
			{
				// The parent's children are dirtied so that both the newly hot item and the
				// previously hot one are redrawn.
				this.parentElement.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Draws the background color of the element.
		/// </summary>
		/// <param name="drawParams">params used during actual drawing of the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor(ref drawParams);
		}

		/// <summary>
		/// Draws the image background when full row select is on.
		/// </summary>
		/// <param name="drawParams">Params used during actual drawing of the element.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Uses the cached listView field, which the ListView getter fills during layout. The
			// image background is drawn only in full-row select.
			if (this.listView.ItemSettingsResolved.FullRowSelect)
			{	
				base.DrawImageBackground(ref drawParams);
			}
		}

		/// <summary>
		/// Shows the item's tooltip when hovering over it in an iconic view.
		/// </summary>
		protected internal override void OnMouseHover()
		{   
			base.OnMouseHover();

			UltraListView ultraListView = this.ListView;

			if (null == ultraListView)
				return;

			// The tooltip appears only in iconic views while this element records the mouse as
			// over it. It is placed one cursor height below the pointer.
			if ( ultraListView.IsViewIconic && this.IsMouseOver )
			{   
				Point p = System.Windows.Forms.Control.MousePosition;
				p.Y += System.Windows.Forms.SystemInformation.CursorSize.Height;

				// ItemEmbeddableElement may be null here; the text lookup then receives null.
				string textToUse = ultraListView.TooltipManager.GetToolTipText(this.ItemEmbeddableElement);
                ultraListView.TooltipManager.ShowToolTip(textToUse, p, this.Item, null);
			}
		}

		/// <summary>
		/// Notification that the control is capable of receiving MouseHover notifications from Windows
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The associated Control is notified when a user hovers the mouse cursor over a UIElement.
		/// When this property is set to false, <see cref="OnMouseHover"/> method is not called. 
		/// </para>
		/// </remarks>
		/// <returns></returns>
		protected override bool WantsMouseHoverNotification { get { return true; } }

		/// <summary>
		/// Mouse enter. Handled by base class.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// The flag is set before OnMouseEnterOrLeave reads it through IsMouseOver in full-row
			// mode. OnMouseLeave clears it before the same call for the same reason.
			this.isMouseOver = true;

			if (this.ListView.ItemSettingsResolved.FullRowSelect)
				OnMouseEnterOrLeave();
		}

		/// <summary>
		/// Mouse leave. Handled by base class.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.isMouseOver = false;

			base.OnMouseLeave();

			if (this.ListView.ItemSettingsResolved.FullRowSelect)
				OnMouseEnterOrLeave();
		}

		internal bool IsMouseOver
		{
			get { return this.isMouseOver; }
		}

		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// Accessibility is delegated to the item's own accessibility object.
				return this.Item.AccessibilityObject;
			}
		}

		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Notification badge support
        /// </summary>
        protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
        {
            get
            {
                // The item itself supplies the notification badge for this element.
                return this.Item;
            }
        }
	}
}
