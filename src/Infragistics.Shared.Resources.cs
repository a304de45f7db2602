/// <summary>
/// Exposes one static ResourceCustomizer, created once when the class is initialized and shared by
/// all code that reads this field.
/// </summary>
internal class Resources {
    public Resources() {
    }

    internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}
