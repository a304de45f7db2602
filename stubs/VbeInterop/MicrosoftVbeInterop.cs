// Stand-in for the VBA editor's interop assembly (Microsoft.Vbe.Interop), part of the Office host program, not to be
// had here. The CheckBox settings' script editor (CB_SettingsManager/PropertyControl/CB_VBA_Editor_NEW) names only its
// namespace, in its using directives.
namespace Microsoft.Vbe.Interop
{
}
