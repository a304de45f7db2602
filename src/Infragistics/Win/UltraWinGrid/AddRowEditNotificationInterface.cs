namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AddRowEditNotificationInterface setting.
	/// </summary>
	public enum AddRowEditNotificationInterface
	{
		Default,
		ICancelAddNewAndIEditableObject,
		ICancelAddNewOrIEditableObject,
		IEditableObjectAndICancelAddNew,
		IEditableObjectOrICancelAddNew
	}
}
