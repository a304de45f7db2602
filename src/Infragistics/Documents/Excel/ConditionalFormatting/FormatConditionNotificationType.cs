/*
 * Which cell changes a format condition is notified of: those in its region, any, or none.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionNotificationType
	{
		WhenCellInRegionChanges,
		WhenAnyCellChanges,
		NoneRquired,
	}
}
