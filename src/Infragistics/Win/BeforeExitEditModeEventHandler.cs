namespace Infragistics.Win
{
	/// <summary>
	/// Handles the event an editor fires before it leaves edit mode.
	/// </summary>
	public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
}
