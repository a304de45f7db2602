using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer.SettingsManager
{
    /// <summary>
    /// The job server's command-line arguments (GlobalInststances.MyAppl_CommandLineArgs): which server
    /// settings file to use and where its job client copy goes. Read anew from the arguments each time an
    /// object is made.
    /// </summary>
    public class CommandLineArgs_cls
    {
        private string _ServerSettingsXML_DPNE;
        private string _ClientSettingsXML_DPNE;

        public CommandLineArgs_cls()
        {
            object CLA_Obj = this;
            VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(GlobalInststances.MyAppl_CommandLineArgs, ref CLA_Obj);
        }

        [VALSALOR.Tools.CLA.Tools.Param("", @"..\01-BinServer.Custom\ServerSettings.xml", "full path to the JobServer settings file")]
        public string ServerSettingsXML_DPNE
        {
            get { return _ServerSettingsXML_DPNE; }
            set { _ServerSettingsXML_DPNE = value; }
        }

        /// <summary>
        /// Unless given, the server settings path with 01-BinServer replaced by 02-BinClient, as for the
        /// licence file (Settings_cls.JobClinetLicenceXML_DPNE).
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", @"..\02-BinClient.Custom\ServerSettings.xml", "full path to the JobClient copy of the settings file")]
        public string ClientSettingsXML_DPNE
        {
            get
            {
                if (string.IsNullOrEmpty(_ClientSettingsXML_DPNE))
                    return (ServerSettingsXML_DPNE ?? "").Replace("01-BinServer", "02-BinClient");
                return _ClientSettingsXML_DPNE;
            }
            set { _ClientSettingsXML_DPNE = value; }
        }
    }
}
