/*
 * Holds the command line settings for a data quality tool run. The constructor reads the
 * application's command line arguments and hands them, with this instance, to ApplCLAs_Parse,
 * keeping its result in the inherited hasAnyValideArguments flag. The two string properties carry
 * Param attributes with a path and a description for that parsing.
 */
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;

namespace JobManager.CmdTools.DataQuality.SettingsManager
{
    using System.Collections.ObjectModel;
    
    /// <summary>
    /// Klasse zum Verarbeiten von CommandLine Parametern
    /// </summary>
    public class CommandLineArguments_cls : VALSALOR.Tools.CLA.CLA_Base_cls {
        
        // Field variables
        private string _JobMgr_Root_DP;

        private string _TcDataQualitySettingsXml;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CommandLineArguments_cls() {
            CommandLineArguments_cls _me = this;
            ReadOnlyCollection<string> _cla = JobManager.CmdTools.My.MyProject.Application.CommandLineArgs;
            // The instance is passed as an object reference because the parse call takes it by ref
            // as object.
            object _instance = this;
            // Parsing runs once, during construction.
            _me.hasAnyValideArguments = VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(_cla, ref _instance);
        }
        
        /// <summary>
        /// Root directory of PLMJobManager
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "V:\\JobManager\\ProgEntw\\Ver03\\JobManagerV3", "Root directory of PLMJobManager", null)]
        public string JobMgr_Root_DP {
            get {
                return this._JobMgr_Root_DP;
            }
            // The value is stored as given, with no check that the path exists.
            set {                
                this._JobMgr_Root_DP = value;
            }
        }
        
        /// <summary>
        /// TcDataQualitySettings Xml file (full path or name)
        /// </summary>
        [VALSALOR.Tools.CLA.Tools.Param("", "V:\\JobManager\\ProgEntw\\Ver03\\JobManagerV3\\02-BinClient.Custom\\TCDataQualitySettings.xml", "TcDataQualitySettings Xml file (full path or name)", null)]
        public string TcDataQualitySettingsXml {
            get {
                return this._TcDataQualitySettingsXml;
            }
            // The value may be a full path or a bare name, and it is stored unchanged, so a bare
            // name is not resolved here.
            set {                
                this._TcDataQualitySettingsXml = value;
            }
        }
    }
}
