#region Using directives

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{

	#region ColumnChooserButtonUIElement Class
	/// <summary>
	/// Represents the visual button for show Column Chooser for a band.
	/// </summary>
	public class ColumnChooserButtonUIElement : ImageAndTextButtonUIElement
	{
		internal const int DEFAULT_COLUMN_CHOOSER_BUTTON_SIZE = 18;

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent element</param>
		public ColumnChooserButtonUIElement( UIElement parent ) : base( parent )
		{
			this.ElementClick += new UIElementEventHandler( this.ButtonClicked );
		}
		#endregion // Constructor

		#region Base Class Overrides

		#region InitAppearance
		/// <summary>
		/// Initializes the appearance for the UIElement.
		/// </summary>
		/// <param name="appData">The appearance data to be merged with the parent UIElement. The appearance data should be passed by reference incase it needs to be updated based on bitflags.</param>
		/// <param name="flags">The property flags that determine what attribute needs to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
            UltraGridBand band = this.Band;

            if (band != null)
            {
                band.ResolveRowSelectorHeaderAppearance(ref appData, ref flags, false, false);
                base.InitAppearance(ref appData, ref flags);


                // Fall back to the default image if none has been resolved yet
                if ((AppearancePropFlags.Image & flags) != 0)
                {
                    // Flags still set mean no image was resolved, so the default resource image is
                    // used and the flag is then cleared.
                    appData.Image = band.Layout.ColumnChooserButtonImageFromResource;
                    flags = flags ^ AppearancePropFlags.Image;
                }

                GridUtils.ResolveAlignments(
                    ref appData, ref flags,
                    HAlign.Center, VAlign.Middle,
                    HAlign.Center, VAlign.Middle
                );
            }
		}
		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Repositions the child elements of this element 
		/// </summary>
		protected override void PositionChildElements()
		{
            // Assumes a band context exists here. Unlike InitAppearance, there is no null check.
            UltraGridBand band = this.Band;

            this.UseTextPlacement = false;

            this.Style = band.GetButtonStyleResolved(StyleUtils.Role.ColumnChooserButton, StyleUtils.CachedProperty.ButtonStyleColumnChooserButton);

            AppearanceData appData = new AppearanceData();

            // Only the image is resolved here, since it is needed to pick the picture.
            AppearancePropFlags flags = AppearancePropFlags.Image;

            this.InitAppearance(ref appData, ref flags);

            // Image
            this.Image = appData.GetImage(band.Layout.Grid.ImageList);

            // Images are scaled both ways only when zoom is not 1. Otherwise they are only scaled
            // up.
            this.ScaleImage = band.Layout.Grid.ZoomFactor != 1 ? ScaleImage.Always : ScaleImage.UpOnly;

            base.PositionChildElements();

            string toolTip = SR.GetString("ColumnChooserButtonToolTip");
            
            this.ToolTipItem = GridUtils.CreateToolTipItem(toolTip, this.ToolTipItem);
		}
		#endregion // PositionChildElements

		#region ButtonClicked
		/// <summary>
		/// Executes when the button is clicked.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="UIElementEventArgs"/> instance containing the event data.</param>
		private void ButtonClicked( object sender, UIElementEventArgs e )
		{
			UltraGridBand band = this.Band;
			UltraGridBase grid = band != null ? band.Layout.Grid : null;

			// Opens the chooser for the band this button belongs to.
			if ( grid != null )
				grid.ShowColumnChooser( band, true );
		}
		#endregion // ButtonClicked

		#region OnDispose
		/// <summary>
		/// Called when the element is about to be disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Un-hook the event, so we don't get any unexpected behavior
			this.ElementClick -= new UIElementEventHandler( this.ButtonClicked );
		}
		#endregion // OnDispose

		#region UIRole

		/// <summary>
		/// Returns the UIRole associated with this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                return StyleUtils.GetRole(this.Band, StyleUtils.Role.ColumnChooserButton);
			}
		}

		#endregion // UIRole

		#endregion // Base Class Overrides

		#region Public Properties

		#region Band
		/// <summary>
		/// Contextual property. Returns the <see cref="UltraGridBand"/> object from the parent 
		/// element context.
		/// </summary>
		public UltraGridBand Band
		{ 
			get { return (UltraGridBand)this.GetContext( typeof( UltraGridBand ), true ); }
		}
		#endregion // Band

		#endregion // Public Properties
	}
	#endregion // ColumnChooserButtonUIElement Class
}
