namespace Infragistics.Documents.Excel.Serialization
{
	public enum WorksheetTableStyleArea
	{
		RowStripe,
		RowStripeSecond,
		ColumnStripe,
		ColumnStripeSecond,
		AlternateRowStripe,
		AlternateColumnStripe,
	}
}
