/*
 * Remembers which tab of a tab control the user last had open by storing the selected tab's
 * caption under an entry in GlobalInststances.MyApplSoftwareRegKey, and on load it reselects the
 * visible tab whose caption matches. ControlOrg_UltraTabControl_TabLastUsedOrg builds the entry
 * name, then either reads the stored caption and passes it to
 * ControlOrg_UltraTabControl_TabSelect, or writes the current caption.
 */
using System.Runtime.CompilerServices;
using VALSALOR.Tools.JF_NullValues_NZ;
using VALSALOR.PlmJobManager.JobServer;
using System;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer
{
    static public class JfInfragisticsUltraWinTabToolsMod
    {


        public static void ControlOrg_UltraTabControl_TabLastUsedOrg( Infragistics.Win.UltraWinTabControl.UltraTabControl UltraTabControl_in, VALSALOR.Tools.LoadOrSave_Action doLoadOrSave, string Control_in_NameExtend = "")
        {
            

            string RegEntryName = UltraTabControl_in.Name + "_AktiveTab";
            if (!string.IsNullOrEmpty(Control_in_NameExtend))
            {
                // The prefix keeps entries apart when same-named controls sit on different forms,
                // e.g. "FormA" and "tabMain" give "FormA__tabMain_AktiveTab".
                RegEntryName = Control_in_NameExtend + "__" + RegEntryName;
            }

           
            switch (doLoadOrSave)
            {
                case VALSALOR.Tools.LoadOrSave_Action a_l when a_l == VALSALOR.Tools.LoadOrSave_Action.UserDefaultLoad:
                    {
                        // An empty result makes TabSelect do nothing, so the current tab stays
                        // selected.
                        var LastUsedSelectedTab = NullValues.Nz(GlobalInststances.MyApplSoftwareRegKey.GetValue(RegEntryName), "").ToString();

                        ControlOrg_UltraTabControl_TabSelect(UltraTabControl_in, LastUsedSelectedTab);

                        break;
                    }

                case VALSALOR.Tools.LoadOrSave_Action a_l when a_l == VALSALOR.Tools.LoadOrSave_Action.UserDefaultSave:
                    {
                        // The caption is stored rather than an index, so the saved choice still
                        // matches after tabs are reordered.
                        GlobalInststances.MyApplSoftwareRegKey.SetValue(RegEntryName,UltraTabControl_in.SelectedTab.Text );

                        break;
                    }

                // The application-default actions are accepted but store and load nothing.
                case VALSALOR.Tools.LoadOrSave_Action a_l when a_l == VALSALOR.Tools.LoadOrSave_Action.ApplicationDefaultLoad:break;
                case VALSALOR.Tools.LoadOrSave_Action a_l when a_l == VALSALOR.Tools.LoadOrSave_Action.ApplicationDefaultSave:break;
                default:break;
            }





        }

    

        public static void ControlOrg_UltraTabControl_TabSelect(Infragistics.Win.UltraWinTabControl.UltraTabControl UltraTabControl_in, string TabName)
        {
            if (!string.IsNullOrEmpty(TabName))
            {
                foreach (var XXTab in UltraTabControl_in.Tabs)
                {
                    // The match ignores case under the current culture, so "Details" matches a
                    // saved "DETAILS".
                    if (string.Equals(XXTab.Text ?? "", TabName, StringComparison.CurrentCultureIgnoreCase)==true)

                    {
                        // If the matching tab is hidden, the search stops without selecting any
                        // other tab.
                        if (XXTab.Visible == false)
                            {break;}

                        UltraTabControl_in.SelectedTab = XXTab;
                        break;    //Exit For
                    }

                }




            }




        }









    }








    
}
