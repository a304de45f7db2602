using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the elements that show a gallery item, in the gallery's drop down or in its
	/// preview in the ribbon: the item's image and, when shown, its text, drawn by the item's
	/// state (active under the mouse, selected, pressed). A click on it clicks the item.
	/// </summary>
	public abstract class GalleryItemUIElementBase : UIElement
	{
		#region Member Variables

		private Point lastMousePosition;
		private bool isMouseDown;

		#endregion // Member Variables

		#region Constructor

		internal GalleryItemUIElementBase(UIElement parent, GalleryToolItem item)
			: base(parent)
		{
			this.PrimaryContext = item;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The item the element shows.
		/// </summary>
		public GalleryToolItem Item
		{
			get { return this.PrimaryContext as GalleryToolItem; }
		}

		protected internal abstract PopupGalleryTool GalleryTool { get; }

		protected internal abstract GalleryToolItemGroup Group { get; }

		/// <summary>
		/// Where the element shows the item: in the drop down or in the preview.
		/// </summary>
		public abstract GalleryArea ItemLocation { get; }

		/// <summary>
		/// Whether the element shows the item's text beside its image.
		/// </summary>
		internal virtual bool ShowText
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the element leaves the mouse alone, as while its area scrolls.
		/// </summary>
		protected internal virtual bool IgnoreMouseEvents
		{
			get { return false; }
		}

		/// <summary>
		/// Where the mouse last moved over the element, so a move to the same point (as after a
		/// scroll) does not activate the item again.
		/// </summary>
		protected internal virtual Point LastMousePosition
		{
			get { return this.lastMousePosition; }
			set { this.lastMousePosition = value; }
		}

		/// <summary>
		/// Whether the gallery lets the item become its active item.
		/// </summary>
		protected bool CanActivate
		{
			get
			{
				PopupGalleryTool gallery = this.GalleryTool;
				return gallery != null && this.Item != null && gallery.CanActivateItem(this.Item, this.Group, this.ItemLocation);
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Makes the item the gallery's active item.
		/// </summary>
		protected abstract void ActivateItem();

		/// <summary>
		/// The item's state: active, selected, and whether the mouse is over the element.
		/// </summary>
		internal void GetStateFlags(out bool isActive, out bool isSelected, out bool isCursorOverImageUIElement)
		{
			GalleryToolItem item = this.Item;
			PopupGalleryTool gallery = this.GalleryTool;

			isActive = item != null && gallery != null && item.IsActive(gallery, this.Group, this.ItemLocation);
			isSelected = item != null && item.IsSelected;

			Control control = this.Control;
			isCursorOverImageUIElement = control != null && control.IsHandleCreated && this.Rect.Contains(control.PointToClient(Control.MousePosition));
		}

		/// <summary>
		/// Resolves the item's appearance by its state, for the element and its children.
		/// </summary>
		internal void InitAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			GalleryToolItem item = this.Item;
			if (item == null)
				return;

			bool isActive, isSelected, isCursorOver;
			this.GetStateFlags(out isActive, out isSelected, out isCursorOver);

			item.ResolveAppearance(ref appearance, ref requestedProps, this.UIRole, this.Group, isSelected, this.isMouseDown && isCursorOver, isActive);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearanceInternal(ref appearance, ref requestedProps);
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				bool isActive, isSelected, isCursorOver;
				this.GetStateFlags(out isActive, out isSelected, out isCursorOver);

				return isActive || isSelected ? UIElementBorderStyle.Solid : UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// The image over the whole element, or beside the text where the item's text placement
		/// puts it.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			GalleryToolItem item = this.Item;
			PopupGalleryTool gallery = this.GalleryTool;
			if (item == null || gallery == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			Rectangle imageRect = rect;
			Rectangle textRect = Rectangle.Empty;

			if (this.ShowText && !string.IsNullOrEmpty(item.Title))
			{
				Size imageSize = GalleryToolItemSettings.ResolveImageAreaSize(gallery, this.Group, item);
				if (imageSize.IsEmpty)
					imageSize = gallery.UseLargeImagesInItems ? gallery.ToolbarsManager.ImageSizeLargeResolved : gallery.ToolbarsManager.ImageSizeSmallResolved;

				switch (GalleryToolItemSettings.ResolveTextPlacement(gallery, this.Group, item))
				{
					case TextPlacement.AboveImage:
						textRect = new Rectangle(rect.X, rect.Y, rect.Width, Math.Max(0, rect.Height - imageSize.Height));
						imageRect = new Rectangle(rect.X, textRect.Bottom, rect.Width, rect.Bottom - textRect.Bottom);
						break;
					case TextPlacement.LeftOfImage:
						textRect = new Rectangle(rect.X, rect.Y, Math.Max(0, rect.Width - imageSize.Width), rect.Height);
						imageRect = new Rectangle(textRect.Right, rect.Y, rect.Right - textRect.Right, rect.Height);
						break;
					case TextPlacement.RightOfImage:
						imageRect = new Rectangle(rect.X, rect.Y, Math.Min(rect.Width, imageSize.Width), rect.Height);
						textRect = new Rectangle(imageRect.Right, rect.Y, rect.Right - imageRect.Right, rect.Height);
						break;
					default:
						imageRect = new Rectangle(rect.X, rect.Y, rect.Width, Math.Min(rect.Height, imageSize.Height));
						textRect = new Rectangle(rect.X, imageRect.Bottom, rect.Width, rect.Bottom - imageRect.Bottom);
						break;
				}
			}

			PopupGalleryItemImageUIElement imageElement = (PopupGalleryItemImageUIElement)ExtractExistingElement(oldElements, typeof(PopupGalleryItemImageUIElement), true);
			if (imageElement == null)
				imageElement = new PopupGalleryItemImageUIElement(this, item);

			imageElement.Rect = imageRect;
			this.ChildElements.Add(imageElement);

			if (!textRect.IsEmpty)
			{
				TextUIElement textElement = (TextUIElement)ExtractExistingElement(oldElements, typeof(TextUIElement), true);

				if (textElement == null)
					textElement = new TextUIElement(this, item.Title);
				else
					textElement.Text = item.Title;

				textElement.Rect = textRect;
				this.ChildElements.Add(textElement);
			}
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			if (!this.IgnoreMouseEvents)
				this.ActivateItem();

			this.Invalidate();
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isMouseDown = false;
			this.Invalidate();
		}

		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point position = new Point(e.X, e.Y);

			if (this.IgnoreMouseEvents || position == this.LastMousePosition)
				return;

			this.LastMousePosition = position;
			this.ActivateItem();
		}

		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.isMouseDown = true;
				this.Invalidate();
				return true;
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			bool wasDown = this.isMouseDown;
			this.isMouseDown = false;

			if (wasDown && e.Button == MouseButtons.Left && this.Rect.Contains(e.X, e.Y))
			{
				PopupGalleryTool gallery = this.GalleryTool;

				if (gallery != null && this.Item != null)
					gallery.ClickItem(this.Item, this.Group, this.ItemLocation);

				return true;
			}

			this.Invalidate();
			return base.OnMouseUp(e);
		}

		#endregion // Methods
	}
}
