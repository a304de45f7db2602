using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// Implements <see cref="ButtonUIElementBase"/> for the caption buttons of the form.
	/// </summary>
	public class UltraFormCaptionButtonUIElement : ButtonUIElementBase
	{
		private SystemButtonId id;
		private FormStyleSettings formStyleSettings;
		private bool isActiveTool;

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraFormCaptionButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="formStyleSettings"></param>
		/// <param name="id"></param>
		internal UltraFormCaptionButtonUIElement( UltraFormCaptionAreaUIElement parent, FormStyleSettings formStyleSettings, SystemButtonId id )
			: base( parent )
		{
			// May be null; most overrides check it, but DrawBackColor, DrawTheme and UIRole use it
			// unchecked.
			this.formStyleSettings = formStyleSettings;
			this.id = id;
			// Lets the button id serve as this element's context when elements are looked up.
			this.PrimaryContext = id;
		}

		/// <summary>
		/// The glow fades from the state color to this fully transparent color.
		/// </summary>
		internal static readonly Color OuterGlowColor = Color.Transparent;

		private Infragistics.Win.UIElementBorderStyle BorderStyleRegion
		{
			get
			{
				// Rounded border styles make ClipSelf true and shape the region returned by
				// Region.
				return FormStyleSettings.UltraFormMetrics.GetBorderStyleRegion( this.ButtonStyle );
			}
		}

		#region Base Overrides

		#region ButtonClick
		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		protected override bool ButtonClick()
		{
			if ( this.formStyleSettings != null )
				this.formStyleSettings.OnFormCaptionButtonClicked( this.id );
			// Always reports the click as handled, even when there are no settings to notify.
			return true;
		}
		#endregion 	//	ButtonClick

		#region ButtonStyle
		/// <summary>
		/// Returns the <see cref="UIElementButtonStyle"/> of the <see cref="ButtonUIElementBase"/>.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				if ( this.formStyleSettings == null )
					return base.ButtonStyle;

				return this.formStyleSettings.Metrics.FormCaptionButtonStyle;
			}
		}
		#endregion	//	ButtonStyle

		#region ClipSelf
		/// <summary>
		/// Returns true if this element requires clipping
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return DrawUtility.IsRoundedBorderStyle( this.BorderStyleRegion );
			}
		}
		#endregion	//	ClipSelf

		#region DrawBackColor

		/// <summary>
		/// Draws the background of the element.
		/// </summary>
		/// <param name="drawParams">The parameters to use in drawing.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			base.DrawBackColor( ref drawParams );

			// Don't draw the glow effect in the high contrast.
			// 
			if ( Utilities.IsHighContrast )
				return;

			#region Drawing the Glow Highlight
			UIElementButtonStyle buttonStyle = this.ButtonStyle;
			// Office2013 buttons get no glow, matching that style's flat look.
			if ( UIElementButtonStyle.Office2013Button == buttonStyle )
				return;

			// Indexes by id, so the dictionary must already hold an entry for every button id in
			// use.
			if ( this.formStyleSettings.FormManager.SuppressGlowDictionary[this.id] )
				return;

			Color glowColor = Color.Empty;
			// Pressed takes priority over hover; with neither, glowColor stays empty and nothing
			// more is drawn.
			if ( this.IsMouseDown )
				glowColor = Office2007ColorTable.Colors.ButtonPressedGlow;
			else if ( this.IsMouseOver )
				glowColor = Office2007ColorTable.Colors.ButtonHighlightGlow;

			if ( glowColor.IsEmpty )
				return;
			
			DrawUtility.DrawGlowGradient( drawParams.ElementDrawingRect
				, GlowOrientation.Bottom
				, drawParams.Graphics
				, glowColor
				, OuterGlowColor
				, 50
				, 0, 100 );
			#endregion Drawing the Glow Highlight
		}

		#endregion	//	DrawBackColor

		#region DrawImage
		/// <summary>
		/// Draws the image of the button.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			UltraFormManager manager = drawParams.ControlElement.UltraControl as UltraFormManager;

			if ( null != manager )
			{
				// An explicitly set appearance image wins over the manager's built-in caption
				// glyph.
				bool useDefaultImage = !drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.Image );

				Image image;

				if ( !useDefaultImage )
				{
					image = drawParams.AppearanceData.Image as Image;
					// Registers the element so animated GIF frames keep repainting it.
					AnimatedImageManager.AnimateImage( image, this );
				}
				else
				{
					image = manager.GetCaptionButtonImage( this.id, false ); 
				}

				if ( null != image )
				{
					ImageAttributes remapTable = new ImageAttributes( );

					try
					{
						if ( useDefaultImage )
						{
							ColorMap[] colorMap = new ColorMap[1];
							colorMap[0] = new ColorMap( );
							// Built-in glyphs use magenta as a placeholder color that is recolored
							// to the foreground color or to black.
							colorMap[0].OldColor = Color.Magenta;

							if ( this.formStyleSettings != null && this.formStyleSettings.RibbonStyle == RibbonStyle.Scenic && Utilities.IsHighContrast )
								colorMap[0].NewColor = drawParams.AppearanceData.ForeColor;
							else if ( this.formStyleSettings != null && this.formStyleSettings.RibbonStyle == RibbonStyle.Office2013 )
								colorMap[0].NewColor = drawParams.AppearanceData.ForeColor;
							else
								colorMap[0].NewColor = Color.Black;

							remapTable.SetRemapTable( colorMap );
						}

						Rectangle rect = this.RectInsideButtonBorders;

						Size imageSize = image.Size;
						// Centers the image; odd leftovers round toward the top-left. For a 20
						// wide area and 9 wide image, x = rect.X + 5.
						int x = rect.X + (rect.Width - imageSize.Width) / 2;
						int y = rect.Y + (rect.Height - imageSize.Height) / 2;

						Rectangle imageRect = new Rectangle( x, y, imageSize.Width, imageSize.Height );

						// Inactive buttons draw a generated disabled copy, which is disposed right
						// after drawing.
						if ( ( this.ButtonState & UIElementButtonState.Inactive ) == 0 )
							drawParams.DrawImage( image, imageRect, 
								useDefaultImage, remapTable
								);
						else
						{
							Image disabledImage = DrawUtility.CreateDisabledImage( image, Color.Transparent, remapTable );

							try
							{
								drawParams.DrawImage( disabledImage, imageRect,
									useDefaultImage, remapTable
									);
							}
							finally
							{
								if ( null != disabledImage )
									disabledImage.Dispose( );
							}
						}
					}
					finally
					{
						remapTable.Dispose( );
					}
				}
			}
		}
		#endregion DrawImage

		#region DrawTheme

		/// <summary>
		/// Draws the theme.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			FormStyleSettings fss = this.formStyleSettings;
			// fss is dereferenced here without a null check, unlike other members.
			UltraFormManager fm = fss.FormManager;

			if ( null == fm )
				return base.DrawTheme( ref drawParams );

			// Only the Themed border style uses native XP theme drawing; others fall back to the
			// base drawing.
			if ( fm.CurrentToolbarFormBorderStyle != Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Themed )
				return base.DrawTheme( ref drawParams );

			ThemedWindow.SystemButtonType sbt = FormStyleSettings.UltraFormMetrics.GetThemedWindowSystemButtonType( this.id );
			Rectangle rect = this.Rect;
			// Always passes false; the themed call takes hot state from ButtonState instead.
			bool hottracking = false;
			XPThemes.Window.DrawButton( sbt, this.ButtonState, hottracking, ref drawParams, rect
				, drawParams.InvalidRect, fss.DrawCaptionAsActive );

			return true;
		}

		#endregion DrawTheme

		#region Enabled
		
		/// <summary>
		/// Returns or sets a value indicating whether user interaction with the control is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				// The form settings can veto enabling; the base flag applies only when they allow
				// it.
				if ( this.formStyleSettings != null && false == this.formStyleSettings.IsFormCaptionButtonEnabled( this.id ) )
					return false;

				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		#endregion	//	Enabled

		#region GetContext
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			// Callers asking for an int, or any type an int is assignable to such as object,
			// receive the numeric button id.
			if ( type != null && type.IsAssignableFrom( typeof( int ) ) )
				return (int)this.id;

			return base.GetContext( type, checkParentElementContexts );
		}
		#endregion	//	GetContext

		#region InitAppearance
		protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			bool isActiveTool = this.isActiveTool;

			switch ( this.ButtonStyle )
			{
				case UIElementButtonStyle.Office2007RibbonButton:
				case UIElementButtonStyle.ScenicRibbonButton:
				case UIElementButtonStyle.Office2010Button:
				case UIElementButtonStyle.Office2013Button:
					// In ribbon-like styles, pressing then dragging off the button drops the
					// active look while the mouse is still down.
					if ( isActiveTool && this.IsMouseDown && !this.IsMouseOver ) 
						isActiveTool = false;
					break;
			}

			UIElementButtonState buttonState = this.ButtonState;
			if ( this.formStyleSettings != null && this.formStyleSettings.FormManager != null )
				this.formStyleSettings.FormManager.ResolveCaptionButtonAppearance( ref appearanceData, ref requestedProps,
					this.UIRole, isActiveTool, this.IsMouseDown, this.isActiveTool, 
					false, this.ButtonStyle, (int)this.id, new UltraFormManager.ResolveAppearanceRibbonButtonInfo( this.ButtonType, buttonState ) );

			base.InitAppearance( ref appearanceData, ref requestedProps );
		}
		#endregion	//	InitAppearance

		#region IsButtonStyleMouseActive
		/// <summary>
		/// Gets a value indicating whether the button style is one of the mouse active styles.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				return true;
			}
		}
		#endregion	//	IsButtonStyleMouseActive

		#region GetNonClientHitTestCode
		/// <summary>
		/// Called to retrieve the hit test code that corresponds to the UIElement.
		/// </summary>
		/// <param name="point">The point to hit test.</param>
		/// <returns>A IntPtr value corresponding to one of the HTxxx values.</returns>
		/// <remarks>
		/// <para class="body">
		/// This is called to determine the non-client hit test code for this element.
		/// </para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode( Point point )
		{
			// A constant code for the whole button, so the system treats it as a non-client
			// client-area hit and lets the element handle mouse input.
			return 1;
		}
		#endregion	//	GetNonClientHitTestCode

		#region OnMouseEnter

		/// <summary>
		/// Method to call when the mouse enters an element that wants mouse entry and exit notifications. 
		/// </summary>
		/// 
		protected internal override void OnMouseEnter()
		{
			// Set before the base call so the appearance resolved during the repaint already sees
			// the hover.
			this.isActiveTool = true;
			base.OnMouseEnter();
		}

		#endregion //OnMouseEnter

		#region OnMouseHover

		/// <summary>
		/// Method to call when the mouse hovers over an element that has asked for notification via the WantsHoverNotification property.
		/// </summary>
		/// 
		protected internal override void OnMouseHover()
		{
			if ( this.formStyleSettings != null )
				this.formStyleSettings.DisplayFormCaptionToolTip( this.id );
			base.OnMouseHover();
		}

		#endregion //OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Method to call when the mouse leaves an element that wants mouse enter and leave notifications.
		/// </summary>
		/// 
		protected internal override void OnMouseLeave()
		{
			if ( this.formStyleSettings != null && this.formStyleSettings.FormManager != null )
				this.formStyleSettings.FormManager.HideToolTip();
			// Cleared before the base call for the same reason as in OnMouseEnter.
			this.isActiveTool = false;
			base.OnMouseLeave();
		}

		#endregion //OnMouseLeave

		#region Region

		/// <summary>
		/// Gets the region to be used for clipping operations.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				return DrawUtility.CreateBorderRegion( this.Rect, this.BorderStyleRegion, Corners.All );
			}
		}

		#endregion	//	Region 
	
		#region UIRole

		/// <summary>
		/// Specifies the role that that the element object is associated with. 
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				switch ( this.id )
				{
					case SystemButtonId.Minimize:
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionMinimizeButton );
					case SystemButtonId.Restore:
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionRestoreButton );
					case SystemButtonId.Maximize:
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionMaximizeButton );
					case SystemButtonId.Close:
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionCloseButton );
					case SystemButtonId.ContextHelp:
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionContextHelpButton );
					default:
						// Unknown ids fall back to the Close role in release builds.
						Debug.Assert( false );
						return UltraFormStyleUtils.GetRole( this.formStyleSettings.FormManager,
							UltraFormStyleUtils.Role.UltraFormCaptionCloseButton );
				}
			}
		}

		#endregion	//	UIRole

		#region WantsMouseHoverNotification

		/// <summary>
		/// Override that allows the element to receive the OnMouseHover notification. 
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				return true;
			}
		}

		#endregion //WantsMouseHoverNotification
	
		#endregion	//	Base Overrides
	}
}
