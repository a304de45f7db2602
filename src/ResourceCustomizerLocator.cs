using Infragistics.Shared;

/// <summary>
/// Holds the resource customizer used when looking up localized strings.
/// </summary>
internal class ResourceCustomizerLocator
{
	/// <summary>
	/// One customizer is shared by every string lookup in the process.
	/// </summary>
	internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}
