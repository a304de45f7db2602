namespace Infragistics.Documents.Excel.Sorting
{
	internal interface ISortSettingsOwner
	{
	}
}
