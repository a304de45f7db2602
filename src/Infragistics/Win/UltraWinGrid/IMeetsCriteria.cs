namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A test an item must pass to be enumerated by the grid's filtering enumerators.
	/// </summary>
	internal interface IMeetsCriteria
	{
		/// <summary>True when the item passes the test.</summary>
		bool MeetsCriteria( object item );
	}
}
