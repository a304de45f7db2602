using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The UIElement derived class used to display a band label in the GroupBy area.
	/// </summary>
	public class GroupByBandLabelUIElement : UIElement
	{
		private System.Windows.Forms.AccessibleObject accessibleObject;
		/// <summary>
		/// Init can replace this definition, so Band and the accessible name always follow the
		/// latest one.
		/// </summary>
		private GroupByBox.ButtonDefinition buttonDef;

		/// <summary>
		/// Constructs a new 'GroupByBandLabelUIElement'.
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="buttonDef">A 'ButtonDefinition' describing the band label this element represents.</param>
		internal GroupByBandLabelUIElement(UIElement parent, Infragistics.Win.UltraWinGrid.GroupByBox.ButtonDefinition buttonDef)
			: base(parent)
		{
			this.init(buttonDef);
		}

		/// <summary>
		/// Initializes the button UI element
		/// </summary>
		internal void init( GroupByBox.ButtonDefinition buttonDef)
		{
			this.buttonDef = buttonDef;

			// update the button text
			Infragistics.Win.TextUIElement textElem = (Infragistics.Win.TextUIElement)UIElement.ExtractExistingElement(
				this.childElementsCollection, typeof(Infragistics.Win.TextUIElement), false);

			// On first construction there may be no text element yet, so this can be null; the
			// caption is then applied when the children are positioned.
			if ( null != textElem )
				textElem.Text = buttonDef.Caption;
		}

		/// <summary>
		/// Contains the border style for the element
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get { return this.GroupByBox.BandLabelBorderStyleResolved; }
		}

		/// <summary>
		/// The associated 'GroupByBox'
		/// </summary>
		internal GroupByBox GroupByBox
		{
			get
			{
				// The box is looked up through the parent's context on every access rather than
				// stored.
				return (GroupByBox)this.Parent.GetContext( typeof(GroupByBox), true );
			}
		}


		/// <summary>
		/// Returns the 'UltraGridBand' that this 'GroupByBandLabelUIElement' represents.
		/// </summary>
		internal Infragistics.Win.UltraWinGrid.UltraGridBand Band
		{
			get
			{
				return this.buttonDef.band;
			}
		}

		/// <summary>
		/// Initializes the appearance of the GroupByBandLabelUIElement
		/// </summary>
		/// <param name="appearance">A structure containing the appearance</param>
		/// <param name="requestedProps">A reference to a 'AppearancePropFlags' field indicating which properties you are interested in.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// set to get the appearance
			//
			this.GroupByBox.ResolveBandLabelAppearance( ref appearance, requestedProps );

			// we don't have an appearance prop for border style so
			// mask off the border style flags so that it doesn't get
			// overridden by any borderstyle set in the appearance
			//
			requestedProps &= ~(AppearancePropFlags.BorderAlpha |
				 AppearancePropFlags.BorderColor |
				 AppearancePropFlags.BorderColor2 );
			
		}
    

		/// <summary>
		/// Positions the child elements of the element
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are held in a local so the existing text and image elements can be
			// taken out and reused instead of being created again.
			UIElementsCollection childElements = this.childElementsCollection;

			// invalidate the collection before extracting items.
			this.childElementsCollection= null;

            Infragistics.Win.TextUIElement textElem = (Infragistics.Win.TextUIElement)UIElement.ExtractExistingElement(
                childElements, typeof(Infragistics.Win.TextUIElement), true);

			// get the image element if there is one
            Infragistics.Win.ImageUIElement imageUIElem = (Infragistics.Win.ImageUIElement)UIElement.ExtractExistingElement(
                childElements, typeof(Infragistics.Win.ImageUIElement), true);

			Rectangle rectInsideBorders = this.RectInsideBorders;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = 
				AppearancePropFlags.ImageHAlign | 
				AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageAlpha;

			// Only image properties are requested here, so the border flags masked off in
			// InitAppearance do not affect this call.
			this.InitAppearance( ref appData, ref requestedProps );			

			Image image = null;
			Size imageSize = Size.Empty;

			// calculate the desired image size
			//
			this.GroupByBox.CalcDisplayedImageSize( 
				appData, 
				rectInsideBorders.Height,
				out image,
				out imageSize );

			// if the image is not null then create and position 
			// an image element
			//
			if ( null != image )
			{
				// if an imageUIElem was not found then create a new
				// one; otherwise, use the one we found.
				//
				if ( null == imageUIElem )
                    imageUIElem = new Infragistics.Win.ImageUIElement( this, image );
				else
					imageUIElem.Image = image;
				
				imageUIElem.Scaled = true;

				// keep the image narrower than the available width
				if ( rectInsideBorders.Width > 2 && imageSize.Width > rectInsideBorders.Width - 2 )
					imageSize.Width = rectInsideBorders.Width - 2;

				// The image starts at the inside-border rectangle and is then sized and moved by
				// the alignment calls below.
				Rectangle rectImage = rectInsideBorders;

				rectImage.Width = imageSize.Width;
				rectImage.Height = imageSize.Height;
				
				// adjust the horizontal alignment
				//
				DrawUtility.AdjustHAlign( appData.ImageHAlign, 
					ref rectImage, 
					rectInsideBorders );

				// adjust the vertical alignment
				//			
				DrawUtility.AdjustVAlign( appData.ImageVAlign, 
					ref rectImage,
					rectInsideBorders );
			

				// if the image touches the top or bottom edge then
				// adjust it by one pixel so that the image doesn't
				// overlap the borders.
				//
				if ( rectInsideBorders.Top == rectImage.Top )
					rectImage.Y++;
				else if ( rectImage.Bottom == rectInsideBorders.Bottom )
					rectImage.Y--;				

				// With Center the text keeps the full inside rect and the image sits over it;
				// Right only narrows the text by the image width plus a 1-pixel gap; Left and any
				// other value also move the text start past the image. For example, inside X=10
				// and width 100 with a 16-wide image, left alignment gives text X=27 and width 83.
				switch( appData.ImageHAlign )
				{
					case Infragistics.Win.HAlign.Center:
						break;
					case Infragistics.Win.HAlign.Right:
						rectImage.X--;
                        rectInsideBorders.Width -= rectImage.Width+1;
						break;
					default:
						rectImage.X++;
						rectInsideBorders.Width -= rectImage.Width+1;
						rectInsideBorders.X = rectInsideBorders.X + rectImage.Width+1;
						break;
				}

				imageUIElem.Rect = rectImage;

				this.ChildElements.Add( imageUIElem );
			}

			// position the text element
			//

			// if we didn't get back a text element then create one
			//
			if ( null == textElem )
                textElem = new Infragistics.Win.TextUIElement( this, buttonDef.Caption );

			// A reused text element may still hold an earlier caption, so the text is set every
			// time, not only on creation.
			textElem.Text = buttonDef.Caption;

			// set the text element's rect
			//
			textElem.Rect = rectInsideBorders;


			// ok, add the text element
			//
			this.ChildElements.Add( textElem );

		}
		
		/// <summary>
		/// Indicates whether the element is 'accessible'
		/// </summary>
		public override bool IsAccessibleElement
		{
			get{ return true; }
		}

		
		/// <summary>
		/// Returns the accessible object for this element.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// The object is created once through the grid and cached for the life of this
				// element.
				if ( this.accessibleObject == null )
					this.accessibleObject = this.Band.Layout.Grid.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}


		/// <summary>
		/// GroupByBandLabelUIElement specific AccessibleObject 
		/// </summary>
		public class GroupByBandlLabelAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="element">GroupByBandLabelUIElement</param>
			public GroupByBandlLabelAccessibleObject(GroupByBandLabelUIElement element)
				:base(element, AccessibleRole.StaticText)
			{
			}

			/// <summary>
			/// Retrieves Button
			/// </summary>
			private GroupByBox.ButtonDefinition Button
			{
				get { return ((GroupByBandLabelUIElement)this.UIElement).buttonDef; }
			}

			
			/// <summary>
			/// Name - Returns the caption of the band label.
			/// </summary>
			public override string Name 
			{
				get
				{
					string name = base.Name;

					// A name set explicitly takes precedence; otherwise the caption is used with
					// its mnemonic markers stripped so they are not read out.
					if ( name == null )
					{																	
						GroupByBox.ButtonDefinition button = this.Button;

						name = Utilities.StripMnemonics( button.Caption );
					}

					return name;
				}

				set
				{ 
					base.Name = value;
				}
			}
			
		}

	}

}
