// Stand-in for the pivot grid's flat data source (Infragistics.Olap.FlatData): the grid tools
// (JF_Infragistics_UltraWinGrid_Tools_mod.PivotLayout_LoadOrSave) load and save its customizations as text. Only those
// two members: the source keeps the customizations text it was given and gives it back.
namespace Infragistics.Olap.FlatData
{
    public class FlatDataSource
    {
        private string customizations = string.Empty;

        public void LoadCustomizations(string customizations_p)
        {
            customizations = customizations_p ?? string.Empty;
        }

        public string SaveCustomizations()
        {
            return customizations;
        }
    }
}
