/*
 * Runs a set of static data-quality checks over item, item-revision and dataset objects. Each
 * check returns one result section holding a result code, a warning flag and a report message.
 * Every check reads its behavior from the shared static DQ_Settings_Obj, so that object must be
 * assigned before any check runs. The behavior setting decides whether a finding sets an error
 * code, only raises the warning flag, or leaves the section coded "0" while still reporting it.
 * Each check collects report rows (name, value, issue flag) and passes them to
 * CompairDiffReasonToStringGet only after the code or warning is set, because the helper builds
 * its header tag from them. Some checks change their ref arguments: Check130DatesOfRevs re-sorts
 * the item's revisions, and the naming checks write back objects the rule matcher received by ref.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using JobManager.CmdTools.DataQuality.ConfigSettings;

namespace JobManager.CmdTools.TCDataQuality_2016_09
{
    /// <summary>
    /// Holds only static members, so every check runs without an instance and reads the one
    /// settings object stored on the class.
    /// </summary>
    public class SharedQualityChecksVer1_cls
    {
        /// <summary>
        /// Backing store for DQ_Settings_Obj. It is static, so every caller and every check shares
        /// one settings object. It holds no default, and every check reads behavior switches or
        /// lists from it, so it has to be assigned first.
        /// </summary>
        private static DataQuality_Settings_cls _DQ_Settings_Obj;

        #region / Constructor

        /// <summary>
        /// Empty constructor. Creating an instance adds nothing, because every check and helper is
        /// static.
        /// </summary>
        public SharedQualityChecksVer1_cls()
        {

        }
        #endregion


        #region / Properties

        /// <summary>
        /// Gets or replaces the shared settings object for every check at once. Assigning a new
        /// value changes the behavior of all later calls, including those on other threads that use
        /// this class.
        /// </summary>
        public static DataQuality_Settings_cls DQ_Settings_Obj
        {
            get { return SharedQualityChecksVer1_cls._DQ_Settings_Obj; }
            set { SharedQualityChecksVer1_cls._DQ_Settings_Obj = value; }
        }



        #endregion


        #region / CHECKS

        /// <summary>
        /// Compares the revision's release state with its BOM view and with every dataset whose
        /// type is in the settings list, and reports each mismatch as code 111. Only if that first
        /// part leaves the section OK does it check the revision's ordered status list against the
        /// configured predecessor rules, reporting code 112. The ReleaseStatusList is reversed for
        /// display and then restored, so callers see it in its original order afterwards.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check110RelStateListOfRev(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            // The group and key are turned into text once here, so the constructor, the section
            // group and both report headers all use the same strings.
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.StatLi;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Inconsistent release status for ItemRevision";
            
            // The section starts from the values "0" and "OK" passed to the constructor. Later
            // steps either append to that message or trim the "OK" away.
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();
            ObjectPropsForReportList.Clear();

            // The first report row is always the item revision itself with its own release state,
            // not flagged, so each mismatch row below can be read against it.
            ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ObjectReleaseState, false));

            bool foundIssue = false;

            #region / Compair BOMViewRevions with ItemRevision
            // An empty BOMViewPuid means the revision has no BOM view, and the BOM comparison is
            // skipped completely.
            if (!String.IsNullOrEmpty(DQItemRev_obj_p.BomViewRevisionObj.BOMViewPuid)) //means there is a BOMViewItem available
            {
                // Compares the exact strings. A BOM view state that differs from the revision's
                // state only in case or spacing still counts as a mismatch.
                if (!DQItemRev_obj_p.ItemRefObject.ObjectReleaseState.Equals(DQItemRev_obj_p.BomViewRevisionObj.ReleaseStatus.Status)) //if BOMViewItem release status is different to item revision
                {
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(String.Format("{0} BOM View", DQItemRev_obj_p.ItemRefObject.ObjectIr.ItemNameRev), DQItemRev_obj_p.BomViewRevisionObj.ReleaseStatus.Status, true));
                    // Only ON_Dif_asERR (code "111") and ON_Dif_asWRN (warning flag) change the
                    // section. ON_AND_OFF, OFF and any other value leave code "0", yet foundIssue
                    // below still causes the finding to be written into the message, tagged as
                    // Info.
                    switch (DQ_Settings_Obj.ChkRelStateListOfRevBehavior)
                    {
                        case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                            tmpResultSections.ResCode = "111";
                            break;
                        case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                            tmpResultSections.ResHasWRN = true;
                            break;
                        case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                    	    break;
                        case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                    	    break;
                        default:
                            break;
                    }
                    // Set in every behavior mode, so the message is built even when the setting
                    // neither errors nor warns.
                    foundIssue = true;
                }
                else
                {
                    // Matching BOM views are listed too, without the issue flag, so the report
                    // shows the full set of compared objects.
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(String.Format("{0} BOM View", DQItemRev_obj_p.ItemRefObject.ObjectIr.ItemNameRev), DQItemRev_obj_p.BomViewRevisionObj.ReleaseStatus.Status, false));
                }
            }
            #endregion

            #region / Compair DataSets with ItemRevision
            // Datasets whose type is not accepted by DatasetTypeIsInSettingsList are left out
            // entirely and do not appear in the report rows.
            foreach (DataQualityDataset_cls DataSetCurrent in DQItemRev_obj_p.DataSets)
            {
                //check if the dataset class is to be checked or not
                if (DatasetTypeIsInSettingsList(DataSetCurrent.DataSetObject.ObjectType))
                {
                    // Compares each accepted dataset's release state with the revision's state,
                    // using the same exact string comparison as the BOM view.
                    if(!DQItemRev_obj_p.ItemRefObject.ObjectReleaseState.Equals(DataSetCurrent.DataSetObject.ObjectReleaseState))  //if release status is different
                    {
                        // Mismatching datasets are flagged with true, so the formatted row ends
                        // with the issue marker.
                        ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DataSetCurrent.DataSetObject.ObjectCliNameForOutput, DataSetCurrent.DataSetObject.ObjectReleaseState, true));
                        switch (DQ_Settings_Obj.ChkRelStateListOfRevBehavior)
                        {
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                                tmpResultSections.ResCode = "111";
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                                tmpResultSections.ResHasWRN = true;
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                                break;
                            default:
                                break;
                        }
                        foundIssue = true;
                    }
                    else
                    {
                        // Matching datasets are listed without a flag, in the same order as
                        // DQItemRev_obj_p.DataSets.
                        ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DataSetCurrent.DataSetObject.ObjectCliNameForOutput, DataSetCurrent.DataSetObject.ObjectReleaseState, false));
                    }
                }
            }
            #endregion

            // The message is built only when at least one mismatch was found. With no mismatch the
            // section keeps its initial values.
            if (foundIssue)
            {
                // Appended with += rather than assigned, so the new text follows whatever the
                // section already held, including the initial "OK".
                tmpResultSections.ResMsg += CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
                tmpResultSections.ResMsg += "\r\n";
            }

            // Once the section is no longer OK, the leading "OK" left by the constructor is
            // stripped. Trim works on characters, so it removes every run of 'O' and then 'K'
            // characters at either end of the message, not just the two letters.
            if (!tmpResultSections.ResOk)
            {
                // For example, "OK++Error:111:..." becomes "K++Error:111:..." here and
                // "++Error:111:..." after the next line.
                tmpResultSections.ResMsg = tmpResultSections.ResMsg.Trim(new char[] { 'O' });
                tmpResultSections.ResMsg = tmpResultSections.ResMsg.Trim(new char[] { 'K' });
            }

            // Removes every trailing carriage return and line feed character, both the one added
            // above and the final line break from the helper's last row.
            tmpResultSections.ResMsg = tmpResultSections.ResMsg.TrimEnd("\r\n".ToCharArray());


            #region / CHECK all release_stati of an ItemRevision are in the correct order
            // The order check runs only when the release-state comparison left the section OK. If
            // that comparison failed, the status list is not examined at all.
            if(tmpResultSections.ResOk)
            {
                // The second finding reuses the same group and key and changes only the short
                // description in its header.
                sectionShortDesc = "Incorrect status list within ItemRevision";

                List<ObjectPropsForReport_cls> ObjectPropsForReportList2 = new List<ObjectPropsForReport_cls>();
                ObjectPropsForReportList2.Clear();

                // With zero or one status there is no pair to compare, so the block is skipped and
                // no message is added.
                if (DQItemRev_obj_p.ReleaseStatusList.Count > 1)
                {
                    // i tracks the position of LastReleaseState, so ReleaseStatusList[i + 1] is
                    // the status that follows it in the list.
                    int i = 0;
                    foreach (string LastReleaseState in DQItemRev_obj_p.ReleaseStatusList)
                    {
                        // Stops before the last entry, which has no successor. For the list
                        // ["A","B","C"] the pairs A→B and B→C are checked, and the loop ends when
                        // i reaches 2.
                        if (i == DQItemRev_obj_p.ReleaseStatusList.Count - 1)
                        {
                            break;
                        }

                        // Picks the first configured rule whose trimmed LastReleaseStatus equals
                        // the current status exactly. The status itself is not trimmed, and when
                        // no rule matches the pair is skipped without a finding.
                        RelStateCheckSettings_cls tmpRelStateCheckSettings = DQ_Settings_Obj.RelStateCheckSettings.Where(item => item.LastReleaseStatus.Trim().Equals(LastReleaseState)).FirstOrDefault();

                        if (tmpRelStateCheckSettings != null)
                        {
                            // The next entry in the list is passed to the matched rule, which
                            // decides whether that status may follow the current one.
                            string tmpLastAndLast2ReleaseState = DQItemRev_obj_p.ReleaseStatusList[i + 1];
                            // The first pair that fails its rule decides the result. The loop
                            // breaks after recording it, so later pairs are not examined.
                            if (!tmpRelStateCheckSettings.CheckLastAnd2LastRelaseStatesAreOK(tmpLastAndLast2ReleaseState))
                            {
                                // Uses the same behavior switch as the first part, but an error
                                // here sets code "112" rather than "111".
                                switch (DQ_Settings_Obj.ChkRelStateListOfRevBehavior)
                                {
                                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                                        tmpResultSections.ResCode = "112";
                                        break;
                                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                                        tmpResultSections.ResHasWRN = true;
                                        break;
                                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                                        break;
                                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                                        break;
                                    default:
                                        break;
                                }


                                // Reverses in place only to build the comma-joined display string,
                                // so ["A","B","C"] is reported as "A,B,C" read backwards: "C,B,A".
                                DQItemRev_obj_p.ReleaseStatusList.Reverse();
                                string ObjectRelStateList = String.Format("{0}", String.Join(",", DQItemRev_obj_p.ReleaseStatusList));
                                ObjectPropsForReportList2.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, ObjectRelStateList, false));

                                // Reverses again to restore the shared list. Without this, the
                                // caller's ReleaseStatusList would stay reversed after the check.
                                DQItemRev_obj_p.ReleaseStatusList.Reverse();

                                // Leaves after the first violating pair, so the report holds at
                                // most one row for this part.
                                break;
                            }
                        }
                        i += 1;

                    }
                }

                // Adds the order finding only when a violation was recorded. It is appended like
                // the first part, and after the trim below it no longer carries the "OK" prefix.
                if (ObjectPropsForReportList2.Count > 0)
                {
                    tmpResultSections.ResMsg += CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList2, ref tmpResultSections);
                    tmpResultSections.ResMsg += "\r\n";
                }

                // Same character trim as in the first part, needed because this path also starts
                // from a message that still holds "OK".
                if (!tmpResultSections.ResOk)
                {
                    tmpResultSections.ResMsg = tmpResultSections.ResMsg.Trim(new char[] { 'O' });
                    tmpResultSections.ResMsg = tmpResultSections.ResMsg.Trim(new char[] { 'K' });
                }

                // Drops the trailing line break characters, so the section message ends with the
                // last report row.
                tmpResultSections.ResMsg = tmpResultSections.ResMsg.TrimEnd("\r\n".ToCharArray());

            }
            #endregion

            return tmpResultSections;
        }

        /// <summary>
        /// Decides whether a dataset type takes part in the release-state comparison. It returns
        /// true on the first entry that is "*" or equals the type ignoring case, and false when the
        /// settings list is empty or nothing matches.
        /// </summary>
        private static Boolean DatasetTypeIsInSettingsList(string datasetTypeCurrent_p)
        {

            // Walks the configured list in order and returns as soon as one entry accepts the
            // type.
            foreach (string tmpDatasettype in DQ_Settings_Obj.RelStateConsistencySettings)
            {
                // The single | evaluates both sides, so ToUpper runs on every entry even when it
                // is "*". The comparison is case-insensitive: "ugmaster" matches an entry
                // "UGMASTER".
                if (tmpDatasettype.Equals("*") | tmpDatasettype.ToUpper().Equals(datasetTypeCurrent_p.ToUpper()))
                {
                    return true;
                }
            }

            // No entry matched, so the caller skips this dataset.
            return false;
        }

        /// <summary>
        /// Counts the item's revisions whose release state equals the configured ReleasedRevState
        /// exactly. More than one such revision is a finding, and with the error behavior it sets
        /// code 120. Zero or one released revision leaves the section OK.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check120MoreThanOneReleasedRev(ref DataQualityItem_cls DQItem_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.ReleasedState;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "There Is more than one revision with status 'Released' for an item";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();
            
            // Visits every revision. Unlike Check130DatesOfRevs, no sorting is done here, so rows
            // appear in the list's existing order.
            foreach (DataQualityItemRev_cls itemRev in DQItem_obj_p.ItemRevisions)
            {
                // The state must match the setting exactly, including case.
                if (itemRev.ItemRefObject.ObjectReleaseState.Equals(DQ_Settings_Obj.ReleasedRevState))
                {
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(itemRev.ItemRefObject.ObjectCliNameForOutput, itemRev.ItemRefObject.ObjectReleaseState, false));
                }
            }

            // A single released revision is allowed. For example, three revisions with states
            // Released, Released and Working give two rows and trigger the finding.
            if (ObjectPropsForReportList.Count > 1)
            {
                switch (DQ_Settings_Obj.ChkMorethatOneReleasedRevBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "120";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                // Assigns the helper's text directly, so the initial "OK" is replaced rather than
                // prefixed, and no trimming is needed.
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;
        }

        /// <summary>
        /// Selects which date sequence Check130DatesOfRevs tests: creation dates or release dates,
        /// both taken from the revision object.
        /// </summary>
        public enum Check130DatesOfRevs_enum
        {
            IrCreationOrder = 1,
            ReleaseDatesOrderIR = 2,
        }
        /// <summary>
        /// Sorts the item's revisions by revision string, then walks adjacent pairs and reports the
        /// first revision whose date is later than its successor's. In release mode, revisions
        /// whose release state is in eXcludeStateList_p are skipped as sources and jumped over as
        /// successors. The sorted order is written back to DQItem_obj_p, so the caller's list stays
        /// re-sorted after the call.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check130DatesOfRevs(ref DataQualityItem_cls DQItem_obj_p, Check130DatesOfRevs_enum Check130DatesOfRevs_p, string[] eXcludeStateList_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            string sectionKey = "";
            string sectionShortDesc = "";
            // Picks the section key and description for the chosen mode. Any value outside the two
            // enum members gets key "UNK", an empty description and no comparisons later.
            switch (Check130DatesOfRevs_p)
            {
                case Check130DatesOfRevs_enum.IrCreationOrder:
                    SectionKeysEnumV1 tmpSecKeyCreaDate = SectionKeysEnumV1.CreationDate;
                    sectionKey = tmpSecKeyCreaDate.ToString();
                    sectionShortDesc = "Date Created of ItemRevisions are not in chronological order";
                    break;
                case Check130DatesOfRevs_enum.ReleaseDatesOrderIR:
                    SectionKeysEnumV1 tmpSecKeyIR = SectionKeysEnumV1.ReleaseDate;
                    sectionKey = tmpSecKeyIR.ToString();
                    // A null exclude list is shown as an empty list in the description. The states
                    // are joined with "," for display.
                    sectionShortDesc = String.Format("Date Released (from IR) of ItemRevisions are not in chronological order (excluded release state:'{0}')", JF_ToolsList.ListOfStringAsString((eXcludeStateList_p ?? new string[0]).ToList(),","));
                    break;
                default:
                    sectionKey = "UNK";
                    sectionShortDesc = "";
                    break;
            }
            // The section is created only after the key is known, because the key differs between
            // the two modes.
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            Boolean foundIssue = false;


            // The comparer is disposed by the using block right after the sort. ToList forces the
            // sort to run inside the block.
            using (NaturalComparer_cls tmpComp = new NaturalComparer_cls())
            {
                // Replaces the item's revision list with the sorted copy. Every later index and
                // the report rows use this order.
                DQItem_obj_p.ItemRevisions = DQItem_obj_p.ItemRevisions.OrderBy(x => x.ItemRefObject.ObjectIr.Rev, tmpComp).ToList();
            }

            string ObjectWithIssueCliName = "";
            Boolean exitForLoop = false;

            // Each pass compares one revision with the next one in the sorted list. The first
            // finding or the last revision ends the loop.
            foreach (DataQualityItemRev_cls objSourceHdl in DQItem_obj_p.ItemRevisions)
            {
                // The successor's position: for the first revision, IndexOf gives 0, so index is 1
                // and the successor is ItemRevisions[1].
                int index = 1 + DQItem_obj_p.ItemRevisions.IndexOf(objSourceHdl);
                // The last revision has no successor and gets null here, which ends the loop
                // through the else branch below.
                DataQualityItemRev_cls objDestinHdl = DQItem_obj_p.ItemRevisions.Count > index ? DQItem_obj_p.ItemRevisions[index] : null;

                if (objDestinHdl != null)
                {
                    #region / Begin of Switch

                    switch (Check130DatesOfRevs_p)
                    {
                        case Check130DatesOfRevs_enum.IrCreationOrder:
                            // A source created later than its successor is the finding. Equal
                            // dates pass. The name is recorded so the report can flag that row.
                            if (DateTime.Compare(objSourceHdl.ItemRefObject.ObjectCreateDate, objDestinHdl.ItemRefObject.ObjectCreateDate) > 0)
                            {
                                foundIssue = true;
                                ObjectWithIssueCliName = objSourceHdl.ItemRefObject.ObjectCliNameForOutput;
                                exitForLoop = true;
                            }
                            break;

                        // Release mode compares only when an exclude list was given. With a null
                        // list this branch compares nothing, and the check never reports.
                        case Check130DatesOfRevs_enum.ReleaseDatesOrderIR:

                            #region / In Case Source Exclude Release State Not Part of Destin, Try To Get a Defined Won
                            // Everything below runs only for a source whose own state is not
                            // excluded. Excluded sources are passed over, and the loop moves on to
                            // the next pair.
                            if (eXcludeStateList_p != null)
                            {
                                // A source whose release state is in the exclude list is not
                                // compared at all.
                                if (!eXcludeStateList_p.Contains(objSourceHdl.ItemRefObject.ObjectReleaseState))
                                {
                                    // When the immediate successor is excluded, the search moves
                                    // forward to the first later revision whose state is not
                                    // excluded.
                                    if (eXcludeStateList_p.Contains(objDestinHdl.ItemRefObject.ObjectReleaseState))
                                    {
                                        // Scans from the successor's position to the end. For
                                        // sorted states Released, Excluded, Released, a source at
                                        // 0 skips position 1 and is compared with position 2.
                                        for (int i = index; i <= DQItem_obj_p.ItemRevisions.Count - 1; i++)
                                        {
                                            if (!eXcludeStateList_p.Contains(DQItem_obj_p.ItemRevisions[i].ItemRefObject.ObjectReleaseState))
                                            {
                                                objDestinHdl = DQItem_obj_p.ItemRevisions[i];
                                                break;
                                            }
                                            // Reached only when the examined revision is excluded.
                                            // It leaves the handle null if the scan finds no
                                            // usable revision.
                                            objDestinHdl = null;
                                        }
                                        // Every later revision was excluded, so nothing is left to
                                        // compare. The loop ends without a finding, and this break
                                        // leaves the switch.
                                        if (objDestinHdl is null)
                                        {
                                            exitForLoop = true;
                                            break;
                                        }
                                    }
                                    // When the comparison target is the final revision and has no
                                    // release state, the walk ends without a finding, so an
                                    // unreleased latest revision is not compared by its release
                                    // date.
                                    if (objDestinHdl.Equals(DQItem_obj_p.ItemRevisions.Last()) & String.IsNullOrEmpty(objDestinHdl.ItemRefObject.ObjectReleaseState))
                                    {
                                        exitForLoop = true;
                                        break;
                                    }
                                    //^^ check if this is the last rev in list and if it's owner is still not released then we leave it on the leaders differences(revision behind revision in release)                                    

                                    if (DateTime.Compare(objSourceHdl.ItemRefObject.ObjectReleaseDate, objDestinHdl.ItemRefObject.ObjectReleaseDate) > 0)
                                    {
                                        // The source was released later than its comparison
                                        // target. Its name is kept for flagging, and the loop
                                        // stops at this first finding.
                                        foundIssue = true;
                                        ObjectWithIssueCliName = objSourceHdl.ItemRefObject.ObjectCliNameForOutput;
                                        exitForLoop = true;
                                    }
                                }
                            }
                            #endregion
                            break;
                        default:
                            break;
                    }


                    #endregion
                }
                else
                {
                    // No successor is left, so the walk is complete.
                    exitForLoop = true;
                }

                if (exitForLoop)
                {
                    break;
                }

            }

            // The report lists every revision in sorted order, not just the pair that failed, with
            // the offending revision flagged.
            if (foundIssue)
            {
                List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

                switch (Check130DatesOfRevs_p)
                {
                    case Check130DatesOfRevs_enum.IrCreationOrder:
                        // The creation-date mode uses its own behavior setting, and an error sets
                        // code "132".
                        switch (DQ_Settings_Obj.ChkCronilogicalCreatDateOfRevsBehavior)
                        {
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                                tmpResultSections.ResCode = "132";
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                                tmpResultSections.ResHasWRN = true;
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                                break;
                            default:
                                break;
                        }
                        // One row per revision, flagged when its output name equals the recorded
                        // offender. Two revisions with the same output name would both be flagged.
                        foreach (DataQualityItemRev_cls objHdl in DQItem_obj_p.ItemRevisions)
                        {
                            // Dates are written as day.month.year hour.minute.second with dots in
                            // the time part as well.
                            string creaDateStr = objHdl.ItemRefObject.ObjectCreateDate.ToString("dd.MM.yyyy HH.mm.ss");
                            ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(objHdl.ItemRefObject.ObjectCliNameForOutput, creaDateStr, (objHdl.ItemRefObject.ObjectCliNameForOutput.Equals(ObjectWithIssueCliName) ? true : false)));
                        }
                        break;
                    case Check130DatesOfRevs_enum.ReleaseDatesOrderIR:
                        // The release-date mode uses a separate setting, and an error sets code
                        // "131".
                        switch (DQ_Settings_Obj.ChkCronilogicalReleaseDateOfRevsBehaviorFromIR)
                        {
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                                tmpResultSections.ResCode = "131";
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                                tmpResultSections.ResHasWRN = true;
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                                break;
                            case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                                break;
                            default:
                                break;
                        }
                        // As above, every revision is listed, including excluded ones, so the
                        // reader sees the whole sequence.
                        foreach (DataQualityItemRev_cls objHdl in DQItem_obj_p.ItemRevisions)
                        {
                            // Each value shows the release date followed by the release state in
                            // quotes, so excluded or empty states stay visible next to their
                            // dates.
                            string redDateObjStr = String.Format("{0} RelState: '{1}'", objHdl.ItemRefObject.ObjectReleaseDate.ToString("dd.MM.yyyy HH.mm.ss"), objHdl.ItemRefObject.ObjectReleaseState);
                            ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(objHdl.ItemRefObject.ObjectCliNameForOutput, redDateObjStr, (objHdl.ItemRefObject.ObjectCliNameForOutput.Equals(ObjectWithIssueCliName) ? true : false)));
                        }
                        break;
                    default:
                        break;
                }
                // Assigned rather than appended, replacing the initial "OK" message.
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;
        }

        /// <summary>
        /// Reports the revision when its import error text contains any of the three release-date
        /// markers (WRN_202, ERR_203 or ERR_204), compared ignoring case. The full error text
        /// becomes the reported value, and the error behavior sets code 133.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check133IRWSOjectReleaseDateAndLastSatusReleaseDateAreEqual(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.MissingNamedRef;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Work Space Obj Release Date and Status Object Release Date are different";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // The single | evaluates all three Contains calls. The enum names are turned into text
            // and upper-cased, so a marker matches in any case within the stored error string.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_202_RelDateIrToStatusObjDif.ToString().ToUpper())
                | DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.ERR_203_RelDateIrIsMissing.ToString().ToUpper())
                | DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.ERR_204_RelDateWSOIsMissing.ToString().ToUpper()))
            {
                // The complete ImportObjectErr is reported, so other messages stored in that text
                // appear in the value too.
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                // Uses the ChkReleaseDateWSOAndStatusObject setting, which the part-family checks
                // 361 to 365 below also read.
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "133";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Flags an object whose owning user appears in ownersToCheck_p, ignoring case. With the
        /// error behavior it sets code 150. An empty owner list never flags anything.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check150ForSpecificOwners(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls DQ_obj_p, string[] ownersToCheck_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.OwnUsr;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Wrong owning user according to configured list";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // A match means the owner is one of the listed users, and that is what gets reported.
            if (CheckForOwner(DQ_obj_p.ObjectOwner, ownersToCheck_p))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQ_obj_p.ObjectCliNameForOutput, DQ_obj_p.ObjectOwner, false));
            }

            // At most one row can exist here, since a single object is checked.
            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.ChkForSpecificOwnersBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "150";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }
        /// <summary>
        /// Returns true on the first configured owner equal to the current owner ignoring case. For
        /// example, "jdoe" matches "JDOE". It returns false for an empty array.
        /// </summary>
        private static Boolean CheckForOwner(string currentOwner_p, string[] ownersToCheck_p)
        {
            // Linear scan. The order of ownersToCheck_p does not change the result, only when the
            // loop stops.
            foreach (string tmpOwner in ownersToCheck_p)
            {
                if (currentOwner_p.ToUpper().Equals(tmpOwner.ToUpper()))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Tests the item's name against the given rule set and reports it with code 161 when it
        /// does not match. The item object is passed to the matcher by ref and then written back,
        /// so any change the matcher makes ends up on DQItem_obj_p.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check161ForSpecificINamingRules(ref DataQualityItem_cls DQItem_obj_p, ref RegExpressions_cls RegExpressions_obj)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.IName;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "ItemID did not match defined rules";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // Only the name string is tested. The item ID is not passed.
            string tmpItemName = DQItem_obj_p.ItemObject.ObjectIr.ItemName;
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls tmpItemObject = DQItem_obj_p.ItemObject;
            // A property cannot be passed by ref in C#, so the object is copied to a local, passed
            // by ref, and assigned back on the next line.
            bool tmpIsMatch = RegExpressions_obj.IsMatch(tmpItemName, ref tmpItemObject);
            // Writes back whatever the matcher left in the local, which may be a replaced object.
            DQItem_obj_p.ItemObject = tmpItemObject;

            if (!tmpIsMatch)
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItem_obj_p.ItemObject.ObjectCliNameForOutput, DQItem_obj_p.ItemObject.ObjectIr.ItemName, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckSpecificNameRulesIBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "161";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }


        /// <summary>
        /// Same pattern as Check161 but for the revision string of the item revision: the rule set
        /// tests it, the revision object goes through the matcher by ref and is written back, and a
        /// mismatch gives code 162.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check162ForSpecificRNamingRules(ref DataQualityItemRev_cls DQItemRev_obj_p, ref RegExpressions_cls RegExpressions_obj)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.RevName;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "revision naming rules did not match";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpRev = DQItemRev_obj_p.ItemRefObject.ObjectIr.Rev;
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls tmpItemRefObject = DQItemRev_obj_p.ItemRefObject;
            // The local copy is needed because ItemRefObject is a property and cannot be passed by
            // ref directly.
            bool tmpIsMatch = RegExpressions_obj.IsMatch(tmpRev, ref tmpItemRefObject);
            DQItemRev_obj_p.ItemRefObject = tmpItemRefObject;

            if (!tmpIsMatch)
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ObjectIr.Rev, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckSpecificNameRulesRBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "162";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Looks up the naming rule for the dataset's type, falling back to the rule typed OTHER.
        /// The dataset's ObjectId is tested against that rule, and a mismatch gives code 163. With
        /// neither a type rule nor an OTHER rule, the check returns the untouched OK section.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check163ForSpecificDSNamingRules(ref DataQualityDataset_cls DQDataset_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C1_Data_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.DSName;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Dataset name did not match defined rules";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion

            RegExpressionsDS_cls tmpRegExpressionsDS_cls = null;
            string tmpDsType = DQDataset_obj_p.DataSetObject.ObjectType;   // DQ_Settings_Obj.SpecificNameRulesDS is a list of UG DS types

            // Compares the enum name of each rule's UGDatasetType with the dataset type, both
            // upper-cased. The first matching rule in settings order wins.
            tmpRegExpressionsDS_cls = DQ_Settings_Obj.SpecificNameRulesDS.Where(item => item.UGDatasetType.ToString().ToUpper().Equals(tmpDsType.ToUpper())).FirstOrDefault();  // search if DQDataset's type is in the list

            if (tmpRegExpressionsDS_cls == null)
            {
                // Falls back to the first OTHER rule only when no rule named the dataset's type.
                tmpRegExpressionsDS_cls = DQ_Settings_Obj.SpecificNameRulesDS.Where(item => item.UGDatasetType == UGDatasetRegExEnum.OTHER).FirstOrDefault();
            }
            
            // No rule applies, so the section is returned exactly as constructed, with no report
            // rows.
            if (tmpRegExpressionsDS_cls is null)
            {
                return tmpResultSections; 
            }

            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpObjectId = DQDataset_obj_p.DataSetObject.ObjectId;
            VALSALOR.PlmJobManager.JobServer.ObjectData_cls tmpDataSetObject = DQDataset_obj_p.DataSetObject;
            // As in the other naming checks, the dataset object goes through a local so it can be
            // passed by ref and then written back.
            bool tmpIsMatch = tmpRegExpressionsDS_cls.IsMatch(tmpObjectId, ref tmpDataSetObject);
            DQDataset_obj_p.DataSetObject = tmpDataSetObject;

            if (!tmpIsMatch)
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput, DQDataset_obj_p.DataSetObject.ObjectId, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckSpecificNameRulesDSBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "163";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;
        }

        /// <summary>
        /// Flags a dataset whose version count is greater than keepLimit_p, with code 210 in error
        /// mode. A count equal to the limit passes. For example, a limit of 3 flags a dataset with
        /// 4 versions but not one with 3.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check210ForToManyDatasetVersionsN(ref DataQualityDataset_cls DQDataset_obj_p, int keepLimit_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C2_DataSet_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.DSVer;
            string sectionKey = tmpSectKey.ToString();
            // The description shows where the limit came from (DataSetVersionKeepLimitUseFrom) and
            // the limit value. It is built before the comparison, so it reads the settings object
            // even when nothing is reported.
            string sectionShortDesc = "Dataset have more versions than defined Keep Limit (keep limit, [" + DQ_Settings_Obj.DataSetVersionKeepLimitUseFrom.ToString() + "]:" + keepLimit_p.ToString() + ")";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion


            // Strictly greater than: only versions beyond the limit count as a finding.
            if (DQDataset_obj_p.DataSetObject.ObjectDs_VersN > keepLimit_p)
            {
                switch (DQ_Settings_Obj.CheckDataSetVersionsNBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "210";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }

                List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

                // The reported value is the actual version count, so the reader can compare it
                // with the limit in the header.
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput, DQDataset_obj_p.DataSetObject.ObjectDs_VersN.ToString(), false));
            
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }


        /// <summary>
        /// Reports the dataset when its import error text contains the ERR_301 marker, ignoring
        /// case, with code 220 in error mode. The full error text is the reported value.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check220DSForMissingNamedRef(ref DataQualityDataset_cls DQDataset_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C2_DataSet_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.MissingNamedRef;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Dataset have no reference to file object";

            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // Only the import error text is examined. The dataset's file references are not
            // inspected here.
            if (DQDataset_obj_p.DataSetObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.ERR_301_DSIsMissingFile.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput, DQDataset_obj_p.DataSetObject.ImportObjectErr, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckDataSetMissingNamedRefBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "220";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;
        }

        /// <summary>
        /// Adds one row for each dataset version in DSVersionsReffernecedByFolder, showing the
        /// version puid and the name of the referencing object, and uses code 230 in error mode. An
        /// empty list leaves the section OK.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check230DSVerRefferencedByFolder(ref DataQualityDataset_cls DQDataset_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C2_DataSet_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.DSVerRefByFolder;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Dataset version(s) are referenced by folder";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // The count test only guards the loop. An empty list produces no rows, so the section
            // stays OK.
            if (DQDataset_obj_p.DSVersionsReffernecedByFolder.Count > 0)
            {
                foreach (DSVersionReffernecedByFolder_cls tmpDSVersionReffernecedByFolder in DQDataset_obj_p.DSVersionsReffernecedByFolder)
                {
                    // Every row carries the same dataset name. The value part tells the versions
                    // apart by puid and referencing name.
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(String.Format("{0}", DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput), String.Format("DS-Ver-Puid [{0}] -> Refferenced by [{1}]", tmpDSVersionReffernecedByFolder.DSVersionPuid, tmpDSVersionReffernecedByFolder.RefferenceObjectName), false));
                }
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckDataSetVerRefferencedByFolder)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "230";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }
                       

            return tmpResultSections;

        }

        /// <summary>
        /// Reports the dataset when its import error text contains "WRN_140_DSHasMultiIrRefs",
        /// ignoring case, with code 240 in error mode.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check240DSForInconsistentCardinality(ref DataQualityDataset_cls DQDataset_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C2_DataSet_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.MultiRefIR;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Dataset with inconsistent cardinality";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion

            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // The marker is a literal string here instead of an enum name, but it is upper-cased
            // on both sides like the others.
            if (DQDataset_obj_p.DataSetObject.ImportObjectErr.ToUpper().Contains("WRN_140_DSHasMultiIrRefs".ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput, DQDataset_obj_p.DataSetObject.ImportObjectErr, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckDataMultiItemRevRefsBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "240";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Reports the dataset when its import error text contains the ERR_302 marker, ignoring
        /// case, with code 250 in error mode. The full error text is the reported value.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check250DSForMultiNamedRefs(ref DataQualityDataset_cls DQDataset_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C2_DataSet_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.MultiNamedRefs;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "Dataset with multiple references to a file object";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion

            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // Matching is by substring, so the marker can appear anywhere among other messages in
            // ImportObjectErr.
            if (DQDataset_obj_p.DataSetObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.ERR_302_DSHasMutiCADFiles.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQDataset_obj_p.DataSetObject.ObjectCliNameForOutput, DQDataset_obj_p.DataSetObject.ImportObjectErr, false));
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckDataSetMultiNamedRefsBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "250";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Reports the revision when its import error text contains the WRN_361 marker, ignoring
        /// case. The code and description are set only on a match, and the error behavior then uses
        /// code 361.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check361ForMissingPFMReferences(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C3_Database_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.PFCheck;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpReturnsResCode = "";

            // The description stays empty unless this marker is found. It is only used on that
            // same path, so the header never shows an empty description.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_361_PFMemberFolderRef.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
                // Held until the behavior switch, which copies it into ResCode only in error mode.
                tmpReturnsResCode = "361";
                sectionShortDesc = "Partfamily Member Item is not below 'PFMaster-Item-folder'";
            }


            if (ObjectPropsForReportList.Count > 0)
            {
                // Reads ChkReleaseDateWSOAndStatusObject, the same setting Check133 uses. Checks
                // 361 to 365 follow whatever that setting says.
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = tmpReturnsResCode;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Same pattern as Check361 for the WRN_362 marker: match ignoring case, report the full
        /// error text, and set code 362 in error mode.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check362ForMissingPFMReferences(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C3_Database_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.PFCheck;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpReturnsResCode = "";
            // Substring test on the upper-cased import error text, as in the other part-family
            // checks.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_362_PFMasterFolderRef.ToString().ToUpper()))
            {

                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
                tmpReturnsResCode = "362";
                sectionShortDesc = "Partfamily Master has no Partfamily 'PFMaster-Item-folder'";
            }


            if (ObjectPropsForReportList.Count > 0)
            {
                // Governed by the same setting as Check133 and the other part-family checks.
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = tmpReturnsResCode;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Same pattern for the WRN_363 marker, giving code 363 in error mode.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check363ForMissingPFMReferences(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C3_Database_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.PFCheck;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpReturnsResCode = "";

            // A match also sets the description that names this finding in the report header.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_363_PFMasterNoPFMember.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
                tmpReturnsResCode = "363";
                sectionShortDesc = "Partfamily Master is missing Partfamily Members";
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = tmpReturnsResCode;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Same pattern for the WRN_364 marker, giving code 364 in error mode.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check364ForMissingPFMReferences(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C3_Database_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.PFCheck;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpReturnsResCode = "";

            // The three part-family checks 361 to 363 look at the same import error text, so one
            // revision can be reported by several of them.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_364_PFMasterMemberFolderRef.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
                tmpReturnsResCode = "364";
                sectionShortDesc = "Partfamily Master and Members is missing 'PFMaster-Item-folder'";
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = tmpReturnsResCode;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// Same pattern for the WRN_365 marker, giving code 365 in error mode.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check365ForMissingPFMReferences(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C3_Database_incosistencies;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.PFCheck;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            string tmpReturnsResCode = "";

            // Only this marker is tested. The other part-family markers in the same text are left
            // to their own checks.
            if (DQItemRev_obj_p.ItemRefObject.ImportObjectErr.ToUpper().Contains(JF_ErrHandler_cls.MyAppl_InfoMsg_Enum.WRN_365_PFMasterMissing.ToString().ToUpper()))
            {
                ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, DQItemRev_obj_p.ItemRefObject.ImportObjectErr, false));
                tmpReturnsResCode = "365";
                sectionShortDesc = "Partfamily Members is missing Partfamily Master";
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.ChkReleaseDateWSOAndStatusObject)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = tmpReturnsResCode;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;

        }

        /// <summary>
        /// For revisions whose ObjectUgMaster_Type is "AP" (ignoring case), reports a missing BOM
        /// object or a BOM with zero lines, using code 450 in error mode. Revisions of any other
        /// type are never reported.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls Check450IRForEmptyBOM(ref DataQualityItemRev_cls DQItemRev_obj_p)
        {
            #region  MyRegion
            SectionGroupEnumV1 tmpSectGrp = SectionGroupEnumV1.C4_Database_cleanup;
            string sectionGroup = tmpSectGrp.ToString();

            SectionKeysEnumV1 tmpSectKey = SectionKeysEnumV1.IrBomEmpty;
            string sectionKey = tmpSectKey.ToString();
            string sectionShortDesc = "ItemRevision have empty BOMViewRevision";
            JobManagerResultSections.ResultSec_cls tmpResultSections = new JobManagerResultSections.ResultSec_cls(sectionKey, "0", "OK", false);
            tmpResultSections.SecGroup = sectionGroup;
            #endregion
            List<ObjectPropsForReport_cls> ObjectPropsForReportList = new List<ObjectPropsForReport_cls>();

            // Any other type, including an empty one, skips the check entirely.
            if (DQItemRev_obj_p.ItemRefObject.ObjectUgMaster_Type.ToUpper().Equals("AP"))  // only apply this check for assemly (no pg parts)
            {
                // A missing BOM object and an empty line list produce different row values, so the
                // report tells the two cases apart.
                if (DQItemRev_obj_p.BomDataObj == null)
                {
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, "BOM not available", false));
                }
                else if (DQItemRev_obj_p.BomDataObj.BOMLines_Obj.BOMLines.Count == 0)
                {
                    // Reached only when the BOM exists with no lines, so the value always reads
                    // "BOM lines: 0".
                    ObjectPropsForReportList.Add(new ObjectPropsForReport_cls(DQItemRev_obj_p.ItemRefObject.ObjectCliNameForOutput, "BOM lines: " + DQItemRev_obj_p.BomDataObj.BOMLines_Obj.BOMLines.Count.ToString(), false));
                }
            }

            if (ObjectPropsForReportList.Count > 0)
            {
                switch (DQ_Settings_Obj.CheckIRForEmptyBOMBehavior)
                {
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asERR:
                        tmpResultSections.ResCode = "450";
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_Dif_asWRN:
                        tmpResultSections.ResHasWRN = true;
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.ON_AND_OFF:
                        break;
                    case DataQuality_Settings_cls.CheckBehaviorEnum.OFF:
                        break;
                    default:
                        break;
                }
                tmpResultSections.ResMsg = CompairDiffReasonToStringGet(sectionGroup, sectionKey, sectionShortDesc, ObjectPropsForReportList, ref tmpResultSections);
            }

            return tmpResultSections;
        }

        #endregion


        #region / UTIL
        /// <summary>
        /// Builds the message text shared by every check: a header line tagged Info, Warning or
        /// Error with the group, key and description, followed by one line per report row. It reads
        /// the section's code and warning flag, so callers set those before calling. Every line,
        /// including the last, ends with a line break.
        /// </summary>
        private static string CompairDiffReasonToStringGet(string resGroup_p, string resSection_p, string description_p, List<ObjectPropsForReport_cls> ObjectPropsForReportList, ref JobManagerResultSections.ResultSec_cls resultSec_p)
        {
            StringBuilder tmpResMsgStrBldr = new StringBuilder();

            #region / Add Info as first line

            // Info is the tag when neither an error code nor a warning was set, which happens when
            // the behavior is ON_AND_OFF or OFF but rows were still reported.
            string tmpCode = "++Info";
            // The warning tag needs the flag and an untouched code "0". A non-"0" code always wins
            // and produces the error tag, even if the warning flag is also set.
            if (resultSec_p.ResHasWRN && resultSec_p.ResCode.Equals("0"))
            {
                tmpCode = "++Warning";
            }
            else if (!resultSec_p.ResCode.Equals("0"))
            {
                tmpCode = "++Error:" + resultSec_p.ResCode.ToString();
            }
            // For example, an error with code 111 gives
            // "++Error:111:C1_Data_incosistencies:StatLi:[Inconsistent release status for
            // ItemRevision]".
            tmpResMsgStrBldr.AppendLine(String.Format("{0}:{1}:{2}:[{3}]", tmpCode, resGroup_p, resSection_p, description_p));

            #endregion

            // Rows are written in list order, so the order in which each check added them is the
            // order readers see.
            foreach (ObjectPropsForReport_cls tmpObjectPropsForReport in ObjectPropsForReportList)
            {
                // The name is padded through StringPadRight with width 70 and '.' fill so the
                // values line up. Flagged rows end with " -> issue case".
                tmpResMsgStrBldr.AppendLine(String.Format(" |-> {0}: Value [{1}]{2}", JF_ToolsString.StringPadRight(tmpObjectPropsForReport.Name, 70, '.', "", '~'), tmpObjectPropsForReport.Description, (tmpObjectPropsForReport.IssueCase ? " -> issue case" : "")));
            }


            // Returns the text with its trailing line break, which Check110RelStateListOfRev trims
            // and the other checks keep.
            return tmpResMsgStrBldr.ToString();
        }

        #endregion
    }
}
