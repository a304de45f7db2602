using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where a vertical and a horizontal splitter bar cross: dragging it moves both bars.
	/// </summary>
	public abstract class SplitterIntersectionUIElement : AdjustableUIElement
	{
		private SplitterUIElement verticalSplitter;
		private SplitterUIElement horizontalSplitter;

		internal SplitterIntersectionUIElement( UIElement parent, SplitterUIElement verticalSplitter, SplitterUIElement horizontalSplitter )
			: base( parent, true, true )
		{
			this.Initialize( verticalSplitter, horizontalSplitter );
		}

		/// <summary>
		/// Ties the element to the two splitter bars and covers their crossing.
		/// </summary>
		internal void Initialize( SplitterUIElement verticalSplitter, SplitterUIElement horizontalSplitter )
		{
			this.verticalSplitter = verticalSplitter;
			this.horizontalSplitter = horizontalSplitter;

			if ( null != verticalSplitter && null != horizontalSplitter )
				this.Rect = Rectangle.Intersect( verticalSplitter.Rect, horizontalSplitter.Rect );
		}

		/// <summary>
		/// The vertical splitter bar.
		/// </summary>
		internal SplitterUIElement VerticalSplitter
		{
			get { return this.verticalSplitter; }
		}

		/// <summary>
		/// The horizontal splitter bar.
		/// </summary>
		internal SplitterUIElement HorizontalSplitter
		{
			get { return this.horizontalSplitter; }
		}

		/// <summary>
		/// Moves both bars: the vertical one across, the horizontal one down.
		/// </summary>
		public override void ApplyAdjustment( Point delta )
		{
			if ( null != this.verticalSplitter && 0 != delta.X )
				this.verticalSplitter.ApplyAdjustment( new Point( delta.X, 0 ) );

			if ( null != this.horizontalSplitter && 0 != delta.Y )
				this.horizontalSplitter.ApplyAdjustment( new Point( 0, delta.Y ) );
		}
	}
}
