namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using Infragistics.Shared;
	using System.Runtime.ConstrainedExecution;
	using System.Security.Permissions;
	using System.Security;

	/// <summary>
	/// ButtonBox area UI element for the <b>UltraDesktopAlert</b> control that represents area containing close, etc
	/// UI elements, and buttons.
	/// </summary>
	public class ButtonBoxAreaUIElement : DesktopAlertUIElementBase
	{
		#region Constructor

		#region ButtonBoxAreaUIElement

        
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentElement"></param>
		public ButtonBoxAreaUIElement( UIElement parentElement )
			: base( parentElement )
		{ 
		}
        
        #endregion // ButtonBoxAreaUIElement
        
        #endregion //Constructor

		#region Base Overrides

		#region InitAppearance

		/// <summary>
		/// Called when UI element's appearance is initailzed.
		/// </summary>
		/// <param name="appearance">Appearance data.</param>
		/// <param name="requestedProps">Requested appearance properties.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			
			// The area is painted transparent with no gradient, so the window's background shows
			// through behind the buttons.
			AppearancePropFlags backColorFlags = requestedProps & AppearancePropFlags.BackColor;

			if ( Utilities.IsFlagSet((long)backColorFlags, (long)AppearancePropFlags.BackColor))
			{
				// don't need to resolve the back color inside the base
				appearance.BackColor = System.Drawing.Color.Transparent;
				appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
				requestedProps &= ~AppearancePropFlags.BackColor;

				// The alpha request is cleared only when the caller did not ask for it.
				if (!Utilities.IsFlagSet((long)backColorFlags, (long)AppearancePropFlags.BackColorAlpha))
					requestedProps &= ~AppearancePropFlags.BackColorAlpha;
			}
			

		}
		#endregion //InitAppearance

		#region PositionChildElements

		/// <summary>
		/// <see cref="UIElement.PositionChildElements"/>
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;

			if ( null == windowInfo )
				return;

			UltraDesktopAlert alert = this.DesktopAlert;
			UltraWinDesktopAlert.UltraDesktopAlertResolvedPropertyCache propertyCache = windowInfo.DesktopAlertPropertyCache;
			UIElementsCollection childElements = this.ChildElements;

			// Only buttons that are visible are extracted and added back; elements for hidden
			// buttons are discarded.
			this.childElementsCollection = null;

			UltraWinDesktopAlert.DesktopAlertMetricsBase metrics = windowInfo.Metrics;
			Rectangle rc = this.RectInsideBorders;
            
			Rectangle buttonBoxAreaRect = rc;
			// The order is fixed: drop-down, then pin, then close. Each visible button shifts the
			// following ones right by button width plus spacing; hidden ones take no space.
			bool showDropDownButton = propertyCache.DropDownButtonVisibleResolved;
			bool showPinButton = windowInfo.PinButtonVisible;
			bool showCloseButton = propertyCache.CloseButtonVisibleResolved;

			Size buttonSize = metrics.ButtonSize;
			int interButtonSpacing = metrics.InterButtonSpacing;            

			// create the dropdown button
			if ( showDropDownButton )
			{
				Rectangle dropDownRect = buttonBoxAreaRect;
				dropDownRect.Width = buttonSize.Width;
				dropDownRect.Height = buttonSize.Height;
            
				// see if there's an existing dropdown button we can reuse
				DropDownButtonUIElement element = 
					UIElement.ExtractExistingElement(
					childElements, 
					typeof(DropDownButtonUIElement), 
					true ) as DropDownButtonUIElement;

				if ( null == element )
					element = new DropDownButtonUIElement( this );			
			
				element.Rect = dropDownRect;

				this.ChildElements.Add( element );

				buttonBoxAreaRect.X += ( buttonSize.Width + interButtonSpacing );
			}

			// Create the pin button if we need to show one
			if ( showPinButton )
			{
				Rectangle pinRect = buttonBoxAreaRect;
				pinRect.Width = buttonSize.Width;
				pinRect.Height = buttonSize.Height;
            
				// We currently support only one pin button. However if a pin element is already
				// there, then reuse it instead of creating a new one.
				// 
				PinButtonUIElement element = UIElement.ExtractExistingElement(
					childElements, typeof(PinButtonUIElement), true ) as PinButtonUIElement;

				if ( null == element )
					element = new PinButtonUIElement( this );			

				element.Rect = pinRect;

				this.ChildElements.Add( element );

				buttonBoxAreaRect.X += ( buttonSize.Width + interButtonSpacing );
			}

			// create the close button
			if ( showCloseButton )
			{
				Rectangle closeRect = buttonBoxAreaRect;
				closeRect.Width = buttonSize.Width;
				closeRect.Height = buttonSize.Height;
            
				// see if there's an existing close button we can reuse
				CloseButtonUIElement element = 
					UIElement.ExtractExistingElement(
					childElements, 
					typeof(CloseButtonUIElement), 
					true ) as CloseButtonUIElement;

				if ( null == element )
					element = new CloseButtonUIElement( this );			
			
				element.Rect = closeRect;

				this.ChildElements.Add( element );

				buttonBoxAreaRect.X += ( buttonSize.Width + interButtonSpacing );
			}            
		}
        
		#endregion //PositionChildElements

		#endregion //Base Overrides	
	
	}
}
