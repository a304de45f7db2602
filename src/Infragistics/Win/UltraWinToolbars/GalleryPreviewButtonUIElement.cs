using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class of the buttons beside a gallery's preview in the ribbon: scroll up, scroll down
	/// and drop down. Each shows an arrow and acts when clicked.
	/// </summary>
	public abstract class GalleryPreviewButtonUIElement : UIElement
	{
		private bool isHotTracked;

		internal GalleryPreviewButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.GetContext(typeof(PopupGalleryTool), true) as PopupGalleryTool; }
		}

		/// <summary>
		/// The direction of the button's arrow.
		/// </summary>
		internal abstract ArrowUIElement.ArrowOrientation ArrowOrientation { get; }

		/// <summary>
		/// Whether the button can act now.
		/// </summary>
		internal virtual bool CanPerformClick
		{
			get { return this.GalleryTool != null; }
		}

		/// <summary>
		/// Does what the button is for.
		/// </summary>
		internal abstract void PerformClick();

		public override bool Enabled
		{
			get { return this.CanPerformClick && base.Enabled; }
			set { base.Enabled = value; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.isHotTracked && this.Enabled ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			PopupGalleryTool gallery = this.GalleryTool;
			if (gallery == null)
				return;

			ArrowUIElement arrow = (ArrowUIElement)ExtractExistingElement(oldElements, typeof(ArrowUIElement), true);
			if (arrow == null)
				arrow = new ArrowUIElement(this, gallery.ToolbarsManager, this.ArrowOrientation, ArrowUIElement.ArrowSize.Small);
			else
				arrow.Initialize(this.ArrowOrientation, ArrowUIElement.ArrowSize.Small);

			arrow.Rect = this.RectInsideBorders;
			this.ChildElements.Add(arrow);
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.isHotTracked = true;
			this.Invalidate();
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isHotTracked = false;
			this.Invalidate();
		}

		protected internal override void OnClick()
		{
			base.OnClick();

			if (this.CanPerformClick)
				this.PerformClick();
		}
	}
}
