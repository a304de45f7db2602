using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The row selector at the left of a row: drawn as a header, with the icon of the row's state
	/// (active, changed, add row).
	/// </summary>
	public abstract class RowSelectorUIElementBase : UIElement
	{
		/// <summary>
		/// Where the row's state icon is drawn.
		/// </summary>
		protected Rectangle rowIndicatorIconRect = Rectangle.Empty;

		internal RowSelectorUIElementBase( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The row the selector belongs to.
		/// </summary>
		public UltraGridRow Row
		{
			get { return (UltraGridRow)this.GetContext( typeof( UltraGridRow ), true ); }
		}

		/// <summary>
		/// The band's row selector border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraGridRow row = this.Row;
				return null == row ? UIElementBorderStyle.Default : row.Band.BorderStyleRowSelectorResolved;
			}
		}

		/// <summary>
		/// The header style the selector's background is drawn with: the band's row selector
		/// style.
		/// </summary>
		protected virtual HeaderStyle HeaderStyle
		{
			get
			{
				UltraGridRow row = this.Row;
				return null == row ? HeaderStyle.Default : row.Band.RowSelectorStyleResolved;
			}
		}

		/// <summary>
		/// The row's appearance, as the selector's.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraGridRow row = this.Row;

			if ( null != row )
				row.ResolveAppearance( ref appearance, ref requestedProps, false, false, false );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resolves the selector's appearance, for the elements drawn in it.
		/// </summary>
		internal void InternalInitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The icon area is the whole inside of the selector.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.rowIndicatorIconRect = this.RectInsideBorders;
		}

		/// <summary>
		/// The icon of the row's state: the active row's arrow, the pencil of a changed row, the
		/// add row's star, or none.
		/// </summary>
		private Image GetRowStateImage()
		{
			UltraGridRow row = this.Row;
			RowSelectorImageInfo images = null == row || null == row.Layout ? null : row.Layout.RowSelectorImages;

			if ( null == images )
				return null;

			bool active = row.IsActiveRowInternal;

			if ( row.IsAddRow )
				return active ? images.ActiveAndAddNewRowImageResolved : images.AddNewRowImageResolved;

			if ( row.DataChanged )
				return active ? images.ActiveAndDataChangedImageResolved : images.DataChangedImageResolved;

			return active ? images.ActiveRowImageResolved : null;
		}

		/// <summary>
		/// Draws the icon of the row's state, centred in the icon area.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Image image = this.GetRowStateImage();

			if ( null == image || this.rowIndicatorIconRect.IsEmpty )
				return;

			Rectangle rect = new Rectangle( Point.Empty, image.Size );
			DrawUtility.AdjustHAlign( HAlign.Center, ref rect, this.rowIndicatorIconRect );
			DrawUtility.AdjustVAlign( VAlign.Middle, ref rect, this.rowIndicatorIconRect );
			drawParams.Graphics.DrawImage( image, rect );
		}
	}
}
