namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type TableStyleType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TableStyleType
	{
		wholeTable,
		headerRow,
		totalRow,
		firstColumn,
		lastColumn,
		firstRowStripe,
		secondRowStripe,
		firstColumnStripe,
		secondColumnStripe,
		firstHeaderCell,
		lastHeaderCell,
		firstTotalCell,
		lastTotalCell,
		firstSubtotalColumn,
		secondSubtotalColumn,
		thirdSubtotalColumn,
		firstSubtotalRow,
		secondSubtotalRow,
		thirdSubtotalRow,
		blankRow,
		firstColumnSubheading,
		secondColumnSubheading,
		thirdColumnSubheading,
		firstRowSubheading,
		secondRowSubheading,
		thirdRowSubheading,
		pageFieldLabels,
		pageFieldValues,
	}
}
