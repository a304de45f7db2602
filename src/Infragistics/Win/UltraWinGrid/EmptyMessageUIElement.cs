using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The message the grid shows where there are no rows to show: no data source, no rows in
	/// it, or no row left by the filters.
	/// </summary>
	public class EmptyMessageUIElement : UIElement
	{
		/// <summary>
		/// Why there are no rows.
		/// </summary>
		public enum EmptyMessageType
		{
			/// <summary>
			/// The grid has no data source.
			/// </summary>
			NoDataSource,

			/// <summary>
			/// The data source has no rows.
			/// </summary>
			NoRows,

			/// <summary>
			/// The filters leave no row.
			/// </summary>
			NoVisibleRows
		}

		private EmptyMessageType messageType;
		private RowsCollection rows;

		internal EmptyMessageUIElement( UIElement parent, EmptyMessageType messageType, RowsCollection rows ) : base( parent )
		{
			this.messageType = messageType;
			this.rows = rows;
		}

		/// <summary>
		/// Why there are no rows.
		/// </summary>
		public EmptyMessageType MessageType
		{
			get { return this.messageType; }
		}

		/// <summary>
		/// The text of the message: the layout's text for no data source, else the band's text for
		/// no rows or no visible rows.
		/// </summary>
		public string Text
		{
			get
			{
				UltraGridLayout layout = (UltraGridLayout)this.GetContext( typeof( UltraGridLayout ), true );
				UltraGridBand band = null == this.rows ? null : this.rows.Band;

				switch ( this.messageType )
				{
					case EmptyMessageType.NoRows:
						return null == band ? string.Empty : band.NoRowsInDataSourceMessageTextResolved;
					case EmptyMessageType.NoVisibleRows:
						return null == band ? string.Empty : band.NoVisibleRowsMessageTextResolved;
					default:
						return null == layout ? string.Empty : layout.NoDataSourceMessageText;
				}
			}
		}

		/// <summary>
		/// Draws the message centred in the element.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			string text = this.Text;

			if ( string.IsNullOrEmpty( text ) )
				return;

			Color foreColor = drawParams.AppearanceData.ForeColor;
			if ( foreColor.IsEmpty )
				foreColor = SystemColors.GrayText;

			Font font = null == this.Control ? SystemFonts.DefaultFont : this.Control.Font;

			TextRenderer.DrawText( drawParams.Graphics, text, font, this.RectInsideBorders, foreColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak );
		}
	}
}
