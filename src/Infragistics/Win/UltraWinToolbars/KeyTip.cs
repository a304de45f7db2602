using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The key tip of a provider: the letters that activate it, shown in a small box placed by the provider's location
	/// and alignment (in screen coordinates).
	/// </summary>
	internal class KeyTip : IDisposable
	{
		/// <summary>
		/// The space between the text and the box's border.
		/// </summary>
		private const int Padding = 3;

		private KeyTipManager manager;
		private IKeyTipProvider provider;
		private string value;
		private Rectangle cachedRect = Rectangle.Empty;
		private Region region;
		private KeyTipUIElement uiElement;

		internal KeyTip( KeyTipManager manager, IKeyTipProvider provider )
		{
			this.manager = manager;
			this.provider = provider;
		}

		internal IKeyTipProvider Provider
		{
			get { return this.provider; }
		}

		internal KeyTipManager Manager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// The letters of the key tip; null until the manager gives it some.
		/// </summary>
		internal string Value
		{
			get { return this.value; }
			set
			{
				if ( value == this.value )
					return;

				this.value = value;
				this.ResetCachedRect();
			}
		}

		/// <summary>
		/// Shown while its provider is and its value starts with the letters typed so far.
		/// </summary>
		internal bool IsVisible
		{
			get
			{
				if ( string.IsNullOrEmpty( this.value ) || !this.provider.IsVisible )
					return false;

				string typed = this.manager.CurrentKeyTipValue;
				return string.IsNullOrEmpty( typed ) || this.value.StartsWith( typed, StringComparison.CurrentCultureIgnoreCase );
			}
		}

		internal Font Font
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.manager.ToolbarsManager;
				return toolbarsManager != null ? toolbarsManager.MenuFont : SystemInformation.MenuFont;
			}
		}

		/// <summary>
		/// The box of the key tip in screen coordinates.
		/// </summary>
		internal Rectangle Rect
		{
			get
			{
				if ( this.cachedRect.IsEmpty )
					this.cachedRect = this.CalculateRect();

				return this.cachedRect;
			}
		}

		/// <summary>
		/// The area of the box, in screen coordinates.
		/// </summary>
		internal Region Region
		{
			get
			{
				if ( this.region == null )
					this.region = new Region( this.Rect );

				return this.region;
			}
		}

		internal KeyTipUIElement UIElement
		{
			get
			{
				if ( this.uiElement == null )
					this.uiElement = new KeyTipUIElement( this );

				return this.uiElement;
			}
		}

		/// <summary>
		/// Has the box placed again (after the provider moved or the value changed).
		/// </summary>
		internal void ResetCachedRect()
		{
			this.cachedRect = Rectangle.Empty;

			if ( this.region != null )
			{
				this.region.Dispose();
				this.region = null;
			}
		}

		private Rectangle CalculateRect()
		{
			Size textSize = TextRenderer.MeasureText( this.value ?? string.Empty, this.Font );
			Size size = new Size( textSize.Width + Padding * 2, textSize.Height + Padding );
			Point location = this.provider.Location;
			ContentAlignment alignment = this.provider.Alignment;

			int x = location.X;
			int y = location.Y;

			switch ( alignment )
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					x -= size.Width / 2;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					x -= size.Width;
					break;
			}

			switch ( alignment )
			{
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					y -= size.Height / 2;
					break;
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					y -= size.Height;
					break;
			}

			return new Rectangle( new Point( x, y ), size );
		}

		public void Dispose()
		{
			this.ResetCachedRect();

			if ( this.uiElement != null )
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}
		}
	}
}
