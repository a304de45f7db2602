using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The form of Show that places the tip at a point, aligned right or left.
	/// </summary>
	public partial class ToolTip
	{
		/// <summary>
		/// Shows the tip at the point, measured up to <paramref name="maxWidth"/> (see the overload with a
		/// rectangle and a target point).
		/// </summary>
		public void Show( Point location, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, bool alignRight )
		{
			this.Show( new Rectangle( location, Size.Empty ), maxWidth, adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, location, alignRight );
		}
	}
}
