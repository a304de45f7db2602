using System.Drawing;

namespace Infragistics.Win.Misc
{
	#region CaptionAreaUIElement Class

    /// <exclude />
	public class CaptionAreaUIElement : DesktopAlertUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentElement"></param>
		public CaptionAreaUIElement(UIElement parentElement) : base(parentElement) { }

		#endregion Constructor

		#region Base Overrides

		#region BorderStyle

		// Office 2007 style alert and notification windows don't have borders and hence this has
		// to be overridden here.
		// 
		/// <summary>
		/// Returns the appropriate border style
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Office 2007 style draws no border; every other style draws a solid one, limited
				// to the bottom edge by BorderSides.
				return IsOffice2007Style ? UIElementBorderStyle.None : UIElementBorderStyle.Solid;
			}
		}

		#endregion // BorderStyle

		#region BorderSides

		// Office 2007 style alert and notification windows don't have borders and hence this has
		// to be overridden here.
		// 
		/// <summary>
		/// Returns the appropriate border sides
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// Zero means no sides, matching the None border style for Office 2007; the setter
				// still stores the value in the base, but this getter ignores it.
				return IsOffice2007Style ? 0 : System.Windows.Forms.Border3DSide.Bottom;
			}
			set
			{
				base.BorderSides = value;
			}
		}

		#endregion // BorderSides

		#region UIRole

		/// <summary>
		/// Returns the UIRole
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraDesktopAlert alert = this.DesktopAlert;

				// Only the Windows Live Messenger style takes its styling role from the alert's
				// component role; every other style, or a missing alert, yields a null role.
				Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole alertRole =
					null != alert && DesktopAlertStyle.WindowsLiveMessenger == alert.StyleResolved
					? alert.ComponentRole as Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole
					: null;

				return null == alertRole
                    ? null
                    : alertRole.GetRole( Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRoleInfo.ToInteger(
                        Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertApplicationStylingRole.DesktopAlertCaptionArea
                      ) );
			}
		}

		#endregion // UIRole

		#region InitAppearance

		/// <summary>
		/// Initializes an AppearanceData & AppearancePropFlags from the Appearance objects back-color and backcolor2 properties stored in this element's role's alert appearance
		/// </summary>
		/// <param name="appearance">AppearanceData to be initialized with the appearance in the alert element role</param>
		/// <param name="requestedProps">The properties requested from this appearance. As each property is initialized from the element's role, that property will be cleared from the requestedProps parameter.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraDesktopAlert desktopAlert = this.DesktopAlert;
			UltraDesktopAlertWindow window = this.DesktopAlertControl;

			// With no alert or no window, the appearance is left untouched and requestedProps
			// keeps all its flags for later resolvers.
			if ( null != desktopAlert && null != window )
			{
				if ( this.IsOffice2007Style )
				{
					UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;

					// Without window info the caption link is styled as Normal, not hovered or
					// visited.
					FormattedTextLinkStatus linkStatus = windowInfo == null ? 
						FormattedTextLinkStatus.Normal : windowInfo.GetLinkStatus( DesktopAlertLinkType.Caption );

					desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(
						DesktopAlertLinkType.Caption,
						linkStatus,
						ref appearance, ref requestedProps,
						FormattedTextUIState.Normal );
				}
				else
				{
					desktopAlert.AppearanceManager.ResolveCaptionAreaAppearance( ref appearance, ref requestedProps );
				}
			}
		}

		#endregion // InitAppearance

		#region PositionChildElementsOffice2007

		/// <summary>
		/// Called when office 2007 style needs to be drawn.
		/// </summary>
		/// <param name="windowInfo"></param>
		/// <param name="oldElements"></param>
		protected override void PositionChildElementsOffice2007( UltraDesktopAlertWindowInfo windowInfo,
			UIElementsCollection oldElements )
		{
			Margins captionAreaMargins = null;
			Infragistics.Win.Misc.UltraWinDesktopAlert.Office2007Metrics metrics = 
				windowInfo.Metrics as Infragistics.Win.Misc.UltraWinDesktopAlert.Office2007Metrics;

			// The caption size is discarded here; only the margins are used, and the link fills
			// the whole area inside them.
			Size captionAreaSize = metrics.GetCaptionAreaSize( out captionAreaMargins );

			Rectangle rectInsideBorder = this.RectInsideBorders;
			Rectangle rc = rectInsideBorder;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.DeflateRect( ref rc, captionAreaMargins );

			// Caption area's ui element
			// 
			LinkUIElement captionUI = null;
            // An existing link element is reused before a new one is made, so layout passes do not
            // allocate a fresh element each time.
            captionUI = UIElement.ExtractExistingElement( oldElements, typeof( LinkUIElement ), true ) as LinkUIElement;
			if ( null == captionUI )
				captionUI = new LinkUIElement( this, DesktopAlertLinkType.Caption );
			else
				captionUI.Initialize( DesktopAlertLinkType.Caption );

			captionUI.Rect = rc;

			// Add the caption ui element to this element's children
			// 
			this.ChildElements.Add( captionUI );
		}

		#endregion // PositionChildElementsOffice2007

		// Support Windows live messenger style alert and notification windows.
		// 
		#region PositionChildElementsWindowsLiveMessenger

		/// <summary>
		/// Called when WindowsLiveMessenger style needs to be drawn.
		/// </summary>
		/// <param name="windowInfo">UltraDesktopAlertWindowInfo instance.</param>
		/// <param name="oldElements">Existing child ui elements that can be reused.</param>
		protected override void PositionChildElementsWindowsLiveMessenger( UltraDesktopAlertWindowInfo windowInfo,
			UIElementsCollection oldElements )
		{
			UltraDesktopAlert alert = this.DesktopAlert;
			UltraDesktopAlertWindow alertWindow = this.DesktopAlertControl;
			// Layout needs the alert's appearance manager and window; without them no children are
			// added, so the area draws empty.
			if ( null == alert || null == alertWindow )
				return;

			// Position the image.
			// 
			AppearanceData appData = new AppearanceData( );
			// Only the image and its alignment are asked for; text alignment is resolved
			// separately below.
			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager appearanceManager = alert.AppearanceManager;
			appearanceManager.ResolveCaptionAreaAppearance( ref appData, ref flags );

			Infragistics.Win.Misc.UltraWinDesktopAlert.WindowsLiveMessengerMetrics metrics = 
				windowInfo.Metrics as Infragistics.Win.Misc.UltraWinDesktopAlert.WindowsLiveMessengerMetrics;
			Margins captionAreaMargins = metrics.CaptionAreaMargins;
			Rectangle rectInsideBorders = this.RectInsideBorders;
			Rectangle captionAreaRect = rectInsideBorders;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.DeflateRect( ref captionAreaRect, captionAreaMargins );

			// Adjust the caption area rect to pull away close button out.
			// 
			Size closeButtonBoxAreaSize = metrics.ButtonBoxAreaSize;
			// The button box sits on the right, so its width is taken off the caption area before
			// the image and text are placed.
			captionAreaRect.Width -= closeButtonBoxAreaSize.Width;

			Size captionAreaImageSize = alert.CaptionAreaImageSizeResolved;
			Rectangle imageRect = Rectangle.Empty;
			imageRect.Size = captionAreaImageSize;
			Image image = appData.Image as Image;
			// The image is added only when there is an image and a non-empty image size; a zero
			// width or height skips it.
			if ( null != image && false == imageRect.IsEmpty )
			{
				Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.AdjustRect( ref imageRect, captionAreaRect, appData.ImageHAlign, appData.ImageVAlign );

				// A left or right aligned image takes a column off the text area, e.g. a 16 px
				// wide left image on a 200 px area leaves 184 px starting 16 px further right. A
				// centred image overlaps the text instead.
				if ( HAlign.Left == appData.ImageHAlign || HAlign.Right == appData.ImageHAlign )
				{
					captionAreaRect.Width -= imageRect.Width;

					if ( HAlign.Left == appData.ImageHAlign )
						captionAreaRect.X += imageRect.Width;
				}

				DesktopAlertImageUIElementBase imageUI = UIElement.ExtractExistingElement( oldElements,
					typeof( DesktopAlertImageUIElementBase ), true ) as DesktopAlertImageUIElementBase;
				if ( null == imageUI )
					imageUI = new DesktopAlertImageUIElementBase( this, image, imageRect.Size );
				else
					imageUI.Initialize( image, imageRect.Size );

				imageUI.Rect = imageRect;
				this.ChildElements.Add( imageUI );
			}

			// Position the alert text.
			// 
			appData = new AppearanceData( );
			flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
			appearanceManager.ResolveFormattedTextAppearance( DesktopAlertLinkType.Caption, 
				ref appData, ref flags, FormattedTextUIState.Normal );
			Size captionTextSize = Size.Empty;
			// Only the measured text size is used; the margins from this call overwrite
			// captionAreaMargins, which is not read again.
			metrics.GetCaptionAreaSize( out captionAreaMargins, out captionTextSize );

			// Add the caption area even if text is empty.
			// 
			LinkUIElement linkElement = null;
			// The link is always added, even for empty caption text, so the caption area always
			// keeps a link child.
			linkElement = UIElement.ExtractExistingElement( oldElements, typeof( LinkUIElement ), true ) as LinkUIElement;
			if ( null == linkElement )
				linkElement = new LinkUIElement( this, DesktopAlertLinkType.Caption );
			else
				linkElement.Initialize( DesktopAlertLinkType.Caption );

			// The text rect is sized to the measured text and then aligned inside the space left
			// after the image and button box.
			Rectangle textRect = captionAreaRect;
			textRect.Size = captionTextSize;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.AdjustRect( ref textRect, captionAreaRect, appData.TextHAlign, appData.TextVAlign );
			linkElement.Rect = textRect;
			
			this.ChildElements.Add( linkElement );

			// Add the close button area ui element.
			// 
			ButtonBoxAreaUIElement buttonBoxAreaUI = null;
			buttonBoxAreaUI = UIElement.ExtractExistingElement( oldElements, typeof( ButtonBoxAreaUIElement ), true ) as ButtonBoxAreaUIElement;
			if ( null == buttonBoxAreaUI )
				buttonBoxAreaUI = new ButtonBoxAreaUIElement( this );

			Rectangle buttonBoxRect = rectInsideBorders;
			buttonBoxRect.X = rectInsideBorders.Right - closeButtonBoxAreaSize.Width;
			// Centres the button box vertically, e.g. a 30 px high area and a 16 px box gives Y
			// offset 15 - 8 = 7.
			buttonBoxRect.Y += rectInsideBorders.Height / 2 - closeButtonBoxAreaSize.Height / 2;
			buttonBoxRect.Size = closeButtonBoxAreaSize;
			buttonBoxAreaUI.Rect = buttonBoxRect;
			this.ChildElements.Add( buttonBoxAreaUI );
		}

		#endregion // PositionChildElementsWindowsLiveMessenger

		#endregion // Base Overrides
	}

	#endregion // CaptionAreaUIElement Class
}
