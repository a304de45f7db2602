namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The customize dialog the manager shows when its code may call the Windows API.
	/// </summary>
	internal class CustomizeDialogEx : CustomizeDialog
	{
		internal CustomizeDialogEx( UltraToolbarsManager toolbarsManager, bool designMode ) : base( toolbarsManager, designMode )
		{
		}
	}
}
