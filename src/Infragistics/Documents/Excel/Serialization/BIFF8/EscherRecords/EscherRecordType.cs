namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The type of an Office Art record of the drawing records of a BIFF8 workbook: the recType of the record header
	/// ([MS-ODRAW] OfficeArtRecordHeader). The specification's name of each record follows its member.
	/// </summary>
	internal enum EscherRecordType : ushort
	{
		DrawingGroupContainer = 0xF000,		// OfficeArtDggContainer, the drawing group of the workbook globals
		BStoreContainer = 0xF001,			// OfficeArtBStoreContainer, the pictures of the drawing group
		DrawingContainer = 0xF002,			// OfficeArtDgContainer, the drawing of a sheet
		GroupContainer = 0xF003,			// OfficeArtSpgrContainer, a group of shapes
		ShapeContainer = 0xF004,			// OfficeArtSpContainer, a shape
		SolverContainer = 0xF005,			// OfficeArtSolverContainer, the rules of a drawing
		DrawingGroup = 0xF006,				// OfficeArtFDGGBlock, the shape id clusters of the drawings
		BStoreEntry = 0xF007,				// OfficeArtFBSE, a picture of the drawing group
		Drawing = 0xF008,					// OfficeArtFDG, the number of shapes and last shape id of a drawing
		GroupShape = 0xF009,				// OfficeArtFSPGR, the coordinates of a group's children
		Shape = 0xF00A,						// OfficeArtFSP, the type, id and flags of a shape
		PropertyTable1 = 0xF00B,			// OfficeArtFOPT, the primary properties of a shape
		ClientTextbox = 0xF00D,				// OfficeArtClientTextbox, the text of the shape follows in a TXO record
		ChildAnchor = 0xF00F,				// OfficeArtChildAnchor, the place of a shape in its group
		ClientAnchor = 0xF010,				// OfficeArtClientAnchorSheet, the place of a shape on the sheet
		ClientData = 0xF011,				// OfficeArtClientData, the object of the shape follows in an OBJ record
		CalloutRule = 0xF017,				// OfficeArtFCalloutRule
		BlipFirst = 0xF018,					// the first type of an OfficeArtBlip record, a picture's data
		BlipJpeg = 0xF01D,					// OfficeArtBlipJPEG
		BlipPng = 0xF01E,					// OfficeArtBlipPNG
		BlipDib = 0xF01F,					// OfficeArtBlipDIB
		BlipTiff = 0xF029,					// OfficeArtBlipTIFF
		BlipJpegCmyk = 0xF02A,				// OfficeArtBlipJPEG in CMYK
		BlipLast = 0xF117,					// the last type of an OfficeArtBlip record
		Regroup = 0xF118,					// OfficeArtFRITContainer, the regroup items
		Selections = 0xF119,				// OfficeArtFDGSL, the selection of a drawing
		PropertyTable2 = 0xF121,			// OfficeArtSecondaryFOPT
		PropertyTable3 = 0xF122,			// OfficeArtTertiaryFOPT (also of the drawing group)
	}
}
