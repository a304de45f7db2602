using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// ListViewImageUIElement.
	/// </summary>
	public class UltraListViewImageUIElement : ImageUIElement
	{
		/// <summary>
		/// ListViewImageUIElement .ctor
		/// </summary>
		/// <param name="parent">Parent</param>
		/// <param name="image">Image</param>
		/// <param name="scale">Scaled</param>
		public UltraListViewImageUIElement(UIElement parent, Image image, bool scale)
			: base(parent, image) 
		{
			// Since this is an exposed constructor we need to do our own init.
			//
			this.Initialize(image, scale);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="image">Image</param>
		/// <param name="scale">Scaled</param>
		public void Initialize(Image image, bool scale)
		{
			// Allow base to init first.
			//
			this.InitImageElement(image);

			// Set the properties.
			//
			if (scale)
				this.Scaled = true;
			else
				this.Scaled = false;

			
			// Map the transparency.
			UltraListView listView = this.Control as UltraListView;

			if (listView != null)
			{
				// Color.Transparent means no transparent colour is mapped; any other resolved
				// colour is applied to the image.
				Color resolvedTransparentColor = listView.ImageTransparentColorResolved;

				if (resolvedTransparentColor != Color.Transparent)
				{
					UltraListViewItemAppearanceManager.MapImageTransparentColor(this, resolvedTransparentColor);	
				}
			}
		}

		/// <summary>
		/// Override. Returns the corresponding SelectableItem, if any, for the UIElement. 
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				// Get the parent item UIElement and get its item.
				//
				UltraListViewItemUIElement itemElem = GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement;

				// Returns null when the element is not inside an item element.
				if (itemElem == null)
					return null;

				return itemElem.Item;
			}
		}

		/// <summary>
		/// Initializes the borderAppearanceData.
		/// </summary>
		/// <param name="appearance">Appearance</param>
		/// <param name="requestedProps">AppearancePropFlags</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Nada. Handled in this element's parent.
			//
		}
	}

	
	/// <summary>
	/// ListViewIconicImageAreaUIElement
	/// </summary>
	public class UltraListViewIconicImageAreaUIElement : UltraListViewItemConstituentUIElementBase
	{
        #region Private Vars
		/// <summary>
		/// Image
		/// </summary>
		private Image image;

        #endregion // Private Vars

        #region Constructor
        
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">parent</param>
        /// <param name="image">image</param>
		public UltraListViewIconicImageAreaUIElement(UltraListViewItemUIElement parent, Image image) : base(parent)
		{
			// Since this is an exposed constructor we need to do our own init.
			Initialize(image);
		}

        /// <summary>
		/// Initialize
		/// </summary>
		/// <param name="image">image</param>
		public void Initialize(Image image)
		{
			this.image = image;

			// Init the base
			// 
			base.Initialize(null);
		}

        #endregion // Constructor

        #region Base Class Overrides



		/// <summary>
		/// Positions its child elements based on the client rectangle.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraListView listView = this.ListView;
			Rectangle clientRect = this.RectInsideBorders;
			UltraListViewItemSettings iSettings = listView.ItemSettings;
			ItemSettingsResolved iSettingsResolved = iSettings.SettingsResolved;
			Size imageSize = iSettingsResolved.ImageSize;
			Size imagePadding = iSettingsResolved.ImagePadding;
			Point mid = new Point(clientRect.X + clientRect.Width / 2, clientRect.Y + clientRect.Height / 2);
			
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			// Add an ImageUIElement
			UltraListViewImageUIElement imageUIElement = null;

			// Try reusing an existing imageUIElement.
			imageUIElement = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewImageUIElement),true) as UltraListViewImageUIElement;

			// If the existing element can't be used or the new image is a different size, create a new image element.
			Size imgSize = this.image == null ? Size.Empty : this.image.Size;

			// The image is scaled only when its size differs from the configured ImageSize; no
			// image counts as Size.Empty.
			if (imageUIElement == null)
				imageUIElement = new UltraListViewImageUIElement(this, image, imgSize != imageSize);
			else
				imageUIElement.Initialize(image, imgSize != imageSize);
		
			bool inThumbnailView = listView != null && listView.View == UltraListViewStyle.Thumbnails;

			Rectangle imageRect = clientRect;
			// The inset matches the selected thumbnail border width so the image does not draw
			// over the border; other views leave 1 pixel.
			int innerBorderWidth = inThumbnailView ? ItemMetrics.borderWidthThumbnailsSelected : 1;

			imageRect.Inflate(-innerBorderWidth, -innerBorderWidth);
			
			Rectangle innerImageRect = imageRect;
			innerImageRect.Size = imageSize;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
			iSettingsResolved.AppearanceManager.ResolveItemAppearance(this.Item, ref appearance, ref flags);

			UltraListViewItemUIElement.AdjustRectHorizontal(imageRect, ref innerImageRect, appearance.ImageHAlign);
			UltraListViewItemUIElement.AdjustRectVertical(imageRect, ref innerImageRect, appearance.ImageVAlign);

			imageUIElement.Rect = innerImageRect;
			this.ChildElements.Add(imageUIElement);
		}

		
		/// <summary>
		/// Notification that the UI element should draw its background.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved itemSettingsResolved = itemSettings.SettingsResolved;

			// In icon view without a text area, only a selected item gets a background, drawn in the border color.
			//
			if (listView.View == UltraListViewStyle.Icons && listView.ViewSettingsIcons.TextAreaAlignment == TextAreaAlignment.None)
			{
				// If it is selected (and therefore has a border) we need to draw the background in the 
				// border color, except for the individual border parts. Otherwise, the selectable item border will 
				// overlap with the backcolor.
				//
				bool shouldDrawSelected = item.ShouldDrawSelected;
				
				if (shouldDrawSelected)
				{
					drawParams.AppearanceData.BackColor = itemSettingsResolved.AppearanceManager.GetImageAreaBorderColorThumbnail(item, shouldDrawSelected);
					// The fill is made 1 pixel wider and 2 taller so it meets the selection border
					// with no gap between them.
					Rectangle inflatedRect = new Rectangle(Rect.X, Rect.Y, Rect.Width + 1, Rect.Height + 2);

					drawParams.DrawBackColor(ref drawParams.AppearanceData, inflatedRect, inflatedRect, true);
				}
			}
			else
				base.DrawBackColor(ref drawParams);
			
		}

		/// <summary>
		/// Borders to match when iconic thumbnail
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UltraListView listView = this.ListView;
			UltraListViewItem item = this.Item;
			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved itemSettingsResolved = itemSettings.SettingsResolved;

			// If this is a thumbnail, we need to draw some special borders such as image area borders.
			if (listView.View == UltraListViewStyle.Thumbnails)
			{
				bool selected = item.ShouldDrawSelected;
				Color  outerColor = itemSettingsResolved.AppearanceManager.GetImageAreaBorderColorThumbnail(item, selected);

				Rectangle curRect = this.Rect;
				Rectangle delineatedRect = this.ClipRect;

				// A selected thumbnail gets a border borderWidthThumbnailsSelected pixels thick,
				// drawn as nested 1-pixel rectangles moving inward.
				if (selected)
				{
					// Draw two pixels if selected, 
					for (int i = 0; i < ItemMetrics.borderWidthThumbnailsSelected; i++ )
					{
						drawParams.DrawBorders(UIElementBorderStyle.Solid, System.Windows.Forms.Border3DSide.All, outerColor, curRect, curRect);
						curRect.Inflate(-1,-1);
					}
				}
				else
					drawParams.DrawBorders(UIElementBorderStyle.Solid, System.Windows.Forms.Border3DSide.All, outerColor, curRect, delineatedRect);
			}
			else
			{
				base.DrawBorders(ref drawParams);
			}
		}

		/// <summary>
		/// Notification to draw the element's borders.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Only thumbnails have a border; this must agree with DrawBorders and the inset
				// used in PositionChildElements.
				return this.ListView.View != UltraListViewStyle.Thumbnails ? UIElementBorderStyle.None : UIElementBorderStyle.Solid;
			}
		}

        #endregion // Base Class Overrides
    }

    /// <summary>
	/// Space between the image area and the text area of an iconic item.
	/// </summary>
	public class UltraListViewIconicSpaceUIElement : UltraListViewItemConstituentUIElementBase
	{
        #region Constructor
        
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">parent</param>
		public UltraListViewIconicSpaceUIElement(UltraListViewItemUIElement parent) : base(parent)
		{
		}

        #endregion // Constructor

        #region Base Class Overrides

		/// <summary>
		/// Notification that the UI element should draw its back color.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

        #endregion // Base Class Overrides
    }
}
