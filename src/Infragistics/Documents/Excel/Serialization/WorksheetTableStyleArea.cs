namespace Infragistics.Documents.Excel.Serialization
{
	// The areas of a table style. The .xlsx styles part casts a tableStyleElement's type (ST_TableStyleType, ECMA-376
	// Part 1 18.18.82) to this type and keeps the values defined here, so the values are those of the first thirteen
	// members of ST_TableStyleType, the ones a table style of a table has. The second row and column stripes are named
	// AlternateRowStripe/AlternateColumnStripe by the .xlsx load and save and RowStripeSecond/ColumnStripeSecond by the
	// .xls load; both names stand for the same area.
	public enum WorksheetTableStyleArea
	{
		WholeTable = 0,
		HeaderRow = 1,
		TotalRow = 2,
		FirstColumn = 3,
		LastColumn = 4,
		RowStripe = 5,
		AlternateRowStripe = 6,
		ColumnStripe = 7,
		AlternateColumnStripe = 8,
		FirstHeaderCell = 9,
		LastHeaderCell = 10,
		FirstTotalCell = 11,
		LastTotalCell = 12,
		RowStripeSecond = AlternateRowStripe,
		ColumnStripeSecond = AlternateColumnStripe,
	}
}
