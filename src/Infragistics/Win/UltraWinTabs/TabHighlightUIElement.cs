using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The highlight a tab row puts beneath the hot tracked tab of the styles that use one
	/// (<see cref="TabManager.UsesTabHighlightElement"/>): a glow of the highlight colour that
	/// fades from the side of the tab facing the client area, left out when the manager
	/// suppresses the glow of the tab.
	/// </summary>
	public class TabHighlightUIElement : UIElement
	{
		#region Private Members

		// The alpha of the glow where it is strongest.
		private const int GlowAlpha = 96;

		private ITabItem tab;
		private TabManager tabManager;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the highlight of a tab.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="tab">The highlighted tab.</param>
		/// <param name="tabManager">The manager of the tab.</param>
		public TabHighlightUIElement( UIElement parent, ITabItem tab, TabManager tabManager ) : base( parent )
		{
			this.tab = tab;
			this.tabManager = tabManager;
			this.PrimaryContext = tab;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Draws the glow.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;

			if ( null == this.tabManager || null == this.tab || rect.Width <= 0 || rect.Height <= 0 ||
				this.tabManager.ShouldSuppressTabHighlightGlow( this.tab ) )
				return;

			float angle;

			// The glow is strongest on the side of the tab that faces the client area.
			switch ( this.tabManager.TabOrientationResolved )
			{
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
					angle = 270f;
					break;

				case TabOrientation.LeftTop:
				case TabOrientation.LeftBottom:
					angle = 0f;
					break;

				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
					angle = 180f;
					break;

				default:
					angle = 90f;
					break;
			}

			Color glowColor = Color.FromArgb( GlowAlpha, SystemColors.Highlight );

			using ( LinearGradientBrush brush = new LinearGradientBrush( rect, Color.Transparent, glowColor, angle ) )
				drawParams.Graphics.FillRectangle( brush, rect );
		}

		/// <summary>
		/// The highlight has no borders.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // Base Class Overrides
	}
}
