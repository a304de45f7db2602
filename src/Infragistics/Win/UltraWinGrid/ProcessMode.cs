namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// When rows are sorted, filtered or grouped again after a change of their settings.
	/// </summary>
	public enum ProcessMode
	{
		/// <summary>
		/// Each rows collection is processed when it is next used.
		/// </summary>
		Lazy,

		/// <summary>
		/// All rows are processed at once.
		/// </summary>
		Synchronous,

		/// <summary>
		/// The expanded rows are processed at once, the others when they are next used.
		/// </summary>
		SynchronousExpanded
	}
}
