using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel.ConfigSettings;
using VALSALOR.Tools;

[assembly: InternalsVisibleTo("JobManager.Tests")]

namespace CBSettingsMgr.Start
{
    /// <summary>
    /// Starts the CheckBox settings manager: the form Main with the customers' settings rows of the settings file named
    /// on the command line in its grid.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("CBSettingsMgr.exe <settings file>: the customers' settings rows (clsCBSetting) to show, in XML");
                return 2;
            }
            Application.EnableVisualStyles();
            CBSettingsMgr.Main frm = MainCreate(args[0]);
            if (frm == null)
            {
                return 1;
            }
            Application.Run(frm);
            return 0;
        }

        /// <summary>
        /// The form with a grid row (customer, SAP system and the settings object) per setting of the file (a list of
        /// clsCBSetting in XML, code page 1252, as the project's serialization writes it), added while IgnoreRowEnter
        /// is set; the grid enters its first row when the form is shown, which fills the fields. Null, with the error
        /// printed, when the file cannot be read.
        /// </summary>
        internal static CBSettingsMgr.Main MainCreate(string settings_DPNE)
        {
            var serialization = new JF_ObjectSerialization_cls();
            List<clsCBSetting> settings = serialization.ReadFromXML_DPNE<List<clsCBSetting>>(settings_DPNE, System.Text.Encoding.GetEncoding(1252));
            if (settings == null)
            {
                Console.Error.WriteLine("CBSettingsMgr.exe: cannot read " + settings_DPNE + ": " + (serialization.ReturnValues.Ex?.GetBaseException().Message ?? serialization.ReturnValues.ErrMsg));
                return null;
            }
            var frm = new CBSettingsMgr.Main();
            DataTable CBSettingsTable = (DataTable)frm.dgCloudBridgeSettings.DataSource;
            frm.IgnoreRowEnter = true;
            foreach (clsCBSetting setting in settings)
            {
                CBSettingsTable.Rows.Add(setting.CustomerName, setting.SAPSystem, setting);
            }
            frm.IgnoreRowEnter = false;
            return frm;
        }
    }
}
