namespace Infragistics.Win
{
	/// <summary>
	/// The direction in which the characters of a text follow one another.
	/// </summary>
	public enum TextFlowDirection
	{
		Horizontal,
		Vertical
	}
}
