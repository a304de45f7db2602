namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Where the white space of a PtgAttrSpace token stands and what it is (MS-XLS PtgAttrSpaceType).
	/// </summary>
	internal enum WhitespaceType : byte
	{
		SpacesBeforeNextToken = 0x00,
		CarriageReturnsBeforeNextToken = 0x01,
		SpacesBeforeOpeningParens = 0x02,
		CarriageReturnsBeforeOpeningParens = 0x03,
		SpacesBeforeClosingParens = 0x04,
		CarriageReturnsBeforeClosingParens = 0x05,
		SpacesFollowEqualitySign = 0x06,
	}
}
