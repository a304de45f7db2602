namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type CalendarType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_CalendarType
	{
		none,
		gregorian,
		gregorianUs,
		japan,
		taiwan,
		korea,
		hijri,
		thai,
		hebrew,
		gregorianMeFrench,
		gregorianArabic,
		gregorianXlitEnglish,
		gregorianXlitFrench,
		saka,
	}
}
