namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type PresetLineDashVal of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PresetLineDashVal
	{
		solid,
		dot,
		dash,
		lgDash,
		dashDot,
		lgDashDot,
		lgDashDotDot,
		sysDash,
		sysDot,
		sysDashDot,
		sysDashDotDot,
	}
}
