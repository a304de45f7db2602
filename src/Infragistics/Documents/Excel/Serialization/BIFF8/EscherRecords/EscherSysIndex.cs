namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The system colour an Office Art colour names when its fSysIndex bit is set ([MS-ODRAW] OfficeArtCOLORREF):
	/// the index of the colour in the system's colour table.
	/// </summary>
	internal enum EscherSysIndex : byte
	{
		SystemColorScrollbar = 0,
		SystemColorActiveCaption = 2,
		SystemColorInactiveCaption = 3,
		SystemColorMenu = 4,
		SystemColorWindow = 5,
		SystemColorWindowFrame = 6,
		SystemColorMenuText = 7,
		SystemColorWindowText = 8,
		SystemColorCaptionText = 9,
		SystemColorHighlight = 13,
		SystemColorHighlightText = 14,
		SystemColorButtonFace = 15,
		SystemColorButtonShadow = 16,
		SystemColorGrayText = 17,
		SystemColorButtonText = 18,
		SystemColorInactiveCaptionText = 19,
		SystemColorButtonHighlight = 20,
		SystemColor3DLight = 22,
		SystemColorInfoText = 23,
		SystemColorInfoBackground = 24,
	}
}
