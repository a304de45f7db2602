namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The property identifier (opid) of a property of an Office Art property table ([MS-ODRAW] OfficeArtFOPTEOPID
	/// and the property sets of 2.3). The specification's name of each property follows its member.
	/// </summary>
	internal enum PropertyType : ushort
	{
		TransformRotation = 0x0004,			// rotation
		TextLeft = 0x0081,					// dxTextLeft
		TextTop = 0x0082,					// dyTextTop
		TextRight = 0x0083,					// dxTextRight
		TextBottom = 0x0084,				// dyTextBottom
		TextBooleanProperties = 0x00BF,		// the Text Boolean Properties
		BLIPPictureId = 0x0104,				// pib
		BLIPName = 0x0105,					// pibName
		FillStyleColor = 0x0181,			// fillColor
		FillStyleOpacity = 0x0182,			// fillOpacity

		/// <summary>Fill Style Boolean Properties, whose last bit is fNoFillHitTest.</summary>
		FillStyleNoFillHitTest = 0x01BF,
		FillStyleBooleanProperties = FillStyleNoFillHitTest,

		LineStyleColor = 0x01C0,			// lineColor
		LineStyleOpacity = 0x01C1,			// lineOpacity

		/// <summary>Line Style Boolean Properties, whose last bit is fNoLineDrawDash.</summary>
		LineStyleNoLineDrawDash = 0x01FF,
		LineStyleBooleanProperties = LineStyleNoLineDrawDash,

		GroupShapeName = 0x0380,			// wzName
		GroupShapeDescription = 0x0381,		// wzDescription
		GroupShapeBooleanProperties = 0x03BF,	// the Group Shape Boolean Properties (fHidden, fPrint, ...)
		Office2007Data = 0x03A9,			// metroBlob, the Office Open XML form of the shape
	}
}
