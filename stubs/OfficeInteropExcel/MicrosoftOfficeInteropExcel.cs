// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel), part of the Office host program, not to be
// had here. The CheckBox settings' script editor (CB_SettingsManager/PropertyControl/CB_VBA_Editor_NEW) names only its
// namespace, in a using alias.
namespace Microsoft.Office.Interop.Excel
{
}
