/*
 * Lays out the footer band of a desktop alert window and keeps its background unpainted.
 * PositionChildElements reuses or creates a button area element and sizes it from the window
 * metrics. It centers that area vertically against the left margin. Only when the window has
 * non-empty footer text does it add a footer link element in the space to the right, aligned by
 * the resolved footer text alignment. InitAppearance answers background requests with a
 * transparent color and no gradient.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
	#region FooterAreaUIElement Class

    /// <exclude />
	public class FooterAreaUIElement : DesktopAlertUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement"></param>
		public FooterAreaUIElement( UIElement parentElement ) : base( parentElement ) { }

		#endregion Constructor

		#region Base Overrides

		#region InitAppearance

		/// <summary>
		/// Initializes an AppearanceData & AppearancePropFlags from the Appearance objects back-color and backcolor2 properties stored in this element's role's alert appearance
		/// </summary>
		/// <param name="appearance">AppearanceData to be initialized with the appearance in the alert element role</param>
		/// <param name="requestedProps">The properties requested from this appearance. As each property is initialized from the element's role, that property will be cleared from the requestedProps parameter.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Acts only when BackColor is requested; the gradient style is set alongside it, and
			// clearing both flags marks them as resolved.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
			{
				appearance.BackColor = Color.Transparent;
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle );
			}
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions child elements of this element.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The previous children are held in oldElems and the field is cleared, so
			// ChildElements starts fresh while elements of a matching type are reused from
			// oldElems instead of rebuilt.
			UIElementsCollection oldElems = this.ChildElements;
			this.childElementsCollection = null;

			UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
			// With no window info there are no metrics to lay out from, so the element is left
			// with no children.
			if ( null == windowInfo )
				return;

			UltraDesktopAlert desktopAlert = this.DesktopAlert;
			Rectangle rectInsideBorder = this.RectInsideBorders;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertMetricsBase metrics = windowInfo.Metrics;
			
			Margins footerAreaMargins = metrics.FooterAreaMargins;

			AlertButtonAreaUIElement buttonsUI = UIElement.ExtractExistingElement( oldElems,
				typeof( AlertButtonAreaUIElement ), true ) as AlertButtonAreaUIElement;
			if ( null == buttonsUI )
				buttonsUI = new AlertButtonAreaUIElement( this );


			// Margins apply on every side but the right, which gives the button area its left
			// offset. The size then comes from the metrics and Y is recomputed to center it: an
			// inside rect with top 10 and height 40 and a button area of height 20 gives Y = 10 +
			// 20 - 10 = 20.
			Border3DSide bordersToDeflate = Border3DSide.All;
			bordersToDeflate &= ~Border3DSide.Right;

			Rectangle rc = rectInsideBorder;
			Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.DeflateRect( ref rc,
				footerAreaMargins, bordersToDeflate );
			rc.Size = metrics.AlertButtonAreaSize;
			rc.Y = rectInsideBorder.Top + rectInsideBorder.Height / 2 - metrics.AlertButtonAreaSize.Height / 2;
			buttonsUI.Rect = rc;
			
			this.ChildElements.Add( buttonsUI );

			string footerText = windowInfo.FooterText;
			// A null or empty footer text adds no link element.
			if ( null != footerText && footerText.Length > 0 )
			{
				LinkUIElement footerTextUI = UIElement.ExtractExistingElement( oldElems,
					typeof( LinkUIElement ), true ) as LinkUIElement;
				if ( null == footerTextUI )
					footerTextUI = new LinkUIElement( this, DesktopAlertLinkType.Footer );
				else
					footerTextUI.Initialize( DesktopAlertLinkType.Footer );

				Size footerTextSize = Size.Empty;
				// Reloads footerAreaMargins and gets the text size the metrics report for the
				// footer.
				metrics.GetFooterAreaHeight( out footerAreaMargins, out footerTextSize );

				Rectangle footerTextRect = rectInsideBorder;
				// The text region runs from the button area's right edge to the inside right edge.
				// Margins apply on every side but the left, since the buttons already sit there.
				footerTextRect.X = rc.Right;
				footerTextRect.Width = rectInsideBorder.Right - footerTextRect.X;
				bordersToDeflate = Border3DSide.All;
				bordersToDeflate &= ~Border3DSide.Left;
				Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.DeflateRect( ref footerTextRect, footerAreaMargins, bordersToDeflate );
				Rectangle rcText = footerTextRect;
				rcText.Size = footerTextSize;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
				desktopAlert.AppearanceManager.ResolveFormattedTextAppearance( DesktopAlertLinkType.Footer, ref appData, ref flags, FormattedTextUIState.Normal );
				// Places the text-sized rect inside the region using the resolved footer
				// alignment.
				Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertUtilities.AdjustRect( ref rcText, footerTextRect, appData.TextHAlign, appData.TextVAlign );

				footerTextUI.Rect = rcText;

				this.ChildElements.Add( footerTextUI );
			}
		}

		#endregion // PositionChildElements

		#endregion // Base Overrides
	}

	#endregion // FooterAreaUIElement Class
}
