using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The core's tool tip: a text (with an optional title and image) shown in a borderless top-most
	/// window at a screen position, in the standard, balloon, Office 2007 or Windows Vista style. Its
	/// layout and painting are done by <see cref="ToolTipMetrics"/>.
	/// </summary>
	[ToolboxItem(false)]
	public partial class ToolTip : Component
	{
		#region Constants

		/// <summary>
		/// How long a tip stays up when its info gives no time (milliseconds).
		/// </summary>
		internal const int DEFAULT_AUTO_POP_DELAY = 5000;

		private const int DEFAULT_MARGIN = 3;

		#endregion // Constants

		#region Private Members

		private Control owningControl;
		private ComponentRole componentRole;
		private ToolTipForm form;
		private ToolTipMetrics metrics;

		private string toolTipText = string.Empty;
		private string toolTipTitle = string.Empty;
		private Color backColor = SystemColors.Info;
		private Color foreColor = SystemColors.InfoText;
		private Color borderColor = Color.Empty;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private Font font;
		private Font titleFont;
		private int initialDelay;
		private int autoPopDelay = DEFAULT_AUTO_POP_DELAY;
		private ToolTipTextStyle toolTipTextStyle = ToolTipTextStyle.Default;
		private ToolTipDisplayStyle displayStyle = ToolTipDisplayStyle.Default;
		private ToolTipImage toolTipImage = ToolTipImage.Default;
		private Image customToolTipImage;
		private Form owner;
		private bool showWhenOwningFormInactive;
		private double opacity = 1.0;
		private bool disposed;
		private ResolveToolTipAppearanceCallback appearanceResolutionCallback;
		private ResolveToolTipAppearanceCallback toolTipTitleAppearanceResolutionCallback;

		/// <summary>
		/// The width the text is wrapped to while measuring (0: no limit).
		/// </summary>
		internal int adjustInfo;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// A tool tip for the control.
		/// </summary>
		public ToolTip( Control owningControl ) : this( owningControl, null )
		{
		}

		/// <summary>
		/// A tool tip for the control, styled by the component role's "ToolTip" role.
		/// </summary>
		public ToolTip( Control owningControl, ComponentRole componentRole )
		{
			this.owningControl = owningControl;
			this.componentRole = componentRole;
		}

		#endregion // Constructors

		#region Properties

		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = null != value ? value : string.Empty; }
		}

		public string ToolTipTitle
		{
			get { return this.toolTipTitle; }
			set { this.toolTipTitle = null != value ? value : string.Empty; }
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; }
		}

		public Color BorderColor
		{
			get { return this.borderColor; }
			set { this.borderColor = value; }
		}

		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		/// <summary>
		/// The border style as the tool tip styles know it: none, the style's default, raised, or solid.
		/// </summary>
		internal ToolTipBorderStyle BorderStyleUnresolved
		{
			get
			{
				switch ( this.borderStyle )
				{
					case UIElementBorderStyle.None:
						return ToolTipBorderStyle.None;
					case UIElementBorderStyle.Default:
						return ToolTipBorderStyle.Default;
					case UIElementBorderStyle.Raised:
					case UIElementBorderStyle.RaisedSoft:
						return ToolTipBorderStyle.Raised;
					default:
						return ToolTipBorderStyle.Solid;
				}
			}
		}

		/// <summary>
		/// The text's font (a copy is kept).
		/// </summary>
		public Font Font
		{
			get { return null != this.font ? this.font : Control.DefaultFont; }
			set
			{
				if ( null != this.font )
					this.font.Dispose( );

				this.font = null != value ? (Font)value.Clone( ) : null;
			}
		}

		/// <summary>
		/// The title's font (a copy is kept; bold text font without one).
		/// </summary>
		public Font TitleFont
		{
			get { return null != this.titleFont ? this.titleFont : this.Font; }
			set
			{
				if ( null != this.titleFont )
					this.titleFont.Dispose( );

				this.titleFont = null != value ? (Font)value.Clone( ) : null;
			}
		}

		public int InitialDelay
		{
			get { return this.initialDelay; }
			set { this.initialDelay = value; }
		}

		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = value; }
		}

		public ToolTipTextStyle ToolTipTextStyle
		{
			get { return this.toolTipTextStyle; }
			set { this.toolTipTextStyle = value; }
		}

		public ToolTipDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

		/// <summary>
		/// The display style in use: the standard style for Default.
		/// </summary>
		internal ToolTipDisplayStyle DisplayStyleResolved
		{
			get { return this.displayStyle == ToolTipDisplayStyle.Default ? ToolTipDisplayStyle.Standard : this.displayStyle; }
		}

		internal bool IsBalloon
		{
			get { return this.DisplayStyleResolved == ToolTipDisplayStyle.BalloonTip; }
		}

		internal bool IsOffice2007
		{
			get { return this.DisplayStyleResolved == ToolTipDisplayStyle.Office2007; }
		}

		internal bool IsWindowsVista
		{
			get { return this.DisplayStyleResolved == ToolTipDisplayStyle.WindowsVista; }
		}

		public ToolTipImage ToolTipImage
		{
			get { return this.toolTipImage; }
			set { this.toolTipImage = value; }
		}

		/// <summary>
		/// The image shown beside the title with <see cref="ToolTipImage"/> Custom.
		/// </summary>
		public Image CustomToolTipImage
		{
			get { return this.toolTipImage == ToolTipImage.Custom ? this.customToolTipImage : null; }
			set { this.customToolTipImage = value; }
		}

		/// <summary>
		/// The form that owns the tip's window.
		/// </summary>
		public Form Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		public Control OwningControl
		{
			get { return this.owningControl; }
		}

		/// <summary>
		/// The control the tip draws for.
		/// </summary>
		internal Control Control
		{
			get { return this.owningControl; }
		}

		public bool ShowWhenOwningFormInactive
		{
			get { return this.showWhenOwningFormInactive; }
			set { this.showWhenOwningFormInactive = value; }
		}

		public double Opacity
		{
			get { return this.opacity; }
			set { this.opacity = value; }
		}

		public bool IsVisible
		{
			get { return null != this.form && !this.form.IsDisposed && this.form.Visible; }
		}

		/// <summary>
		/// True once the tip is disposed.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		/// <summary>
		/// The element animated images are synchronized with (none).
		/// </summary>
		internal UIElement SynchronizationElement
		{
			get { return null; }
		}

		internal ToolTipMetrics ToolTipMetrics
		{
			get
			{
				if ( null == this.metrics )
					this.metrics = new ToolTipMetrics( this );

				return this.metrics;
			}
		}

		/// <summary>
		/// The width of the border on one side.
		/// </summary>
		internal int TotalBorderWidth
		{
			get { return this.BorderStyleUnresolved == ToolTipBorderStyle.None ? 0 : ( this.BorderStyleUnresolved == ToolTipBorderStyle.Raised ? 2 : 1 ); }
		}

		internal int LeftMarginResolved
		{
			get { return this.leftMargin >= 0 ? this.leftMargin : DEFAULT_MARGIN; }
		}

		internal int RightMarginResolved
		{
			get { return this.rightMargin >= 0 ? this.rightMargin : DEFAULT_MARGIN; }
		}

		internal StringFormat StringFormat
		{
			get
			{
				StringFormat format = new StringFormat( StringFormat.GenericDefault );
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Near;

				if ( this.ToolTipTextStyle == ToolTipTextStyle.Raw )
					format.FormatFlags |= StringFormatFlags.NoWrap;

				return format;
			}
		}

		internal StringFormat TitleStringFormat
		{
			get
			{
				StringFormat format = new StringFormat( StringFormat.GenericDefault );
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags |= StringFormatFlags.NoWrap;

				return format;
			}
		}

		#endregion // Properties

		#region Appearance

		/// <summary>
		/// The tip's appearance: the "ToolTip" role of the component role, then the tip's colours.
		/// </summary>
		internal void GetResolvedToolTipAppearance( ref AppearanceData appearance )
		{
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor;

			if ( null != this.appearanceResolutionCallback )
				this.appearanceResolutionCallback( ref appearance, ref flags, this.owningControl );

			this.ResolveRole( ref appearance, ref flags );

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				appearance.BackColor = this.backColor;

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				appearance.ForeColor = this.foreColor;

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
				appearance.BorderColor = this.borderColor.IsEmpty ? SystemColors.InfoText : this.borderColor;
		}

		/// <summary>
		/// The title's appearance: the tip's.
		/// </summary>
		internal void GetResolvedToolTipTitleAppearance( ref AppearanceData appearance )
		{
			if ( null != this.toolTipTitleAppearanceResolutionCallback )
			{
				AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor;
				this.toolTipTitleAppearanceResolutionCallback( ref appearance, ref flags, this.owningControl );
			}

			this.GetResolvedToolTipAppearance( ref appearance );
		}

		/// <summary>
		/// Resolves the tip's appearance before its role and colours (the tool tip manager's appearances).
		/// </summary>
		public ResolveToolTipAppearanceCallback AppearanceResolutionCallback
		{
			get { return this.appearanceResolutionCallback; }
			set { this.appearanceResolutionCallback = value; }
		}

		/// <summary>
		/// Resolves the title's appearance before the tip's.
		/// </summary>
		public ResolveToolTipAppearanceCallback ToolTipTitleAppearanceResolutionCallback
		{
			get { return this.toolTipTitleAppearanceResolutionCallback; }
			set { this.toolTipTitleAppearanceResolutionCallback = value; }
		}

		private void ResolveRole( ref AppearanceData appearance, ref AppearancePropFlags flags )
		{
			if ( null == this.componentRole )
				return;

			UIRole role = this.componentRole.GetRole( "ToolTip" );

			if ( null != role )
				role.ResolveAppearance( ref appearance, ref flags, RoleState.Normal );
		}

		/// <summary>
		/// The text's (or title's) font with the appearance's font data applied; a font made here is
		/// disposed by the caller.
		/// </summary>
		internal Font GetToolTipFont( bool title, ref AppearanceData appearance, out bool fontDisposable )
		{
			Font baseFont = title ? this.TitleFont : this.Font;

			if ( appearance.HasFontData )
			{
				fontDisposable = true;
				return appearance.CreateFont( baseFont );
			}

			fontDisposable = false;
			return baseFont;
		}

		#endregion // Appearance

		#region Layout

		/// <summary>
		/// Grows (direction 1) or shrinks (direction -1) the rectangle by the border and the margins.
		/// </summary>
		internal void InflateForBorderAndMargin( ref Rectangle rect, int direction )
		{
			int border = this.TotalBorderWidth;

			rect.X -= direction * ( border + this.LeftMarginResolved );
			rect.Width += direction * ( 2 * border + this.LeftMarginResolved + this.RightMarginResolved );
			rect.Y -= direction * ( border + DEFAULT_MARGIN );
			rect.Height += direction * ( 2 * border + 2 * DEFAULT_MARGIN );
		}

		/// <summary>
		/// The size the title takes with border and margins (empty without a title).
		/// </summary>
		internal Size CalcTitleSize( Graphics graphics, int maxWidth )
		{
			if ( null == this.toolTipTitle || this.toolTipTitle.Length == 0 )
				return Size.Empty;

			SizeF size = graphics.MeasureString( this.toolTipTitle, this.TitleFont, maxWidth > 0 ? maxWidth : int.MaxValue, this.TitleStringFormat );
			Rectangle rect = new Rectangle( 0, 0, (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );

			Image image = this.CustomToolTipImage;

			if ( null != image )
			{
				rect.Width += image.Width + 2;
				rect.Height = Math.Max( rect.Height, image.Height );
			}

			this.InflateForBorderAndMargin( ref rect, 1 );

			return rect.Size;
		}

		/// <summary>
		/// The size of the whole tip (title, text, border and margins) for the width limit.
		/// </summary>
		private Size CalcSize( int maxWidth )
		{
			this.adjustInfo = maxWidth;

			using ( Bitmap bitmap = new Bitmap( 1, 1 ) )
			using ( Graphics graphics = Graphics.FromImage( bitmap ) )
			{
				SizeF textSize = this.toolTipText.Length > 0
					? graphics.MeasureString( this.toolTipText, this.Font, maxWidth > 0 ? maxWidth : int.MaxValue, this.StringFormat )
					: SizeF.Empty;

				Rectangle rect = new Rectangle( 0, 0, (int)Math.Ceiling( textSize.Width ), (int)Math.Ceiling( textSize.Height ) );

				this.InflateForBorderAndMargin( ref rect, 1 );

				Size titleSize = this.CalcTitleSize( graphics, maxWidth );

				if ( !titleSize.IsEmpty )
				{
					rect.Width = Math.Max( rect.Width, titleSize.Width );
					rect.Height += titleSize.Height - 2 * this.TotalBorderWidth - DEFAULT_MARGIN;
				}

				return rect.Size;
			}
		}

		#endregion // Layout

		#region Show / Hide

		/// <summary>
		/// Shows the tip at the rectangle's location (its size when given, else measured up to
		/// <paramref name="maxWidth"/>), kept on the screen when the adjust flags say so and out of the
		/// exclusion rectangle in the excluded directions.
		/// </summary>
		public void Show( Rectangle rect, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, Point targetPoint, bool alignRight )
		{
			Size size = rect.Size.IsEmpty ? this.CalcSize( maxWidth ) : rect.Size;

			this.ShowAt( new Rectangle( rect.Location, size ), adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, targetPoint, alignRight );
		}

		/// <summary>
		/// Shows the tip under the mouse.
		/// </summary>
		public void Show( )
		{
			this.Show( new Rectangle( Cursor.Position, Size.Empty ), 0, true, true, true, Rectangle.Empty, false, false, Point.Empty, false );
		}

		/// <summary>
		/// Shows the tip at the screen location.
		/// </summary>
		public void Show( Point location )
		{
			this.Show( new Rectangle( location, Size.Empty ), 0, true, true, true, Rectangle.Empty, false, false, Point.Empty, false );
		}

		/// <summary>
		/// Shows the tip at the rectangle (see the overload with a target point), left aligned.
		/// </summary>
		public void Show( Rectangle rect, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			this.Show( rect, maxWidth, adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, rect.Location, false );
		}

		/// <summary>
		/// Shows the tip at the point (see the rectangle overloads), measured up to <paramref name="maxWidth"/>.
		/// </summary>
		public void Show( Point point, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			this.Show( new Rectangle( point, Size.Empty ), maxWidth, adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, point, false );
		}

		/// <summary>
		/// Shows the text the editor gives the owner's value.
		/// </summary>
		public void Show( Rectangle rect, bool calcEmbeddableEditorSize, bool adjustLeft, bool adjustTop, Rectangle exclusionRect, bool excludeX, bool excludeY, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext, bool alignRight )
		{
			if ( null != editor && null != editorOwner )
				this.ToolTipText = editor.DataValueToText( editorOwner.GetValue( editorOwnerContext ), editorOwner, editorOwnerContext );

			Size size = calcEmbeddableEditorSize || rect.Size.IsEmpty ? this.CalcSize( 0 ) : rect.Size;

			this.ShowAt( new Rectangle( rect.Location, size ), adjustLeft, adjustTop, false, exclusionRect, excludeX, excludeY, rect.Location, alignRight );
		}

		private void ShowAt( Rectangle bounds, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, Point targetPoint, bool alignRight )
		{
			if ( this.disposed )
				return;

			if ( alignRight )
				bounds.X -= bounds.Width;

			Rectangle workingArea = Screen.FromRectangle( bounds ).WorkingArea;

			if ( adjustWidth && bounds.Width > workingArea.Width )
				bounds.Width = workingArea.Width;

			if ( adjustLeft )
			{
				if ( bounds.Right > workingArea.Right )
					bounds.X = excludeX && !exclusionRect.IsEmpty ? exclusionRect.Left - bounds.Width : workingArea.Right - bounds.Width;

				if ( bounds.X < workingArea.Left )
					bounds.X = workingArea.Left;
			}

			if ( adjustTop )
			{
				if ( bounds.Bottom > workingArea.Bottom )
					bounds.Y = excludeY && !exclusionRect.IsEmpty ? exclusionRect.Top - bounds.Height : workingArea.Bottom - bounds.Height;

				if ( bounds.Y < workingArea.Top )
					bounds.Y = workingArea.Top;
			}

			ToolTipMetrics tipMetrics = this.ToolTipMetrics;
			tipMetrics.BalloonSize = bounds.Size;
			tipMetrics.Location = bounds.Location;
			tipMetrics.TargetPoint = targetPoint;

			// A balloon below its target points up to it from its top edge, one above it from its bottom edge.
			if ( this.IsBalloon )
				tipMetrics.CalloutVAlignment = targetPoint.Y <= bounds.Top ? ToolTipMetrics.CalloutVAlign.Top : ToolTipMetrics.CalloutVAlign.Bottom;

			if ( null == this.form || this.form.IsDisposed )
				this.form = new ToolTipFormEx( this, this.owningControl );

			this.form.AccessibleName = this.toolTipText;
			this.form.Bounds = tipMetrics.FinalRect;

			if ( null != this.owner && !this.owner.IsDisposed )
			{
				try
				{
					this.form.Owner = this.owner;
				}
				catch ( Exception )
				{
				}
			}

			try
			{
				// Shown without taking the focus where user32 is at hand.
				NativeWindowMethods.ShowWindow( this.form.Handle, NativeWindowMethods.SW.SHOWNA );
			}
			catch ( EntryPointNotFoundException )
			{
			}
			catch ( DllNotFoundException )
			{
			}

			this.form.Visible = true;
			this.form.Invalidate( );

			if ( null != this.ToolTipDisplayed )
				this.ToolTipDisplayed( this, EventArgs.Empty );
		}

		/// <summary>
		/// Raised when the tip has been shown.
		/// </summary>
		public event EventHandler ToolTipDisplayed;

		/// <summary>
		/// Hides the tip.
		/// </summary>
		public void Hide( )
		{
			if ( null != this.form && !this.form.IsDisposed && this.form.Visible )
				this.form.Hide( );
		}

		#endregion // Show / Hide

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if ( disposing && !this.disposed )
			{
				this.disposed = true;

				if ( null != this.form )
				{
					this.form.Dispose( );
					this.form = null;
				}

				if ( null != this.font )
					this.font.Dispose( );

				if ( null != this.titleFont )
					this.titleFont.Dispose( );

				this.font = null;
				this.titleFont = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose
	}
}
