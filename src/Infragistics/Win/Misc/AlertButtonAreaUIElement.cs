namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win;
	using System.Security;
	using System.Security.Permissions;

	/// <summary>
	/// AlertButtonArea UI element class that represents the area where buttons are displayed.
	/// </summary>
	public class AlertButtonAreaUIElement : DesktopAlertUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement"></param>
		public AlertButtonAreaUIElement( UIElement parentElement )
			: base( parentElement )
		{
		}

		#endregion //Constructor

		#region Base Overriden Methods

		#region InitAppearance

		/// <summary>
		/// Called when UI element's appearance is initailzed.
		/// </summary>
		/// <param name="appearance">Appearance data.</param>
		/// <param name="requestedProps">Requested appearance properties.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Intentionally resolves nothing, leaving every requested property for the parent
			// elements to supply.
			return;			
		}

		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Called to reposition the elements. The alert buttons are of fixed
		/// width and height so we do not lay them out relative to each other.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;

			if ( null == windowInfo )
				return;

			UltraDesktopAlert alert = this.DesktopAlert;
			UIElementsCollection childElements = this.ChildElements;

			// Clearing the collection makes every child found in the old elements unused unless it
			// is extracted and added back below.
			this.childElementsCollection = null;

			UltraWinDesktopAlert.DesktopAlertMetricsBase metrics = windowInfo.Metrics;
			Rectangle rc = this.RectInsideBorders;
            
			// create a button rectangle that is the same size as the message area element
			Rectangle buttonRectangle =  rc;
			
			Size buttonSize		= metrics.ButtonSize;
			int interButtonSpacing = metrics.InterButtonSpacing;

			DesktopAlertButtonsCollectionBase visibleButtons = windowInfo.VisibleAlertButtons;

			// create the buttons from left to right
			for ( int i = 0; i < visibleButtons.Count; i++ )
			{
				// Buttons are laid out left to right at fixed size. With a width of 20 and spacing
				// of 4, they start at offsets 0, 24, 48 and so on.
				UltraDesktopAlertButton button = visibleButtons[i];

				Rectangle rectButton = buttonRectangle;
				rectButton.Size = buttonSize;

				// see if there's an existing button
				AlertButtonUIElement buttonElem =
					UIElement.ExtractExistingElement(
					childElements, 
					typeof(AlertButtonUIElement), 
					true ) as AlertButtonUIElement;

				// Reusing an existing element keeps its state and only rebinds it to the current
				// button.
				if ( null != buttonElem )
				{
					// initialize it
					buttonElem.Initialize( button );
				}
				else
				{
					buttonElem = new AlertButtonUIElement( this, button );
				}

				// set its rectangle
				buttonElem.Rect = rectButton;

				this.ChildElements.Add( buttonElem );

				// move the button rectangle to the right
				buttonRectangle.X += ( buttonSize.Width + interButtonSpacing );

				// ensure we're still contained within the button area
				if ( buttonRectangle.X + buttonSize.Width > rc.Right )
					break;
			}
		}

		#endregion //PositionChildElements

		#endregion //Base Overriden Methods
	}
}
