using System.Drawing;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// UI element for the group header.
	/// </summary>
	public class UltraListViewGroupHeaderUIElement : UIElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent <see cref="UIElement"/></param>
		public UltraListViewGroupHeaderUIElement(UltraListViewGroupUIElement parent)
			: base(parent) 
		{ 
		}

        #region Properties

        /// <summary>
        /// Found by walking up the ancestors; Group and ListView are null when the header is not
        /// under a group element.
        /// </summary>
        private UltraListViewGroupUIElement GroupElement
        {
            get { return this.GetAncestor(typeof(UltraListViewGroupUIElement)) as UltraListViewGroupUIElement; }
        }

		/// <summary>
		/// Gets the <see cref="UltraListViewGroup"/> associated with this element
		/// </summary>
		public UltraListViewGroup Group
		{
			get 
			{
				UltraListViewGroupUIElement groupElement = this.GroupElement;
				return groupElement != null ? groupElement.Group : null;
			}
		}

		/// <summary>
		/// Gets the <see cref="UltraListView"/>.
		/// </summary>
		public UltraListView ListView
		{
			get 
			{
				UltraListViewGroupUIElement groupElement = this.GroupElement;
				return groupElement != null ? groupElement.ListView : null;
			}
		}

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
				return role != null ? role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewGroupHeader)) : null;
			}
		}

			#endregion //UIRole

		#endregion Properties

		#region Base Overrides
        #region InitAppearance

		/// <summary>
		/// Initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Requires the header to sit under a group element, since Group is dereferenced
			// directly.
			this.Group.ResolveHeaderAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearance		
    
		#region PositionChildElements
		/// <summary>
		/// Overridden. Allows an element to position its child elements given the information in its RectInsideBorders.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are kept for reuse through ExtractExistingElement while a new set
			// is built.
			UIElementsCollection childElements = this.ChildElements;
			this.childElementsCollection = null;

			UltraListViewGroup group = this.Group;

			UltraListView listView = this.ListView;

			// Get the client rect of the control.
			Rectangle clientRect = this.RectInsideBorders;

			// The text height is used both as the side of the square image box and as the text's
			// indent.
			int headerTextMinHeight = listView.GroupMetrics.GroupHeaderTextHeight;
			int headerTextMinHeightWithPadding = listView.GroupMetrics.GroupHeaderTextHeightWithPadding;

			Size padding = GroupMetrics.headerTextPadding;
			int hPadding = padding.Width;

			// Determine the text for the header.
			string text = group.TextResolved;

			#region Add Text UIElement

			// A text element is always added. An image element is added only when the appearance
			// resolves an image, so a previous image element that is not added again drops out.
			TextUIElement textElement = ExtractExistingElement(childElements, typeof(TextUIElement), true) as TextUIElement;

			if (textElement == null)
				textElement = new TextUIElement(this, text);
			else
				textElement.Text = text;

			#endregion Add Text UIElement	
    
			#region Add Image UIElement

			AppearanceData appearance = new AppearanceData();
			// Only these properties are requested, so ResolveHeaderAppearance fills nothing else
			// here.
			AppearancePropFlags requestedProps = AppearancePropFlags.TextHAlign |  AppearancePropFlags.TextVAlign |  AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image | AppearancePropFlags.TextTrimming;

			this.Group.ResolveHeaderAppearance(ref appearance, ref requestedProps);

			Image image = appearance.GetImage(null);

			if (image != null)
			{
				ImageUIElement imageElement = ExtractExistingElement(childElements, typeof(ImageUIElement), true) as ImageUIElement;

				if (imageElement == null)
					imageElement = new ImageUIElement(this, image);
				else
					imageElement.Image = image;

				// The image box is a square with side equal to the header text height. It is
				// aligned inside the client rect minus the horizontal padding on each side; with X
				// 0, width 200 and padding 4, the area is X 4, width 192.
				Rectangle imageRect = clientRect;

				imageRect.Height = headerTextMinHeight;
				imageRect.Width = headerTextMinHeight;

				Rectangle restrictedRect = clientRect;
				restrictedRect.X += hPadding;
				restrictedRect.Width -= hPadding*2;

				UltraListViewItemUIElement.AdjustRectHorizontal(restrictedRect, ref imageRect, appearance.ImageHAlign);
				UltraListViewItemUIElement.AdjustRectVertical(restrictedRect, ref imageRect, appearance.ImageVAlign);

				// Scaled only when the image is larger than the box, for example 32x32 in a
				// 16-pixel square.
				if (image.Width > imageRect.Width || image.Height > imageRect.Height)
					imageElement.Scaled = true;


				UltraListViewItemAppearanceManager.MapImageTransparentColor(imageElement, listView.ImageTransparentColorResolved);

				imageElement.Rect = imageRect;
				this.ChildElements.Add(imageElement);
			}
			#endregion //Add Image UIElement

			#region Position Text Element

			// Text starts past the image square and the padding, and the same amount is reserved
			// on the right. Example: X 0, width 300, text height 16, padding 4 gives X 20, width
			// 260. The indent applies even when there is no image.
			Rectangle textRect = clientRect; 
			textRect.X += (headerTextMinHeight + hPadding);
			textRect.Width -= (headerTextMinHeight + hPadding)*2;

			textElement.TextHAlign = appearance.TextHAlign;

			textElement.Rect = textRect;
			this.ChildElements.Add(textElement);

			#endregion //Position Text Element
		}

		#endregion PositionChildElements

		#endregion Base Overrides

		#region GroupHeader-specific Overrides
        #region AccessibilityInstance

		/// <summary>
		/// Gets an object that provides information about an accessible element.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			// Accessibility and notification badges for the header are both supplied by the group.
			get { return this.Group.HeaderAccessibilityObject; }
		}
		#endregion AccessibilityInstance	

        #region IsAccessibleElement

		/// <summary>
		/// Gets a value indicating if this element is an accessible element, in other words whether or not its AccessibilityInstance should be exposed to clients.
		/// </summary>
		public override bool IsAccessibleElement
		{ 
			get { return true; }
		}
		#endregion IsAccessibleElement	

        #region NotificationBadgeProvider
		/// <summary>
		/// Gets the <see cref="Infragistics.Win.Notifications.INotificationBadgeProvider"/>
		/// </summary>
		protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
		{
			get
			{
				return this.Group;
			}
		}
		#endregion NotificationBadgeProvider	

		#endregion GroupHeader-specific Overrides
	}
}
