namespace Infragistics.Win
{
	/// <summary>
	/// The image a tool tip shows beside its title: the default one, none, or the custom image.
	/// </summary>
	public enum ToolTipImage
	{
		Default,
		None,
		Custom
	}
}
