namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Where a quick customize tool's popup opened, relative to the tool.
	/// </summary>
	internal enum DropDownLocation
	{
		/// <summary>Below the tool.</summary>
		Below,
		/// <summary>Above the tool.</summary>
		Above,
		/// <summary>On the tool's left.</summary>
		Left,
		/// <summary>On the tool's right.</summary>
		Right,
	}
}
