namespace Infragistics.Documents.Excel
{
	// The style part of the cell format data (with the style model, WorkbookStyle.cs: a cell or differential format is
	// based on a style - a value the format does not set shows the style's value; a format without a style shows the
	// workbook's Normal style (so a format based on the Normal style equals the same format without a style, and a format
	// that sets no value but is based on another style is not empty). A style's own format has no style.
	internal partial class WorksheetCellFormatData
	{
		private WorkbookStyle style;

		// The style the format counts as a user of while it is in the workbook's cell formats.
		private WorkbookStyle attachedStyle;

		/// <summary>
		/// The style the format is based on (null: the Normal style for a cell format, none for a style's format).
		/// </summary>
		internal WorkbookStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		/// <summary>
		/// Bases the format on the style without changing its values (a table area's differential format).
		/// </summary>
		internal void SetStyleInternal( WorkbookStyle style )
		{
			this.style = style;
		}

		// The style whose values show where the format sets none.
		private WorkbookStyle StyleResolved
		{
			get
			{
				if ( this.style != null )
					return this.style;

				if ( this.Type == WorksheetCellFormatType.StyleFormat || this.Workbook == null )
					return null;

				return this.Workbook.Styles.NormalStyle;
			}
		}

		partial void GetStyleValue( CellFormatValue value, ref object styleValue )
		{
			WorkbookStyle resolvedStyle = this.StyleResolved;
			if ( resolvedStyle != null && resolvedStyle.StyleFormatInternal != this )
				styleValue = resolvedStyle.StyleFormatInternal.GetValue( value );
		}

		// The style set on the format, where the Normal style counts as none (a format without a style shows it too).
		private WorkbookStyle OwnStyle
		{
			get { return this.style != null && this.style.IsNormalStyle ? null : this.style; }
		}

		partial void HasSameStyle( WorksheetCellFormatData other, ref bool isSameStyle )
		{
			isSameStyle = this.OwnStyle == other.OwnStyle;
		}

		/// <summary>
		/// The format joined the workbook's cell formats: it becomes a user of its style.
		/// </summary>
		internal void OnAddedToCellFormats()
		{
			this.OnRemovedFromCellFormats();

			this.attachedStyle = this.style;
			if ( this.attachedStyle != null )
				this.attachedStyle.OnChildFormatAttached();
		}

		/// <summary>
		/// The format left the workbook's cell formats: it is no user of its style any more.
		/// </summary>
		internal void OnRemovedFromCellFormats()
		{
			if ( this.attachedStyle != null )
				this.attachedStyle.OnChildFormatDetached();

			this.attachedStyle = null;
		}

		partial void HasOwnStyle( ref bool hasStyle )
		{
			hasStyle = this.OwnStyle != null;
		}

		partial void CopyStyleTo( WorksheetCellFormatData clone )
		{
			// A style of another workbook is not taken over.
			if ( this.style != null && this.style.Workbook == clone.Workbook )
				clone.style = this.style;
		}
	}
}
