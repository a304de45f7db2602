/*
 * Represents a collapsed ribbon group as a button whose primary context is the group. Its state
 * adds pressed while the group's popup is open or opening, and hot while the group forces
 * mouse-over. A click toggles the popup unless there is no manager or the manager is customizing.
 * The button lays out the group image in a top band and the wrapped caption below it, reusing its
 * existing child elements.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The button a collapsed <see cref="RibbonGroup"/> is shown as: the group's image over its caption and a drop
	/// down arrow. Clicking it drops the group's tools down.
	/// </summary>
	public class RibbonGroupButtonUIElement : ButtonUIElementBase
	{
		internal RibbonGroupButtonUIElement( UIElement parent, RibbonGroup group ) : base( parent )
		{
			this.PrimaryContext = group;
		}

		/// <summary>
		/// The collapsed group.
		/// </summary>
		public RibbonGroup Group
		{
			// The hard cast relies on the constructor having stored a RibbonGroup.
			get { return (RibbonGroup)this.PrimaryContext; }
		}

		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				Ribbon ribbon = this.Group.Ribbon;
				return ribbon != null ? ribbon.Metrics.CollapsedRibbonGroupButtonStyle : UIElementButtonStyle.Button;
			}
		}

		public override UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState state = base.ButtonState;
				RibbonGroup group = this.Group;

				// The open drop down keeps the button pressed; the keyboard focus shows it hot tracked.
				if ( group.IsGroupPopupOpen || group.IsGroupPopupOpening )
					state |= UIElementButtonState.StateButtonDown;

				// Forced mouse-over is added on top of whatever hot state the base computed.
				if ( group.DropDownButtonForceMouseOver )
					state |= UIElementButtonState.MouseOver;

				return state;
			}
		}

		protected override bool ButtonClick()
		{
			RibbonGroup group = this.Group;
			UltraToolbarsManager manager = group.ToolbarsManager;

			// While the manager is customizing, the click is consumed without opening anything.
			if ( manager == null || manager.Customizing )
				return true;

			// A click while the popup is open closes it through the group's menu agent instead of
			// reopening it.
			if ( group.IsGroupPopupOpen )
				group.GroupMenuAgent.CloseDropDown( false );
			else
				group.DropDown();

			return true;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.Group.ResolveButtonAppearance( this.ButtonState, ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements()
		{
			RibbonGroup group = this.Group;
			UltraToolbarsManager manager = group.ToolbarsManager;

			// Existing image and text elements are pulled out before the list is cleared, so they
			// are updated and re-added rather than recreated on every layout.
			ImageUIElement imageElement = (ImageUIElement)ExtractExistingElement( this.ChildElements, typeof( ImageUIElement ), true );
			TextUIElement textElement = (TextUIElement)ExtractExistingElement( this.ChildElements, typeof( TextUIElement ), true );
			this.ChildElements.Clear();

			if ( manager == null )
				return;

			Rectangle rect = this.RectInsideButtonBorders;

			AppearanceData appearance = new AppearanceData();
			// Only the Image property is requested, which is enough to pick the image below.
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.InitAppearance( ref appearance, ref flags );

			Image image = appearance.GetImage( group.ImageList );
			Size imageSize = manager.ImageSizeLargeResolved;
			// The image band is half the height at most. Example: a 66-pixel-high rect with 32x32
			// large images gives min(33, 36) = 33, so the image sits at y+2 with height 32 and the
			// caption fills the remaining 33 pixels.
			int imageAreaHeight = Math.Min( rect.Height / 2, imageSize.Height + 4 );

			if ( image != null )
			{
				if ( imageElement == null )
					imageElement = new ImageUIElement( this, image );
				else
					imageElement.Image = image;

				imageElement.Scaled = true;
				// The image is centred by the manager's large image size rather than its own size,
				// and Scaled stretches it to that rect.
				imageElement.Rect = new Rectangle( rect.X + ( rect.Width - imageSize.Width ) / 2, rect.Y + 2, imageSize.Width, Math.Min( imageSize.Height, imageAreaHeight ) );
				this.ChildElements.Add( imageElement );
			}

			if ( textElement == null )
				textElement = new TextUIElement( this, group.Caption );
			else
				textElement.Text = group.Caption;

			// Wrapping lets a long group caption break over several lines in the space under the
			// image.
			textElement.WrapText = true;
			textElement.Rect = new Rectangle( rect.X, rect.Y + imageAreaHeight, rect.Width, rect.Height - imageAreaHeight );
			this.ChildElements.Add( textElement );
		}
	}
}
