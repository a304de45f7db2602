using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared ;
using System.Runtime.InteropServices;
using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;
namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// UIElement that displays the grid caption text and image.
	/// </summary>
	public class CaptionAreaUIElement : HeaderUIElementBase
    {
        /// <summary>
        /// The cached value returned by the AccessibilityInstance property.
        /// </summary>
        private System.Windows.Forms.AccessibleObject accessibilityObject = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CaptionAreaUIElement( UIElement parent ) 
			: base(parent,false,false) 
		{ 
		}

		/// <summary>
		/// Positions the child elements. This method is called by Rect constructor to position
		/// the child elements after the Rect has been set.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Extract existing text and image elements so they can be reused
			//
            TextUIElement    textElem  = null;
            ImageUIElement  imageElem  = null;

			if ( null != this.childElementsCollection )
			{
                // The old text and image elements are pulled out before the collection is cleared
                // so they can be reused, not rebuilt on every layout pass. An image element that
                // is not re-added below drops out of the children.
                textElem = (TextUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(TextUIElement), true);
                imageElem = (ImageUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(ImageUIElement), true);
				
				// Clear out child array
				//
				this.childElementsCollection.Clear();
			}

            if (textElem == null)
            {
                textElem = new TextUIElement( this, this.Control.Text );
                textElem.MultiLine = true;
            }
            else
                textElem.Text = this.Control.Text;

            // Reduce only the left and right.
            Rectangle textElemRect = this.RectInsideBorders;
            // Only the sides are inset; the image sizing below leaves its own two-pixel vertical
            // buffer.
            textElemRect.Inflate( -1, 0 );

            // CHOOSE APPEARANCE
            //
            AppearanceData  appData      = new AppearanceData();
            // Only the alignment and image properties are resolved here; other appearance
            // properties are not requested.
            AppearancePropFlags  flags   = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

            // GET THE APPEARANCE
            //
            this.InitAppearance(ref appData, ref flags);

            // Check the image first.
            //
			if (null != appData.Image)
			{
				// The grid's ImageList is passed so an image given by index can be resolved. A
				// null result means no image element is added and the text takes the full width.
				Image caption_image = appData.GetImage(((UltraGridBase)this.Control).ImageList);

                if (null != caption_image)
                {
                    if (null == imageElem)
                        imageElem = new ImageUIElement(this, caption_image);
                    else
                        imageElem.Image = caption_image;

                    imageElem.Scaled = true;

                    Size imageSize = caption_image.Size;

                    // Scale the image down to the caption's height less a two-pixel buffer,
                    // keeping its aspect ratio: a 64x32 image in a 20-pixel-high rect becomes
                    // 36x18, since 64 * 18 / 32 = 36. The Height > 2 test keeps the target height
                    // positive.
                    if (textElemRect.Height > 2 && imageSize.Height > textElemRect.Height - 2)
                    {
                        // decrease the image width based on the ratio of the rect size to the element size
                        imageSize.Width = (int)(imageSize.Width * ((textElemRect.Height-2) / (double)imageSize.Height));

                        // reduce the height by the two pixel buffer
                        imageSize.Height = textElemRect.Height - 2;
                    }

                    // Width is only clamped, not rescaled, so an image that is still too wide
                    // after the height pass loses its aspect ratio. Scaled = true lets the element
                    // stretch the image to whatever size is left here.
                    if (textElemRect.Width > 2 && imageSize.Width > textElemRect.Width - 2)
                    {
                        // reduce the width by the two pixel buffer
                        imageSize.Width = textElemRect.Width - 2;
                    }

                    // set the size of the rect
                    Rectangle imageRect         = textElemRect;
                    imageRect.Width             = imageSize.Width;
                    imageRect.Height            = imageSize.Height;

                    // adjust the rect horizonally
                    DrawUtility.AdjustHAlign(appData.ImageHAlign, ref imageRect, textElemRect);

                    // adjust the rect vertically
                    DrawUtility.AdjustVAlign(appData.ImageVAlign, ref imageRect, textElemRect);

                    // adjust the element if needed
                    if (imageRect.Top == textElemRect.Top)
                        imageRect.Y += 1;
                    else if (imageRect.Bottom == textElemRect.Bottom)
                        imageRect.Y -= 1;

                    // adjust the text element rect if needed
                    switch (appData.ImageHAlign)
                    {
                        // A centered image overlaps the text, so the text rect keeps its full
                        // width and the image is drawn beneath it.
                        case Infragistics.Win.HAlign.Center:
                            break;

                        // For a right-aligned image the text keeps its left edge and only gives up
                        // the image width plus one pixel of gap on the right.
                        case Infragistics.Win.HAlign.Right:
                            imageRect.X -= 1;
                            textElemRect.Width = textElemRect.Width - (imageRect.Width+1);
                            break;

                        // Left and any other alignment moves the text past the image: with X = 1,
                        // Width = 100 and a 36-pixel image, the text rect becomes X = 38, Width =
                        // 63.
                        default:
                            imageRect.X += 1;
                            textElemRect.Width = textElemRect.Width - (imageRect.Width+1);
                            textElemRect.X = textElemRect.X + (imageRect.Width+1);
                            break;
                    }

                    // assign the image element's rect
                    imageElem.Rect = imageRect;

                    // ADD ELEMENT TO CHILD ARRAY
                    //
                    this.ChildElements.Add( imageElem );
                }
			}

            // assign the text element's rect
            textElem.Rect = textElemRect;


			// ADD ELEMENT TO CHILD ARRAY
			//
			this.ChildElements.Add( textElem );
		}

        /// <summary>
        /// Called to resolve the appearance for the element
        /// </summary>
        /// <param name="appearance">AppearanceData structure to fill in with resolved values</param>
        /// <param name="requestedProps">Bit flags of requested properties that can be set to limit the amount of work required</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags  requestedProps)
        {
            // IsCaption and the GridCaption role make the layout resolve this element's appearance
            // from the caption settings, in the order the style returns.
            ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(UltraGridLayout), requestedProps);
            context.IsCaption = true;

            UltraGridLayout layout = ((UltraGridBase)this.Control).DisplayLayout;
            context.Role = StyleUtils.GetRole(layout, StyleUtils.Role.GridCaption, out context.ResolutionOrder);

            layout.ResolveAppearance(ref appearance, ref context);
        }

        /// <summary>
        /// Property: Border Style Used To Draw border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The border style is read from the layout on every access, so a change in the
                // layout shows at the next paint.
                return ((UltraGridBase)this.Control).DisplayLayout.BorderStyleCaptionResolved;
            }
        }

        /// <summary>
        /// Property: Side of Boder style to draw  border on.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // The caption always draws its border on all four sides, whatever the style.
                return Border3DSide.All;
            }
        }

        /// <summary>
        /// Property: When true, the UI element provides its own implementation of IAccessible,
        /// and the IAccessible implementation provided by the control will not be used. The
        /// default for instances of UI element classes is false.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Property: When IsAccessibleElement is true, returns an instance of a class that 
        /// inherits from System.Windows.Forms.AccessibleObject for the element. For instances 
        /// of UI element classes, returns null by default.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// An AccessibleObject wrapper for a UIElement instance provides information that 
        /// can be used to synchronize an accessibility aid application, such as a screen 
        /// reader, with the state of that UIElement.  In addition, an accessibility aid 
        /// can use an AccessibleObject wrapper to manipulate a UIElement in ways that would 
        /// otherwise require the user to perform some action with the mouse or keyboard.
        /// </p>
        /// <p class="body">
        /// This will return null if the Grid has not yet been created.
        /// </p>
        /// <seealso cref="IsAccessibleElement"/>
        /// </remarks>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance
        {
            get
            {
                // The accessible object is created once and cached. When no grid ancestor or grid
                // exists yet, null is returned and creation is tried again on the next access.
                if ( null == this.accessibilityObject )
                {
					UltraGridUIElement gridElement = this.GetAncestor( typeof(UltraGridUIElement) ) as UltraGridUIElement;

					if ( null != gridElement )
					{
						UltraGridBase grid = gridElement.Grid;

						if ( null != grid )
						{
							// The grid creates the wrapper for this element, so it chooses the
							// accessible object class.
							this.accessibilityObject = grid.CreateAccessibilityInstance( this );
						}
					}                    
                }

                return this.accessibilityObject;
            }
        }

        internal UltraGridLayout Layout
        {
            get { return ((UltraGridBase)this.Control).DisplayLayout; }
        }

        /// <summary>
        /// Returns the role for the element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole(this.Layout, StyleUtils.Role.GridCaption); }
        }

        /// <summary>
        /// AccessibleObject for CaptionElements
        /// </summary>
        public class CaptionAreaAccessibleObject : UIElementAccessibleObject
        {
            public CaptionAreaAccessibleObject( CaptionAreaUIElement captionElement )
                : base( captionElement, System.Windows.Forms.AccessibleRole.TitleBar, SR.GetString("AccessibleName_Caption") )
            {                
            }

            /// <summary>
            /// Returns the accessible state
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = base.State;

                    // ReadOnly is added to the base state because the caption cannot be edited
                    // through accessibility.
                    state |= AccessibleStates.ReadOnly;
                    
                    return state;
                }
            }

            /// <summary>
            /// Gets or sets the value of the object.
            /// </summary>
            public override string Value 
            { 
                // The accessible value is the grid's Text, the same string the caption's text
                // element shows.
                get
                {
                    if ( null != this.Grid )
                        return this.Grid.Text;

                    return null;
                }
                // The setter does nothing, so the caption text cannot be changed through
                // accessibility.
                set
                {
                }
            }

			/// <summary>
			/// Returns a reference to the UltraGrid instance associated with the element.
			/// </summary>
			public UltraGridBase Grid
			{
				get
				{
					// The grid is found by walking up the element tree, so this returns null while
					// the element is not inside a grid element.
					UltraGridUIElement gridElement = this.UIElement.GetAncestor( typeof(UltraGridUIElement) ) as UltraGridUIElement;

					if ( null != gridElement )
						return gridElement.Grid;

					return null;
				}
			}
        }
    }    
}
