/*
 * Resolves the working directories and log file paths of a refile job through static members. Each
 * directory property asks ProcessDirGet for its named path, which forwards the request to
 * GlobalTools_ProcessDirOrg. It then hands that path, with its static field passed by ref, to
 * DirCheckCreate_DP, which checks or creates the directory. The log and back-to-log directory
 * names come from settable static properties, so they must be assigned before their directory is
 * first read. The log file and job xml paths are all combined onto the log directory.
 */
using System.IO;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.DomainModel;

namespace JobManager.CmdTools.RefileNative_2016_02 {

	public class RfJobFile_Org {
		/// <summary>
		/// These fields start empty and live in static storage, so every caller in the process
		/// shares the values that DirCheckCreate_DP leaves in them.
		/// </summary>
		private static string P02_PNone_DP_loc = "";
		private static string P03_PDone_DP_loc = "";
		private static string P04_PNotToP_DP_loc = "";
		private static string Rf04_RfDoNotRefile_DP_loc = "";
		private static string P0X_NXDataBackToSAPLog_DP_loc = "";
		private static string P01_RefileLog_DP_loc = "";
		private static string Rf05_CachePath_DP_loc = "";
		/// <summary>
		/// Directory
		/// </summary>
		public static string P02_PNone_DP {
			get {
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("01-NxDataToProcess"), ref P02_PNone_DP_loc);
			}
		}
		/// <summary>
		/// Directory
		/// </summary>
		public static string P03_PDone_DP {
			get {
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("02-NxDataProcessed"), ref P03_PDone_DP_loc);
			}
		}
		/// <summary>
		/// Directory
		/// </summary>
		public static string P04_PNotToP_DP {
			get {
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("03-NXDataProcessedNo"), ref P04_PNotToP_DP_loc);
			}
		}
		/// <summary>
		/// Directory
		/// </summary>
		public static string Rf04_RfDoNotRefile_DP {
			get {
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet("04-RfDoNotRefile"), ref Rf04_RfDoNotRefile_DP_loc);
			}
		}
		private static string _P0X_NXDataBackToSAPLog_TP;
		/// <summary>
		/// Directory
		/// </summary>
		public static string P0X_NXDataBackToSAPLog_DP {
			get {
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet(P0X_NXDataBackToSAPLog_TP), ref P0X_NXDataBackToSAPLog_DP_loc);
			}
		}
		public static string P0X_NXDataBackToSAPLog_TP {
			get { return _P0X_NXDataBackToSAPLog_TP; }
			set { _P0X_NXDataBackToSAPLog_TP = value; }
		}

		private static string _P01_RefileLog_TP;
		public static string P01_RefileLog_DP {
			get {
				// P01_RefileLog_TP must be set before the first read; the log, BRANELOR log and SAP job
				// xml paths below all derive from this cached directory.
				return VALSALOR.Tools.JF_ToolsFile.DirCheckCreate_DP(ProcessDirGet(P01_RefileLog_TP), ref P01_RefileLog_DP_loc);
			}
		}
		public static string P01_RefileLog_TP {
			get { return _P01_RefileLog_TP; }
			set { _P01_RefileLog_TP = value; }
		}
		/// <summary>
		/// The cache directory is set once: the first call with a non-empty argument stores it and
		/// creates it. Later calls return the stored value and ignore their argument. Calls made
		/// before that return an empty string.
		/// </summary>
		public static string get_Rf05_CachePath_DP(string RfNXcash_DP_p = "") {
			if (Rf05_CachePath_DP_loc == "" & RfNXcash_DP_p != "") {
				Rf05_CachePath_DP_loc = RfNXcash_DP_p;
				VALSALOR.Tools.JF_ToolsFile.DirCreate(Rf05_CachePath_DP_loc);
			}
			return Rf05_CachePath_DP_loc;
		}
		public static string Rf10_RefileLog_DPNE {
			get { return System.IO.Path.Combine(P01_RefileLog_DP, "_RefileLog.txt"); }
		}
		public static string Rf11_RefileBranelorLog_DPNE {
			get { return System.IO.Path.Combine(P01_RefileLog_DP, "_RfConvertBranelorLog.txt"); }
		}
		/// <summary>
		/// Returns the process directory for the given name
		/// </summary>
		/// <param name="Dir_N"></param>
		public static string ProcessDirGet(string Dir_N) {
			return GlobalTools_ProcessDirOrg.ProcessDirGet(Dir_N);
		}
		public static string get_SAPJobProcess_xml_DPNE(string FileBeginNum, GB_SAPJobMgr.JobObjects.Action_enum Action_p)
		{
			// The file name is the given number, a hyphen, the fixed middle text and the enum
			// name, then ".xml"; e.g. FileBeginNum "01" puts "01-" first. The Result variant below
			// inserts "Result" before the extension.
			return System.IO.Path.Combine(P01_RefileLog_DP, string.Format("{0}-SAPJobProcess{1}.xml", FileBeginNum, Action_p));
		}
		public static string get_SAPJobResult_xml_DPNE(string FileBeginNum, GB_SAPJobMgr.JobObjects.Action_enum Action_p)
		{
			return System.IO.Path.Combine(P01_RefileLog_DP, string.Format("{0}-SAPJobProcess{1}Result.xml", FileBeginNum, Action_p));
		}
	}
}
