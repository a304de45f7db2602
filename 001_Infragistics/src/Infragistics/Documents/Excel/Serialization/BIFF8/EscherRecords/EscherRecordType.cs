namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The type of an Office Art record of the drawing records of a BIFF8 workbook: the recType of the record header
	/// ([MS-ODRAW] OfficeArtRecordHeader). The specification's name of each record follows its member.
	/// </summary>
	internal enum EscherRecordType : ushort
	{
		PropertyTable1 = 0xF00B,			// OfficeArtFOPT, the primary properties of a shape
		Regroup = 0xF118,					// OfficeArtFRITContainer, the regroup items
		Selections = 0xF119,				// OfficeArtFDGSL, the selection of a drawing
		PropertyTable2 = 0xF121,			// OfficeArtSecondaryFOPT
		PropertyTable3 = 0xF122,			// OfficeArtTertiaryFOPT (also of the drawing group)
	}
}
