#region Using directives

using System.Drawing;
using Misc = Infragistics.Win.Misc;

using Infragistics.Win.Misc.UltraWinNavigationBar;

using System.Security;
using System.Windows.Forms;


#endregion Using directives

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Summary description for SelectedLocationImageAreaUIElement.
	/// </summary>
	public class SelectedLocationImageAreaUIElement : NavigationBarBorderedAreaUIElementBase
	{
		#region Constructor

		/// <summary>
		/// The constructor used to create this item; default is to initialize the parent element smartly
		/// </summary>
		/// <param name="parentElement">The element that owns this item </param>
		public SelectedLocationImageAreaUIElement( UltraNavigationBarUIElement parentElement )
			: base( parentElement )
		{			
		}

		#endregion Constructor

		#region RoleId

		internal override UltraNavigationBarApplicationStylingRole RoleId
		{
			get { return UltraNavigationBarApplicationStylingRole.NavigationBarSelectedLocationImageArea; }
		} 

		#endregion RoleId

		#region PositionChildElements

		/// <summary>
		/// Method called to build the Image button for this item
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldChildren = this.ChildElements;
			// Clearing the collection makes the next ChildElements access start empty, so only
			// elements added below remain; with no image the area ends up with no children.
			this.childElementsCollection = null;

			UltraNavigationBar navigationBar = this.NavigationBar;
			Rectangle rectInsideBorders = this.RectInsideBorders;

			Size imageSize = navigationBar != null ? navigationBar.ImageSizeResolved : Size.Empty;

			Margins displayMargins = NavigationBarMetrics.ImagePadding;

			// An empty resolved image size means no navigation bar or no image space, so the image
			// is skipped; this is also why navigationBar is not null inside the block below.
			Image image = imageSize.IsEmpty ? null : navigationBar.SelectedLocationImage;
			
			
			if ( image != null )
			{				
				// Take a matching image element out of the previous children so it is reused
				// rather than rebuilt on every layout pass; any old children not moved back into
				// the new collection are dropped.
				NavigationBarImageUIElement imageElement = UIElement.ExtractExistingElement( oldChildren, typeof( NavigationBarImageUIElement ), true ) as NavigationBarImageUIElement;
				if ( imageElement == null )
				{
					imageElement = new NavigationBarImageUIElement( this, image, imageSize );
				}
				else imageElement.Initialize( image, imageSize );				

				// Pick our rectangle, the size of the preferred rect including margins. Then adjust via alignment so it's painted in the right place for the cell
				Rectangle rectImage = this.RectInsideBorders;
				// The size is the image plus padding, for example a 16x16 image with 2-pixel
				// padding per side gives 20x20, before alignment places it within the inner
				// rectangle.
				rectImage.Size = new Size( imageSize.Width + 
					displayMargins.Width, imageSize.Height + displayMargins.Height );

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
				// Only the image alignment flags are requested, resolved for the Normal state
				// whatever the current state is.
				navigationBar.AppearanceManager.ResolveControlAppearance( ref appData, ref flags, ControlUIState.Normal );

				NavigationBarUtilities.Draw.AdjustRect( ref rectImage, rectInsideBorders, appData.ImageHAlign, appData.ImageVAlign );
				imageElement.Rect = rectImage;
				this.ChildElements.Add( imageElement ); 
			}
		} 

		#endregion PositionChildElements
	}
}
