using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.UltraMessageBox
{
	/// <summary>
	/// Computes and caches the sizes of the header, content, button and footer areas and the
	/// overall dialog size for one message box; GenerateMetricsData must run before the area info
	/// properties return anything but null.
	/// </summary>
	internal class MessageBoxMetrics : DisposableObject
	{
		#region Constants

		internal const int ButtonArea_ButtonDistanceFromTop = 11;
		internal const int ButtonArea_ButtonTextPadding = 5;
		internal const int ButtonArea_MinimumButtonWidth = 89;
		internal const int ButtonArea_MinimumButtonHeight = 26;
		internal const int ButtonArea_MinPixelsToAlignSideOfButtons = 10;
		internal const int ButtonArea_MinPixelsToNonAlignedSideOfButtons = 44;
		internal const int ButtonArea_MinPixelsToSideOfCenteredButtons = 10;
		internal const int ButtonArea_PixelsBetweenButtons = 8;
		internal const int ContentArea_ChildElementHorizontalMargin = 15;
		internal const int ContentArea_ChildElementVerticalMargin = 25;
		internal const int Dialog_DefaultWidthForMaxMinProperties = 0;
		internal static readonly int Dialog_FormBorderHeight = SystemInformation.FixedFrameBorderSize.Height;
		internal static readonly int Dialog_FormBorderWidth = SystemInformation.FixedFrameBorderSize.Width;
		internal static readonly int Dialog_FormCaptionHeight = SystemInformation.CaptionHeight;
		internal const int FooterArea_ChildElementHorizontalMargin = 15;
		internal const int FooterArea_ChildElementVerticalMargin = 15;
		internal const int HeaderArea_ChildElementHorizontalMargin = 15;
		internal const int HeaderArea_ChildElementVerticalMargin = 15;

		#endregion Constants

		#region Member Variables

		private Dictionary<MessageBoxElement, MessageBoxAreaInfo> areaInfoCache = null;
		private List<MessageBoxButton> buttons = null;
		private UltraMessageBoxInfo messageBoxInfo = null;
		internal int Dialog_MaximumHeight;
		internal List<int> Dialog_PossibleDialogWidth;
		internal readonly Size GeneralImagePadding;
		/// <summary>
		/// Starts as null, so DisplayScreen calls GetDialogScreen on first use and again after
		/// ResetDisplayScreen has cleared it.
		/// </summary>
		private Screen displayScreen = null;

		internal Size Dialog_Size = Size.Empty;
		internal Size MessageBoxControl_Size = Size.Empty;

		#endregion Member Variables

		#region Constructor

		internal MessageBoxMetrics(UltraMessageBoxInfo messageBoxInfo)
		{
			this.messageBoxInfo = messageBoxInfo;

			this.Dialog_PossibleDialogWidth = new List<int>(4);
			this.GeneralImagePadding = new Size(10, 1);
		}

		#endregion Constructor

		#region OnDispose

		/// <summary>
		/// Called when [dispose].
		/// </summary>
		protected override void OnDispose()
		{
			this.messageBoxInfo = null;

			if (this.buttons != null)
			{
				this.buttons.Clear();
				this.buttons = null;
			}
		}

		#endregion OnDispose

		#region Properties

		internal MessageBoxAreaInfo ButtonAreaInfo
		{
			get
			{
				return this.GetCachedAreaInfo(MessageBoxElement.ButtonArea);
			}
		}

		internal List<MessageBoxButton> Buttons
		{
			get
			{
				if (this.buttons == null)
					this.buttons = new List<MessageBoxButton>();

				return this.buttons;
			}
		}

		internal MessageBoxAreaInfo ContentAreaInfo
		{
			get
			{
				return this.GetCachedAreaInfo(MessageBoxElement.ContentArea);
			}
		}

		/// <summary>
		/// Retrieves the screen that the dialog will be displayed on. This is cached for future uses, so there
		/// shouldn't be inconsistencies between the GetDialogSize call and the actual display of the dialog.
		/// </summary>
		internal Screen DisplayScreen
		{
			get
			{
				if (this.displayScreen == null)
				{
					this.displayScreen = GetDialogScreen(this.MessageBoxInfo);
				}

				return this.displayScreen;
			}
		}

		internal bool HasButtons
		{
			get
			{
				if (this.buttons != null)
				{
					return this.buttons.Count > 0;
				}

				return false;
			}
		}

		internal MessageBoxAreaInfo HeaderAreaInfo
		{
			get
			{
				return this.GetCachedAreaInfo(MessageBoxElement.HeaderArea);
			}
		}

		internal MessageBoxAreaInfo FooterAreaInfo
		{
			get
			{
				return this.GetCachedAreaInfo(MessageBoxElement.FooterArea);
			}
		}

		internal UltraMessageBoxInfo MessageBoxInfo
		{
			get
			{
				return this.messageBoxInfo;
			}
		}

		#endregion Properties

		#region Methods

		#region CalculateTotalSize

		/// <summary>
		/// Areas are stacked vertically, so heights add up while the width is that of the widest
		/// area.
		/// </summary>
		private Size CalculateTotalSize(Dictionary<MessageBoxElement, MessageBoxAreaInfo> cache)
		{
			int totalHeight = 0;
			int maxWidth = 0;

			foreach (MessageBoxAreaInfo info in cache.Values)
			{
				totalHeight += info.minSizeOfArea.Height;
				maxWidth = Math.Max(maxWidth, info.minSizeOfArea.Width);
			}

			return new Size(maxWidth, totalHeight);
		}

		#endregion CalculateTotalSize

		#region CreateAreaInfo

		private MessageBoxAreaInfo CreateAreaInfo(Size preferredSize, AppearanceData appearance, MessageBoxElement area)
		{
			Control control = messageBoxInfo.MessageBoxControl;
			UltraMessageBoxInfo info = this.MessageBoxInfo;
			MessageBoxAreaInfo areaInfo = new MessageBoxAreaInfo();
			string text = String.Empty;
			string formattedText = String.Empty;
			ParsedFormattedTextValue parsedText = null;
			Size imageAndTextPadding = Size.Empty; // = padding.All * 2
			ScaleImage scaleImage = ScaleImage.Never;
			bool outerAlign = false;

			switch (area)
			{
				case MessageBoxElement.HeaderArea:
					text = info.Header;
					formattedText = info.HeaderFormatted;
					parsedText = info.HeaderParsed;
					imageAndTextPadding = new Size(MessageBoxMetrics.HeaderArea_ChildElementHorizontalMargin,
													MessageBoxMetrics.HeaderArea_ChildElementVerticalMargin);
					scaleImage = ScaleImage.Never;
					outerAlign = false;

					break;

				case MessageBoxElement.ContentArea:
					text = info.Text;
					formattedText = info.TextFormatted;
					parsedText = info.TextParsed;
					imageAndTextPadding = new Size(MessageBoxMetrics.ContentArea_ChildElementHorizontalMargin,
													MessageBoxMetrics.ContentArea_ChildElementVerticalMargin);
					scaleImage = ScaleImage.Never;
					outerAlign = true;

					break;

				case MessageBoxElement.ButtonArea:
					// The button area is sized from the buttons only, ignoring preferredSize and
					// appearance; all buttons are assumed to share the height of the first. E.g. a
					// 26 high button gives 26 + 2*11 - 1 = 47; with no buttons the height is 0.
					areaInfo.minSizeOfArea = new Size(
						this.GetMinWidthBasedOnButtons(),
						this.HasButtons ? (this.Buttons[0].ButtonSize.Height + MessageBoxMetrics.ButtonArea_ButtonDistanceFromTop * 2) - 1 : 0);
					
					return areaInfo;

				case MessageBoxElement.FooterArea:
					text = info.Footer;
					formattedText = info.FooterFormatted;
					parsedText = info.FooterParsed;
					imageAndTextPadding = new Size(MessageBoxMetrics.FooterArea_ChildElementHorizontalMargin,
													MessageBoxMetrics.FooterArea_ChildElementVerticalMargin);
					scaleImage = ScaleImage.Never;
					outerAlign = true;
					break;
			}

			// Get the size of the image.
            Image image;
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
			{
				image = appearance.GetImage(null);

				if (image != null)
				{
					// NOTE: Was not sure if we could just put null below, as IgnoreExternalImageSize calls HasPropertyBeenSet(AppearancePropFlags.Image) 
					// and thereby eventually calls appearance.GetImage(owner), but not sure if it will ever be null.
					//
					areaInfo.imageSize = ImageAndFormattedTextUIElement.CalculateImageSize(image, scaleImage, image.Size, false);
				}
			}

			// Now get the size of the text.
			Size availableSize = new Size(
				preferredSize.Width - this.GeneralImagePadding.Width * 2 - areaInfo.imageSize.Width,
				preferredSize.Height - this.GeneralImagePadding.Height * 2);

			// A preferred size smaller than the image and padding, including the width 0 pass,
			// falls back to Size.Empty rather than a negative size.
			if ( availableSize.Width < 0 || availableSize.Height < 0 )
				availableSize = Size.Empty;

			if (parsedText != null)
			{
				areaInfo.textSize = ImageAndFormattedTextUIElement.CalculateTextSize(parsedText, control, ref appearance, outerAlign, availableSize);
				areaInfo.isFormatted = true;
			}
			else
			{
				// If the width on the screen can accommodate the entire message text then there
				// is no need to word wrap the message text.
				// 
				if (preferredSize.Width <= 0)
					outerAlign = false;

				TextRenderingMode textRenderingMode = this.messageBoxInfo.Manager == null ? TextRenderingMode.Default : this.messageBoxInfo.Manager.TextRenderingMode;
				GdiDrawStringFlags gdiDrawStringFlags = textRenderingMode == TextRenderingMode.GDI || ( textRenderingMode == TextRenderingMode.Default && !DrawUtility.UseGDIPlusTextRendering ) ? GdiDrawStringFlags.GDI : GdiDrawStringFlags.GDIPlus;

				// Get a graphics object for the control so we can measure the string.
				Graphics g = null;
				Font defaultFont = control.Font;

				try
				{
					g = DrawUtility.GetCachedGraphics(control);

					// Without a graphics object the text counts as zero size, so the area is sized
					// from its image and padding alone.
					if (g == null)
					{
						areaInfo.textSize = Size.Empty;
					}
					else
					{
						areaInfo.textSize = Infragistics.Win.ImageAndTextUIElement.CalculateTextSize(
							text, HotkeyPrefix.None, false, g, defaultFont, ref appearance, isIconTitle: outerAlign,
							gdiDrawStringFlags: gdiDrawStringFlags,
							availableSize: availableSize);
					}
				}
				finally 
				{
					if (g != null)
						DrawUtility.ReleaseCachedGraphics(g);
				}
			}

			if (areaInfo.isFormatted)
			{
				areaInfo.minSizeOfArea = ImageAndFormattedTextUIElement.CalculateImageAndTextSize(
					areaInfo.imageSize, areaInfo.textSize, this.GeneralImagePadding, Size.Empty,
					imageAndTextPadding, UIElementBorderStyle.None, Border3DSide.All, ContentAlignment.MiddleLeft);
			}
			else
			{
				areaInfo.minSizeOfArea = ImageAndTextUIElement.CalculateImageAndTextSize(
					areaInfo.imageSize, areaInfo.textSize, this.GeneralImagePadding, Size.Empty,
					imageAndTextPadding, false, UIElementBorderStyle.None, Border3DSide.All, ContentAlignment.MiddleLeft);
			}

			return areaInfo;
		}

		#endregion CreateAreaInfo

		#region GenerateMessageBoxAreaInfosBasedOnWidth

		private Dictionary<MessageBoxElement, MessageBoxAreaInfo> GenerateMessageBoxAreaInfosBasedOnWidth(int width, ref AppearanceData headerAppearance, ref AppearanceData contentAppearance, ref AppearanceData buttonAreaAppearance, ref AppearanceData footerAppearance)
		{
            // Height left for the client area after the caption bar and one border height; every
            // area subtracts its own vertical margins from this.
            int captionTotalHeight = this.Dialog_MaximumHeight - (
                MessageBoxMetrics.Dialog_FormCaptionHeight +
                MessageBoxMetrics.Dialog_FormBorderHeight);

			Dictionary<MessageBoxElement, MessageBoxAreaInfo> areaInfoCache = new Dictionary<MessageBoxElement, MessageBoxAreaInfo>();
			UltraMessageBoxInfo info = this.MessageBoxInfo;

			// Each area deducts its child element margins on both sides from the available width
			// and height.

			if (info.HasHeader)
				areaInfoCache[MessageBoxElement.HeaderArea] = this.CreateAreaInfo(
					new Size(width - (MessageBoxMetrics.HeaderArea_ChildElementHorizontalMargin * 2),
							 captionTotalHeight - (MessageBoxMetrics.HeaderArea_ChildElementVerticalMargin * 2)),
					headerAppearance,
					MessageBoxElement.HeaderArea);

			// Content and button areas are always measured; header and footer only when present,
			// so the returned dictionary has two to four entries.
			areaInfoCache[MessageBoxElement.ContentArea] = this.CreateAreaInfo(
				new Size(width - (MessageBoxMetrics.ContentArea_ChildElementHorizontalMargin * 2),
						 captionTotalHeight - (MessageBoxMetrics.ContentArea_ChildElementVerticalMargin * 2)),
				contentAppearance,
				MessageBoxElement.ContentArea);

			areaInfoCache[MessageBoxElement.ButtonArea] = this.CreateAreaInfo(
				new Size(
					width - (MessageBoxMetrics.ButtonArea_MinPixelsToNonAlignedSideOfButtons * 2),
					captionTotalHeight - (MessageBoxMetrics.ButtonArea_ButtonDistanceFromTop * 2)),
				buttonAreaAppearance,
				MessageBoxElement.ButtonArea);

			if (info.HasFooter)
				areaInfoCache[MessageBoxElement.FooterArea] = this.CreateAreaInfo(
					new Size(width - (MessageBoxMetrics.FooterArea_ChildElementHorizontalMargin * 2),
							 captionTotalHeight - (MessageBoxMetrics.FooterArea_ChildElementVerticalMargin * 2)),
					footerAppearance,
					MessageBoxElement.FooterArea);

			return areaInfoCache;
		}

		#endregion GenerateMessageBoxAreaInfosBasedOnWidth

		#region GetCachedAreaInfo

		private MessageBoxAreaInfo GetCachedAreaInfo(MessageBoxElement key)
		{
			if (this.areaInfoCache == null)
				return null;

			if (this.areaInfoCache.ContainsKey(key))
				return this.areaInfoCache[key];

			return null;
		}

		#endregion GetCachedAreaInfo

		#region ResetDisplayScreen

		/// <summary>
		/// Resets the displayScreen variable so it is nulled out. This is called by the 
		/// UltraMessageBoxManager class when the main form is moved. If that form is also
		/// the owner of the MessageBox it is possible that the form owner is moved onto a different
		/// monitor. This ensures that the monitor is reset and the message box would show up on the correct monitor.
		/// </summary>
		internal void ResetDisplayScreen()
		{
			this.displayScreen = null;
		}

		#endregion ResetDisplayScreen

		#region GetMinWidthBasedOnCaption

        private int GetMinWidthBasedOnCaption()
		{
			Size textSize = this.GetTextSize(messageBoxInfo.Caption, SystemFonts.CaptionFont);

			int width = textSize.Width;

			textSize = XPThemes.Window.GetCaptionButtonSize(ThemedWindow.SystemButtonType.Close, false);

			width += textSize.Width;

			// Add one border size since the caption is generally contained inside of the border
			// and we have to count for that other border as well.
			//
			width += ( 2 * MessageBoxMetrics.Dialog_FormBorderWidth ) + 10;

			return width;
		}

		#endregion GetMinWidthBasedOnCaption

		#region GetScreenFromControl

		public delegate Screen GetScreenFromControlDelegate(Control control);
		private Screen GetScreenFromControl(Control control)
		{
			return Screen.FromHandle(control.Handle);
		}

		#endregion GetScreenFromControl

		#region GetDialogScreen

		internal Screen GetDialogScreen(UltraMessageBoxInfo info)
		{
			Screen screenToUse = null;
			// The start position comes from the stored info, while the owner is read from the info
			// argument.
			DialogStartPosition startPosition = this.messageBoxInfo.StartPositionResolved;

			switch (startPosition)
			{
				case DialogStartPosition.CenterOwner:
				case DialogStartPosition.Center:
					if (info.Owner != null)
					{
						screenToUse = Screen.FromHandle(info.Owner.Handle);
					}

					if (screenToUse == null)
					{

						Form activeForm = Utilities.ActiveForm;
						if (activeForm != null && activeForm.IsHandleCreated)
						{
							// The ActiveForm may be in a different thread and thus invoking

							if (activeForm.InvokeRequired)
							{
								object[] invokeFormParams = new object[] { activeForm };
								// Screen.FromHandle reads the form's Handle, which must be done on
								// the thread that owns the form, so the lookup is marshalled with
								// Invoke.
								screenToUse = activeForm.Invoke(new GetScreenFromControlDelegate(this.GetScreenFromControl), invokeFormParams) as Screen;
							}
							else
								screenToUse = this.GetScreenFromControl(activeForm);
						}
					}

					break;

				case DialogStartPosition.CenterScreen:
					screenToUse = Utilities.GetPrimaryScreen();
					break;

				case DialogStartPosition.CenterParent:
					// Uses the current foreground window, which may belong to another process.
					IntPtr windowWithActiveFocus = NativeWindowMethods.GetForegroundWindow();

					screenToUse = Screen.FromHandle(windowWithActiveFocus);
					break;

				case DialogStartPosition.CenterStartLocation:
					screenToUse = Utilities.ScreenFromPoint(messageBoxInfo.StartLocation);
					break;

				// Manual is covered by the default value below.
				default:
				case DialogStartPosition.Manual:
					screenToUse = Utilities.GetPrimaryScreen();
					break;
			}

			// If we haven't yet retrieved a screen, simply get the primary
			if (screenToUse == null)
				screenToUse = Utilities.GetPrimaryScreen();

			return screenToUse;
		}

		#endregion GetDialogScreen

		#region GetTextSize

		private Size GetTextSize( string text, Font font )
		{
			Size ret = Size.Empty;

			// Always pass in a control object when obtaining the graphics object.
			// 
			if ( null != this.MessageBoxInfo && null != this.MessageBoxInfo.MessageBoxControl )
			{
				Graphics graphics = null;

				try
				{
					graphics = DrawUtility.GetCachedGraphics( this.MessageBoxInfo.MessageBoxControl );

					SizeF sizeF = DrawUtility.MeasureString( graphics, text, font );

					ret = sizeF.ToSize();
				}
				finally
				{
					// Always released, even if measuring throws.
					DrawUtility.ReleaseCachedGraphics( graphics );
				}
			}

			return ret;
		}

		internal Size GetTextSize(string text, AppearanceData appearance, Font defaultFont)
		{
			Font fontToMeasureWith = null;

			if (appearance.HasFontData)
			{
				// The created font is disposed by this method after measuring; the default font is
				// not.
				fontToMeasureWith = appearance.CreateFont(MessageBoxInfo.MessageBoxControl.Font);
			}

			Size ret = this.GetTextSize(text, (fontToMeasureWith == null) ? defaultFont : fontToMeasureWith);
			if (fontToMeasureWith != null)
				fontToMeasureWith.Dispose();

			return ret;
		}

		#endregion GetTextSize

		#region PopulateButtonInfo

		internal void CreateButtons(MessageBoxButtons messageBoxButtons, DefaultableBoolean displayHelp)
		{
			// If we're getting a new set of buttons, get rid of the old ones first
			if (this.HasButtons)
				this.buttons.Clear();

			#region OK

			// OK
			if (messageBoxButtons == MessageBoxButtons.OK || messageBoxButtons == MessageBoxButtons.OKCancel)
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.OK, messageBoxInfo));

			#endregion OK

			#region Retry

			// Retry
			if (messageBoxButtons == MessageBoxButtons.RetryCancel)
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.RETRY, messageBoxInfo));

			#endregion Retry

			#region Yes / No

			// Yes
			// No
			if (messageBoxButtons == MessageBoxButtons.YesNo || messageBoxButtons == MessageBoxButtons.YesNoCancel)
			{
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.YES, messageBoxInfo));
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.NO, messageBoxInfo));
			}

			#endregion Yes / No

			#region Cancel

			// Cancel
			if (messageBoxButtons == MessageBoxButtons.OKCancel || messageBoxButtons == MessageBoxButtons.RetryCancel || messageBoxButtons == MessageBoxButtons.YesNoCancel)
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.CANCEL, messageBoxInfo));

			#endregion Cancel

			#region Abort, Retry and Ignore

			// Abort
			// Retry
			// Ignore
			if (messageBoxButtons == MessageBoxButtons.AbortRetryIgnore)
			{
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.ABORT, messageBoxInfo));
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.RETRY, messageBoxInfo));
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.IGNORE, messageBoxInfo));
			}

			#endregion Abort, Retry and Ignore

			#region Help

			// If help is enabled
			if (displayHelp == DefaultableBoolean.True)
				this.Buttons.Add(new MessageBoxButton(MessageBoxButtonType.HELP, messageBoxInfo));

			#endregion Help
		}

		#endregion PopulateButtonInfo

		#region GenerateMetricsData

		internal void GenerateMetricsData()
		{
			UltraMessageBoxInfo info = this.MessageBoxInfo;

			// This should be the screen we are telling the form to display itself on.
			Screen screenForDisplay = this.DisplayScreen;

			// Get the max available space on the screen (accounting for the start button and tray etc)
			int nonClientSize = MessageBoxMetrics.Dialog_FormBorderWidth * 2;

			this.Dialog_PossibleDialogWidth.Clear();
			if ( Utilities.IsVista )
				this.Dialog_PossibleDialogWidth.Add( 482 - nonClientSize );
			// Candidates are 63%, 75% and 88% of the working area minus the frame; e.g. a 1920
			// wide area with a 3 pixel frame gives 1209-6, 1440-6 and 1689-6, that is 1203, 1434
			// and 1683.
			this.Dialog_PossibleDialogWidth.Add( (int)( screenForDisplay.WorkingArea.Width * 0.63 ) - nonClientSize ); 
			this.Dialog_PossibleDialogWidth.Add( (int)( screenForDisplay.WorkingArea.Width * 0.75 ) - nonClientSize );
			this.Dialog_PossibleDialogWidth.Add( (int)( screenForDisplay.WorkingArea.Width * 0.88 ) - nonClientSize );

			this.Dialog_MaximumHeight = screenForDisplay.WorkingArea.Height;	

			// Support for MaximumWidth and MinimumWidth properties.
			//
			int maximumWidth = info.MaximumWidthResolved;
			
			// Remove all the width that are greater than the maximum width specified by the
			// user and add the MaximumWidth as the last item.
			// only do this if the MaximumWidth specified was greater than 0.
			//
			// Substract from the maximum width the non-client width.
			//
			maximumWidth -= nonClientSize;
			// Candidates at or above the maximum are dropped and the maximum is appended last; if
			// no candidate reached it, it is not added and the list is unchanged. A MaximumWidth
			// of 0 or below the frame width disables this.
			if ( maximumWidth > 0 )
			{
				bool maximumWidthAdded = false;
				for ( int i = this.Dialog_PossibleDialogWidth.Count - 1; i >= 0; i-- )
				{
					if ( this.Dialog_PossibleDialogWidth[ i ] >= maximumWidth )
					{
						this.Dialog_PossibleDialogWidth.RemoveAt( i );
						maximumWidthAdded = true;
					}
				}

				if ( maximumWidthAdded )
					this.Dialog_PossibleDialogWidth.Add( maximumWidth );
			}

			int minimumWidth = info.MinimumWidthResolved;
			/* Remove all the width that are less then the minimum width that are specified.
			* Then add the minimum width specified by the user as the first one
			* of the precalculated widths to try out.
			*/
			if ( minimumWidth > 0 )
			{
				bool minimumWidthAlreadyPresent = false;
				for ( int i = this.Dialog_PossibleDialogWidth.Count - 1; i >= 0; i-- )
				{
					// Always remove all the ones that are smaller than the minimum width.
					//
					if ( this.Dialog_PossibleDialogWidth[ i ] <= minimumWidth )
					{
						this.Dialog_PossibleDialogWidth.RemoveAt( i );
						minimumWidthAlreadyPresent = true;
					}
				}

				if ( minimumWidthAlreadyPresent )
					this.Dialog_PossibleDialogWidth.Insert( 0, minimumWidth );
			}

			// Retrieve the appearance data for the general ApperancePropFlags.FontData property
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			Control control = this.messageBoxInfo.MessageBoxControl;
			Font defaultFont = control.Font;
			Font fontToMeasureWith = null;

			// We have to create the buttons before resolving the button font,
			// because the resolveButtonFont will populate the buttons with custom fonts is they
			// are setup, so that we have an accurate target measure scenario.
			CreateButtons(info.Buttons, info.ShowHelpButtonResolved);

			this.MessageBoxInfo.ResolveButtonAppearance(ref appearance, ref flags, true);
			
			if (appearance.HasFontData)
				fontToMeasureWith = appearance.CreateFont(MessageBoxInfo.MessageBoxControl.Font);
            
			foreach (MessageBoxButton button in this.Buttons)
			{
				Size textSize = this.GetTextSize(button.Text, ( fontToMeasureWith == null ) ? defaultFont : fontToMeasureWith );
				button.SetTextSize(textSize);

			}

			if ( fontToMeasureWith != null )
			{
				fontToMeasureWith.Dispose();
				fontToMeasureWith = null;
			}

			// Runs last because it needs the button sizes, the candidate widths and
			// Dialog_MaximumHeight computed above.
			this.Dialog_Size = this.GetDialogSize();
		}

		#endregion GenerateMetricsData

		#region GetDialogSize

		internal Size GetDialogSize()
		{
			UltraMessageBoxInfo info = this.MessageBoxInfo;

			// Derive the various areas.
			AppearanceData headerAppearance = new AppearanceData( );
			AppearanceData contentAppearance = new AppearanceData( );
			AppearanceData buttonAreaAppearance = new AppearanceData( );
			AppearanceData footerAppearance = new AppearanceData( );

			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			if ( info.HasHeader )
				this.MessageBoxInfo.ResolveHeaderAppearance( ref headerAppearance, ref flags, true );

			flags = AppearancePropFlags.AllRender;
			this.MessageBoxInfo.ResolveContentAreaAppearance( ref contentAppearance, ref flags, true );
			
			flags = AppearancePropFlags.AllRender;
			this.MessageBoxInfo.ResolveButtonAreaAppearance( ref buttonAreaAppearance, ref flags, true );

			if ( info.HasFooter )
			{
				flags = AppearancePropFlags.AllRender;
				this.MessageBoxInfo.ResolveFooterAppearance( ref footerAppearance, ref flags, true );
			}

			// Here we are trying to figure the different width constraints. There is a different
			// minimum width for the caption, so we take the maximum of those two.

			int totalHeight = 0;
			int maxWidth = 0;
            int headerMinWidth = 0;
			int minCaptionWidth = this.GetMinWidthBasedOnCaption();
			int minButtonAreaWidth = this.GetMinWidthBasedOnButtons();

			int totalHorMargin = 2;

			Size borderSize = SystemInformation.BorderSize;

			// This is the accumulated width of paddings and margins. The SystemInformation.BorderSize.Width
			// is the size of that part of the border which is within the client area.
			// 
			int horMargins = minButtonAreaWidth + ( totalHorMargin * borderSize.Width );
			// Starting width is the wider of the caption needs and the buttons plus two inner
			// borders; e.g. buttons needing 250 with a border width of 1 give 252.
			maxWidth = Math.Max( minCaptionWidth, horMargins );

			// First, retrieve a basic set of areas (since we don't know the width yet)
			// the minimum height.
			Dictionary<MessageBoxElement, MessageBoxAreaInfo> cache = this.GenerateMessageBoxAreaInfosBasedOnWidth( 0, ref headerAppearance, ref contentAppearance, ref buttonAreaAppearance, ref footerAppearance );
			foreach ( MessageBoxAreaInfo info2 in cache.Values )
			{
				maxWidth = Math.Max( maxWidth, info2.minSizeOfArea.Width );
				totalHeight += info2.minSizeOfArea.Height;
			}

			// Added width of the header element.
			// 
			if ( cache.ContainsKey( MessageBoxElement.HeaderArea ) )
				headerMinWidth = cache[ MessageBoxElement.HeaderArea ].minSizeOfArea.Width;

			// If the width yields an overly long formed box, just extend it to the minimum width
			maxWidth = Math.Max(maxWidth, info.MinimumWidthResolved);

			// Candidate widths are only tried when the natural width exceeds the first (smallest)
			// candidate; otherwise the measured width is kept as is. An empty candidate list would
			// throw here, which cannot happen unless MaximumWidth and MinimumWidth together remove
			// every entry.
			if (maxWidth > this.Dialog_PossibleDialogWidth[0])
			{
				for (int i = 0; i < this.Dialog_PossibleDialogWidth.Count; i++)
				{

					// If the width of the header is greater than the
					// possible width then move further otherwise the first time through this
					// loop we will always choose the smallest possible dialog width even if
					// it doesn't allow for the message box header to be displayed completely.
					// Don't do this for the last one because we don't have anything else to try 
					// out and there may be headers that may not fit in the length of the message box.
					// 
					if ( i >= this.Dialog_PossibleDialogWidth.Count - 1 || 
						headerMinWidth <= this.Dialog_PossibleDialogWidth[ i ]  )
					{
						maxWidth = this.Dialog_PossibleDialogWidth[i];

						cache = this.GenerateMessageBoxAreaInfosBasedOnWidth(
							maxWidth, ref headerAppearance, ref contentAppearance, ref buttonAreaAppearance, ref footerAppearance );

						Size totalSize = this.CalculateTotalSize(cache);

						totalHeight = totalSize.Height;

						// Stops at the first width where everything fits; if none fits, maxWidth
						// and the cache end up as the last width tried, and totalHeight is clamped
						// below.
						if (totalSize.Height <= this.Dialog_MaximumHeight
							&& totalSize.Width <= maxWidth
							)
							break;
					}
				}
			}

			// Ensure we are not calculating a value larger than desired
			totalHeight = Math.Min(totalHeight, this.Dialog_MaximumHeight);

			// Save off the cache
			this.areaInfoCache = cache;

			// Reset the instance variable of the message box control area.
			this.MessageBoxControl_Size = new Size(maxWidth, totalHeight);

			return this.MessageBoxControl_Size;
		}

		#endregion GetDialogSize

		#region GetMinWidthBasedOnButtons

		internal int GetMinWidthBasedOnButtons()
		{
			int width = 0;

			if (this.MessageBoxInfo.ButtonAlignmentResolved == HAlign.Center)
			{
				// The minimum width is the width of the button(s) plus
				// the pixel offset for min pixels to side of centered buttons.
				//
				width = MessageBoxMetrics.ButtonArea_MinPixelsToSideOfCenteredButtons * 2;
			}
			else
			{
				// The layout used for the buttons will not properly rightAlign buttons
				// in the client rect if the width of the client rect is <= to the minimum
				// size + the pixel offset.
				width = MessageBoxMetrics.ButtonArea_MinPixelsToAlignSideOfButtons +
						MessageBoxMetrics.ButtonArea_MinPixelsToNonAlignedSideOfButtons;
			}

			for (int i = 0; i < this.Buttons.Count; i++)
			{
				width += this.Buttons[i].ButtonSize.Width;
			}

			// Gaps lie only between buttons; with no buttons this subtracts 8 from the side
			// margins.
			width += (this.Buttons.Count - 1) * MessageBoxMetrics.ButtonArea_PixelsBetweenButtons;

			return width;
		}

		#endregion GetMinWidthBasedOnButtons

		#endregion Methods
	}
}
