/*
 * Runs three per-object archive steps over a job's object package. RunZipGen builds a PI XML and
 * an archive from a template and then checks the hashes after extraction. RunLTIngest copies the
 * configured SIP files into an upload folder and triggers the upload over HTTP. RunLTRetrieve
 * triggers a download, waits for the expected files, compares their hashes with the
 * move-to-archive log and then cleans the SIP. Each Run method uses the existing result set when
 * it holds objects and otherwise the job input, handles only objects of class DS, and runs most
 * steps only while the string result code is still "0". Per-object state such as the SIP folder,
 * log path, name parts and HTTP outcome lives in instance properties that are reset for each
 * object and read by the private helpers; afterwards results are copied to related non-DS objects,
 * states are interpreted and the package is written.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using System.Text.RegularExpressions;
using System.IO;
using JobManager.CmdTools.LongTermArchivement_2014_02;
using Microsoft.VisualBasic.FileIO;
using System.Diagnostics;
using System.Threading;
using System.Net;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using SearchOption = Microsoft.VisualBasic.FileIO.SearchOption;

namespace JobManager.CmdTools
{
    /// <summary>
    /// The private properties below are working state shared by all methods of one instance and
    /// overwritten for each object. Two Run calls running at once on one instance would therefore
    /// overwrite each other's SIP folder, log path and HTTP outcome.
    /// </summary>
    public class LOTAR_2014_02_01_LTIngest_TC
    {
        /// <summary>
        /// Source of the paths, masks, timeouts and flags read throughout. RunLTIngest and
        /// RunLTRetrieve also write to it: an empty SubDir becomes "SIP", which changes how later
        /// objects, and later Run calls on the same settings object, resolve their SIP folder.
        /// </summary>
        private CLAs_cls CLAs_Obj { get; set;}
	    /// <summary>
	    /// Supplies the two job packages, the data and job root folders, and the result writer.
	    /// Each Run method ends by storing its processed package into JobData1ToProcess and
	    /// returning whatever JobData2Result_Write reports.
	    /// </summary>
	    private ICLAGlobal CLAGlobal_Obj { get; set;}

        /// <summary>
        /// SIP folder of the object being processed, resolved per object from the data root, the
        /// object and SubDir. Relative masks, the PI XML path, the archive path and every error-log
        /// entry are based on it.
        /// </summary>
        private string Sip_DP{ get; set;}
        /// <summary>
        /// Log path used by ErrorLogFileWrite. RunZipGen, RunLTIngest and RunLTRetrieve each choose
        /// their own file name inside the SIP, so the three steps never write into one another's
        /// log. Only RunZipGen deletes its log before use; the other two append to any file left
        /// from earlier runs.
        /// </summary>
        private string ErrorLogFile_DPNE { get; set;}
        private string LtAipIngestZip_DPNE { get; set;}
        private string LtAipRetrievalZip_DPNE { get; set; }

        /// <summary>
        /// Collects the PI XML values. A new collector is made per object, so values gathered for
        /// one object cannot appear in the next object's XML. ZipAndXMlFileCreate fills it entry by
        /// entry and then writes it to PiXmlFile_DPNE.
        /// </summary>
        private LOTAR_2014_02_01_LTPiZipXml_cls ltPiZipXml_obj { get; set;}

        /// <summary>
        /// Parsed move-to-archive log of the current object, loaded in RunZipGen only.
        /// ZipAndXMlFileCreate reads hashes from it and appends the PI XML entry, and
        /// ExtractZipFilesCheckHashValues compares against it. RunLTRetrieve does not use it; it
        /// reads the log file directly through HashValueFromMoveToArchiveLogGet.
        /// </summary>
        private MoveToArchiveLog_cls moveToArchiveLog_obj { get; set; }

        const string Y_LT_SETTINGS_VERSION_SeachPattern = @"Y_LT_SETTINGS_VERSION=";

        /// <summary>
        /// Third name segment of the archive and PI XML names. It is taken from ObjectAttr04 when
        /// that is non-empty and otherwise stays "", which gives the double dash shown at
        /// ZipFileName_N_Get.
        /// </summary>
        private string draleria4DRALERIAId { get; set;}
        /// <summary>
        /// First name segment after "LOTAR-". It is read per object from LOTAR_Tools_cls before any
        /// name is built.
        /// </summary>
        private string ltPartNumber { get; set;}
        /// <summary>
        /// Full archive path. It is assigned inside ZipAndXMlFileCreate and read by
        /// ExtractZipFilesCheckHashValues, so extraction depends on the archive having been created
        /// earlier in the same object's pass.
        /// </summary>
        private string zipFile_DPNE { get; set;}
        /// <summary>
        /// Settings version, read per object. Check entries need it to be non-empty (code 113
        /// otherwise) and use it as the subfolder below the Windows or UNIX settings root.
        /// </summary>
        private string Y_LT_SETTINGS_VERSION { get; set;}
        /// <summary>
        /// Server error text and code. They are filled only by HttpRequestSendAndParse when the
        /// body carries a Failed marker and a pre block. Both are cleared for each object, so one
        /// object's server error cannot replace the code of the next one.
        /// </summary>
        private string AipToTC_errorMsg { get; set;}
        private string AipToTC_errorCode { get; set;}
        /// <summary>
        /// PI XML path. All three Run methods build it the same way from the SIP folder and
        /// ZipFileName_N_Get, so ingest and retrieve link to the XML that RunZipGen wrote for the
        /// same object, as long as the name parts and SubDir resolve alike.
        /// </summary>
        private string PiXmlFile_DPNE { get; set;}
        /// <summary>
        /// HTTP outcome of the current object. Only a Passed response or a skip flag sets it to
        /// true; in RunLTRetrieve the hash checks set it back to false.
        /// </summary>
        private bool AipToTC_OK { get; set;}

        /// <summary>
        /// Per-object upload folder below LtTcAipIngest_DP, named by the object's puid. It is a
        /// property because FilesUploadCheck polls it and RunLTIngest lists and deletes it
        /// afterwards.
        /// </summary>
        private string uploadDir_DP { get; set;}
        /// <summary>
        /// Per-object download folder below LtTcAipRetrieval_DP, named by puid. FilesDownloadCheck
        /// searches it, and RunLTRetrieve hashes its files and deletes it when it exists. It is not
        /// reset per object and is reassigned only on the download path.
        /// </summary>
        private string downloadDir_DP { get; set; }

	    /// <summary>
	    /// Stores the two shared objects. The ref parameters are only read here, so passing them by
	    /// ref does not change the caller's variables in this constructor.
	    /// </summary>
	    public LOTAR_2014_02_01_LTIngest_TC(ref CLAs_cls CLAs_Obj_p, ref ICLAGlobal CLAGlobal_Obj_p)
	    {
            // The path properties start as empty strings rather than null and keep that value
            // until a Run method sets them for an object.
            Sip_DP = "";
            ErrorLogFile_DPNE = "";
            LtAipIngestZip_DPNE = "";
            LtAipRetrievalZip_DPNE = "";            

		    CLAs_Obj = CLAs_Obj_p;
		    CLAGlobal_Obj = CLAGlobal_Obj_p;
	    }

        /// <summary>
        /// Zip generation happens per DS object. A PI XML and a zip are built from the template,
        /// and the zip is verified against the move-to-archive hashes. The resulting link points to
        /// the PI XML on success and to the error log otherwise.
        /// </summary>
        public JF_Return_cls RunZipGen()
        {
            // This is true only when the job input is used; each DS object then starts with code
            // "0" and an empty message. With a reused result set the earlier code and message are
            // kept, so an object that already failed skips every step that requires "0". The
            // exception is a set CustomErrResultCodeBit, which clears the code below.
            bool runAllObjects = false;
		    JobDataObjectsPackage_cls jobDataPackage_Obj;
		    // If a result set already holds objects, processing continues on it and keeps earlier
		    // results. Otherwise the job input is processed and every result is reset first.
		    if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0) 
		    {
			    jobDataPackage_Obj = CLAGlobal_Obj.JobData2Result;
		    } 
		    else
		    {
                jobDataPackage_Obj = CLAGlobal_Obj.JobData1ToProcess;
                runAllObjects = true;
		    } 

            // Only objects of class "DS" (case-insensitive) are packaged. The other objects
            // receive their result in the copy loop further below.
            foreach (ObjectData_cls objectData_item in from obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values where (obj.ObjectClass.ToUpper().Equals("DS")) select obj)
		    {
                // A foreach iteration variable cannot be passed by ref, so the object is first
                // copied into a local variable. The helpers below take that local by ref and
                // change its ProcessData_Obj in place.
                ObjectData_cls objectData_obj = objectData_item;
                if (runAllObjects)
			    {
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = "";
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                // This stays 0 when CustomErrResultCodeBit is 0, and in that case it is never
                // read.
                int exitCode = 0;
                // With a custom error bit set, the incoming code is remembered and the working
                // code is cleared to "0". All checks below then test only this step's outcome. A
                // non-numeric code parses as 0.
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
			    {
				    int.TryParse(objectData_obj.ProcessData_Obj.ProcessResultCode, out exitCode);
				    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                // These fields are shared across the loop, so they are reset for every object so
                // that values from the previous object cannot leak in.
                draleria4DRALERIAId = "";
                ltPartNumber = "";
                zipFile_DPNE = "";
                Y_LT_SETTINGS_VERSION = "";
                AipToTC_errorCode = "";
                AipToTC_errorMsg = "";
                AipToTC_OK = false;

                // These values feed ZipFileName_N_Get, so they must be set before PiXmlFile_DPNE
                // and the archive name are built. Moved below that point, the names would carry
                // the empty segments left by the reset above.
                Y_LT_SETTINGS_VERSION = LOTAR_Tools_cls.LTSettingsVersionGet();
                ltPartNumber = LOTAR_Tools_cls.LTPartNumberGet(objectData_obj);
                if (!string.IsNullOrEmpty(objectData_obj.ObjectAttr04))
                {
                    draleria4DRALERIAId = objectData_obj.ObjectAttr04;
                }

                ltPiZipXml_obj = new LOTAR_2014_02_01_LTPiZipXml_cls();
                // The SIP folder depends on SubDir at this moment. RunZipGen never changes SubDir,
                // but RunLTIngest and RunLTRetrieve may set it to "SIP", so a later RunZipGen on
                // the same settings object can resolve a different folder.
                Sip_DP = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref objectData_obj, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
                ErrorLogFile_DPNE = System.IO.Path.Combine(Sip_DP, "zzLTZipGenError.log");
				// The error log of an earlier run is removed, because messages are appended to it
				// below.
				if(File.Exists(ErrorLogFile_DPNE)) {
					File.Delete(ErrorLogFile_DPNE);
				}
                // The log object is loaded before the template is processed. Variable entries with
                // a "${HASH-VALUE} for " pattern read hashes from it, and the comparison after
                // extraction relies on its entries.
                moveToArchiveLog_obj = new MoveToArchiveLog_cls(LOTAR_2014_02_01_MoveToArchive_cls.MoveToArchiveLog_DPNE_get(Sip_DP, CLAs_Obj.SubDir));
                // A missing move-to-archive log means there are no reference hashes. The code is
                // set to 111 and the later steps are skipped, because they run only while the code
                // is "0".
                if (moveToArchiveLog_obj.MoveToArchiveEntrys == null)
                {
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "111";

                    // Any earlier [LtZipGen:...] tag is replaced, so the message holds a single
                    // current tag. Without one, the tag is appended.
                    string searchpattern = @"\[LtZipGen:.*?\]";
                    string replace = "[LtZipGen:ERR]";
                    Regex regex = new Regex(searchpattern);
                    if (regex.IsMatch(objectData_obj.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj, "MoveToArchive log file does not exist: " + LOTAR_2014_02_01_MoveToArchive_cls.MoveToArchiveLog_DPNE_get(Sip_DP, CLAs_Obj.SubDir));
                }

                // The PI XML name is the zip base name plus "-PI.xml". For example,
                // "LOTAR-P1-T1-Z1-abc" gives "LOTAR-P1-T1-Z1-abc-PI.xml". A stale copy is removed
                // before the template is read.
                PiXmlFile_DPNE = System.IO.Path.Combine(Sip_DP, string.Format("{0}-PI.xml", ZipFileName_N_Get(ref objectData_obj)));
				if(File.Exists(PiXmlFile_DPNE)) {
					try {
						File.Delete(PiXmlFile_DPNE);
					} catch(Exception ex){
					}
				}	
                // The template is parsed for this object from LtPiTemplate_DPNE, with the SIP
                // folder as base. ZipAndXMlFileCreate walks its LtPiEntries list in order. The
                // constructor runs even when the code is already 111.
                LOTAR_2014_02_01_LTPiTemplate_cls ltPiTemplate_obj = new LOTAR_2014_02_01_LTPiTemplate_cls(CLAs_Obj.LtPiTemplate_DPNE, ref objectData_obj, Sip_DP);
                // The template constructor reports read errors only through the object's result
                // code.
                if(!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0")) {
                    ErrorLogFileWrite(ref objectData_obj, "Error on reading LtPiTemplateFile: " + CLAs_Obj.LtPiTemplate_DPNE);
                }

                // Both lists start empty for each object and are filled through ref by
                // ZipAndXMlFileCreate. The first holds files that must be found again in the
                // extracted archive; the second holds files checked where they lie in the SIP.
                List<string> filesForHashCodeCheckInZip_list = new List<string>();
                List<string> filesForHashCodeCheckInSip_list = new List<string>();
                if(objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0")) {
                    // The lists are passed by ref because ZipAndXMlFileCreate replaces them with
                    // de-duplicated copies at its end. Without ref, this method would keep the
                    // lists that still hold duplicates.
                    ZipAndXMlFileCreate(ltPiTemplate_obj, ref objectData_obj, ref filesForHashCodeCheckInZip_list, ref filesForHashCodeCheckInSip_list);
                }

                if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    // Extraction and hash comparison run only when every template entry passed and
                    // the archive tool succeeded, since any of those failures leaves a code other
                    // than "0".
                    ExtractZipFilesCheckHashValues(ref objectData_obj, ref filesForHashCodeCheckInZip_list, ref filesForHashCodeCheckInSip_list);
                }

                if(objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0")) {
                    // On success the OK tag is appended directly; the replace-or-append handling
                    // is used only for the ERR tag.
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = objectData_obj.ProcessData_Obj.ProcessResultMsg + "[LtZipGen:OK]";
                } else {
                    // Every zip-generation failure ends as 119 here. The specific code (100–121,
                    // 201) survives only in the error log.
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "119";

                    string searchpattern = @"\[LtZipGen:.*?\]";
                    string replace = "[LtZipGen:ERR]";
                    Regex regex = new Regex(searchpattern);
                    if (regex.IsMatch(objectData_obj.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }
                }

                if(objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0")) {
                    objectData_obj.ProcessData_Obj.ProcessResultLink = PiXmlFile_DPNE;
                } else {
                    objectData_obj.ProcessData_Obj.ProcessResultLink = ErrorLogFile_DPNE;
                }

				// With a custom error bit, a failure is mapped from the remembered incoming code
				// and the bit. Success restores the incoming code unchanged.
				if(CLAs_Obj.CustomErrResultCodeBit != 0) {
					if(!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0")) {
						Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
						// The helper receives the remembered incoming code and the bit. This
						// step's own code, such as 119, is only printed before it is replaced.
						objectData_obj.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(exitCode, CLAs_Obj.CustomErrResultCodeBit);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
					} else {
						// For example, an object that arrived with "5" and passed this step ends
						// with "5" again, not "0". One that arrived with a non-numeric code ends
						// with "0", because TryParse left exitCode at 0.
						objectData_obj.ProcessData_Obj.ProcessResultCode = exitCode.ToString();
					}
				}
            }

            // Each DS result is copied to every non-DS object with the same item name and
            // revision. The whole item therefore reports the dataset's outcome. Pairs where obj_lt
            // is "DS" are never changed.
            foreach (ObjectData_cls obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
            {
                // For n objects this makes n×n comparisons. Copies chain through the outer loop,
                // so each non-DS object ends with the values of the last DS object, in enumeration
                // order, that shares its ItemNameRev.
                foreach (ObjectData_cls obj_lt in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    // This test is case-sensitive, unlike the filter above. A class spelled "ds"
                    // is treated as non-DS here and receives copied results.
                    if (!obj_lt.ObjectClass.Equals("DS") && obj.ObjectIr.ItemNameRev.Equals(obj_lt.ObjectIr.ItemNameRev))
                    {
                        obj_lt.ProcessData_Obj.ProcessResultCode = obj.ProcessData_Obj.ProcessResultCode;
                        obj_lt.ProcessData_Obj.ProcessResultMsg = obj.ProcessData_Obj.ProcessResultMsg;
                        obj_lt.ProcessData_Obj.ProcessResultExtendedData = obj.ProcessData_Obj.ProcessResultExtendedData;
                        obj_lt.ProcessData_Obj.ProcessResultLink = obj.ProcessData_Obj.ProcessResultLink;
                        obj_lt.ProcessData_Obj.ProcessState = obj.ProcessData_Obj.ProcessState;
                        obj_lt.ProcessData_Obj.ProcessResultHasWarning = obj.ProcessData_Obj.ProcessResultHasWarning;
                    }
                }
            }

            // A single interpreter serves every object of the package, DS and non-DS alike.
            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData_item in jobDataPackage_Obj.ObjectDataSet_Obj.Values) {
                ObjectData_cls objectData_obj = objectData_item;
                // The state is interpreted after the copy loop, so non-DS objects are evaluated
                // with their inherited result.
                objectData_obj.ObjectDataTableProcStateCol = jobDataPackage_Obj.JobData_Obj.ProcessProcStateCol;
                // The interpreter takes the object by ref together with the job data. Its return
                // value becomes the object's current status for the state column assigned just
                // before.
                objectData_obj.ObjectProcStateColStatusCur = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj, jobDataPackage_Obj.JobData_Obj);
                objectData_obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            // This is set once after all objects, so it marks the end of the whole run rather than
            // of the last object.
            jobDataPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            // The processed package is stored as the input set before writing. This way the write
            // includes the results set above.
            CLAGlobal_Obj.JobData1ToProcess = jobDataPackage_Obj;
			// The caller receives the writer's result, not any per-object code; per-object
			// outcomes are in the package stored just above.
			return CLAGlobal_Obj.JobData2Result_Write();
        }

        /// <summary>
        /// Ingest happens per DS object. The configured SIP files are copied into a puid-named
        /// upload folder, the upload is triggered over HTTP, and the folder must be emptied by the
        /// archive side within the configured time.
        /// </summary>
        public JF_Return_cls RunLTIngest()
        {
            // Package selection and the reset of code and message follow the same rules as in
            // RunZipGen.
            bool runAllObjects = false;
		    JobDataObjectsPackage_cls jobDataPackage_Obj;
		    if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0) 
		    {
			    jobDataPackage_Obj = CLAGlobal_Obj.JobData2Result;
		    } 
		    else
		    {
                jobDataPackage_Obj = CLAGlobal_Obj.JobData1ToProcess;
                runAllObjects = true;
		    }

            foreach (ObjectData_cls objectData_item in from obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values where (obj.ObjectClass.ToUpper().Equals("DS")) select obj)
            {
                ObjectData_cls objectData_obj = objectData_item;
                // Placeholders in the base string are filled from the current object, and the
                // result is kept for this object only.
                string httpRequestBase_Str = LOTAR_Tools_cls.FillGitterVar(CLAs_Obj.HTTP_REQUEST_BASE_STRG, objectData_obj);
                if (runAllObjects)
			    {
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = "";
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                int exitCode = 0;
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
			    {
				    int.TryParse(objectData_obj.ProcessData_Obj.ProcessResultCode, out exitCode);
				    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                // This is the same per-object reset as in RunZipGen. AipToTC_OK must start false
                // here, because the upload branch reads it after the HTTP call to choose between
                // OK and error.
                draleria4DRALERIAId = "";
                ltPartNumber = "";
                zipFile_DPNE = "";
                Y_LT_SETTINGS_VERSION = "";
                AipToTC_errorCode = "";
                AipToTC_errorMsg = "";
                AipToTC_OK = false;

                // The name parts are needed only so that PiXmlFile_DPNE below gets the same name
                // that RunZipGen used for this object's PI XML.
                Y_LT_SETTINGS_VERSION = LOTAR_Tools_cls.LTSettingsVersionGet();
                ltPartNumber = LOTAR_Tools_cls.LTPartNumberGet(objectData_obj);
                if (!string.IsNullOrEmpty(objectData_obj.ObjectAttr04))
                {
                    draleria4DRALERIAId = objectData_obj.ObjectAttr04;
                }

                ltPiZipXml_obj = new LOTAR_2014_02_01_LTPiZipXml_cls();
                Sip_DP = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref objectData_obj, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
                // Unlike in RunZipGen, this log is not deleted first, so entries from earlier
                // ingest runs of the object stay above the new ones.
                ErrorLogFile_DPNE = System.IO.Path.Combine(Sip_DP, "zzLTIngestError.log");
                PiXmlFile_DPNE = System.IO.Path.Combine(Sip_DP, string.Format("{0}-PI.xml", ZipFileName_N_Get(ref objectData_obj)));

                // get files to copy to LtTcAipIngest directory
                List<string> fileList_list = new List<string>();
                // Entries are ';'-separated masks. A mask may carry a folder part relative to the
                // SIP, e.g. "sub\*.zip" searches Sip_DP\sub for "*.zip".
                string[] uploadFileAll = CLAs_Obj.TC_LT_IngestFileList.Split(new char[] { ';' });
                // String.Split never returns null and always returns at least one element, so this
                // test always passes. An empty setting yields a single empty mask, which is handed
                // to the search helper.
                if (uploadFileAll != null && uploadFileAll.Length > 0)
                {
                    foreach (string uploadFileFilter_p in uploadFileAll)
                    {
                        string searchFolder_DP = Sip_DP;
                        string uploadFile_Filter = uploadFileFilter_p;
                        if (uploadFile_Filter.Contains(@"\"))
                        {
                            // Worked trace for "sub\a\*.zip": the last backslash is at index 5,
                            // and the folder part "sub\a" splits into "sub" and "a". The search
                            // folder becomes Sip_DP\sub\a and the mask "*.zip". A mask like
                            // "\x.zip" gives an empty folder part, and Path.Combine with "" leaves
                            // Sip_DP unchanged.
                            int index = uploadFile_Filter.LastIndexOf(@"\");
                            int indexLength = uploadFile_Filter.Length;
                            string[] subDirs = uploadFile_Filter.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                            foreach (string subDir in subDirs)
                            {
                                searchFolder_DP = System.IO.Path.Combine(searchFolder_DP, subDir);
                            }
                            uploadFile_Filter = uploadFile_Filter.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                        }

                        // Only the top level of the resolved folder is searched, so files in
                        // deeper folders need their own folder part in the mask.
                        ReadOnlyCollection<string> foundFileList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(searchFolder_DP, uploadFile_Filter, SearchOption.SearchTopLevelOnly);
                        if(foundFileList != null) {
                            // Matches are collected in mask order. A file matched by two masks
                            // appears twice and is copied twice, and the second copy overwrites
                            // the first with the same file.
                            fileList_list.AddRange(foundFileList);
                        }
                    }
                }

                // create directory for upload files
                uploadDir_DP = System.IO.Path.Combine(CLAs_Obj.LtTcAipIngest_DP, objectData_obj.ObjectIr.ir_puid);
                try
                {
                    if (System.IO.Directory.Exists(uploadDir_DP))
                    {
                        // Delete without the recursive flag only succeeds on an empty folder. A
                        // leftover folder with files ends in the catch with code 1130.
                        System.IO.Directory.Delete(uploadDir_DP);
                    }
                    System.IO.Directory.CreateDirectory(uploadDir_DP);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Status: ERR", true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                    // This code does not stop the copy loop below. Copies into a leftover folder
                    // can still succeed and keep 1130, while copies into a folder that could not
                    // be created fail and replace 1130 with 1119. In either case the upload is
                    // skipped, because the code is not "0".
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "1130";
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = "[LtZipDirCreate:ERR]";

                    ErrorLogFileWrite(ref objectData_obj, "Error on creating dir [" + uploadDir_DP + "]" + Environment.NewLine + ex.Message);
                }

                // When no configured mask matched any file, nothing is uploaded and the object
                // fails with 1200.
                if (fileList_list.Count > 0)
                {
                    foreach (string fileToCopy_DPNE in fileList_list)
                    {
                        string upload_DPNE = "";
                        try
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Action: Copy file to upload directory", true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "From..: " + fileToCopy_DPNE, true, "");
                            // The target keeps only the bare file name. Two matched files with the
                            // same name from different folders therefore land on one upload path,
                            // and the later copy replaces the earlier one.
                            upload_DPNE = System.IO.Path.Combine(uploadDir_DP, JF_ToolsFile.ParsePath_NE(fileToCopy_DPNE));
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "To....: " + upload_DPNE, true, "");
                            // Overwrite is true, so a file already in the folder is replaced
                            // instead of causing an exception.
                            System.IO.File.Copy(fileToCopy_DPNE, upload_DPNE, true);
                            // The OK tag is added once per object, however many files are copied.
                            if (!objectData_obj.ProcessData_Obj.ProcessResultMsg.Contains("[LtCopy:OK]"))
                            {
                                ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                                objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[LtCopy:OK]";
                            }
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Status: OK", true, "");
                        }
                        catch (Exception e)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Status: ERR", true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, e.Message, true, "");
                            objectData_obj.ProcessData_Obj.ProcessResultCode = "1119";
                            // A copy failure replaces the whole result message instead of
                            // appending to it. The loop continues with the remaining files, but
                            // the upload below is skipped.
                            objectData_obj.ProcessData_Obj.ProcessResultMsg = "[LtCopy:ERR]";

                            ErrorLogFileWrite(ref objectData_obj, "Error on copying file [" + fileToCopy_DPNE + "] to upload directory [" + uploadDir_DP + "]" + Environment.NewLine + e.Message);
                        }
                    }

                    // only upload files if not skip upload
                    if (!CLAs_Obj.SKIPUpload)
                    {
                        // send http request for uploading
                        if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                        {
                            // Sends the Ingest request, built from the connection string, this
                            // object's filled base string and its puid. The call sets AipToTC_OK
                            // and, on a Failed answer, the server error fields.
                            HttpRequestSendAndParse(ref objectData_obj, HTTPRequestEnum.Ingest, httpRequestBase_Str);
                            
                            // When the request itself failed, 125 is already set and this branch
                            // does not run. 301 only marks a response that arrived without the
                            // Passed marker.
                            if (AipToTC_OK == false)
                            {
                                objectData_obj.ProcessData_Obj.ProcessResultCode = "301";
                                ErrorLogFileWrite(ref objectData_obj, "Error on HTTP Request answer for uploading files", null);
                            }
                        }

                        // check if upload directory is empty
                        if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                        {
                            // This blocks while polling. With TimeForCheckingUploadState_min set
                            // to 10, the folder is checked about every 5 seconds for up to ten
                            // minutes, roughly 120 polls, before code 130 is set.
                            FilesUploadCheck(ref objectData_obj);
                            if (!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                            {
                                ErrorLogFileWrite(ref objectData_obj, "Error on checking if files were really uploaded");
                                ErrorLogFileWrite(ref objectData_obj, "Following files were not uploaded:");
                                // Lists what was still in the upload folder when the check ended,
                                // top level only, with one log entry per file.
                                string[] files = System.IO.Directory.GetFiles(uploadDir_DP);
                                foreach (string file in files)
                                {
                                    ErrorLogFileWrite(ref objectData_obj, file);
                                }
                            }
                        }

                        // delete upload directory
                        try
                        {
                            // The upload folder is removed in every case once an upload was
                            // attempted, so that a rerun starts with an empty folder.
                            System.IO.Directory.Delete(uploadDir_DP, true);
                        }
                        catch (Exception ex)
                        {
                            // A failed delete is logged but leaves the result code unchanged.
                            ErrorLogFileWrite(ref objectData_obj, "Error on deleting upload directory [" + uploadDir_DP + "]" + Environment.NewLine + ex.Message);
                        }
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintWRN, "WARNING: -SKIPUpload is set, upload zip file to tc enterprise will be skipped", true, "");
                        // In this branch the copied files stay in the upload folder, because the
                        // delete above belongs only to the upload branch.
                        objectData_obj.ProcessData_Obj.ProcessResultHasWarning = true;
                        // A skipped upload counts as success, but with a warning flag on the
                        // object.
                        AipToTC_OK = true;
                    }

                    if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        if (AipToTC_OK)
                        {
                            ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                            // The OK tag is appended only while the code is "0" and AipToTC_OK is
                            // true. After the branches above, that means either the HTTP answer
                            // passed and the folder emptied, or the upload was skipped.
                            objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:OK]";
                        }
                        else
                        {
                            ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                            objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:ERR]";

                            // A server error code replaces the numeric result code, and its text
                            // is appended to the extended data. Without a code, 150 is used.
                            if (!AipToTC_errorCode.Equals(""))
                            {
                                objectData_obj.ProcessData_Obj.ProcessResultCode = AipToTC_errorCode;

                                processData = objectData_obj.ProcessData_Obj;
                                objectData_obj.ProcessData_Obj.ProcessResultExtendedData = processData.ProcessResultExtendedData + "[AIP2TC:ERR:" + AipToTC_errorMsg + "]";
                            }
                            else
                            {
                                objectData_obj.ProcessData_Obj.ProcessResultCode = "150";
                            }
                        }
                        // An empty SubDir is set to "SIP" after the first successful object. Later
                        // objects of the same run then resolve their SIP directory with that
                        // value.
                        if (CLAs_Obj.SubDir.Equals(""))
                        {
                            CLAs_Obj.SubDir = "SIP";
                        }
                    }

                    // When the code is not "0", the link points to this step's error log, which
                    // may also hold entries from earlier ingest runs.
                    if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultLink = PiXmlFile_DPNE;
                    }
                    else
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultLink = ErrorLogFile_DPNE;
                    }
                }
                else
                {
                    // This is reached when no mask matched any file. The upload folder created
                    // above stays in place, since its deletion belongs to the upload branch.
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Status: ERR, Zip file [" + zipFile_DPNE + "] does not exist for object " + objectData_obj.ObjectCliName, true, "");
                    // Code and message are replaced, not appended to, so any earlier tags of this
                    // object are dropped.
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "1200";
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = "[LtZipCopy:ERR]";

                    ErrorLogFileWrite(ref objectData_obj, "Error on copying zip file [" + zipFile_DPNE + "] to LtTcAipIngest directory [" + CLAs_Obj.LtTcAipIngest_DP + "]" + Environment.NewLine + "Zip file [" + zipFile_DPNE + "] does not exist for object " + objectData_obj.ObjectCliName);
                }

                // This is the same custom error mapping as in RunZipGen, based on the incoming
                // code remembered before processing.
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
                {
                    if (!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
                        objectData_obj.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(exitCode, CLAs_Obj.CustomErrResultCodeBit);
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
                    }
                    else
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultCode = exitCode.ToString();
                    }
                }
            }

            // Results are copied to the non-DS objects of the same item revision exactly as in
            // RunZipGen.
            foreach (ObjectData_cls obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
            {
                foreach (ObjectData_cls obj_lt in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    if (!obj_lt.ObjectClass.Equals("DS") && obj.ObjectIr.ItemNameRev.Equals(obj_lt.ObjectIr.ItemNameRev))
                    {
                        obj_lt.ProcessData_Obj.ProcessResultCode = obj.ProcessData_Obj.ProcessResultCode;
                        obj_lt.ProcessData_Obj.ProcessResultMsg = obj.ProcessData_Obj.ProcessResultMsg;
                        obj_lt.ProcessData_Obj.ProcessResultExtendedData = obj.ProcessData_Obj.ProcessResultExtendedData;
                        obj_lt.ProcessData_Obj.ProcessResultLink = obj.ProcessData_Obj.ProcessResultLink;
                        obj_lt.ProcessData_Obj.ProcessState = obj.ProcessData_Obj.ProcessState;
                        obj_lt.ProcessData_Obj.ProcessResultHasWarning = obj.ProcessData_Obj.ProcessResultHasWarning;
                    }
                }
            }

            // States and end times are set for all objects after the copy step, as in RunZipGen.
            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData_item in jobDataPackage_Obj.ObjectDataSet_Obj.Values) {
                ObjectData_cls objectData_obj = objectData_item;
                objectData_obj.ObjectDataTableProcStateCol = jobDataPackage_Obj.JobData_Obj.ProcessProcStateCol;
                objectData_obj.ObjectProcStateColStatusCur = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj, jobDataPackage_Obj.JobData_Obj);
                objectData_obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            jobDataPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            CLAGlobal_Obj.JobData1ToProcess = jobDataPackage_Obj;
			return CLAGlobal_Obj.JobData2Result_Write();
        }

        /// <summary>
        /// Retrieval happens per DS object. The package is downloaded into a puid-named folder, the
        /// expected files are confirmed, hashes are compared with the move-to-archive log, and the
        /// signature rejects are checked. Only after all of this is the SIP cleaned.
        /// </summary>
        public JF_Return_cls RunLTRetrieve()
        {
            // Package selection and the per-object reset follow RunZipGen.
            bool runAllObjects = false;
		    JobDataObjectsPackage_cls jobDataPackage_Obj;
		    if (CLAGlobal_Obj.JobData2Result.ObjectDataSet_Obj.Count > 0) 
		    {
			    jobDataPackage_Obj = CLAGlobal_Obj.JobData2Result;
		    } 
		    else
		    {
                jobDataPackage_Obj = CLAGlobal_Obj.JobData1ToProcess;
                runAllObjects = true;
		    }
            foreach (ObjectData_cls objectData_item in from obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values where (obj.ObjectClass.ToUpper().Equals("DS")) select obj)
            {
                ObjectData_cls objectData_obj = objectData_item;
                // The retrieve base string is filled per object from the current object, like the
                // ingest base string.
                string httpRequestBaseRetrieve_Str = LOTAR_Tools_cls.FillGitterVar(CLAs_Obj.HTTP_REQUEST_BASE_STRG_RETRIEVE, objectData_obj);

                if (runAllObjects)
			    {
                    objectData_obj.ProcessData_Obj.ProcessResultMsg = "";
                    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                int exitCode = 0;
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
			    {
				    int.TryParse(objectData_obj.ProcessData_Obj.ProcessResultCode, out exitCode);
				    objectData_obj.ProcessData_Obj.ProcessResultCode = "0";
			    }

                draleria4DRALERIAId = "";
                ltPartNumber = "";
                zipFile_DPNE = "";
                Y_LT_SETTINGS_VERSION = "";
                AipToTC_errorCode = "";
                AipToTC_errorMsg = "";
                AipToTC_OK = false;

                Y_LT_SETTINGS_VERSION = LOTAR_Tools_cls.LTSettingsVersionGet();
                ltPartNumber = LOTAR_Tools_cls.LTPartNumberGet(objectData_obj);
                if (!string.IsNullOrEmpty(objectData_obj.ObjectAttr04))
                {
                    draleria4DRALERIAId = objectData_obj.ObjectAttr04;
                }

                ltPiZipXml_obj = new LOTAR_2014_02_01_LTPiZipXml_cls();
                Sip_DP = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref objectData_obj, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
                // The retrieve log is appended to and never deleted first, like the ingest log.
                ErrorLogFile_DPNE = System.IO.Path.Combine(Sip_DP, "zzLTRetrieve.log");
                PiXmlFile_DPNE = System.IO.Path.Combine(Sip_DP, string.Format("{0}-PI.xml", ZipFileName_N_Get(ref objectData_obj)));

                // Get Files to check
                string[] searchFilesToCheck = CLAs_Obj.TC_LT_IngestCheckFileList.Split(new char[] { ';' });

                // When the check is skipped, no download, hash or signature check is done, and the
                // object is marked OK with a warning.
                if (!CLAs_Obj.SKIPCheckUploaded)
		        {
                    // send http request for downloading
                    if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        downloadDir_DP = System.IO.Path.Combine(CLAs_Obj.LtTcAipRetrieval_DP, objectData_obj.ObjectIr.ir_puid);
                        try
                        {
                            if (System.IO.Directory.Exists(downloadDir_DP))
                            {
                                // As in RunLTIngest, the delete is not recursive, so a leftover
                                // folder with files fails here with 1131.
                                System.IO.Directory.Delete(downloadDir_DP);
                            }
                            System.IO.Directory.CreateDirectory(downloadDir_DP);
                        }
                        catch (Exception ex)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Status: ERR", true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                            objectData_obj.ProcessData_Obj.ProcessResultCode = "1131";
                            objectData_obj.ProcessData_Obj.ProcessResultMsg = "[LtZipDirCreate:ERR]";

                            ErrorLogFileWrite(ref objectData_obj, "Error on creating dir [" + downloadDir_DP + "]" + Environment.NewLine + ex.Message);
                        }
                        
                        // The delay is given in seconds and converted to milliseconds; for
                        // example, 30 gives Sleep(30000). It runs even if the folder setup just
                        // failed, because the HTTP call below is not guarded by the result code.
                        if( CLAs_Obj.Delay_for_HTTP_Retrieve_Call_Sec > 0 ) {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Wait {0} sec before calling http retrieve request.", CLAs_Obj.Delay_for_HTTP_Retrieve_Call_Sec.ToString()), true, "");
                            System.Threading.Thread.Sleep(CLAs_Obj.Delay_for_HTTP_Retrieve_Call_Sec*1000);
                        }

                        // The request uses the retrieve base string and the object's puid. A
                        // transport failure sets 140 inside the call.
                        HttpRequestSendAndParse(ref objectData_obj, HTTPRequestEnum.Retrieve, httpRequestBaseRetrieve_Str);

                        if (AipToTC_OK == false)
                        {
                            objectData_obj.ProcessData_Obj.ProcessResultCode = "302";
                            ErrorLogFileWrite(ref objectData_obj, "Error on HTTP Request answer for downloading zip file");
                        }
                    }

                    // check if files were really downloaded
                    if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        // Polls every 5 seconds for up to TimeForCheckingDownloadState_min minutes
                        // until each check mask finds a file, and sets 150 on timeout.
                        FilesDownloadCheck(ref objectData_obj);
                        if (!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                        {
                            ErrorLogFileWrite(ref objectData_obj, "Error on checking if files were really downloaded");
                            ErrorLogFileWrite(ref objectData_obj, "Files that are not downloaded from tc enterprise: ");
                            // The check list split above serves three purposes: this missing-file
                            // report, the list of files to hash further down, and, split again,
                            // the BadSignature matching.
                            if (searchFilesToCheck != null && searchFilesToCheck.Length > 0)
                            {
                                foreach (string fileCheck in searchFilesToCheck)
                                {
                                    string searchFolder_DP = downloadDir_DP;
                                    string searchFile_Filter = fileCheck;
                                    if (searchFile_Filter.Contains(@"\"))
                                    {
                                        int index = searchFile_Filter.LastIndexOf(@"\");
                                        int indexLength = searchFile_Filter.Length;
                                        string[] subDirs = searchFile_Filter.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                                        foreach (string subDir in subDirs)
                                        {
                                            searchFolder_DP = System.IO.Path.Combine(searchFolder_DP, subDir);
                                        }
                                        searchFile_Filter = searchFile_Filter.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                                    }

                                    ReadOnlyCollection<string> fileList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(searchFolder_DP, searchFile_Filter, SearchOption.SearchTopLevelOnly);
                                    // This report repeats the mask splitting of
                                    // FilesDownloadCheck. A mask is logged only when the search
                                    // helper returns null, whereas FilesDownloadCheck also counts
                                    // an empty list as not found.
                                    if (fileList == null)
                                    {
                                        // Only the file part of the mask is written, so masks with
                                        // different folders but the same file part look the same
                                        // in the log.
                                        ErrorLogFileWrite(ref objectData_obj, "FileMask: " + searchFile_Filter);
                                    }
                                }
                            }
                        }
                    }

                    // check downloaded files hash value
                    if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        // The folder listing here is only printed for diagnosis and is not used
                        // for the checks.
                        string[] fileName_NE_list = System.IO.Directory.GetFiles(downloadDir_DP, "*.*", System.IO.SearchOption.TopDirectoryOnly);
                        if (fileName_NE_list != null && fileName_NE_list.Length > 0)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("All Files in dir: {0}", downloadDir_DP), true, "");
                            foreach (string fileName_NE in fileName_NE_list)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", fileName_NE), true, "");    
                            }
                        }

                        // A file matched by several masks is added once per mask and is therefore
                        // hashed once for each occurrence.
                        List<string> fileNames_toCheckHashValue_list = new List<string>();
                        if (searchFilesToCheck != null && searchFilesToCheck.Length > 0)
                        {
                            foreach (string file2DownloadMask_NE_p in searchFilesToCheck)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Files with search mask: {0}", file2DownloadMask_NE_p), true, "");
                                // This uses .NET's own mask matching on the download folder only,
                                // unlike the helper used in FilesDownloadCheck, which also
                                // resolves subfolders.
                                string[] fileNames_toCheck = System.IO.Directory.GetFiles(downloadDir_DP, file2DownloadMask_NE_p, System.IO.SearchOption.TopDirectoryOnly);
                                if (fileNames_toCheck != null && fileNames_toCheck.Length > 0)
                                {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Files found -> true", true, "");
                                    foreach (string file in fileNames_toCheck)
                                    {
                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("{0}", file), true, "");
                                    }
                                    fileNames_toCheckHashValue_list.AddRange(fileNames_toCheck);
                                }
                                else
                                {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Files found -> false", true, "");
                                }
                            }
                        }

                        // Each listed file needs a logged hash. No hash gives 304, a mismatch
                        // gives 303, and a failed copy gives 305. The loop continues after a
                        // failure, so the last failing file decides the code.
                        foreach (string fileName_NE_p in fileNames_toCheckHashValue_list)
                        {
                            // hash value from move to archive log
                            string hashValue_DB = "";
                            // Downloaded LOTAR zips were logged under their full SIP path, so they
                            // are looked up that way. All other files are looked up by bare name.
                            if (VALSALOR.Tools.JF_ToolsFile.ParsePath_N(fileName_NE_p).ToUpper().StartsWith("LOTAR") && VALSALOR.Tools.JF_ToolsFile.ParsePath_E(fileName_NE_p).ToUpper().Equals(".ZIP"))
                            {
                                // For example, a downloaded "LOTAR-P1-T1-Z1-abc.zip" is looked up
                                // as Sip_DP\LOTAR-P1-T1-Z1-abc.zip. That is the path under which
                                // ZipAndXMlFileCreate logged the archive hash, provided SubDir
                                // resolves the SIP folder the same way. Archives made with another
                                // ZipType extension fail this test and are looked up by bare name.
                                string lt_zip_DPNE_local = System.IO.Path.Combine(Sip_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p));
                                hashValue_DB = HashValueFromMoveToArchiveLogGet(Sip_DP, lt_zip_DPNE_local);
                            }
                            else
                            {
                                hashValue_DB = HashValueFromMoveToArchiveLogGet(Sip_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p));
                            }
                            if (!string.IsNullOrEmpty(hashValue_DB))
                            {
                                // The file is copied into the job root and hashed there, not in
                                // the download folder. This copy is deleted afterwards.
                                string checkFile_DPNE = System.IO.Path.Combine(CLAGlobal_Obj.JobRoot_DP, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p));
                                try
                                {
                                    System.IO.File.Copy(fileName_NE_p, checkFile_DPNE, true);
                                }
                                catch (Exception ex)
                                {
                                    string msg = "Hash Value check of file before upload and after download: ERR" + Environment.NewLine;
                                    msg += "Error on copying " + fileName_NE_p + " to " + checkFile_DPNE + Environment.NewLine;
                                    Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, msg, true, "");
                                    ErrorLogFileWrite(ref objectData_obj, msg);
                                    objectData_obj.ProcessData_Obj.ProcessResultCode = "305";
                                    AipToTC_OK = false;
                                }
                                // If the copy failed, the hash of a missing or stale file is still
                                // taken. The mismatch branch then also sets 303, replacing the 305
                                // set above.
                                string hashValue_zip = LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(checkFile_DPNE, 0);
                                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Hash Value of file [" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p) + "] after download: SHA256:" + hashValue_zip, true, "");
                                // An empty computed hash always counts as a mismatch.
                                if (!String.IsNullOrEmpty(hashValue_zip) && hashValue_zip.Equals(hashValue_DB))
                                {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Hash Value check of file [" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p) + "] before upload and after download: OK", true, "");
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, ".....Hash Value: SHA256:" + hashValue_zip, true, "");
                                }
                                else
                                {
                                    string msg = "Hash Value check of file [" + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_NE_p) + "] before upload and after download: ERR" + Environment.NewLine;
                                    msg += ".....Hash Value before upload.: SHA256:" + hashValue_DB + Environment.NewLine;
                                    msg += ".....Hash Value after download: SHA256:" + hashValue_zip + Environment.NewLine;

                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, msg, true, "");
                                    ErrorLogFileWrite(ref objectData_obj, msg);
                                    objectData_obj.ProcessData_Obj.ProcessResultCode = "303";
                                    AipToTC_OK = false;
                                }

                                // The copy in the job root is removed after each comparison; a
                                // delete failure is only printed.
                                if (System.IO.File.Exists(checkFile_DPNE))
                                {
                                    try
                                    {
                                        System.IO.File.Delete(checkFile_DPNE);
                                    }
                                    catch (Exception ex)
                                    {
                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Error on deleting" + checkFile_DPNE + " after Hash Value check", true, "");
                                    }
                                }
                            }
                            else
                            {
                                string msg = string.Format("Hash value not found in move to archive log for file [{0}]", fileName_NE_p);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, msg, true, "");
                                ErrorLogFileWrite(ref objectData_obj, msg);
                                // 304 marks a file that has no logged hash at all, as opposed to
                                // 303 for a hash that differs.
                                objectData_obj.ProcessData_Obj.ProcessResultCode = "304";
                                AipToTC_OK = false;
                            }
                        }

                        // Check if files with bad signature are in download dir
                        string badSignature_DP = System.IO.Path.Combine(downloadDir_DP, "BadSignature");
                        // The retrieval side places files that failed signature checks into
                        // BadSignature. Only those that match the check-file list fail the object
                        // with 312; any others are only logged as INFO.
                        if (System.IO.Directory.Exists(badSignature_DP))
                        {
                            string[] fileNamesBadSignature_toCheck = System.IO.Directory.GetFiles(badSignature_DP);
                            List<string> fileNames_AspWorker_list = new List<string>();
                            // The check list is split again here. Each mask is passed to the
                            // search helper unchanged, without the folder splitting used
                            // elsewhere, and is applied to the BadSignature folder.
                            string[] uploadFileAll = CLAs_Obj.TC_LT_IngestCheckFileList.Split(new char[] { ';' });
                            if (uploadFileAll != null && uploadFileAll.Length > 0)
                            {
                                foreach (string uploadFileFilter_p in uploadFileAll)
                                {
                                    ReadOnlyCollection<string> foundFileList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(badSignature_DP, uploadFileFilter_p, SearchOption.SearchTopLevelOnly);
                                    if (foundFileList != null)
                                    {
                                        fileNames_AspWorker_list.AddRange(foundFileList);
                                    }
                                }
                            }
                            if (fileNamesBadSignature_toCheck != null && fileNamesBadSignature_toCheck.Length > 0)
                            {
                                string logMsg = "Files after download from tc enterprise with bad signature: " + Environment.NewLine;
                                foreach (string fileNameBadSignature_toCheck_DPNE in fileNamesBadSignature_toCheck)
                                {
                                    bool isAspWorkerFile = false;
                                    foreach (string fileName_AspWorker_DPNE in fileNames_AspWorker_list)
                                    {
                                        // Files are matched by bare name, because both lists come
                                        // from the same BadSignature folder.
                                        if (VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileName_AspWorker_DPNE).Equals(VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileNameBadSignature_toCheck_DPNE)))
                                        {
                                            isAspWorkerFile = true;
                                            break;
                                        }
                                    }

                                    if (isAspWorkerFile)
                                    {
                                        // The code is set but the loop goes on, so every file in
                                        // BadSignature is listed in one combined log entry.
                                        objectData_obj.ProcessData_Obj.ProcessResultCode = "312";
                                        logMsg += "ERR.: " + fileNameBadSignature_toCheck_DPNE + Environment.NewLine;
                                    }
                                    else
                                    {
                                        logMsg += "INFO: " + fileNameBadSignature_toCheck_DPNE + Environment.NewLine;
                                    }
                                }
                                ErrorLogFileWrite(ref objectData_obj, logMsg);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, logMsg, true, "");
                            }
                        }
                    }
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintWRN, "WARNING: -SKIPCheckUploaded is set, download zip file from tc enterprise and hash value check will be skipped", true, "");
                    objectData_obj.ProcessData_Obj.ProcessResultHasWarning = true;
                    // No folder is created, downloaded or hashed in this branch. The SIP cleanup
                    // further down still runs whenever the code is "0", so SIP files can be
                    // deleted without a confirmed download.
                    AipToTC_OK = true;
                }
                
                // The download folder is removed whenever it exists, also after a failure. Its
                // contents are not kept for inspection, only the error log.
                if (System.IO.Directory.Exists(downloadDir_DP))
                {
                    try
                    {
                        System.IO.Directory.Delete(downloadDir_DP, true);
                    }
                    catch (Exception ex)
                    {
                        ErrorLogFileWrite(ref objectData_obj, "Error on deleting download directory [" + downloadDir_DP + "]" + Environment.NewLine + ex.Message);
                    }
                }

                if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    if (AipToTC_OK)
                    {
                        ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:OK]";
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj.ProcessData_Obj;
                        objectData_obj.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:ERR]";

                        if (!AipToTC_errorCode.Equals(""))
                        {
                            objectData_obj.ProcessData_Obj.ProcessResultCode = AipToTC_errorCode;

                            processData = objectData_obj.ProcessData_Obj;
                            objectData_obj.ProcessData_Obj.ProcessResultExtendedData = processData.ProcessResultExtendedData + "[AIP2TC:ERR:" + AipToTC_errorMsg + "]";
                        }
                        else
                        {
                            objectData_obj.ProcessData_Obj.ProcessResultCode = "150";
                        }
                    }
                    // An empty SubDir is set to "SIP" after the first successful object. Later
                    // objects of the same run then resolve their SIP directory with that value.
                    if (CLAs_Obj.SubDir.Equals(""))
                    {
                        // The SIP cleanup below runs after this assignment, so it resolves its
                        // folder with "SIP" when SubDir was empty.
                        CLAs_Obj.SubDir = "SIP";
                    }
                }

                //Cleanup SIP Dir —> only if sip directory is used
                if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    // Files are deleted from the SIP only after upload, download and hash checks
                    // have all passed for this object.
                    SIPDirCleanUp(ref objectData_obj, CLAGlobal_Obj.JobMgrDataOrg_Root_DP, CLAs_Obj.SubDir);
                }

                if (objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                {
                    objectData_obj.ProcessData_Obj.ProcessResultLink = PiXmlFile_DPNE;
                }
                else
                {
                    objectData_obj.ProcessData_Obj.ProcessResultLink = ErrorLogFile_DPNE;
                }

                // This is the same custom error mapping as in RunZipGen.
                if (CLAs_Obj.CustomErrResultCodeBit != 0)
                {
                    if (!objectData_obj.ProcessData_Obj.ProcessResultCode.Equals("0"))
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Default Result code without CustomErrResultCode: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
                        objectData_obj.ProcessData_Obj.ProcessResultCode = LOTAR_Tools_cls.GetResultCodeForCustomErrResultCodeBite(exitCode, CLAs_Obj.CustomErrResultCodeBit);
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Result code with CustomErrResultCode...........: " + objectData_obj.ProcessData_Obj.ProcessResultCode.ToString(), true, "");
                    }
                    else
                    {
                        objectData_obj.ProcessData_Obj.ProcessResultCode = exitCode.ToString();
                    }
                }
            }

            // Copying results to non-DS objects, state interpretation and the final write all
            // match RunZipGen.
            foreach (ObjectData_cls obj in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
            {
                foreach (ObjectData_cls obj_lt in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
                {
                    if (!obj_lt.ObjectClass.Equals("DS") && obj.ObjectIr.ItemNameRev.Equals(obj_lt.ObjectIr.ItemNameRev))
                    {
                        obj_lt.ProcessData_Obj.ProcessResultCode = obj.ProcessData_Obj.ProcessResultCode;
                        obj_lt.ProcessData_Obj.ProcessResultMsg = obj.ProcessData_Obj.ProcessResultMsg;
                        obj_lt.ProcessData_Obj.ProcessResultExtendedData = obj.ProcessData_Obj.ProcessResultExtendedData;
                        obj_lt.ProcessData_Obj.ProcessResultLink = obj.ProcessData_Obj.ProcessResultLink;
                        obj_lt.ProcessData_Obj.ProcessState = obj.ProcessData_Obj.ProcessState;
                        obj_lt.ProcessData_Obj.ProcessResultHasWarning = obj.ProcessData_Obj.ProcessResultHasWarning;
                    }
                }
            }

            ProcessStateInterpreted_cls processStateInterpreted_obj = new ProcessStateInterpreted_cls();
            foreach (ObjectData_cls objectData_item in jobDataPackage_Obj.ObjectDataSet_Obj.Values)
            {
                ObjectData_cls objectData_obj = objectData_item;
                objectData_obj.ObjectDataTableProcStateCol = jobDataPackage_Obj.JobData_Obj.ProcessProcStateCol;
                objectData_obj.ObjectProcStateColStatusCur = processStateInterpreted_obj.ProcessStateInterpreted(ref objectData_obj, jobDataPackage_Obj.JobData_Obj);
                objectData_obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
            }
            jobDataPackage_Obj.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;

            CLAGlobal_Obj.JobData1ToProcess = jobDataPackage_Obj;
			return CLAGlobal_Obj.JobData2Result_Write();
        }

        /// <summary>
        /// This returns the newest non-empty hash logged for a file name, without its algorithm
        /// prefix. It returns "" when there is no log, no matching line, or the log could not be
        /// read.
        /// </summary>
        private string HashValueFromMoveToArchiveLogGet(string root_DP_p, string fileName_NE_p) 
        {
            string hashValue = "";
            // Starting at MinValue makes the first parsed timestamp later than MinValue count as
            // newer.
            DateTime recentTimestamp = DateTime.MinValue;
            // Only the first log file matching the mask is read, even if several exist in the
            // tree.
            string logFile_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(root_DP_p, "zzMoveToArchive*.log");
            // Without a log file the method returns "", which callers treat as a missing hash.
            if (!string.IsNullOrEmpty(logFile_DPNE))
            {
                try
                {
                    // The whole log is read into memory and scanned line by line.
                    string[] lines = System.IO.File.ReadAllLines(logFile_DPNE);
                    for (int contadorZ = 0; contadorZ <= lines.Length - 1; contadorZ++)
                    {
                        string line = lines[contadorZ];
                        // The match is a plain substring test on the whole line. A bare name such
                        // as "a.xml" therefore also matches lines for "data.xml", or lines where
                        // the text appears in another field. Among all matching lines, the newest
                        // one with a hash wins.
                        if (line.Contains(fileName_NE_p))
                        {
                            // Field 0 must follow the format yyyy-MM-dd_HH-mm-ss exactly. A line
                            // that does not parse throws and is skipped by the catch below.
                            try
                            {
                                //2014-02-10_09-45-01
                                DateTime timestamp = DateTime.ParseExact(line.Split(new char[] {';'})[0].Trim(), "yyyy-MM-dd_HH-mm-ss", null);
                                // Field 5, the sixth ';'-separated field, holds the hash. A
                                // matching line with fewer than six fields throws
                                // IndexOutOfRangeException and is skipped the same way.
                                string hashValueLine = line.Split(new char[] {';'})[5].Trim();
                                // The strict comparison means the newest entry wins, and of
                                // entries with identical timestamps the first one read is kept. An
                                // empty hash field never replaces an earlier value.
                                if(!string.IsNullOrEmpty(hashValueLine) && DateTime.Compare(timestamp, recentTimestamp) > 0)
                                {
                                    hashValue = hashValueLine;
                                    recentTimestamp = timestamp;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A bad line is reported, and scanning continues with the next
                                // line.
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing line [" + line + "] in file " + logFile_DPNE, true, "");
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If the whole file cannot be read, the failure is reported and the method
                    // returns "", the same as for a missing log.
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on reading file " + logFile_DPNE, true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                }
            }

            // Logged hashes carry an algorithm prefix, so only the part after the first ':' is
            // returned. For example, "SHA256:ab12" gives "ab12". A value with no ':' is returned
            // unchanged, and an empty result means the file was not found in the log.
            if (hashValue != null && hashValue.Contains(":"))
            {
                try
                {
                    // Only the segment after the first colon survives: "SHA256:ab12:x" gives
                    // "ab12".
                    hashValue = hashValue.Split(new char[] { ':' })[1];
                }
                catch (Exception ex)
                {
                }
            }

            return hashValue;
        }

        /// <summary>
        /// This deletes SIP files that match the ';'-separated CleanUpSIP_List masks. Masks may
        /// carry a subfolder part. Single delete failures are printed and the rest continue; the
        /// result code is never changed.
        /// </summary>
        private void SIPDirCleanUp(ref ObjectData_cls objectData_obj_p, string jobMgrDataOrg_Root_DP_p, string subDir_p)
        {
            // The folder is resolved again from the parameters rather than taken from Sip_DP, so
            // the SubDir passed in decides which folder is cleaned.
            string sipDir_DP = LOTAR_2014_02_01_MoveToArchive_cls.JobMgrDataOrgDirGet(ref objectData_obj_p, jobMgrDataOrg_Root_DP_p, subDir_p);
            // With a null or empty list, nothing is deleted and nothing is printed.
            if (!string.IsNullOrEmpty(CLAs_Obj.CleanUpSIP_List))
            {
                // Empty entries, as from ";;" or a trailing ";", become empty masks that are
                // passed to the search helper.
                string[] cleanUpSip_List = CLAs_Obj.CleanUpSIP_List.Split(new char[] { ';' });
                Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "", true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start CleanUp SIP dir [" + sipDir_DP + "]", true, "");
                foreach (string cleanUpMask in cleanUpSip_List)
                {
                    string cleanUpDir_DP = sipDir_DP;
                    string cleanUpFileMask = cleanUpMask;
                    if (cleanUpFileMask.Contains(@"\"))
                    {
                        // Masks are split at their last backslash into a folder part and a file
                        // part, the same way as the ingest file list. A mask without a backslash
                        // applies to the SIP folder itself.
                        int index = cleanUpFileMask.LastIndexOf(@"\");
                        int indexLength = cleanUpFileMask.Length;
                        string[] subDirs = cleanUpFileMask.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                        foreach (string subDir in subDirs)
                        {
                            cleanUpDir_DP = System.IO.Path.Combine(cleanUpDir_DP, subDir);
                        }
                        cleanUpFileMask = cleanUpFileMask.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                    }
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "...... CleanUp dir [" + cleanUpDir_DP + "] with file mask [" + cleanUpFileMask + "]", true, "");
                    // Only the top level of each resolved folder is searched, so files in
                    // subfolders are kept unless a mask names that subfolder.
                    ReadOnlyCollection<string> fileList_ForDeletion = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(cleanUpDir_DP, cleanUpFileMask, SearchOption.SearchTopLevelOnly);
                    if (fileList_ForDeletion != null)
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "...... " + fileList_ForDeletion.Count  + " files found with file mask [" + cleanUpFileMask + "]", true, "");
                        foreach (string file_ForDeletion in fileList_ForDeletion)
                        {
                            try
                            {
                                // Each file is deleted separately; a failure is printed and the
                                // next file is tried.
                                System.IO.File.Delete(file_ForDeletion);
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "...... File delete OK.: " + file_ForDeletion, true, "");
                            }
                            catch (Exception e)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "...... File delete ERR: " + file_ForDeletion, true, "");
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "...... ex message.....: " + e.Message, true, "");
                            }
                        }
                    }
                    else
                    {
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "...... no files found with file mask [" + cleanUpFileMask + "]", true, "");
                    }
                }
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End CleanUp SIP dir [" + sipDir_DP + "]", true, "");
            }
        }

        /// <summary>
        /// This collects the zip contents and the PI XML values from the template. Files are split
        /// into two hash-check lists: those checked inside the zip and those checked in place in
        /// the SIP. Any failure sets a result code and stops the zip from being built.
        /// </summary>
        private void ZipAndXMlFileCreate(LOTAR_2014_02_01_LTPiTemplate_cls ltPiTemplate_obj_p, ref ObjectData_cls objectData_obj_p, ref List<string> filesForHashCodeCheckInZip_p, ref List<string> filesForHashCodeCheckInSip_p)
        {
            // Files for the archive, filled by File entries and, at the end, by the PI XML. This
            // list stays local; only the hash lists leave the method, through ref.
            List<string> filesToZip_list = new List<string>();
            // Entries are handled in template order, and a failing entry does not stop the loop. A
            // later failure overwrites the code of an earlier one, while a later success never
            // resets it, so the last failing entry's code remains. Once any earlier entry has
            // failed, Check entries skip their comparison.
            foreach (LTPiTemplateEntry_cls ltPiEntry_obj in ltPiTemplate_obj_p.LtPiEntries)
            {
                switch (ltPiEntry_obj.type)
                {
                    case PiTypeEnum.File:
                        // Holds the matches of this entry only; the hash lists below take their
                        // files from it.
                        List<string> files_list = new List<string>();
                        // Any exception while splitting the pattern or searching is swallowed. The
                        // entry is then judged by the count rules with whatever was found, usually
                        // nothing.
                        try
                        {
                            string searchFolder_DP = Sip_DP;
                            string searchFile_Filter = ltPiEntry_obj.searchpattern;
                            // A pattern with a folder part is split at its last backslash. For
                            // example, "sub\a\*.step" searches Sip_DP\sub\a with mask "*.step";
                            // leading or trailing backslashes on the folder part are ignored.
                            if (searchFile_Filter.Contains(@"\"))
                            {
                                int index = searchFile_Filter.LastIndexOf(@"\");
                                int indexLength = searchFile_Filter.Length;
                                string[] subDirs = searchFile_Filter.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                                foreach (string subDir in subDirs)
                                {
                                    searchFolder_DP = System.IO.Path.Combine(searchFolder_DP, subDir);
                                }
                                searchFile_Filter = searchFile_Filter.Substring(index, indexLength-index).Trim(new char[]{'\\'});
                            }
                            // Only the top level of the resolved folder is searched.
                            ReadOnlyCollection<string> foundFileList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(searchFolder_DP, searchFile_Filter, SearchOption.SearchTopLevelOnly);
                            if(foundFileList != null) {
                                files_list.AddRange(foundFileList);
                            }
                        }
                        catch (Exception ex)
                        {
                        }

                        // A presence value other than "shall" or "Optional" (case-insensitive)
                        // adds nothing to the XML and raises no error.
                        if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                        {
                            // For "shall" with count 0, exactly one file must match. It is only
                            // named in the PI XML, not zipped, and is hash-checked in place in the
                            // SIP when tagged HASH-Code-Check.
                            if (ltPiEntry_obj.count.value == 0 & files_list.Count == 1)
                            {
                                // Worked case: count 0 and a single match "spec.pdf" puts
                                // "spec.pdf" into the XML. With two matches this branch is
                                // skipped. The next test then passes only if moreFilesPossible is
                                // true, in which case both files are zipped; otherwise the entry
                                // fails with 100.
                                ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(files_list[0]));
                                if (ltPiEntry_obj.Info.ToUpper().Equals("HASH-Code-Check".ToUpper()))
                                {
                                    filesForHashCodeCheckInSip_p.Add(files_list[0]);
                                }
                            }
                            else if (files_list.Count > 0 & ((!ltPiEntry_obj.count.moreFilesPossible & ltPiEntry_obj.count.value == files_list.Count) | (ltPiEntry_obj.count.moreFilesPossible & ltPiEntry_obj.count.value <= files_list.Count)))
                            {
                                // The shall rule for other counts is at least one file, plus
                                // exactly count files without moreFilesPossible or at least count
                                // files with it. For example, count 2 without more accepts 2 files
                                // and rejects 1 or 3; with more it accepts 2 or more. The single &
                                // and | operators evaluate both sides, which has no side effect
                                // here.
                                string newFileContent = "";
                                foreach (string file in files_list)
                                {
                                    // Every matched file goes into the archive; files tagged
                                    // HASH-Code-Check are also listed for checking after
                                    // extraction.
                                    filesToZip_list.Add(file);
                                    if (ltPiEntry_obj.Info.ToUpper().Equals("HASH-Code-Check".ToUpper()))
                                    {
                                        filesForHashCodeCheckInZip_p.Add(file);
                                    }
                                    // The XML value is the bare names of the matches, one per
                                    // line. For example, "a.step" and "b.step" give the two names
                                    // separated by a line break, after the trailing break is
                                    // trimmed.
                                    newFileContent += VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(file) + Environment.NewLine;
                                }
                                newFileContent = newFileContent.TrimEnd(Environment.NewLine.ToCharArray());
                                ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, newFileContent);
                            }
                            else
                            {
                                // 100 marks a shall entry whose match count broke its rule; the
                                // log entry below records how many files were found.
                                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "100";

                                string searchpattern = @"\[LtZipGen:.*?\]";
                                string replace = "[LtZipGen:ERR]";
                                Regex regex = new Regex(searchpattern);
                                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                {
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                }
                                else
                                {
                                    ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                }

                                ErrorLogFileWrite(ref objectData_obj_p, "error on files count, founded files with this searchpattern: " + files_list.Count, ltPiEntry_obj);
                                // This break leaves the switch for this entry, the same as the
                                // break at the end of the File case.
                                break;
                            }
                        }
                        else if (ltPiEntry_obj.presence.ToUpper().Equals(("Optional".ToUpper())))
                        {
                            // For "Optional" with count 0, a single file is recorded only when
                            // tagged HASH-Code-Check. With no match, files_list[0] throws, the
                            // exception is swallowed, and nothing is added. Without the tag the
                            // entry adds nothing at all.
                            if( ltPiEntry_obj.count.value == 0 & files_list.Count <= 1)
                            {
                                if (ltPiEntry_obj.Info.ToUpper().Equals("HASH-Code-Check".ToUpper()))
                                {
                                    try
                                    {
                                        filesForHashCodeCheckInSip_p.Add(files_list[0]);
                                        ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(files_list[0]));
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    // This break leaves the switch right after the tagged case.
                                    // Without the tag, control falls out of the if chain to the
                                    // break at the end of the File case.
                                    break;
                                }
                            }
                            else if ((!ltPiEntry_obj.count.moreFilesPossible & ltPiEntry_obj.count.value >= files_list.Count) | (ltPiEntry_obj.count.moreFilesPossible))
                            {
                                // The optional rule, when the first branch does not apply, is at
                                // most count files without moreFilesPossible, or any number with
                                // it. For example, count 3 without more accepts 0 to 3 files and
                                // rejects 4 with 120. When count is above 0 and nothing matches,
                                // an empty value is still added to the XML for this entry.
                                string newFileContent = "";
                                foreach (string file in files_list)
                                {
                                    filesToZip_list.Add(file);
                                    if (ltPiEntry_obj.Info.ToUpper().Equals("HASH-Code-Check".ToUpper()))
                                    {
                                        filesForHashCodeCheckInZip_p.Add(file);
                                    }
                                    newFileContent += VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(file) + Environment.NewLine;
                                }
                                newFileContent = newFileContent.TrimEnd(Environment.NewLine.ToCharArray());
                                ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, newFileContent);
                            }
                            else
                            {
                                // 120 marks an optional entry with more matches than it allows.
                                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "120";

                                string searchpattern = @"\[LtZipGen:.*?\]";
                                string replace = "[LtZipGen:ERR]";
                                Regex regex = new Regex(searchpattern);
                                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                {
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                }
                                else
                                {
                                    ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                }
                                ErrorLogFileWrite(ref objectData_obj_p, "error on files count, founded files with this searchpattern: " + files_list.Count, ltPiEntry_obj);
                            }
                        }
                        break;
                    case PiTypeEnum.Text:
                        // Text entries copy their pattern text as the value, with no file lookup.
                        ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, ltPiEntry_obj.searchpattern);
                        break;
                    case PiTypeEnum.Check:
                        // A Check entry needs the settings version, because the reference file is
                        // looked up under <settings root>\<version>.
                        if (!Y_LT_SETTINGS_VERSION.Equals(""))
                        {
                            string tcSideFile_DP = Sip_DP;
                            // The Check pattern names one file, optionally with a folder part that
                            // is resolved below the SIP folder. Only its file part is used to find
                            // the counterpart in the settings folder.
                            string tcSideFile_NE = ltPiEntry_obj.searchpattern;
                            if (tcSideFile_NE.Contains(@"\"))
                            {
                                int index = tcSideFile_NE.LastIndexOf(@"\");
                                int indexLength = tcSideFile_NE.Length;
                                string[] subDirs = tcSideFile_NE.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                                foreach (string subDir in subDirs)
                                {
                                    tcSideFile_DP = System.IO.Path.Combine(tcSideFile_DP, subDir);
                                }
                                tcSideFile_NE = tcSideFile_NE.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                            }
                            // The SIP side is searched top-level only, while the settings side
                            // uses the helper's default search option.
                            string tcFileFound_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(tcSideFile_DP, tcSideFile_NE, SearchOption.SearchTopLevelOnly);
                            string settingsSideFile_DP = "";
                            // The settings root comes from the UNIX or the Windows setting
                            // depending on whether the process runs under Mono.
                            if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
                            {
                                settingsSideFile_DP = System.IO.Path.Combine(CLAs_Obj.TC_LT_SETTINGS_UNIX_DP, Y_LT_SETTINGS_VERSION);
                            }
                            else
                            {
                                settingsSideFile_DP = System.IO.Path.Combine(CLAs_Obj.TC_LT_SETTINGS_WIN_DP, Y_LT_SETTINGS_VERSION);
                            }
                            string settingsFileFound_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(settingsSideFile_DP, tcSideFile_NE);
                            // Missing files are an error only for "shall" entries; for other
                            // presences a missing file is skipped silently.
                            if (!string.IsNullOrEmpty(tcFileFound_DPNE) && System.IO.File.Exists(tcFileFound_DPNE) )
                            {
                                if (!string.IsNullOrEmpty(settingsFileFound_DPNE) && System.IO.File.Exists(settingsFileFound_DPNE))
                                {
                                    // Both files are read whole as text, so a difference in line
                                    // endings alone also fails the comparison below.
                                    string tcSIdeFileContent = "";
                                    string settingsSideFileContent = "";
                                    try
                                    {
                                        tcSIdeFileContent = System.IO.File.ReadAllText(tcFileFound_DPNE);
                                    }
                                    catch (Exception ex)
                                    {
                                        // 116 means the SIP-side file exists but could not be
                                        // read. The settings-side read below still runs.
                                        objectData_obj_p.ProcessData_Obj.ProcessResultCode = "116";

                                        string searchpattern = @"\[LtZipGen:.*?\]";
                                        string replace = "[LtZipGen:ERR]";
                                        Regex regex = new Regex(searchpattern);
                                        if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                        {
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                        }
                                        else
                                        {
                                            ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                        }

                                        ErrorLogFileWrite(ref objectData_obj_p, " error on reading file in sip: " + tcFileFound_DPNE + Environment.NewLine + ex.Message,ltPiEntry_obj);
                                    }
                                    try
                                    {
                                        settingsSideFileContent = System.IO.File.ReadAllText(settingsFileFound_DPNE);
                                    }
                                    catch (Exception ex)
                                    {
                                        // 117 means the settings-side file could not be read.
                                        objectData_obj_p.ProcessData_Obj.ProcessResultCode = "117";

                                        string searchpattern = @"\[LtZipGen:.*?\]";
                                        string replace = "[LtZipGen:ERR]";
                                        Regex regex = new Regex(searchpattern);
                                        if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                        {
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                        }
                                        else
                                        {
                                            ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                        }

                                        ErrorLogFileWrite(ref objectData_obj_p, " error on reading file in settings: " + settingsFileFound_DPNE + Environment.NewLine + ex.Message, ltPiEntry_obj);
                                    }
                                    // The result code is checked here so that a failed read
                                    // (116/117) does not additionally produce a comparison error
                                    // 118.
                                    if (objectData_obj_p.ProcessData_Obj.ProcessResultCode.Equals("0"))
                                    {
                                        // The contents must match exactly, character for
                                        // character. Only then is "OK" written for this entry into
                                        // the PI XML.
                                        if (tcSIdeFileContent.Equals(settingsSideFileContent))
                                        {
                                            ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, "OK");
                                        }
                                        else
                                        {
                                            // 118 means both files were read and their contents
                                            // differ.
                                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "118";

                                            string searchpattern = @"\[LtZipGen:.*?\]";
                                            string replace = "[LtZipGen:ERR]";
                                            Regex regex = new Regex(searchpattern);
                                            if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                            {
                                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                            }
                                            else
                                            {
                                                ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                            }

                                            ErrorLogFileWrite(ref objectData_obj_p, " file in sip (" + tcFileFound_DPNE + ") and file in settings (" + settingsFileFound_DPNE + ") are different", ltPiEntry_obj);
                                        }
                                    }
                                }
                                else if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                                {
                                    // 115 applies only to shall entries: the SIP file exists, but
                                    // no settings counterpart was found.
                                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "115";

                                    string searchpattern = @"\[LtZipGen:.*?\]";
                                    string replace = "[LtZipGen:ERR]";
                                    Regex regex = new Regex(searchpattern);
                                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                    {
                                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                    }
                                    else
                                    {
                                        ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                    }

                                    ErrorLogFileWrite(ref objectData_obj_p, "file in settings does not exist: " + settingsFileFound_DPNE, ltPiEntry_obj);
                                }
                            }
                            else if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                            {
                                // 114 applies only to shall entries: the SIP file itself was not
                                // found.
                                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "114";

                                string searchpattern = @"\[LtZipGen:.*?\]";
                                string replace = "[LtZipGen:ERR]";
                                Regex regex = new Regex(searchpattern);
                                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                {
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                }
                                else
                                {
                                    ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                }


                                ErrorLogFileWrite(ref objectData_obj_p, "file in sip does not exist: " + tcFileFound_DPNE, ltPiEntry_obj);
                            }
                        }
                        else
                        {
                            // 113 means the settings version is empty, so no settings folder can
                            // be formed. This applies whatever the entry's presence is.
                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "113";

                            string searchpattern = @"\[LtZipGen:.*?\]";
                            string replace = "[LtZipGen:ERR]";
                            Regex regex = new Regex(searchpattern);
                            if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                            {
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                            }
                            else
                            {
                                ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                            }

                            ErrorLogFileWrite(ref objectData_obj_p, "Error on getting vaiable (Y_LT_SETTINGS_VERSION)");
                        }
                        break;
                    case PiTypeEnum.Variable:
                        // "addPLM" writes the pattern text as a literal value.
                        if (ltPiEntry_obj.Info.ToUpper().Equals("addPLM".ToUpper()))
                        {
                            ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, ltPiEntry_obj.searchpattern);
                        }
                        else if (ltPiEntry_obj.searchpattern.StartsWith("${HASH-VALUE} for "))
                        {
                            // "${HASH-VALUE} for " is 18 characters long. The offset of 17 keeps
                            // the trailing space, and Trim removes it. For example, "${HASH-VALUE}
                            // for a.xml" gives "a.xml". The entry must start with this marker
                            // (checked above), so IndexOf is always 0 here.
                            string digestFileName_NE = ltPiEntry_obj.searchpattern.Substring(ltPiEntry_obj.searchpattern.IndexOf("${HASH-VALUE} for ") + 17).Trim();
                            // The log is queried by the bare name that follows the marker; an
                            // empty answer means no hash is logged for it.
                            string hashValue = moveToArchiveLog_obj.HashLogValueGet("", digestFileName_NE);
                            if (hashValue.Equals(""))
                            {
                                if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                                {
                                    // 110 applies only to shall entries. For other presences, a
                                    // missing hash just leaves the entry out of the XML.
                                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "110";

                                    string searchpattern = @"\[LtZipGen:.*?\]";
                                    string replace = "[LtZipGen:ERR]";
                                    Regex regex = new Regex(searchpattern);
                                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                    {
                                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                    }
                                    else
                                    {
                                        ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                    }

                                    ErrorLogFileWrite(ref objectData_obj_p, "Error on getting hash value, hashValue does not exist in MoveToArchiveLog ", ltPiEntry_obj);
                                }
                            }
                            else
                            {
                                // The logged hash value goes into the XML as is.
                                ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, hashValue);
                            }
                        }
                        else
                        {
                            // Other Variable entries read a key from a file. Info names the file,
                            // with an optional folder part below the SIP, and the pattern is the
                            // text that comes before the value on a line.
                            string parameterWert = "";
                            string lineFile_DP = Sip_DP;
                            string lineFile_NE = ltPiEntry_obj.Info;
                            if (lineFile_NE.Contains(@"\"))
                            {
                                int index = lineFile_NE.LastIndexOf(@"\");
                                int indexLength = lineFile_NE.Length;
                                string[] subDirs = lineFile_NE.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                                foreach (string subDir in subDirs)
                                {
                                    lineFile_DP = System.IO.Path.Combine(lineFile_DP, subDir);
                                }
                                lineFile_NE = lineFile_NE.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                            }
                            // Finds the first file with that name, using the helper's default
                            // search option, as for the settings side of Check entries.
                            string lineFileFound_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(lineFile_DP, lineFile_NE);

                            if (lineFileFound_DPNE != null && System.IO.File.Exists(lineFileFound_DPNE) )
                            {
                                string[] lines = System.IO.File.ReadAllLines(lineFileFound_DPNE);
                                foreach (string line in lines)
                                {
                                    if (line.Contains(ltPiEntry_obj.searchpattern))
                                    {
                                        // The value is the rest of the first line that contains
                                        // the pattern. For example, pattern
                                        // "Y_LT_SETTINGS_VERSION=" on the line
                                        // "Y_LT_SETTINGS_VERSION=5" yields "5". A line where the
                                        // pattern ends the line yields "", which is treated as
                                        // missing.
                                        parameterWert = line.Substring(line.IndexOf(ltPiEntry_obj.searchpattern) + ltPiEntry_obj.searchpattern.Length);
                                        // Only the first matching line is used; later lines with
                                        // the same key are ignored.
                                        break;
                                    }
                                }

                                // A missing value is an error (121) only for "shall" entries;
                                // otherwise the entry is simply left out of the XML.
                                if (parameterWert.Equals(""))
                                {
                                    if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                                    {
                                        // 121 means the file exists but has no usable value for
                                        // the key.
                                        objectData_obj_p.ProcessData_Obj.ProcessResultCode = "121";

                                        string searchpattern = @"\[LtZipGen:.*?\]";
                                        string replace = "[LtZipGen:ERR]";
                                        Regex regex = new Regex(searchpattern);
                                        if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                        {
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                        }
                                        else
                                        {
                                            ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                        }

                                        ErrorLogFileWrite(ref objectData_obj_p, "Error on getting vaiable from file (" + ltPiEntry_obj.Info + "), variable doese not exist", ltPiEntry_obj);
                                    }
                                }
                                else
                                {
                                    // The value is stored exactly as found, including any trailing
                                    // spaces.
                                    ltPiZipXml_obj.Add(ltPiEntry_obj.AipSection, ltPiEntry_obj.AipSubSection, ltPiEntry_obj.LTContentName, parameterWert);
                                }
                            }
                            else if (ltPiEntry_obj.presence.ToUpper().Equals(("shall".ToUpper())))
                            {
                                // 112 applies only to shall entries: the file to read the key from
                                // was not found.
                                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "112";

                                string searchpattern = @"\[LtZipGen:.*?\]";
                                string replace = "[LtZipGen:ERR]";
                                Regex regex = new Regex(searchpattern);
                                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                                {
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                                }
                                else
                                {
                                    ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                                }

                                ErrorLogFileWrite(ref objectData_obj_p, "Error on getting vaiable from file (" + ltPiEntry_obj.Info + "), file does not exist", ltPiEntry_obj);
                            }
                        }
                        break;
                }
            }


            // The PI XML is written only when every template entry succeeded, because it must
            // describe a complete package.
            if (objectData_obj_p.ProcessData_Obj.ProcessResultCode.Equals("0"))
            {
                // The writer gets the log path and the object by ref, so it can record its own
                // failures. Whether a file exists afterwards is tested below.
                ltPiZipXml_obj.LtPiXmlFileWrite(PiXmlFile_DPNE, Sip_DP, ErrorLogFile_DPNE, ref objectData_obj_p);
                if (System.IO.File.Exists(PiXmlFile_DPNE))
                {
                    // The PI XML itself goes into the zip and is hash-checked after extraction.
                    // For that check to work, its hash is written both to the persistent log and
                    // to the in-memory log object.
                    filesToZip_list.Add(PiXmlFile_DPNE);
                    filesForHashCodeCheckInZip_p.Add(PiXmlFile_DPNE);
                    // The PI XML hash is computed right after writing, before the file is zipped.
                    string hashValue = LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(PiXmlFile_DPNE, 0);
                    // The PI XML is logged as a FileToArchive entry with state OK, its full path,
                    // SubDir and hash. This is the same call used for the archive further down.
                    LOTAR_2014_02_01_MoveToArchive_cls.MoveToArchiveLog(ref objectData_obj_p, LOTAR_2014_02_01_MoveToArchive_cls.ActionNameEnum.FileToArchive, LOTAR_2014_02_01_MoveToArchive_cls.ActionStateEnum.OK, PiXmlFile_DPNE, CLAs_Obj.SubDir, Sip_DP, PiXmlFile_DPNE, hashValue);
                    MoveToArchiveEntry_cls entry = new MoveToArchiveEntry_cls();
                    // The in-memory entry is stamped with the current time and records both the
                    // bare name and the full path, along with the hash.
                    entry.DateTimeStamp = DateTime.Now;
                    entry.fileName_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(PiXmlFile_DPNE);
                    entry.fileName_DPNE = PiXmlFile_DPNE;
                    entry.hashValue = hashValue;
                    moveToArchiveLog_obj.MoveToArchiveEntrys.Add(entry);
                }
                else
                {
                    // 201 means the writer ran but no PI XML exists at the expected path.
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "201";

                    string searchpattern = @"\[LtZipGen:.*?\]";
                    string replace = "[LtZipGen:ERR]";
                    Regex regex = new Regex(searchpattern);
                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj_p, "Pi xml File doesn't exist: " + PiXmlFile_DPNE);
                }
            }

            // Different template entries may match the same file. Duplicates are removed here so
            // the zip tool and the hash check see each path once.
            filesToZip_list = RemoveDuplicates(filesToZip_list);
            filesForHashCodeCheckInSip_p = RemoveDuplicates(filesForHashCodeCheckInSip_p);
            filesForHashCodeCheckInZip_p = RemoveDuplicates(filesForHashCodeCheckInZip_p);
            // The extension is the configured ZipType. With "zip", the base name
            // "LOTAR-P1-T1-Z1-abc" becomes "LOTAR-P1-T1-Z1-abc.zip". RunLTRetrieve looks up the
            // archive by its SIP path only for a .zip extension.
            string fileName_NE = string.Format("{0}.{1}", ZipFileName_N_Get(ref objectData_obj_p), CLAs_Obj.ZipType);
            zipFile_DPNE = System.IO.Path.Combine(Sip_DP, fileName_NE);
            // Any earlier archive is removed first, so that the existence test below only sees a
            // zip built in this run. A failed delete is ignored, and the old file is then hashed
            // and logged.
            if(File.Exists(zipFile_DPNE)) {
               try {
                    File.Delete(zipFile_DPNE);
                } catch(Exception ex) {
                }
            }
            
            // The zip is only built when all earlier steps left the code at "0".
            if(objectData_obj_p.ProcessData_Obj.ProcessResultCode.Equals("0")) {
                ZipFileGen(zipFile_DPNE, ref objectData_obj_p, filesToZip_list);
            }

            // The hash of the finished archive is logged. RunLTRetrieve later compares the
            // downloaded archive against this entry by full SIP path.
            if (System.IO.File.Exists(zipFile_DPNE))
            {
                string hashValue = LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(zipFile_DPNE, 0);
                // The archive is logged with its full SIP path, SubDir and hash, as a
                // FileToArchive entry with state OK.
                LOTAR_2014_02_01_MoveToArchive_cls.MoveToArchiveLog(ref objectData_obj_p, LOTAR_2014_02_01_MoveToArchive_cls.ActionNameEnum.FileToArchive, LOTAR_2014_02_01_MoveToArchive_cls.ActionStateEnum.OK, zipFile_DPNE, CLAs_Obj.SubDir, Sip_DP, zipFile_DPNE, hashValue);
            }
        }

        /// <summary>
        /// The base name is "LOTAR-&lt;part&gt;-&lt;type&gt;-&lt;attr04&gt;-&lt;puid&gt;". An empty
        /// Attr04 leaves two adjacent dashes, e.g. "LOTAR-P1-T1--abc".
        /// </summary>
        private string ZipFileName_N_Get(ref ObjectData_cls objectData_obj_p)
        {
            // The same base is used for the PI XML, with "-PI.xml" appended, and for the archive,
            // with the ZipType extension appended.
            return string.Format("LOTAR-{0}-{1}-{2}-{3}", ltPartNumber, objectData_obj_p.ObjectType, draleria4DRALERIAId, objectData_obj_p.ObjectIr.ir_puid);
        }

        /// <summary>
        /// Runs the configured archive tool once for all files. It sets 102 on timeout, 101 on a
        /// non-zero exit code and 103 on an exception, each with the ERR tag and a log entry.
        /// Success leaves the code unchanged.
        /// </summary>
        private void ZipFileGen(string zipFile_DPNE_p, ref ObjectData_cls objectData_obj_p, List<string> filesToZip_p)
        {
            string zipType = CLAs_Obj.ZipType;
            // The timeout is in milliseconds and is shared with ZipFileExtract.
            int zipTimeout = CLAs_Obj.ZipTimeout;

            string searchpattern = @"\[LtZipGen:.*?\]";
            string replace = "[LtZipGen:ERR]";
            Regex regex = new Regex(searchpattern);
            string allFilesToZip = "";
            foreach (string fileToZip in filesToZip_p)
            {
                // Each path is wrapped in double quotes and followed by a space, so names that
                // contain spaces stay single arguments.
                allFilesToZip += "\"" + fileToZip + "\" ";
            }

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = CLAs_Obj.ZipTool_DPNE;
                                      //7za & 7z    a -y -t7z    ZipFiles  Files
            processInfo.Arguments = string.Format("a -y -t{0} \"{1}\" {2}", zipType, zipFile_DPNE_p, allFilesToZip);
            processInfo.RedirectStandardError = true;
            processInfo.RedirectStandardOutput = true;
			// Redirecting standard output and error requires UseShellExecute to be false.
			processInfo.UseShellExecute = false;

            // *** Redirect the output ***
            Process process = new Process();
            process.StartInfo = processInfo;
            try
            {
                System.Text.StringBuilder outputBuilder = new System.Text.StringBuilder();
                // Output and error lines arrive on other threads, so both handlers lock the
                // builder before appending. Null data marks the end of a stream and is skipped.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) { lock (outputBuilder) { outputBuilder.AppendLine(e.Data); } } };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) { lock (outputBuilder) { outputBuilder.AppendLine(e.Data); } } };
                process.Start();

                // Standard output and error are drained asynchronously, so a tool that fills
                // either pipe cannot block before it exits, and the timeout counts from the start.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // ZipTimeout is in milliseconds, as WaitForExit expects.
                bool exited =  process.WaitForExit(zipTimeout);
                if (exited)
                {
                    // After a timed wait returns true, a second wait without a timeout lets the
                    // asynchronous output handlers finish, so the captured output is complete.
                    process.WaitForExit();
                }
                string output;
                lock (outputBuilder)
                {
                    output = outputBuilder.ToString();
                }

                if (!exited)
                {
                    // Close releases this object's resources; it does not stop the tool, which may
                    // still be running after the timeout.
                    process.Close();
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "102";

                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj_p, "Zip process was not finished within timeout (timeout: " + zipTimeout.ToString() + " milliseconds)");
                }
                else if (process.ExitCode != 0)
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "101";

                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj_p, "Error on generating the zip file:" + Environment.NewLine + output);
                }
                // The captured output is printed whenever no exception occurred, including after a
                // timeout or a non-zero exit.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, output, true, "");
            }
            catch (Exception ex)
            {
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "103";

                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                }
                else
                {
                    ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                }

                ErrorLogFileWrite(ref objectData_obj_p, "Exception on generating the zip file: " + zipFile_DPNE_p + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// This extracts the fresh zip and compares the hashes of zipped and unzipped check files
        /// with the move-to-archive log. A missing file gives 108, a mismatch gives 109.
        /// </summary>
        private void ExtractZipFilesCheckHashValues(ref ObjectData_cls objectData_obj_p, ref List<string> filesForHashCodeCheckInZip_p, ref List<string> filesForHashCodeCheckInSip_p)
        {
            string zipExtractTo_DP = System.IO.Path.Combine(Sip_DP, "zzLtZipTemp");
            // The zip was built from the same SIP, so extraction goes into a subfolder of it. The
            // folder name zzLtZipTemp keeps it apart from the package files.
            ZipFileExtract(zipFile_DPNE, zipExtractTo_DP, ref objectData_obj_p);

            // The checks run only when extraction left the code at "0"; otherwise the temporary
            // folder is not removed here.
            if (objectData_obj_p.ProcessData_Obj.ProcessResultCode.Equals("0"))
            {
                foreach (string fileZip_DPNE in filesForHashCodeCheckInZip_p)
                {
                    string fileZip_NE = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileZip_DPNE);
                    // Files are looked up by bare name, because extraction drops the folder
                    // structure.
                    string tempZipFile_DPNE = System.IO.Path.Combine(zipExtractTo_DP, fileZip_NE);
                    if(File.Exists(tempZipFile_DPNE)) {
                        // Each extracted file must match the hash that the move-to-archive log
                        // holds for the original. This proves the zip round trip did not change
                        // its content.
                        if (moveToArchiveLog_obj.HashLogValuesEqual(tempZipFile_DPNE, fileZip_DPNE))
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "Object: " + objectData_obj_p.ObjectCliName + Environment.NewLine + "File in ZIP: " + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileZip_DPNE) + Environment.NewLine + "HashValue Compare: OK [" + moveToArchiveLog_obj.HashLogValueGet("", fileZip_DPNE) + "]" + Environment.NewLine, true, "");
                        }
                        else
                        {
                            // 109 means the content changed. The loop goes on, so every failing
                            // file is logged.
                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "109";

                            string searchpattern = @"\[LtZipGen:.*?\]";
                            string replace = "[LtZipGen:ERR]";
                            Regex regex = new Regex(searchpattern);
                            if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                            {
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                            }
                            else
                            {
                                ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                            }

                            // The log entry shows the logged hash next to a fresh hash of the
                            // original SIP file, not of the extracted copy.
                            ErrorLogFileWrite(ref objectData_obj_p, "Error On Hash Value Compare" + Environment.NewLine + "File in ZIP: " + VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(fileZip_DPNE) + Environment.NewLine + "HashValue Compare: Diff [SIP:" + moveToArchiveLog_obj.HashLogValueGet("", fileZip_DPNE) + " <-> File:" + LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(fileZip_DPNE, 0) + "]");
                        }
                    } else {
                        // 108 means a file expected in the archive is absent after extraction.
                        objectData_obj_p.ProcessData_Obj.ProcessResultCode = "108";

                        string searchpattern = @"\[LtZipGen:.*?\]";
                        string replace = "[LtZipGen:ERR]";
                        Regex regex = new Regex(searchpattern);
                        if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                        {
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                        }
                        else
                        {
                            ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                        }

                        ErrorLogFileWrite(ref objectData_obj_p, "Exception on checking hash value, file does not exist: " + tempZipFile_DPNE);
                    }
                }
                try
                {
                    // The temporary extraction folder is removed before the SIP-side checks. A
                    // delete failure is printed but does not change the result code.
                    Directory.Delete(zipExtractTo_DP, true);
                }
                catch (Exception ex)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on deleting zip extracted temp directory: " + zipExtractTo_DP, true, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
                }
                // Files that are not zipped (single "shall" entries) are checked against the log
                // in place in the SIP.
                foreach (string fileSip_DPNE in filesForHashCodeCheckInSip_p)
                {
                    if (System.IO.File.Exists(fileSip_DPNE))
                    {
                        // Both arguments are the same SIP path, so the file is compared with its
                        // own logged hash.
                        if (moveToArchiveLog_obj.HashLogValuesEqual(fileSip_DPNE, fileSip_DPNE))
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "Object: " + objectData_obj_p.ObjectCliName + Environment.NewLine + "File: " + fileSip_DPNE + Environment.NewLine + "HashValue Compare: OK [" + moveToArchiveLog_obj.HashLogValueGet("", fileSip_DPNE) + "]" + Environment.NewLine, true, "");
                        }
                        else
                        {
                            objectData_obj_p.ProcessData_Obj.ProcessResultCode = "109";

                            string searchpattern = @"\[LtZipGen:.*?\]";
                            string replace = "[LtZipGen:ERR]";
                            Regex regex = new Regex(searchpattern);
                            if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                            {
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                            }
                            else
                            {
                                ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                            }

                            ErrorLogFileWrite(ref objectData_obj_p, "Error On Hash Value Compare" + Environment.NewLine + "File: " + fileSip_DPNE + Environment.NewLine + "HashValue Compare: Diff [SIP:" + moveToArchiveLog_obj.HashLogValueGet("", fileSip_DPNE) + " <-> File:" + LOTAR_2014_02_01_MoveToArchive_cls.SHA256HashGet(fileSip_DPNE, 0) + "]");
                        }
                    }
                    else
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultCode = "108";

                        string searchpattern = @"\[LtZipGen:.*?\]";
                        string replace = "[LtZipGen:ERR]";
                        Regex regex = new Regex(searchpattern);
                        if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                        {
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                        }
                        else
                        {
                            ObjectProcessData_cls processData_obj = objectData_obj_p.ProcessData_Obj;
                            objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData_obj.ProcessResultMsg + replace;
                        }

                        ErrorLogFileWrite(ref objectData_obj_p, "Exception on checking hash value, file does not exist: " + fileSip_DPNE);
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the archive into the given folder with the configured tool. It sets 105 on
        /// timeout, 106 on a non-zero exit code and 107 on an exception; success leaves the code
        /// unchanged.
        /// </summary>
        private void ZipFileExtract(string zipFile_DPNE_p, string zipExtractTo_DP_p, ref ObjectData_cls objectData_obj_p)
        {
            int zipTimeout = CLAs_Obj.ZipTimeout;
            string searchpattern = @"\[LtZipGen:.*?\]";
            string replace = "[LtZipGen:ERR]";
            Regex regex = new Regex(searchpattern);

            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = CLAs_Obj.ZipTool_DPNE;
            // "e" extracts without folder structure, so the hash check below locates each file by
            // its bare name in zzLtZipTemp. Two zipped files with the same name from different
            // folders end up under one name.
            processInfo.Arguments = string.Format("e -y -o\"{0}\" \"{1}\"", zipExtractTo_DP_p, zipFile_DPNE_p);
            processInfo.RedirectStandardError = true;
            processInfo.RedirectStandardOutput = true;
			processInfo.UseShellExecute = false;

            // *** Redirect the output ***
            Process process = new Process();
            process.StartInfo = processInfo;
            try
            {
                process.Start();

                // Standard output is read to its end before the wait, so the timeout below starts
                // counting only once the tool has closed its output. Standard error is redirected
                // but not read.
                string output = process.StandardOutput.ReadToEnd();
                bool exited = process.WaitForExit(zipTimeout);

                if (!exited)
                {
                    process.Close();
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "105";

                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj_p, "Zip extract process was not finished within timeout (timeout: " + zipTimeout.ToString() + " milliseconds)");
                }
                else if (process.ExitCode != 0)
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "106";

                    if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                    {
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                    }
                    else
                    {
                        ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                        objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                    }

                    ErrorLogFileWrite(ref objectData_obj_p, "Error on extracting the zip file:" + Environment.NewLine + output);
                }
                // Output is printed in every case that did not end in an exception.
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, output, true, "");
            }
            catch (Exception ex)
            {
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "107";

                if (regex.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg))
                {
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, replace);
                }
                else
                {
                    ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                    objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + replace;
                }

                ErrorLogFileWrite(ref objectData_obj_p, "Exception on extracting the zip file: " + zipFile_DPNE_p + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Messages go to the current object's error log, whose path is set per object in each Run
        /// method.
        /// </summary>
        private void ErrorLogFileWrite(ref ObjectData_cls objectData_obj_p, string errorMsg_p, LTPiTemplateEntry_cls ltPiEntry_obj_p = null)
        {
            ErrorLogFileWrite_shared(this.ErrorLogFile_DPNE, this.Sip_DP, ref objectData_obj_p, errorMsg_p, ltPiEntry_obj_p);
        }

        /// <summary>
        /// Each call appends a block with the object, the SIP and, if given, the template entry. A
        /// write failure is only printed and never changes the result code.
        /// </summary>
        public static void ErrorLogFileWrite_shared(string errorLog_DPNE_p, string sip_DP_p, ref ObjectData_cls objectData_obj_p, string errorMsg_p, LTPiTemplateEntry_cls ltPiEntry_obj_p = null)
        {
            // The block is built first and printed in full before the file write, so the console
            // still shows it when the write fails.
            string logContent = "";
            logContent += string.Format("Object.......: {0}", objectData_obj_p.ObjectCliName) + Environment.NewLine;
            logContent += string.Format("SIP_DP.......: {0}", sip_DP_p) + Environment.NewLine;
            if (ltPiEntry_obj_p != null)
            {
                // Template details are included only when an entry is passed, which the
                // ZipAndXMlFileCreate failures do.
                logContent += string.Format("Presence.....: {0}", ltPiEntry_obj_p.presence) + Environment.NewLine;
                logContent += string.Format("Type.........: {0}", ltPiEntry_obj_p.type) + Environment.NewLine;
                logContent += string.Format("Count........: {0}, more files possible: {1}", ltPiEntry_obj_p.count.value.ToString(), ltPiEntry_obj_p.count.moreFilesPossible.ToString()) + Environment.NewLine;
                logContent += string.Format("Searchpattern: {0}", ltPiEntry_obj_p.searchpattern) + Environment.NewLine;
            }
            logContent += string.Format("ERROR Message: {0}", errorMsg_p) + Environment.NewLine;
            logContent += Environment.NewLine;
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, logContent, true, "");

            try
            {
                // AppendAllText creates the file when it is missing and appends otherwise, so
                // repeated calls build up one log.
                System.IO.File.AppendAllText(errorLog_DPNE_p, logContent);
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on writing ErrorLogFile: " + errorLog_DPNE_p, true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true, "");
            }
        }

        /// <summary>
        /// Selects the transport-failure code in HttpRequestSendAndParse, 125 for Ingest and 140
        /// for Retrieve, and names the saved response file.
        /// </summary>
        public enum HTTPRequestEnum
        {
            Ingest,
            Retrieve
        }

        /// <summary>
        /// This sends a GET for the object and sets AipToTC_OK from the response body. On a Failed
        /// response it fills the error code and message fields.
        /// </summary>
        private void HttpRequestSendAndParse(ref ObjectData_cls objectData_obj_p, HTTPRequestEnum httpRequestEnum_p, string httpRequestBaseStr_p)
        { 
            // The request URL is the plain concatenation of the connection string, the base string
            // and the object's puid, with no separator added.
            string httpReq = string.Format("{0}{1}{2}", CLAs_Obj.TC_ENT_WEB_CONNECTION, httpRequestBaseStr_p, objectData_obj_p.ObjectIr.ir_puid);
            string httpResponseSTR = "";
            try
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start sending http request for " + httpRequestEnum_p.ToString() + " [" + httpReq + "]" , true, "");
                // HttpWebRequest.Create with no further settings sends a GET. A non-success HTTP
                // status makes GetResponse throw a WebException, so such answers are handled by
                // the catch below, like transport failures.
                HttpWebResponse webResponse = (HttpWebResponse)HttpWebRequest.Create(httpReq).GetResponse();
                Stream webResponseStream = webResponse.GetResponseStream();
                // The reader decodes the body with its default UTF-8 encoding.
                StreamReader readWebResponseStream = new StreamReader(webResponseStream);
                httpResponseSTR = readWebResponseStream.ReadToEnd();
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Status http request: " + webResponse.StatusDescription, true, "");
                readWebResponseStream.Close();
                webResponseStream.Close();
                webResponse.Close();
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "End sending http request for " + httpRequestEnum_p.ToString(), true, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            }
            catch (Exception ex)
            {
                // A transport failure sets the code here and returns before AipToTC_OK is changed.
                // The caller then sees AipToTC_OK still false, but its own code only applies if
                // the result code is still "0".
                if(httpRequestEnum_p == HTTPRequestEnum.Ingest) {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "125";
                } else if(httpRequestEnum_p == HTTPRequestEnum.Retrieve) {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "140";
                } else {
                    objectData_obj_p.ProcessData_Obj.ProcessResultCode = "unk";
                }

                ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                // Only the ERR tag is appended. AipToTC_errorCode and AipToTC_errorMsg stay empty,
                // and because of the return below no response file is written.
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:ERR]";
                ErrorLogFileWrite(ref objectData_obj_p, "Error sending the http request for " + httpRequestEnum_p.ToString() + " [" + httpReq + "]" + Environment.NewLine + ex.Message);
                return;
            }

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "http request response [" + httpResponseSTR + "]", true, "");
            // Success is decided only by finding the marker ">Passed</div>" in the response body,
            // compared case-insensitively. The HTTP status is only printed.
            if (httpResponseSTR.ToUpper().Contains(">Passed</div>".ToUpper()))
            {
                this.AipToTC_OK = true;
            }
            else
            {
                this.AipToTC_OK = false;
                // Error details are extracted only when the body holds a Failed marker and a <pre>
                // block. Otherwise AipToTC_errorCode stays empty and the caller falls back to code
                // 150.
                if (httpResponseSTR.ToUpper().Contains(">Failed</div>".ToUpper()) && httpResponseSTR.ToUpper().Contains("<pre>".ToUpper()) & httpResponseSTR.ToUpper().Contains(("</pre>".ToUpper())))
                {
                    try
                    {
                        // The error text is taken between "<pre>" and "</pre>", and colons at both
                        // ends are stripped. For "<pre>:4711:no space:</pre>" this gives "4711:no
                        // space".
                        this.AipToTC_errorMsg = httpResponseSTR.Substring(httpResponseSTR.IndexOf("<pre>") + 5);
                        this.AipToTC_errorMsg = this.AipToTC_errorMsg.Substring(0, this.AipToTC_errorMsg.IndexOf("</pre>")).Trim(new char[] { ':' });
                    }
                    catch (Exception ex)
                    {
                    }
                    // The log receives the text before it is split, so it shows code and message
                    // together, for example "4711:no space".
                    ErrorLogFileWrite(ref objectData_obj_p, "Error in http request response for " + httpRequestEnum_p.ToString() + " [" + this.AipToTC_errorMsg + "]");

                    try
                    {
                        // The part before the first ':' becomes the error code. In
                        // RunLTIngest/RunLTRetrieve it replaces the numeric result code when
                        // non-empty.
                        this.AipToTC_errorCode = this.AipToTC_errorMsg.Split(new char[] { ':' })[0];
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        // The remaining segments are joined without their separating colons. For
                        // example, "4711:a:b" leaves the message "ab". A message without ':' ends
                        // up empty.
                        int count = 0;
                        string o_str = "";
                        foreach (string s in this.AipToTC_errorMsg.Split(new char[] { ':' }))
                        {
                            if (count != 0)
                            {
                                o_str += s;
                            }
                            count++;
                        }
                        this.AipToTC_errorMsg = o_str;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The raw response is kept per request type in the job root. A later object of the
            // same job overwrites it, and a write failure is ignored.
            string zipTcHtmlResponse_DPNE = System.IO.Path.Combine(CLAGlobal_Obj.JobRoot_DP, "zzZipTcHtmlResponse" + httpRequestEnum_p.ToString() + ".html");
            try
            {
                // An Ingest call writes zzZipTcHtmlResponseIngest.html and a Retrieve call writes
                // zzZipTcHtmlResponseRetrieve.html.
                System.IO.File.WriteAllText(zipTcHtmlResponse_DPNE, httpResponseSTR);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This sets 130 when the upload folder is still not empty after the configured minutes.
        /// </summary>
        private void FilesUploadCheck(ref ObjectData_cls objectData_obj_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start check if files were really uploaded", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "......check for " + CLAs_Obj.TimeForCheckingUploadState_min + " min if files are not existing in Lt upload dir [" + uploadDir_DP + "]", true, "");
            // The ingest side is expected to pick up and remove the uploaded files. An empty
            // upload folder therefore counts as proof of upload. The folder is polled every 5
            // seconds until it is empty or the configured minutes have passed.
            DateTime timeOutTime = DateTime.Now + new TimeSpan(0, CLAs_Obj.TimeForCheckingUploadState_min, 0);
            // The deadline above is fixed once at the start, with TimeSpan(0, minutes, 0) meaning
            // zero hours, the configured minutes and zero seconds. This flag stays true unless an
            // empty folder is seen, so a timeout leaves it set.
            bool checkFailedMark = true;
            while (true)
            {
                // The check runs before the timeout test, so even with 0 minutes configured the
                // folder is inspected once.
                if (System.IO.Directory.GetFiles(uploadDir_DP).Length <= 0)
                {
                    checkFailedMark = false;
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "......check if no files are in upload dir: TRUE", true, "");
                    break;
                }
                
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "......check if no files are in upload dir: FALSE", true, "");
                // The loop ends only when the current time is strictly past the deadline; since
                // the sleep comes after this test, one more poll can follow just after it.
                if (DateTime.Compare(DateTime.Now, timeOutTime) > 0)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "......" + CLAs_Obj.TimeForCheckingUploadState_min + " min elapsed > exit loop", true, "");
                    break;
                }
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
            }

            if (checkFailedMark)
            {
                // 130 and the ERR tag are added; the caller then logs the files left in the
                // folder.
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "130";
                ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[AIP2TC:ERR]";
            }
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "END check if files were really uploaded", true, "");
        }

        /// <summary>
        /// This sets 150 when any check mask still finds no file after the configured minutes.
        /// </summary>
        private void FilesDownloadCheck(ref ObjectData_cls objectData_obj_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Start check if files were really downloaded", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "......check for" + CLAs_Obj.TimeForCheckingDownloadState_min + " min if downloaded files exist in download directory dir [" + downloadDir_DP + "]", true, "");

            // The deadline is fixed at the start, as in FilesUploadCheck.
            DateTime timeOutTime = DateTime.Now + new TimeSpan(0, CLAs_Obj.TimeForCheckingDownloadState_min, 0);
            bool checkFailedMark = true;
            List<bool> checkOK_bool_list = new List<bool>();
            // The masks are split once, and every poll evaluates all of them again.
            string[] checkFiles = CLAs_Obj.TC_LT_IngestCheckFileList.Split(new char[] { ';' });
            while (true)
            {
                // The list is cleared for each poll, so a mask found in an earlier poll counts
                // only if it is still found now.
                checkOK_bool_list.Clear();
                // Every mask in the check list must find at least one file in the same poll. A
                // mask with a folder part is resolved below the download folder.
                if (checkFiles != null && checkFiles.Length > 0)
                {
                    foreach (string checkFileMask in checkFiles)
                    {
                        string checkFileFolder_DP = downloadDir_DP;
                        string checkFileFilter = checkFileMask;
                        if (checkFileFilter.Contains(@"\"))
                        {
                            // Folder parts are resolved below the download folder, with the same
                            // last-backslash split as the ingest masks.
                            int index = checkFileFilter.LastIndexOf(@"\");
                            int indexLength = checkFileFilter.Length;
                            string[] subDirs = checkFileFilter.Substring(0, index).Trim(new char[] { '\\' }).Split(new char[] { '\\' });
                            foreach (string subDir in subDirs)
                            {
                                checkFileFolder_DP = System.IO.Path.Combine(checkFileFolder_DP, subDir);
                            }
                            checkFileFilter = checkFileFilter.Substring(index, indexLength - index).Trim(new char[] { '\\' });
                        }
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "", true, "");
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Check for file mask: {0}", checkFileMask), true, "");
                        ReadOnlyCollection<string> fileList = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(checkFileFolder_DP, checkFileFilter, SearchOption.SearchTopLevelOnly);
                        // A null or empty result counts as not found for this mask.
                        if (fileList != null && fileList.Count > 0)
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Files found -> true", true, "");
                            foreach (string f_DPNE in fileList)
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("File: {0}", f_DPNE), true, "");
                            }
                            checkOK_bool_list.Add(true);
                        }
                        else
                        {
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Files found -> false", true, "");
                            checkOK_bool_list.Add(false);
                        }
                    }
                }
                // When no masks are configured the list stays empty, and the check passes at once.
                if (!checkOK_bool_list.Contains(false))
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, "......check if all files exist in download direcory: TRUE", true, "");
                    checkFailedMark = false;
                    break;
                }

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "......check if all files exist in download direcory: FALSE", true, "");
                if (DateTime.Compare(DateTime.Now, timeOutTime) > 0)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "......" + CLAs_Obj.TimeForCheckingDownloadState_min + " min elapsed > exit loop", true, "");
                    break;
                }
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
            }

            if (checkFailedMark)
            {
                // On timeout the code is set to 150, the same code RunLTRetrieve uses for an
                // unexplained HTTP failure.
                objectData_obj_p.ProcessData_Obj.ProcessResultCode = "150";
                ObjectProcessData_cls processData = objectData_obj_p.ProcessData_Obj;
                // The tag used here is [TC2AIP:ERR], unlike the [AIP2TC:ERR] tag set on an upload
                // timeout.
                objectData_obj_p.ProcessData_Obj.ProcessResultMsg = processData.ProcessResultMsg + "[TC2AIP:ERR]";
            }
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "END check if files were really downloaded", true, "");
        }

        /// <summary>
        /// This keeps the first occurrence and the original order. The comparison is exact and
        /// case-sensitive, so paths differing only in case stay separate.
        /// </summary>
        private List<string> RemoveDuplicates(List<string> list_p)
        {
            // List.Contains is a linear search, so the cost grows quadratically with the list
            // size.
            List<string> result = new List<string>();
            foreach (string s in list_p)
            {
                if (!result.Contains(s))
                {
                    result.Add(s);
                }
            }
            return result;
        }
    }
}
