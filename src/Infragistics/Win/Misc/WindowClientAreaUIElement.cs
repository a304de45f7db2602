using System;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc.UltraWinDesktopAlert;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Client Area UIElement of a UltraDesktopAlertWindow
	/// </summary>
	public class WindowClientAreaUIElement : DesktopAlertUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Create a window client area UIElement
		/// </summary>
		/// <param name="parentElement"></param>
		public WindowClientAreaUIElement(UltraDesktopAlertWindowUIElement parentElement)
			: base(parentElement)
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region BorderStyle

		/// <summary>
		/// Determines the border style of the border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Office 2007 windows draw no border on the client area. Other styles draw a solid
				// line, limited by BorderSides to the top edge.
				if (this.IsOffice2007Style)
					return UIElementBorderStyle.None;

				return UIElementBorderStyle.Solid;
			}
		}
		#endregion //BorderStyle

		#region BorderSides

		/// <summary>
		/// Determines which sides of the border are drawn. Ignored if UIElementBorderStyle is set to none.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				if (this.IsOffice2007Style)
				{
					// No border sides are drawn in the Office 2007 style.
					return default(Border3DSide);
				}

				// Only the top edge gets a line in the other styles. This separates the client
				// area from the caption above.
				return Border3DSide.Top;
			}
			set
			{
				// The setter is passed to the base class, but the getter ignores it and always
				// returns a value based on the style.
				base.BorderSides = value;
			}
		}
		#endregion //BorderSides

		#region UIRole

		/// <summary>
		/// Specifies the UIRole if any assigned to this element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UIRole role = null;

				if (this.DesktopAlert != null)
				{
					UltraDesktopAlertRole componentRole = this.DesktopAlert.ComponentRole as UltraDesktopAlertRole;

					// If the component role is not an UltraDesktopAlertRole, no role is returned,
					// and app styling does not affect this element.
					if (componentRole != null)
						role = componentRole.GetRole(UltraDesktopAlertRoleInfo.ToInteger(UltraDesktopAlertApplicationStylingRole.DesktopAlertControlArea));
				}

				return role;
			}
		}
		#endregion //UIRole

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance for this element.
		/// </summary>
		/// <param name="appearance">AppearanceData</param>
		/// <param name="requestedProps">AppearancePropFlags</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With no alert attached, the appearance is left as the caller passed it in.
			if ( this.DesktopAlert != null )
				this.DesktopAlert.AppearanceManager.ResolveWindowAppearance(DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.ClientArea, ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance

		#region PositionChildElementsOffice2007

		/// <summary>
		/// Positions the child elements of this element.
		/// </summary>
		protected override void PositionChildElementsOffice2007(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
		{
			Rectangle rectInsideBorders = this.RectInsideBorders;

			// Position each area of the window client area.
			Rectangle rectRemaining = rectInsideBorders;
			Office2007Metrics metrics = windowInfo.Metrics as Office2007Metrics;

			UltraDesktopAlert alert = this.DesktopAlert;

			Rectangle rectImageArea			= Rectangle.Empty;
			Rectangle rectCaptionArea		= Rectangle.Empty;
			Rectangle rectButtonBoxArea		= Rectangle.Empty;
			Rectangle rectMainTextArea		= Rectangle.Empty;

			Size		szButtonBoxArea		= metrics.ButtonBoxAreaSize;
			bool		usingCaption		= windowInfo.Caption != null && windowInfo.Caption.Length > 0;
			bool		usingText			= windowInfo.Text != null && windowInfo.Text.Length > 0;
			int			footerHeight		= metrics.FooterAreaHeight;
			Size		szMainTextArea		= metrics.TextAreaSize;
			Size		szCaptionArea		= metrics.CaptionAreaSize;
			//
			// FIRST: Define overall position of Image
			//
			
			Size resolvedImageSizeFromWindowInfo = alert.ImageSizeResolved;

			if (!resolvedImageSizeFromWindowInfo.IsEmpty)
			{
				// CREATE THE IMAGE ELEMENT IF NOT EXISTS
				//
				MainImageAreaUIElement mainImageAreaUIElement = null;
				mainImageAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(MainImageAreaUIElement), true) as MainImageAreaUIElement;
				if (mainImageAreaUIElement == null)
				{
					mainImageAreaUIElement = new MainImageAreaUIElement(this);
				}
				// CREATE THE IMAGE ELEMENT IF NOT EXISTS

				Size szImageAreaSize = metrics.ImageAreaSize;
				// Keep the image relative height
				rectImageArea = rectRemaining;
				// The image keeps the metric size and is anchored at the inner top-left, whatever
				// the window height.
				rectImageArea.Size = szImageAreaSize;
				mainImageAreaUIElement.Rect = rectImageArea;

				this.ChildElements.Add(mainImageAreaUIElement);

				// 
				// Adjust the remaining area rect (after image area reserved )
				//
				rectRemaining.X = rectImageArea.Right;
				// The caption and buttons are placed to the right of the image. The text is offset
				// by the image width separately further down.
				rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
			}


			/////
			//
			// Single area rect is just assigned to the actual text are to be used
			//
			int resolvedTitleHeight = 0;

			int totalContentHeightForSingleArea = footerHeight + 
													szCaptionArea.Height + 
													szMainTextArea.Height;


			// This path is taken only when the full preferred footer, caption and text heights all
			// fit one below another. Otherwise the split layout shrinks the caption and text to
			// measured content.
			if ( rectRemaining.Height >= totalContentHeightForSingleArea )
			{
				#region Single Content Layout

				// Now that we know there are no additional twists
				//
				if ( usingCaption )
				{
					// Reserve caption slot
					//
					CaptionAreaUIElement captionAreaUIElement = null;
					captionAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(CaptionAreaUIElement), true) as CaptionAreaUIElement;
					if (captionAreaUIElement == null)
					{
						captionAreaUIElement = new CaptionAreaUIElement(this);
					}

					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Caption Area UI Element
					Size size = metrics.CaptionAreaSize;
					rectCaptionArea = rectRemaining;
					rectCaptionArea.Size = size;

					// The width of the close-button box is removed before the caption is aligned,
					// so a right-aligned caption stops at the buttons instead of running under
					// them.
					rectRemaining.Width -= szButtonBoxArea.Width;

					Rectangle rectAreaToAlignCaption = rectRemaining;
					// The caption is aligned within a band as tall as the taller of the caption
					// and the button box. This way a vertically centred caption lines up with the
					// buttons.
					rectAreaToAlignCaption.Height = Math.Max(size.Height, szButtonBoxArea.Height);

					// Size caption to prefered content or to prefered size in metrics, and align within button area height
					DesktopAlertUtilities.AdjustRect(ref rectCaptionArea, rectAreaToAlignCaption, aData.TextHAlign, aData.TextVAlign);

					captionAreaUIElement.Rect = rectCaptionArea;	

					this.ChildElements.Add(captionAreaUIElement);

					// Adjust remaining region
					rectRemaining.X = rectCaptionArea.Right;
					rectRemaining.Width = rectRemaining.Width - rectCaptionArea.Width;
				}
				//
				// BUTTON AREA SIZING
				//
				if ( !szButtonBoxArea.IsEmpty )
				{
					// Reserve Button box Area
					//

					// CREATE THE ELEMENT IF NOT EXISTS
					//
					ButtonBoxAreaUIElement buttonBoxAreaUIElement = null;
					buttonBoxAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(ButtonBoxAreaUIElement), true) as ButtonBoxAreaUIElement;
					if (buttonBoxAreaUIElement == null)
					{
						buttonBoxAreaUIElement = new ButtonBoxAreaUIElement(this) ;				
					}

					rectButtonBoxArea = rectRemaining;
					// Analog to Title alignment
					rectButtonBoxArea.X = rectInsideBorders.Right - szButtonBoxArea.Width;
					rectButtonBoxArea.Size = szButtonBoxArea;
					buttonBoxAreaUIElement.Rect = rectButtonBoxArea;

					this.ChildElements.Add(buttonBoxAreaUIElement);
				}

				// Now that we have allocated the proper areas for the IMAGE Fixed Header Area and CAPTION area -
				// we can then
				// Size and align the Main Text Area into the remaining rect
				// and leave what remains for other rects - like Footer etc
				//
				rectRemaining = rectInsideBorders;
				
				if (usingText)
				{
					rectRemaining.X += rectImageArea.Width;
					rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
					

					// I fthis was in Left or Right position (In order to extend verticalyl)
					resolvedTitleHeight = Math.Max(rectCaptionArea.Height, rectButtonBoxArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
					rectRemaining.Height = rectRemaining.Height - resolvedTitleHeight;

				}
				else
				{
					resolvedTitleHeight = 0;

					// Take the largest area estimated from left area or button box area; and summarize texarea
					resolvedTitleHeight = Math.Max(rectImageArea.Height, rectCaptionArea.Height);
					resolvedTitleHeight = Math.Max(resolvedTitleHeight, rectButtonBoxArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
				}
				

				// MAIN CONTENT AREA
				//
				if (usingText)
				{
					// CREATE THE ELEMENT IF NOT EXISTS
					//
					TextAreaUIElement mainTextUIElement = null;
					mainTextUIElement = UIElement.ExtractExistingElement(oldElements, typeof(TextAreaUIElement), true) as TextAreaUIElement;
					if (mainTextUIElement == null)
					{
						mainTextUIElement = new TextAreaUIElement(this);				
					}
					// CREATE THE ELEMENT IF NOT EXISTS

					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Main Text Area UI Element
					Size size = metrics.TextAreaSize;
					rectMainTextArea = rectRemaining;
					rectMainTextArea.Size = size;

					// Size main text to prefered content or to prefered size in metrics, and align within in-between area height
					// And also discount resolve footer heigth in the remaining area
					Rectangle rectMainTextAreaAdjusted = rectRemaining;
					// The footer height is subtracted from the alignment bounds, so bottom-aligned
					// text sits above the footer instead of behind it.
					rectMainTextAreaAdjusted.Height -= footerHeight;
					DesktopAlertUtilities.AdjustRect(ref rectMainTextArea, rectMainTextAreaAdjusted, aData.TextHAlign, aData.TextVAlign);


					mainTextUIElement.Rect = rectMainTextArea;	

					this.ChildElements.Add(mainTextUIElement);

					// Adjust remaining region
					rectRemaining = rectInsideBorders;

					//ResolveHeight
					resolvedTitleHeight = 0;
					resolvedTitleHeight = Math.Max(rectImageArea.Height, rectButtonBoxArea.Height);
					// The space used is the larger of the image or button height and the caption
					// plus text stacked together. For example, an image of 48 against caption 20
					// plus text 40 gives 60.
					resolvedTitleHeight = Math.Max(resolvedTitleHeight, rectMainTextArea.Height + rectCaptionArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
				}
				// MAIN CONTENT AREA
				//

				#region Footer Area

				// Footer is placed at the bottom with its fixed height
				//
				if ( footerHeight > 0 )
				{
					rectRemaining = rectInsideBorders;
					
					// In the single layout the footer always sits at the bottom with its preferred
					// height, whatever the heights above it are.
					rectRemaining.Y = (rectInsideBorders.Bottom) - footerHeight;
					rectRemaining.Height = footerHeight;

					
					// Reserve footer
					//
					FooterAreaUIElement footerAreaUIElement = null;
					footerAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(FooterAreaUIElement), true) as FooterAreaUIElement;
					if (footerAreaUIElement == null)
					{
						footerAreaUIElement = new FooterAreaUIElement(this);
					}

					footerAreaUIElement.Rect = rectRemaining;

					this.ChildElements.Add(footerAreaUIElement);	
				}

				#endregion // Footer Area

				#endregion // Single Content Layout
			}
			else
			{
				//
				// SPLIT AREAS
				//
				#region Split Content Layout

				//
				//				POSSIBLE PERMUTATIONS 
				//				A)		IMAGE + TITLE + TEXT + BOX + FOOTER 
				//				B)		IMAGE + TITLE		+ BOX + FOOTER 
				//				C)		IMAGE		  + TEXT + BOX + FOOTER
				//				D)		IMAGE		  + TEXT + FOOTER
				//				E)		IMAGE + TITLE		+	   FOOTER
				//				
				resolvedTitleHeight = 0;

				// RESERVE CAPTION HEAD -> SIZE AND POSITION BASED ON METRICS FIRST - IF NECESSARY AFTER THAT OTHER AREAS
				//
				if ( usingCaption ) // This CAPTION - Text PERMUTATION - Assume Title - THIS IS NEEDED TO CALCUALTE THE HEIGHT FOR FOTTER
				{
					// CREATE THE ELEMENT IF NOT EXISTS
					//
					CaptionAreaUIElement captionAreaUIElement = null;
					captionAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(CaptionAreaUIElement), true) as CaptionAreaUIElement;
					if (captionAreaUIElement == null)
					{
						captionAreaUIElement = new CaptionAreaUIElement(this);				
					}
					// CREATE THE ELEMENT IF NOT EXISTS
				
					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Caption Area UI Element
					Size size = metrics.CaptionAreaSize;

					// In this layout the button width is removed before the caption rect is
					// copied, so the caption starts narrowed. In the single layout the copy is
					// taken first.
					rectRemaining.Width -= szButtonBoxArea.Width;
					rectCaptionArea = rectRemaining;

					AppearanceData captionAppearanceData = new AppearanceData();
					AppearancePropFlags captionFlags = DesktopAlertMetricsBase.LinkMeasurementAppearanceProperties;
					// The caption appearance resolved here is stored in captionAppearanceData and
					// is used to measure the caption.
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, ref captionAppearanceData, ref captionFlags, FormattedTextUIState.Normal, true, true, true);

					// Measure to see if there is enough wording to fit more
					//
					Size szCaption = DesktopAlertMetricsBase.GetLinkSize(usingCaption ? windowInfo.Caption : "", windowInfo.DesktopAlertWindow, ref captionAppearanceData, 0);

					// This is the height left for the caption after the preferred text and footer
					// heights. For example, 120 - 60 - 30 = 30.
					int freeRemainingHeight = rectRemaining.Height - szMainTextArea.Height - footerHeight;

					if (freeRemainingHeight > 0)
					{
						// The caption gets at most its preferred height, but it is not cut below
						// its measured text height plus its top and bottom margins.
						size.Height = Math.Min(freeRemainingHeight, szCaptionArea.Height);
						if ( size.Height < szCaption.Height )
						{
							Margins captionAreaMargins = metrics.CaptionAreaMargins;
							size.Height = szCaption.Height + captionAreaMargins.Top + captionAreaMargins.Bottom;
						}
					}
					else
					{
						Margins captionAreaMargins = metrics.CaptionAreaMargins;
						// When there is no spare height at all, the caption is sized to its
						// measured text plus margins, even if that overlaps the text area.
						size.Height = szCaption.Height + captionAreaMargins.Top + captionAreaMargins.Bottom;
					}

					rectCaptionArea.Size = size;

					// Analog to Title Alignment
					//
					Rectangle rectAreaToAlignCaption = rectRemaining;
					rectAreaToAlignCaption.Height = Math.Max(size.Height, szButtonBoxArea.Height);

					DesktopAlertUtilities.AdjustRect(ref rectCaptionArea, rectAreaToAlignCaption, aData.TextHAlign, aData.TextVAlign);

					captionAreaUIElement.Rect = rectCaptionArea;	

					this.ChildElements.Add(captionAreaUIElement);

					// Adjust remaining region
					rectRemaining.X = rectCaptionArea.Right;
					rectRemaining.Width = rectRemaining.Width - rectCaptionArea.Width;

				}
				//
				// BUTTON AREA SIZING
				//
				if ( !szButtonBoxArea.IsEmpty )
				{
					// Reserve Button box Area
					//

					// CREATE THE ELEMENT IF NOT EXISTS
					//
					ButtonBoxAreaUIElement buttonBoxAreaUIElement = null;
					buttonBoxAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(ButtonBoxAreaUIElement), true) as ButtonBoxAreaUIElement;
					if (buttonBoxAreaUIElement == null)
					{
						buttonBoxAreaUIElement = new ButtonBoxAreaUIElement(this) ;				
					}
					// CREATE THE ELEMENT IF NOT EXISTS

					rectButtonBoxArea = rectRemaining;
					// Analog to Title alignment
					rectButtonBoxArea.X = rectInsideBorders.Right - szButtonBoxArea.Width;
					rectButtonBoxArea.Size = szButtonBoxArea;
					buttonBoxAreaUIElement.Rect = rectButtonBoxArea;

					this.ChildElements.Add(buttonBoxAreaUIElement);
				}

				// Now that we have allocated the proper areas for the IMAGE Fixed Header Area and CAPTION area -
				// we can then
				// Size and align the Main Text Area into the remaining rect
				// and leave what remains for other rects - like Footer etc
				//
				rectRemaining = rectInsideBorders;
				
				if (usingText) // This CAPTION or CAPTION - Text PERMUTATION (WITH AND WITHOUT IMAGE)
				{
					rectRemaining.X += rectImageArea.Width;
					rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
					

					// I fthis was in Left or Right position (In order to extend verticalyl)
					resolvedTitleHeight = Math.Max(rectCaptionArea.Height, rectButtonBoxArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
					rectRemaining.Height = rectRemaining.Height - resolvedTitleHeight;

				}
				else  // This Other permutations? Image Only ( IMAGE + HEADER + BOX + IMAGE ) or Image + Box ( IMAGE + BOX + IMAGE )
				{
					resolvedTitleHeight = 0;

					// Take the largest area estimated from left area or button box area; and summarize texarea
					resolvedTitleHeight = Math.Max(rectImageArea.Height, rectCaptionArea.Height);
					resolvedTitleHeight = Math.Max(resolvedTitleHeight, rectButtonBoxArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
				}
				

				// MAIN CONTENT AREA
				//
				if (usingText) // This CAPTION + TEXT or CAPTION - Text PERMUTATION (WITH AND WITHOUT IMAGE)
				{
					// CREATE THE ELEMENT IF NOT EXISTS
					//
					TextAreaUIElement mainTextUIElement = null;
					mainTextUIElement = UIElement.ExtractExistingElement(oldElements, typeof(TextAreaUIElement), true) as TextAreaUIElement;
					if (mainTextUIElement == null)
					{
						mainTextUIElement = new TextAreaUIElement(this);				
					}
					// CREATE THE ELEMENT IF NOT EXISTS

					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Main Text Area UI Element
					Size size = metrics.TextAreaSize;
					rectMainTextArea = rectRemaining;
					rectMainTextArea.Size = size;

					// Size main text to prefered content or to prefered size in metrics, and align within in-between area height
					// And also discount resolve footer heigth in the remaining area
					Rectangle rectMainTextAreaAdjusted = rectRemaining;

					Size alertFixedSize = this.WindowInfo.DesktopAlertPropertyCache.FixedSizeResolved;

					// This shrink applies only when the alert has a fixed height and the preferred
					// text does not fit above the preferred footer. An auto-sized alert keeps the
					// simple footer subtraction.
					if (alertFixedSize.Height > 0 && size.Height > rectRemaining.Height-footerHeight) // Adjust for Footer
					{
						// In case that desktop alerts has buttons - or there are buttons in any of the layers - we want to measure the footer
						bool hasActionButtons = windowInfo.VisibleAlertButtons.Count > 0 || metrics.FooterAreaHeight > 0;
						if ( hasActionButtons)
						{
							AppearanceData footerAppearanceData = new AppearanceData();
							AppearancePropFlags footerAppearanceFlags = DesktopAlertMetricsBase.LinkMeasurementAppearanceProperties;
							alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Footer, ref footerAppearanceData, ref footerAppearanceFlags, FormattedTextUIState.Normal, true, true, true);

							// Measure to see if there is enough wording to fit more
							//
							Size szFooter = DesktopAlertMetricsBase.GetLinkSize(windowInfo.FooterText, windowInfo.UltraDesktopAlertWindow, ref footerAppearanceData, 0);

							// The measured footer text plus its margins is reserved instead of the
							// metric footer height. This can be smaller, which leaves more room
							// for the text.
							rectMainTextAreaAdjusted.Height -= (szFooter.Height + metrics.FooterAreaMargins.Bottom + metrics.FooterAreaMargins.Top);
							// If what is left for the text is shorter than one footer line, the
							// text bounds are collapsed to zero height. The text element is then
							// not added.
							if (rectMainTextAreaAdjusted.Height < szFooter.Height)  // the remaining space for maintext is not enought to accomodate all
								rectMainTextAreaAdjusted.Height = 0;
						}
						else
						{
							// if there is no footers just make sure we draw 
							rectMainTextArea.Height = rectRemaining.Height;
						}
					}
					else
					{
						rectMainTextAreaAdjusted.Height -= footerHeight;
					}

					DesktopAlertUtilities.AdjustRect(ref rectMainTextArea, rectMainTextAreaAdjusted, aData.TextHAlign, aData.TextVAlign);

					mainTextUIElement.Rect = rectMainTextArea;


					// A text element with zero height is left out of the children, so nothing is
					// hit-tested or drawn for it.
					if (rectMainTextArea.Height > 0)
					{
						this.ChildElements.Add(mainTextUIElement);
					}

					// Adjust remaining region
					rectRemaining = rectInsideBorders;

					//ResolveHeight
					resolvedTitleHeight = 0;
					resolvedTitleHeight = Math.Max(rectImageArea.Height, rectButtonBoxArea.Height);
					resolvedTitleHeight = Math.Max(resolvedTitleHeight, rectMainTextArea.Height + rectCaptionArea.Height);

					rectRemaining.Y += resolvedTitleHeight;
				}
				// MAIN CONTENT AREA
				//



				#region Adjust rect Region for Footer

				if (footerHeight > 0)  // This CAPTION & Main TEXT  and  CAPTION & Main TEXT 
				{
					rectRemaining = rectInsideBorders;

					Size alertFixedSize = this.WindowInfo.DesktopAlertPropertyCache.FixedSizeResolved;

					if ( alertFixedSize.Height > 0 )
					{
						// Resolve Y coordinate by caption or text
						int y;

						// With a fixed height, the footer follows directly after the last content
						// area: text first, then caption, then the inner top.
						if (usingText)
							y = rectMainTextArea.Bottom;
						else if (usingCaption)
							y = rectCaptionArea.Bottom;
						else
							y = rectInsideBorders.Top;

						rectRemaining.Y = y;

						// The footer takes the inner height minus the caption and text heights. It
						// is widened past the image only when the image does not reach below the
						// footer's top.
						rectRemaining.Height = (rectInsideBorders.Height - (usingCaption ? rectCaptionArea.Height : 0) - (usingText ? rectMainTextArea.Height : 0) );

						// The footer is moved to the right of the image only if the image would
						// overlap it. A short image lets the footer span the full width.
						if (rectImageArea.Bottom > rectRemaining.Y)
						{
							rectRemaining.X = rectImageArea.Right;
							rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
						}
					}
					else
					{
						// Without a fixed height, the footer is docked to the bottom at its
						// preferred height, as in the single layout.
						rectRemaining.Y = (rectInsideBorders.Bottom) - footerHeight;
						rectRemaining.Height = footerHeight;
					}

					FooterAreaUIElement footerAreaUIElement = null;
					footerAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(FooterAreaUIElement), true) as FooterAreaUIElement;
					if (footerAreaUIElement == null)
					{
						footerAreaUIElement = new FooterAreaUIElement(this);
					}

					footerAreaUIElement.Rect = rectRemaining;

					this.ChildElements.Add(footerAreaUIElement);	
				}
				#endregion // Adjust rect Region for Footer

				#endregion // Split Content Layout
			}
		}
		#endregion //PositionChildElementsOffice2007

		#region PositionChildElementsWindowsLiveMessenger

		/// <summary>
		/// PositionChildElementsWindowsLiveMessenger.
		/// </summary>
		protected override void PositionChildElementsWindowsLiveMessenger(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
		{
			Rectangle rectInsideBorders = this.RectInsideBorders;

			// Position each area of the window client area.
			Rectangle rectRemaining = rectInsideBorders;
			WindowsLiveMessengerMetrics metrics = windowInfo.Metrics as WindowsLiveMessengerMetrics;

			UltraDesktopAlert alert = this.DesktopAlert;
			
			int resolvedTitleHeight			= 0;
			Rectangle rectImageArea			= Rectangle.Empty;
			Rectangle rectMainTextArea		= Rectangle.Empty;
			Rectangle rectFooter			= Rectangle.Empty;

			bool		usingText			= windowInfo.Text != null && windowInfo.Text.Length > 0;
			int			footerHeight		= metrics.FooterAreaHeight;
			Size		szMainTextArea		= metrics.TextAreaSize;

			if ( alert.AppearanceManager.ShouldDrawSplitClientArea )
			{
				WindowLiveMessengerClientAreaBackgroundUIElement upperBackgroundArea = null;
				WindowLiveMessengerClientAreaBackgroundUIElement lowerBackgroundArea = null;

				upperBackgroundArea = UIElement.ExtractExistingElement(oldElements, typeof(WindowLiveMessengerClientAreaBackgroundUIElement), true) as WindowLiveMessengerClientAreaBackgroundUIElement;
				// Each extraction removes the element it returns from oldElements. That is why the
				// second call finds the second background element from the last pass, if there was
				// one.
				lowerBackgroundArea = UIElement.ExtractExistingElement(oldElements, typeof(WindowLiveMessengerClientAreaBackgroundUIElement), true) as WindowLiveMessengerClientAreaBackgroundUIElement;

				if (upperBackgroundArea == null)
				{
					upperBackgroundArea = new WindowLiveMessengerClientAreaBackgroundUIElement(this, true);
				}
				else
				{
					// A reused element may have been the lower half last time, so its top/bottom
					// role is set again rather than assumed.
					upperBackgroundArea.Initialize(true);
				}

				if (lowerBackgroundArea == null)
				{
					lowerBackgroundArea = new WindowLiveMessengerClientAreaBackgroundUIElement(this, false);
				}
				else
				{
					lowerBackgroundArea.Initialize(false);
				}


				Rectangle rectUpper = rectInsideBorders;
				// Integer division gives any odd pixel to the lower half. For example, a height of
				// 101 makes the upper half 50 and the lower half 51, and the lower rect ends
				// exactly at the bottom of the area.
				rectUpper.Height = rectInsideBorders.Height / 2;
				upperBackgroundArea.Rect = rectUpper;

				Rectangle rectLower = rectInsideBorders;
				rectLower.Y = rectUpper.Bottom;
				rectLower.Height = rectInsideBorders.Bottom - rectUpper.Bottom;
				lowerBackgroundArea.Rect = rectLower;


				this.ChildElements.Add(upperBackgroundArea);
				this.ChildElements.Add(lowerBackgroundArea);
			}


			Size resolvedImageSizeFromWindowInfo = alert.ImageSizeResolved;

			if (!resolvedImageSizeFromWindowInfo.IsEmpty)
			{
				// CREATE THE IMAGE ELEMENT IF NOT EXISTS
				//
				MainImageAreaUIElement mainImageAreaUIElement = null;
				mainImageAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(MainImageAreaUIElement), true) as MainImageAreaUIElement;
				if (mainImageAreaUIElement == null)
				{
					mainImageAreaUIElement = new MainImageAreaUIElement(this);
				}
				// CREATE THE IMAGE ELEMENT IF NOT EXISTS

				Size szImageAreaSize = metrics.ImageAreaSize;
				// Keep the image relative height
				rectImageArea = rectRemaining;
				rectImageArea.Size = szImageAreaSize;
				mainImageAreaUIElement.Rect = rectImageArea;

				this.ChildElements.Add(mainImageAreaUIElement);
			}

			// Now reserve text area and footer area, with the footer area being enlarged if there isn't enough text
			int availableHeight = metrics.TextAreaSize.Height + metrics.FooterAreaHeight;
			if (rectRemaining.Height >= availableHeight)
			{
				// position the text area at the upper left, as usual
				rectRemaining.X = rectImageArea.Right;
				rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;

				#region Main Text Area

				if (usingText)
				{
					// CREATE THE ELEMENT IF NOT EXISTS
					//
					TextAreaUIElement mainTextUIElement = null;
					mainTextUIElement = UIElement.ExtractExistingElement(oldElements, typeof(TextAreaUIElement), true) as TextAreaUIElement;
					if (mainTextUIElement == null)
					{
						mainTextUIElement = new TextAreaUIElement(this);				
					}
					// CREATE THE ELEMENT IF NOT EXISTS

					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Main Text Area UI Element
					Size size = metrics.TextAreaSize;
					rectMainTextArea = rectRemaining;
					rectMainTextArea.Size = size;

					// Size main text to prefered content or to prefered size in metrics, and align within in-between area height
					// And also discount resolve footer heigth in the remaining area
					Rectangle rectMainTextAreaAdjusted = rectRemaining;
					
					// bounding rect now the whole content area
					rectMainTextAreaAdjusted.Height -= footerHeight;

					// Prevent text from extending into the footer area, if the footer had been ennlarged to deal with text that was too tall
					rectMainTextArea.Width = Math.Min(rectMainTextArea.Width, rectMainTextAreaAdjusted.Width);

					DesktopAlertUtilities.AdjustRect(ref rectMainTextArea, rectMainTextAreaAdjusted, aData.TextHAlign, aData.TextVAlign);


					mainTextUIElement.Rect = rectMainTextArea;


					this.ChildElements.Add(mainTextUIElement);
				}
				#endregion //Main Text Area

				#region Footer Area

				resolvedTitleHeight = 0;
				// The layout below starts under the taller of the text and the image. The footer
				// itself is still docked to the bottom on its own.
				resolvedTitleHeight = Math.Max(rectMainTextArea.Height , rectImageArea.Height);

				// Adjust remaining rectangle
				rectRemaining = rectInsideBorders;
				rectRemaining.Height = rectRemaining.Height - resolvedTitleHeight;
				rectRemaining.Y += resolvedTitleHeight;
				if (footerHeight > 0)
				{
					rectFooter = rectInsideBorders;

					rectFooter.Y = (rectInsideBorders.Bottom) - footerHeight;
					rectFooter.Height = footerHeight;

					FooterAreaUIElement footerAreaUIElement = null;
					footerAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(FooterAreaUIElement), true) as FooterAreaUIElement;
					if (footerAreaUIElement == null)
					{
						footerAreaUIElement = new FooterAreaUIElement(this);
					}

					footerAreaUIElement.Rect = rectFooter;

					this.ChildElements.Add(footerAreaUIElement);	
				}

				#endregion //Footer Area
			}
			else
			{
				// the client area isn't tall enough to accommodate the preferred height of the footer area (ignoring text).  
				//
				// We can't really make the whole window any taller because an explicit size might have been set, so
				// instead, we lay out the text area at the top, and the constrain the footer area to not exceed it.
				// Any text that's clipped out of the text area will appear in the footer area

				#region Too small window layout
	
				// compute the desired height of the footer area                

				int desiredFooterHeight = footerHeight;

				// Resolve HA and VA Alignment for this area
				AppearanceData footerAppearanceData = new AppearanceData();
				AppearancePropFlags footerAppearanceFlags = DesktopAlertMetricsBase.LinkMeasurementAppearanceProperties;
				alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Footer, ref footerAppearanceData, ref footerAppearanceFlags, FormattedTextUIState.Normal, true, true, true);

				// Measure to see if there is enough wording to fit more
				//
				Size szFooter = DesktopAlertMetricsBase.GetLinkSize(windowInfo.FooterText, windowInfo.UltraDesktopAlertWindow, ref footerAppearanceData, 0);

				Margins footerMargins = metrics.FooterAreaMargins;

				// The footer wants its measured text height plus the vertical margins, not the
				// metric height. The metric height is replaced here.
				szFooter.Height = szFooter.Height + footerMargins.Height;

				desiredFooterHeight = szFooter.Height;
				
				// now position the text area and footer area to fit in the remaining space
				if (usingText)
				{
					rectRemaining.X = rectImageArea.Right;
					rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
					#region Main Text Area

					// CREATE THE ELEMENT IF NOT EXISTS
					//
					TextAreaUIElement mainTextUIElement = null;
					mainTextUIElement = UIElement.ExtractExistingElement(oldElements, typeof(TextAreaUIElement), true) as TextAreaUIElement;
					if (mainTextUIElement == null)
					{
						mainTextUIElement = new TextAreaUIElement(this);				
					}
					// CREATE THE ELEMENT IF NOT EXISTS

					// Resolve HA and VA Alignment for this area
					AppearanceData aData		= new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					alert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref aData, ref flags, FormattedTextUIState.Normal);

					// Assign Rect to Main Text Area UI Element
					Size size = metrics.TextAreaSize;
					rectMainTextArea = rectRemaining;
					rectMainTextArea.Size = size;

					// Size main text to prefered content or to prefered size in metrics, and align within in-between area height
					// And also discount resolve footer heigth in the remaining area
					
					// Size text area for the forced situation of not having enought space
					int desiredTextAreaHeight = rectInsideBorders.Height - size.Height;

					if ( desiredTextAreaHeight <= desiredFooterHeight )
					{
						// When the leftover does not exceed the desired footer height, the text
						// gives up the desired footer height and the footer takes that height.
						rectMainTextArea.Height = rectMainTextArea.Height - desiredFooterHeight;
						footerHeight = desiredFooterHeight;
					}
					else
					{
						// Otherwise the footer is capped so that it does not exceed the inner
						// height left under the text.
						footerHeight = Math.Min(rectInsideBorders.Height - rectMainTextArea.Height, footerHeight);
					}

					Rectangle rectMainTextAreaAdjusted = rectRemaining;
					// bounding rect now the whole content area
					rectMainTextAreaAdjusted.Height -= footerHeight;

					// Prevent text from extending into the footer area, if the footer had been ennlarged to deal with text that was too tall
					rectMainTextArea.Width = Math.Min(rectMainTextArea.Width, rectMainTextAreaAdjusted.Width);

					DesktopAlertUtilities.AdjustRect(ref rectMainTextArea, rectMainTextAreaAdjusted, aData.TextHAlign, aData.TextVAlign);


					mainTextUIElement.Rect = rectMainTextArea;
				
					if (rectMainTextArea.Height > 0)
					{
						this.ChildElements.Add(mainTextUIElement);
					}
			
					#endregion //Main Text Area

				}

				#region Footer Area

				// Adjust remaining rectangle
				rectRemaining = rectInsideBorders;
				
				// We need to adjust dimension
				if (rectRemaining.Height < 0 )  // There is nothing left to do but no footer
					footerHeight = 0;

				// The footer is never taller than the inner area. A footer taller than the space
				// above it is not clipped further here.
				if (rectRemaining.Height < desiredFooterHeight)
					footerHeight = rectRemaining.Height;

				// The footer starts beside the image only if the image extends below the text.
				// When there is no text, rectMainTextArea is empty, so the footer starts at Y 0.
				if (rectImageArea.Bottom > rectMainTextArea.Bottom)
				{
					rectRemaining.X = rectImageArea.Right;
					rectRemaining.Width = rectRemaining.Width - rectImageArea.Width;
				}

				rectRemaining.Height = footerHeight;
				rectRemaining.Y = rectMainTextArea.Bottom;

				if (footerHeight > 0)
				{
					rectFooter = rectRemaining;

					FooterAreaUIElement footerAreaUIElement = null;
					footerAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(FooterAreaUIElement), true) as FooterAreaUIElement;
					if (footerAreaUIElement == null)
					{
						footerAreaUIElement = new FooterAreaUIElement(this);
					}

					footerAreaUIElement.Rect = rectFooter;

					this.ChildElements.Add(footerAreaUIElement);
				}

				#endregion //Footer Area

				#endregion //Too small window layout
			}
		}
		#endregion //PositionChildElementsWindowsLiveMessenger

		#region DrawBackColor

		/// <summary>
		/// DrawBackColor.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			UltraDesktopAlert alert = this.DesktopAlert;

			// We want to draw the background two colors otherwise
			//
			if ( !alert.AppearanceManager.ShouldDrawSplitClientArea)
			{
				// When the split background is on, the two background child elements paint the
				// whole client area. Painting the base back color as well would draw under them
				// for no purpose.
				base.DrawBackColor(ref drawParams);
			}
		}

		#endregion //DrawBackColor 

		#endregion // Base Class Overrides

	}

	/// <summary>
	/// WindowLiveMessengerClientAreaBackgroundUIElement.
	/// </summary>
	public class WindowLiveMessengerClientAreaBackgroundUIElement : DesktopAlertUIElementBase
	{
		#region Private Variables

		private bool top;

		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// WindowLiveMessengerClientAreaBackgroundUIElement.
		/// </summary>
		/// <param name="parentElement"></param>
		public WindowLiveMessengerClientAreaBackgroundUIElement(WindowClientAreaUIElement parentElement, bool top)
			: base(parentElement)
		{
			this.Initialize(top);
		}
		
		#endregion //Constructor

		#region Methods

		#region Public

		public void Initialize(bool top)
		{
			this.top = top;
		}

		#endregion //Public

		#endregion //Methods

		#region Properties

		#region Public

		#region IsTop
		public bool IsTop
		{
			get
			{
				return this.top;
			}
		}
		#endregion //IsTop

		#region IsBottom
		public bool IsBottom
		{
			get
			{
				return !this.IsTop;
			}
		}
		#endregion //IsBottom

		#endregion //Public

		#endregion //Properties

		#region Base Class Overrides

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			UltraDesktopAlert alert = this.DesktopAlert;

			if (alert != null)
			{
				// Only the back colors are resolved here. Gradient style is set below according to
				// the half, so the bottom half never inherits a gradient from the window
				// appearance.
				requestedProps = requestedProps & (AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2);

				alert.AppearanceManager.ResolveWindowAppearance(DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.ClientArea, ref appearance, ref requestedProps);

				// Only the upper half is drawn with a vertical bump gradient. The lower half is a
				// flat fill, which gives the two-tone look.
				if (this.IsTop)
				{
					appearance.BackGradientStyle = GradientStyle.VerticalBump;
				}
				else
				{
					// Suppres gradient in any other case.
					appearance.BackGradientStyle = GradientStyle.None;
				}
			}
		}

		/// <summary>
		/// DrawImageBackground.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground(ref  UIElementDrawParams drawParams)
		{}

		#endregion //Base Class Overrides

	}

	/// <summary>
	/// DesktopAlertUIElementBase.
	/// </summary>
	public abstract class DesktopAlertUIElementBase : UIElement
	{
		#region Constructor

		/// <summary>
		/// DesktopAlertUIElementBase.
		/// </summary>
		/// <param name="parentElement"></param>
		public DesktopAlertUIElementBase(UIElement parentElement)
			: base(parentElement)
		{		}

		#endregion Constructor

		#region Properties

		#region Private and Internal

		#region DesktopAlertControl
		internal UltraDesktopAlertWindow DesktopAlertControl
		{
			get
			{
				return this.Control as UltraDesktopAlertWindow;
			}
		}
		#endregion //DesktopAlertControl

		#region DesktopAlert

		/// <summary>
		/// DesktopAlert.
		/// </summary>
		public UltraDesktopAlert DesktopAlert
		{
			get
			{
				UltraDesktopAlertWindow alert = this.DesktopAlertControl;
				return alert == null ? null : alert.DesktopAlert;
			}
		}
		#endregion //DesktopAlert

		#region DesktopAlertPropertyCache

		internal Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertResolvedPropertyCache DesktopAlertPropertyCache
		{
			get
			{
				UltraDesktopAlertWindowInfo info = this.WindowInfo;

				return info == null ? null : info.DesktopAlertPropertyCache;
			}
		}
		#endregion //DesktopAlertPropertyCache

		#region IsOffice2007Style

		internal bool IsOffice2007Style
		{
			get
			{
				UltraDesktopAlertResolvedPropertyCache cache = this.DesktopAlertPropertyCache;

				// If there is no cached property set, such as when the element is not yet attached
				// to a window, the layout falls back to the Office 2007 style.
				if (cache == null)
					return true;

				return cache.IsOffice2007Style;
			}
		}
		#endregion //IsOffice2007Style 

		#region WindowInfo

		/// <summary>
		/// WindowInfo.
		/// </summary>
		public UltraDesktopAlertWindowInfo WindowInfo
		{
			get
			{
				UltraDesktopAlertWindow alert = this.DesktopAlertControl;
				return alert == null ? null : alert.WindowInfo;
			}
		}
		#endregion //WindowInfo

		#endregion //Private and Internal

		#endregion //Properties

		#region Base Class Overrides

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// In all cases we need the old elements at this point
			//
			UIElementsCollection oldElements = this.ChildElements;
			// The current children are kept in oldElements and the collection is cleared, so each
			// layout pass rebuilds the child list and reuses matching elements from oldElements
			// instead of allocating new ones.
			this.childElementsCollection = null;

			UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
			// Without window info nothing can be measured. The element is left with no children,
			// and the old ones are dropped.
			if ( windowInfo == null)
				return;

			if (this.IsOffice2007Style )
			{
				this.PositionChildElementsOffice2007(windowInfo, oldElements);
			}
			else // Windows Messenger Style
				this.PositionChildElementsWindowsLiveMessenger(windowInfo, oldElements);

		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		/// <param name="windowInfo">UltraDesktopAlertWindowInfo</param>
		/// <param name="oldElements">UIElementsCollection oldElements</param>
		protected virtual void PositionChildElementsOffice2007(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
		{
			
		}


		/// <summary>
		/// Not implemented.
		/// </summary>
		/// <param name="windowInfo">UltraDesktopAlertWindowInfo</param>
		/// <param name="oldElements">UIElementsCollection oldElements</param>
		protected virtual void PositionChildElementsWindowsLiveMessenger(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
		{
			
		}

		#endregion // PositionChildElements


		#endregion //Base Class Overrides
	}

	/// <summary>
	/// DesktopAlertImageUIElementBase.
	/// </summary>
	public class DesktopAlertImageUIElementBase : ImageUIElement
	{
		#region Private Vars
		private Size imageSize = Size.Empty;
		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// DesktopAlertImageUIElementBase
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="image"></param>
		/// <param name="imageSize"></param>
		public DesktopAlertImageUIElementBase( UIElement parentElement, Image image, Size imageSize) : base( parentElement, image)
		{
			this.Initialize(image, imageSize);
		}
		#endregion //Constructor

		#region Properties

		#region Internal
		internal UltraDesktopAlertWindow DesktopAlertControl
		{
			get
			{
				return this.Control as UltraDesktopAlertWindow;
			}
		}
		#endregion //DesktopAlertControl


		#endregion //Properties
		#region Public

		#region DesktopAlert

		/// <summary>
		/// DesktopAlert
		/// </summary>
		public UltraDesktopAlert DesktopAlert
		{
			get
			{
				UltraDesktopAlertWindow alert = this.DesktopAlertControl;
				return alert == null ? null : alert.DesktopAlert;
			}
		}
		#endregion //DesktopAlert

		#region WindowInfo

		/// <summary>
		/// WindowInfo.
		/// </summary>
		public UltraDesktopAlertWindowInfo WindowInfo
		{
			get
			{
				UltraDesktopAlertWindow alert = this.DesktopAlertControl;
				return alert == null ? null : alert.WindowInfo;
			}
		}
		#endregion //WindowInfo

		#region Initialize

		/// <summary>
		/// Initialize.
		/// </summary>
		/// <param name="image"></param>
		/// <param name="imageSize"></param>
		public virtual void Initialize(Image image, Size imageSize)
		{
			Size size = Size.Empty;
			try
			{
				// Reading Size on a disposed image can throw. Any failure is treated as having no
				// image.
				size = image == null ? Size.Empty : image.Size;
			}
			catch 
			{}

			// An image with no size is dropped, and its requested size is cleared with it, so no
			// empty image is drawn.
			if ( size.IsEmpty)
			{
				image = null;
				imageSize = Size.Empty;
			}

			this.InitImageElement(image);

			this.imageSize = imageSize;
			Size size2 = (image == null) ? imageSize : image.Size;
			// The image is drawn scaled only when the requested size differs from the image's own
			// size. For example, a 32x32 image shown at 16x16 is scaled.
			bool flag = (size2.Width != this.imageSize.Width) || (size2.Height != this.imageSize.Height); 
			this.Scaled = flag;
			// Color maps are cleared on every initialize, so a reused element does not keep remaps
			// from a previous image.
			this.ColorMaps = null;
		}

		#endregion //Initialize

		#endregion //Public
	}
}
