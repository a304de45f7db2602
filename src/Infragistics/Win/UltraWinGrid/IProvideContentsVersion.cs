namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A list that counts the changes to its contents.
	/// </summary>
	public interface IProvideContentsVersion
	{
		/// <summary>
		/// A number that changes whenever the contents change.
		/// </summary>
		int ContentsVersion { get; }
	}
}
