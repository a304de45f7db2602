using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// An UIElement that represents the image portion of an UltraExplorerBarItem
	/// </summary>
	public class ItemImageAreaUIElement : ItemConstituentUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ItemImageAreaUIElement"/>
		/// </summary>
		/// <param name="parent">An <see cref="ItemUIElement"/></param>
		public ItemImageAreaUIElement( ItemUIElement parent ) : base ( parent ) {}
		#endregion Constructor	
	
		#region Properties

		#region Item
		/// <summary>
		/// Returns the <see cref="UltraExplorerBarItem"/> this element is for.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get
			{
				ItemUIElement itemUIElement = this.parentElement as ItemUIElement;
				return itemUIElement.Item;
			}
		}
		#endregion Item	
	
		#endregion Properties

		#region Methods
		
		#region DrawBackColor
		/// <summary>
		/// Draws the background. This is overriden such that the background is only drawn while the unchecked item is hot tracked with the image highlighted.
		/// </summary>
		/// <param name="drawParams">The drawing parameters.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// don't draw the image backcolor when the item is checked
			if ( this.Item.CheckedResolved )
				return;

			// The background is drawn only for an unchecked item that is hot tracked with image
			// highlighting; checked items and other styles show no image background here.
			if ( ! this.Item.IsHotTracking || this.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.HighlightImage )
				return;
			
			base.DrawBackColor( ref drawParams );
		}
		#endregion DrawBackColor
		
		#region DrawImageBackground

		/// <summary>
		/// Does nothing; no image background is drawn for this element.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}
		#endregion DrawImageBackground
		
		#region PositionChildElements
		/// <summary>
		/// Creates and positions any child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// calculate the area inside the borders
			Rectangle insideBorders = this.RectInsideBorders;

			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign 
				| AppearancePropFlags.ImageVAlign 
				| AppearancePropFlags.Image;

			this.InitAppearance( ref appData, ref requestedProps );
		
			Padding imagePadding = null;
			if ( this.Item.IsDisplayingLargeImages )
				imagePadding = this.Item.ExplorerBar.Metrics.Item.ImagePaddingLarge;
			else
				imagePadding = this.Item.ImagePaddingSmall;

			Image image = this.ItemUIElement.GetImage( ref appData );
			
			ImageUIElement imageElement = this.GetImageUIElement( oldElements, image );
			
			// With no image there is no child element, and the old image element is dropped from
			// the children.
			if ( imageElement == null )
				return;
			
			this.InitializeImageUIElement( imageElement, ref appData );

			this.ChildElements.Add( imageElement );
		}
		#endregion PositionChildElements	
	
		#region InitAppearance
		/// <summary>
		/// Called by the framework when the UI element should update its cached appearance data
		/// </summary>
		/// <param name="appearance">Reference to the AppearanceData object to update</param>
		/// <param name="requestedProps">Enumeration identifying specific appearance data desired</param>
		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			UltraExplorerBarItem item = this.Item;

			if ( item == null || item.ExplorerBar == null )
				return;

			// if the item is checked then the borders of the image
			// area are made transparent
			if ( item.CheckedResolved )
			{
				// A checked item gets transparent border colours, and their flags are removed so
				// the resolve that follows does not overwrite them.
				appearance.BorderColor = Color.Transparent;
				appearance.BorderColor2 = Color.Transparent;
				appearance.BorderColor3DBase = Color.Transparent;

				requestedProps &= ~(AppearancePropFlags.BorderColor | 
					AppearancePropFlags.BorderColor2 |
					AppearancePropFlags.BorderColor3DBase);
			}

			item.ResolveAppearanceHelper( ref appearance, ref requestedProps,
				false, item.IsHotTracking, item.Active,
				item.CheckedResolved, item.IsDisplayingLargeImages,
				this.ShouldResolveBackgroundAsHotTracking );
		}
		#endregion InitAppearance

		#region BorderStyle

		/// <summary>
		/// Returns the border style for the item's image area. 
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.Item.BorderStyleItemImageArea;
			}
		}
		#endregion BorderStyle

		#region ShouldResolveBackgroundAsHotTracking
		internal bool ShouldResolveBackgroundAsHotTracking
		{
			get
			{
				return this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightImage;
			}
		}
		#endregion ShouldResolveBackgroundAsHotTracking
	
		#region OnMouseEnter
		/// <summary>
		/// Invoked when the mouse pointer enters the ImageInfo element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			UltraExplorerBar eb = this.ExplorerBar;

			// The image area tracks the hot item for every style except whole-item highlighting,
			// which the item element handles.
			if ( eb != null &&
				this.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.HighlightEntireItem )
			{
				eb.LastHotTrackItem = this.Item;
			}

			base.OnMouseEnter();

			// force the containing item element to redraw
			this.ItemUIElement.RefreshItemAreaDisplay();	
		}
		#endregion OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Invoked when the mouse pointer leaves the ImageInfo element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			UltraExplorerBar eb = this.ExplorerBar;

			if ( eb != null && 
				this.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.HighlightEntireItem )
			{
				eb.LastHotTrackItem = null;
			}			
			base.OnMouseLeave();

			// force the containing item element to redraw
			this.ItemUIElement.RefreshItemAreaDisplay();			


		}
		#endregion OnMouseLeave

		#endregion Methods

		#region Private methods

		#region InitializeImageUIElement

		private void InitializeImageUIElement( ImageUIElement imageElement, ref AppearanceData appData )
		{
			Rectangle insideBorders = this.RectInsideBorders;
			Padding imagePadding = null;

			if ( this.Item.IsDisplayingLargeImages )
				imagePadding = this.Item.ExplorerBar.Metrics.Item.ImagePaddingLarge;
			else
				imagePadding = this.Item.ImagePaddingSmall;

			int imageWidth = this.Item.ImageSize.Width;
			int imageHeight = this.Item.ImageSize.Height;

			Color transColor = this.Item.ExplorerBar.ImageTransparentColor;
				

			UltraExplorerBarUtility.ApplyTransparentColor( imageElement, transColor );

			// The scaled property is determined by the image size
			Rectangle actualImageRect = imageElement.ImageRect;

			// Scaled is set only when the image element's rectangle differs from the item's image
			// size.
			if ( actualImageRect.Size == this.Item.ImageSize )
				imageElement.Scaled = false;
			else
				imageElement.Scaled = true;

			

			imageElement.Enabled = this.Item.SettingsResolved.Enabled;
			imageElement.Shadowed = this.ShouldShadowImage;
			imageElement.ReserveShadowSpace = this.Item.ExplorerBar.IsViewStyleXP ? true : false;

			int pressedPaddingOffset = 0;

			// In the Office2000 style a pressed item moves its image one pixel right and down.
			if ( this.Item.ExplorerBar.IsViewStyleOffice2000 && this.ItemUIElement.ShouldDrawPressed )
				pressedPaddingOffset = 1;

			// Centers the image in this element; example: width 40 and image 16 give an offset of
			// 20 - 8 = 12.
			Size paddingOffset = new Size( this.Rect.Width / 2 - (imageWidth / 2), this.Rect.Height / 2 - (imageHeight / 2) );

			int shadowOffest = 0;
			// The XP style reserves shadow space, making the image rectangle two pixels wider and
			// taller.
			if ( imageElement.ReserveShadowSpace == true )
				shadowOffest = 2;

			imageElement.Rect = new Rectangle( this.Rect.Left + paddingOffset.Width + pressedPaddingOffset, this.Rect.Top + paddingOffset.Height + pressedPaddingOffset, imageWidth + shadowOffest, imageHeight + shadowOffest );
		}
		#endregion InitializeImageUIElement
	
		#region GetImageUIElement
		private ImageUIElement GetImageUIElement( UIElementsCollection oldElements, Image image )
		{
			if ( image == null )
				return null;

			ImageUIElement imageElement = UIElement.ExtractExistingElement( oldElements, typeof( ImageUIElement ), true ) as ImageUIElement;

			if ( imageElement == null )
				imageElement = new ImageUIElement( this, image );
			else
			{
				// A reused element takes the new image, is re-enabled and loses any colour maps
				// from the previous layout.
				imageElement.Image = image;
				imageElement.Enabled = true;
				imageElement.ColorMaps = null;
			}

			return imageElement;
		}
		#endregion GetImageUIElement
		#endregion Private methods	

		#region Internal methods

		#region ItemUIElement

		internal ItemUIElement ItemUIElement
		{
			get { return this.parentElement as ItemUIElement; }
		}
		#endregion ItemUIElement

		#region ShouldShadowImage
		internal bool ShouldShadowImage
		{
			get
			{

				if ( this.Enabled &&
					this.Item.ExplorerBar.IsViewStyleXP &&
					this.Item.SettingsResolved.HotTrackStyle != ItemHotTrackStyle.NoHighlight
					&& this.Item.IsHotTracking )
				{
					// A pressed item shows no shadow even while it is hot tracked.
					return this.ItemUIElement.ShouldDrawPressed ? false : true;
				}
				return false;
			}
		}
		#endregion ShouldShadowImage
	
		#region ShouldHighlight
		internal bool ShouldHighlight
		{
			get 
			{ 			   
				if ( this.Item.ExplorerBar.IsInEditMode || this.Item.ExplorerBar.isInDragOperation )
					return false;

				ItemUIElement itemUIElement = this.parentElement as ItemUIElement;

				if ( this.Item.SettingsResolved.HotTracking && 
					 this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightImage )
				{
					return itemUIElement.IsMouseOver;
				}

				return false;
			}
		}
		#endregion ShouldHighlight

		#region IsMouseOver
		internal bool IsMouseOver
		{
			get
			{
				Point ptMouse = this.Control.PointToClient(System.Windows.Forms.Cursor.Position);
				Rectangle rect = this.Rect;
				return rect.Contains( ptMouse ); 
			}
		}
		#endregion IsMouseOver

		#region IsMouseDown

		internal bool IsMouseDown
		{
			get { return MouseButtons.Left == ( System.Windows.Forms.Control.MouseButtons & MouseButtons.Left ); }
		}
		#endregion IsMouseDown
		#endregion Internal methods	
		
	}
}
