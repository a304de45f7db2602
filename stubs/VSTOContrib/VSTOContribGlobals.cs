// Stand-in for VSTOContrib (VSTOContrib.Core, a library for Office add-ins on the Office host program). The CheckBox settings' script editor (CB_SettingsManager/PropertyControl/CB_VBA_Editor_NEW) names only its
// Globals type, in a using alias.
namespace VSTOContrib.Core.Wrappers
{
    public static class Globals
    {
    }
}
