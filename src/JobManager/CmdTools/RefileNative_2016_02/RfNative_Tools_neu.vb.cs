/*
 * Maps objects to lower-case ".prt" part keys and reads the syslog of a refile run to find the
 * parts saved there. The syslog reader builds a key-to-path dictionary from "Saved Basic" lines.
 * It then removes the keys of the objects in the given data set and returns what remains: parts
 * saved as components during refile. Both steps use the same key function, so an object and a log
 * entry match only when their lower-cased names agree.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.DomainModel;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

namespace JobManager.CmdTools.RefileNative_2016_02 {
	public class Tools {
		#region "Ausführugs proz "
		#region "ExecProg/Strategies"
		/// <summary>
		/// Uses a name parsed from ObjectFs_NE when that is non-empty, else ObjectName. Both pass
		/// through the string overload, e.g. "Abc" becomes "abc.prt".
		/// </summary>
		public static string RfNativPartkey(ObjectData_cls ObjectDataset_p) {
			string RefilePartkeyLocal_Loc1 = null;
			if (ObjectDataset_p.ObjectFs_NE != "") {
				RefilePartkeyLocal_Loc1 = RfNativPartkey(VALSALOR.Tools.JF_ToolsFile.ParsePath_N(ObjectDataset_p.ObjectFs_NE));
			} else {
				RefilePartkeyLocal_Loc1 = RfNativPartkey(ObjectDataset_p.ObjectName);
			}
			return RefilePartkeyLocal_Loc1;
		}
		public static string RfNativPartkey(string ObjectName_p) {
			return ObjectName_p.ToLower() + ".prt";
		}
		#endregion
		#endregion

		#region "ProcessObjectAccess"
		public static Dictionary<string, string> RfNativ_AdditionalSavedPrts_GetFrom_Nx_Syslog(ref ObjectDataSet_cls ObjectDataSets_p) {
			// The prefix is upper-cased and keeps its opening quote, so matching each upper-cased,
			// trimmed line ignores case.
			string SaveBasicPrefix_l = "Saved Basic \"".ToUpper();
			JF_FileDef_cls SavedFile_Fd = new JF_FileDef_cls();
			var FilesDictionary_Loc1 = new Dictionary<string, string>();
			FilesDictionary_Loc1.Clear();
			Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '.');
			Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Rf Save" + " find saved parts", "NX.syslog:" + CLAGlobal.Instance.RfNxSysLog_fp.FileDef.File_DPNE);
			foreach (string Line_l in CLAGlobal.Instance.RfNxSysLog_fp.ListOfString_LinesWithOutEmpty_TextLines) {
				if (Line_l.ToUpper().Trim().StartsWith(SaveBasicPrefix_l)) {
					//3 -> DPNE e.g. ..."C:\data\SAP JOBS\JOBS WORK\1_RefileNative_2016_02\data\01-NxDataToProcess\70803#01-001.prt"
					SavedFile_Fd.File_DPNE = JF_ToolsString.StringFindNextWordBetweenCharLR(Line_l, "\"", "\"");
					// PARTKEY
					string PartKey_l = RfNativPartkey(SavedFile_Fd.File_N);
					// Add only prt to refile
					if (SavedFile_Fd.File_E.ToLower() == ".prt") {
						// When a part is saved more than once, the path from its last matching
						// line wins.
						if (!FilesDictionary_Loc1.ContainsKey(PartKey_l)) {
							FilesDictionary_Loc1.Add(PartKey_l, SavedFile_Fd.File_DPNE);
						} else {
							FilesDictionary_Loc1[PartKey_l] = SavedFile_Fd.File_DPNE;
						}
					}
				}
			}
			SavedFile_Fd = null;
			Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Rf Save", "Analyse Result");
			if (FilesDictionary_Loc1.Count > 0) {
				Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "Rf Save", "List of all Parts that has been refiled");
				// Removing the submitted objects leaves only the extra saved parts; objects with
				// no matching key are skipped.
				foreach (KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls> dataSet_l in ObjectDataSets_p) {
					string partkey_l = RfNativPartkey(dataSet_l.Value);
					//If found, remove it out of FilesDictionary_Loc1
					if (FilesDictionary_Loc1.ContainsKey(partkey_l)) {
						Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose,string.Format("{0} as part to refile", "Rf Save"), "#Part:[" + partkey_l + "] #File:[" + FilesDictionary_Loc1[partkey_l] + "]");
						FilesDictionary_Loc1.Remove(partkey_l);
					}
				}
				Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose,"Rf Save" ,"List of all Parts that was additional saved as Componten during refile");
				foreach (KeyValuePair<string, string> element_l in FilesDictionary_Loc1) {
					Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose,string.Format("{0} AsComp", "Rf Save"), "#Part:[" + element_l.Key + "] #File:[" + element_l.Value + "]");
				}
			}
			// Pauses through Controller before returning; the dictionary is empty when no saved
			// ".prt" line was found.
			Controller.Tools.Pause(string.Format("END:{0}", "Rf Save"));
			return FilesDictionary_Loc1;
		}
		#endregion
	}
}
