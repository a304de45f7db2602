/*
 * Groups parsed result messages into counted error entries, and keeps copies of result-section
 * groups. ProcessErrorsByResMsg_cls.AddEntry splits a message into bracketed key:result pairs and
 * shortens each result. It then passes each pair to AddErrorMsgToList, which merges equal entries
 * by a composite key and counts repeats in ProcessErrorByResMsgEntry_cls.
 * ProcessResultSections_cls keeps groups by key, with each section cloned once into a shared
 * dictionary, so every group copy that names the same section key points to the same clone. Its
 * group dictionary is created lazily and set back to null by ResetToDefaultValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JobManager.CmdTools.DomainModel;


namespace VALSALOR.PlmJobManager.JobServer {
   /// <summary>
   /// Maps each UniqKey string to one entry whose Count tells how often that combination was added.
   /// </summary>
   public class ProcessErrorsByResMsg_cls {
      private Dictionary<string, ProcessErrorByResMsgEntry_cls> _entires;

      public ProcessErrorsByResMsg_cls() {
         entires = new Dictionary<string, ProcessErrorByResMsgEntry_cls>();
      }

      public Dictionary<string, ProcessErrorByResMsgEntry_cls> entires {
         get { return _entires; }
         set { _entires = value; }
      }

      /// <summary>
      /// The lazy groups stop at the first colon and at the next closing bracket, so [DC:2 Docs
      /// (Dif.Tif:ERR)] gives key DC and result 2 Docs (Dif.Tif:ERR). Each match adds or counts one
      /// entry, while a message with no bracketed pair becomes a single entry with an empty key and
      /// the whole text.
      /// </summary>
      public void AddEntry(string ObjectClass_p, string FromSiteID_p, string ProcStateCol_p, string ResultMsg_p) {
         var pattern = @"\[(?<key>.*?):(?<result>.*?)\]";

         if (System.Text.RegularExpressions.Regex.IsMatch(ResultMsg_p, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(ResultMsg_p, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
               var ResultKey = m.Groups["key"].Value.Trim();
               string ErrMsg = m.Groups["result"].Value.Trim();

               // Keys over 31 characters are not used: the entry takes an empty key and the whole
               // raw message. Every such match adds the same text, so repeats raise Count instead
               // of adding new entries.
               if (ResultKey.Length > 31) {
                  // e.g.  [Dif.Tif:OK]:DEC, Datei oder Verz.deskriptor ungÃ¼l etw. nicht...|PICK:1,PROCESSED:1

                  ResultKey = "";
                  ErrMsg = ResultMsg_p;
               } else if (ResultKey.ToUpper().Equals("DC")) {
                  // For DocCheck cut it off!
                  //[DC]:2 Docs (Dif.Tif:ERR)
                  if (ErrMsg.Contains("Dif.Tif:ERR")) {
                     // The checks run in the order ERR, WRN, OK, so text containing both ERR and
                     // WRN reduces to ERR, and text with none of them keeps its full result.
                     ErrMsg = "Dif.Tif:ERR";
                  } else if (ErrMsg.Contains("Dif.Tif:WRN")) {
                     ErrMsg = "Dif.Tif:WRN";
                  } else if (ErrMsg.Contains("Dif.Tif:OK")) {
                     ErrMsg = "Dif.Tif:OK";
                  }
               } else if (ResultKey.ToUpper().Equals("MD")) {
                  // Keeps the prefix and the text up to the next colon, comma or end, so ERR:AII-1
                  // Part:x reduces to ERR:AII-1 Part. The Ref.nf prefixes come first in the
                  // alternation so they stay whole: ERR:Ref.nf:abc, gives ERR:Ref.nf:abc, not
                  // ERR:Ref.nf.
                  pattern = @"(^(ERR:Ref.nf:|WRN:Ref.nf:|ERR:|WRN:).*?)(:|,|$)";
                  if (System.Text.RegularExpressions.Regex.IsMatch(ErrMsg, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
                     // Match is only reached after IsMatch succeeded with the same pattern, and
                     // any exception leaves ErrMsg as it was.
                     try {
                        ErrMsg = System.Text.RegularExpressions.Regex.Match(ErrMsg, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups[1].Value;
                     } catch (Exception) {
                     }
                  }
               }

               //ERR:AII-11359 MF3 Assembly MF3 Assembly Schrauben Vornorm DIN913-M6*16-electric VII-1344:Ref.nf:DIN913-M6*16-electric VII-1344:,WRN:AII-11328 Federring Elektroindustrie DIN 127 Teil B DGS L AII-3014
               pattern = @"(^ERR:.*?),WRN:.*";
               // Applies to every key: when an ERR part is followed by a WRN part, only the text
               // before the first ,WRN: is kept, so ERR:A,WRN:B becomes ERR:A.
               if (System.Text.RegularExpressions.Regex.IsMatch(ErrMsg, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
                  try {
                     ErrMsg = System.Text.RegularExpressions.Regex.Match(ErrMsg, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups[1].Value;
                  } catch (Exception) {
                  }
               }


               AddErrorMsgToList(ObjectClass_p, FromSiteID_p, ProcStateCol_p, ResultKey, ErrMsg);
            }

         } else {
            var ResultKey = "";
            string ErrMsg = ResultMsg_p;

            AddErrorMsgToList(ObjectClass_p, FromSiteID_p, ProcStateCol_p, ResultKey, ErrMsg);
         }
      }

      /// <summary>
      /// Builds a candidate entry with Count 1 and keys it by UniqKey. The first occurrence is
      /// stored, and later equal ones only increment the stored entry's Count and are then
      /// discarded.
      /// </summary>
      void AddErrorMsgToList(string ObjectClass_p, string FromSiteID_p, string ProcStateCol_p, string ResultKey_p, string ErrMessage_p) {
         var Obj_lp = new ProcessErrorByResMsgEntry_cls(ObjectClass_p, FromSiteID_p, ProcStateCol_p, ResultKey_p, ErrMessage_p);

         if (entires.ContainsKey(Obj_lp.UniqKey()) == false) {

            entires.Add(Obj_lp.UniqKey(), Obj_lp);
         } else {
            var Temp_lp = entires[Obj_lp.UniqKey()];

            // Temp_lp is the reference held by the dictionary, so this increment changes the
            // stored entry.
            ++Temp_lp.Count;
         }
      }
   }

   /// <summary>
   /// One error occurrence and its repeat count, where the five strings together form its identity.
   /// </summary>
   public class ProcessErrorByResMsgEntry_cls {
      private string _ObjectClass;
      private string _FromSiteID;
      private string _ProcStateCol;
      private string _ResultKey;
      private string _ErrMessage;
      private int _Count;

      /// <summary>
      /// Count starts at 1 because the entry stands for the occurrence that created it.
      /// </summary>
      public ProcessErrorByResMsgEntry_cls(string ObjectClass_p, string FromSiteID_p, string ProcStateCol_p, string ResultKey_p, string ErrMessage_p) {
         ObjectClass = "";
         FromSiteID = "";
         ProcStateCol = "";
         ResultKey = "";
         ErrMessage = "";
         Count = 0;

         ObjectClass = ObjectClass_p;
         FromSiteID = FromSiteID_p;
         ProcStateCol = ProcStateCol_p;
         ResultKey = ResultKey_p;
         ErrMessage = ErrMessage_p;
         Count = 1;
      }

      public string ObjectClass {
         get { return _ObjectClass; }
         set { _ObjectClass = value; }
      }
      public string FromSiteID {
         get { return _FromSiteID; }
         set { _FromSiteID = value; }
      }
      public string ProcStateCol {
         get { return _ProcStateCol; }
         set { _ProcStateCol = value; }
      }
      public string ResultKey {
         get { return _ResultKey; }
         set { _ResultKey = value; }
      }
      public string ErrMessage {
         get { return _ErrMessage; }
         set { _ErrMessage = value; }
      }
      public int Count {
         get { return _Count; }
         set { _Count = value; }
      }

      /// <summary>
      /// Joins the fields with # in the order site, class, column, key, message, e.g.
      /// S1#Part#C1#DC#Dif.Tif:ERR, and AddErrorMsgToList merges entries whose strings are equal.
      /// </summary>
      public string UniqKey() {
         return String.Format("{0}#{1}#{2}#{3}#{4}", FromSiteID, ObjectClass, ProcStateCol, ResultKey, ErrMessage);
      }
   }

   /// <summary>
   /// Keeps result-section groups by key, plus a Default group. Copies made by AddCopy share
   /// section objects through GlobalResSectionDict.
   /// </summary>
   [Serializable()]
   public class ProcessResultSections_cls {
      private Dictionary<string, JobManagerResultSections.ResultSecs_cls> _ResultSectionsDict;
      private JobManagerResultSections.ResultSecs_cls Default_lp;
      private Dictionary<string, JobManagerResultSections.ResultSec_cls> _GlobalResSectionDict;

      public ProcessResultSections_cls() {
         // Default starts as a separate group that is not in ResultSectionsDict. AddCopy with
         // setToDefaultGroup_p replaces it with a stored group.
         Default_lp = new JobManagerResultSections.ResultSecs_cls("Default", "-1");
         GlobalResSectionDict = new Dictionary<string, JobManagerResultSections.ResultSec_cls>();
         // Leaves the group dictionary null until the first AddCopy, Contains, ResSecsGet or
         // ResultSecsObjRemove call creates it.
         ResetToDefaultValues();
      }

      /// <summary>
      /// Drops all groups by nulling the dictionary but keeps GlobalResSectionDict and Default, so
      /// later copies reuse sections that were already cloned.
      /// </summary>
      public void ResetToDefaultValues() {
         ResultSectionsDict = null;
      }

      private Dictionary<string, JobManagerResultSections.ResultSecs_cls> ResultSectionsDict {
         get { return _ResultSectionsDict; }
         set { _ResultSectionsDict = value; }
      }

      public JobManagerResultSections.ResultSecs_cls Default {
         get { return Default_lp; }
         set { Default_lp = value; }
      }

      /// <summary>
      /// Reads the dictionary directly, as do ResultSecGet, ResultSecsObjectsGet, ResultSecsKeysGet
      /// and ResultSecsClear, so one of the creating calls must come first. Returns null for an
      /// unknown key.
      /// </summary>
      public JobManagerResultSections.ResultSecs_cls ResultGroupGet(JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_p) {
         return (ResultSectionsDict.ContainsKey(ResultSecs_Obj_p.Key) ? ResultSectionsDict[ResultSecs_Obj_p.Key] : null);
      }

      /// <summary>
      /// Finds the group by key, then hands the section lookup to that group's ResSecGet.
      /// </summary>
      public JobManagerResultSections.ResultSec_cls ResultSecGet(JobManagerResultSections.ResultSecs_cls ResultSecs_p, JobManagerResultSections.ResultSec_cls ResultSec_p) {
         return (ResultSectionsDict.ContainsKey(ResultSecs_p.Key) ? ResultSectionsDict[ResultSecs_p.Key].ResSecGet(ResultSec_p) : null);
      }

      //Private Properties
      private Dictionary<string, JobManagerResultSections.ResultSec_cls> GlobalResSectionDict {
         get { return _GlobalResSectionDict; }
         set { _GlobalResSectionDict = value; }
      }

      public void ResultSectionsDictInit() {
         if (ResultSectionsDict == null)
            ResultSectionsDict = new Dictionary<string, JobManagerResultSections.ResultSecs_cls>();
      }

      /// <summary>
      /// If a group with this key already exists, it is kept and the new copy is dropped, and
      /// Default then points at the stored group. The incoming sections still enter
      /// GlobalResSectionDict either way.
      /// </summary>
      public void AddCopy(JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_p, bool setToDefaultGroup_p, bool CopyResults_p) {
         ResultSectionsDictInit();

         var duplObj = ResultSectionsObjGenerate(ResultSecs_Obj_p, CopyResults_p);

         if (!Contains(duplObj.Key))
            ResultSectionsDict.Add(duplObj.Key, duplObj);
         else
            duplObj = ResSecsGet(ResultSecs_Obj_p.Key);

         if (setToDefaultGroup_p)
            Default = duplObj;
      }

      /// <summary>
      /// Registers the sections first so the loop finds every one. The new group holds the shared
      /// clones rather than the caller's sections, in the order of the source list.
      /// </summary>
      private JobManagerResultSections.ResultSecs_cls ResultSectionsObjGenerate(JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_p, bool CopyResults_p) {
         ResSectionToGlobalDictAdd(ResultSecs_Obj_p.ResultSec_Objs, CopyResults_p);

         var duplObj = new JobManagerResultSections.ResultSecs_cls();
         duplObj.Key = ResultSecs_Obj_p.Key;

         foreach (var rso in ResultSecs_Obj_p.ResultSec_Objs) {
            if (GlobalResSectionDict.ContainsKey(rso.Key))
               duplObj.ResultSec_Objs.Add(GlobalResSectionDict[rso.Key]);
         }

         return duplObj;
      }

      /// <summary>
      /// The first clone stored per section key wins, so a later group with the same section key
      /// gets that earlier clone, whatever its content or CopyResults_p.
      /// </summary>
      private void ResSectionToGlobalDictAdd(List<JobManagerResultSections.ResultSec_cls> ResultSecList_p, bool CopyResults_p) {
         foreach (JobManagerResultSections.ResultSec_cls item in ResultSecList_p) {
            if (!GlobalResSectionDict.ContainsKey(item.Key))
               GlobalResSectionDict.Add(item.Key, item.Clone(CopyResults_p));
         }
      }

      public bool Contains(JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_p) {
         ResultSectionsDictInit();
         return Contains(ResultSecs_Obj_p.Key);
      }

      /// <summary>
      /// Both Contains overloads create the dictionary when needed, so callers through them never
      /// meet it null.
      /// </summary>
      public bool Contains(string ResultSecsKey_p) {
         ResultSectionsDictInit();
         return ResultSectionsDict.ContainsKey(ResultSecsKey_p);
      }

      public JobManagerResultSections.ResultSecs_cls ResSecsGet(string ResultSecsKey_p) {
         return (Contains(ResultSecsKey_p) ? ResultSectionsDict[ResultSecsKey_p] : null);
      }

      public void ResultSecsObjRemove(JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_p) {
         ResultSecsObjRemove(ResultSecs_Obj_p.Key);
      }

      /// <summary>
      /// Unknown keys are ignored. Removing a group leaves its sections in GlobalResSectionDict and
      /// does not change Default.
      /// </summary>
      public void ResultSecsObjRemove(string ResultSecsKey_p) {
         if (Contains(ResultSecsKey_p))
            ResultSectionsDict.Remove(ResultSecsKey_p);
      }

      public List<JobManagerResultSections.ResultSecs_cls> ResultSecsObjectsGet() {
         return ResultSectionsDict.Values.ToList<JobManagerResultSections.ResultSecs_cls>();
      }

      public List<string> ResultSecsKeysGet() {
         return ResultSectionsDict.Keys.ToList<string>();
      }

      public void ResultSecsClear() {
         ResultSectionsDict.Clear();
      }
   }
}
