namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type LightRigType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_LightRigType
	{
		legacyFlat1,
		legacyFlat2,
		legacyFlat3,
		legacyFlat4,
		legacyNormal1,
		legacyNormal2,
		legacyNormal3,
		legacyNormal4,
		legacyHarsh1,
		legacyHarsh2,
		legacyHarsh3,
		legacyHarsh4,
		threePt,
		balanced,
		soft,
		harsh,
		flood,
		contrasting,
		morning,
		sunrise,
		sunset,
		chilly,
		freezing,
		flat,
		twoPt,
		glow,
		brightRoom,
	}
}
