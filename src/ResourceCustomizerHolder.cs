/// <summary>
/// A simple static structure for containing the customizer.
/// </summary>
internal class ResourceCustomizerHolder
{
	/// <summary>
	/// A single shared instance is created once when the type is first used.
	/// </summary>
	internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}
