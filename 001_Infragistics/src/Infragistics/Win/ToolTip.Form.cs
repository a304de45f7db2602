using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The tool tip's right margin and the forms of Show that place it at a point.
	/// </summary>
	public partial class ToolTip
	{
		private int rightMargin = -1;

		/// <summary>
		/// The space right of the text; a negative value (the default) takes the standard margin.
		/// </summary>
		public int RightMargin
		{
			get { return this.rightMargin; }
			set { this.rightMargin = value; }
		}

		/// <summary>
		/// Shows the tip at the point, measured up to <paramref name="maxWidth"/> (see the overload with a
		/// rectangle and a target point).
		/// </summary>
		public void Show( Point location, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY, bool alignRight )
		{
			this.Show( new Rectangle( location, Size.Empty ), maxWidth, adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, location, alignRight );
		}

		/// <summary>
		/// Shows the tip at the point, left aligned.
		/// </summary>
		public void Show( Point location, int maxWidth, bool adjustLeft, bool adjustTop, bool adjustWidth, Rectangle exclusionRect, bool excludeX, bool excludeY )
		{
			this.Show( location, maxWidth, adjustLeft, adjustTop, adjustWidth, exclusionRect, excludeX, excludeY, false );
		}
	}
}
