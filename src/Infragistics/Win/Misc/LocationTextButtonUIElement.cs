using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Class for representing a text button region for a <see cref="UltraNavigationBarLocation"/>.
	/// </summary>
	public class LocationTextButtonUIElement : LocationButtonUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Each location creates one text button, and it is re-created or reused on each layout
		/// pass of the parent LocationUIElement.
		/// </summary>
		public LocationTextButtonUIElement(LocationUIElement parentElement) : base(parentElement)
		{
		}
		#endregion Constructor

		#region Properties
		internal override LocationButtonKind ButtonKind
		{
			get { return LocationButtonKind.Text; }
		}

		/// <summary>
		/// With no location there is no outer right border to draw. Otherwise the location decides.
		/// </summary>
		internal override bool DrawsOuterRightBorder
		{
			get
			{
				UltraNavigationBarLocation location = this.Location;
				if (location == null)
					return false;

				return location.TextButtonDrawsOuterRightBorder;
			}
		}

		/// <summary>
		/// Only the visibility flag from GetButtonSize is used here and both widths are thrown
		/// away. The initial true is always overwritten by the out parameter.
		/// </summary>
		internal override bool IsTextFullyVisible
		{
			get
			{
				int buttonWidth = 0;
				int dropDownListWidth = 0;
				bool isTextFullyVisible = true;

				this.Location.GetButtonSize( out buttonWidth, out dropDownListWidth, out isTextFullyVisible );

				return isTextFullyVisible;
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Lays out an optional text element and an optional image element. Old elements are reused
		/// through ExtractExistingElement instead of being allocated on every pass.
		/// </summary>
		internal override void PositionChildElements( UIElementsCollection oldElements, Rectangle rectInsideBorders )
		{
			UltraNavigationBarLocation location = this.Location;
			UltraNavigationBar navigationBar = this.NavigationBar;
			UltraWinNavigationBar.NavigationBarMetrics metrics = navigationBar.Metrics;
			Size imageSize = navigationBar.ImageSizeResolved;
			Margins textPadding = UltraWinNavigationBar.NavigationBarMetrics.LocationButtonTextPadding;
			Margins imagePadding = UltraWinNavigationBar.NavigationBarMetrics.LocationButtonImagePadding;

			bool isTextVisible = false;
			bool isImageVisible = false;
			bool truncateText = false;

			// get the visibility for each of the elements
			location.GetTextButtonInfo( out truncateText, out isTextVisible, out isImageVisible );

			TextUIElement textElement = null;
			NavigationBarImageUIElement imageElement = null;

			// obtain the corresponding appearance data
			AppearanceData appearance = new AppearanceData();

			// Only the properties of the parts that will be shown are requested, so InitAppearance
			// resolves nothing for a hidden text or image.
			AppearancePropFlags flags = AppearancePropFlags.None;

			if ( isTextVisible )
				flags |= AppearancePropFlags.TextVAlign;

			if ( isImageVisible )
				flags |= AppearancePropFlags.Image | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;

			this.InitAppearance( ref appearance, ref flags );

			// determine how much padding there is associated with the insert rect
			Size imageAreaSize = isImageVisible ? 
				new Size( imageSize.Width + imagePadding.Width, imageSize.Height + imagePadding.Height ) 
				: Size.Empty;

			// create the text element
			if ( isTextVisible )
			{
				string text = location.DisplayTextResolved;

				// get the next existing text ui element
				textElement = ExtractExistingElement( oldElements, typeof( TextUIElement ), true ) as TextUIElement;

				// create/reinitialize the element
				if ( textElement == null )
					textElement = new TextUIElement( this, text );
				else
					textElement.Text = text;

				// setup the area available for the element
				Rectangle textAreaRect = rectInsideBorders;

				// adjust out for any overhanging image
				if ( isImageVisible && appearance.ImageHAlign != HAlign.Center )
				{
					// A left or right image takes its full padded width from the text area. A
					// centered image overlaps the text and takes no width. For example, a 16 wide
					// image with 4 of padding leaves the text 20 narrower.
					textAreaRect.Width -= imageAreaSize.Width;

					// if the image is on the left then move it over
					if ( appearance.ImageHAlign == HAlign.Left )
						textAreaRect.X += imageAreaSize.Width;
				}

				Rectangle textRect = textAreaRect;
				// The text rect is only as tall as one line plus padding. AdjustRect then centers
				// it horizontally and places it vertically within the area by TextVAlign.
				textRect.Height = metrics.LocationButtonTextHeight + textPadding.Height;

				UltraWinNavigationBar.NavigationBarUtilities.Draw.AdjustRect(
					ref textRect, textAreaRect, HAlign.Center, appearance.TextVAlign );

				textElement.Rect = textRect;

				this.ChildElements.Add( textElement );
			}

			if ( isImageVisible )
			{
				// If no image resolves, no image element is added. The text area was still
				// narrowed above.
				Image image = appearance.GetImage(null);

				if ( image != null )
				{
					// get the next existing image ui element
					imageElement = ExtractExistingElement( oldElements, typeof( NavigationBarImageUIElement ), true ) as NavigationBarImageUIElement;

					// create/reinitialize the element
					if ( imageElement == null )
						imageElement = new NavigationBarImageUIElement( this, image, imageSize );
					else
						imageElement.Initialize( image, imageSize );

					// setup the area available for the element
					Rectangle imageAreaRect = rectInsideBorders;
					// Any alignment other than Right keeps the image area at the left edge of the
					// inner rect.
					imageAreaRect.Width = imageAreaSize.Width;

					if ( appearance.ImageHAlign != HAlign.Center 
						&& appearance.ImageHAlign == HAlign.Right )
						imageAreaRect.X = rectInsideBorders.Right - imageAreaSize.Width;

					Rectangle imageRect = imageAreaRect;
					imageRect.Height = imageAreaSize.Height;
					UltraWinNavigationBar.NavigationBarUtilities.Draw.AdjustRect(
						ref imageRect, imageAreaRect, HAlign.Center, appearance.ImageVAlign);

					imageElement.Rect = imageRect;

					this.ChildElements.Add( imageElement );
				}
			}
		}
		#endregion Methods

		#region OnClick
		/// <summary>
		/// We need to handle the click to present the location.
		/// </summary>
		protected internal override void OnClick()
		{
			// The base handling runs for every button, and only the location behavior below is
			// limited to the left button.
			base.OnClick();

			// only left mouse button clicks should activate the behvior
			if ( this.LastMouseButtonDown == MouseButtons.Left )
			{
				UltraNavigationBar navigationBar = this.NavigationBar;

				if ( navigationBar != null )
				{
					// let the navigation bar do the cleanup and event firing
					navigationBar.OnLocationElementClick( this.Location, LocationElementKind.TextButton, this );

					// make sure the entire location's child elements are dirty
					this.DirtyChildElements( true );
				}
			}
		}
		#endregion //OnClick
	}
}
