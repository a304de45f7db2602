namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using Infragistics.Win;

	/// <summary>
	/// AlertButtonUIElement UI element class for the UltraDesktopAlert that represents buttons.
	/// </summary>
	public class AlertButtonUIElement : DesktopAlertButtonUIElementBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="button">UltraDesktopAlert button instance.</param>
		public AlertButtonUIElement( AlertButtonAreaUIElement parentElement, UltraDesktopAlertButton button )
			: base( parentElement )
		{ 
			// The button is stored as PrimaryContext, and Button, Enabled and ToolTipText all read
			// it back from there.
			this.Initialize( button );
		}

		#region Button

		/// <summary>
		/// Returns the UltraDesktopAlert Button object
		/// </summary>
		public UltraDesktopAlertButton Button
		{
			get
			{
				return this.PrimaryContext as UltraDesktopAlertButton;
			}
		}

		#endregion //Button

		#region Base Overrides

		#region ToolTipText

		/// <summary>
		/// Returns tool tip text to display.
		/// </summary>
		internal override string ToolTipText
		{
			get
			{
				UltraDesktopAlertButton button = this.Button;
				// With no bound button the tooltip is an empty string rather than null.
				return null == button ? string.Empty : button.ToolTipText;
			}
		}

		#endregion //ToolTipText

		#region AlertButton

		internal override UltraDesktopAlertButton AlertButton
		{
			get
			{
				return this.Button;
			}
		}

		#endregion //AlertButton

		#region Enabled

		/// <summary>
		/// Overriden. Returns or sets whether the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// A bound button's Enabled value wins over the element's own.
				if ( null != this.Button )
					return this.Button.Enabled;

				return base.Enabled;
			}
		}

		#endregion //Enabled

		#region InitAppearance

		/// <summary>
		/// Overriden. Resolves the appearance for the element based upon its role.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraDesktopAlert alert = this.DesktopAlert;
			UltraDesktopAlertWindow alertControl = this.DesktopAlertControl;

			// If either the alert or its window is missing, nothing is resolved and the appearance
			// stays as it was passed in.
			if ( null != alert && null != alertControl )
				alert.AppearanceManager.ResolveAlertButtonAppearance( this.Button, 
					ref appearance, ref requestedProps, this.State );
		}

		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Overriden. Allows us to position/resize any children of the UI element (UI Elements only).
		/// Called when the element is sized - the base version doesn't do anything.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;

			if ( null == windowInfo )
				return;

			UltraDesktopAlert alert = this.DesktopAlert;
			UIElementsCollection childElements = this.ChildElements;

			this.childElementsCollection = null;

			#region Create image element if the button has an image

            
			// declare variables used in check and in code further below
			AppearanceData appearance = new AppearanceData( );
			// Only image data is requested, just enough to decide whether an image child is
			// needed.
			AppearancePropFlags requestedProps = 
				AppearancePropFlags.ImageHAlign
				| AppearancePropFlags.ImageVAlign
				| AppearancePropFlags.Image
				;

			// resolve the appearance
			this.InitAppearance( ref appearance, ref requestedProps );

			// get the image
			Image image = appearance.Image as Image;

			// Without an image, no child is added back, so any image element left from an earlier
			// layout is discarded.
			if ( image != null )
			{
				DesktopAlertImageUIElementBase imageElem = null;
				Size imageSize = this.DesktopAlert.ButtonImageSizeResolved;

				// reuse an existing element
				imageElem = UIElement.ExtractExistingElement(
					childElements, 
					typeof(DesktopAlertImageUIElementBase), 
					true ) as DesktopAlertImageUIElementBase;

				// On reuse, Initialize is called again because the image or the resolved size may
				// have changed.
				if ( null == imageElem )
					imageElem = new DesktopAlertImageUIElementBase( this, image, imageSize );
				else
					// the resolved size might change even if we are reusing the same element
					// 
					imageElem.Initialize( image, imageSize );

				// size the image element to the area inside the button borders
				imageElem.Rect = this.RectInsideButtonBorders;

				// set the button image
				this.ChildElements.Add( imageElem );   
			}            
			#endregion // Create image element if the button has an image
		}
        
		#endregion //PositionChildElements

		#region OnClick

		/// <summary>
		/// Invoked when the <see cref="DesktopAlertButtonUIElementBase"/> instance is clicked.
		/// </summary>
		protected internal override void OnClick()
		{
			// Clicks on a disabled button are dropped here, before the base class handles them.
			if ( this.Enabled )
				base.OnClick();
		}

		#endregion //OnClick

		#endregion //Base Overrides

		#region Initialize

		/// <summary>
		/// Called to Initialize the buttons element with new data.
		/// </summary>
		/// <param name="button"></param>
		public void Initialize( UltraDesktopAlertButton button )
		{
			this.PrimaryContext = button;
		}

		#endregion //Initialize
	}
}
