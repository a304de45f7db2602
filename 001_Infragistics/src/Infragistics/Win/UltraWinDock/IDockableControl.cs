namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A control that says whether it may be docked.
	/// </summary>
	public interface IDockableControl
	{
		/// <summary>
		/// True if the control may be docked.
		/// </summary>
		bool AllowDocking { get; }
	}
}
