/*
 * Reads the named-reference (stored file) rows of every "DS" object in the job data from the site
 * database and writes them as one XML list per object. Each list goes to a pre or post file,
 * chosen by the extract_PrePost argument. Run first chooses the site definition and opens the
 * connection, optionally runs the BOM extraction, then queries each dataset through one shared
 * command. NamedRefCompairExecute later loads the pre and post files of an object and compares the
 * last-modified dates of its "UGPART" and "Trushape-Data" entries to fill two result sections.
 * VolumeMapping_cls loads semicolon-separated volume name pairs and applies them as text
 * replacements to file paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManagerResultSections;
using System.Xml.Serialization;

using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

namespace JobManager.CmdTools.TcExtractData_2013_10
{
	/// <summary>
	/// Holds upper-cased "from;to" volume pairs and rewrites file paths with them.
	/// </summary>
	public class VolumeMapping_cls {
		
		Dictionary<string, string> volumeReplaceDict;
		
		public VolumeMapping_cls(string volumeReplaceFile_DPNE) {
			//Load volume replace map if available!
			//"volume replace file" is used when created by vol_edit_drt
			//as volume name translations get written in the temp directories to let the site action do the translation during process
			volumeReplaceDict = new Dictionary<string, string>();
			// A missing file leaves the map empty, and FileNameGet then returns paths unchanged.
			try {
				if (File.Exists(volumeReplaceFile_DPNE)) {
					string[] fileLines = File.ReadAllLines(volumeReplaceFile_DPNE);
					for (int li = 0; li < fileLines.Length; li++) {
						//FunctionalSetRemote 2BAD;2B110
						string fileLine = fileLines[li];
						// Only the first two ';' fields count, and both are upper-cased. A line
						// without ';' or a repeated key throws, which ends loading in the catch
						// below; pairs added before that stay in the map.
						volumeReplaceDict.Add(fileLine.Split(';')[0].ToUpper(), fileLine.Split(';')[1].ToUpper());
					}
				}
			} catch (Exception ex) {
				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "ERR reading volume replace file", volumeReplaceFile_DPNE, true);
				Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintEXC, "Exception", ex.ToString(), true);
			}
		}
		
		/// <summary>
		/// With an empty map the path comes back unchanged. Otherwise the whole path is upper-cased
		/// and each pair is replaced in turn on the previous result. For example, "c:\v\2BAD\x"
		/// with 2BAD;2B110 gives "C:\V\2B110\X".
		/// </summary>
		public string FileNameGet(string file_DPNE_p) {
			foreach (KeyValuePair<string, string> item in volumeReplaceDict) {
				file_DPNE_p = file_DPNE_p.ToUpper().Replace(item.Key.ToUpper(), item.Value.ToUpper());
			}
			return file_DPNE_p;
		}
	}
	
	public class TCDataExtract_cls : IDisposable
	{
		/// <summary>
		/// Parsed command-line arguments. The pre/post choice and the two extract switches come
		/// from here.
		/// </summary>
		private CLAs_cls CLAs_obj;
		/// <summary>
		/// Result returned by Run. The BOM extraction replaces it, and exceptions are stored in its
		/// Ex.
		/// </summary>
		private VALSALOR.Tools.JF_Return_cls JF_Return_Obj;
		
		//'database-to-use data
		private System.Data.Common.DbConnection dbConnection;
		/// <summary>
		/// Created by Main_cls.ConnectToDB and reused for every named-reference query. Each query
		/// overwrites its text and parameters.
		/// </summary>
		private System.Data.Common.DbCommand cmd;
		private SiteDef_cls _SiteDef_Obj;
		private SiteDef_cls SiteDef_Obj {
			get { return _SiteDef_Obj; }
			set { _SiteDef_Obj = value; }
		}

		private string _SiteIDCurrent;
		private string SiteIDCurrent {
			get { return _SiteIDCurrent; }
			set { _SiteIDCurrent = value; }
		}
		
		private Dictionary<string, string> sqlTextDict;

		
		public TCDataExtract_cls(CLAs_cls CLAs_obj_p)
		{
			JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
			this.dbConnection = null;
			this.cmd = null;
			this.SiteIDCurrent = "";
			this.sqlTextDict = new Dictionary<string, string>();
			this.CLAs_obj = CLAs_obj_p;
		}


		public VALSALOR.Tools.JF_Return_cls Run()
		{
			try {
				// The BOM extraction reads BOMs_eXtract_prePost, so the pre/post choice is copied
				// to it before that step.
				CLAs_obj.BOMs_eXtract_prePost = CLAs_obj.extract_PrePost;
				// A non-empty extract_FromSiteID selects that site's database; otherwise the site
				// of the job package is used.
				if (!String.IsNullOrEmpty(CLAGlobal.Instance.extract_FromSiteID)) {
					this.SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);							
					Main_cls.ConnectToDB(this.SiteDef_Obj, ref this.JF_Return_Obj, ref this.CLAs_obj, ref this.dbConnection, ref this.cmd);
				}
				else {
					this.SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
					Main_cls.ConnectToDB(this.SiteDef_Obj, ref this.JF_Return_Obj, ref this.CLAs_obj, ref this.dbConnection, ref this.cmd);						
				}		
				
				
				if (this.CLAs_obj.BOMDataExtract_ON) {
					ICLAGlobal CLAGlobal_obj = CLAGlobal.Instance;
					// This assignment replaces the result from the connection step with the BOM
					// extraction result.
					this.JF_Return_Obj = SubAction_BOMs_eXtract_for_JobData1ToProcess.Run(this.CLAs_obj, ref CLAGlobal_obj, false, ref this.dbConnection, ref this.cmd);
				}
				
			
				if (CLAs_obj.NamedRefDataExtract_ON) {
					//Named references from job-data to process
					foreach (var objDataSet in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(objDataSet => objDataSet.ObjectClass.Equals("DS")).Distinct()) {
						// A foreach variable cannot be passed by ref, so it is copied into a local
						// first.
						ObjectData_cls tmp = objDataSet;
						NamedRef_DataFromDB(ref tmp);
					}
				}
				
			} catch (Exception ex) {
				this.JF_Return_Obj.Ex = ex;
			}
			return this.JF_Return_Obj;
		}


		/// <summary>
		/// Queries all named references of one dataset by its PUID and writes them to the object's
		/// pre or post XML file. If the query fails, the error is logged and nothing is written.
		/// </summary>
		private void NamedRef_DataFromDB(ref ObjectData_cls ObjectDataSet_Obj_p)
		{
			List<NamedRef_Info_cls> NamedRefs = new List<VALSALOR.PlmJobManager.JobServer.NamedRef_Info_cls>();
		
			string sqlText;
			// The property cannot be passed by ref, so the site definition goes through a local
			// and is written back afterwards.
			SiteDef_cls siteDef = this.SiteDef_Obj;
			sqlText = TcExtractData_11_Tools.SQLCommandTextGet(TcDatabase.SqlFileNames_Enum.DataSet_NamedRefAll, ref siteDef, ref this.JF_Return_Obj);
			this.SiteDef_Obj = siteDef;
			cmd.CommandText = sqlText;

			// The command is shared across datasets, so the parameter from the previous dataset
			// has to be removed before adding this one.
			cmd.Parameters.Clear();
			// The parameter comes from the site's provider factory, so it matches the connected
			// database type. The SQL text must reference it as para_puid.
			System.Data.Common.DbParameter pp = TcDatabase.GetProviderFactory(this.SiteDef_Obj).CreateParameter();
			pp.ParameterName = "para_puid";
			pp.Value = ObjectDataSet_Obj_p.ObjectPuid;
			cmd.Parameters.Add(pp);
			
			try {
				using (System.Data.IDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						NamedRef_Info_cls NamedRef = new VALSALOR.PlmJobManager.JobServer.NamedRef_Info_cls(ObjectDataSet_Obj_p.ObjectCliName);
						NamedRef.NamedReference = TcExtractData_11_Tools.GetStringFrom(reader, "reference");
						NamedRef.NamedRefFileName_NE = TcExtractData_11_Tools.GetStringFrom(reader, "imf_poriginal_file_name");
						string tmpUnixPath = TcExtractData_11_Tools.GetStringFrom(reader, "imv_punix_path_name");
						string tmpPath = TcExtractData_11_Tools.GetStringFrom(reader, "imv_pwnt_path_name");
						string file_psd_path = TcExtractData_11_Tools.GetStringFrom(reader, "imf_psd_path_name");
						string file_pfile_name = TcExtractData_11_Tools.GetStringFrom(reader, "imf_pfile_name");
						string file_pnode_name = TcExtractData_11_Tools.GetStringFrom(reader, "imv_pnode_name");
						string file_pnode_network_path = "";
						// The file location is built from the volume path plus the storage
						// sub-path. The Unix path is used only when the Windows path is empty.
						if (string.IsNullOrEmpty(tmpPath))
							file_pnode_network_path = Path.Combine(tmpUnixPath, file_psd_path);
						else {
							if (!tmpPath.StartsWith(@"\\")) {
								// A local Windows path becomes an administrative share on the
								// volume node. For example, node "srv1" and "D:\vols\v1" give
								// "\\srv1\D$\vols\v1"; with sub-path "a1" and file "x.prt" the
								// result is "\\srv1\D$\vols\v1\a1\x.prt".
								tmpPath = string.Format("\\\\{0}\\{1}", file_pnode_name, tmpPath.Replace(':', '$'));							
							}
							file_pnode_network_path = Path.Combine(tmpPath, file_psd_path);
						}
						NamedRef.NamedRefFileName_DPNE = Path.Combine(file_pnode_network_path, file_pfile_name);						
						NamedRef.NamedRefPUID = TcExtractData_11_Tools.GetStringFrom(reader, "imf_puid");
						NamedRef.NamedRefVolume = TcExtractData_11_Tools.GetStringFrom(reader, "imv_pvolume_name");
						// A fixed early date is passed as the fallback, so the pre/post date
						// comparisons always have a value to compare.
						NamedRef.NamedRefLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(reader, "imf_lastmoddat", new DateTime(1900,01,01));
						NamedRefs.Add(NamedRef);
					}
				}
			} catch (Exception expsql) {
				string errmsg = string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, expsql.Message);
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, errmsg, true);
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintWRN, string.Format("command file: {0}" + Environment.NewLine, TcDatabase.SqlFileNames_Enum.DataSet_NamedRefAll.ToString()), true);
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, cmd.CommandText), true);
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, expsql), true);
				// Returning here skips the file write, so this object's pre or post file is not
				// created by this run.
				return;
			}
		
			//write data from dataset to files
			string NamedRefsFileNameBase;
			// Only the exact value "post" selects the post file. Any other value, including null,
			// writes the pre file.
			if (CLAs_obj.extract_PrePost == "post")
				NamedRefsFileNameBase = NamedRefsFileNameGet(ref ObjectDataSet_Obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, NamedRefsFileSuffix._2post);
			else
				NamedRefsFileNameBase = NamedRefsFileNameGet(ref ObjectDataSet_Obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, NamedRefsFileSuffix._1pre);
				
			WriteNamedRefsFile(NamedRefsFileNameBase, ref NamedRefs);
		}
		

		/// <summary>
		/// The member names, underscore included, become part of the file name; _3result also
		/// switches the extension to txt.
		/// </summary>
		public enum NamedRefsFileSuffix
		{
			_1pre = 0,
			_2post = 1,
			_3result = 2
		}
		
		/// <summary>
		/// Builds "&lt;ObjectCliName_FileSys&gt;_#NamedRef&lt;suffix&gt;.&lt;ext&gt;" in the given
		/// directory. For example, "P1_A" with _1pre gives "P1_A_#NamedRef_1pre.xml", and with
		/// _3result gives "P1_A_#NamedRef_3result.txt".
		/// </summary>
		public static string NamedRefsFileNameGet(ref ObjectData_cls ObjectDataSet_Obj_p, string NamedRefFiles_DP, NamedRefsFileSuffix suffix_p)
		{
			string filebase = "{0}_#NamedRef{1}.{2}";
			string ObjectCliName_cleaned = ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.ObjectCliName_FileSys;
			string NamedRefsFileSuffix = suffix_p.ToString();
			string NamedRefsFileExtension = (suffix_p == TCDataExtract_cls.NamedRefsFileSuffix._3result ? "txt" : "xml");
			string NamedRefsFileName = string.Format(filebase, ObjectCliName_cleaned, NamedRefsFileSuffix, NamedRefsFileExtension);
			return Path.Combine(NamedRefFiles_DP, NamedRefsFileName);
		}
		
		/// <summary>
		/// Returns null when the file does not exist. Returns an empty list when reading fails; the
		/// error is logged and not rethrown.
		/// </summary>
		public static List<NamedRef_Info_cls> LoadNamedRefsFromFile(string xmlFile_DPNE_p)
		{
			List<NamedRef_Info_cls> FoundNamedRefs = new List<VALSALOR.PlmJobManager.JobServer.NamedRef_Info_cls>();
			if (File.Exists(xmlFile_DPNE_p)) {
				try {
					FoundNamedRefs = new JF_ObjectSerialization_cls().ReadFromXML_DPNE<List<NamedRef_Info_cls>>(xmlFile_DPNE_p, new TimeSpan(0, 0, 5));
				} catch (Exception ex) {
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Exp on loading file: " + xmlFile_DPNE_p));
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex));
				}
			} else {
				FoundNamedRefs = null;
			}
			return FoundNamedRefs;
		}
		/// <summary>
		/// Write errors are logged and swallowed, so callers get no failure signal.
		/// </summary>
		public static void WriteNamedRefsFile(string xmlFile_DPNE_p, ref List<NamedRef_Info_cls> NamedRefs_p)
		{
			try {
				new JF_ObjectSerialization_cls().WriteToXML_DPNE(NamedRefs_p, xmlFile_DPNE_p);
			} catch (Exception ex) {
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Exp on writing file: " + xmlFile_DPNE_p));
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex));
			}
		}
		
		#region disposal

		/// <summary>
		/// The connection and command are released only when the command's connection is open. Any
		/// exception during cleanup is swallowed.
		/// </summary>
		public void Dispose()
		{
			try {
				if (dbConnection != null) {
					if (cmd.Connection.State == System.Data.ConnectionState.Open) {
						dbConnection.Close();
						dbConnection.Dispose();
						cmd.Dispose();
					}
				}
			} catch (System.Exception) {
			}
		}
		#endregion
		
		/// <summary>
		/// Sets both sections' Activ flags from the switches. It then fills ResCode, ResMsg,
		/// ResMsgExtendet and ResHasWRN from a comparison of the object's pre and post
		/// named-reference files.
		/// </summary>
		public static void NamedRefCompairExecute(ref ObjectData_cls ObjectData_obj_p, ref bool PartUpdatedCheck_isON_p, ref bool TSOCheck_isON_p, ref ResultSec_cls PartResSec_p, ref ResultSec_cls TSOResSec_p)
		{
			PartResSec_p.Activ = PartUpdatedCheck_isON_p;
			TSOResSec_p.Activ = TSOCheck_isON_p;
			string PreFile_DPNE = NamedRefsFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, NamedRefsFileSuffix._1pre);
			string PostFile_DPNE = NamedRefsFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.NamedRefsExtractDir_DP, NamedRefsFileSuffix._2post);
			Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NamedRef Compare pre", PreFile_DPNE );
			Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "NamedRef Compare post", PostFile_DPNE );
			
			// The non-short-circuit & checks both files. Without both, the else branch reports
			// "fnf" to both sections.
			if ((File.Exists(PreFile_DPNE) & (File.Exists(PostFile_DPNE)))) {
				List<NamedRef_Info_cls> preNamedRef = LoadNamedRefsFromFile(PreFile_DPNE);
				List<NamedRef_Info_cls> postNamedRef = LoadNamedRefsFromFile(PostFile_DPNE);
			
				if (PartUpdatedCheck_isON_p) {
					// Only the first "UGPART" entry of each list is compared.
					NamedRef_Info_cls prePartNamedRef = preNamedRef.Where(nr => nr.NamedReference.Equals("UGPART")).FirstOrDefault();;
					NamedRef_Info_cls postPartNamedRef = postNamedRef.Where(nr => nr.NamedReference.Equals("UGPART")).FirstOrDefault();
					
					// Every path in the body ends in break, so it runs exactly once; the loop only
					// serves as a block that can be left early.
					do {
						#region check if found
						if (prePartNamedRef==null & postPartNamedRef==null) {
							PartResSec_p.ResCode = "0";
							PartResSec_p.ResMsg = "WRN:Not in Pre/Post";
							PartResSec_p.ResMsgExtendet.Append("WRN:Not in Pre/Post");
							PartResSec_p.ResHasWRN = true;
							break;
						}
						if (prePartNamedRef==null & postPartNamedRef!=null) {
							PartResSec_p.ResCode = "0";
							PartResSec_p.ResMsg = "WRN:New";
							PartResSec_p.ResMsgExtendet.Append("WRN:is new created need");
							PartResSec_p.ResHasWRN = true;
							break;
						}
						// Deletion sets the error code but leaves ResHasWRN unchanged.
						if (prePartNamedRef!=null & postPartNamedRef==null) {
							PartResSec_p.ResCode = "UGP-01";
							PartResSec_p.ResMsg = "ERR:Deleted";
							PartResSec_p.ResMsgExtendet.Append("ERR: exists in pre, but do not exist in post");
							break;
						}
						#endregion
						
						//do only process if both a avaliable
						//upate error if prtub-update-time has changed
						if (prePartNamedRef.NamedRefLastModDate > postPartNamedRef.NamedRefLastModDate) {						
							PartResSec_p.ResCode = "UGP-02";
							PartResSec_p.ResMsg = "ERR:Upd:pre.lmod>post.lmod";
							PartResSec_p.ResMsgExtendet.Append(string.Format("ERR: 'pre.lmod:{0}'>'post.lmod:{1}'", prePartNamedRef.NamedRefLastModDate.ToString(), postPartNamedRef.NamedRefLastModDate.ToString()));
							break;
						}
						// Equal dates count as a warning for the owning-site object, because its
						// part was expected to be updated. For a replica, equal dates are the
						// expected result.
						if (prePartNamedRef.NamedRefLastModDate == postPartNamedRef.NamedRefLastModDate) {
							if (ObjectData_obj_p.ObjectIsOwingSiteObject) {
								PartResSec_p.ResCode = "0";
								PartResSec_p.ResMsg = "WRN:Upd:No";
								PartResSec_p.ResHasWRN = true;
								PartResSec_p.ResMsgExtendet.Append(string.Format("WRN: 'pre.lmod:{0}'='post.lmod:{1}'", prePartNamedRef.NamedRefLastModDate.ToString(), postPartNamedRef.NamedRefLastModDate.ToString()));
							} else {
								PartResSec_p.ResCode = "0";
								PartResSec_p.ResMsg = "OK:Replica l.mod no change";
							}
							break;
						}
						// (prePartNamedRef.NamedRefLastModDate < postPartNamedRef.NamedRefLastModDate)  
						// This means: UGPART file on post is newer. This is the expected situation for the site-owning-part on post conversions
						if (ObjectData_obj_p.ObjectIsOwingSiteObject) {
							PartResSec_p.ResCode = "0";
							PartResSec_p.ResMsg = "OK:Upd:Yes";
						} else {
							PartResSec_p.ResCode = "UGP-03";
							PartResSec_p.ResMsg = "ERR:Replica.lmod changed";
							PartResSec_p.ResMsgExtendet.Append(string.Format("ERR:Replica.lmod may not change 'pre.lmod:{0}'<'post.lmod:{1}'", prePartNamedRef.NamedRefLastModDate.ToString(), postPartNamedRef.NamedRefLastModDate.ToString()));						
						}
						break;
					}
					while (!(prePartNamedRef.NamedRefLastModDate >= postPartNamedRef.NamedRefLastModDate));			
				} //PartUpdatedCheck_isON_p
				
				// Each branch below returns from the method, which is only safe because this is
				// the last check.
				if (TSOCheck_isON_p) {
					//check tso named-ref
					NamedRef_Info_cls preTSONamedRef = preNamedRef.Where(nr => nr.NamedReference.Equals("Trushape-Data")).FirstOrDefault();
					NamedRef_Info_cls postTSONamedRef = postNamedRef.Where(nr => nr.NamedReference.Equals("Trushape-Data")).FirstOrDefault();
					if (preTSONamedRef==null & postTSONamedRef==null) {
						TSOResSec_p.ResCode = "0";
						TSOResSec_p.ResMsg = "WRN:TSO:No";
						TSOResSec_p.ResMsgExtendet.Append("WRN:Not in Pre/Post");
						TSOResSec_p.ResHasWRN = true;
						return;
					}
					if (preTSONamedRef==null & postTSONamedRef!=null) {
						TSOResSec_p.ResCode = "0";
						TSOResSec_p.ResMsg = "OK:New";
						TSOResSec_p.ResHasWRN = false;
						return;
					}
					// A deleted TSO entry gets an error code and also sets ResHasWRN, unlike the
					// part check.
					if (preTSONamedRef!=null & postTSONamedRef==null) {
						TSOResSec_p.ResCode = "TSO-01";
						TSOResSec_p.ResMsg = "ERR:Deleted";
						TSOResSec_p.ResMsgExtendet.Append("ERR:Deletd inPre:YES inPost:NO");
						TSOResSec_p.ResHasWRN = true;
						return;
					}
					// For TSO, a newer post date is OK regardless of site ownership.
					if (preTSONamedRef.NamedRefLastModDate < postTSONamedRef.NamedRefLastModDate) {						
						TSOResSec_p.ResCode = "0";
						TSOResSec_p.ResMsg = "OK:Upd:Yes";
						TSOResSec_p.ResHasWRN = false;
						return;
					}
					if (preTSONamedRef.NamedRefLastModDate == postTSONamedRef.NamedRefLastModDate) {					
						TSOResSec_p.ResCode = "0";
						TSOResSec_p.ResMsg = "WRN:Upd:N0";
						TSOResSec_p.ResMsgExtendet.Append("WRN:Update:No pre.TSO.LastModDat=post.TSO.LastModDate ISSUE:lmod.Date not changed.");
						TSOResSec_p.ResHasWRN = true;
						return;
					}
					if (preTSONamedRef.NamedRefLastModDate > postTSONamedRef.NamedRefLastModDate) {					
						TSOResSec_p.ResCode = "TSO-02";
						TSOResSec_p.ResMsg = "ERR:Upd:pre.lmod>post.lmod";
						TSOResSec_p.ResMsgExtendet.Append("WRN:Update:ERR pre.TSO.LastModDat>post.TSO.LastModDate ISSUE:Date confused because pre.lmod>post.lmod.");
						TSOResSec_p.ResHasWRN = true;
						return;
					}
				}
			} else {
				// ResCode is not set on this path. Only the message and the names of the missing
				// files are recorded, in both sections.
				PartResSec_p.ResMsg = "fnf";
				TSOResSec_p.ResMsg = PartResSec_p.ResMsg;
				if (!File.Exists(PreFile_DPNE)) {
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "fnf for named ref extr pre", PreFile_DPNE );
					PartResSec_p.ResMsgExtendet.Append(string.Format("fnf {0}", PreFile_DPNE));
					TSOResSec_p.ResMsgExtendet.Append(string.Format("fnf {0}", PreFile_DPNE));
				}
				if (!File.Exists(PostFile_DPNE)) {
					Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "fnf for named ref extr post", PostFile_DPNE );
					PartResSec_p.ResMsgExtendet.Append(string.Format("fnf {0}", PostFile_DPNE));
					TSOResSec_p.ResMsgExtendet.Append(string.Format("fnf {0}", PostFile_DPNE));
				}				
			}
		}
	}
}
