using System;
using System.Drawing;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The separator a tab row draws between two tabs when the provider shows button separators:
	/// an etched line (a dark line beside a light one) across the middle of its rectangle, upright
	/// when <see cref="Vertical"/> is set, else lying.
	/// </summary>
	public class TabSeparatorUIElement : UIElement
	{
		#region Private Members

		private bool vertical;
		private ITabItem tabAfter;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a separator in the given parent element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public TabSeparatorUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// True draws the line upright (the separator lies between two tabs side by side).
		/// </summary>
		public bool Vertical
		{
			get { return this.vertical; }
			set
			{
				if ( value != this.vertical )
				{
					this.vertical = value;
					this.Invalidate( );
				}
			}
		}

		/// <summary>
		/// The tab after the separator.
		/// </summary>
		public ITabItem TabAfter
		{
			get { return this.tabAfter; }
			set { this.tabAfter = value; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>
		/// Draws the etched line.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			Pen dark = drawParams.GetPen( DrawCache.PenType.Solid, SystemColors.ControlDark );
			Pen light = drawParams.GetPen( DrawCache.PenType.Solid, SystemColors.ControlLightLight );

			if ( this.vertical )
			{
				int x = rect.X + ( rect.Width - 2 ) / 2;
				drawParams.Graphics.DrawLine( dark, x, rect.Top, x, rect.Bottom - 1 );
				drawParams.Graphics.DrawLine( light, x + 1, rect.Top, x + 1, rect.Bottom - 1 );
			}
			else
			{
				int y = rect.Y + ( rect.Height - 2 ) / 2;
				drawParams.Graphics.DrawLine( dark, rect.Left, y, rect.Right - 1, y );
				drawParams.Graphics.DrawLine( light, rect.Left, y + 1, rect.Right - 1, y + 1 );
			}
		}

		#endregion // Base Class Overrides
	}
}
