using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A control of the row edit template that stands for one column: it shows the text of the
	/// template row's cell in that column, and is turned off while the cell cannot be edited.
	/// </summary>
	[ToolboxItem( true )]
	public class UltraGridCellProxy : Control
	{
		private string columnKey = string.Empty;
		private UltraGridRowEditTemplate template;

		/// <summary>
		/// The key of the column the proxy stands for.
		/// </summary>
		[DefaultValue( "" )]
		public string ColumnKey
		{
			get { return this.columnKey; }
			set
			{
				this.columnKey = null == value ? string.Empty : value;
				this.Dirty();
			}
		}

		/// <summary>
		/// The row edit template the proxy is in.
		/// </summary>
		internal UltraGridRowEditTemplate Template
		{
			get { return this.template; }
			set
			{
				this.template = value;
				this.Dirty();
			}
		}

		/// <summary>
		/// The column the proxy stands for, in the template's band, or null.
		/// </summary>
		internal UltraGridColumn Column
		{
			get
			{
				UltraGridBand band = null == this.template ? null : this.template.Band;

				if ( null == band || this.columnKey.Length == 0 || !band.Columns.Exists( this.columnKey ) )
					return null;

				return band.Columns[ this.columnKey ];
			}
		}

		/// <summary>
		/// Shows the current text of the template row's cell.
		/// </summary>
		internal void Dirty()
		{
			UltraGridColumn column = this.Column;
			UltraGridRow row = null == this.template ? null : this.template.Row;

			this.Text = null == column || null == row ? string.Empty : row.GetCellText( column );
			this.Invalidate();
		}

		/// <summary>
		/// Turns the proxy off while the template row's cell cannot be edited.
		/// </summary>
		internal void VerifyEnabledState()
		{
			UltraGridColumn column = this.Column;
			UltraGridRow row = null == this.template ? null : this.template.Row;

			this.Enabled = null != column && null != row && !row.IsDisabled;
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			TextRenderer.DrawText( e.Graphics, this.Text, this.Font, this.ClientRectangle,
				this.Enabled ? this.ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left );
		}
	}
}
