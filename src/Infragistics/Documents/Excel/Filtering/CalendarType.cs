/*
 * Calendar systems a filter can name; None is first, so it is the default value.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	public enum CalendarType
	{
		None,
		Gregorian,
		GregorianArabic,
		GregorianMeFrench,
		GregorianUs,
		GregorianXlitEnglish,
		GregorianXlitFrench,
		Hebrew,
		Hijri,
		Japan,
		Korea,
		Saka,
		Taiwan,
		Thai,
	}
}
