/*
 * Ways a rule's error treats a bad value; zero, Stop, is a rule's default.
 */
namespace Infragistics.Documents.Excel
{
	public enum DataValidationErrorStyle
	{
		Stop,
		Warning,
		Information,
	}
}
