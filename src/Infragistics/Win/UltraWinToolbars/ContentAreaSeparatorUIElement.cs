/*
 * Draws the separator as a plain filled element with the system ControlLight back color.
 * SetParentInternal lets an existing separator move under another parent.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The line between two columns of the back stage's content area.
	/// </summary>
	public class ContentAreaSeparatorUIElement : UIElement
	{
		internal ContentAreaSeparatorUIElement( UIElement parent ) : base( parent )
		{
		}

		internal void SetParentInternal( UIElement parent )
		{
			this.SetParent( parent );
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Sets the color only while it is still requested, then clears the flag.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
	}
}
