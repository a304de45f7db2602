using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The box above the vertical scroll bar that is dragged down to split the rows into two row
	/// scroll regions.
	/// </summary>
	public class RowSplitBoxUIElement : SplitterUIElement
	{
		private RowScrollRegionsCollection rowScrollRegions;

		/// <summary>
		/// Creates the split box of the row scroll regions.
		/// </summary>
		public RowSplitBoxUIElement( UIElement parent, RowScrollRegionsCollection rowScrollRegions ) : base( parent, false )
		{
			this.rowScrollRegions = rowScrollRegions;
		}

		/// <summary>
		/// The layout's horizontal splitter bar appearance.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridLayout layout = null == this.rowScrollRegions ? null : this.rowScrollRegions.Layout;

			if ( null != layout )
				layout.MergeLayoutAppearances( ref appearance, ref requestedProps, UltraGridLayout.LayoutAppearanceIndex.SplitterBarHorizontalAppearance, StyleUtils.Role.RowScrollRegionSplitterBar, Infragistics.Win.AppStyling.RoleState.Normal );
		}

		/// <summary>
		/// The box has borders on all sides.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return Border3DSide.All; }
		}

		/// <summary>
		/// Dragged further than its own height, the box splits the rows where it is dropped.
		/// </summary>
		public override void ApplyAdjustment( Point delta )
		{
			if ( delta.Y > this.Rect.Height )
			{
				delta.Offset( this.Rect.Left, this.Rect.Top );
				this.rowScrollRegions.OnSplitBoxDrop( delta );
			}
		}

		/// <summary>
		/// Ends the edit mode before the drag starts.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool value = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			if ( null != this.rowScrollRegions )
				this.rowScrollRegions.Layout.ExitEditModeHelper( true, true );

			return value;
		}
	}
}
