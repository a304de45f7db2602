#region Using directives

using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinNavigationBar;

#endregion // Using directives

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A UIElement for the ultra navbar scrollable location image area
    /// </summary>
    /// <remarks>
    /// <para class="body">Element Structure:</para>
    /// <p class="body">The SelectedLocationImageAreaUIElement is a child of the UltraNavigationBarUIElement.  It has one child, a <see cref="NavigationBarImageUIElement"/> for the location image.</p>
    /// </remarks>
    public class SelectedLocationImageAreaUIElement : NavigationBarBorderedAreaUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentElement">The navbar element.</param>
        public SelectedLocationImageAreaUIElement(UltraNavigationBarUIElement parentElement) : base(parentElement)
        {
        }

        #endregion Constructor    

        #region Infrastructure

        #region RoleId

        internal override UltraNavigationBarApplicationStylingRole RoleId
        {
            get { return UltraNavigationBarApplicationStylingRole.NavigationBarSelectedLocationImageArea; }
        }

        #endregion RoleId

        #endregion Infrastructure

        #region Base Overrides

            #region PositionChildElements

        /// <summary>
        /// Positions any child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // The saved collection must be read before the field is cleared below.
            UIElementsCollection childElements = this.ChildElements;
            // The old children are held in a local and the collection is cleared, so anything not
            // extracted and re-added below drops out of this element.
            this.childElementsCollection = null;

            UltraNavigationBar navBar = this.NavigationBar;
            Rectangle borderRect = this.RectInsideBorders;
            Size imageSize = navBar == null ? Size.Empty : navBar.ImageSizeResolved;
            Margins imageMargins = NavigationBarMetrics.ImagePadding;

            // An empty resolved image size, including when there is no navigation bar, means no
            // image is looked up and no child is added.
            Image image = imageSize.IsEmpty ? null : navBar.SelectedLocationImage;

            // dont do anything if no image
            //
            if (image != null)
            {
                // Takes an existing image element out of the old children so it is reused rather
                // than recreated on each layout pass.
                NavigationBarImageUIElement imageElement = UIElement.ExtractExistingElement(childElements,
                    typeof(NavigationBarImageUIElement), true) as NavigationBarImageUIElement;

                if (imageElement == null)
                    imageElement = new NavigationBarImageUIElement(this, image, imageSize);
                else
                    imageElement.Initialize(image, imageSize);

                // get the rect of the specified size
                //
                Rectangle rect = this.RectInsideBorders;
                // The area is the image size plus its padding; for a 16x16 image with 2 pixels of
                // padding on each side this gives 20x20.
                rect.Size = new Size(imageSize.Width + imageMargins.Width, imageSize.Height + imageMargins.Height);

                // adjust the rect using the image alignment
                //
                AppearanceData appData = new AppearanceData();
                // Only the image alignment properties are resolved, since they alone decide where
                // the padded rectangle sits inside the bordered area.
                AppearancePropFlags appFlags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
                navBar.AppearanceManager.ResolveControlAppearance(ref appData, ref appFlags, ControlUIState.Normal);
                NavigationBarUtilities.Draw.AdjustRect(ref rect, borderRect, appData.ImageHAlign, appData.ImageVAlign);

                // set the element's rect
                //
                imageElement.Rect = rect;

                // add to child elements collection
                //
                this.ChildElements.Add(imageElement);
            }
        }

            #endregion PositionChildElements

        #endregion Base Overrides
    }
}
